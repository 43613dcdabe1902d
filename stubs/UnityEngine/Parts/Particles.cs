// Stand-in for the Unity engine (UnityEngine.ParticleSystem): emits and draws nothing; Play/Stop keep the playing
// state, and a non-looping system stops by itself after its duration (game time). A placeholder system is a
// one-second burst that does not loop unless the host sets main.loop.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		float startedAt;
		bool playing;
		float duration = 1f;
		bool looping;

		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public float duration { get => ps.duration; set => ps.duration = value; }
			public bool loop { get => ps.looping; set => ps.looping = value; }
		}
		public MainModule main => new MainModule(this);

		public bool isPlaying => playing && (looping || Time.time - startedAt < duration);
		public void Play() => Play(true);
		public void Play(bool withChildren)
		{
			playing = true; startedAt = Time.time;
			if (withChildren) foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) if (ps != this) ps.Play(false);
		}
		public void Stop() => Stop(true);
		public void Stop(bool withChildren)
		{
			playing = false;
			if (withChildren) foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) if (ps != this) ps.Stop(false);
		}
	}
}

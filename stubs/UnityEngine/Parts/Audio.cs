// Stand-in for the Unity engine (UnityEngine.AudioSource, AudioClip): sounds nothing; a source keeps
// its settings and plays for its clip's length (game time, unscaled), so "sound ended" paths run. A placeholder clip
// lasts 1 s unless the host sets its length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
		public bool LoadAudioData() => true;
	}

	public class AudioSource : Behaviour
	{
		float startedAt, pausedTime, oneShotUntil = -1f;
		bool playing, paused;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		static float Now => Time.unscaledTime;
		float Length => clip == null ? 0f : clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f);
		float Elapsed => paused ? pausedTime : Now - startedAt;

		public bool isPlaying
		{
			get
			{
				if (playing && !paused && (loop || Elapsed < Length)) return true;
				return oneShotUntil > Now;
			}
		}
		public float time
		{
			get => !playing || Length <= 0f ? 0f : (loop ? Elapsed % Length : Mathf.Min(Elapsed, Length)) * Mathf.Abs(pitch);
			set { float e = value / Mathf.Max(Mathf.Abs(pitch), 0.01f); if (paused) pausedTime = e; else startedAt = Now - e; }
		}

		public void Play() { if (clip == null) return; playing = true; paused = false; startedAt = Now; }
		public void Stop() { playing = paused = false; oneShotUntil = -1f; }
		public void Pause() { if (!playing || paused) return; pausedTime = Elapsed; paused = true; }
		public void UnPause() { if (!paused) return; paused = false; startedAt = Now - pausedTime; }
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (c != null) oneShotUntil = Mathf.Max(oneShotUntil, Now + c.length / Mathf.Max(Mathf.Abs(pitch), 0.01f));
		}
	}
}

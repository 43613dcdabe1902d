// Stand-in for the Unity engine (UnityEngine.Video.VideoPlayer, VideoClip): shows nothing; a player that is active
// and enabled plays its clip for the clip's length (unscaled game time), then stops and raises loopPointReached,
// so "video ended" paths run. No clip set: a blank placeholder of 3 s.
namespace UnityEngine.Video
{
	public class VideoClip : Object
	{
		public double length { get; set; } = 3.0;
		public double frameRate { get; set; } = 30.0;
	}

	public class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);
		public event EventHandler loopPointReached;
		bool playing, paused;
		int runId;

		public VideoClip clip { get; set; }
		public string url { get; set; }
		public bool isLooping { get; set; }
		public Camera targetCamera { get; set; }
		public double time { get; set; }
		public double length => clip != null ? clip.length : 3.0;
		public long frame => (long)(time * (clip != null ? clip.frameRate : 30.0));
		public bool isPlaying => playing && !paused;
		public bool isPaused => paused;

		public void Play()
		{
			if (!isActiveAndEnabled) { Debug.LogWarning("Cannot Play a disabled VideoPlayer"); return; }
			paused = false;
			if (playing) return;
			playing = true;
			int id = ++runId;
			PartsClock.Add(() => Advance(id));
		}
		public void Pause() { if (playing) paused = true; }
		public void Stop() { playing = paused = false; time = 0; runId++; }

		bool Advance(int id)
		{
			if (id != runId || this == null) return false;
			if (!isActiveAndEnabled) { Stop(); return false; }
			if (paused) return true;
			time += Time.unscaledDeltaTime;
			if (time < length) return true;
			if (isLooping) time %= length > 0 ? length : 1;
			else { playing = false; time = length; runId++; }
			loopPointReached?.Invoke(this);
			return playing;
		}
	}
}

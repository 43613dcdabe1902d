// Stand-in for the Unity engine (UnityEngine.Animator, Animation, AnimationClip, AnimationEvent): nothing is drawn or
// moved; a playing clip runs for its length in game time and fires its animation events on the object's scripts.
// A clip the scene would hold is given by the host (Animation.AddClip; Animator.AddClip per trigger/bool/state name);
// a missing one is a blank placeholder clip of 1 s with no events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public string functionName, stringParameter;
		public float time, floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public AnimationEvent[] events { get => eventList.ToArray(); set { eventList.Clear(); eventList.AddRange(value); } }
		public void AddEvent(AnimationEvent e) => eventList.Add(e);
	}

	// one playing clip: time advances each frame, events fire as it passes them, it ends at the clip's length
	internal sealed class ClipRun
	{
		internal readonly Behaviour owner; internal readonly AnimationClip clip; internal readonly string name;
		internal float time; internal bool stopped;
		internal ClipRun(Behaviour owner, AnimationClip clip, string name) { this.owner = owner; this.clip = clip; this.name = name; PartsClock.Add(Step); }
		internal bool loops => clip.wrapMode == WrapMode.Loop || clip.wrapMode == WrapMode.PingPong;
		bool Step()
		{
			if (stopped || owner == null) return false;
			if (!owner.isActiveAndEnabled) return true;
			float from = time, len = Mathf.Max(clip.length, 0f);
			time += Time.deltaTime * (owner is Animator a ? a.speed : 1f);
			foreach (AnimationEvent e in clip.events)
				if (e.time > from && e.time <= time || from == 0f && time > 0f && e.time == 0f) PartsClock.Fire(owner.gameObject, e);
			if (time < len) return true;
			if (loops && len > 0f) { time -= len; return true; }
			stopped = true;
			return false;
		}
	}

	public class Animation : Behaviour, IEnumerable<AnimationClip>
	{
		// lists, not dictionaries, so Instantiate gives the copy its own (runs of the original are skipped by owner)
		readonly List<(string name, AnimationClip clip)> clips = new List<(string, AnimationClip)>();
		readonly List<ClipRun> runs = new List<ClipRun>();
		public AnimationClip clip { get; set; }

		public void AddClip(AnimationClip c, string newName) { clips.RemoveAll(x => x.name == newName); clips.Add((newName, c)); clip ??= c; }
		public AnimationClip GetClip(string name) => clips.Find(x => x.name == name).clip;
		public int GetClipCount() => clips.Count;
		public IEnumerator<AnimationClip> GetEnumerator() => clips.ConvertAll(x => x.clip).GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

		List<ClipRun> Mine => runs.FindAll(r => r.owner == this && !r.stopped);
		public bool Play() => Play(clip != null ? clips.Find(x => x.clip == clip).name ?? clip.name : "");
		public bool Play(string name)
		{
			AnimationClip c = GetClip(name);
			if (c == null) { c = new AnimationClip { name = name }; clips.Add((name, c)); }
			Stop();
			runs.Add(new ClipRun(this, c, name));
			return true;
		}
		public void Stop() { foreach (ClipRun r in Mine) r.stopped = true; runs.Clear(); }
		public void Stop(string name) { foreach (ClipRun r in Mine) if (r.name == name) r.stopped = true; runs.RemoveAll(r => r.stopped); }
		public void Rewind() { foreach (ClipRun r in Mine) r.time = 0f; }
		public void Rewind(string name) { foreach (ClipRun r in Mine) if (r.name == name) r.time = 0f; }
		public bool isPlaying => Mine.Count > 0;
		public bool IsPlaying(string name) => Mine.Exists(r => r.name == name);
	}

	public class Animator : Behaviour
	{
		readonly List<(string name, object value)> parameters = new List<(string, object)>();
		readonly List<(string name, AnimationClip clip)> clips = new List<(string, AnimationClip)>();
		ClipRun run;
		public float speed { get; set; } = 1f;

		// host side: the clip that setting this trigger (or this bool to true, or playing this state) runs
		public void AddClip(string name, AnimationClip c) { clips.RemoveAll(x => x.name == name); clips.Add((name, c)); }
		void Start(string name)
		{
			AnimationClip c = clips.Find(x => x.name == name).clip;
			if (c == null) return;
			if (run != null && run.owner == this) run.stopped = true;
			run = new ClipRun(this, c, name);
		}
		void Set(string name, object v) { parameters.RemoveAll(x => x.name == name); parameters.Add((name, v)); }
		T Get<T>(string name) => parameters.Find(x => x.name == name).value is T t ? t : default;

		public void SetTrigger(string name) { Set(name, true); Start(name); }
		public void ResetTrigger(string name) => Set(name, false);
		public void SetBool(string name, bool value) { Set(name, value); if (value) Start(name); }
		public bool GetBool(string name) => Get<bool>(name);
		public void SetInteger(string name, int value) => Set(name, value);
		public int GetInteger(string name) => Get<int>(name);
		public void SetFloat(string name, float value) => Set(name, value);
		public float GetFloat(string name) => Get<float>(name);
		public void Play(string stateName) => Start(stateName);
		public void Play(string stateName, int layer, float normalizedTime = 0f) { Start(stateName); if (run != null && run.owner == this) run.time = normalizedTime * run.clip.length; }
	}
}

// Working replacement for DOTween: the tween engine (Tween/Tweener/Sequence, DOTween.To/Sequence,
// settings, callbacks, control). Tweens advance by Time.deltaTime in the Update of one hidden manager
// (a DontDestroyOnLoad GameObject made on first use and again after the engine was reset). As in
// DOTween: start values are read when a tween first plays (after its delay), OnStart/OnPlay fire
// then, OnUpdate after each applied step, OnComplete at the end of all loops; a finished tween is
// killed unless SetAutoKill(false); a tween appended to a Sequence is driven by the Sequence's clock
// (its delay becomes an offset, infinite loops become one), Sequence callbacks fire once when the
// Sequence's time passes them. Safe mode: a tween whose target object was destroyed is killed, and an
// exception inside a callback is logged as a warning, as DOTween does by default.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
		InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
		InBounce, OutBounce, InOutBounce
	}
	public enum LoopType { Restart, Yoyo, Incremental }

	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal object target;
		internal float duration, delay, elapsedDelay, position;
		internal int loops = 1, completedLoops;
		internal LoopType loopType;
		internal Ease easeType = Ease.OutQuad;
		internal AnimationCurve easeCurve;
		internal bool active = true, isPlaying = true, autoKill = true, delayComplete = true;
		internal bool startupDone, playedOnce, isComplete;
		internal Sequence sequenceParent;
		internal TweenCallback onStart, onPlay, onUpdate, onComplete;

		internal abstract bool Startup();
		internal abstract bool Apply(float prevPos, int prevLoops, int newSteps, bool inverse, bool update);

		internal static void Fire(TweenCallback cb)
		{
			if (cb == null) return;
			try { cb(); }
			catch (Exception e) { Host.Errors.Add("tween callback: " + e); Debug.LogWarning("DOTween safe mode: an error inside a tween callback was taken care of > " + e); }
		}

		internal float Ease01(float t)
		{
			if (easeCurve != null) return easeCurve.length == 0 ? 0f : easeCurve.Evaluate(t * easeCurve[easeCurve.length - 1].time);
			return EaseFunc.Evaluate(easeType, t);
		}

		// One frame of an independent tween (DOTween's manager update).
		internal bool Step(float dt)
		{
			if (!delayComplete)
			{
				elapsedDelay += dt;
				if (elapsedDelay < delay) return false;
				dt = elapsedDelay - delay;
				elapsedDelay = delay;
				delayComplete = true;
				if (playedOnce) { Fire(onPlay); if (!active) return true; }
				if (dt <= 0) return false;
			}
			float to = position;
			int toLoops = completedLoops;
			if (duration <= 0) { to = 0; toLoops = loops == -1 ? completedLoops + 1 : loops; }
			else
			{
				bool wasEnd = to >= duration;
				to += dt;
				while (to >= duration && (loops == -1 || toLoops < loops)) { to -= duration; toLoops++; }
				if (wasEnd) toLoops--;
				if (loops != -1 && toLoops >= loops) to = duration;
			}
			return Goto(to, toLoops, true);
		}

		// Moves the tween to a position within loop toLoops; update = a playing step (fires OnStart/OnPlay
		// and Sequence callbacks). Returns true when the tween must be killed.
		internal bool Goto(float toPos, int toLoops, bool update)
		{
			if (target is UnityEngine.Object o && o == null) { Despawn(); return true; }
			if (!startupDone)
			{
				startupDone = true;
				bool ok;
				try { ok = Startup(); }
				catch (Exception e) { Debug.LogWarning("DOTween safe mode: tween killed, its target or field is missing > " + e.Message); ok = false; }
				if (!ok) { Despawn(); return true; }
			}
			if (!playedOnce && update)
			{
				playedOnce = true;
				Fire(onStart);
				if (!active) return true;
				Fire(onPlay);
				if (!active) return true;
			}
			float prevPos = position;
			int prevLoops = completedLoops;
			completedLoops = toLoops;
			bool wasComplete = isComplete;
			if (loops != -1) isComplete = completedLoops == loops;
			int steps = 0;
			if (update) steps = completedLoops > prevLoops ? completedLoops - prevLoops : 0;
			position = toPos > duration ? duration : toPos > 0 ? toPos : (completedLoops > 0 || isComplete ? duration : 0);
			if (isPlaying) isPlaying = !isComplete;
			bool inverse = loopType == LoopType.Yoyo && (position < duration ? completedLoops % 2 != 0 : completedLoops % 2 == 0);
			if (Apply(prevPos, prevLoops, steps, inverse, update)) { Despawn(); return true; }
			if (!active) return true;
			Fire(onUpdate);
			if (!active) return true;
			if (isComplete && !wasComplete) { Fire(onComplete); if (!active) return true; }
			return autoKill && isComplete;
		}

		// Goto for a tween inside a Sequence: 'full' is the time since its start (loops included).
		internal bool GotoFull(float full, bool update, bool forward)
		{
			int l;
			float p;
			if (duration <= 0) { l = forward ? loops : 0; p = 0; }
			else
			{
				l = (int)(full / duration);
				p = full - l * duration;
				if (l >= loops) { l = loops; p = duration; }
				else if (p >= duration) p = 0;
			}
			return Goto(p, l, update);
		}

		internal void Despawn()
		{
			active = false;
			isPlaying = false;
			if (this is Sequence s) foreach (Sequence.Item i in s.items) if (i.tween != null) i.tween.Despawn();
		}

		internal void DoComplete(bool withCallbacks)
		{
			if (loops == -1 || isComplete) return;
			delayComplete = true;
			bool kill = Goto(duration, loops, withCallbacks);
			isPlaying = false;
			if (kill || autoKill) Despawn();
		}

		internal void DoRewind(bool includeDelay)
		{
			isPlaying = false;
			if (delay > 0)
			{
				delayComplete = !includeDelay;
				elapsedDelay = includeDelay ? 0 : delay;
			}
			if (position > 0 || completedLoops > 0 || !startupDone) Goto(0, 0, false);
		}
	}

	public abstract class Tweener : Tween
	{
		internal abstract void Set(float eased);

		internal override bool Apply(float prevPos, int prevLoops, int newSteps, bool inverse, bool update)
		{
			float t = duration <= 0 ? 1f : (inverse ? duration - position : position) / duration;
			int iterations = loopType != LoopType.Incremental ? 0 : position >= duration && completedLoops > 0 ? completedLoops - 1 : completedLoops;
			try { Set(Ease01(t) + iterations); }
			catch (Exception e) { Debug.LogWarning("DOTween safe mode: tween killed, its target or field is missing > " + e.Message); return true; }
			return false;
		}
	}

	public sealed class Sequence : Tween
	{
		internal sealed class Item { public Tween tween; public TweenCallback callback; public float pos, end; }
		internal readonly List<Item> items = new List<Item>();
		internal float lastInsert;
		bool zeroArmed = true;

		internal Sequence() { easeType = Ease.Linear; DOTween.Add(this); }

		internal Sequence Insert(float at, Tween t, TweenCallback cb)
		{
			if (!active || startupDone) return this;
			Item it = new Item { callback = cb, pos = at, end = at };
			if (t != null)
			{
				if (!t.active || t.sequenceParent != null) return this;
				it.pos = at += t.delay;
				t.sequenceParent = this;
				t.isPlaying = false;
				t.autoKill = false;
				t.delay = t.elapsedDelay = 0;
				t.delayComplete = true;
				if (t.loops == -1) t.loops = 1;
				it.tween = t;
				it.end = at + t.duration * t.loops;
			}
			else if (cb == null) return this;
			lastInsert = at;
			if (it.end > duration) duration = it.end;
			int idx = items.Count;
			while (idx > 0 && items[idx - 1].pos > at) idx--;
			items.Insert(idx, it);
			return this;
		}

		internal override bool Startup()
		{
			return items.Count > 0 || onStart != null || onPlay != null || onUpdate != null || onComplete != null;
		}

		internal override bool Apply(float prevPos, int prevLoops, int newSteps, bool inverse, bool update)
		{
			bool prevInverse = loopType == LoopType.Yoyo && (prevPos < duration ? prevLoops % 2 != 0 : prevLoops % 2 == 0);
			float from = prevInverse ? duration - prevPos : prevPos;
			if (newSteps > 0)
			{
				int cl = completedLoops;
				float p = position;
				int starts = position >= duration && completedLoops > 0 ? newSteps - 1 : newSteps;
				for (int i = 0; i < newSteps; i++)
				{
					float end = prevInverse ? 0 : duration;
					if (Cycle(from, end, update)) return true;
					from = end;
					if (i >= starts) continue;
					if (loopType == LoopType.Yoyo) { prevInverse = !prevInverse; zeroArmed = true; }
					else { if (Cycle(duration, 0, false)) return true; from = 0; }
				}
				if (cl != completedLoops || p != position) return !active;
			}
			return Cycle(from, inverse ? duration - position : position, update);
		}

		// Runs the children between two points of the Sequence's own timeline.
		bool Cycle(float from, float to, bool update)
		{
			if (to >= from)
			{
				bool zero = zeroArmed && from == 0;
				if (update || to > 0) zeroArmed = false;
				for (int i = 0; i < items.Count; i++)
				{
					Item it = items[i];
					if (it.pos > to) continue;
					if (it.tween == null)
					{
						if (update && (it.pos > from || zero && it.pos == 0)) { Fire(it.callback); if (!active) return true; }
						continue;
					}
					Tween t = it.tween;
					if (!t.active || it.end < from || it.end == from && t.isComplete && from > 0) continue;
					t.GotoFull(Math.Max(0, to - it.pos), update, true);
					if (!active) return true;
				}
			}
			else
			{
				for (int i = items.Count - 1; i >= 0; i--)
				{
					Item it = items[i];
					if (it.pos > from) continue;
					if (it.tween == null)
					{
						if (update && it.pos >= to && it.pos < from) { Fire(it.callback); if (!active) return true; }
						continue;
					}
					Tween t = it.tween;
					if (!t.active || it.end < to) continue;
					t.GotoFull(Math.Max(0, to - it.pos), update, false);
					if (!active) return true;
				}
				if (to <= 0) zeroArmed = true;
			}
			return false;
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenComponent manager;

		internal static void Add(Tween t)
		{
			if (manager == null)
			{
				if (!(manager is null))
				{
					foreach (Tween old in tweens) old.Despawn();
					tweens.Clear();
				}
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				manager = go.AddComponent<DOTweenComponent>();
			}
			tweens.Add(t);
		}

		internal static void Update(float dt)
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.active || !t.isPlaying || t.sequenceParent != null) continue;
				if (t.Step(dt)) t.Despawn();
			}
			tweens.RemoveAll(t => !t.active || t.sequenceParent != null);
		}

		public static Sequence Sequence() { return new Sequence(); }

		// Kills the running tweens of one target (the Transform shortcuts' DOKill); returns how many.
		internal static int Kill(object target, bool complete)
		{
			int count = 0;
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.active || t.sequenceParent != null || !ReferenceEquals(t.target, target)) continue;
				t.Kill(complete);
				count++;
			}
			return count;
		}

		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
		}
		public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return new TweenerCore<int, int, NoOptions>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t));
		}
		public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
		}
	}

	public static class TweenSettingsExtensions
	{
		static bool Ok(Tween t) { return t != null && t.active; }

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (Ok(t)) { t.easeType = ease; t.easeCurve = null; }
			return t;
		}
		// A curve the scene would hold but nobody filled in (null) runs as Linear.
		public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
		{
			if (Ok(t)) { t.easeType = Ease.Linear; t.easeCurve = animCurve; }
			return t;
		}
		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (Ok(t) && !t.startupDone) { t.delay = delay; t.elapsedDelay = 0; t.delayComplete = delay <= 0; }
			return t;
		}
		public static T SetLoops<T>(this T t, int loops) where T : Tween { return Ok(t) ? SetLoops(t, loops, t.loopType) : t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (Ok(t) && !t.startupDone) { t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops; t.loopType = loopType; }
			return t;
		}
		public static T SetAutoKill<T>(this T t) where T : Tween { return SetAutoKill(t, true); }
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
		{
			if (Ok(t) && !t.startupDone) t.autoKill = autoKillOnCompletion;
			return t;
		}
		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (Ok(t)) t.onStart = action; return t; }
		public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { if (Ok(t)) t.onPlay = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (Ok(t)) t.onUpdate = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (Ok(t)) t.onComplete = action; return t; }

		public static Sequence Append(this Sequence s, Tween t) { return s == null ? null : s.Insert(s.duration, t, null); }
		public static Sequence Join(this Sequence s, Tween t) { return s == null ? null : s.Insert(s.lastInsert, t, null); }
		public static Sequence Insert(this Sequence s, float atPosition, Tween t) { return s == null ? null : s.Insert(atPosition, t, null); }
		public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { return s == null ? null : s.Insert(s.duration, null, callback); }
		public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) { return s == null ? null : s.Insert(atPosition, null, callback); }
		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			if (s != null && s.active && !s.startupDone) { s.lastInsert = s.duration; s.duration += interval; }
			return s;
		}
	}

	public static class TweenExtensions
	{
		// Control calls on a killed tween, or on one inside a Sequence, are ignored (DOTween logs them).
		static bool Ok(Tween t) { return t != null && t.active && t.sequenceParent == null; }

		public static void Kill(this Tween t, bool complete = false)
		{
			if (!Ok(t)) return;
			if (complete)
			{
				t.DoComplete(false);
				if (!t.active) return;
			}
			t.Despawn();
		}
		public static T Play<T>(this T t) where T : Tween
		{
			if (Ok(t) && !t.isPlaying && !t.isComplete)
			{
				t.isPlaying = true;
				if (t.playedOnce && t.delayComplete) Tween.Fire(t.onPlay);
			}
			return t;
		}
		public static T Pause<T>(this T t) where T : Tween
		{
			if (Ok(t)) t.isPlaying = false;
			return t;
		}
		public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
		{
			if (!Ok(t)) return;
			bool wasPaused = !t.isPlaying;
			if (changeDelayTo >= 0 && t is Tweener) t.delay = changeDelayTo;
			t.DoRewind(includeDelay);
			if (!t.active) return;
			t.isPlaying = true;
			if (wasPaused && t.playedOnce && t.delayComplete) Tween.Fire(t.onPlay);
		}
		public static float Duration(this Tween t, bool includeLoops = true)
		{
			if (t == null || !t.active) return 0;
			return !includeLoops ? t.duration : t.loops == -1 ? float.PositiveInfinity : t.duration * t.loops;
		}
	}

	static class EaseFunc
	{
		internal static float Evaluate(Ease e, float t)
		{
			if (e == Ease.Linear) return t;
			if (e == Ease.Unset) e = Ease.OutQuad;
			int i = e - Ease.InSine, family = i / 3;
			switch (i % 3)
			{
				case 0: return In(family, t);
				case 1: return 1 - In(family, 1 - t);
				default: return t < 0.5f ? In(family, 2 * t) / 2 : 1 - In(family, 2 - 2 * t) / 2;
			}
		}

		// The "In" curve of each family (Sine, Quad, Cubic, Quart, Quint, Expo, Circ, Elastic, Back,
		// Bounce); Out and InOut are its mirror images.
		static float In(int family, float t)
		{
			switch (family)
			{
				case 0: return 1 - Mathf.Cos(t * Mathf.PI / 2);
				case 1: case 2: case 3: case 4: return Mathf.Pow(t, family + 1);
				case 5: return t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
				case 6: return 1 - Mathf.Sqrt(Mathf.Max(0, 1 - t * t));
				case 7: return t <= 0 || t >= 1 ? t : -Mathf.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1.075f) * 2 * Mathf.PI / 0.3f);
				// Back always overshoots by 1.70158, DOTween's default; this stub has no SetEase
				// overload that changes it, unlike DOTween.
				case 8: return t * t * (2.70158f * t - 1.70158f);
				default: return 1 - OutBounce(1 - t);
			}
		}

		static float OutBounce(float t)
		{
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	// A value tween: reads its start through the getter when it first plays, then sets
	// lerp(start, end, eased) through the setter each step. 'prepare' may adjust the end from the start.
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		internal T1 startValue;
		internal T2 endValue;
		internal readonly DOGetter<T1> getter;
		internal readonly DOSetter<T1> setter;
		internal readonly Func<T1, T2, float, T1> lerp;
		internal Func<T1, T2, T2> prepare;

		internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2, float, T1> lerp)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			this.lerp = lerp;
			DOTween.Add(this);
		}

		internal override bool Startup()
		{
			startValue = getter();
			if (prepare != null) endValue = prepare(startValue, endValue);
			return true;
		}

		internal override void Set(float eased) { setter(lerp(startValue, endValue, eased)); }
	}

	// The hidden manager that ticks every tween once a frame.
	public class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Update(Time.deltaTime); }
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct FloatOptions { }
	public struct NoOptions { }
	public struct ColorOptions { }
	public struct VectorOptions { }
	public struct QuaternionOptions { }
}

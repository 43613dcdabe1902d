// Working replacement for DOTween: the Transform shortcuts the game calls (move, scale, rotate, kill,
// shake, path) and the DOTweenPath component. Each tween has the Transform as its target, so it
// dies with it. Shakes are a deterministic oscillation that starts and ends on the start value and
// fades out; paths run at constant speed through the current position and the waypoints, straight
// (Linear) or on a Catmull-Rom curve.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

	public static class ShortcutExtensions
	{
		static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		static Vector3 Round(Vector3 v) { return new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)); }

		static TweenerCore<Vector3, Vector3, VectorOptions> V3(Transform tr, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration, bool snapping)
		{
			DOSetter<Vector3> s = snapping ? v => set(Round(v)) : set;
			return new TweenerCore<Vector3, Vector3, VectorOptions>(get, s, end, duration, Lerp) { target = tr };
		}

		// One axis of a vector: the other axes stay as they are at each step.
		static Tweener Axis(Transform tr, DOGetter<Vector3> get, DOSetter<Vector3> set, int axis, float end, float duration, bool snapping)
		{
			return new TweenerCore<float, float, FloatOptions>(() => get()[axis], x =>
			{
				Vector3 v = get();
				v[axis] = snapping ? Mathf.Round(x) : x;
				set(v);
			}, end, duration, (a, b, t) => a + (b - a) * t) { target = tr };
		}

		public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{ return V3(target, () => target.position, v => target.position = v, endValue, duration, snapping); }
		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{ return Axis(target, () => target.position, v => target.position = v, 0, endValue, duration, snapping); }
		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{ return Axis(target, () => target.position, v => target.position = v, 1, endValue, duration, snapping); }
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{ return V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping); }
		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{ return Axis(target, () => target.localPosition, v => target.localPosition = v, 0, endValue, duration, snapping); }
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{ return Axis(target, () => target.localPosition, v => target.localPosition = v, 1, endValue, duration, snapping); }

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
		{ return V3(target, () => target.localScale, v => target.localScale = v, endValue, duration, false); }
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
		{ return DOScale(target, new Vector3(endValue, endValue, endValue), duration); }
		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{ return Axis(target, () => target.localScale, v => target.localScale = v, 0, endValue, duration, false); }
		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{ return Axis(target, () => target.localScale, v => target.localScale = v, 1, endValue, duration, false); }

		// Euler angles are interpolated from the start rotation's angles; Fast takes the short way
		// round on each axis, FastBeyond360 goes exactly to the given angles.
		static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotate(Transform tr, DOGetter<Quaternion> get, DOSetter<Quaternion> set, Vector3 end, float duration, RotateMode mode)
		{
			return new TweenerCore<Quaternion, Vector3, QuaternionOptions>(get, set, end, duration,
				(q, e, t) => Quaternion.Euler(Lerp(q.eulerAngles, e, t)))
			{
				target = tr,
				prepare = (q, e) =>
				{
					if (mode != RotateMode.Fast) return e;
					Vector3 s = q.eulerAngles, d = e - s;
					for (int i = 0; i < 3; i++) d[i] = Mathf.Repeat(d[i] + 180f, 360f) - 180f;
					return s + d;
				}
			};
		}
		public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{ return Rotate(target, () => target.rotation, q => target.rotation = q, endValue, duration, mode); }
		public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{ return Rotate(target, () => target.localRotation, q => target.localRotation = q, endValue, duration, mode); }

		// Shakes: about vibrato * duration half-swings, turned by 'randomness' degrees between swings.
		static Tweener Shake(Transform tr, DOGetter<Vector3> get, DOSetter<Vector3> set, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut)
		{
			int n = Mathf.Max(2, Mathf.RoundToInt(vibrato * duration));
			// The swings here are the same every time; DOTween picks random shake directions, so
			// real shakes differ from run to run.
			Func<Vector3, Vector3, float, Vector3> shake = (s, e, x) =>
			{
				float f = x - Mathf.Floor(x);
				if (f <= 0) return s;
				float p = f * n, a = Mathf.Sin(p * Mathf.PI) * (fadeOut ? 1 - f : 1), r = Mathf.Floor(p) * randomness * Mathf.Deg2Rad;
				return s + new Vector3(strength.x * a * Mathf.Cos(r), strength.y * a, strength.z * a * Mathf.Cos(r + 1f));
			};
			DOSetter<Vector3> sset = snapping ? v => set(Round(v)) : set;
			return new TweenerCore<Vector3, Vector3, VectorOptions>(get, sset, Vector3.zero, duration, shake) { target = tr };
		}
		public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
		{ return DOShakePosition(target, duration, Vector3.one * strength, vibrato, randomness, snapping, fadeOut); }
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
		{ return Shake(target, () => target.localPosition, v => target.localPosition = v, duration, strength, vibrato, randomness, snapping, fadeOut); }
		public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
		{ return Shake(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), duration, strength, vibrato, randomness, false, fadeOut); }
		public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
		{ return Shake(target, () => target.localScale, v => target.localScale = v, duration, Vector3.one * strength, vibrato, randomness, false, fadeOut); }

		/// <summary>
		/// pathMode and gizmoColor are ignored in this stub; in DOTween, pathMode steers how the
		/// target is oriented along the path and gizmoColor colours the editor gizmo.
		/// </summary>
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{ return Path(target, false, path, duration, pathType, resolution); }

		// The path starts at the position the target has when the tween starts.
		internal static Tweener Path(Transform tr, bool local, Vector3[] wps, float duration, PathType type, int resolution)
		{
			List<Vector3> line = new List<Vector3>();
			List<float> dist = new List<float>();
			DOGetter<Vector3> get = local ? () => tr.localPosition : () => tr.position;
			DOSetter<Vector3> set = local ? v => tr.localPosition = v : v => tr.position = v;
			return new TweenerCore<Vector3, Vector3, VectorOptions>(get, set, Vector3.zero, duration, (s, e, x) =>
			{
				float d = Mathf.Clamp01(x) * dist[dist.Count - 1];
				int i = 1;
				while (i < dist.Count - 1 && dist[i] < d) i++;
				if (i >= dist.Count) return line[0];
				float seg = dist[i] - dist[i - 1];
				return seg <= 0 ? line[i] : Lerp(line[i - 1], line[i], (d - dist[i - 1]) / seg);
			})
			{
				target = tr,
				prepare = (s, e) =>
				{
					List<Vector3> p = new List<Vector3> { s };
					if (wps != null) p.AddRange(wps);
					line.Clear();
					line.Add(s);
					int steps = type == PathType.CatmullRom ? Mathf.Max(1, resolution) : 1;
					for (int i = 0; i + 1 < p.Count; i++)
					{
						Vector3 p0 = i > 0 ? p[i - 1] : 2 * p[i] - p[i + 1], p1 = p[i], p2 = p[i + 1];
						Vector3 p3 = i + 2 < p.Count ? p[i + 2] : 2 * p2 - p1;
						for (int k = 1; k <= steps; k++)
						{
							float t = (float)k / steps;
							line.Add(steps == 1 ? p2 : 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t * t + (3 * p1 - p0 - 3 * p2 + p3) * t * t * t));
						}
					}
					dist.Clear();
					dist.Add(0);
					for (int i = 1; i < line.Count; i++) dist.Add(dist[i - 1] + Vector3.Distance(line[i - 1], line[i]));
					return e;
				}
			};
		}
	}

	// A path set up in the scene: waypoints, duration, ease, loops, local or world space, and the
	// onComplete event the scene wires. Its tween is made, paused, on the first control call.
	public class DOTweenPath : MonoBehaviour
	{
		public float delay, duration = 1;
		public Ease easeType = Ease.OutQuad;
		public int loops = 1;
		public LoopType loopType;
		public PathType pathType;
		public PathMode pathMode = PathMode.Full3D;
		public bool isLocal, autoKill;
		public List<Vector3> wps = new List<Vector3>();
		public UnityEvent onComplete = new UnityEvent();
		public Tween tween;

		Tween GetTween()
		{
			// The path resolution is fixed at 10 and pathMode is not passed on; DOTween's
			// DOTweenPath takes both from its own settings.
			if (tween == null)
				tween = ShortcutExtensions.Path(transform, isLocal, wps.ToArray(), duration, pathType, 10).SetDelay(delay).SetEase(easeType)
					.SetLoops(loops, loopType).SetAutoKill(autoKill).OnComplete(() => { if (onComplete != null) onComplete.Invoke(); }).Pause();
			return tween;
		}

		public void DORestart() { GetTween().Restart(); }
		public void DOPlayForward() { GetTween().Play(); }
	}
}

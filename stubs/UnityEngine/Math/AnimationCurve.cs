// Stand-in for the Unity engine (UnityEngine.AnimationCurve, Keyframe, WrapMode, Gradient): curves evaluated with real
// Hermite interpolation and gradients with linear blending; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{ this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		readonly List<Keyframe> list = new List<Keyframe>();
		public WrapMode preWrapMode = WrapMode.ClampForever, postWrapMode = WrapMode.ClampForever;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public Keyframe[] keys
		{
			get => list.ToArray();
			set { list.Clear(); if (value != null) list.AddRange(value); list.Sort((a, b) => a.time.CompareTo(b.time)); }
		}
		public int length => list.Count;
		public Keyframe this[int i] => list[i];

		public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
		public int AddKey(Keyframe k)
		{
			int i = 0;
			while (i < list.Count && list[i].time < k.time) i++;
			if (i < list.Count && list[i].time == k.time) return -1;
			list.Insert(i, k);
			return i;
		}

		public float Evaluate(float t)
		{
			if (list.Count == 0) return 0f;
			if (list.Count == 1) return list[0].value;
			float t0 = list[0].time, t1 = list[list.Count - 1].time, len = t1 - t0;
			if (t < t0 || t > t1)
			{
				WrapMode m = t < t0 ? preWrapMode : postWrapMode;
				if (m == WrapMode.Loop && len > 0f) t = t0 + Mathf.Repeat(t - t0, len);
				else if (m == WrapMode.PingPong && len > 0f) t = t0 + Mathf.PingPong(t - t0, len);
				else return t < t0 ? list[0].value : list[list.Count - 1].value;
			}
			int i = 1;
			while (i < list.Count - 1 && list[i].time < t) i++;
			Keyframe a = list[i - 1], b = list[i];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
				+ (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tan = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tan), new Keyframe(timeEnd, valueEnd, tan, 0f));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
			=> new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
	}

	public struct GradientColorKey
	{
		public Color color; public float time;
		public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
	}
	public struct GradientAlphaKey
	{
		public float alpha, time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	[Serializable]
	public class Gradient
	{
		public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
		/// <summary>
		/// Keeps the given arrays by reference here. Unity copies them, so later edits to those
		/// arrays change this gradient only in this stub.
		/// </summary>
		public void SetKeys(GradientColorKey[] c, GradientAlphaKey[] a) { colorKeys = c; alphaKeys = a; }
		public Color Evaluate(float t)
		{
			Color c = Blend(colorKeys.Length, k => colorKeys[k].time, k => (Vector4)colorKeys[k].color, t, Color.white);
			c.a = Blend(alphaKeys.Length, k => alphaKeys[k].time, k => new Vector4(alphaKeys[k].alpha, 0, 0, 0), t, Vector4.one).x;
			return c;
		}
		static Vector4 Blend(int n, Func<int, float> time, Func<int, Vector4> val, float t, Vector4 none)
		{
			if (n == 0) return none;
			if (t <= time(0)) return val(0);
			for (int i = 0; i + 1 < n; i++)
				if (t <= time(i + 1)) return Vector4.Lerp(val(i), val(i + 1), Mathf.InverseLerp(time(i), time(i + 1), t));
			return val(n - 1);
		}
	}
}

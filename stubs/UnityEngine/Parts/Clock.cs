// Stand-in for the Unity engine (UnityEngine): the per-frame clock of the parts below (animations, video, physics,
// input); it runs jobs on Host.FrameTick. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class PartsClock
	{
		static readonly List<Func<bool>> jobs = new List<Func<bool>>();
		static PartsClock() { Host.FrameTick += Tick; }

		// job runs once per frame until it returns false
		internal static void Add(Func<bool> job) { jobs.Add(job); }
		static void Tick()
		{
			foreach (Func<bool> job in jobs.ToArray())
				if (!job()) jobs.Remove(job);
		}

		// what Unity does with an animation event: call the named method on the scripts of the object,
		// passing the parameter of the type that method takes
		internal static void Fire(GameObject go, AnimationEvent e)
		{
			if (go == null || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				var ms = Loop.Methods(c.GetType(), e.functionName);
				if (ms.Length == 0) continue;
				var ps = ms[0].GetParameters();
				if (ps.Length == 0) { Loop.Invoke(c, e.functionName, null, false); continue; }
				Type t = ps[0].ParameterType;
				object arg = t == typeof(string) ? e.stringParameter : t == typeof(float) ? e.floatParameter : t == typeof(int) ? e.intParameter
					: t == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
				Loop.Invoke(c, e.functionName, arg, true);
			}
		}
	}
}

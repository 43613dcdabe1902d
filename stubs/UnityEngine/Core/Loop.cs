// Stand-in for the Unity engine (UnityEngine): the player loop behind Host.Step — script messages
// found by reflection, activation changes, Start, Update phases, coroutines, Invoke, end-of-frame destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Loop
	{
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<(float time, Object obj)> timedDestroys = new List<(float, Object)>();
		internal static bool inEndOfFrame;

		internal class Invocation { internal MonoBehaviour owner; internal string method; internal float due, rate; }

		internal static void Clear()
		{
			behaviours.Clear(); pendingStart.Clear(); coroutines.Clear(); invokes.Clear();
			pendingDestroys.Clear(); timedDestroys.Clear(); inEndOfFrame = false;
		}

		// ---- reflection: methods by name, any visibility, through the class chain ----
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return cache[(type, name)] = list.ToArray();
		}

		// Calls the method named `name` (0 parameters, or 1 taking `arg`); exceptions are logged like Unity does.
		internal static object Invoke(Object c, string name, object arg, bool hasArg)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo m = Array.Find(ms, x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { hasArg ? arg : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
			if (args != null && args[0] == null && ps[0].ParameterType.IsValueType) args[0] = Activator.CreateInstance(ps[0].ParameterType);
			try { return m.Invoke(m.IsStatic ? null : c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, c); }
			catch (Exception e) { Debug.LogException(e, c); }
			return null;
		}
		internal static bool Has(Object c, string name) { return Methods(c.GetType(), name).Length > 0; }

		// lifecycle message; an IEnumerator result (IEnumerator Start) runs as a coroutine
		internal static void Call(MonoBehaviour mb, string name)
		{
			if (!Has(mb, name)) return;
			if (Invoke(mb, name, null, false) is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e, null);
		}

		// SendMessage to each script of the object that has the method; true when one had it
		internal static bool Send(GameObject go, string name, object arg)
		{
			if (go.destroyed || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour) || !Has(c, name)) continue;
				any = true;
				if (Invoke(c, name, arg, arg != null) is IEnumerator e) StartCoroutine((MonoBehaviour)c, e, null);
			}
			return any;
		}

		// ---- activation: Awake when first active, OnEnable/OnDisable on changes ----
		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Refresh(c);
			foreach (Transform ch in go.transform.children.ToArray()) RefreshTree(ch.gameObject);
		}
		internal static void Refresh(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.go == null) return;
			bool active = mb.go.activeInHierarchy && !mb.destroyed;
			if (active && !mb.awoken)
			{
				mb.awoken = true;
				behaviours.Add(mb);
				Call(mb, "Awake");
				active = mb.go.activeInHierarchy && !mb.destroyed;
			}
			bool live = active && mb.enabledRaw;
			if (live && !mb.live)
			{
				mb.live = true;
				if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
				Call(mb, "OnEnable");
			}
			else if (!live && mb.live)
			{
				mb.live = false;
				Call(mb, "OnDisable");
			}
			if (!active) StopCoroutines(mb, null);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: the routine is null"); return null; }
			if (owner.destroyed || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, root = routine, method = method };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == owner && (which == null || which(co))) { co.done = true; coroutines.Remove(co); }
		}

		// runs the coroutine to its next yield and records what it waits for
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e, co.owner); Finish(co); return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator inner && !(y is CustomYieldInstruction)) { co.stack.Push(inner); continue; }
				co.wait = y;
				co.fromFrame = Time.frameCount;
				co.fromEnd = inEndOfFrame;
				if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
				return;
			}
		}
		// the end of a coroutine; one that waits for it goes on at once
		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
			foreach (Coroutine w in coroutines.ToArray())
				if (w.wait == co && !w.done) Advance(w);
		}

		enum Phase { Fixed, Update, EndOfFrame }
		static bool Ready(Coroutine co, Phase phase)
		{
			object w = co.wait;
			if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame && (co.fromFrame < Time.frameCount || !co.fromEnd);
			if (w is WaitForFixedUpdate) return phase == Phase.Fixed && co.fromFrame < Time.frameCount;
			if (phase != Phase.Update || co.fromFrame >= Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.time >= co.until;
			if (w is Coroutine other) return other.done;
			if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}
		static void Resume(Phase phase)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && Ready(co, phase)) Advance(co);
		}

		// ---- the frame ----
		static bool Runs(MonoBehaviour mb) { return mb.live && mb.started && !mb.destroyed; }
		static void Each(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb) && Has(mb, message)) Invoke(mb, message, null, false);
		}
		internal static void RunStarts()
		{
			while (pendingStart.Count > 0)
			{
				MonoBehaviour[] batch = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					if (mb.destroyed || !mb.live || mb.started) continue;
					mb.started = true;
					Call(mb, "Start");
				}
			}
		}

		internal static void Frame()
		{
			Host.RaiseFrameTick();
			RunStarts();
			float dt = Time.deltaTime;
			// This stub does not cap the number of fixed steps per frame, while Unity limits them
			// with Time.maximumDeltaTime. A long FrameTime therefore runs every step it covers,
			// for example 0.5 s at a 0.02 s fixed step gives 25 FixedUpdate calls in one frame.
			while (Time.timeScale > 0f && Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Resume(Phase.Fixed);
			}
			Time.deltaTime = dt;
			Each("Update");
			Resume(Phase.Update);
			RunInvokes();
			Each("LateUpdate");
			inEndOfFrame = true;
			Resume(Phase.EndOfFrame);
			inEndOfFrame = false;
			DoDestroys();
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.due > Time.time || !invokes.Contains(inv)) continue;
				if (inv.rate > 0f) inv.due += inv.rate; else invokes.Remove(inv);
				if (!inv.owner.destroyed) Invoke(inv.owner, inv.method, null, false);
			}
		}

		internal static void DoDestroys()
		{
			foreach (var td in timedDestroys.ToArray())
				if (td.time <= Time.time) { timedDestroys.Remove(td); if (!pendingDestroys.Contains(td.obj)) pendingDestroys.Add(td.obj); }
			while (pendingDestroys.Count > 0)
			{
				Object[] batch = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (Object o in batch) Object.DestroyImmediate(o);
			}
		}
	}
}

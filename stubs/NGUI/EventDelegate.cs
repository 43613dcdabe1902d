// Working replacement for NGUI: EventDelegate (a callback or a target MonoBehaviour + method name, invoked by reflection).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[System.Serializable]
	public class Parameter
	{
		public Object obj;
		public string field;
		public object value
		{
			get
			{
				if (obj == null || string.IsNullOrEmpty(this.field)) return obj;
				var f = obj.GetType().GetField(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null) return f.GetValue(obj);
				var p = obj.GetType().GetProperty(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				return p?.GetValue(obj);
			}
		}
	}

	public MonoBehaviour target;
	public string methodName;
	public bool oneShot;
	Callback mCallback;
	Parameter[] mParameters;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	MethodInfo Method => target == null || string.IsNullOrEmpty(methodName) ? null
		: target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);

	public Parameter[] parameters
	{
		get
		{
			if (mParameters == null)
			{
				var m = Method;
				int n = m == null ? 0 : m.GetParameters().Length;
				mParameters = new Parameter[n];
				for (int i = 0; i < n; i++) mParameters[i] = new Parameter();
			}
			return mParameters;
		}
	}

	public bool isValid => mCallback != null || (target != null && !string.IsNullOrEmpty(methodName));

	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (target == null) return false;
		var m = Method;
		if (m == null) { Debug.LogError("EventDelegate: no method " + methodName + " on " + target.GetType().Name); return false; }
		var ps = parameters;
		var args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++) args[i] = ps[i].value;
		m.Invoke(target, args);
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj is Callback cb) return mCallback != null && mCallback.Equals(cb);
		if (obj is EventDelegate d)
			return mCallback != null ? mCallback.Equals(d.mCallback) : d.mCallback == null && target == d.target && methodName == d.methodName;
		return false;
	}

	public override int GetHashCode() => mCallback != null ? mCallback.GetHashCode() : (methodName ?? "").GetHashCode();

	public override string ToString() => mCallback != null ? mCallback.Method.Name : target == null ? "(none)" : target.GetType().Name + "/" + methodName;

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		// This stub drops null entries from the list and lets an exception from one delegate stop
		// the rest, unlike NGUI, which skips nulls and logs the exception before going on.
		for (int i = 0; i < list.Count;)
		{
			var d = list[i];
			if (d == null) { list.RemoveAt(i); continue; }
			d.Execute();
			if (i >= list.Count) break;
			if (list[i] != d) continue;
			if (d.oneShot) { list.RemoveAt(i); continue; }
			i++;
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list != null) foreach (var d in list) if (d != null && d.isValid) return true;
		return false;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		var d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del) { list.Clear(); list.Add(del); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
	{
		foreach (var d in list) if (d != null && d.Equals(callback)) return d;
		var nd = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(nd);
		return nd;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot = false)
	{
		foreach (var d in list) if (d != null && d.Equals(ev)) return;
		ev.oneShot = oneShot;
		list.Add(ev);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null && list[i].Equals(callback)) { list.RemoveAt(i); return true; }
		return false;
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null && list[i].Equals(ev)) { list.RemoveAt(i); return true; }
		return false;
	}
}

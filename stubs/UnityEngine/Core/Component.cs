// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour (scripts:
// lifecycle messages found by name, coroutines, Invoke, messages).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Component forwards every lookup and message to its GameObject. MonoBehaviour keeps its
	/// coroutines and timed invokes in Loop's shared lists, keyed by owner, and Destroyed clears
	/// those before OnDestroy runs.
	/// </summary>
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go?.transform; } }
		public override string name { get { return go?.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		/// <summary>
		/// This is a plain string comparison; Unity reports an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string t) { return go.tag == t; }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public bool TryGetComponent<T>(out T component) { return go.TryGetComponent(out component); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return go.GetComponents(type); }
		public void GetComponents<T>(List<T> results) { go.GetComponents(results); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public Component GetComponentInChildren(Type type, bool includeInactive) { return go.GetComponentInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(List<T> results) { go.GetComponentsInChildren(results); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { go.GetComponentsInChildren(includeInactive, results); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public T GetComponentInParent<T>(bool includeInactive) { return go.GetComponentInParent<T>(includeInactive); }
		public Component GetComponentInParent(Type type) { return go.GetComponentInParent(type); }
		public T[] GetComponentsInParent<T>() { return go.GetComponentsInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return go.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }

		// removal of this one component (Destroy(component))
		internal void DestroyComponent()
		{
			// The component leaves go.components at once. Unity's Destroy removes a component only
			// after the current Update loop, while DestroyImmediate acts at once.
			if (destroyed) return;
			if (this is Behaviour b) { b.enabledRaw = false; Loop.Refresh(this); }
			Destroyed();
			go.components.Remove(this);
		}
		// the end of a component: OnDestroy for a script that woke, its coroutines and invokes end
		internal virtual void Destroyed() { destroyed = true; }
	}

	public class Behaviour : Component
	{
		internal bool enabledRaw = true;
		public bool enabled
		{
			get { return enabledRaw; }
			// Setting this on a destroyed behaviour is silently ignored; Unity throws a
			// MissingReferenceException.
			set { if (enabledRaw == value || destroyed) return; enabledRaw = value; Loop.Refresh(this); }
		}
		public bool isActiveAndEnabled { get { return enabledRaw && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		internal override void Destroyed()
		{
			bool wasAwake = awoken;
			Loop.StopCoroutines(this, null);
			Loop.invokes.RemoveAll(i => i.owner == this);
			destroyed = true;
			if (wasAwake) Loop.Call(this, "OnDestroy");
			Loop.behaviours.Remove(this);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Loop.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Loop.Invoke(this, methodName, value, true);
			if (r is IEnumerator e) return Loop.StartCoroutine(this, e, methodName);
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
		public void StopCoroutine(IEnumerator routine) { Loop.StopCoroutines(this, c => c.root == routine); }
		public void StopCoroutine(Coroutine routine) { Loop.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { Loop.StopCoroutines(this, c => c.method == methodName); }
		public void StopAllCoroutines() { Loop.StopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { Loop.invokes.Add(new Loop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1f }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Loop.invokes.Add(new Loop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { Loop.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Loop.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public bool IsInvoking() { return Loop.invokes.Exists(i => i.owner == this); }
		public bool IsInvoking(string methodName) { return Loop.invokes.Exists(i => i.owner == this && i.method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}

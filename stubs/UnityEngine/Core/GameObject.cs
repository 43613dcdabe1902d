// Stand-in for the Unity engine (UnityEngine): GameObject, a named, taggable holder of components
// with active state through the parent chain, component look-ups and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroy, isAsset;
		bool _activeSelf = true;
		Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool active)
		{
			this.name = name;
			_activeSelf = active;
			_transform = new Transform();
			_transform.gameObject = this;
			this.components.Add(_transform);
			all.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, while Unity throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept in this stub, while Unity only accepts layers 0 to 31 and logs an error
		/// for other values.
		/// </summary>
		public int layer { get; set; }
		public bool CompareTag(string t) { return tag == t; }

		// ---- activation ----
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = _transform; t != null; t = t.parentRaw)
					if (!t.gameObject._activeSelf || t.gameObject.isAsset || t.gameObject.destroyed) return false;
				return true;
			}
		}
		public void SetActive(bool value)
		{
			if (destroyed || value == _activeSelf) return;
			_activeSelf = value;
			Loop.RefreshTree(this);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return _transform;
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			Loop.Refresh(c);
			return c;
		}
		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
			return null;
		}
		public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
		public T[] GetComponents<T>() { return Collect(typeof(T), false, false, true).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return Collect(type, false, false, true).ToArray(); }
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive) { return Collect(type, true, false, includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect(typeof(T), true, false, includeInactive).Cast<T>().ToArray(); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
		public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Collect(type, true, false, includeInactive).ToArray(); }

		public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
		public T GetComponentInParent<T>(bool includeInactive) { return (T)(object)Collect(typeof(T), false, true, includeInactive).FirstOrDefault(); }
		public Component GetComponentInParent(Type type) { return Collect(type, false, true, false).FirstOrDefault(); }
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return Collect(typeof(T), false, true, includeInactive).Cast<T>().ToArray(); }

		// self first, then children depth-first (down) or parents (up); inactive objects skipped unless asked
		IEnumerable<Component> Collect(Type type, bool down, bool up, bool includeInactive)
		{
			if (includeInactive || activeInHierarchy)
				foreach (Component c in components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			if (down)
				foreach (Transform ch in transform.children.ToArray())
					foreach (Component c in ch.gameObject.Collect(type, true, false, includeInactive)) yield return c;
			if (up && transform.parentRaw != null)
				foreach (Component c in transform.parentRaw.gameObject.Collect(type, false, true, includeInactive)) yield return c;
		}

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Loop.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool any = Loop.Send(this, methodName, parameter);
			foreach (Transform ch in transform.children.ToArray()) any |= Broadcast(ch.gameObject, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		static bool Broadcast(GameObject go, string m, object p)
		{
			bool any = Loop.Send(go, m, p);
			foreach (Transform ch in go.transform.children.ToArray()) any |= Broadcast(ch.gameObject, m, p);
			return any;
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform t = transform; t != null; t = t.parentRaw) any |= Loop.Send(t.gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		// ---- find ----
		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
				bool rooted = name.StartsWith("/");
				foreach (GameObject go in all.ToArray())
				{
					if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
					Transform t = go.transform;
					int i = parts.Length - 1;
					while (i > 0 && t.parentRaw != null && t.parentRaw.name == parts[i - 1]) { t = t.parentRaw; i--; }
					if (i == 0 && (!rooted || t.parentRaw == null)) return go;
				}
				return null;
			}
			return all.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that is not defined gives null here, as it matches no object, while Unity throws
		/// for a tag missing from the project's tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return all.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray(); }

		// ---- destruction: OnDisable on the active ones, then OnDestroy, children with the parent ----
		internal void DestroyTree(bool detach)
		{
			if (destroyed) return;
			if (activeInHierarchy) { _activeSelf = false; Loop.RefreshTree(this); }
			MarkDestroyed();
			if (detach && transform.parentRaw != null) transform.parentRaw.children.Remove(transform);
		}
		void MarkDestroyed()
		{
			foreach (Transform ch in transform.children.ToArray()) ch.gameObject.MarkDestroyed();
			foreach (Component c in components.ToArray()) if (!c.destroyed) c.Destroyed();
			destroyed = true;
			all.Remove(this);
		}
	}
}

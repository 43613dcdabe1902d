// Stand-in for the Unity engine (UnityEngine): Object, the base of everything the engine owns:
// names, ids, Instantiate (deep copy of a GameObject tree), Destroy, Find, and "destroyed == null".
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public class Object
	{
		static int nextId;
		internal readonly int id = ++nextId;
		internal bool destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && destroyed; }

		// ---- Instantiate ----
		public static Object Instantiate(Object original) { return Clone.Copy(original, null, false); }
		public static Object Instantiate(Object original, Transform parent) { return Clone.Copy(original, parent, false); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone.Copy(original, parent, instantiateInWorldSpace); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone.Copy(original, null, false, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone.Copy(original, parent, false, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Copy(original, null, false); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone.Copy(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone.Copy(original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone.Copy(original, null, false, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone.Copy(original, parent, false, position, rotation); }

		// ---- Destroy ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t > 0f) Loop.timedDestroys.Add((Time.time + t, obj));
			else if (!Loop.pendingDestroys.Contains(obj)) Loop.pendingDestroys.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// The allowDestroyingAssets argument is never read here, so an asset is destroyed whatever
		/// its value; Unity refuses to destroy an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject go) go.DestroyTree(true);
			else if (obj is Transform tr) Debug.LogError("Can't destroy Transform component of '" + tr.name + "'.");
			else if (obj is Component c) c.DestroyComponent();
			else { obj.destroyed = true; obj.OnDestroyAsset(); }
		}
		internal virtual void OnDestroyAsset() { }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}

		// ---- Find ----
		internal static IEnumerable<Object> AllLoaded(bool includeInactive)
		{
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (go.destroyed || go.transform.root.gameObject.isAsset || (!includeInactive && !go.activeInHierarchy)) continue;
				yield return go;
				foreach (Component c in go.components.ToArray()) if (!c.destroyed) yield return c;
			}
			foreach (ScriptableObject so in ScriptableObject.all.ToArray()) if (!so.destroyed) yield return so;
		}
		public static T FindObjectOfType<T>() where T : Object { return AllLoaded(false).OfType<T>().FirstOrDefault(); }
		public static T FindObjectOfType<T>(bool includeInactive) where T : Object { return AllLoaded(includeInactive).OfType<T>().FirstOrDefault(); }
		public static Object FindObjectOfType(Type type) { return AllLoaded(false).FirstOrDefault(type.IsInstanceOfType); }
		public static Object FindObjectOfType(Type type, bool includeInactive) { return AllLoaded(includeInactive).FirstOrDefault(type.IsInstanceOfType); }
		public static T[] FindObjectsOfType<T>() where T : Object { return AllLoaded(false).OfType<T>().ToArray(); }
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object { return AllLoaded(includeInactive).OfType<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type) { return AllLoaded(false).Where(type.IsInstanceOfType).ToArray(); }
	}
}

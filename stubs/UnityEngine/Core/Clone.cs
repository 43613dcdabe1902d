// Stand-in for the Unity engine (UnityEngine): what Instantiate does — a copy of the GameObject tree
// whose components get the source's serialized values, references into the tree re-pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>
	/// Copy builds the whole new tree first and maps each source object to its copy. Only then does
	/// it copy fields, so a reference into the source tree lands on the matching copy and any other
	/// object reference is shared.
	/// </summary>
	internal static class Clone
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		internal static readonly Assembly Stubs = typeof(Object).Assembly;

		internal static Object Copy(Object original, Transform parent, bool worldStays, Vector3? pos = null, Quaternion? rot = null)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			if (src == null)
			{
				Object o = original is ScriptableObject ? ScriptableObject.CreateInstance(original.GetType()) : (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, o, map, 0);
				o.name = original.name + "(Clone)";
				return o;
			}
			GameObject copy = CopyTree(src, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);
			copy.name = src.name + "(Clone)";
			if (parent != null) copy.transform.SetParent(parent, worldStays);
			if (pos.HasValue) copy.transform.position = pos.Value;
			if (rot.HasValue) copy.transform.rotation = rot.Value;
			Loop.RefreshTree(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name, src.activeSelf) { tag = src.tag, layer = src.layer, hideFlags = src.hideFlags };
			map[src] = g;
			Transform st = src.transform, gt = g.transform;
			map[st] = gt;
			gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)n).enabledRaw = b.enabledRaw;
				g.Attach(n);
				map[c] = n;
			}
			foreach (Transform ch in st.children)
			{
				if (ch.gameObject.destroyed) continue;
				Transform ct = CopyTree(ch.gameObject, map).transform;
				ct.parentRaw = gt;
				gt.children.Add(ct);
			}
			return g;
		}

		static bool IsCore(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(Transform) || t == typeof(ScriptableObject) || t == typeof(object);
		}

		// The fields a scene or prefab stores for a game script (Unity's serialization rules, roughly).
		internal static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerializableType(f.FieldType, true);
		}
		static bool SerializableType(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (allowCollection && t.IsArray && t.GetArrayRank() == 1) return SerializableType(t.GetElementType(), false);
			if (allowCollection && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0], false);
			// Any struct outside System passes here, with or without [Serializable]; Unity stores
			// a custom struct only when it is marked [Serializable].
			if (t.IsValueType) return !IsSystem(t);
			return PlainSerializable(t);
		}
		internal static bool PlainSerializable(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
				&& !typeof(Object).IsAssignableFrom(t) && !IsSystem(t) && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
		}
		static bool IsSystem(Type t) { return t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System.")); }

		// Game scripts get their serialized fields; stand-in classes (this assembly) get every field.
		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && !IsCore(t); t = t.BaseType)
			{
				bool all = t.Assembly == Stubs;
				foreach (FieldInfo f in t.GetFields(Fields))
					if (!f.IsLiteral && (all || Serialized(f))) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
			}
		}

		static object Listener(object target, Dictionary<Object, Object> map)
		{
			if (target is Object o) return map.TryGetValue(o, out Object m) ? m : null;
			if (target is Delegate d) return d.Target == null || !(Listener(d.Target, map) is object to) ? null : Delegate.CreateDelegate(d.GetType(), to, d.Method);
			if (!target.GetType().IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)) return null;
			object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(target.GetType());
			bool moved = false;
			foreach (FieldInfo f in target.GetType().GetFields(Fields))
			{
				object v = f.GetValue(target), n = v == null || v is string ? null : Listener(v, map);
				moved |= n != null;
				f.SetValue(copy, n ?? v);
			}
			return moved ? copy : null;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			// a listener on an object of the copied tree (or a lambda over such objects, a persistent call with
			// its argument) calls the copy, as a scene's persistent call does
			if (v is Delegate && Listener(v, map) is object dm) return dm;
			Type t = v.GetType();
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				var a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth));
				return n;
			}
			if (depth < 10 && (PlainSerializable(t) || v is UnityEventBase) && t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
			{
				object n = Activator.CreateInstance(t, true);
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			// A delegate that is not tied to the copied tree ends up here and is shared by source
			// and copy; Unity never carries a delegate field over when instantiating.
			return v;
		}
	}
}

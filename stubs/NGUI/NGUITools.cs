// Working replacement for NGUI: NGUITools helpers and Localization (key -> text per language).
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent)
	{
		var go = new GameObject("GameObject");
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = Object.Instantiate(prefab);
		go.name = prefab.name;
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static T AddChild<T>(GameObject parent) where T : Component => AddChild(parent).AddComponent<T>();

	public static T AddWidget<T>(GameObject go, int depth = int.MaxValue) where T : UIWidget
	{
		var w = AddChild<T>(go);
		// A depth left at int.MaxValue becomes 0 in this stub, unlike NGUI, which gives the widget
		// the next free depth under the parent.
		w.depth = depth == int.MaxValue ? 0 : depth;
		return w;
	}

	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
	public static void SetActiveSelf(GameObject go, bool state) { if (go != null && go.activeSelf != state) go.SetActive(state); }
	/// <summary>
	/// Plays nothing and always returns null in this stub, unlike NGUI, which plays the clip
	/// through an AudioSource and returns that source.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip, float volume = 1f, float pitch = 1f) => null;
	public static void MarkParentAsChanged(GameObject go) { }

	public static GameObject GetRoot(GameObject go)
	{
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}

	public static T FindInParents<T>(GameObject go) where T : Component => go == null ? null : FindInParents<T>(go.transform);

	public static T FindInParents<T>(Transform t) where T : Component
	{
		for (; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}

	// detaches first, so childCount drops at once as in NGUI; the objects go at the end of the frame
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject go) go.transform.SetParent(null);
		else if (obj is Transform t) t.SetParent(null);
		Object.Destroy(obj);
	}

	public static void DestroyChildren(this Transform t)
	{
		while (t.childCount > 0) Destroy(t.GetChild(t.childCount - 1).gameObject);
	}
}

public static class Localization
{
	static readonly Dictionary<string, Dictionary<string, string>> mData = new Dictionary<string, Dictionary<string, string>>();
	static string mLanguage = "English";

	public static string language { get { return mLanguage; } set { mLanguage = value; } }

	public static void Set(string language, Dictionary<string, string> dictionary) { mData[language] = dictionary; }

	public static string Get(string key) => mData.TryGetValue(mLanguage, out var d) && d.TryGetValue(key, out var v) ? v : key;
}

// Stand-in for the Unity engine (UnityEngine): Resources, AssetBundle and ScriptableObject. Assets are
// what the host registered under a path; anything else typed is a blank placeholder of the asked type.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		internal static readonly List<ScriptableObject> all = new List<ScriptableObject>();
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			all.Add(so);
			Loop.Invoke(so, "Awake", null, false);
			Loop.Invoke(so, "OnEnable", null, false);
			return so;
		}
		internal override void OnDestroyAsset() { all.Remove(this); Loop.Invoke(this, "OnDisable", null, false); Loop.Invoke(this, "OnDestroy", null, false); }
	}

	public static class Resources
	{
		internal static readonly List<(string path, Object asset)> registered = new List<(string, Object)>();
		// assets the host builds on their first load (Host.RegisterResource with a builder)
		internal static readonly Dictionary<string, Func<Object>> builders = new Dictionary<string, Func<Object>>();

		internal static Object Find(string path, Type type)
		{
			if (builders.TryGetValue(path, out Func<Object> build))
			{
				builders.Remove(path);
				Host.RegisterResource(path, build());
			}
			foreach (var (p, asset) in registered)
			{
				if (p != path || Object.IsNull(asset)) continue;
				if (type.IsInstanceOfType(asset)) return asset;
				if (asset is GameObject go && typeof(Component).IsAssignableFrom(type) && go.GetComponent(type) != null) return go.GetComponent(type);
			}
			return null;
		}
		// the registered asset, or (typed loads) a blank placeholder that is remembered under the path
		internal static Object FindOrMake(string path, Type type)
		{
			Object found = Find(path, type);
			if (found != null || type == typeof(Object) || type.IsAbstract) return found;
			Object made = Placeholder(type, path.Substring(path.LastIndexOf('/') + 1));
			if (made != null) registered.Add((path, made));
			return made;
		}
		internal static Object Placeholder(Type type, string name)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var go = new GameObject(name) { isAsset = true };
				return type == typeof(GameObject) ? go : go.GetComponent(type) ?? go.AddComponent(type);
			}
			if (typeof(ScriptableObject).IsAssignableFrom(type)) { var so = ScriptableObject.CreateInstance(type); so.name = name; return so; }
			if (type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		public static Object Load(string path) { return Find(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) { return FindOrMake(path, systemTypeInstance); }
		public static T Load<T>(string path) where T : Object { return (T)FindOrMake(path, typeof(T)); }
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type type)
		{
			string prefix = path.TrimEnd('/') + "/";
			return registered.Where(r => (r.path == path || r.path.StartsWith(prefix) || path.Length == 0) && type.IsInstanceOfType(r.asset) && !Object.IsNull(r.asset))
				.Select(r => r.asset).Distinct().ToArray();
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
		/// <summary>
		/// The body is empty, so the asset stays registered; Unity unloads it from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public class AssetBundleManifest : Object
	{
		/// <summary>
		/// This manifest lists no bundles or dependencies; Unity returns the names stored in the
		/// manifest.
		/// </summary>
		public string[] GetAllAssetBundles() { return new string[0]; }
		public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
		public string[] GetDirectDependencies(string assetBundleName) { return new string[0]; }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	// A bundle is a view on the registered assets: LoadAsset(name) finds what the host registered under
	// that name (or "<bundle file name>/<name>"), else a placeholder like Resources.
	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path) { return new AssetBundle { name = System.IO.Path.GetFileName(path) }; }
		/// <summary>
		/// The bytes are ignored; Unity reads the bundle from them.
		/// </summary>
		public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle { name = "memory" }; }
		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			var r = new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
			r.Finish();
			return r;
		}
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public Object LoadAsset(string name, Type type)
		{
			return Resources.Find(this.name + "/" + name, type) ?? Resources.FindOrMake(name, type);
		}
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
		{
			var r = new AssetBundleRequest { asset = LoadAsset<T>(name) };
			r.Finish();
			return r;
		}
		/// <summary>
		/// This always returns an empty array; Unity returns every asset in the bundle.
		/// </summary>
		public Object[] LoadAllAssets() { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}

// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are not files here; the host
// registers per scene name the code that builds its root objects, and loading runs it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get { return Host.sceneOrder.IndexOf(name); } }
		/// <summary>
		/// This path is built from the name inside a fixed folder, whereas Unity reports the
		/// scene's real asset path.
		/// </summary>
		public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
		public bool isLoaded { get { return name != null; } }
		public bool IsValid() { return name != null; }
		public GameObject[] GetRootGameObjects()
		{
			// This returns every root object not marked dontDestroy and not an asset, whichever
			// load created it; Unity lists only the roots of this one scene.
			return GameObject.all.Where(g => g.transform.parentRaw == null && !g.isAsset && !g.dontDestroy).ToArray();
		}
	}

	public static class SceneManager
	{
		internal static string active = "";
		internal static readonly List<(string name, LoadSceneMode mode, SceneLoad op)> pending = new List<(string, LoadSceneMode, SceneLoad)>();
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		/// <summary>
		/// This count stays at 1 even after additive loads, whereas Unity counts each loaded scene.
		/// </summary>
		public static int sceneCount { get { return 1; } }

		public static Scene GetActiveScene() { return new Scene { name = active }; }
		/// <summary>
		/// Only the active scene is found here, so a name loaded additively gives an invalid Scene;
		/// Unity finds any loaded scene by name.
		/// </summary>
		public static Scene GetSceneByName(string name) { return name == active ? new Scene { name = active } : default; }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { if (Known(sceneName)) pending.Add((sceneName, mode, null)); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex)); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(NameOf(sceneBuildIndex)); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (!Known(sceneName)) return null;
			var op = new SceneLoad();
			pending.Add((sceneName, mode, op));
			return op;
		}
		static string NameOf(int index) { return index >= 0 && index < Host.sceneOrder.Count ? Host.sceneOrder[index] : "#" + index; }
		static bool Known(string name)
		{
			if (name != null && Host.scenes.ContainsKey(name)) return true;
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			return false;
		}

		// end of frame: plain loads happen now; async ones reach 0.9 after a frame and load once allowed
		internal static void EndOfFrame()
		{
			foreach (var p in pending.ToArray())
			{
				if (p.op != null)
				{
					if (p.op.progressRaw < 0.9f) { p.op.progressRaw = 0.9f; continue; }
					if (!p.op.allowSceneActivation) continue;
				}
				pending.Remove(p);
				Load(p.name, p.mode);
				p.op?.Done();
			}
		}
		internal static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in GameObject.all.ToArray())
					if (!go.destroyed && go.transform.parentRaw == null && !go.dontDestroy && !go.isAsset) Object.DestroyImmediate(go);
				active = name;
				Time.levelLoadTime = Time.time;
			}
			Host.scenes[name]();
			sceneLoaded?.Invoke(new Scene { name = name }, mode);
		}
		internal static void Reset() { active = ""; pending.Clear(); sceneLoaded = null; }
	}

	internal sealed class SceneLoad : AsyncOperation
	{
		internal float progressRaw;
		public override float progress { get { return isDone ? 1f : progressRaw; } }
		internal void Done() { Finish(); }
	}
}

// Stand-in for the Unity engine (UnityEngine): the host entry used by start/ and tests — runs frames at
// a fixed step, delivers taps and drags, builds scene objects with their serialized fields filled,
// and holds the scene builders and registered assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		public static float FrameTime = 1f / 30f;
		public static int DefaultCount = 3;
		public static int FillDepth = 3;
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		// every error and script exception logged since the last Reset, even while logging is off
		public static readonly List<string> Errors = new List<string>();
		// each frame, before Start/Update: for the stand-in parts that move on their own (physics, media)
		public static event Action FrameTick;
		// after Reset: for stand-in parts that keep static state
		public static event Action Resetting;
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static void RaiseFrameTick() { FrameTick?.Invoke(); }

		public static void Reset()
		{
			// OnDestroy handlers may make new objects (a manager coming back): a few passes, then the rest goes silently
			for (int pass = 0; pass < 3 && GameObject.all.Count > 0; pass++)
				foreach (GameObject go in GameObject.all.ToArray())
					if (!go.destroyed && go.transform.parentRaw == null) Object.DestroyImmediate(go);
			foreach (GameObject go in GameObject.all) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			GameObject.all.Clear();
			foreach (ScriptableObject so in ScriptableObject.all.ToArray()) Object.DestroyImmediate(so);
			Loop.Clear();
			Resources.registered.Clear(); Resources.builders.Clear();
			scenes.Clear(); sceneOrder.Clear();
			SceneManager.Reset();
			Time.Reset();
			PlayerPrefs.ClearCache();
			OpenedUrls.Clear(); Errors.Clear();
			QuitRequested = false;
			FrameTime = 1f / 30f; DefaultCount = 3; FillDepth = 3;
			Debug.unityLogger.logEnabled = true;
			Application.platform = RuntimePlatform.WindowsPlayer;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Resetting?.Invoke();
		}

		// ---- frames ----
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				Time.unscaledDeltaTime = FrameTime;
				Time.unscaledTime += FrameTime;
				Time.deltaTime = FrameTime * Time.timeScale;
				Time.time += Time.deltaTime;
				Time.frameCount++;
				Loop.Frame();
				SceneManager.EndOfFrame();
			}
		}
		public static void Run(float seconds) { Step(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4))); }
		// runs frames until the condition holds (true) or the time runs out (false)
		public static bool RunUntil(Func<bool> condition, float maxSeconds = 60f)
		{
			for (float t = 0f; t < maxSeconds; t += FrameTime)
			{
				if (condition()) return true;
				Step();
			}
			return condition();
		}

		// ---- scenes and assets ----
		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
		}
		// loads a registered scene now (the first scene, as the player does at launch)
		public static void LoadScene(string name) { SceneManager.Load(name, LoadSceneMode.Single); }
		public static void RegisterResource(string path, Object asset)
		{
			GameObject go = asset as GameObject ?? (asset as Component)?.gameObject;
			if (go != null && go.transform.parentRaw == null && !go.isAsset)
			{
				go.isAsset = true;
				Loop.RefreshTree(go);
			}
			Resources.registered.Insert(0, (path, asset));
		}

		// an asset built on its first load
		public static void RegisterResource(string path, Func<Object> build) { Resources.builders[path] = build; }

		// the player leaves or returns to the game: OnApplicationFocus to every script, as the device does
		public static void Focus(bool hasFocus)
		{
			foreach (GameObject go in GameObject.all.ToArray())
				if (!go.destroyed && go.transform.parentRaw == null && go.activeInHierarchy)
					go.BroadcastMessage("OnApplicationFocus", hasFocus, SendMessageOptions.DontRequireReceiver);
		}

		// ---- input ----
		public static void Click(GameObject go)
		{
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		public static void Drag(GameObject go, Vector2 delta)
		{
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		}

		// a tap at a screen point: the pointer moves there, and the collider under it (cameras from the top
		// depth down, 3D ray then 2D point) gets the Click; returns the object hit, or null
		public static GameObject ClickAt(Vector2 screenPos)
		{
			Input.SetMouse(screenPos);
			GameObject go = HitAt(screenPos);
			if (go != null) Click(go);
			return go;
		}
		public static GameObject HitAt(Vector2 screenPos)
		{
			Camera[] cams = Camera.allCameras;
			Array.Sort(cams, (a, b) => b.depth.CompareTo(a.depth));
			foreach (Camera cam in cams)
			{
				if (Physics.Raycast(cam.ScreenPointToRay(screenPos), out RaycastHit hit)) return hit.collider.gameObject;
				Collider2D c2 = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(screenPos));
				if (c2 != null) return c2.gameObject;
			}
			return null;
		}

		// ---- building scene objects ----
		// a holder for prefabs: what is built under it stays asleep (no Awake/Update) and out of Find,
		// like a prefab asset; Instantiate makes live copies, Resources can hand it out once registered
		public static Transform Assets
		{
			get
			{
				if (assets == null) assets = new GameObject("Assets") { isAsset = true }.transform;
				return assets;
			}
		}
		static Transform assets;

		public static T Build<T>(string name = null, Transform parent = null) where T : Component
		{
			var go = new GameObject(name ?? typeof(T).Name, false);
			if (parent != null) go.transform.SetParent(parent, false);
			T c = go.AddComponent<T>();
			Fill(c, c.transform, FillDepth);
			go.SetActive(true);
			return c;
		}
		public static void Fill(Component c) { Fill(c, c.transform, FillDepth); }

		// a prefab: a root built like Build, but asleep and out of the scene as an asset is
		public static T Prefab<T>(string name = null) where T : Component { return (T)Prefab(typeof(T), name); }
		public static Component Prefab(Type type, string name = null)
		{
			var go = new GameObject(name ?? type.Name, false) { isAsset = true };
			Component c = go.AddComponent(type);
			Fill(c, c.transform, FillDepth);
			go.SetActive(true);
			return c;
		}

		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static bool IsGame(Type t) { return t.Assembly != Clone.Stubs; }

		static void Fill(object target, Transform at, int depth)
		{
			if (depth <= 0) return;
			for (Type t = target.GetType(); t != null && IsGame(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!Clone.Serialized(f) || f.GetValue(target) != null) continue;
					object v = Make(f.FieldType, f.Name, at, depth, true);
					if (v != null) f.SetValue(target, v);
				}
		}

		static object Make(Type t, string name, Transform at, int depth, bool single)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var items = new List<object>();
				if (typeof(Object).IsAssignableFrom(e) || Clone.PlainSerializable(e))
					for (int i = 0; i < DefaultCount; i++)
					{
						object v = Make(e, name + i, at, depth, false);
						if (v != null) items.Add(v);
					}
				if (t.IsArray)
				{
					Array a = Array.CreateInstance(e, items.Count);
					for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
					return a;
				}
				var list = (IList)Activator.CreateInstance(t);
				foreach (object v in items) list.Add(v);
				return list;
			}
			if (typeof(Object).IsAssignableFrom(t)) return MakeObject(t, name, at, depth, single);
			if (Clone.PlainSerializable(t) && t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
			{
				object o = Activator.CreateInstance(t, true);
				Fill(o, at, depth - 1);
				return o;
			}
			return null;
		}

		static Object MakeObject(Type t, string name, Transform at, int depth, bool single)
		{
			// a single field of a game script type points at the one already in the scene, as a scene would
			// (a prefab's only within the prefab: an asset cannot point into a scene)
			if (single && IsGame(t) && typeof(Component).IsAssignableFrom(t))
			{
				Object found = at?.root.gameObject.GetComponentInChildren(t, true) ?? (at != null && at.root.gameObject.isAsset ? null : Object.FindObjectOfType(t, true));
				if (found != null) return found;
			}
			if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t.IsAbstract
				|| (t != typeof(GameObject) && t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) == null)) return null;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				if (at == null || t == typeof(RectTransform)) return null;
				var go = new GameObject(name, false);
				go.transform.SetParent(at, false);
				Object result = go;
				if (t == typeof(Transform)) result = go.transform;
				else if (t != typeof(GameObject))
				{
					Component c = go.AddComponent(t);
					if (IsGame(t)) Fill(c, go.transform, depth - 1);
					result = c;
				}
				go.SetActive(true);
				return result;
			}
			Object asset = Resources.Placeholder(t, name);
			if (asset is ScriptableObject && IsGame(t)) Fill(asset, at, depth - 1);
			return asset;
		}
	}
}

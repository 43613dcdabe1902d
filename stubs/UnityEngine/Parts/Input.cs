// Stand-in for the Unity engine (UnityEngine.Input, Touch, TouchPhase, KeyCode): no device is read; the host sets
// the pointer, buttons, keys and touches through the public Set/Press/Release members. A press or release shows
// as "Down"/"Up" during the next frame only; touches move from Began/Moved to Stationary, and Ended ones go away,
// after the frame that showed them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
		static List<Touch> touchList = new List<Touch>();
		static bool touchesFresh;
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		static Input()
		{
			PartsClock.Add(() => { NextFrame(); return true; });
			Host.Resetting += () =>
			{
				held.Clear(); down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear(); touchList.Clear(); axes.Clear();
				mousePosition = Vector3.zero;
			};
		}
		static void NextFrame()
		{
			(down, nextDown) = (nextDown, down); nextDown.Clear();
			(up, nextUp) = (nextUp, up); nextUp.Clear();
			if (!touchesFresh)
			{
				touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
				for (int i = 0; i < touchList.Count; i++) { Touch t = touchList[i]; t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; touchList[i] = t; }
			}
			touchesFresh = false;
		}

		// ---- the host's side ----
		public static void SetMouse(Vector2 screenPosition) => mousePosition = screenPosition;
		public static void PressKey(KeyCode key) { if (held.Add(key)) nextDown.Add(key); }
		public static void ReleaseKey(KeyCode key) { if (held.Remove(key)) nextUp.Add(key); }
		public static void PressMouse(int button = 0) => PressKey(KeyCode.Mouse0 + button);
		public static void ReleaseMouse(int button = 0) => ReleaseKey(KeyCode.Mouse0 + button);
		public static void SetTouches(params Touch[] touches) { touchList = new List<Touch>(touches); touchesFresh = true; }
		public static void SetAxis(string name, float value) => axes[name] = value;

		// ---- what the game reads ----
		public static Vector3 mousePosition { get; private set; }
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
		public static int touchCount => touchList.Count;
		public static Touch GetTouch(int index) => touchList[index];
		/// <summary>
		/// An axis that was never set reads 0 here, while Unity throws an ArgumentException for an
		/// axis name that is not defined in its input settings.
		/// </summary>
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
	}
}

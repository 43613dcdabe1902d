// Stand-in for the Unity engine (UnityEngine.Camera, Screen, SystemInfo): renders nothing; a camera maps screen
// points to the world and back (orthographic by default, as in this 2D game, or perspective) from its transform
// and the screen size the host sets, so a tap at a screen point reaches the object there.
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		/// <summary>
		/// Starts orthographic here, whereas a camera newly added in Unity starts in perspective
		/// mode.
		/// </summary>
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;
		public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;

		public static Camera main
		{
			get
			{
				Camera any = null;
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
				{
					if (!c.enabled) continue;
					if (c.CompareTag("MainCamera")) return c;
					// When no enabled camera has the MainCamera tag, this falls back to the first
					// enabled camera, while Unity's Camera.main gives null.
					any ??= c;
				}
				return any;
			}
		}
		public static Camera[] allCameras => System.Array.FindAll(Object.FindObjectsOfType<Camera>(), c => c.enabled);

		// world units per screen pixel at distance z in front of the camera
		float UnitsPerPixel(float z) => (orthographic ? 2f * orthographicSize : 2f * z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad)) / Mathf.Max(pixelHeight, 1);
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			float u = UnitsPerPixel(p.z);
			var local = new Vector3((p.x - r.center.x) * u, (p.y - r.center.y) * u, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Rect r = pixelRect;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float u = UnitsPerPixel(local.z);
			if (u == 0f) u = 1e-6f;
			return new Vector3(local.x / u + r.center.x, local.y / u + r.center.y, local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(pixelRect.x + v.x * pixelWidth, pixelRect.y + v.y * pixelHeight, v.z));
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 s = WorldToScreenPoint(w);
			return new Vector3((s.x - pixelRect.x) / Mathf.Max(pixelWidth, 1), (s.y - pixelRect.y) / Mathf.Max(pixelHeight, 1), s.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3((p.x - pixelRect.x) / Mathf.Max(pixelWidth, 1), (p.y - pixelRect.y) / Mathf.Max(pixelHeight, 1), p.z);
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(near, orthographic ? transform.forward : near - transform.position);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height can be set directly here, while in Unity both are read-only and change
		/// through SetResolution.
		/// </summary>
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static float dpi { get; set; } = 96f;
		public static bool fullScreen { get; set; } = true;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		static Screen() { Host.Resetting += () => { width = 1920; height = 1080; }; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; set; } = "Stand-in PC";
	}
}

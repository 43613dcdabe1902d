// Stand-in for the Unity engine (UnityEngine.Collider, BoxCollider, Rigidbody, Physics, Ray, RaycastHit): 3D
// colliders are boxes placed by their transform; raycasts test their world bounds, and trigger messages
// (OnTriggerEnter/Stay/Exit) go out each frame when a collider with a Rigidbody starts, keeps or stops overlapping
// another and one of the two is a trigger. Nothing is drawn; bodies are moved only by the game's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 dir;
		public Vector3 origin { get; set; }
		public Vector3 direction { get => dir; set => dir = value.normalized; }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 GetPoint(float distance) => origin + dir * distance;
		public override string ToString() => "Origin: " + origin + ", Dir: " + dir;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		internal virtual Vector3[] LocalCorners() => Box(Vector3.zero, Vector3.one);
		internal static Vector3[] Box(Vector3 c, Vector3 s)
		{
			var e = s * 0.5f;
			var r = new Vector3[8];
			for (int i = 0; i < 8; i++) r[i] = c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
			return r;
		}
		// world-space box around the collider's shape, through position, rotation and scale of its transform
		public Bounds bounds
		{
			get
			{
				Vector3[] cs = LocalCorners();
				var b = new Bounds(transform.TransformPoint(cs[0]), Vector3.zero);
				for (int i = 1; i < cs.Length; i++) b.Encapsulate(transform.TransformPoint(cs[i]));
				return b;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3[] LocalCorners() => Box(center, size);
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public Rigidbody() => PhysicsStep.Start();
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public const int AllLayers = ~0;
		public static bool queriesHitTriggers { get; set; } = true;

		internal static bool Live(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;
		/// <summary>
		/// A ray whose origin lies inside the box hits it here at distance 0 with a zero normal.
		/// Unity's physics raycasts do not report colliders that contain the ray's origin.
		/// </summary>
		internal static bool Hit(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default;
			Bounds b = c.bounds;
			Vector3 o = ray.origin, d = ray.direction, mn = b.min, mx = b.max, n = Vector3.zero;
			float tmin = 0f, tmax = maxDistance;
			for (int a = 0; a < 3; a++)
			{
				if (Mathf.Abs(d[a]) < 1e-8f) { if (o[a] < mn[a] || o[a] > mx[a]) return false; continue; }
				float t1 = (mn[a] - o[a]) / d[a], t2 = (mx[a] - o[a]) / d[a];
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > tmin) { tmin = t1; n = Vector3.zero; n[a] = d[a] > 0 ? -1f : 1f; }
				tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			hit = new RaycastHit { collider = c, distance = tmin, point = ray.GetPoint(tmin), normal = n };
			return true;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (Live(c) && (layerMask & (1 << c.gameObject.layer)) != 0 && (queriesHitTriggers || !c.isTrigger) && Hit(c, ray, maxDistance, out RaycastHit h))
					hits.Add(h);
			// Hits come back sorted nearest first here, while Unity does not define the order of
			// RaycastAll results.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask);
			hit = all.Length > 0 ? all[0] : default;
			return all.Length > 0;
		}
		public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => RaycastAll(ray, maxDistance, layerMask).Length > 0;
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Raycast(new Ray(origin, direction), maxDistance, layerMask);
	}
}

// Stand-in for the Unity engine (UnityEngine.Collider2D, BoxCollider2D, CircleCollider2D, PolygonCollider2D,
// Rigidbody2D, Physics2D, RaycastHit2D): nothing is drawn. Shapes are placed by their transform; point and ray
// queries test them; each frame, in fixed steps, dynamic bodies move by velocity, gravity and forces, are stopped
// by solid colliders (simple boxes), and trigger messages (OnTriggerEnter2D/Stay2D/Exit2D) go to both objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }
	public enum ForceMode2D { Force, Impulse }
	[Flags]
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
		public static implicit operator bool(RaycastHit2D h) => h.collider != null;
	}

	public class Collider2D : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
		// the shape as a local polygon (a circle overrides the tests)
		internal virtual Vector2[] Shape() => Square(offset, Vector2.one);
		internal static Vector2[] Square(Vector2 c, Vector2 s)
			=> new[] { c + new Vector2(-s.x, -s.y) / 2, c + new Vector2(s.x, -s.y) / 2, c + new Vector2(s.x, s.y) / 2, c + new Vector2(-s.x, s.y) / 2 };
		public virtual Bounds bounds
		{
			get
			{
				Vector2[] ps = Shape();
				var b = new Bounds(transform.TransformPoint(ps[0]), Vector3.zero);
				foreach (Vector2 p in ps) b.Encapsulate(transform.TransformPoint(p));
				return b;
			}
		}
		public virtual bool OverlapPoint(Vector2 point)
		{
			Vector2 p = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
			Vector2[] ps = Shape();
			bool inside = false;
			for (int i = 0, j = ps.Length - 1; i < ps.Length; j = i++)
				if ((ps[i].y > p.y) != (ps[j].y > p.y) && p.x < (ps[j].x - ps[i].x) * (p.y - ps[i].y) / (ps[j].y - ps[i].y) + ps[i].x) inside = !inside;
			return inside;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		internal override Vector2[] Shape() => Square(offset, size);
	}

	public class PolygonCollider2D : Collider2D
	{
		Vector2[] pts = Square(Vector2.zero, Vector2.one);
		public Vector2[] points { get => (Vector2[])pts.Clone(); set => pts = (Vector2[])value.Clone(); }
		internal override Vector2[] Shape() { var r = new Vector2[pts.Length]; for (int i = 0; i < r.Length; i++) r[i] = pts[i] + offset; return r; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
		public override Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.one * 2f * WorldRadius);
		public override bool OverlapPoint(Vector2 point) => Vector2.Distance(transform.TransformPoint(offset), point) <= WorldRadius;
	}

	public class Rigidbody2D : Component
	{
		internal Vector2 force;
		internal Vector2? moveTo;
		public RigidbodyType2D bodyType { get; set; }
		public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		public bool simulated { get; set; } = true;
		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1f;
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public RigidbodyConstraints2D constraints { get; set; }
		public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
		public Rigidbody2D() => PhysicsStep.Start();

		public void AddForce(Vector2 f) => AddForce(f, ForceMode2D.Force);
		public void AddForce(Vector2 f, ForceMode2D mode) { if (mode == ForceMode2D.Force) force += f; else velocity += f / mass; }
		public void MovePosition(Vector2 p) => moveTo = p;
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~4;
		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
		public static bool queriesHitTriggers { get; set; } = true;

		internal static bool Live(Collider2D c) => c != null && c.enabled && c.gameObject.activeInHierarchy;
		static IEnumerable<Collider2D> Query(int layerMask)
		{
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
				if (Live(c) && (layerMask & (1 << c.gameObject.layer)) != 0 && (queriesHitTriggers || !c.isTrigger)) yield return c;
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
		{
			Collider2D best = null;
			foreach (Collider2D c in Query(layerMask))
				if (c.OverlapPoint(point) && (best == null || c.transform.position.z < best.transform.position.z)) best = c;
			return best;
		}
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			if (direction.sqrMagnitude < 1e-12f)
			{
				Collider2D c = OverlapPoint(origin, layerMask);
				return new RaycastHit2D { collider = c, point = origin };
			}
			direction = direction.normalized;
			var hit = new RaycastHit2D { distance = float.MaxValue };
			foreach (Collider2D c in Query(layerMask))
			{
				// slab test against the world box of the shape
				Bounds b = c.bounds;
				// Each shape is tested only by its axis-aligned world box, so a ray can hit the
				// empty corners around a circle or a rotated box. Unity tests the exact shape.
				float tmin = 0f, tmax = distance;
				bool miss = false;
				for (int a = 0; a < 2 && !miss; a++)
				{
					float o = origin[a], d = direction[a], mn = b.min[a], mx = b.max[a];
					if (Mathf.Abs(d) < 1e-8f) { miss = o < mn || o > mx; continue; }
					float t1 = (mn - o) / d, t2 = (mx - o) / d;
					tmin = Mathf.Max(tmin, Mathf.Min(t1, t2)); tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
					miss = tmin > tmax;
				}
				if (!miss && tmin < hit.distance) hit = new RaycastHit2D { collider = c, distance = tmin, point = origin + direction * tmin };
			}
			if (hit.collider == null) hit.distance = 0f;
			return hit;
		}
	}

	// The per-frame physics of the stand-in: fixed steps of 2D bodies, then trigger messages (2D and 3D).
	internal static class PhysicsStep
	{
		static bool started;
		static float simulated;
		// touching pairs by instance ids (a destroyed component compares equal to null, so ids are the keys)
		static readonly Dictionary<(int, int), (Component, Component)> pairs2D = new Dictionary<(int, int), (Component, Component)>(), pairs3D = new Dictionary<(int, int), (Component, Component)>();

		internal static void Start()
		{
			if (started) return;
			started = true;
			simulated = Time.time;
			PartsClock.Add(() => { Frame(); return true; });
			Host.Resetting += () => { pairs2D.Clear(); pairs3D.Clear(); simulated = 0f; };
		}

		static void Frame()
		{
			if (simulated > Time.time) simulated = Time.time;
			Rigidbody2D[] bodies = Object.FindObjectsOfType<Rigidbody2D>();
			Collider2D[] cols = Array.FindAll(Object.FindObjectsOfType<Collider2D>(), Physics2D.Live);
			float dt = Time.fixedDeltaTime;
			while (simulated + dt <= Time.time + 1e-5f)
			{
				simulated += dt;
				foreach (Rigidbody2D rb in bodies) if (rb != null && rb.simulated) Move(rb, cols, dt);
			}
			// Trigger messages go out once per frame, after all the fixed steps, for both 2D and
			// 3D. In Unity they come from each physics step, so here OnTriggerStay arrives once a
			// frame however many steps ran.
			Report(pairs2D, Touching(cols, c => c.attachedRigidbody is Rigidbody2D r && r.simulated ? r : null, c => c.isTrigger, (a, b) => Overlap(a.bounds, b.bounds)), "2D");
			Collider[] cs = Object.FindObjectOfType<Rigidbody>() != null ? Array.FindAll(Object.FindObjectsOfType<Collider>(), Physics.Live) : new Collider[0];
			Report(pairs3D, Touching(cs, c => c.attachedRigidbody, c => c.isTrigger, (a, b) => a.bounds.Intersects(b.bounds)), "");
		}

		// pairs of a collider on a body and another collider (not on that body), one a trigger, overlapping
		static Dictionary<(int, int), (Component, Component)> Touching<C>(C[] cs, Func<C, Component> body, Func<C, bool> trigger, Func<C, C, bool> overlap) where C : Component
		{
			var now = new Dictionary<(int, int), (Component, Component)>();
			foreach (C a in cs)
			{
				Component ra = body(a);
				if (ra == null) continue;
				foreach (C b in cs)
					if (a != b && (trigger(a) || trigger(b)) && body(b) != ra && overlap(a, b))
						now[a.GetInstanceID() < b.GetInstanceID() ? (a.GetInstanceID(), b.GetInstanceID()) : (b.GetInstanceID(), a.GetInstanceID())] = (a, b);
			}
			return now;
		}
		static bool Overlap(Bounds a, Bounds b)
			=> a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y;

		static void Report(Dictionary<(int, int), (Component, Component)> was, Dictionary<(int, int), (Component, Component)> now, string suffix)
		{
			foreach (var p in now) Send(p.Value, was.ContainsKey(p.Key) ? "OnTriggerStay" : "OnTriggerEnter", suffix);
			foreach (var p in was) if (!now.ContainsKey(p.Key)) Send(p.Value, "OnTriggerExit", suffix);
			was.Clear();
			foreach (var p in now) was[p.Key] = p.Value;
		}
		static void Send((Component a, Component b) p, string message, string suffix)
		{
			if (p.a != null) p.a.gameObject.SendMessage(message + suffix, p.b, SendMessageOptions.DontRequireReceiver);
			if (p.b != null) p.b.gameObject.SendMessage(message + suffix, p.a, SendMessageOptions.DontRequireReceiver);
		}

		// one fixed step of a body: forces and gravity into velocity, then the move, axis by axis, undone on an
		// axis where it would run into a solid collider it was not already touching
		static void Move(Rigidbody2D rb, Collider2D[] cols, float dt)
		{
			if (rb.moveTo.HasValue) { rb.position = rb.moveTo.Value; rb.moveTo = null; }
			if (rb.bodyType == RigidbodyType2D.Static) { rb.force = Vector2.zero; return; }
			Vector2 v = rb.velocity;
			if (rb.bodyType == RigidbodyType2D.Dynamic)
			{
				v += (Physics2D.gravity * rb.gravityScale + rb.force / rb.mass) * dt;
				v *= 1f / (1f + rb.drag * dt);
			}
			rb.force = Vector2.zero;
			// FreezeRotation has no effect here because no body is ever rotated by this step.
			if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0f;
			if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0f;
			rb.velocity = v;
			if (v == Vector2.zero) return;
			List<Collider2D> own = new List<Collider2D>(), solid = new List<Collider2D>();
			foreach (Collider2D c in cols)
			{
				if (c == null) continue;
				if (c.attachedRigidbody == rb) own.Add(c);
				else if (!c.isTrigger) solid.Add(c);
			}
			// Collision is only a per-axis stop against bounding boxes, with no bounce, friction,
			// rotation or push given to the other body, unlike Unity's 2D physics. A body that
			// already overlaps a solid collider can move on through it.
			for (int axis = 0; axis < 2; axis++)
			{
				if (v[axis] == 0f) continue;
				var touching = rb.bodyType == RigidbodyType2D.Dynamic ? solid.FindAll(s => own.Exists(o => !o.isTrigger && Overlap(o.bounds, s.bounds))) : null;
				Vector2 before = rb.position, after = before;
				after[axis] += v[axis] * dt;
				rb.position = after;
				if (touching != null && solid.Exists(s => !touching.Contains(s) && own.Exists(o => !o.isTrigger && Overlap(o.bounds, s.bounds))))
				{
					rb.position = before;
					v[axis] = 0f;
					rb.velocity = v;
				}
			}
		}
	}
}

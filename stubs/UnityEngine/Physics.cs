// Stand-in for the engine's physics (UnityEngine), a plain one, not a physics engine: each step
// moves non-kinematic bodies (gravity, forces, constant forces), finds sphere and box contacts
// (boxes world-aligned) and sends OnTriggerEnter / OnCollisionEnter; a solid contact pushes the
// sphere out and reflects its velocity along the contact normal. Raycasts test the same colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		internal Vector3 acceleration, impulse;

		public Vector3 position { get => transform.position; set => transform.position = value; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: acceleration += force / mass; break;
				case ForceMode.Acceleration: acceleration += force; break;
				case ForceMode.Impulse: impulse += force / mass; break;
				default: impulse += force; break;
			}
		}
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
		public Vector3 relativeForce;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
		}
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		internal static float MaxAbs(Vector3 s) => Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		internal float WorldRadius => radius * MaxAbs(transform.lossyScale);
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * (2 * WorldRadius));
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		public override Bounds bounds
		{
			get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z))); }
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;
		public Transform transform;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float Skin = 0.01f;
		static HashSet<long> contacts = new HashSet<long>();

		internal static void Reset() { contacts.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject g in Engine.objects)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components) if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
			return list;
		}

		internal static void Step(float dt)
		{
			List<Rigidbody> moving = new List<Rigidbody>();
			float minRadius = 0.5f, maxMove = 0;
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				Rigidbody rb = g.GetComponent<Rigidbody>();
				if (!rb || rb.isKinematic) continue;
				Vector3 a = rb.acceleration + (rb.useGravity ? gravity : Vector3.zero);
				foreach (ConstantForce cf in g.GetComponents<ConstantForce>())
					if (cf.enabled) a += (cf.force + g.transform.rotation * cf.relativeForce) / rb.mass;
				rb.velocity += rb.impulse + a * dt;
				rb.acceleration = rb.impulse = Vector3.zero;
				moving.Add(rb);
				maxMove = Math.Max(maxMove, rb.velocity.magnitude * dt);
				SphereCollider s = g.GetComponent<SphereCollider>();
				if (s) minRadius = Math.Min(minRadius, Math.Max(0.01f, s.WorldRadius));
			}
			int steps = Mathf.Clamp((int)Math.Ceiling(maxMove / (0.5f * minRadius)), 1, 20);
			for (int i = 0; i < steps; i++)
			{
				foreach (Rigidbody rb in moving) if (!rb.destroyed && !rb.isKinematic) rb.transform.position += rb.velocity * (dt / steps);
				Contacts();
			}
		}

		static long Key(Collider a, Collider b) => ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);

		static void Contacts()
		{
			List<Collider> cols = LiveColliders();
			HashSet<long> found = new HashSet<long>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (a.gameObject == b.gameObject || !a.enabled || !b.enabled || a.destroyed || b.destroyed) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (!ra && !rb) continue;
					if (!Overlap(a, b, out Vector3 normal, out Vector3 point, out float depth)) continue;
					long key = Key(a, b);
					found.Add(key);
					// A pair that was already touching on the last pass gets no message at all;
					// Unity would send OnTriggerStay or OnCollisionStay while they touch, and the
					// matching Exit message when they separate, and none of these are sent here.
					if (contacts.Contains(key)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Engine.SendPhysics(a.gameObject, "OnTriggerEnter", b);
						Engine.SendPhysics(b.gameObject, "OnTriggerEnter", a);
						continue;
					}
					bool da = ra && !ra.isKinematic, db = rb && !rb.isKinematic;
					if (!da && !db) continue;
					Vector3 va = ra ? ra.velocity : Vector3.zero, vb = rb ? rb.velocity : Vector3.zero;
					// Only sphere colliders are moved out and bounced; a moving box touching
					// anything passes through, where Unity would separate the two bodies.
					if (da && a is SphereCollider) Bounce(ra, normal, depth);
					if (db && b is SphereCollider) Bounce(rb, -normal, depth);
					ContactPoint[] cp = { new ContactPoint { point = point, normal = normal } };
					Engine.SendPhysics(a.gameObject, "OnCollisionEnter", new Collision { collider = b, gameObject = b.gameObject, transform = b.transform, rigidbody = rb, relativeVelocity = va - vb, contacts = cp });
					ContactPoint[] cpb = { new ContactPoint { point = point, normal = -normal } };
					Engine.SendPhysics(b.gameObject, "OnCollisionEnter", new Collision { collider = a, gameObject = a.gameObject, transform = a.transform, rigidbody = ra, relativeVelocity = vb - va, contacts = cpb });
				}
			contacts = found;
		}

		static void Bounce(Rigidbody rb, Vector3 normal, float depth)
		{
			rb.transform.position += normal * (depth + 0.001f);
			float vn = Vector3.Dot(rb.velocity, normal);
			// The normal part of the velocity is reversed in full, a perfect bounce; Unity's
			// default physic material has zero bounciness, so there that part is removed instead.
			if (vn < 0) rb.velocity -= 2 * vn * normal;
		}

		/// <summary>The normal points from b toward a; depth is how far a must move out.</summary>
		static bool Overlap(Collider a, Collider b, out Vector3 normal, out Vector3 point, out float depth)
		{
			normal = point = Vector3.zero; depth = 0;
			if (a is SphereCollider sa && b is SphereCollider sb)
			{
				Vector3 ca = sa.bounds.center, cb = sb.bounds.center, d = ca - cb;
				float dist = d.magnitude, r = sa.WorldRadius + sb.WorldRadius;
				if (dist > r + Skin) return false;
				normal = dist > 1e-6f ? d / dist : Vector3.up;
				point = cb + normal * sb.WorldRadius;
				depth = Math.Max(0, r - dist);
				return true;
			}
			if (a is SphereCollider s1) return SphereBox(s1, b.bounds, out normal, out point, out depth);
			if (b is SphereCollider s2)
			{
				bool hit = SphereBox(s2, a.bounds, out normal, out point, out depth);
				normal = -normal;
				return hit;
			}
			Bounds ba = a.bounds, bb = b.bounds;
			Vector3 lo = Max(ba.min, bb.min), hi = Min(ba.max, bb.max);
			if (lo.x > hi.x + Skin || lo.y > hi.y + Skin || lo.z > hi.z + Skin) return false;
			point = (lo + hi) * 0.5f;
			Vector3 d2 = ba.center - bb.center;
			normal = Math.Abs(d2.y) >= Math.Abs(d2.x) && Math.Abs(d2.y) >= Math.Abs(d2.z) ? new Vector3(0, Math.Sign(d2.y), 0)
				: Math.Abs(d2.x) >= Math.Abs(d2.z) ? new Vector3(Math.Sign(d2.x), 0, 0) : new Vector3(0, 0, Math.Sign(d2.z));
			return true;
		}

		static bool SphereBox(SphereCollider s, Bounds box, out Vector3 normal, out Vector3 point, out float depth)
		{
			Vector3 c = s.bounds.center, min = box.min, max = box.max;
			float r = s.WorldRadius;
			Vector3 p = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
			Vector3 d = c - p;
			float dist = d.magnitude;
			if (dist > 1e-6f)
			{
				normal = d / dist; point = p; depth = Math.Max(0, r - dist);
				return dist <= r + Skin;
			}
			// The centre is inside the box: leave by the nearest face.
			float[] gaps = { c.x - min.x, max.x - c.x, c.y - min.y, max.y - c.y, c.z - min.z, max.z - c.z };
			int k = 0;
			for (int i = 1; i < 6; i++) if (gaps[i] < gaps[k]) k = i;
			Vector3[] dirs = { Vector3.left, Vector3.right, Vector3.down, Vector3.up, Vector3.back, Vector3.forward };
			normal = dirs[k];
			point = c + normal * gaps[k];
			depth = gaps[k] + r;
			return true;
		}

		static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
		static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1) =>
			Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

		/// <summary>The nearest collider the ray enters within maxDistance; colliders it starts inside are skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			hitInfo = default;
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero) return false;
			float best = maxDistance;
			bool any = false;
			foreach (Collider c in LiveColliders())
			{
				// A mask of -1, the default here, keeps every layer; Unity's default raycast mask
				// leaves out the Ignore Raycast layer.
				if (((1 << c.gameObject.layer) & layerMask) == 0) continue;
				float t; Vector3 n;
				if (c is SphereCollider s ? RaySphere(origin, dir, s.bounds.center, s.WorldRadius, out t, out n) : RayBox(origin, dir, c.bounds, out t, out n))
					if (t <= best) { best = t; any = true; hitInfo = new RaycastHit { point = origin + dir * t, normal = n, distance = t, collider = c }; }
			}
			return any;
		}

		static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t, out Vector3 n)
		{
			t = 0; n = Vector3.zero;
			Vector3 oc = o - c;
			float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - r * r;
			if (cc <= 0) return false;
			float disc = b * b - cc;
			if (disc < 0) return false;
			t = -b - (float)Math.Sqrt(disc);
			if (t < 0) return false;
			n = ((o + d * t) - c).normalized;
			return true;
		}

		static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float t, out Vector3 n)
		{
			t = 0; n = Vector3.zero;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			bool inside = true;
			for (int i = 0; i < 3; i++) if (oo[i] < lo[i] || oo[i] > hi[i]) inside = false;
			if (inside) return false;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dd[i]) < 1e-9f) { if (oo[i] < lo[i] || oo[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (tmin < 0) return false;
			t = tmin;
			float[] nn = new float[3];
			nn[axis] = dd[axis] > 0 ? -1 : 1;
			n = new Vector3(nn[0], nn[1], nn[2]);
			return true;
		}
	}
}

// Stands in for UnityEngine's physics (Collider, BoxCollider, SphereCollider, Rigidbody, Physics)
// without simulation: colliders have world axis-aligned bounds, rays and capsules are tested against
// them, and trigger messages go out for overlapping pairs each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get; set; }

		// The nearest Rigidbody on this object or above it.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; !ReferenceEquals(t, null); t = t.m_Parent) {
					Rigidbody rb = t.m_GameObject.First<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		// The world axis-aligned box around the collider.
		public Bounds bounds { get { return WorldBounds(); } }

		internal virtual Bounds WorldBounds() { return transform.localToWorld.TransformBounds(LocalBounds()); }

		internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.zero); }

		internal bool Working { get { return m_Enabled && !destroyed && Engine.Live(m_GameObject); } }

		// A ray against the collider's world box; no hit when disabled, inactive, farther than
		// maxDistance or starting inside.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!Working) return false;
			Bounds b = bounds;
			float d;
			if (!b.IntersectRay(ray, out d) || d > maxDistance) return false;
			hitInfo.point = ray.GetPoint(d);
			hitInfo.distance = d;
			hitInfo.collider = this;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override Bounds LocalBounds() { return new Bounds(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		// A sphere grows with the largest scale axis, as in Unity.
		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			float scale = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			float r = radius * scale;
			return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
		}
	}

	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	// Keeps its flags and velocity and records the forces and torques given to it; nothing moves.
	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public Vector3 velocity { get; set; }

		// Every force and torque given, in order, with its mode.
		public List<KeyValuePair<Vector3, ForceMode>> forces = new List<KeyValuePair<Vector3, ForceMode>>();
		public List<KeyValuePair<Vector3, ForceMode>> torques = new List<KeyValuePair<Vector3, ForceMode>>();

		public void AddForce(Vector3 force, ForceMode mode) { forces.Add(new KeyValuePair<Vector3, ForceMode>(force, mode)); }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode) { torques.Add(new KeyValuePair<Vector3, ForceMode>(torque, mode)); }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }

		internal override void AfterClone()
		{
			forces = new List<KeyValuePair<Vector3, ForceMode>>();
			torques = new List<KeyValuePair<Vector3, ForceMode>>();
		}
	}

	public static class Physics
	{
		internal static Dictionary<long, Collider[]> triggerPairs = new Dictionary<long, Collider[]>();

		// True when a working collider on a layer in layerMask meets the capsule from start to end.
		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask)
		{
			Vector3 lo = Vector3.Min(start, end) - Vector3.one * radius, hi = Vector3.Max(start, end) + Vector3.one * radius;
			foreach (Collider c in Engine.colliders) {
				if ((layerMask & (1 << c.m_GameObject.layer)) == 0 || !c.Working) continue;
				Bounds b = c.bounds;
				Vector3 bl = b.min, bh = b.max;
				if (bl.x > hi.x || bh.x < lo.x || bl.y > hi.y || bh.y < lo.y || bl.z > hi.z || bh.z < lo.z) continue;
				if (SegmentBoxDistance(start, end, bl, bh) <= radius) return true;
			}
			return false;
		}

		// The distance from a segment to a box; the distance along the segment is convex, so a
		// ternary search finds its minimum.
		static float SegmentBoxDistance(Vector3 a, Vector3 b, Vector3 lo, Vector3 hi)
		{
			double t0 = 0, t1 = 1;
			for (int i = 0; i < 60 && t1 - t0 > 1e-7; i++) {
				double m1 = t0 + (t1 - t0) / 3, m2 = t1 - (t1 - t0) / 3;
				if (PointBoxDistance(a + (b - a) * (float)m1, lo, hi) <= PointBoxDistance(a + (b - a) * (float)m2, lo, hi)) t1 = m2;
				else t0 = m1;
			}
			return PointBoxDistance(a + (b - a) * (float)((t0 + t1) / 2), lo, hi);
		}

		static float PointBoxDistance(Vector3 p, Vector3 lo, Vector3 hi)
		{
			return (Vector3.Max(lo, Vector3.Min(hi, p)) - p).magnitude;
		}

		struct Entry
		{
			public Collider collider;
			public Vector3 min, max;
		}

		static readonly List<Entry> entries = new List<Entry>();
		static Dictionary<long, Collider[]> current = new Dictionary<long, Collider[]>();

		// One frame of triggers: Enter for new overlapping pairs, Stay for continuing ones, Exit for
		// pairs that separated; a pair whose collider stopped working is dropped without Exit.
		internal static void RunTriggers()
		{
			entries.Clear();
			foreach (Collider c in Engine.colliders) {
				if (!c.Working) continue;
				Bounds b = c.bounds;
				entries.Add(new Entry { collider = c, min = b.min, max = b.max });
			}
			// Sweep along x: a box meets only the boxes that start before it ends.
			entries.Sort((p, q) => p.min.x.CompareTo(q.min.x));
			current.Clear();
			for (int i = 0; i < entries.Count; i++) {
				Entry a = entries[i];
				for (int j = i + 1; j < entries.Count; j++) {
					Entry b = entries[j];
					if (b.min.x >= a.max.x) break;
					if (!a.collider.isTrigger && !b.collider.isTrigger) continue;
					if (b.min.y >= a.max.y || a.min.y >= b.max.y || b.min.z >= a.max.z || a.min.z >= b.max.z) continue;
					if (!Interacts(a.collider, b.collider)) continue;
					Collider first = a.collider, second = b.collider;
					if (first.instanceId > second.instanceId) { first = b.collider; second = a.collider; }
					current[((long)first.instanceId << 32) | (uint)second.instanceId] = new Collider[] { first, second };
				}
			}
			Dictionary<long, Collider[]> previous = triggerPairs;
			triggerPairs = current;
			current = previous;
			List<long> keys = new List<long>(triggerPairs.Keys);
			keys.Sort();
			foreach (long key in keys) Deliver(triggerPairs[key], previous.ContainsKey(key) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (KeyValuePair<long, Collider[]> old in previous)
				if (!triggerPairs.ContainsKey(old.Key)) Deliver(old.Value, "OnTriggerExit");
		}

		// To the scripts of both colliders' objects, and of their Rigidbodies' objects where those
		// are others (a child's collider is part of the Rigidbody above it), while both work.
		static void Deliver(Collider[] pair, string message)
		{
			Collider a = pair[0], b = pair[1];
			if (!a.Working || !b.Working) return;
			Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
			Engine.SendToObject(a.m_GameObject, message, b);
			if (ra != null && !ReferenceEquals(ra.m_GameObject, a.m_GameObject) && a.Working && b.Working) Engine.SendToObject(ra.m_GameObject, message, b);
			if (a.Working && b.Working) Engine.SendToObject(b.m_GameObject, message, a);
			if (rb != null && !ReferenceEquals(rb.m_GameObject, b.m_GameObject) && a.Working && b.Working) Engine.SendToObject(rb.m_GameObject, message, a);
		}

		// Colliders on one object or on one Rigidbody never touch each other.
		static bool Interacts(Collider a, Collider b)
		{
			if (ReferenceEquals(a.m_GameObject, b.m_GameObject)) return false;
			Rigidbody ra = a.attachedRigidbody;
			return ra == null || !ReferenceEquals(ra, b.attachedRigidbody);
		}
	}
}

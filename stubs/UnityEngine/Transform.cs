// Stands in for UnityEngine.Transform: position, rotation and scale in a parent-child hierarchy,
// local and world.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return ReferenceEquals(m_Parent, null) ? m_LocalPosition : m_Parent.localToWorld.MultiplyPoint(m_LocalPosition); }
			set { m_LocalPosition = ReferenceEquals(m_Parent, null) ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(m_Parent, null) ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = ReferenceEquals(m_Parent, null) ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		// The world scale, ignoring the skew that rotated parents with uneven scale would give.
		public Vector3 lossyScale
		{
			get { return ReferenceEquals(m_Parent, null) ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		internal Affine localToWorld
		{
			get
			{
				Affine local = Affine.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
				return ReferenceEquals(m_Parent, null) ? local : m_Parent.localToWorld * local;
			}
		}

		// Setting the parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (ReferenceEquals(value, m_Parent)) return;
				for (Transform t = value; !ReferenceEquals(t, null); t = t.m_Parent)
					if (ReferenceEquals(t, this)) throw new InvalidOperationException("Transform.parent: '" + name + "' cannot be parented under itself or its own child");
				bool was = Engine.Live(m_GameObject);
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (!ReferenceEquals(m_Parent, null)) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (!ReferenceEquals(value, null)) value.m_Children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = ReferenceEquals(value, null) ? Vector3.one : value.lossyScale;
				m_LocalScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				Engine.LivenessChanged(m_GameObject, was);
			}
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform root
		{
			get
			{
				Transform t = this;
				while (!ReferenceEquals(t.m_Parent, null)) t = t.m_Parent;
				return t;
			}
		}

		// The children, as they are when the loop starts.
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		public Vector3 TransformPoint(Vector3 position) { return localToWorld.MultiplyPoint(position); }

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = ReferenceEquals(m_Parent, null) ? position : m_Parent.InverseTransformPoint(position);
			p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
			return new Vector3(Div(p.x, m_LocalScale.x), Div(p.y, m_LocalScale.y), Div(p.z, m_LocalScale.z));
		}

		// Rotates in the object's own space: z first, then x, then y.
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		internal override Component CloneComponent() { throw new InvalidOperationException("a Transform is cloned with its GameObject"); }
	}

	// A 3x4 affine matrix: three column vectors and a translation.
	internal struct Affine
	{
		public Vector3 c0, c1, c2, t;

		public static Affine TRS(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			Affine a;
			a.c0 = rotation * new Vector3(scale.x, 0f, 0f);
			a.c1 = rotation * new Vector3(0f, scale.y, 0f);
			a.c2 = rotation * new Vector3(0f, 0f, scale.z);
			a.t = position;
			return a;
		}

		public Vector3 MultiplyVector(Vector3 v) { return c0 * v.x + c1 * v.y + c2 * v.z; }
		public Vector3 MultiplyPoint(Vector3 p) { return c0 * p.x + c1 * p.y + c2 * p.z + t; }

		public static Affine operator *(Affine a, Affine b)
		{
			Affine r;
			r.c0 = a.MultiplyVector(b.c0);
			r.c1 = a.MultiplyVector(b.c1);
			r.c2 = a.MultiplyVector(b.c2);
			r.t = a.MultiplyPoint(b.t);
			return r;
		}

		// The world box around a local box under this matrix.
		public Bounds TransformBounds(Bounds local)
		{
			Vector3 e = local.extents;
			Vector3 ext = new Vector3(
				Math.Abs(c0.x) * e.x + Math.Abs(c1.x) * e.y + Math.Abs(c2.x) * e.z,
				Math.Abs(c0.y) * e.x + Math.Abs(c1.y) * e.y + Math.Abs(c2.y) * e.z,
				Math.Abs(c0.z) * e.x + Math.Abs(c1.z) * e.y + Math.Abs(c2.z) * e.z);
			return new Bounds(MultiplyPoint(local.center), ext * 2f);
		}
	}
}

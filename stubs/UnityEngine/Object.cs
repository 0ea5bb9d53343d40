// Stands in for UnityEngine.Object: the base of every engine object. A destroyed object compares
// equal to null; Destroy takes effect at the end of the frame; Instantiate clones a hierarchy.
using System;

namespace UnityEngine
{
	public class Object
	{
		static int lastInstanceId;

		internal int instanceId = ++lastInstanceId;
		internal bool destroyed;
		string m_Name = "";

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value ?? ""; }

		// A fresh identity for a member-wise copy of this object.
		internal void NewIdentity()
		{
			instanceId = ++lastInstanceId;
			destroyed = false;
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return instanceId; }

		public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}

		// Marks the root of the object's hierarchy to survive Application.LoadLevel.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component) go = ((Component)target).gameObject;
			if (IsNull(go)) return;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation, true);
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Instantiate(original, Vector3.zero, Quaternion.identity, false);
		}
	}

	// Unity serializes a private field so marked: Instantiate copies it into the clone.
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}

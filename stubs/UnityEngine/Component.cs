// Stands in for UnityEngine.Component and UnityEngine.Behaviour: parts attached to a GameObject,
// with Unity's shortcut properties; a Behaviour can be enabled and disabled.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Component, this stub has no SendMessage, BroadcastMessage or GetComponents,
	/// so scripts must reach other parts through GetComponent or the shortcut properties.
	/// </summary>
	public class Component : Object
	{
		internal GameObject m_GameObject;

		internal Component() { }

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.m_Transform; } }

		internal override string GetName() { return ReferenceEquals(m_GameObject, null) ? "" : m_GameObject.name; }
		internal override void SetName(string value) { if (!ReferenceEquals(m_GameObject, null)) m_GameObject.name = value; }

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public Component GetComponentInChildren(Type t) { return m_GameObject.GetComponentInChildren(t); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return m_GameObject.GetComponentsInChildren(t, includeInactive); }

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public AudioSource audio { get { return m_GameObject.audio; } }

		// The copy that Instantiate attaches to a clone: the same settings, a new identity.
		internal virtual Component CloneComponent()
		{
			Component c = (Component)MemberwiseClone();
			c.NewIdentity();
			c.m_GameObject = null;
			c.AfterClone();
			return c;
		}

		internal virtual void AfterClone() { }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				EnabledChanged();
			}
		}

		internal virtual void EnabledChanged() { }
	}
}

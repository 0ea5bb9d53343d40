// Stands in for UnityEngine.GameObject: a named, tagged, layered node that holds components and a
// Transform, with activity that sends OnEnable/OnDisable to its scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps components in a list and walks Transform parents to decide activity; tags are plain
	/// strings, with no project tag list behind them.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_Active = true;
		internal bool prefabRoot;
		internal bool keepOnLoad;
		string m_Tag = "Untagged";
		int m_Layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			Engine.Attach(this, m_Transform);
			Engine.objects.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }

		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_Active) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = Engine.Live(this);
			m_Active = value;
			Engine.LivenessChanged(this, was);
		}

		public string tag
		{
			get { return m_Tag; }
			// This stub accepts any string as a tag, while Unity throws for a tag that is not
			// defined in the project.
			set { m_Tag = value ?? "Untagged"; }
		}

		public int layer
		{
			get { return m_Layer; }
			set
			{
				if (value < 0 || value > 31) throw new ArgumentException("A game object can only be in one layer. The layer needs to be in the range [0...31]");
				m_Layer = value;
			}
		}

		public bool CompareTag(string tag) { return m_Tag == tag; }

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return m_Transform;
			if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
				throw new ArgumentException("AddComponent: " + componentType + " is not a component type that can be added");
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Engine.Attach(this, c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !Engine.building && Engine.Live(this)) Engine.Wake(mb);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		// Depth first, this object first; only components on active objects are returned.
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			return FindInChildren(this, type);
		}

		static Component FindInChildren(GameObject go, Type type)
		{
			Component c = go.GetComponent(type);
			if (!ReferenceEquals(c, null)) return c;
			foreach (Transform child in go.m_Transform.m_Children) {
				if (!child.m_GameObject.m_Active) continue;
				c = FindInChildren(child.m_GameObject, type);
				if (!ReferenceEquals(c, null)) return c;
			}
			return null;
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			if (includeInactive || activeInHierarchy) Collect(this, type, includeInactive, found);
			return found.ToArray();
		}

		static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
		{
			foreach (Component c in go.components)
				if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform child in go.m_Transform.m_Children)
				if (includeInactive || child.m_GameObject.m_Active) Collect(child.m_GameObject, type, includeInactive, found);
		}

		internal T First<T>() where T : Component
		{
			foreach (Component c in components) {
				T t = c as T;
				if (!ReferenceEquals(t, null)) return t;
			}
			return null;
		}

		public Renderer renderer { get { return First<Renderer>(); } }
		public Collider collider { get { return First<Collider>(); } }
		public Rigidbody rigidbody { get { return First<Rigidbody>(); } }
		public Animation animation { get { return First<Animation>(); } }
		public AudioSource audio { get { return First<AudioSource>(); } }

		// The first active scene object with this name.
		public static GameObject Find(string name)
		{
			// This stub matches only the whole name, while Unity's Find also reads a '/' as a path
			// through the hierarchy.
			foreach (GameObject go in Engine.objects)
				if (go.name == name && Engine.Live(go)) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.m_Tag == tag && Engine.Live(go)) return go;
			return null;
		}
	}
}

// Stands in for UnityEngine's rendering types without pixels: Renderer (bounds, visibility from the
// main camera), Material, Shader, Texture, Mesh, MeshFilter, TextMesh, ParticleSystem, Light and the
// scene's render and lightmap settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		internal bool m_Enabled = true;
		Material m_Material;
		bool ownsMaterial;
		internal bool lastVisible;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int lightmapIndex { get; set; } = -1;

		// The material asset, shared with every renderer that uses it (a default one when none was set).
		public Material sharedMaterial
		{
			get
			{
				if (m_Material == null) m_Material = new Material(Shader.Find("Diffuse"));
				return m_Material;
			}
			set { m_Material = value; ownsMaterial = false; }
		}

		// This renderer's own copy of its material, made on first use as in Unity.
		public Material material
		{
			get
			{
				if (!ownsMaterial || m_Material == null) {
					Material source = sharedMaterial;
					m_Material = new Material(source);
					m_Material.name = source.name + " (Instance)";
					ownsMaterial = true;
				}
				return m_Material;
			}
			set { m_Material = value; ownsMaterial = false; }
		}

		// The world box: the mesh's bounds (a unit box without a mesh) through the transform.
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = m_GameObject.First<MeshFilter>();
				Mesh mesh = filter != null ? filter.sharedMesh : null;
				Bounds local = mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				return transform.localToWorld.TransformBounds(local);
			}
		}

		// Enabled, on a live object, and inside the main camera's view up to its far plane.
		public bool isVisible
		{
			get
			{
				if (!m_Enabled || destroyed || !Engine.Live(m_GameObject)) return false;
				Camera cam = Camera.main;
				return cam != null && cam.Sees(bounds);
			}
		}

		internal override void AfterClone()
		{
			ownsMaterial = false;
			lastVisible = false;
		}

		// After LateUpdate: OnBecameVisible / OnBecameInvisible where visibility flipped.
		internal static void RunVisibility()
		{
			List<Renderer> all = Engine.renderers;
			int n = all.Count;
			for (int i = 0; i < n; i++) {
				Renderer r = all[i];
				if (r.destroyed) continue;
				bool live = Engine.Live(r.m_GameObject);
				bool visible = live && r.isVisible;
				if (visible == r.lastVisible) continue;
				r.lastVisible = visible;
				// A renderer that was seen and is then switched off or deactivated tells its scripts too.
				Engine.SendToObject(r.m_GameObject, visible ? "OnBecameVisible" : "OnBecameInvisible", null, true);
			}
		}
	}

	public class MeshRenderer : Renderer { }


	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();

		Shader(string name) { this.name = name; }

		// Every name finds a shader; the same name gives the same shader.
		public static Shader Find(string name)
		{
			Shader s;
			if (!known.TryGetValue(name, out s) || s.destroyed) known[name] = s = new Shader(name);
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = "New Material";
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		// A color never set reads as the built-in shaders' default: white for _Color, half grey at
		// half alpha for the particle shaders' _TintColor, clear for anything else.
		public Color GetColor(string propertyName)
		{
			Color c;
			if (colors.TryGetValue(propertyName, out c)) return c;
			if (propertyName == "_Color") return Color.white;
			if (propertyName == "_TintColor") return new Color(0.5f, 0.5f, 0.5f, 0.5f);
			return Color.clear;
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Mesh : Object
	{
		// A new mesh stands for a placeholder unit cube until its bounds are set.
		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
		public Vector2[] uv { get; set; } = new Vector2[0];

		public Mesh() { name = ""; }

		internal Mesh Copy()
		{
			Mesh m = new Mesh();
			m.name = name;
			m.bounds = bounds;
			m.uv = (Vector2[])uv.Clone();
			return m;
		}
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		bool ownsMesh;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; ownsMesh = false; } }

		// This filter's own copy of its mesh, made on first use as in Unity.
		public Mesh mesh
		{
			get
			{
				if (!ownsMesh || m_Mesh == null) {
					Mesh copy = m_Mesh != null ? m_Mesh.Copy() : new Mesh();
					copy.name = (m_Mesh != null ? m_Mesh.name : "") + " Instance";
					m_Mesh = copy;
					ownsMesh = true;
				}
				return m_Mesh;
			}
			set { m_Mesh = value; ownsMesh = false; }
		}

		internal override void AfterClone() { ownsMesh = false; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	// Particles are not simulated: emission is a flag and emitted particles are counted.
	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public int particleCount { get; private set; }

		public void Emit(int count) { particleCount += count; }
	}

	public enum LightType { Spot = 0, Directional = 1, Point = 2 }

	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public static class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogEndDistance = 300f;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public sealed class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}
}

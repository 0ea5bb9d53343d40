using UnityEngine;

namespace Example
{
	// Blank placeholders for the scenes' art: plain objects, quads with a renderer, texts.
	public static class Build
	{
		public static GameObject Object(string name, Transform parent, Vector3 localPosition)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = localPosition;
			return go;
		}

		// A flat quad of the given size: a mesh filter whose bounds are the quad, and its renderer.
		public static MeshRenderer Quad(string name, Transform parent, Vector3 localPosition, Vector2 size)
		{
			GameObject go = Object(name, parent, localPosition);
			MeshFilter filter = go.AddComponent<MeshFilter>();
			filter.sharedMesh = new Mesh();
			filter.sharedMesh.bounds = new Bounds(Vector3.zero, new Vector3(size.x, size.y, 0.01f));
			MeshRenderer renderer = go.AddComponent<MeshRenderer>();
			renderer.sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
			return renderer;
		}

		// A quad that can be tapped: its collider covers it.
		public static MeshRenderer Button(string name, Transform parent, Vector3 localPosition, Vector2 size)
		{
			MeshRenderer renderer = Quad(name, parent, localPosition, size);
			renderer.gameObject.AddComponent<BoxCollider>().size = new Vector3(size.x, size.y, 0.1f);
			return renderer;
		}

		public static TextMesh Text(string name, Transform parent, Vector3 localPosition, string text)
		{
			MeshRenderer renderer = Quad(name, parent, localPosition, new Vector2(2, 0.5f));
			TextMesh mesh = renderer.gameObject.AddComponent<TextMesh>();
			mesh.text = text;
			return mesh;
		}

		// A text whose quad has the given size, for texts smaller than the default one.
		public static TextMesh Text(string name, Transform parent, Vector3 localPosition, string text, Vector2 size)
		{
			MeshRenderer renderer = Quad(name, parent, localPosition, size);
			TextMesh mesh = renderer.gameObject.AddComponent<TextMesh>();
			mesh.text = text;
			return mesh;
		}

		public static Camera Camera(string name, Vector3 position)
		{
			GameObject go = Object(name, null, position);
			go.tag = "MainCamera";
			return go.AddComponent<Camera>();
		}
	}
}

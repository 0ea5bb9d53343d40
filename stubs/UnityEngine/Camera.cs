// Stands in for UnityEngine.Camera: a perspective camera looking along its transform's forward
// axis; screen points are pixels with the origin at the bottom left.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);

		public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

		// The first enabled camera tagged MainCamera on an active scene object.
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.cameras)
					if (c.m_Enabled && !c.destroyed && c.m_GameObject.CompareTag("MainCamera") && Engine.Live(c.m_GameObject)) return c;
				return null;
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0); } }

		// x, y in pixels; z in world units in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float th = TanHalf, tw = th * aspect;
			if (c.z == 0f) c.z = 1E-06f;
			return new Vector3((c.x / (c.z * tw) + 1f) * 0.5f * Screen.width, (c.y / (c.z * th) + 1f) * 0.5f * Screen.height, c.z);
		}

		// The ray from the near plane through the pixel.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float th = TanHalf, tw = th * aspect;
			Vector3 dir = new Vector3((position.x / Screen.width * 2f - 1f) * tw, (position.y / Screen.height * 2f - 1f) * th, 1f);
			Quaternion r = transform.rotation;
			return new Ray(transform.position + r * (dir * nearClipPlane), r * dir);
		}

		// True unless the box lies wholly outside one plane of the view frustum (near to far plane).
		internal bool Sees(Bounds b)
		{
			float th = TanHalf, tw = th * aspect, near = nearClipPlane, far = farClipPlane;
			Vector3 lo = b.min, hi = b.max, eye = transform.position;
			Quaternion inverse = Quaternion.Inverse(transform.rotation);
			Vector3[] corners = new Vector3[8];
			for (int i = 0; i < 8; i++)
				corners[i] = inverse * (new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z) - eye);
			for (int plane = 0; plane < 6; plane++) {
				bool allOutside = true;
				foreach (Vector3 c in corners) {
					bool outside;
					switch (plane) {
						case 0: outside = c.z < near; break;
						case 1: outside = c.z > far; break;
						case 2: outside = c.x > c.z * tw; break;
						case 3: outside = -c.x > c.z * tw; break;
						case 4: outside = c.y > c.z * th; break;
						default: outside = -c.y > c.z * th; break;
					}
					if (!outside) { allOutside = false; break; }
				}
				if (allOutside) return false;
			}
			return true;
		}
	}
}

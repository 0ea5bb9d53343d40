// Stands in for UnityEngine.Input, Touch, TouchPhase and KeyCode: the input is whatever the host
// put in EngineHost for this frame.
using System;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
	}

	public static class Input
	{
		// Unity's key name for a KeyCode: "escape", "up", "space", ...
		internal static string KeyName(KeyCode key)
		{
			switch (key) {
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
			}
			return key.ToString().ToLowerInvariant();
		}

		public static Touch[] touches { get { return EngineHost.Touches == null ? new Touch[0] : (Touch[])EngineHost.Touches.Clone(); } }

		public static Vector3 mousePosition { get { return EngineHost.MousePosition; } }
		public static Vector3 acceleration { get { return EngineHost.Acceleration; } }

		// Buttons 0 (left) and 1 (right) are the ones the host drives.
		public static bool GetMouseButton(int button) { return button == 0 ? EngineHost.MouseHeld : button == 1 && EngineHost.RightMouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 ? EngineHost.MouseDown : button == 1 && EngineHost.RightMouseDown; }

		public static bool GetKeyDown(string name) { return EngineHost.KeysDown != null && EngineHost.KeysDown.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(KeyName(key)); }

		public static float GetAxis(string axisName) { return axisName == "Horizontal" ? EngineHost.HorizontalAxis : 0f; }
	}
}

// Stands in for UnityEngine.Mathf: float math helpers as Unity defines them.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = 3.14159274f;
		public const float Deg2Rad = 0.0174532924f;
		public const float Rad2Deg = 57.29578f;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }

		public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }

		// Goes from 0 up to length and back down, over and over.
		public static float PingPong(float t, float length)
		{
			t = Repeat(t, length * 2f);
			return length - Math.Abs(t - length);
		}
	}
}

// Stands in for UnityEngine.Random: the engine's random numbers (int ranges exclude the maximum,
// float ranges include it), seeded through EngineHost.Seed.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		internal static void Reseed(int seed)
		{
			generator = new System.Random(seed);
		}

		// A float in 0..1, both ends included.
		public static float value { get { return (float)(generator.Next(0, 16777217) / 16777216.0); } }

		public static int Range(int min, int max)
		{
			if (min >= max) return min;
			return (int)(min + (long)(generator.NextDouble() * ((long)max - min)));
		}

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = generator.NextDouble() * Math.PI * 2, radius = Math.Sqrt(generator.NextDouble());
				return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
			}
		}
	}
}

// Stand-in for the Unity engine (UnityEngine.Random): one shared generator; setting seed makes a run repeatable.
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static int currentSeed = Environment.TickCount;
		private static System.Random generator = new System.Random(currentSeed);

		public static int seed
		{
			get { return currentSeed; }
			set
			{
				currentSeed = value;
				generator = new System.Random(value);
			}
		}

		// 0 to 1, both included.
		public static float value
		{
			get { return generator.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
		}

		// min to max, both included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min included, max excluded; min when they are equal. With max below min, as in Unity, the
		// result is above max and at most min.
		public static int Range(int min, int max)
		{
			if (min < max) return (int)(min + generator.NextInt64((long)max - min));
			if (min > max) return (int)(min - generator.NextInt64((long)min - max));
			return min;
		}
	}
}

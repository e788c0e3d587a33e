// Stand-in for the Unity engine's Random, written for this project: a seedable generator.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(Environment.TickCount);

		public static void InitState(int seed)
		{
			rng = new System.Random(seed);
		}

		// 0 to 1, both ends included.
		public static float value { get { return (float)(rng.Next(0, 0x1000001) / (double)0x1000000); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// The maximum is excluded; equal bounds give min.
		public static int Range(int min, int max)
		{
			if (min == max)
				return min;
			return min < max ? rng.Next(min, max) : rng.Next(max + 1, min + 1);
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): random numbers from one reseedable generator.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		// 0..1, both ends included.
		public static float value
		{
			get { return (float)(generator.Next(0, 16777217) / 16777216.0); }
		}

		// min..max, both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min..max-1 (max is never returned); min when both are equal.
		public static int Range(int min, int max)
		{
			if (min == max)
				return min;
			if (min < max)
				return generator.Next(min, max);
			return min - generator.Next(0, min - max);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = generator.NextDouble() * 2.0 * Math.PI;
				double radius = Math.Sqrt(generator.NextDouble());
				return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
			}
		}
	}
}

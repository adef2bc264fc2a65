// Stand-in for Unity's engine (UnityEngine.Random): random numbers from System.Random.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		// Reseeds the generator (tests use it for repeatable runs).
		public static void InitState(int seed) { rng = new System.Random(seed); }

		// Integer range: min inclusive, max exclusive; min when the range is empty.
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }

		// Float range: both ends inclusive.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static float value { get { return (float)(rng.Next(0, 16777217) / 16777216.0); } }

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = rng.NextDouble() * 2 * Math.PI;
				double radius = Math.Sqrt(rng.NextDouble());
				return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
			}
		}
	}
}

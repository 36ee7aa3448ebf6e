// Stand-in for UnityEngine.Random: the engine's random numbers, backed by System.Random
// (Range on ints excludes the upper bound, on floats includes it).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random sRandom = new System.Random();

		public static void InitState(int seed)
		{
			sRandom = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : sRandom.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(sRandom.Next(0, 16777217) / 16777216.0);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = sRandom.NextDouble() * 2.0 * System.Math.PI;
				double radius = System.Math.Sqrt(sRandom.NextDouble());
				return new Vector2((float)(radius * System.Math.Cos(angle)), (float)(radius * System.Math.Sin(angle)));
			}
		}
	}
}

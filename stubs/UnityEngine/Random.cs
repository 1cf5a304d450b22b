// Stand-in for Unity's Random over System.Random (int Range excludes max, float Range includes it).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }

		static float value { get { return (float)(rng.Next(0, 16777217) / 16777216.0); } }

		public static int Range(int min, int max)
		{
			if (min < max) return min + rng.Next(max - min);
			if (min > max) return min - rng.Next(min - max);
			return min;
		}

		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}

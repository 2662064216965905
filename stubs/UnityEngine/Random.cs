// Stand-in for Unity's Random, written for this project from its callers; plain, does the work the scripts rely on.
// Deterministic: a System.Random made from `seed`, remade whenever the seed is set.

namespace UnityEngine
{
	public static class Random
	{
		private static int seedValue;
		private static System.Random rng = new System.Random(0);

		public static int seed
		{
			get { return seedValue; }
			set { seedValue = value; rng = new System.Random(value); }
		}

		// Ints: min inclusive, max exclusive.
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return rng.Next(min, max);
		}
	}
}

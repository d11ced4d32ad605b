// Stand-in of the Unity engine (UnityEngine.Random, core module math): real, with Unity's range rules;
// seeded with a fixed seed at start so runs repeat (InitState reseeds).
namespace UnityEngine
{
	public static partial class Random
	{
		const int DefaultSeed = 12345;
		static System.Random generator = new System.Random(DefaultSeed);

		public static void InitState(int seed) { generator = new System.Random(seed); }

		// 0..1, both inclusive.
		public static float value { get { return generator.Next(0, 0x1000001) / (float)0x1000000; } }

		// min..max, both inclusive.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min inclusive, max exclusive; min when they are equal; with min > max, (max, min].
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return min + generator.Next(max - min);
			return min - generator.Next(min - max);
		}
	}
}

// Stand-in for Unity's UnityEngine.Random: a shared pseudo-random source.
namespace UnityEngine
{
	public static partial class Random
	{
		static readonly System.Random source = new System.Random();

		// Integer range: min inclusive, max exclusive (min itself when they are equal).
		public static int Range(int min, int max)
		{
			if (max > min) return min + source.Next(max - min);
			if (max < min) return min - source.Next(min - max);
			return min;
		}

		// Float range: both ends inclusive.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// A value in [0, 1].
		public static float value
		{
			get { return (float)(source.Next(0x1000001) / (double)0x1000000); }
		}
	}
}

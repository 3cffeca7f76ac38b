// Stand-in for UnityEngine's Random (one shared generator; InitState makes runs repeatable).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        /// <summary>Restarts the generator from a seed, so the same calls give the same numbers.</summary>
        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        /// <summary>A number in [0, 1], both ends included.</summary>
        public static float value => (float)(_random.Next() / (double)(int.MaxValue - 1));

        /// <summary>An int in [min, max); min when max is not above min.</summary>
        public static int Range(int min, int max)
        {
            return max > min ? _random.Next(min, max) : min;
        }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}

/*
 * Random number helper backed by one Random instance shared by all instances of this class.
 */
namespace ObriVex.Core
{
    using System;
    using System.Linq;



    public class NMRandom {

        public NMRandom() {
        }

        public float GetRandom(float lower, float upper)
        {
            // The bounds are sorted first, so GetRandom(5, 2) yields a value in [2, 5).
            float lowerBound = Math.Min(lower, upper);
            float upperBound = Math.Max(lower, upper);

            return GetRandom(upperBound - lowerBound) + lowerBound;
        }

        public float GetRandom(float upper)
        {
            // NextDouble returns a value in [0, 1), so the result lies in [0, upper).
            return ((float)RANDOM.NextDouble() * upper);
        }

        public int GetRandom(int upper)
        {
            return RANDOM.Next(upper);
        }

        private static Random RANDOM = new Random();
    }
}

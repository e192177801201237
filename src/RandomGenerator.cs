/*
 * Random numbers from one shared generator.
 */
using System;

namespace Obsalin
{
    public class RandomGenerator
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// A number from min up to but not including max.
        /// </summary>
        public int RandomNumber(int min, int max)
        {
            lock (random) return random.Next(min, max);
        }
    }
}

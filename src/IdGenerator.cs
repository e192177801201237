/*
 * Hands out increasing 64-bit ids made of the current time in milliseconds and a counter, unique
 * within this run of the program.
 */
using System;
using System.Threading;

namespace Obsalin
{
    public static class IdGenerator
    {
        private static long last = 0;

        public static long NextId()
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1000;
            while (true)
            {
                long prev = Interlocked.Read(ref last);
                long next = Math.Max(now, prev + 1);
                if (Interlocked.CompareExchange(ref last, next, prev) == prev) return next;
            }
        }
    }
}

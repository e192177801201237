/*
 * Shared commands: the millisecond time stamp the page scripts take, and the encryption of the
 * saved outbox file.
 */
using System;

namespace Obsalin
{
    public static class Cmd
    {
        /// <summary>
        /// Milliseconds from the Unix epoch to the given time.
        /// </summary>
        public static double TotalInMiliseconds(DateTime date)
        {
            return (date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }

        public static string Encrypt(string text, string key)
        {
            throw new NotImplementedException();
        }

        public static string Decrypt(string text, string key)
        {
            throw new NotImplementedException();
        }
    }
}

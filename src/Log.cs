/*
 * One row of the log panel: when, from which source, the message and its category.
 */
using System;

namespace Obsalin
{
    public class Log
    {
        public DateTime Waktu { get; set; }
        public string Source { get; set; }
        public string Message { get; set; }
        public string Category { get; set; }
    }
}

/*
 * One client event as Emit handles it: its type (the event's description), message, data, source
 * and category, and whether it is logged.
 */
using System;

namespace Obsalin
{
    public class AxEventArgs : EventArgs
    {
        public string Type { get; set; }
        public string Message { get; set; }
        public object Data { get; set; }
        public string Source { get; set; }
        public string Category { get; set; }
        public bool AddToLog { get; set; }

        public AxEventArgs(string type, string message, object data, string source, string category, bool addToLog)
        {
            Type = type;
            Message = message;
            Data = data;
            Source = source;
            Category = category;
            AddToLog = addToLog;
        }
    }
}

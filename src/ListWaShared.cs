/*
 * A list message of the shared message types.
 */
using System.Collections.Generic;

namespace Obsalin
{
    public class ListWaShared
    {
        public string body { get; set; }
        public string buttonText { get; set; }
        public List<ListWaSection> sections { get; set; }
        public string title { get; set; }
        public string footer { get; set; }
    }
}

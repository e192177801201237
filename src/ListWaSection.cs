/*
 * One section of a list message: a title and its rows.
 */
using System.Collections.Generic;

namespace Obsalin
{
    public class ListWaSection
    {
        public string title { get; set; }
        public List<ListWaSectionItem> rows { get; set; } = new List<ListWaSectionItem>();
    }
}

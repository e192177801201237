/*
 * One row of a list message's section.
 */
namespace Obsalin
{
    public class ListWaSectionItem
    {
        public string id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
    }
}

/*
 * One entry of an interactive message's list, as the campaign carries it.
 */
namespace Obsalin
{
    public class ListMsg
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}

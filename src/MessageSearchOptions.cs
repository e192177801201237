/*
 * Options of a message search: the page, the page size and the chat to search in.
 */
namespace Obsalin
{
    public class MessageSearchOptions
    {
        public int? page { get; set; }
        public int? limit { get; set; }
        public string chatId { get; set; }
    }
}

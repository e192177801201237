/*
 * One row of the chats dialog: the tick, the act button text and the chat's id (without @c.us),
 * name and state.
 */
namespace Obsalin
{
    public class DataChat
    {
        public bool Chk { get; set; }
        public string Act { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public bool isGroup { get; set; }
        public int unreadCount { get; set; }
        public bool pinned { get; set; }
        public bool isMuted { get; set; }
        public bool archived { get; set; }
    }
}

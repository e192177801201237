/*
 * One participant of a group chat.
 */
namespace Obsalin
{
    public class GroupParticipant
    {
        public IdWa id { get; set; }
        public bool isAdmin { get; set; }
        public bool isSuperAdmin { get; set; }
    }
}

/*
 * Actions that can be applied to a chat; NotSet has value 0, so a default or unassigned ChatAction
 * reads as NotSet.
 */
namespace Obsalin
{
    public enum ChatAction
    {
        NotSet,
        Pin,
        Unpin,
        Mute,
        Unmute,
        Archive,
        Unarchive,
        Read,
        Unread,
        ClearMessage,
        DeleteChat,
        AddToList
    }
}

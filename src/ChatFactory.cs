/*
 * Builds a GroupChat when the raw data's isGroup flag is true, otherwise a plain Chat.
 */
namespace Obsalin
{
    public static class ChatFactory
    {
        public static Chat create(FrmWhatsApp frmPlugin, dynamic data)
        {
            // A missing isGroup counts as false.
            bool isGroup = data.isGroup == null ? false : (bool)data.isGroup;
            if (isGroup)
                return new GroupChat(frmPlugin, data);
            return new Chat(frmPlugin, data);
        }
    }
}

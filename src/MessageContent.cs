/*
 * Kinds of message content, each Description naming the type as text, with "Contact[]" marking a
 * list of contacts (LstContact).
 */
using System.ComponentModel;

namespace Obsalin
{
    public enum MessageContent
    {
        [Description("string")]
        String,
        [Description("MessageMedia")]
        MessageMedia,
        [Description("Location")]
        Location,
        [Description("Contact")]
        Contact,
        [Description("Contact[]")]
        LstContact
    }
}

/*
 * Group notification kinds; each Description gives the lowercase string, such as "subject" for
 * SUBJECT, that names the kind of group change.
 */
using System.ComponentModel;

namespace Obsalin
{
    public enum GroupNotificationTypes
    {
        [Description("add")]
        ADD,

        [Description("invite")]
        INVITE,

        [Description("remove")]
        REMOVE,

        [Description("leave")]
        LEAVE,

        [Description("subject")]
        SUBJECT,

        [Description("description")]
        DESCRIPTION,

        [Description("picture")]
        PICTURE,

        [Description("announce")]
        ANNOUNCE,

        [Description("restrict")]
        RESTRICT,
    }
}

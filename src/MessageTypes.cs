/*
 * Message kinds, each Description holding the type string, which can differ from the member name:
 * TEXT is "chat", VOICE is "ptt" and CONTACT_CARD is "vcard". Members take consecutive values
 * starting with TEXT at 0.
 */
using System.ComponentModel;

namespace Obsalin
{
    public enum MessageTypes
    {
        [Description("chat")]
        TEXT,

        [Description("audio")]
        AUDIO,

        [Description("ptt")]
        VOICE,

        [Description("image")]
        IMAGE,

        [Description("video")]
        VIDEO,

        [Description("document")]
        DOCUMENT,

        [Description("sticker")]
        STICKER,

        [Description("location")]
        LOCATION,

        [Description("vcard")]
        CONTACT_CARD,

        [Description("multi_vcard")]
        CONTACT_CARD_MULTI,

        [Description("order")]
        ORDER,

        [Description("revoked")]
        REVOKED,

        [Description("product")]
        PRODUCT,

        /// <summary>
        /// UNKNOWN has value 13, in the middle of the list rather than at the end, so its number
        /// does not bound the known kinds.
        /// </summary>
        [Description("unknown")]
        UNKNOWN,

        [Description("groups_v4_invite")]
        GROUP_INVITE,

        [Description("list")]
        LIST,

        [Description("list_response")]
        LIST_RESPONSE,

        [Description("buttons_response")]
        BUTTONS_RESPONSE,

        [Description("payment")]
        PAYMENT,

        [Description("broadcast_notification")]
        BROADCAST_NOTIFICATION,

        [Description("call_log")]
        CALL_LOG,

        [Description("ciphertext")]
        CIPHERTEXT,

        [Description("debug")]
        DEBUG,

        [Description("e2e_notification")]
        E2E_NOTIFICATION,

        [Description("gp2")]
        GP2,

        [Description("group_notification")]
        GROUP_NOTIFICATION,

        [Description("hsm")]
        HSM,

        [Description("interactive")]
        INTERACTIVE,

        [Description("notification")]
        NOTIFICATION,

        /// <summary>
        /// Follows NOTIFICATION at 28, so the members count on from 29: OVERSIZED is 30 through
        /// POLL_CREATION at 34.
        /// </summary>
        [Description("notification_template")]
        NOTIFICATION_TEMPLATE = 29,

        [Description("oversized")]
        OVERSIZED,

        [Description("protocol")]
        PROTOCOL,

        [Description("reaction")]
        REACTION,

        [Description("template_button_reply")]
        TEMPLATE_BUTTON_REPLY,

        [Description("poll_creation")]
        POLL_CREATION
    }
}

/*
 * Client events, each Description holding the event name string, which often differs from the
 * member name: MESSAGE_RECEIVED maps to "message", AUTHENTICATION_FAILURE to "auth_failure" and
 * QR_RECEIVED to "qr". The last five cover the embedded page and driver: webview readiness, info
 * and HTML updates, driver connection and page reload.
 */
using System.ComponentModel;

namespace Obsalin
{
    public enum Events
    {
        [Description("authenticated")]
        AUTHENTICATED,
        [Description("auth_failure")]
        AUTHENTICATION_FAILURE,
        [Description("ready")]
        READY,
        [Description("message")]
        MESSAGE_RECEIVED,
        [Description("message_create")]
        MESSAGE_CREATE,
        [Description("message_revoke_everyone")]
        MESSAGE_REVOKED_EVERYONE,
        [Description("message_revoke_me")]
        MESSAGE_REVOKED_ME,
        [Description("message_ack")]
        MESSAGE_ACK,
        [Description("media_uploaded")]
        MEDIA_UPLOADED,
        [Description("group_join")]
        GROUP_JOIN,
        [Description("group_leave")]
        GROUP_LEAVE,
        [Description("group_update")]
        GROUP_UPDATE,
        [Description("qr")]
        QR_RECEIVED,
        [Description("disconnected")]
        DISCONNECTED,
        [Description("change_state")]
        STATE_CHANGED,
        [Description("change_battery")]
        BATTERY_CHANGED,
        [Description("incoming_call")]
        INCOMING_CALL,
        [Description("info")]
        UPDATE_INFO,
        [Description("webview_ready")]
        WEBVIEW_READY,
        [Description("html")]
        UPDATE_HTML,
        [Description("driver_connected")]
        DRIVER_CONNECTED,
        [Description("reload_page")]
        RELOAD_PAGE,
    }
}

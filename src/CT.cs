/*
 * The program's texts in the current language (English), one property each; {ToolCode} and
 * {ToolName} in a text are replaced by the callers. BaseConfig.Current, BaseConfig<CT>.Current and
 * CT.Current are this one object.
 */
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// Each property's initializer is its English text, so an object made without other input shows
    /// English. The Translate methods of the panels read these values through CT.Current.
    /// </summary>
    public class CT : BaseConfig<CT>
    {
        public string Manage { get; set; } = "Manage";
        public string Tools { get; set; } = "Tools";
        public string Tests { get; set; } = "Tests";
        public string Chats { get; set; } = "Chats";
        public string Contacts { get; set; } = "Contacts";
        public string Users { get; set; } = "Users";
        public string GroupMembers { get; set; } = "Group Members";
        public string ReloadPage { get; set; } = "Reload Page";
        public string DebugProcess { get; set; } = "Debug Process";
        public string Settings { get; set; } = "Settings";
        public string ClearCache { get; set; } = "Clear Cache";
        public string SendText { get; set; } = "Send Text";
        public string SendImage { get; set; } = "Send Images (Jpg, Png)";
        public string SendDoc { get; set; } = "Send Documents (Pdf, etc)";
        public string SendAudio { get; set; } = "Send Audio (Mp3)";
        public string SendVideo { get; set; } = "Send Video (Mp4)";
        public string SendSticker { get; set; } = "Send Stickers (Webp, Png)";
        public string SendLocation { get; set; } = "Send Location";
        public string SendContact { get; set; } = "Send Contact";
        public string Outbox { get; set; } = "Outbox";
        public string Inbox { get; set; } = "Inbox";
        public string Logs { get; set; } = "Logs";
        public string Worker { get; set; } = "Worker";
        public string On { get; set; } = "On";
        public string Off { get; set; } = "Off";
        public string ScanQr { get; set; } = "Please scan the QR code with your phone.";
        public string AuthSuccess { get; set; } = "Authentication success.";
        public string CheckQr { get; set; } = "Checking QR code";
        public string LoadWeb { get; set; } = "Loading";
        public string WaitReady { get; set; } = "Waiting for {ToolCode} to be ready";
        public string ToolReady { get; set; } = "{ToolCode} is ready.";
        public string ReloadWait { get; set; } = "Reloading page, please wait...";
        public string Disconnected { get; set; } = "{ToolCode} is disconnected, the page will be reloaded.";
        public string SessionNotCompleted { get; set; } = "{ToolName} has unsent messages from the last session. Send them now?";
        public string StartListenBroadcast { get; set; } = "Start listening for broadcast messages.";
        public string SendMsgTo { get; set; } = "Send message to";
        public string SaveToMyObsaLin { get; set; } = "Save to ObsaLin";
        public string SaveToTelleRex { get; set; } = "Save to ObsaLin";
        public string Insert { get; set; } = "Insert";
        public string Update { get; set; } = "Update";
        public string Data { get; set; } = "data";
        public string StopBecauseLimit { get; set; } = "Process stopped because the limit is reached.";
        public string DoYouWantUpgrade { get; set; } = "Do you want to upgrade your account?";
        public string ContinueNextProcess { get; set; } = "Continue with the next process";
        public string Completed { get; set; } = "{ToolName} completed.";
        public string Success { get; set; } = "Success";
        public string Successfully { get; set; } = "Successfully";
        public string AddToList { get; set; } = "Add to List";
        public string SelectTarget { get; set; } = "Please select the target list.";
        public string Select { get; set; } = "Select";
        public string And { get; set; } = "and";
        public string Another { get; set; } = "another";
        public string DataEmpty { get; set; } = "No data.";
        public string Act { get; set; } = "Act";
        public string Id { get; set; } = "Id";
        public string Name { get; set; } = "Name";
        public string MyContact { get; set; } = "My Contact";
        public string Business { get; set; } = "Business";
        public string Blocked { get; set; } = "Blocked";
        public string Admin { get; set; } = "Admin";
        public string SuperAdmin { get; set; } = "Super Admin";
        public string Actions { get; set; } = "Actions";
        public string SelectAll { get; set; } = "Select All";
        public string DeselectAll { get; set; } = "Deselect All";
        public string SendMessage { get; set; } = "Send Message";
        public string Reload { get; set; } = "Reload";
        public string ExportToExcel { get; set; } = "Export to Excel";
        public string Extra { get; set; } = "Filter";
        public string FltMyContact { get; set; } = "My Contacts";
        public string FltBusiness { get; set; } = "Business";
        public string FltBlocked { get; set; } = "Blocked";
        public string FltAdmin { get; set; } = "Admin";
        public string FltSuperAdmin { get; set; } = "Super Admin";
        public string OpenChatWindow { get; set; } = "Open Chat Window";
        /// <summary>
        /// Time, Source, Message and Category become the log panel's column headers in
        /// AxLog.Translate. AxLog.Translate finds each column by "c" plus its English header from
        /// the AxPanel constructor, such as cTime, not by these texts. A header renamed in a
        /// panel's constructor must therefore be renamed in its Translate lookup as well.
        /// </summary>
        public string Time { get; set; } = "Time";
        public string Source { get; set; } = "Source";
        /// <summary>
        /// Message is read by both AxLog.Translate and AxInbox.Translate, for their cMessage
        /// column. That column is the one AxPanel sizes to fill the free width.
        /// </summary>
        public string Message { get; set; } = "Message";
        public string Category { get; set; } = "Category";
        public string To { get; set; } = "To";
        public string File { get; set; } = "File";
        /// <summary>
        /// From and Type, together with Name and Message, head the inbox panel's four columns in
        /// AxInbox.Translate.
        /// </summary>
        public string From { get; set; } = "From";
        public string Type { get; set; } = "Type";
    }

    /// <summary>
    /// The texts under the name the callers without a type argument use.
    /// </summary>
    public static class BaseConfig
    {
        /// <summary>
        /// Reads BaseConfig&lt;CT&gt;.Current on every access rather than keeping a copy of its
        /// own.
        /// </summary>
        public static CT Current => BaseConfig<CT>.Current;
    }
}

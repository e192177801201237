/*
 * Handles chat-session callbacks raised from the embedded web page and turns them into app events,
 * inbox entries and queue hand-offs. For a new message, the first phase runs at once: it looks up
 * group details, the contact's name, ciphertext text or an uploaded attachment, and keeps them in
 * that message's own locals. A second phase is queued on the main form's thread queue and reads
 * them back to emit a log event, update the unread counter, and pass the message on. Separately,
 * onChangeMessageEvent remembers the latest message so that a later revoke event can recover its
 * content. Every handler keeps a Step counter so that an error log shows how far it got.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public partial class AxCallback
    {
        /// <summary>
        /// Static, so one connection and one channel are shared by every AxCallback instance.
        /// </summary>
        private static IConnection _connection;
        private static IModel _channel;
        /// <summary>
        /// Owning plugin form; supplies logging, event emission, lookups, the inbox and all shared
        /// state used below.
        /// </summary>
        private readonly FrmWhatsApp FrmPlugin;



        public AxCallback(FrmWhatsApp frmPlugin)
        {
            FrmPlugin = frmPlugin;
        }

        /// <summary>
        /// Work is split in two: lookups and upload are awaited here, then the rest is queued; the
        /// closure captures message, Step and this message's first-phase results.
        /// </summary>
        public async void onAddMessageEvent(string msgJson)
        {
            int Step = 0;
            // Results of the first phase, kept per message for its queued closure: group chat,
            // group description, contact display name, ciphertext body and upload response JSON
            // text.
            dynamic grp = null;
            string desGrp = "";
            string nmWaBisnis = null;
            string ciphertext = null;
            dynamic hasilUpload = null;
            Message message = null;
            try
            {
                Step = 1;
                if (FrmPlugin.IsDebug) FrmPlugin.AddLog($"onAddMessageEvent {Step} : {msgJson}", "Debug");
                Step = 2;
                dynamic msg = JObject.Parse(msgJson);
                Step = 3;
                // Group notifications take their own path and never reach the message handling below.
                // Subtype "add" or "invite" emits GROUP_JOIN, "remove" or "leave" emits GROUP_LEAVE,
                // and anything else emits GROUP_UPDATE.
                if (msg.type == "gp2")
                {
                    Step = 4;
                    GroupNotification notification = new GroupNotification(FrmPlugin, msg);
                    if (msg.subtype == "add" || msg.subtype == "invite") FrmPlugin.Emit(Events.GROUP_JOIN, "", notification);
                    else if (msg.subtype == "remove" || msg.subtype == "leave") FrmPlugin.Emit(Events.GROUP_LEAVE, "", notification);
                    else FrmPlugin.Emit(Events.GROUP_UPDATE, "", notification);
                    return;
                }

                Step = 5;
                message = new Message(FrmPlugin, msg);
                if (message != null)
                {
                    // Status broadcasts get no lookups, upload or queued work beyond this early
                    // return.
                    if (message.from == "status@broadcast") return;
                    if (message.from != null && message.to != null)
                    {
                        // System-type messages (notifications, protocol, call log) skip the lookups
                        // and the upload, so their results stay empty.
                        if (message.type != MessageTypes.E2E_NOTIFICATION &&
                            message.type != MessageTypes.PROTOCOL &&
                            message.type != MessageTypes.NOTIFICATION &&
                            message.type != MessageTypes.NOTIFICATION_TEMPLATE &&
                            message.type != MessageTypes.CALL_LOG)
                        {
                            // A chat id containing "@g.us" marks a group. The sender is tested first,
                            // so when both ids are groups the group is looked up by message.from.
                            // desGrp stays "" unless the group metadata has a "desc" key.
                            if (message.from.Contains("@g.us") || message.to.Contains("@g.us"))
                            {
                                if (message.from.Contains("@g.us"))
                                {
                                    grp = await FrmPlugin.getGroupChatNewById(message.from);
                                    if (grp != null)
                                    {
                                        JObject gmd = grp.groupMetadata;
                                        if (gmd.ContainsKey("desc"))
                                            desGrp = grp.groupMetadata.desc;
                                    }
                                }
                                else if (message.to.Contains("@g.us"))
                                {
                                    grp = await FrmPlugin.getGroupChatNewById(message.to);
                                    if (grp != null)
                                    {
                                        JObject gmd = grp.groupMetadata;
                                        if (gmd.ContainsKey("desc"))
                                            desGrp = grp.groupMetadata.desc;
                                    }
                                }
                            }
                            // A name is looked up only when the message carries no notifyName. It is
                            // taken from the other party: the sender for incoming messages and the
                            // recipient for outgoing ones.
                            if (message._data.notifyName == null)
                            {
                                if (message.fromMe == false)
                                {
                                    Contact waBisnis = await FrmPlugin.getContactById(message.from);
                                    if (waBisnis != null)
                                    {
                                        // The first non-null of name, verifiedName, pushname and
                                        // shortName wins; for example, with name null and verifiedName
                                        // "Shop", nmWaBisnis becomes "Shop".
                                        nmWaBisnis = waBisnis.name ?? waBisnis.verifiedName ?? waBisnis.pushname ?? waBisnis.shortName;
                                    }
                                }
                                else
                                {
                                    Contact waBisnis = await FrmPlugin.getContactById(message.to);
                                    if (waBisnis != null)
                                    {
                                        nmWaBisnis = waBisnis.name ?? waBisnis.verifiedName ?? waBisnis.pushname ?? waBisnis.shortName;
                                    }
                                }

                            }

                            // Text, interactive and order messages have no attachment to fetch.
                            if (message.type != MessageTypes.TEXT && message.type != MessageTypes.INTERACTIVE && message.type != MessageTypes.ORDER)
                            {
                                // For ciphertext the readable text is taken from the chat's last
                                // message body. The chat is that of the sender for incoming messages
                                // and of the recipient for outgoing ones; ciphertext stays null if the
                                // chat is not found.
                                if (message.type == MessageTypes.CIPHERTEXT)
                                {
                                    if (message.fromMe == false)
                                    {
                                        var chat = await FrmPlugin.getChatNewById(message.from);
                                        if (chat != null)
                                        {
                                            ciphertext = chat.lastMessage.body;
                                        }
                                    }
                                    else
                                    {
                                        var chat = await FrmPlugin.getChatNewById(message.to);
                                        if (chat != null)
                                        {
                                            ciphertext = chat.lastMessage.body;
                                        }
                                    }
                                }
                                else if (message.type == MessageTypes.PRODUCT)
                                {
                                    // Product messages use their own download; the media is sent as
                                    // base64 with its mime type and file name, and the JSON text
                                    // returned is kept in hasilUpload.
                                    MessageMedia atc = await message.downloadMediaProduct();
                                    if (atc != null)
                                    {
                                        hasilUpload = await new ApiHelper().Base64ToMyObsalinFileAsync("Inbox/UploadFile/ConvertBase64ToFile", atc.mimetype, atc.data, atc.filename, true);
                                    }
                                }
                                else
                                {
                                    MessageMedia atc = await message.downloadMedia();
                                    if (atc != null)
                                    {
                                        hasilUpload = await new ApiHelper().Base64ToMyObsalinFileAsync("Inbox/UploadFile/ConvertBase64ToFile", atc.mimetype, atc.data, atc.filename, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed lookup or upload leaves its result empty and the message goes on to the
                // queued work; a payload that cannot be read ends here.
                FrmPlugin.AddLog($"onAddMessageEvent step {Step} : {ex.Message}", "Error");
                if (message == null) return;
            }

            // Everything below runs later on the main form's thread queue, after this method has
            // returned to the caller.
            ObsalinThreads obsalinThreads = FrmPlugin.FrmMenu.frmMain.ObsalinThreads;
            obsalinThreads.Add(async () =>
            {
                try
                {
                    // The status broadcast and null id checks are repeated because they also gate
                    // the queued closure.
                    if (message != null)
                    {
                        Step = 6;
                        if (message.from == "status@broadcast") return;

                        Step = 7;
                        if (message.from != null && message.to != null)
                        {

                            Step = 8;
                            string InOut = message.fromMe ? $"Sent to {message.to.Split('@')[0]}" : $"Received from {message.from.Split('@')[0]}";
                            if (message.type == MessageTypes.TEXT) InOut = InOut + $" - {message.body}";
                            else InOut = InOut + $" - {message.type.GetDescriptionFromValue()}";
                            FrmPlugin.Emit(Events.MESSAGE_CREATE, InOut);

                            // Only incoming messages raise the unread counter, which is shown as
                            // the account's menu tooltip.
                            if (message.fromMe == false)
                            {
                                FrmPlugin.CountNewMessage++;
                                App.FrmAutomation.SetMenuTooltip(FrmPlugin.Account, Convert.ToString(FrmPlugin.CountNewMessage));

                                if (message.type != MessageTypes.E2E_NOTIFICATION &&
                                    message.type != MessageTypes.PROTOCOL &&
                                    message.type != MessageTypes.NOTIFICATION &&
                                    message.type != MessageTypes.NOTIFICATION_TEMPLATE &&
                                    message.type != MessageTypes.CALL_LOG)
                                {
                                    // Ciphertext messages get the body fetched in the first phase
                                    // before RabbitContact is awaited. hasilUpload is only set for
                                    // non-ciphertext types, so the inbox receives the ciphertext
                                    // string.
                                    if (message.type == MessageTypes.CIPHERTEXT)
                                    {
                                        message.body = ciphertext;
                                        await RabbitContact(message, FrmPlugin.Account, grp, desGrp, nmWaBisnis, hasilUpload);

                                        Step = 9;
                                        // Inbox entries are added only when a bot is attached and
                                        // the sender is not a group. messageFrom is null whenever
                                        // the message had a notifyName, because the name lookup
                                        // was skipped.
                                        if (FrmPlugin.Bot != null)
                                        {
                                            if (!message.from.Contains("@g.us"))
                                            {
                                                Step = 10;
                                                string messageFrom = nmWaBisnis;
                                                if (message.type != MessageTypes.TEXT)
                                                {
                                                    if (hasilUpload != null)
                                                    {
                                                        dynamic Jhsl = JsonConvert.DeserializeObject<dynamic>(hasilUpload);
                                                        // Replaces the body with a link built from the
                                                        // configured base URL, "upload/" and the Filename in
                                                        // the upload response. For example, Filename "a.jpg"
                                                        // gives the base URL followed by "upload/a.jpg".
                                                        message.body = $"{App.Cfg.BaseUrl}upload/{Jhsl.Filename}";
                                                    }
                                                }
                                                Step = 11;
                                                FrmPlugin.Inbox.AddMessage(message.from, messageFrom, ciphertext, message.type.GetDescriptionFromValue(), false, false);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // RabbitContact is awaited before the inbox entry, so an
                                        // exception there stops the inbox update and is logged
                                        // with step 8.
                                        await RabbitContact(message, FrmPlugin.Account, grp, desGrp, nmWaBisnis, hasilUpload);

                                        Step = 9;
                                        if (FrmPlugin.Bot != null)
                                        {
                                            if (!message.from.Contains("@g.us"))
                                            {
                                                Step = 10;
                                                string messageFrom = nmWaBisnis;
                                                if (message.type != MessageTypes.TEXT)
                                                {
                                                    if (hasilUpload != null)
                                                    {
                                                        dynamic Jhsl = JsonConvert.DeserializeObject<dynamic>(hasilUpload);
                                                        message.body = $"{App.Cfg.BaseUrl}upload/{Jhsl.Filename}";
                                                    }
                                                }
                                                Step = 11;
                                                FrmPlugin.Inbox.AddMessage(message.from, messageFrom, message.body, message.type.GetDescriptionFromValue(), false, false);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Outgoing messages are matched against the pending entries in
                                // ListPsnRbt for this account and recipient, so the agent and
                                // message ids can be attached.
                                if (message.type != MessageTypes.E2E_NOTIFICATION &&
                                message.type != MessageTypes.PROTOCOL &&
                                message.type != MessageTypes.NOTIFICATION &&
                                message.type != MessageTypes.CALL_LOG &&
                                message.type != MessageTypes.NOTIFICATION_TEMPLATE)
                                {
                                    ListRabbit rbts;
                                    // Documents are matched by file name and other types by body
                                    // text, while images are matched by recipient alone, so the
                                    // first pending entry for that recipient is taken.
                                    if (message.type == MessageTypes.DOCUMENT)
                                    {
                                        string nmFile = Convert.ToString(message._data.filename);
                                        rbts = FrmPlugin.ListPsnRbt.FirstOrDefault(x => x.IdTo == message.to && x.IdFrom == FrmPlugin.Account.Id && x.Pesan == nmFile);
                                    }
                                    else if (message.type == MessageTypes.IMAGE)
                                        rbts = FrmPlugin.ListPsnRbt.FirstOrDefault(x => x.IdTo == message.to && x.IdFrom == FrmPlugin.Account.Id);
                                    else
                                        rbts = FrmPlugin.ListPsnRbt.FirstOrDefault(x => x.IdTo == message.to && x.IdFrom == FrmPlugin.Account.Id && x.Pesan == message.body);



                                    // A matched entry is removed so that it attributes only one
                                    // message; with no match, agent "0", message id 0 and false
                                    // are passed instead.
                                    if (rbts != null)
                                    {
                                        FrmPlugin.ListPsnRbt.Remove(rbts);
                                        await RabbitAccount(message, FrmPlugin.Account, rbts.IdAgent, rbts.IdPesan, rbts.dariCRM, grp, desGrp, nmWaBisnis, hasilUpload);
                                    }
                                    else
                                    {
                                        await RabbitAccount(message, FrmPlugin.Account, "0", 0, false, grp, desGrp, nmWaBisnis, hasilUpload);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Step tells which part of the queued work failed; a value of 5 or lower means
                    // the failure came before step 6 was reached.
                    FrmPlugin.AddLog($"onAddMessageEvent step {Step} : {ex.Message}", "Error");
                }
            });
        }

        /// <summary>
        /// Reacts only to a message becoming "revoked". Recovering the deleted content depends on
        /// onChangeMessageEvent having stored that same message's earlier state.
        /// </summary>
        public void onChangeMessageTypeEvent(string msgJson)
        {
            int Step = 0;
            try
            {
                Step = 1;
                if (FrmPlugin.IsDebug) FrmPlugin.AddLog($"onChangeMessageTypeEvent : {msgJson}", "Debug");
                Step = 2;
                dynamic msg = JObject.Parse(msgJson);
                Step = 3;
                if (msg.type == "revoked")
                {
                    Step = 4;
                    Message message = new Message(FrmPlugin, msg);
                    Step = 5;
                    // RevokedMessage is set only when the revoked id equals the stored LastMessage
                    // id; otherwise it keeps its previous value.
                    if (FrmPlugin.LastMessage != null)
                    {
                        Message oldMessage = new Message(FrmPlugin, FrmPlugin.LastMessage);
                        if (message.id._serialized == oldMessage.id._serialized) FrmPlugin.RevokedMessage = oldMessage;
                    }

                    Step = 6;
                    if (FrmPlugin.IsDebug) FrmPlugin.AddLog($"onChangeMessageTypeEvent: {JsonConvert.SerializeObject(message)}", "Debug");
                    Step = 7;
                    // Missing ids fall back to "", so the Split below yields an empty user part
                    // instead of throwing.
                    string from = message.from ?? "";
                    if (from == "status@broadcast") return;
                    Step = 8;
                    string to = message.to ?? "";
                    Step = 9;
                    string InOut = message.fromMe ? $"Remove message to {to.Split('@')[0]}" : $"Remove message from {from.Split('@')[0]}";
                    Step = 10;
                    FrmPlugin.Emit(Events.MESSAGE_REVOKED_EVERYONE, InOut);
                }
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"onChangeMessageTypeEvent step {Step} : {ex.Message}", "Error");
            }
        }

        /// <summary>
        /// Keeps only the most recent non-revoked message JSON; each call overwrites the last, so
        /// only one message can be recovered by a revoke.
        /// </summary>
        public void onChangeMessageEvent(string msgJson)
        {
            int Step = 0;
            try
            {
                Step = 1;
                dynamic msg = JObject.Parse(msgJson);
                Step = 2;
                if (msg.type != "revoked") FrmPlugin.LastMessage = msg;
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"onChangeMessageEvent step {Step} : {ex.Message}", "Error");
            }
        }

        /// <summary>
        /// Acts only when isNewMsg is true; the activity line is built the same way as for a
        /// revoke, but MESSAGE_REVOKED_ME is emitted.
        /// </summary>
        public void onRemoveMessageEvent(string msgJson)
        {
            int Step = 0;
            try
            {
                Step = 1;
                if (FrmPlugin.IsDebug) FrmPlugin.AddLog($"onRemoveMessageEvent : {msgJson}", "Debug");
                Step = 2;
                dynamic msg = JObject.Parse(msgJson);
                Step = 3;
                if ((bool)msg.isNewMsg == true)
                {
                    Step = 4;
                    Message message = new Message(FrmPlugin, msg);
                    Step = 5;
                    // Null ids become "", so a missing recipient still yields a text such as
                    // "Remove message to ".
                    string from = message.from ?? "";
                    if (from == "status@broadcast") return;

                    Step = 6;
                    string to = message.to ?? "";
                    Step = 7;
                    string InOut = message.fromMe ? $"Remove message to {to.Split('@')[0]}" : $"Remove message from {from.Split('@')[0]}";

                    Step = 8;
                    FrmPlugin.Emit(Events.MESSAGE_REVOKED_ME, InOut);
                }
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"onRemoveMessageEvent step {Step} : {ex.Message}", "Error");
            }
        }

        public void onMessageAckEvent(string msgJson, string ack)
        {
        }

        public void onMessageMediaUploadedEvent(string msgJson)
        {
            int Step = 0;
            try
            {
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"onMessageMediaUploadedEvent step {Step} : {ex.Message}", "Error");
            }
        }

        public void onAppStateChangedEvent(string state)
        {
        }

        public void onBatteryStateChangedEvent(string msgJson)
        {
        }
    }
}

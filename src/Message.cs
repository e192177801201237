/*
 * Wraps one chat message taken from the web client driven through WebView2: the data constructor
 * reads a dynamic payload into typed properties, and each action method sends this message's
 * serialized id, plus any arguments, to a script held on FrmPlugin through
 * Driver.EvaluateFunctionAsync. Chat, contact, send and invite calls go through helper methods on
 * FrmPlugin instead. Script results become Message, MessageInfo, MessageMedia, Order or Payment
 * objects. Every action catches its own exceptions, writes them through AddLog and returns null or
 * nothing, so callers see a failure only as a null result.
 */
using Mapster;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Obsalin
{
    public class Message : Base
    {
        /// <summary>
        /// Holds the payload exactly as given to the constructor; rawData returns it unchanged.
        /// </summary>
        public dynamic _data { get; set; }
        public string mediaKey { get; set; }
        /// <summary>
        /// Its _serialized value is the key every script call uses to find this message in the
        /// page.
        /// </summary>
        public IdMessage id { get; set; }
        public MessageAck ack { get; set; }
        public string deviceType { get; set; }
        public bool hasMedia { get; set; }
        public string body { get; set; }
        public MessageTypes type { get; set; }
        public long timestamp { get; set; }
        public string from { get; set; }
        public string to { get; set; }
        public string author { get; set; }
        public bool isForwarded { get; set; }
        public int forwardingScore { get; set; }
        public bool isStatus { get; set; }
        public bool isStarred { get; set; }
        public bool broadcast { get; set; }
        public bool fromMe { get; set; }
        public bool hasQuotedMsg { get; set; }
        public string duration { get; set; }
        public Location location { get; set; }
        /// <summary>
        /// vCards and the properties below are not set by the data constructor, except inviteV4,
        /// mentionedIds, orderId and token, which the calls below read.
        /// </summary>
        public List<string> vCards { get; set; }
        /// <summary>
        /// Passed unchanged to FrmPlugin.acceptGroupV4Invite.
        /// </summary>
        public object inviteV4 { get; set; }
        /// <summary>
        /// getMentions looks up each of these ids in order.
        /// </summary>
        public List<string> mentionedIds { get; set; }
        /// <summary>
        /// orderId and token are the keys getOrder sends instead of the message id.
        /// </summary>
        public string orderId { get; set; }
        public string token { get; set; }
        public bool isGif { get; set; }
        public bool isEphemeral { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string businessOwnerJid { get; set; }
        public string productId { get; set; }
        public List<string> links { get; set; }
        public object dynamicReplyButtons { get; set; }
        public string selectedButtonId { get; set; }
        public string selectedRowId { get; set; }
        /// <summary>
        /// Leaves every property at its default, with _data null.
        /// </summary>
        public Message(FrmWhatsApp frmPlugin) : base(frmPlugin) { }
        public Message(FrmWhatsApp frmPlugin, dynamic data) : base(frmPlugin)
        {
            // Raised before each group of reads so the error log names the step that failed;
            // fields set before the failure keep their values and the rest stay default.
            int ke = 0;
            try
            {
                _data = data;
                ke = 1;
                if (data != null)
                {
                    ke = 2;
                    // A missing mediaKey leaves the property null rather than an empty string.
                    if (data.mediaKey != null)
                        mediaKey = (string)data.mediaKey;
                    else
                        mediaKey = null;

                    // Round-trips data.id through JObject so its fields map onto IdMessage by
                    // name.
                    id = JObject.FromObject(data.id).ToObject<IdMessage>();

                    ke = 3;
                    // ack and type are found by matching the payload's string against the enum
                    // descriptions in EnumEx.
                    ack = EnumEx.GetValueFromDescription<MessageAck>((string)data.ack);
                    string directPath = data.directPath != null ? (string)data.directPath : "";
                    // Both values must be non-empty; for example, mediaKey "abc" with no
                    // directPath gives "" for the path, so hasMedia is false.
                    hasMedia = !string.IsNullOrEmpty(mediaKey) && !string.IsNullOrEmpty(directPath);
                    // Media messages carry their text in caption, so body is taken from there when
                    // hasMedia is true.
                    body = hasMedia ? (string)data.caption : (string)data.body;
                    type = EnumEx.GetValueFromDescription<MessageTypes>((string)data.type);
                    // A missing t gives 0.
                    timestamp = data.t != null ? (long)data.t : 0;
                    from = (string)data.from;
                    to = (string)data.to;

                    ke = 4;
                    author = data.author != null ? (string)data.author : "";
                    // Chooses deviceType from the length of the message's own id, data.id.id: more
                    // than 21 gives "android", anything else the other value.
                    deviceType = ((string)data.id.id ?? "").Length > 21 ? "android" : "lainnya";

                    // Each flag is false when its field is absent, and is cast to bool only when
                    // present.
                    isForwarded = data.isForwarded != null && (bool)data.isForwarded;
                    forwardingScore = data.forwardingScore != null ? (int)data.forwardingScore : 0;

                    ke = 5;
                    isStatus = data.isStatusV3 != null && (bool)data.isStatusV3;
                    isStarred = data.star != null && (bool)data.star;
                    broadcast = data.broadcast != null && (bool)data.broadcast;

                    ke = 6;
                    fromMe = data.id.fromMe != null && (bool)data.id.fromMe;
                    // True exactly when the payload has a quotedMsg entry.
                    hasQuotedMsg = data.quotedMsg != null;

                    ke = 7;
                    // Kept as a string, with "0" when absent.
                    duration = data.duration != null ? (string)data.duration : "0";
                    location = type == MessageTypes.LOCATION ? new Location((double)data.lat, (double)data.lng, (string)data.loc) : null;
                    mentionedIds = data.mentionedIds == null ? new List<string>() : data.mentionedIds.ToObject<List<string>>();
                    orderId = data.orderId;
                    token = data.token;
                    inviteV4 = data.inviteV4 == null ? null : data.inviteV4.ToObject<System.Dynamic.ExpandoObject>();
                }
            }
            catch (Exception e)
            {
                // The log line carries the step number from ke together with the exception text.
                frmPlugin.AddLog($"Message step {ke} : {e.Message}", "Error", true);
            }
            
        }
        public string _getChatId()
        {
            // A sent message lives in the recipient's chat and a received one in the sender's, so
            // the chat id is to when fromMe and from otherwise.
            return fromMe ? to : from;
        }
        public async Task<Message> reload()
        {
            Message Hasil = null;
            try
            {
                // Builds a new Message for this form from the script result's message data;
                // this instance is not updated, and a null result or an exception gives null.
                object result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsMessageReload, id._serialized);
                if (result != null)
                    return new Message(FrmPlugin, result);
            }
            catch (Exception ex) { FrmPlugin.AddLog("reload : " + ex.Message, "Error", true); }
            return Hasil;
        }
        public dynamic rawData()
        {
            return _data;
        }
        public async Task<Chat> getChat()
        {
            return await FrmPlugin.getChatById(_getChatId());
        }
        public async Task<Contact> getContact()
        {
            // Uses author when it is set and falls back to from, which also covers the empty
            // string the constructor stores for a missing author.
            string contactId = string.IsNullOrEmpty(author) ? from : author;
            return await FrmPlugin.getContactById(contactId);
        }
        public async Task<List<Contact>> getMentions()
        {
            List<Contact> LstContacts = new List<Contact>();
            // Lookups run one after another; ids with no contact are skipped, so the list can be
            // shorter than mentionedIds.
            foreach (string mentionedId in mentionedIds)
            {
                Contact contact = await FrmPlugin.getContactById(mentionedId);
                if (contact != null)
                    LstContacts.Add(contact);
            }
            return LstContacts;
        }
        public async Task<Message> getQuotedMessage()
        {
            Message Hasil = null;
            try
            {
                // Returns before calling the script when the constructor found no quotedMsg.
                if (!hasQuotedMsg)
                    return null;

                // The quoted message is built from the script result, as in reload.
                dynamic result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsMessageGetQuotedMessage, id._serialized);
                if (result != null)
                    return new Message(FrmPlugin, result);
            }
            catch (Exception ex) { FrmPlugin.AddLog("getQuotedMessage '" + id._serialized + "' : " + ex.Message, "Error", true); }
            return Hasil;
        }
        public async Task<dynamic> acceptGroupV4Invite()
        {
            dynamic Hasil = null;
            try
            {
                // Whatever the helper returns is handed back unchanged; an exception gives null.
                Hasil = await FrmPlugin.acceptGroupV4Invite(inviteV4);
            }
            catch (Exception ex) { FrmPlugin.AddLog("acceptGroupV4Invite '" + id._serialized + "' : " + ex.Message, "Error", true); }
            return Hasil;
        }
        public async Task forward(dynamic chat)
        {
            try
            {
                // Accepts either a chat id string or a chat object, from which id._serialized is
                // read.
                object chatId = chat is string ? chat : chat.id._serialized;
                await FrmPlugin.Driver.EvaluateFunctionAsync(FrmPlugin.JsMessageForward, id._serialized, chatId);
            }
            catch (Exception ex) { FrmPlugin.AddLog("forward '" + id._serialized + "' : " + ex.Message, "Error", true); }
        }
        public async Task<MessageMedia> downloadMedia()
        {          
            try
            {
                dynamic result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsMessageDownloadMedia, id._serialized);
                if (result != null)
                {
                    string fileName = "";
                    // Reading filename in its own try means a result without it still yields
                    // media, with an empty file name.
                    try
                    {
                        fileName = result.filename;
                    }
                    catch (Exception)
                    {

                    }
                    // mimetype and data are passed as the result gives them.
                    return new MessageMedia(FrmPlugin, result.mimetype, result.data, fileName);
                }

                return null;
            }
            catch (Exception ex) { FrmPlugin.AddLog("downloadMedia : " + ex.Message, "Error", true); }
            return null;
        }
        /// <summary>
        /// Runs the same download script as downloadMedia and builds the result the same way; only
        /// the log label differs.
        /// </summary>
        public async Task<MessageMedia> downloadMediaProduct()
        {
            try
            {
                dynamic result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsMessageDownloadMedia, id._serialized);
                if (result != null)
                {
                    string fileName = "";
                    try
                    {
                        fileName = result.filename;
                    }
                    catch (Exception)
                    {

                    }
                    return new MessageMedia(FrmPlugin, result.mimetype, result.data, fileName);
                }

                return null;
            }
            catch (Exception ex) { FrmPlugin.AddLog("downloadMediaProduct : " + ex.Message, "Error", true); }
            return null;
        }
        public async Task delete(bool everyone)
        {
            try
            {
                // everyone is passed to the script as given.
                await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsMessageDelete, id._serialized, everyone);
            }
            catch (Exception ex) { FrmPlugin.AddLog("delete '" + id._serialized + "' : " + ex.Message, "Error", true); }
        }
        public async Task star()
        {
            try
            {
                await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsMessageStar, id._serialized);
            }
            catch (Exception ex) { FrmPlugin.AddLog("star '" + id._serialized + "' : " + ex.Message, "Error", true); }
        }
        public async Task unstar()
        {
            try
            {
                await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsMessageUnstar, id._serialized);
            }
            catch (Exception ex) { FrmPlugin.AddLog("unstar '" + id._serialized + "' : " + ex.Message, "Error", true); }
        }
        public async Task<MessageInfo> getInfo()
        {
            MessageInfo Hasil = null;
            try
            {
                object result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsMessageGetInfo, id._serialized);
                // Any failure, including converting the script result, is logged and gives null.
                return JObject.FromObject(result).ToObject<MessageInfo>();
            }
            catch (Exception ex) { FrmPlugin.AddLog("getInfo '" + id._serialized + "' : " + ex.Message, "Error", true); }
            return Hasil;
        }
        public async Task<Order> getOrder()
        {
            Order Hasil = null;
            try
            {
                // Only ORDER messages make the script call; other types get null.
                if (type == MessageTypes.ORDER)
                {
                    // The order is found by orderId, token and this message's chat id rather than
                    // by the message id.
                    object result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsMessageGetOrder, orderId, token, _getChatId());
                    return new Order(FrmPlugin, result);
                }
            }
            catch (Exception ex) { FrmPlugin.AddLog("getOrder '" + id._serialized + "' : " + ex.Message, "Error", true); }
            return Hasil;
        }
        public async Task<Payment> getPayment()
        {
            Payment Hasil = null;
            try
            {
                // Only PAYMENT messages are looked up; a null script result also gives null.
                if (type == MessageTypes.PAYMENT)
                {
                    object result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsMessageGetPayment, id._serialized);
                    if (result != null)
                        return new Payment(FrmPlugin, result);
                }
            }
            catch (Exception ex) { FrmPlugin.AddLog("getPayment '" + id._serialized + "' : " + ex.Message, "Error", true); }
            return Hasil;
        }
        public async Task react(string reaction)
        {
            try
            {
                // reaction is passed to the script as given.
                await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsMessageReact, id._serialized, reaction);
            }
            catch (Exception ex) { FrmPlugin.AddLog("react '" + id._serialized + "' : " + ex.Message, "Error", true); }
        }
        public async Task<Message> reply(dynamic content, string chatId = "", MessageSendOptions options = null)
        {
            //short-circuit if there's nothing to reply to.
            if (id == null || string.IsNullOrEmpty(id._serialized))
                return null;

            // With no chatId the reply goes to this message's chat, found as in _getChatId.
            if (string.IsNullOrEmpty(chatId))
            {
                chatId = _getChatId();
            }
            // The quoted id is written into the caller's options object, so the same instance now
            // refers to this message; null options become the account's defaults, as in
            // sendMessage, carrying it.
            if (options == null)
                options = new MessageSendOptions(FrmPlugin.Cfg);
            options.quotedMessageId = id._serialized;
            // Sending goes through FrmPlugin.sendMessage, and its result is returned unchanged.
            return await FrmPlugin.sendMessage(chatId, content, options);
        }
    }
}

/*
 * Wraps one group event from raw dynamic data and resolves its ids into richer objects through the
 * owning plugin form. The data constructor copies fields from the event once, and the async
 * methods later pass the stored chatId, author and recipientIds to the form's lookup and send
 * calls. Instances hold no other state, so every lookup queries the form again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Obsalin
{
    /// <summary>
    /// A GroupNotification class representing a group notification event in WhatsApp.
    /// </summary>
    public class GroupNotification : Base
    {
        /// <summary>
        /// The unique identifier for the group notification.
        /// </summary>
        public dynamic id { set; get; }

        /// <summary>
        /// The body of the group notification.
        /// </summary>
        public string body { set; get; }

        /// <summary>
        /// The type of the group notification.
        /// </summary>
        public GroupNotificationTypes type { set; get; }

        /// <summary>
        /// The timestamp of the group notification.
        /// </summary>
        public long timestamp { set; get; }

        /// <summary>
        /// The chat ID associated with the group notification.
        /// </summary>
        public string chatId { set; get; }

        /// <summary>
        /// The author of the group notification.
        /// </summary>
        public string author { set; get; }

        /// <summary>
        /// A list of recipient IDs for the group notification.
        /// </summary>
        public List<string> recipientIds { set; get; }

        /// <summary>
        /// Initializes a new instance of the GroupNotification class.
        /// </summary>
        /// <param name="frmPlugin">The FrmWhatsApp object.</param>
        public GroupNotification(FrmWhatsApp frmPlugin) : base(frmPlugin)
        {
        }

        /// <summary>
        /// Initializes a new instance of the GroupNotification class with data.
        /// </summary>
        /// <param name="frmPlugin">The FrmWhatsApp object.</param>
        /// <param name="data">The data object for the group notification.</param>
        public GroupNotification(FrmWhatsApp frmPlugin, dynamic data) : base(frmPlugin)
        {
            // A null data object leaves every property at its default, the same as the
            // single-argument constructor.
            if (data != null)
            {
                id = data.id;
                // Absent or empty bodies are stored as "", so callers can read body without a null
                // check.
                body = string.IsNullOrEmpty(data.body) ? "" : data.body;
                // Because data is dynamic, subtype is converted to GroupNotificationTypes at run
                // time, and a value that does not convert throws here.
                type = data.subtype;
                // A missing t gives a timestamp of 0; otherwise the value is cast to long.
                timestamp = data.t == null ? 0 : (long)data.t;
                chatId = data.from.GetType().Equals(typeof(object)) ? data.from : data.from;
                // A system change carries no author, which is kept as null.
                author = data.author;
                // When the event has no recipientIds, an empty list is stored.
                recipientIds = data.recipientIds == null ? new List<string>() : data.recipientIds.ToObject<List<string>>();
            }
        }

        /// <summary>
        /// Gets the chat associated with the group notification.
        /// </summary>
        /// <returns>The chat associated with the group notification.</returns>
        public async Task<Chat> getChat()
        {
            // chatId comes from the event's from field, so this resolves the group where the event
            // happened.
            return await FrmPlugin.getChatById(chatId);
        }

        /// <summary>
        /// Gets the contact associated with the group notification.
        /// </summary>
        /// <returns>The contact associated with the group notification.</returns>
        public async Task<Contact> getContact()
        {
            // Resolves the event's author through the form's contact lookup.
            return await FrmPlugin.getContactById(author);
        }

        /// <summary>
        /// Gets the list of recipients associated with the group notification.
        /// </summary>
        /// <returns>The list of recipients associated with the group notification.</returns>
        public async Task<List<Contact>> getRecipients()
        {
            List<Contact> LstContacts = new List<Contact>();
            // Each lookup is awaited before the next starts, so contacts are fetched one at a time
            // in list order.
            foreach (var recipientId in recipientIds)
            {
                Contact contact = await FrmPlugin.getContactById(recipientId);
                // Ids that resolve to null are skipped, so the result can be shorter than
                // recipientIds and can be empty.
                if (contact != null)
                    LstContacts.Add(contact);
            }
            return LstContacts;
        }

        /// <summary>
        /// Sends a reply message to the group notification.
        /// </summary>
        /// <param name="content">The message content.</param>
        /// <param name="options">The message send options.</param>
        /// <returns>The sent message.</returns>
        public async Task<Message> reply(MessageContent content, MessageSendOptions options)
        {
            // Sending to chatId puts the reply in the group chat, not in a private chat with the
            // author.
            return await FrmPlugin.sendMessage(chatId, content, options);
        }
        
    }
}

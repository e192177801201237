/*
 * Wraps one conversation record read from the page, copying its fields into typed properties, and
 * offers actions that target that conversation by its serialized id. Every action goes through the
 * FrmWhatsApp given at construction: some call its helper methods, and others run a script stored
 * on it through Driver.EvaluateFunctionAsync. The script-running methods catch failures, pass them
 * to ErrorHandler, and return false or an empty list instead of throwing. Every action reads id,
 * which only the data constructor sets, and only when data is non-null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Obsalin
{
    public class Chat : Base
    {
        public IdWa id { get; set; }
        public string name { get; set; }
        public bool isGroup { get; set; }
        public bool? isReadOnly { get; set; }
        public int unreadCount { get; set; }
        public long timestamp { get; set; }
        public bool archived { get; set; }
        public bool pinned { get; set; }
        public bool isMuted { get; set; }
        public long muteExpiration { get; set; }

        /// <summary>
        /// Leaves every property at its default, including a null id, so id must be assigned before
        /// any action is called.
        /// </summary>
        public Chat(FrmWhatsApp frmPlugin) : base(frmPlugin) { }

        public Chat(FrmWhatsApp frmPlugin, dynamic data) : base(frmPlugin) 
        {
            // Step records which group of fields was being read, so the logged error names the
            // stage. Fields set before a failure keep their values, and later ones stay at their
            // defaults. For example, if data.t cannot convert to long, the log reads "Chat step 2
            // : ...", while id, name, isGroup, isReadOnly and unreadCount are already filled.
            int Step = 0;
            try
            {
                if (data != null)
                {
                    Step = 1;
                    // Converts the dynamic id through a JObject so it becomes a typed IdWa.
                    id = JObject.FromObject(data.id).ToObject<IdWa>();         
                    name = data.formattedTitle;

                    Step = 2;
                    // A missing flag becomes false and a missing number becomes 0. Because of
                    // this, the nullable isReadOnly is never left null on this path.
                    isGroup = data.isGroup == null ? false : (bool)data.isGroup;
                    isReadOnly = data.isReadOnly == null ? false : (bool)data.isReadOnly;
                    unreadCount = data.unreadCount ?? 0;
                    timestamp = data.t == null ? 0 : (long)data.t;

                    Step = 3;
                    archived = data.archive == null ? false : (bool)data.archive;
                    pinned = data.pin == null ? false : (bool)data.pin;
                    isMuted = data.isMuted == null ? false : (bool)data.isMuted;
                    muteExpiration = data.muteExpiration == null ? 0 : (long)data.muteExpiration;
                }
            }
            catch (Exception ex)
            {
                frmPlugin.AddLog($"Chat step {Step} : {ex.Message}", "Error",true);
            }                
        }

        public async Task<Message> sendMessage(MessageContent content,MessageSendOptions options)
        {
            return await FrmPlugin.sendMessage(id._serialized, content, options);
        }

        public async Task<bool> sendSeen()
        {
            return await FrmPlugin.sendSeen(id._serialized);
        }

        public async Task<bool> clearMessages()
        {
            bool Hasil = false; 
            try
            {
                // The script's dynamic result is returned as the bool. A null result, or any
                // exception, yields false.
                dynamic result = await FrmPlugin.Driver.EvaluateFunctionAsync<dynamic>(FrmPlugin.JsClearMessages, id._serialized);
                if (result != null) return result;
            }
            catch (Exception ex)
            {
                await FrmPlugin.ErrorHandler(ex, $"clearMessages '{id._serialized}' : {ex.Message}");
            }
            return Hasil;
        }

        public async Task<bool> delete()
        {
            bool Hasil = false;
            try
            {
                dynamic result = await FrmPlugin.Driver.EvaluateFunctionAsync<dynamic>(FrmPlugin.JsDeleteChat, id._serialized);
                if (result != null) return result;
            }
            catch (Exception ex)
            {
                await FrmPlugin.ErrorHandler(ex, $"delete '{id._serialized}' : {ex.Message}");
            }
            return Hasil;
        }

        public async Task<bool> archive()
        {
            return await FrmPlugin.archiveChat(id._serialized);
        }

        public async Task<bool> unarchive()
        {
            return await FrmPlugin.unarchiveChat(id._serialized);
        }

        public async Task<bool> pin()
        {
            return await FrmPlugin.pinChat(id._serialized);
        }

        public async Task<bool> unpin()
        {
            return await FrmPlugin.unpinChat(id._serialized);
        }

        public async Task mute(DateTime unmuteDate)
        {
            await FrmPlugin.muteChat(id._serialized, unmuteDate);
        }

        public async Task unmute()
        {
            await FrmPlugin.unmuteChat(id._serialized);
        }

        public async Task markUnread()
        {
            await FrmPlugin.markChatUnread(id._serialized);
        }

        public async Task<List<Message>> fetchMessages(MessageSearchOptions searchOptions)
        {
            List<Message> Hasil = new List<Message>();
            try
            {                
                // Passes the whole id object and the search options to the script, unlike the
                // other actions, which pass only id._serialized. A non-null result is read as a
                // JSON array of messages.
                dynamic result = await FrmPlugin.Driver.EvaluateFunctionAsync<dynamic>(FrmPlugin.JsFetchMessages, id, searchOptions);
                if (result != null) foreach (dynamic msg in result) Hasil.Add(new Message(FrmPlugin, msg));
            }
            catch (Exception ex)
            {
                await FrmPlugin.ErrorHandler(ex, $"fetchMessages '{id._serialized}' : {ex.Message}");
            }
            return Hasil;
        }
        /// <summary>
        /// Being async void, the caller cannot await this call or see whether it succeeded. Any
        /// exception from the script is discarded without logging.
        /// </summary>
        public async void sendStateTyping()
        {
            try
            {
                await FrmPlugin.Driver.EvaluateFunctionAsync(FrmPlugin.JsSendStateTyping, id._serialized);
            }
            catch { }            
        }
        /// <summary>
        /// Behaves like sendStateTyping, running the recording script instead. It also cannot be
        /// awaited, and its errors are discarded.
        /// </summary>
        public async void sendStateRecording()
        {
            try 
            {
                await FrmPlugin.Driver.EvaluateFunctionAsync(FrmPlugin.JsSendStateRecording, id._serialized);
            }
            catch { }            
        }
        /// <summary>
        /// Returns the script's result as a bool, or false on null or error. The error is logged
        /// with the "Error" level.
        /// </summary>
        public async Task<bool> clearState()
        {
            bool Hasil = false;
            try 
            {
                dynamic result = await FrmPlugin.Driver.EvaluateFunctionAsync<dynamic>(FrmPlugin.JsClearState, id._serialized);
                if (result != null) return result;
            }
            catch (Exception ex)
            {
                await FrmPlugin.ErrorHandler(ex, $"clearState : {ex.Message}", "Error");
            }
            return Hasil;
        }

        public async Task<Contact> getContact()
        {
            return await FrmPlugin.getContactById(id._serialized);
        }

        public async Task<List<Label>> getLabels()
        {
            return await FrmPlugin.getChatLabels(id._serialized);
        }
    }
}

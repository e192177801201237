/*
 * Runs page scripts in the embedded browser through Driver to search messages and look up chats by
 * id, then turns each script result into Message, Chat, GroupChat or raw dynamic data. Each method
 * catches any exception and passes it, tagged with the method name and the query or id, to
 * ErrorHandler. It then returns its fallback value instead of throwing, so callers must check what
 * comes back.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WebView2.DevTools.Dom;
using Serenity.Services;

namespace Obsalin
{
    public partial class FrmWhatsApp : FrmWithCallBack
    {
        #region Whatsapp JS Extended

        public async Task<List<Message>> searchMessages(string query, MessageSearchOptions options = null)
        {
            var Hasil = new List<Message>();
            try
            {
                // When options is null, the null-conditional operators pass null for page, limit
                // and chatId.
                dynamic result = await Driver.EvaluateFunctionAsync<object>(JsSearchMessages, query, options?.page, options?.limit, options?.chatId);
                if (result != null)
                {
                    // The result goes through JArray so that each array element can be enumerated
                    // and handed to the Message constructor on its own.
                    dynamic dts = Newtonsoft.Json.Linq.JArray.FromObject(result).ToObject<List<object>>();
                    foreach (dynamic dt in dts)
                    {
                        var msg = new Message(this, dt);
                        if (msg != null)
                            Hasil.Add(msg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Messages built before the failure stay in Hasil and are still returned.
                await ErrorHandler(ex, $"searchMessages '{query}' : " + ex.Message);
            }

            return Hasil;

        }

        public async Task<Chat> getChatById(string chatId)
        {
            Chat Hasil = null;
            try
            {
                var result = await Driver.EvaluateFunctionAsync<object>(JsGetChatById, chatId);
                if (result != null)
                {
                    // JObject.FromObject needs an object-shaped result; an array or primitive
                    // throws and ends in ErrorHandler.
                    dynamic dt = Newtonsoft.Json.Linq.JObject.FromObject(result).ToObject<object>();
                    if (this.IsDebug)
                        this.AddLog($"getChatById: " + Newtonsoft.Json.JsonConvert.SerializeObject(dt), "Debug");

                    // Hasil stays null and is returned only when the script yields null or an
                    // exception is caught.
                    return ChatFactory.create(this, dt);

                }
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, $"getChatById '{chatId}' : " + ex.Message);
            }

            return Hasil;

        }

        public async Task<dynamic> getChatNewById(string chatId)
        {
            string Hasil = "";
            try
            {
                // Uses the same script as getChatById but hands back the parsed data as is,
                // without going through ChatFactory.
                var result = await Driver.EvaluateFunctionAsync<object>(JsGetChatById, chatId);
                if (result != null)
                {
                    dynamic dt = Newtonsoft.Json.Linq.JObject.FromObject(result).ToObject<object>();
                    if (this.IsDebug)
                        this.AddLog($"getChatNewById: " + Newtonsoft.Json.JsonConvert.SerializeObject(dt), "Debug");

                    return dt;

                }
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, $"getChatNewById '{chatId}' : " + ex.Message);
            }

            return Hasil;

        }

        public async Task<GroupChat> getGroupChatById(string chatId)
        {
            GroupChat Hasil =null;
            try
            {
                dynamic result = await Driver.EvaluateFunctionAsync<object>(JsGetGroupChatById, chatId);
                if (result != null)
                    return new GroupChat(this, result);

            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, $"getGroupChatById '{chatId}' : " + ex.Message);
            }

            return Hasil ;

        }
        #endregion
    }
}

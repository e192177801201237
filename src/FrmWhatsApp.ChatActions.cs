/*
 * Gives the form a set of operations on the web client. Each one runs the script held in its
 * matching Js member through Driver.EvaluateFunctionAsync, passing along the caller's arguments,
 * and converts the returned value into .NET types. Every method catches its own exceptions and
 * passes them to ErrorHandler. The message it sends joins the method name, the argument and the
 * exception text. The method then returns a default: null, false, WAState.UNDEFINED, an empty
 * string or an empty list. Besides Driver, the methods share no state.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using Obsalin;
using System. Runtime;
using System.Media;
using SixLabors.ImageSharp;
using Microsoft.Web.WebView2.Core;
using WebView2.DevTools.Dom;
using Xabe.FFmpeg;



namespace Obsalin
{
    public partial class FrmWhatsApp : FrmWithCallBack
    {
        /// <summary>
        /// The invite object is read dynamically, so an object without inviteCode or inviteCodeExp
        /// raises a binder exception, which the catch reports. On success, only the _serialized
        /// string of the returned id comes back. Null covers failure, a rejected invite and a
        /// script that returns nothing.
        /// </summary>
        public async Task<Object> acceptGroupV4Invite(Object inviteInfo)
        {
            Object Hasil = null;
            try
            {
                if (string.IsNullOrEmpty(((dynamic)inviteInfo).inviteCode))
                    throw new Exception("Invalid invite code, try passing the message.inviteV4 object");
                // Only an expiry of exactly zero counts as expired here; any other value,
                // including one already past, is passed on to the script.
                if (((dynamic)inviteInfo).inviteCodeExp == 0)
                    throw new Exception("Expired invite code");

                Object result =  await Driver.EvaluateFunctionAsync<Object>(JsAcceptGroupV4Invite, inviteInfo);
                if (result != null)
                {
                    // The untyped result goes through JObject so that its properties can be mapped
                    // onto IdWa by name.
                    IdWa id = JObject.FromObject(result).ToObject<IdWa>();
                    Hasil = id._serialized;
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "acceptGroupV4Invite : " + ex.Message);
            }
            return Hasil;
        }

        /// <summary>
        /// Being async void, this returns to the caller at its first await, so callers cannot wait
        /// for it or see its failures; errors only reach ErrorHandler.
        /// </summary>
        public async void setStatus(string status)
        {
            try
            {
                await Driver.EvaluateFunctionAsync(JsSetStatus, status);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "setStatus '" + status + "' : " + ex.Message);
            }
        }
        /// <summary>
        /// Returns the boolean the script yields; false also means an exception was reported.
        /// </summary>
        public async Task<bool> setDisplayName(string displayName)
        {
            bool Hasil = false;
            try
            {
                Hasil = await Driver.EvaluateFunctionAsync<bool>(JsSetDisplayName, displayName);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "setDisplayName '" + displayName + "' : " + ex.Message);
            }
            return Hasil;
        }
        public async Task<WAState> getState()
        {
            WAState Hasil = WAState.UNDEFINED;
            try
            {
                Object result = await Driver.EvaluateFunctionAsync<Object>(JsGetState);
                if (result != null)
                {
                   // The script's text must match a WAState member name exactly, case included;
                   // any other text makes Enum.Parse throw, which is reported, and the method
                   // returns UNDEFINED.
                   return  (WAState) Enum.Parse(typeof(WAState), result.ToString());
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "getState : " + ex.Message);
            }
            return Hasil;
        }
        /// <summary>
        /// Fire-and-forget like setStatus; no result is returned and completion cannot be awaited.
        /// </summary>
        public async void sendPresenceAvailable()
        {
            try
            {
                await Driver.EvaluateFunctionAsync(JsSendPresenceAvailable);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "sendPresenceAvailable : " + ex.Message);
            }
        }
        /// <summary>
        /// Mirror of sendPresenceAvailable using the unavailable script, with the same async void
        /// behaviour.
        /// </summary>
        public async void sendPresenceUnavailable()
        {
            try
            {
                await Driver.EvaluateFunctionAsync(JsSendPresenceUnavailable);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "sendPresenceUnavailable : " + ex.Message);
            }
        }
        /// <summary>
        /// Returns the script's boolean for the chat id; a false result cannot tell a refusal apart
        /// from a reported exception. The unarchive, pin and unpin methods below follow the same
        /// pattern.
        /// </summary>
        public async Task<bool> archiveChat(string chatId)
        {
            bool Hasil = false;
            try
            {
                Hasil = await Driver.EvaluateFunctionAsync<bool>(JsArchiveChat, chatId);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "archiveChat '" + chatId + "' : " + ex.Message);
            }
            return Hasil;
    }
    public async Task<bool> unarchiveChat(string chatId)
        {
            bool Hasil = false;
            try
            {
                Hasil = await Driver.EvaluateFunctionAsync<bool>(JsUnarchiveChat, chatId);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "unarchiveChat '" + chatId + "' '" + chatId + "' : " + ex.Message);
            }
            return Hasil;
        }
        public async Task<bool> pinChat(string chatId)
        {
            bool Hasil = false;
            try
            {
                Hasil = await Driver.EvaluateFunctionAsync<bool>(JsPinChat, chatId);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "pinChat '" + chatId + "' : " + ex.Message);
            }
            return Hasil;
        }
        public async Task<bool> unpinChat(string chatId)
        {
            bool Hasil = false;
            try
            {
                Hasil = await Driver.EvaluateFunctionAsync<bool>(JsUnpinChat , chatId);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "unpinChat '" + chatId + "' : " + ex.Message);
            }
            return Hasil;
        }
        public async Task muteChat(string chatId, DateTime unmuteDate)
        {
            try
            {
                // The unmute date becomes a millisecond count from Cmd.TotalInMiliseconds and is
                // passed to the script as a double alongside the chat id.
                double timestamp = Cmd.TotalInMiliseconds(unmuteDate);
                await Driver.EvaluateFunctionAsync<Object>(JsMuteChat, chatId, timestamp);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "muteChat '" + chatId + "' : " + ex.Message);
            }
        }
        /// <summary>
        /// Unlike the presence methods, these return a Task, so callers can await completion even
        /// though errors are still only reported, never rethrown.
        /// </summary>
        public async Task unmuteChat(string chatId)
        {
            try
            {
                await Driver.EvaluateFunctionAsync(JsUnmuteChat, chatId);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "unmuteChat '" + chatId + "' : " + ex.Message);
            }
        }
        public async Task markChatUnread(string chatId)
        {
            try
            {
                await Driver.EvaluateFunctionAsync(JsMarkChatUnread, chatId);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "markChatUnread '" + chatId + "' : " + ex.Message);
            }
        }
        /// <summary>
        /// Yields the eurl field of the script's result, or an empty string when the result is
        /// null, eurl is absent or an error occurs.
        /// </summary>
        public async Task<String> getProfilePicUrl(string contactId)
        {
            String Hasil = "";
            try
            {
                Object result =  await Driver.EvaluateFunctionAsync<Object>(JsGetProfilePicUrl, contactId);
                if (result != null)
                {

                    dynamic data = JObject.FromObject(result);
                    // eurl is read dynamically from the JObject, so an object without that field
                    // gives null, which is replaced here by the empty string.
                    Hasil = (data.eurl == null) ? "" : data.eurl;
                }
                    
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "getProfilePicUrl '" + contactId + "' : " + ex.Message);
            }
            return Hasil;
        }

    /// <summary>
    /// Expects the script to return an array of id objects; each is deserialized into IdWa and
    /// copied into a fresh list, which stays empty on a null result or an error.
    /// </summary>
    public async Task<List<IdWa>> getCommonGroups(string contactId)
        {
            List<IdWa> Hasil = new List<IdWa>();
            try
            {
                Object result = await Driver.EvaluateFunctionAsync<Object>(JsGetCommonGroups, contactId);
                if (result != null)
                {

                    dynamic dts = JArray.FromObject(result).ToObject<List<IdWa>>(); 
                    foreach(dynamic dt in dts)
                    {
                        Hasil.Add(dt);
                    }
                }

            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "getCommonGroups '" + contactId + "' : " + ex.Message);
            }
            return Hasil;
        }

        /// <summary>
        /// Same async void pattern as setStatus: the call is not awaitable and failures go only to
        /// ErrorHandler.
        /// </summary>
        public async void resetState()
        {
            try
            {
                await Driver.EvaluateFunctionAsync(JsResetState);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "resetState : " + ex.Message);
            }
        }

        /// <summary>
        /// Calls getNumberId for the id and is true when it finds the number; any exception it
        /// throws is reported, and false is returned.
        /// </summary>
        public async Task<bool> isRegisteredUser(string id)
        {

            bool Hasil = false;
            try
            {

                Object result = await getNumberId(id);

                if (result != null) Hasil =true;
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "isRegisteredUser '" + id + "' : " + ex.Message);
            }
            return Hasil;
        }


    }

}

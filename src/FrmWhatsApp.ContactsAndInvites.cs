/*
 * Runs scripts in the embedded browser through Driver, passing a chat id, contact id or invite
 * code as the argument, and turns each result into a .NET value. Exceptions go to ErrorHandler
 * with the method name and input in the message, and are never rethrown; each method returns its
 * fallback value instead.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;

namespace Obsalin
{

    public partial class FrmWhatsApp : FrmWithCallBack
    {

        #region "Helper function"       

        /// <summary>
        /// Returns the converted script result, or the empty string in Hasil when the script
        /// returns null or throws, so callers must check the returned type.
        /// </summary>
        public async Task<object> getGroupChatNewById(string chatId)
        {
            string Hasil = "";

            try
            {
                dynamic result = await Driver.EvaluateFunctionAsync<dynamic>(JsGetGroupChatById, chatId);

                if (result != null)
                {
                    // Passing through JObject.FromObject turns the dynamic script value into a
                    // token tree that JsonConvert can serialize for the debug log.
                    var dt = JObject.FromObject(result).ToObject<object>();
                    if (IsDebug)
                    {
                        AddLog("getGroupChatNewById: " + JsonConvert.SerializeObject(dt), "Debug");
                    }

                    return dt;
                };
            }

            catch (Exception ex)
            {
                // Control then falls through to return the fallback.
                await ErrorHandler(ex, "getGroupChatNewById '" + chatId + "' : " + ex.Message);
            }

            return Hasil;

        }

        /// <summary>
        /// Yields null when the script returns nothing or fails, so callers must null-check the
        /// Contact.
        /// </summary>
        public async Task<Contact> getContactById(string contactId)
        {
            Contact Hasil = null;

            try
            {
  
                dynamic result = await Driver.EvaluateFunctionAsync<dynamic>(JsGetContactById, contactId);
                if (result != null)
                {
                    var dt = JObject.FromObject(result).ToObject<object>();
                    if (IsDebug)
                    {
                        AddLog(string.Format("getContactById '{0}' : {1}", contactId, JsonConvert.SerializeObject(dt)), "Debug", true);
                    }
                    // ContactFactory builds the Contact from the raw data and this form.
                    return ContactFactory.create(this, dt);
                }
            }

            catch (Exception ex)
            {
                await ErrorHandler(ex, "getContactById '" + contactId + "' : " + ex.Message);
            }

            return Hasil;

        }

        public async Task<object> getInviteInfo(string inviteCode)
        {
            object Hasil = null;

            try
            {
                // No null check or conversion here: the script's value is passed back as is, and
                // null comes back when the call fails.
                Hasil = await Driver.EvaluateFunctionAsync<object>(JsGetInviteInfo, inviteCode);
            }

            catch (Exception ex)
            {
                await ErrorHandler(ex, "getInviteInfo '" + inviteCode + "' : " + ex.Message);
            }

            return Hasil;

        }

        /// <summary>
        /// Returns the serialized id the script reports after joining, or an empty string if the
        /// script returns null or fails.
        /// </summary>
        public async Task<string> acceptInvite(string inviteCode)
        {
            string Hasil = "";
            try
            {

                dynamic result = await Driver.EvaluateFunctionAsync<dynamic>(JsAcceptInvite, inviteCode);
                if (result != null)
                {
                    // The result is mapped onto IdWa only to read its _serialized field.
                    IdWa idWa = JObject.FromObject(result).ToObject<IdWa>();
                    Hasil = idWa._serialized;
                }

            }
            catch (Exception ex)
            {

                await ErrorHandler(ex, "acceptInvite '" + inviteCode + "' : " + ex.Message);
            }

            return Hasil;

        }

        #endregion

    }

}

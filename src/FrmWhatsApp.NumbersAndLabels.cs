/*
 * Runs script snippets held in the public string fields against the loaded page through Driver,
 * passing each method's argument, and turns the returned objects into the program's own types
 * through Newtonsoft JSON tokens. Each method first brings its input into the form its script
 * expects. It catches every exception, reports it through ErrorHandler with the method name and
 * argument, and returns a default value instead of throwing. Driver and the matching script field
 * must be set before a method is called.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using Serenity.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using WebView2.DevTools.Dom;
namespace Obsalin
{
    public partial class FrmWhatsApp : FrmWithCallBack
    {
        /// <summary>
        /// Returns the user part of the resolved id, or null when the script returns null or the
        /// call fails.
        /// </summary>
        public async Task<dynamic> getNumberId(string number)
        {
            dynamic Hasil = null;
            try
            {
                if (!number.EndsWith("@c.us")) number += "@c.us";
                dynamic result = await Driver.EvaluateFunctionAsync<object>(JsGetNumberId, number);
                if (result != null)
                {
                    // Passing the dynamic result through a JObject maps it onto IdWa so its user
                    // field can be read.
                    IdWa id = JObject.FromObject(result).ToObject<IdWa>();
                    return id.user;
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "getNumberId '" + number + "' : " + ex.Message);
            }
            return Hasil;
        }
        public async Task<string> getFormattedNumber(string number)
        {
            string Hasil = "";
            try
            {
                if (!number.EndsWith("@s.whatsapp.net")) number = number.Replace("c.us", "s.whatsapp.net");
                if (!number.Contains("@s.whatsapp.net")) number += "@s.whatsapp.net";
                // On failure Hasil stays an empty string.
                Hasil = await Driver.EvaluateFunctionAsync<string>(JsGetFormattedNumber, number);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "getFormattedNumber '" + number + "' : " + ex.Message);
            }
            return Hasil;
        }
        public async Task<string> getCountryCode(string number)
        {
            string Hasil = "";
            try
            {
                number = number.Replace(" ", "");
                number = number.Replace("+", "");
                number = number.Replace("@c.us", "");
                Hasil = await Driver.EvaluateFunctionAsync<string>(JsGetCountryCode, number);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "getCountryCode '" + number + "' : " + ex.Message);
            }
            return Hasil;
        }

        public async Task<GroupCreateResult> createGroup(string name, List<object> participants)
        {
            // Step records how far the method got so that the error message shows which stage
            // failed.
            int Step = 0;
            // Returned even on failure, with gid left unset.
            GroupCreateResult Hasil = new GroupCreateResult();
            try
            {
                Step = 1;
                // An empty list is rejected by throwing, so the reason goes through ErrorHandler
                // like any other failure.
                if (participants.Count == 0) throw new Exception("You need to add at least one other participant to the group");
                Step = 2;
                // Only the first element's type is checked; if it is a Contact the whole list is
                // converted to serialized ids, otherwise the entries are passed to the script as
                // given.
                if (participants[0] is Contact)
                {
                    List<Contact> dts = JArray.FromObject(participants).ToObject<List<Contact>>();
                    participants = dts.Select(x => x.id._serialized).ToList<object>();
                }
                Step = 3;
                // A failure while reading gid on the next line is also reported as step 3, because
                // Step is only advanced after it.
                dynamic createRes = await Driver.EvaluateFunctionAsync(JsCreateGroup, name, participants);
                Hasil.gid = createRes.gid;
                Step = 4;
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, String.Format("createGroup '{0}' step {1} : {2}", name, Step, ex.Message));
            }
            return Hasil;
        }

        /// <summary>
        /// Returns an empty list when the script returns null or the call fails.
        /// </summary>
        public async Task<List<Label>> getLabels()
        {
            List<Label> Hasil = new List<Label>();
            try
            {
                dynamic result = await Driver.EvaluateFunctionAsync<object>(JsGetLabels);
                if (result != null)
                {
                    foreach (dynamic label in result) Hasil.Add(new Label(this, label));
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "getLabels : " + ex.Message);
            }
            return Hasil;
        }
        /// <summary>
        /// Returns null when no label comes back or the call fails.
        /// </summary>
        public async Task<Label> getLabelById(string labelId)
        {
            Label Hasil = null;
            try
            {
                dynamic result = await Driver.EvaluateFunctionAsync<object>(JsGetLabelById, labelId);
                if (result != null)
                {
                    Hasil = new Label(this, result);
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "getLabelById '" + labelId + "' : " + ex.Message);
            }
            return Hasil;
        }
        /// <summary>
        /// Same conversion as getLabels, but only for the labels of the given chat.
        /// </summary>
        public async Task<List<Label>> getChatLabels(string chatId)
        {
            List<Label> Hasil = new List<Label>();
            try
            {
                dynamic result = await Driver.EvaluateFunctionAsync<object>(JsGetChatLabels, chatId);
                if (result != null)
                {
                    foreach (dynamic label in result) Hasil.Add(new Label(this, label));
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "getChatLabels '" + chatId + "' : " + ex.Message);
            }
            return Hasil;
        }
        public async Task<List<Chat>> getChatsByLabelId(string labelId)
        {
            List<Chat> Hasil = new List<Chat>();
            try
            {
                dynamic result = await Driver.EvaluateFunctionAsync<object>(JsGetChatsByLabelId, labelId);
                if (result != null)
                {
                    // Each element is handed to ChatFactory.create with this form; elements for
                    // which it returns null are left out of the result.
                    dynamic dts = JArray.FromObject(result).ToObject<List<object>>();
                    foreach (dynamic dt in dts)
                    {
                        dynamic chat = ChatFactory.create(this, dt);
                        if (chat != null) Hasil.Add(chat);
                    }
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "getChatsByLabelId '" + labelId + "' : " + ex.Message);
            }
            return Hasil;
        }
    }
}

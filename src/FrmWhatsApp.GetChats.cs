/*
 * Runs a page script to read the chat list, turns each returned entry into a chat record, and
 * returns the records it collects. On failure, the exception goes to the error handler along with
 * the calling window, and the records gathered so far are still returned.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Newtonsoft.Json;

using System.Runtime.InteropServices;

namespace Obsalin
{
    public partial class FrmWhatsApp : FrmWithCallBack
    {
        
        public async Task<List<Chat>> getChats(dynamic frmCaller = null)
        {
            List<Chat> Hasil = new List<Chat>();
            try
            {
                dynamic chats = await Driver.EvaluateFunctionAsync<dynamic>(JsGetChats);
                if (chats != null)
                {
                    // Converts the dynamic script result into a plain list so each entry can be
                    // enumerated.
                    var entries = Newtonsoft.Json.Linq.JArray.FromObject(chats).ToObject<List<object>>();
                    foreach (var entry in entries)
                    {
                        var rec = ChatFactory.create(this, entry);
                        // Entries the factory turns down with null are skipped.
                        if (rec != null)
                            Hasil.Add(rec);                        }
                }
            }
            catch (Exception exp)
            {
                await ErrorHandler(exp, $"getChats : {exp.Message}", frmCaller);
            }
            // Empty when the script returned null or the first entry failed.
            return Hasil;
        }
    }
}

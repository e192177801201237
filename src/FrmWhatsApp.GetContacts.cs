/*
 * Runs a page script in the embedded browser to fetch contact entries and turns each into a
 * contact object. Any failure goes to the form's error handler, and the contacts built so far are
 * still returned.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

using System.Net.WebSockets;
using System.IO.Pipes;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using static System.Windows.Forms.Control;
using SixLabors.ImageSharp;
using Mapster;


namespace Obsalin
{
    public partial class FrmWhatsApp : FrmWithCallBack
    {
        public async Task<List<Contact>> getContacts(object frmCaller= null)
        {
            // The list is created outside the try block so that the catch path can still return
            // the entries added before the failure.
            List<Contact> list = new List<Contact>();
            try
            {

                // A null result skips the loop, so the method returns an empty list.
                var result = await Driver.EvaluateFunctionAsync<dynamic>(JsGetContacts);
                if (result != null)
                {
                    // If the script's result is not array-shaped, this conversion throws and the
                    // catch path runs.
                    var data = JArray.FromObject(result).ToObject<List<dynamic>>();
                    foreach (var d in data)
                    {
                        // A null from the factory is dropped, so one unusable entry does not stop
                        // the others from being added.
                        var item = ContactFactory.create(this, d);
                        if (item != null) list.Add(item);
                    }
                }

            }
            catch (Exception ex)
            {
                // The "getContacts : " prefix names the failing method for the caller form passed
                // in, and control then falls through to the return.
                await ErrorHandler(ex, "getContacts : " + ex.Message, frmCaller);

            }
            return list;

        }
     
    }

}

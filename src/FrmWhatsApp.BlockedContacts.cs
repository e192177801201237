/*
 * Runs a page script through the driver, turns each returned entry into a contact with the
 * factory, and returns the list; any exception goes to the error handler with the caller form.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Obsalin
{
    public partial class FrmWhatsApp
    {

        public async Task<List<Contact>> getBlockedContacts(object frmCaller = null)
        {
            var contacts = new List<Contact>();
            try
            {
                dynamic result = await this.Driver.EvaluateFunctionAsync<object>(JsGetBlockedContacts);
                if (result != null)
                {
                    // The result is rebuilt as a plain list so each entry can be handed to the
                    // factory separately.
                    dynamic contactList = JArray.FromObject(result).ToObject<List<object>>();
                    {
                        foreach (var jsContact in contactList)
                        {
                            dynamic ct = ContactFactory.create(this, jsContact);
                            // Entries the factory returns as null are skipped.
                            if (ct != null)
                            {
                                contacts.Add(ct);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "getBlockedContacts : " + ex.Message, frmCaller);
            }

            // After a failure this holds only the contacts added before it, possibly none.
            return contacts;
        }

    }
}

/*
 * Holds one contact built from a dynamic page-data object, copying its profile fields and
 * detection flags, and offers async actions that pass the contact's serialized id to the owning
 * form. Picture, number, country code, chat and shared-group lookups go to FrmPlugin helpers.
 * Block, unblock and about text run script functions through FrmPlugin.Driver, send any exception
 * to FrmPlugin.ErrorHandler, and then return false or an empty string. Every action reads
 * id._serialized, so only contacts built with data have an id to use.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Obsalin
{
    public class Contact : Base
    {
        public IdWa id { get; set; }
        public string number { get; set; }
        public bool? isBusiness { get; set; }
        public bool? isEnterprise { get; set; }
        public List<string> labels { get; set; }
        public string name { get; set; }
        public string pushname { get; set; }
        public string sectionHeader { get; set; }
        public string shortName { get; set; }
        public bool? statusMute { get; set; }
        public string type { get; set; }
        public string verifiedLevel { get; set; }
        public string verifiedName { get; set; }


        //Detection
        public bool isMe { get; set; }
        public bool isUser { get; set; }
        public bool isGroup { get; set; }
        public bool isWAContact { get; set; }
        public bool isMyContact { get; set; }
        public bool isBlocked { get; set; }
        //End Detection

        public Contact()
        {
        }

        public Contact(FrmWhatsApp frmPlugin) : base(frmPlugin)
        {
            
        }

        /// <summary>
        /// Copies each field from the dynamic object. When data is null, every field keeps its
        /// default. The step counter records how far the copy got, so a logged error names the
        /// stage that failed. Fields after that point stay at their defaults, and the object is
        /// still constructed.
        /// </summary>
        public Contact(FrmWhatsApp frmPlugin, dynamic data) : base(frmPlugin)
        {
            int step = 0;
            try
            {
                step = 1;
                if (data != null)
                {
                    step = 2;
                    // A missing labels value becomes an empty list, so labels is never null once
                    // this line succeeds.
                    var labelList = data.labels == null ? new List<string>() : JArray.FromObject(data.labels).ToObject<List<string>>();
                    step = 3;
                    id = JObject.FromObject(data.id).ToObject<IdWa>();
                    // The phone number is taken from the userid property, not from number.
                    number = data.userid;
                    // A missing value becomes false, so these nullable flags are never null after
                    // a successful copy.
                    isBusiness = data.isBusiness == null ? false : (bool)data.isBusiness;
                    isEnterprise = data.isEnterprise == null ? false : (bool)data.isEnterprise;
                    labels = labelList;
                    name = data.name;
                    pushname = data.pushname;
                    sectionHeader = data.sectionHeader;
                    step = 4;
                    shortName = data.shortName;
                    statusMute = data.statusMute == null ? false : (bool)data.statusMute;
                    type = data.type;
                    verifiedLevel = data.verifiedLevel;
                    verifiedName = data.verifiedName;

                    step = 5;
                    // Absent detection flags read as false. For example, data without isGroup is
                    // treated as a person, so block and unblock will run the script.
                    isMe = data.isMe == null ? false : (bool)data.isMe;
                    isUser = data.isUser == null ? false : (bool)data.isUser;
                    isGroup = data.isGroup == null ? false : (bool)data.isGroup;
                    isWAContact = data.isWAContact == null ? false : (bool)data.isWAContact;
                    isMyContact = data.isMyContact == null ? false : (bool)data.isMyContact;
                    isBlocked = data.isBlocked == null ? false : (bool)data.isBlocked;
                }
            }
            catch (Exception ex)
            {
                // The error is logged only; the exception is not rethrown to the caller.
                frmPlugin.AddLog(string.Format("Contact step {0} : {1}", step, ex.Message), "Error", true);
            }
        }

        public async Task<string> getProfilePicUrl()
        {
            return await FrmPlugin.getProfilePicUrl(this.id._serialized);
        }

        public async Task<string> getFormattedNumber()
        {
            return await FrmPlugin.getFormattedNumber(this.id._serialized);
        }

        public async Task<string> getCountryCode()
        {
            return await FrmPlugin.getCountryCode(this.id._serialized);
        }

        public async Task<Chat> getChat()
        {
            // The user's own contact has no chat to look up, so this returns null without calling
            // the form.
            if (isMe) return null;
            return await FrmPlugin.getChatById(this.id._serialized);
        }

        public async Task<bool> block()
        {
            bool Hasil = false;
            try
            {
                // Groups are refused before the script runs, so false here means nothing was
                // attempted.
                if (isGroup) return false;
                await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsBlockContact, new object[] { this.id._serialized });
                // True only means the script call did not throw; its returned value is never
                // inspected.
                Hasil = true;
            }
            catch (Exception ex)
            {
                await FrmPlugin.ErrorHandler(ex, string.Format("block '{0}' : {1}", this.id._serialized, ex.Message), null);
            }
            return Hasil;
        }

        public async Task<bool> unblock()
        {
            bool Hasil = false;
            try
            {
                if (isGroup) return false;
                // As with block, groups are refused and success means only that no exception was
                // thrown.
                await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsUnblockContact, new object[] { this.id._serialized });
                Hasil = true;
            }
            catch (Exception ex)
            {
                await FrmPlugin.ErrorHandler(ex, string.Format("unblock '{0}' : {1}", this.id._serialized, ex.Message), null);
            }
            return Hasil;
        }

        public async Task<string> getAbout()
        {
            string Hasil = "";
            try
            {
                // The result is dynamic, so its status member is resolved at run time. A null
                // result, or any exception, falls through to the empty string.
                dynamic result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsGetAbout, new object[] { this.id._serialized });
                if (result != null)
                {
                    return (string)result.status;
                }
            }
            catch (Exception ex)
            {
                await FrmPlugin.ErrorHandler(ex, string.Format("getAbout '{0}' : {1}", this.id._serialized, ex.Message), null);
            }
            return Hasil;
        }

        public async Task<List<IdWa>> getCommonGroups()
        {
            return await FrmPlugin.getCommonGroups(this.id._serialized);
        }
    }
}

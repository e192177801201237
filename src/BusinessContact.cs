/*
 * Fills a business contact's inherited fields from dynamic contact data and keeps the raw business
 * profile alongside them. The constructor advances a step counter before each group of
 * assignments, so a failure is logged with the last step reached instead of being thrown. Fields
 * assigned before the failure keep their values, and later ones are left unset by this
 * constructor.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Obsalin
{
    public class BusinessContact : Contact
    {
        /// <summary>
        /// Holds data.businessProfile unconverted, so its shape follows the incoming data.
        /// </summary>
        public object businessProfile { get; set; }
        public BusinessContact(FrmWhatsApp frmPlugin, dynamic data) : base(frmPlugin)
        {
            // A bad data.id, for example, throws after step becomes 3 and logs "BusinessContact
            // step 3".
            int step = 0;
            try
            {
                step = 1;
                if (data != null)
                {
                    step = 2;
                    dynamic contactLabels;
                    // Missing labels give an empty list rather than null.
                    if (data.labels != null)
                        contactLabels = JArray.FromObject(data.labels).ToObject<List<string>>();
                    else
                        contactLabels = new List<string>();
                    step = 3;
                    id = JObject.FromObject(data.id).ToObject<IdWa>();
                    number = (string)data.userid;
                    // An absent flag reads as false, because the bool cast runs only when the
                    // value is non-null.
                    isBusiness = ((data.isBusiness != null) && (bool)data.isBusiness);
                    isEnterprise = ((data.isEnterprise != null) && (bool)data.isEnterprise);
                    labels = contactLabels;
                    name = (string)data.name;
                    pushname = (string)data.pushname;
                    sectionHeader = (string)data.sectionHeader;
                    step = 4;
                    shortName = (string)data.shortName;
                    statusMute = (data.statusMute != null) && (bool)data.statusMute;
                    type = (string)data.type;
                    verifiedLevel = (string)data.verifiedLevel;
                    verifiedName = (string)data.verifiedName;
                    step = 5;
                    isMe = (data.isMe != null) && (bool)data.isMe;
                    isUser = (data.isUser != null) && (bool)data.isUser;
                    isGroup = (data.isGroup != null) && (bool)data.isGroup;
                    isWAContact = (data.isWAContact != null) && (bool)data.isWAContact;
                    isMyContact = (data.isMyContact != null) && (bool)data.isMyContact;
                    isBlocked = (data.isBlocked != null) ? ((bool)data.isBlocked) : false;
                    step = 6;
                    businessProfile = data.businessProfile;
                }
            }
            catch(Exception ex)
            {
                // The exception is not rethrown, so the caller receives a partly filled object.
                frmPlugin.AddLog($"BusinessContact step {step} : {ex.Message}", "Error", true);
            }
        }
    }
}

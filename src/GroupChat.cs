/*
 * Wraps one group conversation. The constructor copies a dynamic chat object from the messaging
 * client into the inherited chat fields and into a GroupMetadata snapshot. Every other action runs
 * a named script from FrmPlugin through its Driver, passing the group's serialized id first. The
 * snapshot is local and changes only when one of the setters here updates it after its script
 * returns. Every failure is caught, written to the plugin log with the method name, and turned
 * into a default result, so callers get null, false or an empty string instead of an exception.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Obsalin
{
    public class GroupChat : Chat
    {
        /** represents the owner of the group -	*/
        public IdWa owner()
        {
            // Null when the source had no owner, because groupMetadata is then never assigned.
            return groupMetadata?.owner;
        }

        // represents the date and time when the group was created - ///
        public DateTime createdAt()
        {
            // Missing metadata counts as a creation value of 0, which gives the Unix epoch in local
            // time.
            return DateTimeOffset.FromUnixTimeSeconds(groupMetadata?.creation ?? 0).LocalDateTime;
        }
        // represents the description of the group - 			//
        public string description()
        {
            return groupMetadata?.desc;
        }

        /// <summary>
        /// Stays null unless the source object carried an owner; the setters below write into it in
        /// place.
        /// </summary>
        public GroupMetadata groupMetadata { get; set; }

        // represents a list of the group participants - 			//
        public List<GroupParticipant> getParticipants()
        {
            return this.groupMetadata?.participants;
        }

        /// <summary>
        /// A null data object leaves every field at its default.
        /// </summary>
        public GroupChat(FrmWhatsApp frmPlugin, dynamic data):base(frmPlugin)
        {
            // index records the last step reached so the catch can say where parsing stopped;
            // fields assigned before the failure keep their values.
            int index = 0;
            try
            {
                index = 1;
                if (data != null)
                {
                    index = 2;
                    // The id is passed through JObject to turn the dynamic value into an IdWa.
                    id = JObject.FromObject(data.id).ToObject<IdWa>();
                    name = data.formattedTitle;
                    index = 3;
                    // Each optional flag or count falls back to false or 0 when the source omits
                    // it.
                    isGroup = data.isGroup != null ? (bool)data.isGroup : false;
                    isReadOnly = data.isReadOnly != null ? (bool)data.isReadOnly : false;
                    unreadCount = data.unreadCount != null ? (int)data.unreadCount : 0;
                    timestamp = data.t != null ? (long)data.t : 0;
                    index = 4;
                    archived = data.archive != null ? (bool)data.archive : false;
                    pinned = data.pin != null ? (bool)data.pin : false;
                    isMuted = data.isMuted != null ? (bool)data.isMuted : false;
                    muteExpiration = data.muteExpiration != null ? (long)data.muteExpiration : 0;
                    index = 5;
                    dynamic gm = data.groupMetadata;
                    // Participants are parsed before the owner check, so a missing metadata object
                    // or participant list throws here and is logged as step 5, leaving
                    // groupMetadata null.
                    List<GroupParticipant> parts = JArray.FromObject(gm.participants).ToObject<List<GroupParticipant>>();
                    index = 6;
                    // Without an owner, the whole metadata is dropped, parsed participants
                    // included.
                    if (gm.owner != null)
                    {
                        index = 7;
                        // creation is read from the chat object itself, not from its metadata, and
                        // a missing description becomes an empty string.
                        GroupMetadata metadata = new GroupMetadata()
                        {
                            creation = data.creation != null ? (long)data.creation : 0,
                            desc = gm.desc != null ? gm.desc : "",
                            owner = gm.owner.ToObject<IdWa>(),
                            participants = parts,
                            announce = gm.announce != null ? (bool)gm.announce : false,
                            restrict = gm.restrict != null ? (bool)gm.restrict : false,
                        };
                        index = 8;
                        groupMetadata = metadata;
                    }
                }

            }
            catch (Exception ex) {
                // Logged rather than rethrown, so the caller still receives a partly filled
                // object.
                frmPlugin.AddLog(string.Format("GroupChat step {0} : {1}",index, ex.Message), "Error", true);
            }
            
        }

        /// <summary>
        /// Returns whatever the script yields for the given participant ids, or null after logging
        /// a failure; the cached participant list is not changed.
        /// </summary>
        public async Task<object> addParticipants(List<string> participantIds)
        {
            object Hasil = default;
            try
            {
                Hasil = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsGroupChatAddParticipants, id._serialized, participantIds);
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog("addParticipants : " + ex.Message, "Error", true);
            }
            return Hasil;
        }

        /// <summary>
        /// Same pattern as addParticipants; getParticipants keeps returning the removed ids until
        /// the object is rebuilt.
        /// </summary>
        public async Task<object> removeParticipants(List<string> participantIds)
        {
            object Hasil = default;
            try
            {
                Hasil = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsGroupChatRemoveParticipants, id._serialized, participantIds);
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog("removeParticipants : " + ex.Message, "Error", true);
            }
            return Hasil;
        }
        /// <summary>
        /// Same pattern as addParticipants; the admin state in the cached participants is not
        /// updated.
        /// </summary>
        public async Task<object> promoteParticipants(List<string> participantIds)
        {
            object Hasil = default;
            try
            {
                Hasil = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsGroupChatPromoteParticipants, id._serialized, participantIds);
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog("promoteParticipants : " + ex.Message, "Error", true);
            }
            return Hasil;
        }
        public async Task<object> demoteParticipants(List<string> participantIds)
        {
            object Hasil = default;
            try
            {
                Hasil = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsGroupChatDemoteParticipants, id._serialized, participantIds);
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog("demoteParticipants : " + ex.Message, "Error", true);
            }
            return Hasil;
        }
        /// <summary>
        /// Returns false when the script gives null; the cached name is replaced whenever the call
        /// and the cast succeed, even if the script returned false.
        /// </summary>
        public async Task<bool> setSubject(string subject)
        {
            bool Hasil = default;
            try
            {
                dynamic result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsGroupChatSetSubject, id._serialized, subject);
                // A non-boolean result makes the cast throw, which skips the name update and
                // leaves Hasil false.
                if (result != null) { Hasil = (bool)result; }
                this.name = subject;
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog("setSubject : " + ex.Message, "Error", true);
            }
            return Hasil;
        }
        public async Task<bool> setDescription(string description)
        {
            bool Hasil = default;
            try
            {
                var result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsGroupChatSetDescription, id._serialized, description);
                if (result != null) { Hasil = (bool)result; }
                // If groupMetadata is null this throws after Hasil was already set, so the method
                // can return true while also logging an error.
                groupMetadata.desc = description;
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog("setDescription : " + ex.Message, "Error", true);
            }
            return Hasil;
        }
        // Allow/disallow only group admins to send messages - 		//
        public async Task<bool> setMessagesAdminsOnly(bool adminsOnly = true)
        {
            bool Hasil = default;
            try { 
                var result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsGroupChatSetMessagesAdminsOnly, id._serialized, adminsOnly);
                if (result != null) { Hasil = (bool)result; }
                // Mirrors the new setting into the announce flag that the constructor read.
                groupMetadata.announce = adminsOnly;
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog("setMessagesAdminsOnly : " + ex.Message, "Error", true);
            }
            return Hasil;
        }
        // Allow/disallow group admins only to change anything in the group info - 	//
        public async Task<bool> setInfoAdminsOnly(bool adminsOnly)
        {
            bool Hasil = default;
            try
            {
                var result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsGroupChatSetInfoAdminsOnly, id._serialized, adminsOnly);
                if (result != null) { Hasil = (bool)result; }
                // Mirrors the new setting into the restrict flag, under the same ordering as
                // setMessagesAdminsOnly.
                groupMetadata.restrict = adminsOnly;
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog("setInfoAdminsOnly : " + ex.Message, "Error", true);
            }
            return Hasil;
        }

        /// <summary>
        /// Returns the script's string, or an empty string when the call throws.
        /// </summary>
        public async Task<string> getInviteCode()
        {
            string Hasil = "";
            try
            {
                Hasil = await FrmPlugin.Driver.EvaluateFunctionAsync<string>(FrmPlugin.JsGroupChatGetInviteCode, id._serialized);
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog("getInviteCode : " + ex.Message, "Error", true);
            }
            return Hasil;
        }

        /// <summary>
        /// Same contract as getInviteCode; the returned string is whatever the revoke script
        /// yields.
        /// </summary>
        public async Task<string> revokeInvite()
        {
            string Hasil = "";
            try
            {
                Hasil = await FrmPlugin.Driver.EvaluateFunctionAsync<string>(FrmPlugin.JsGroupChatRevokeInvite, id._serialized);
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog("revokeInvite : " + ex.Message, "Error", true);
            }
            return Hasil;
        }

        /// <summary>
        /// The script's result is discarded, and nothing here marks this object as left, so its
        /// cached fields stay as they were.
        /// </summary>
        public async Task leave()
        {
            try
            {
                await FrmPlugin.Driver.EvaluateFunctionAsync<string>(FrmPlugin.JsGroupChatLeave, id._serialized);
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog("leave : " + ex.Message, "Error", true);
            }
            return;
        }

    }
}

/*
 * Builds a call record from a dynamic call event by copying its id, caller, offer time, flags and
 * participants. A step counter tracks progress, so a failed read is logged with its step, fields
 * read before it keep their values and later ones stay at defaults.
 */
using System;

namespace Obsalin
{
    public class Call : Base
    {
        public string id { get; set; }
        public string from { get; set; }
        public DateTime timestamp { get; set; }
        public bool isVideo { get; set; }
        public bool isGroup { get; set; }
        public bool fromMe { get; set; }
        public bool canHandleLocally { get; set; }
        public bool webClientShouldHandle { get; set; }
        public object participants { get; set; }

        public Call(FrmWhatsApp frmPlugin) : base(frmPlugin)
        {
        }

        /// <summary>
        /// When data is null nothing is assigned and nothing is logged.
        /// </summary>
        public Call(FrmWhatsApp frmPlugin, dynamic data) : base(frmPlugin)
        {
            int step = 0;
            try
            {
                step = 1;
                if (data != null)
                {
                    step = 2;
                    id = data.id;
                    step = 3;
                    from = data.peerJid;
                    // offerTime must convert to DateTime, or the read fails and is logged as step
                    // 3.
                    timestamp = data.offerTime;
                    step = 4;
                    // The null check runs before the cast, because casting a missing flag to bool
                    // would throw.
                    isVideo = data.isVideo != null && (bool)data.isVideo;
                    isGroup = data.isGroup != null && (bool)data.isGroup;
                    fromMe = data.outgoing != null && (bool)data.outgoing;
                    step = 5;
                    canHandleLocally = data.canHandleLocally != null && (bool)data.canHandleLocally;
                    webClientShouldHandle = data.webClientShouldHandle != null && (bool)data.webClientShouldHandle;
                    step = 6;
                    // Participants are kept as the raw event value without conversion.
                    participants = data.participants;
                }
            }
            catch (Exception ex)
            {
                // A flag that isn't a bool logs as "Call step 4 : ..." or "Call step 5 : ...".
                frmPlugin.AddLog(String.Format("Call step {0} : {1}", step, ex.Message), "Error", true);
            }
        }

    }
}

/*
 * A campaign as the CRM sends it over RabbitMQ: what to send, to which channel, with which
 * attachments.
 */
using System;

namespace Obsalin
{
    /// <summary>
    /// Has only settable properties and the default constructor, so each value is whatever the
    /// sender supplied; anything left unset stays null, 0 or, for Start and End, null.
    /// </summary>
    public class Campaign
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Desc { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Both dates are nullable, so a campaign may carry no start or no end time at all.
        /// </summary>
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        /// <summary>
        /// ChannelId and ChannelNm are separate values; nothing in this class ties one to the
        /// other.
        /// </summary>
        public int ChannelId { get; set; }
        public string ChannelNm { get; set; }
        public string AccountIds { get; set; }
        public string ListIds { get; set; }
        public string Tags { get; set; }
        public string Subject { get; set; }
        public int ShortLink { get; set; }
        public int BodyType { get; set; }
        public string Body { get; set; }
        public string BodyText { get; set; }
        public string BodyHtml { get; set; }
        public string Attachment { get; set; }
        public string DataExcel { get; set; }
        public string DataLookupBy { get; set; }
        public string ColumnExcel { get; set; }
        public string InteractiveMsg { get; set; }
    }
}

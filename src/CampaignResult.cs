/*
 * One recipient's message of a campaign: its text, status and the account that processes it.
 */
using System;

namespace Obsalin
{
    public class CampaignResult
    {
        public long Id { get; set; }
        public long CampaignId { get; set; }
        public long ContactId { get; set; }
        public string Subject { get; set; }
        public int BodyType { get; set; }
        public string Body { get; set; }
        public int Status { get; set; }
        public string Tags { get; set; }
        public int IsRead { get; set; }
        public DateTime? ReadDate { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? Sent { get; set; }
        public DateTime? Up { get; set; }
        public long ProcessBy { get; set; }
        public string Note { get; set; }
    }
}

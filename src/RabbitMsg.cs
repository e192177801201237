/*
 * The record that travels over RabbitMQ between the CRM and the tools: who sends it to whom, the
 * command and source, and the campaign, result and contact it carries.
 */
using System;

namespace Obsalin
{
    public class RabbitMsg
    {
        public long Id { get; set; }
        public string TenantId { get; set; }
        public string Secret { get; set; }
        public string Cmd { get; set; }
        public string Source { get; set; }
        public string SenderId { get; set; }
        public string SenderName { get; set; }
        public string ToId { get; set; }
        public string ToName { get; set; }
        public Campaign Data { get; set; }
        public CampaignResult Detail { get; set; }
        public CampaignContact Contact { get; set; }
        public DateTime Created { get; set; }
    }
}

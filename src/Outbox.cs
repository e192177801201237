/*
 * One item of the outbox: its recipients, texts and files, the two dialog flags and the campaign it
 * belongs to. Unsent items are saved in the account's .obsalin file and read back from it.
 */
using System.Collections.Generic;

namespace Obsalin
{
    public class Outbox
    {
        public List<IdNama> Ids { get; set; } = new List<IdNama>();
        public List<string> Messages { get; set; } = new List<string>();
        public List<ObsalinFile> Files { get; set; } = new List<ObsalinFile>();
        public bool IsBroadcast { get; set; }
        public bool IsAddToCampaign { get; set; }
        public long CampaignId { get; set; }
        public long CampaignResultId { get; set; }
        public long ProcessBy { get; set; }
    }
}

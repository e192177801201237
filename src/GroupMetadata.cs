/*
 * What a group chat holds about itself: owner, creation, description, participants and settings.
 */
using System.Collections.Generic;

namespace Obsalin
{
    public class GroupMetadata
    {
        public long creation { get; set; }
        public string desc { get; set; }
        public IdWa owner { get; set; }
        public List<GroupParticipant> participants { get; set; }
        public bool announce { get; set; }
        public bool restrict { get; set; }
    }
}

/*
 * One row of the group members dialog's grid.
 */
namespace Obsalin
{
    public class DataGroupMember
    {
        public bool Chk { get; set; }
        public string Act { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public bool isAdmin { get; set; }
        public bool isSuperAdmin { get; set; }
        public bool isMyContact { get; set; }
        /// <summary>
        /// isBusiness is nullable here, unlike in DataGroupMemberExport, so a member whose business
        /// state is unknown stays null.
        /// </summary>
        public bool? isBusiness { get; set; }
        public bool isBlocked { get; set; }
    }
}

/*
 * One group member as the members dialog exports it to Excel.
 */
namespace Obsalin
{
    public class DataGroupMemberExport
    {
        public string id { get; set; }
        public string name { get; set; }
        public bool isAdmin { get; set; }
        public bool isSuperAdmin { get; set; }
        public bool isMyContact { get; set; }
        public bool isBusiness { get; set; }
        public bool isBlocked { get; set; }
    }
}

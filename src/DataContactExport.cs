/*
 * One contact as the contacts dialog exports it to Excel.
 */
namespace Obsalin
{
    public class DataContactExport
    {
        public string id { get; set; }
        public string name { get; set; }
        public bool isMyContact { get; set; }
        public bool isBusiness { get; set; }
        public bool isBlocked { get; set; }
    }
}

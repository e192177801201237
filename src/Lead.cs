/*
 * A contact saved into one of the CRM's lists.
 */
namespace Obsalin
{
    /// <summary>
    /// Holds one saved contact: a numeric Id, the ExtId string, name, phone, email, address and
    /// url, Tool and Category text, and ListId kept as a string.
    /// </summary>
    public class Lead
    {
        public long Id { get; set; }
        public string ExtId { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string Url { get; set; }
        public string Tool { get; set; }
        public string Category { get; set; }
        public string ListId { get; set; }
    }
}

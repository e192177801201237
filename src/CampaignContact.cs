/*
 * The contact a campaign message goes to.
 */
namespace Obsalin
{
    /// <summary>
    /// Only settable properties; any of the strings may be null when the sender leaves them out.
    /// </summary>
    public class CampaignContact
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string ExtId { get; set; }
        public string Username { get; set; }
        public string AccesHash { get; set; }
    }
}

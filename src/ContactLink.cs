/*
 * One contact of a CRM list: its channel, its id on that channel and its name.
 */
namespace Obsalin
{
    public class ContactLink
    {
        public long Id { get; set; }
        public int ChId { get; set; }
        public string IdExt { get; set; }
        public string Name { get; set; }
    }
}

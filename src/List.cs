/*
 * One of the CRM's contact lists.
 */
namespace Obsalin
{
    public class List
    {
        public long Id { get; set; }
        public string Nm { get; set; }
    }
}

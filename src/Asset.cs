/*
 * One script asset served by the CRM server: its key and its body.
 */
namespace Obsalin
{
    public class Asset
    {
        public long Id { get; set; }
        public string Kd { get; set; }
        public string Isi { get; set; }
    }
}

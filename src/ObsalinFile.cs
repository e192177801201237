/*
 * A file to send: its path or address and its caption.
 */
namespace Obsalin
{
    public class ObsalinFile
    {
        public string Filename { get; set; }
        public string Caption { get; set; }
    }
}

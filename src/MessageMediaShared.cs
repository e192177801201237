/*
 * A media attachment of the shared message types: mime type, base64 data and file name.
 */
namespace Obsalin
{
    public class MessageMediaShared
    {
        public string mimetype { get; set; }
        public string data { get; set; }
        public string filename { get; set; }
    }
}

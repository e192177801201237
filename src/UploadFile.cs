/*
 * One attachment of a campaign as the CRM stores it: its file name on the server and its original
 * name.
 */
namespace Obsalin
{
    public class UploadFile
    {
        public string Filename { get; set; }
        public string OriginalName { get; set; }
    }
}

/*
 * A media attachment: its mime type, its base64 data and its file name, read from a file, an
 * address or the page.
 */
using System;
using System.Threading.Tasks;

namespace Obsalin
{
    public class MessageMedia : Base
    {
        public string mimetype { get; set; }
        public string data { get; set; }
        public string filename { get; set; }

        public MessageMedia()
        {
        }

        public MessageMedia(FrmWhatsApp frmPlugin, dynamic mimetype, dynamic data, string filename) : base(frmPlugin)
        {
            this.mimetype = (string)mimetype;
            this.data = (string)data;
            this.filename = filename;
        }

        public Task<MessageMedia> fromFilePath(string filePath)
        {
            throw new NotImplementedException();
        }

        public Task<MessageMedia> fromUrl(string url, object options = null, string filename = null)
        {
            throw new NotImplementedException();
        }
    }
}

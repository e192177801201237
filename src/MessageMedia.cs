/*
 * A media attachment: its mime type, its base64 data and its file name, read from a file, an
 * address or the page.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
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

        /// <summary>
        /// Reads the file; its extension gives the mime type. Either slash separates the folders,
        /// as the callers' paths use backslashes.
        /// </summary>
        public Task<MessageMedia> fromFilePath(string filePath)
        {
            string name = filePath.Split('\\', '/').Last();
            return Task.FromResult(new MessageMedia(FrmPlugin, MimeTypes.GetMimeType(name), Convert.ToBase64String(File.ReadAllBytes(filePath)), name));
        }

        /// <summary>
        /// Downloads the address. The mime type is the answer's own, else the file name's. With no
        /// file name given, the address's last part is the name.
        /// </summary>
        public async Task<MessageMedia> fromUrl(string url, object options = null, string filename = null)
        {
            using (var http = new HttpClient())
            using (HttpResponseMessage response = await http.GetAsync(url))
            {
                response.EnsureSuccessStatusCode();
                string name = string.IsNullOrEmpty(filename) ? Uri.UnescapeDataString(new Uri(url).Segments.Last()) : filename;
                string type = response.Content.Headers.ContentType?.MediaType ?? MimeTypes.GetMimeType(name);
                return new MessageMedia(FrmPlugin, type, Convert.ToBase64String(await response.Content.ReadAsByteArrayAsync()), name);
            }
        }
    }
}

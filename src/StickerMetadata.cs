/*
 * Plain holder for a sticker's name, author and categories; categories has no initializer, so it
 * stays null until assigned.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Media;
using Obsalin;
using Xabe.FFmpeg;
using Newtonsoft.Json.Linq;
using Mapster;
using System.Drawing.Imaging;

namespace Obsalin
{
    public class StickerMetadata
    {
        public string name { get; set; }
        public string author { get; set; }
        public List<string> categories { get; set; }
    }
}

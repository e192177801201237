/*
 * Stickers through sendMessage after READY on the WhatsApp Web stand-in: the test menu's WebP and
 * PNG (the image drawn as WebP in the page, the pack name and author re-encoding it with them in the
 * EXIF profile), a video made an animated WebP by ffmpeg, and a file that is neither.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Metadata.Profiles.Exif;
using Xunit;

namespace Obsalin.Tests
{
    public class StickerTests
    {
        private const string Budi = "6281234567890@c.us";

        /// <summary>The mime type and the bytes of each message I sent to Budi after the mark.</summary>
        private static (string mimetype, byte[] data)[] Media(FrmWhatsApp frm, int mark) =>
            ClientCallTests.Page(frm, "window.Store.Msg.getModelsArray()" +
                $".filter(m => m.id.fromMe && m.id.remote === '{Budi}').slice({mark})" +
                ".map(m => ({ mimetype: m.mimetype, data: m.mediaData.data }))")
            .Select(m => ((string)m["mimetype"], Convert.FromBase64String((string)m["data"]))).ToArray();

        [Fact]
        public void StickerMenuSendsTheWebpAsItIsAndThePngDrawnAsWebpWithThePackInTheExifProfile()
        {
            var frm = ClientCallTests.Ready();
            try
            {
                int mark = SendTests.Mark(frm, Budi);
                BrowserTests.Click(frm, 126);
                Assert.Equal(new[] { "sticker: ", "sticker: " }, SendTests.WaitSent(frm, Budi, mark, 2));
                var sent = Media(frm, mark);
                Assert.Equal(new[] { "image/webp", "image/webp" }, sent.Select(m => m.mimetype));
                Assert.Equal(File.ReadAllBytes(App.PathAssets + "Test/stiker1.webp"), sent[0].data);
                using (Image png = Image.Load(sent[1].data, out IImageFormat format))
                {
                    Assert.Equal(("Webp", 64), (format.Name, png.Width));
                    Assert.Equal("My Sticker", png.Metadata.ExifProfile.GetValue(ExifTag.XPTitle).Value);
                    Assert.Equal("Obsalin", png.Metadata.ExifProfile.GetValue(ExifTag.XPAuthor).Value);
                }
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void VideoMenuWithTheVideoStickerSettingSendsItAsALooping300PixelAnimatedWebp()
        {
            var frm = ClientCallTests.Ready();
            try
            {
                frm.Cfg.IsSendMediaAsDocument = frm.Cfg.IsSendVideoAsGif = false;
                frm.Cfg.IsSendVideoAsSticker = true;
                int mark = SendTests.Mark(frm, Budi);
                BrowserTests.Click(frm, 125);
                Assert.Equal(new[] { "sticker: " }, SendTests.WaitSent(frm, Budi, mark, 1));
                var sent = Media(frm, mark).Single();
                Assert.Equal("image/webp", sent.mimetype);
                // ImageSharp reads no animated WebP: its VP8X header gives the canvas size, the ANIM
                // chunk the loop count (after the background colour), one ANMF chunk each frame.
                byte[] d = sent.data;
                string text = Encoding.ASCII.GetString(d);
                int anim = text.IndexOf("ANIM");
                Assert.Equal("WEBPVP8X", text.Substring(8, 8));
                Assert.Equal((300, 300, 0), (1 + d[24] + (d[25] << 8) + (d[26] << 16), 1 + d[27] + (d[28] << 8) + (d[29] << 16), d[anim + 12] + (d[anim + 13] << 8)));
                // The one-second sample at 10 frames a second.
                Assert.Equal(10, Regex.Matches(text, "ANMF").Count);
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void FileThatIsNeitherImageNorVideoLogsInvalidMediaFormatAndGoesOutAsItIs()
        {
            var frm = ClientCallTests.Ready();
            try
            {
                int mark = SendTests.Mark(frm, Budi);
                MessageMedia pdf = Dialogs.Await(new MessageMedia().fromFilePath(App.PathAssets + "Test\\test.pdf"));
                Assert.NotNull(Dialogs.Await(frm.sendMessage(Budi, pdf, new MessageSendOptions { sendMediaAsSticker = true, caption = "Brosur" })));
                Assert.True(BrowserTests.Logged(frm, "formatToWebpSticker step 2 : Invalid media format"));
                Assert.Equal(new[] { "document: Brosur" }, SendTests.Sent(frm, Budi, mark));
                Assert.Equal("application/pdf", Media(frm, mark).Single().mimetype);
            }
            finally { frm.Stop(); }
        }
    }
}

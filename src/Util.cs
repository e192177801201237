/*
 * Converts chat media into stickers. Images go through a script run in the page driver, and short
 * videos go through FFmpeg into an animated 300-by-300 WebP. formatToWebpSticker dispatches on the
 * mimetype and then, when a pack name or author is given, re-encodes the result with an EXIF
 * profile. All methods take and return a MessageMedia whose data is base64, and when a step fails
 * they report the exception through the form's ErrorHandler and return the media as it stands.
 * Each method stores its form argument in a shared static field that the catch blocks use.
 */
using Newtonsoft.Json;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Webp;
using SixLabors.ImageSharp.Metadata.Profiles.Exif;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xabe.FFmpeg;

namespace Obsalin
{
    public static class Util
    {
        /// <summary>
        /// Shared generator for generateHash, created once when the class is first used.
        /// </summary>
        private static Random random = new Random();

        /// <summary>
        /// Builds a string of length characters, each picked independently from the 62 letters and
        /// digits; length 0 yields an empty string and a negative length makes Enumerable.Repeat
        /// throw. For example, generateHash(32) gives the 32-character pack id used in
        /// formatToWebpSticker.
        /// </summary>
        public static string generateHash(int length)
        {
            return new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789", length)
              .Select(s => s[random.Next(s.Length)]).ToArray());
        }

        public static object mergeDefault(object source, object target)
        {
            object Result = null;
            try
            {
            }
            catch (Exception ex)
            {
                Console.WriteLine("formatImageToWebpSticker : " + ex.Message);
            }
            return Result;
        }

        /// <summary>
        /// Holds the form last passed to any sticker method; the catch blocks report through its
        /// ErrorHandler.
        /// </summary>
        static FrmWhatsApp FrmPlugin = null;

        /// <summary>
        /// Returns webp images unchanged and sends other images to the page script JsToWebpSticker
        /// through the driver, mapping the returned object back onto MessageMedia via a JObject. A
        /// null result, a non-image mimetype or any exception leaves the original media as the
        /// result, and exceptions are reported first.
        /// </summary>
        public static async Task<MessageMedia> formatImageToWebpSticker(FrmWhatsApp frmPlugin, MessageMedia media)
        {
            MessageMedia Hasil = media;
            try
            {
                FrmPlugin = frmPlugin;
                if (!media.mimetype.Contains("image"))
                    throw new Exception("media is not a image");

                if (media.mimetype.Contains("webp"))
                    return media;

                dynamic result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsToWebpSticker, media);
                if (result != null)
                {
                    Hasil = Newtonsoft.Json.Linq.JObject.FromObject(result).ToObject<MessageMedia>();
                }
            }
            catch (Exception ex)
            {
                await FrmPlugin.ErrorHandler(ex, $"formatImageToWebpSticker : {ex.Message}");
            }
            return Hasil;
        }

        /// <summary>
        /// Writes the decoded video to a temporary file and has FFmpeg convert its first five
        /// seconds into a looping WebP without audio. It then puts the WebP back into the same
        /// MessageMedia object the caller passed, so the caller's object is changed in place. Step
        /// records the stage reached and is included in the reported error message.
        /// </summary>
        public static async Task<MessageMedia> formatVideoToWebpSticker(FrmWhatsApp frmPlugin, MessageMedia media)
        {
            var Step = 0;
            MessageMedia Hasil = media;
            try
            {
                Step = 1;
                FrmPlugin = frmPlugin;
                if (!media.mimetype.Contains("video"))
                    throw new Exception("media is not a video");

                Step = 2;
                // Points Xabe.FFmpeg at the bundled ffmpeg and ffprobe on every call, before any
                // probe or conversion.
                FFmpeg.SetExecutablesPath(App.PathFfmpegBin, "ffmpeg", "ffprobe");

                // The mimetype subtype becomes the file extension, e.g. "video/mp4" gives "mp4"; a
                // mimetype without a slash throws here and is reported as step 2.
                string videoType = media.mimetype.Split(new string[] { "/" }, StringSplitOptions.None)[1];
                string inputFile = $"{App.PathTemp}{IdGenerator.NextId()}.{videoType}";
                string outputFile = $"{App.PathTemp}{IdGenerator.NextId()}.webp";

                Step = 3;
                // Strips a data-URL prefix when present so only base64 remains, e.g.
                // "data:video/mp4;base64,AAAA" becomes "AAAA"; bare base64 passes through
                // unchanged.
                var isiFile = media.data.Replace("data:" + media.mimetype + ";base64,", "");
                byte[] bytes = Convert.FromBase64String(isiFile);
                System.IO.File.WriteAllBytes(inputFile, bytes);

                Step = 4;
                IMediaInfo mediaInfo = await FFmpeg.GetMediaInfo(inputFile);

                Step = 5;
                // Takes the first video and first audio stream; either is null when the file has
                // none.
                IStream videoStream = mediaInfo.VideoStreams.FirstOrDefault()
                        ?.SetCodec(VideoCodec.hevc);
                IStream audioStream = mediaInfo.AudioStreams.FirstOrDefault()
                        ?.SetCodec(AudioCodec.aac);

                Step = 6;
                // The filter scales the video to fit inside 300x300 keeping its aspect, pads it to
                // exactly 300x300 with transparent pixels and drops it to 10 fps. For a 600x400
                // input, min(300/600, 300/400) = 0.5 gives 300x200, padded by (300-200)/2 = 50
                // rows above and below. "-vf" and its filter are added as separate parameters in
                // that order; -t keeps five seconds from the start and -an removes audio.
                IConversionResult result = await FFmpeg.Conversions.New()
                    .AddStream(videoStream, audioStream)
                    .AddParameter("-vcodec libwebp", ParameterPosition.PostInput)
                    .AddParameter("-vf", ParameterPosition.PostInput)
                    .AddParameter("scale='iw*min(300/iw,300/ih)':'ih*min(300/iw,300/ih)',format=rgba,pad=300:300:'(300-iw)/2':'(300-ih)/2':'#00000000',setsar=1,fps=10", ParameterPosition.PostInput)
                    .AddParameter("-loop 0", ParameterPosition.PostInput)
                    .AddParameter("-ss 00:00:00.0", ParameterPosition.PostInput)
                    .AddParameter("-t 00:00:05.0", ParameterPosition.PostInput)
                    .AddParameter("-preset default", ParameterPosition.PostInput)
                    .AddParameter("-an", ParameterPosition.PostInput)
                    .AddParameter("-vsync 0", ParameterPosition.PostInput)
                    .SetOutput(outputFile)
                    .Start();

                Step = 7;
                // Data, mimetype and filename are set on the caller's object; filename is the
                // temporary output path, which is deleted next.
                Hasil.data = FileFolderHelpers.GetBase64FromFile(outputFile);
                Hasil.mimetype = "image/webp";
                Hasil.filename = outputFile;

                Step = 8;
                System.IO.File.Delete(inputFile);
                System.IO.File.Delete(outputFile);
            }
            catch (Exception ex)
            {
                await FrmPlugin.ErrorHandler(ex, $"formatImageToWebpSticker step {Step} : {ex.Message}");
            }
            return Hasil;
        }

        /// <summary>
        /// Dispatches on mimetype, checking image before video, and raises any other kind as
        /// invalid. The converted media is returned untouched when both metadata.name and
        /// metadata.author are null or empty. Otherwise the base64 data is decoded, loaded with
        /// ImageSharp, given a new EXIF profile and encoded again as WebP.
        /// </summary>
        public static async Task<MessageMedia> formatToWebpSticker(FrmWhatsApp frmPlugin, MessageMedia media, StickerMetadata metadata)
        {
            var Step = 0;
            MessageMedia Hasil = media;
            try
            {
                Step = 1;
                FrmPlugin = frmPlugin;

                Step = 2;
                if (media.mimetype.Contains("image"))
                    Hasil = await formatImageToWebpSticker(FrmPlugin, media);
                else if (media.mimetype.Contains("video"))
                    Hasil = await formatVideoToWebpSticker(FrmPlugin, media);
                else
                    throw new Exception("Invalid media format");

                Step = 3;
                if (!string.IsNullOrEmpty(metadata.name) || !string.IsNullOrEmpty(metadata.author))
                {
                    // Hasil.data must be bare base64 here; a data-URL prefix would make
                    // FromBase64String throw, reported as step 3.
                    byte[] imgBytes = Convert.FromBase64String(Hasil.data);
                    using (Image img = Image.Load(imgBytes))
                    {
                        string stickerPackId = generateHash(32);
                        string packname = metadata.name; // "sticker-pack-name":
                        string author = metadata.author; // "sticker-pack-publisher":
                        var categories = "";
                        if (metadata.categories != null)
                            categories = Newtonsoft.Json.JsonConvert.SerializeObject(metadata.categories); // "emojis": "
                        var json = "{ 'sticker-pack-id': '" + stickerPackId + "', 'sticker-pack-name': '" + packname + "', 'sticker-pack-publisher': '" + author + "', 'emojis': '" + categories + "' };";

                        // The pack's name, publisher, emojis and id, and the whole JSON text, go
                        // into the profile.
                        var exif = new ExifProfile();
                        exif.SetValue(ExifTag.XPTitle, packname ?? "");
                        exif.SetValue(ExifTag.XPComment, json);
                        exif.SetValue(ExifTag.XPAuthor, author ?? "");
                        exif.SetValue(ExifTag.XPKeywords, categories);
                        exif.SetValue(ExifTag.XPSubject, stickerPackId);
                        exif.SetValue(ExifTag.UserComment, new EncodedString(EncodedString.CharacterCode.Unicode, json));

                        // Assigning a new profile replaces whatever EXIF the decoded image
                        // carried.
                        img.Metadata.ExifProfile = exif;

                        // ToBase64String yields a data URL, so the prefix is removed to keep data
                        // as bare base64 like the other paths.
                        Hasil.data = img.ToBase64String(WebpFormat.Instance);
                        Hasil.data = Hasil.data.Replace("data:image/webp;base64,", "");
                    }
                }
            }
            catch (Exception ex)
            {
                await FrmPlugin.ErrorHandler(ex, $"formatToWebpSticker step {Step} : {ex.Message}");
            }
            return Hasil;
        }
    }
}

/*
 * One account's settings, stored on the CRM server as its plugin setting (key Code-Id): how media
 * is sent and whether the browser loads images.
 */
namespace Obsalin
{
    public class AppSettings
    {
        public bool IsLoadImage { get; set; } = true;
        public bool IsSendMediaAsDocument { get; set; }
        public bool IsSendImageAsSticker { get; set; }
        public bool IsSendVideoAsSticker { get; set; }
        public bool IsSendVideoAsGif { get; set; }
        public bool IsSendAudioAsVoice { get; set; }
    }
}

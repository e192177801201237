/*
 * Options of one send, passed to the page's send script as JSON; with the account's settings it
 * starts from their document, voice and GIF flags.
 */
using System.Collections.Generic;

namespace Obsalin
{
    /// <summary>
    /// Keeps each per-send flag nullable, so a flag left unset stays null and can be told apart
    /// from an explicit false. The media, attachment, buttons and list fields are dynamic, so they
    /// take whatever object the caller builds.
    /// </summary>
    public class MessageSendOptions
    {
        public bool? linkPreview { get; set; }
        public bool? sendAudioAsVoice { get; set; }
        public bool? sendVideoAsGif { get; set; }
        /// <summary>
        /// Starts as false rather than null, so even an instance built with no settings carries
        /// this flag.
        /// </summary>
        public bool? sendMediaAsSticker { get; set; } = false;
        public bool? sendMediaAsDocument { get; set; }
        public bool? parseVCards { get; set; }
        public string caption { get; set; }
        public string quotedMessageId { get; set; }
        public List<Contact> mentions { get; set; }
        public List<string> mentionedJidList { get; set; }
        public bool? sendSeen { get; set; }
        public dynamic media { get; set; }
        public dynamic attachment { get; set; }
        public string stickerName { get; set; }
        public string stickerAuthor { get; set; }
        public List<string> stickerCategories { get; set; }
        public Location location { get; set; }
        public string contactCard { get; set; }
        public dynamic buttons { get; set; }
        public dynamic list { get; set; }

        public MessageSendOptions()
        {
        }

        /// <summary>
        /// Copies only these three account flags; linkPreview, sendSeen and the other flags stay
        /// null, and sendMediaAsSticker stays false.
        /// </summary>
        public MessageSendOptions(AppSettings cfg)
        {
            sendMediaAsDocument = cfg.IsSendMediaAsDocument;
            sendAudioAsVoice = cfg.IsSendAudioAsVoice;
            sendVideoAsGif = cfg.IsSendVideoAsGif;
        }
    }
}

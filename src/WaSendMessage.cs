/*
 * Two plain data holders describe one outgoing send request each: a recipient id, the content
 * (text, or a file path with a caption) and an options object. No values are checked or
 * transformed, so whatever a caller assigns, including null, is passed on unchanged.
 */

namespace Obsalin
{
    public class WaSendMessage
    {
        public string ToId { get; set; } //A string that identifies for whom the message was intended if it contains to
        public string Message { get; set; } // A string containing the message that was sent
        public MessageSendOptions Options { get; set; } // A Object that has more options on how to process the message before sending it
        public long CampaignId { get; set; } // The campaign, its result and its sender account that sendMessage reports to, 0 when the message belongs to none
        public long CampaignResultId { get; set; }
        public long ProcessBy { get; set; }

        /// <summary>
        /// Leaves ToId, Message and Options null until they are assigned.
        /// </summary>
        public WaSendMessage()
        {
        }

        /// <summary>
        /// Parameters share the property names, so the this prefix is required; without it each
        /// parameter would be assigned to itself.
        /// </summary>
        public WaSendMessage(string ToId, string Message, MessageSendOptions Options)
        {
            this.ToId = ToId;
            this.Message = Message;
            this.Options = Options;
        }
    }

    public class WaSendMedia
    {
        public string ToId { get; set; } //A string that identifies for whom the message was intended if it contains to
        public string Filename { get; set; } // A string containing the path to the media that was sent
        public string Caption { get; set; } // A string containing the caption, the term caption is used in WhatsApp, but it could be just 'Text' in other platforms
        public MessageSendOptions Options { get; set; } // A Object that has more options on how to process the media before sending it
        public long CampaignId { get; set; } // As for WaSendMessage
        public long CampaignResultId { get; set; }
        public long ProcessBy { get; set; }

        public WaSendMedia()
        {
        }

        /// <summary>
        /// Values are stored as given with no checks, so a null or empty Filename or Options stays
        /// as passed.
        /// </summary>
        public WaSendMedia(string ToId, string Filename, string Caption, MessageSendOptions Options)
        {
            this.ToId = ToId;
            this.Filename = Filename;
            this.Caption = Caption;
            this.Options = Options;
        }
    } 
}

/*
 * Sends one chat message through the embedded browser. The content argument is sorted by its
 * runtime type into either a standard or a shared options object, and a media attachment may first
 * be turned into a sticker. The chosen options go with the chat id to the JsSendMessage script,
 * which Driver runs. A non-null script result counts as sent, and a null result or a script
 * exception counts as failed; for live campaign sends, either outcome is reported to the server
 * through Api. Any other exception is logged with the last Step reached and queued through
 * RabbitAccountFailed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using RabbitMQ.Client; 
using Sunny.UI;
using Mapster;
using File = System.IO.File;
using static Obsalin.Program;
using System.Media;
using System.Security.Policy;
using System.IO;
using SixLabors.ImageSharp.PixelFormats;
using Xabe.FFmpeg;

namespace Obsalin
{
    public partial class FrmWhatsApp : FrmWithCallBack
    {

        /// <summary>
        /// Send a message to a specific chat. Every failure is handled inside: reported to the
        /// server, logged, or queued; callers get the sent Message, or null when it did not go out.
        /// </summary>
        /// <param name="chatId">The chat id you are sending the message to</param>
        /// <param name="content">Message content</param>
        /// <param name="options">Options used when sending the message</param>
        /// <returns>Message that was just sent</returns>
        /// <remarks>https://docs.wwebjs.dev/Client.html#sendmessage</remarks>
        public async Task<Message> sendMessage(string chatId, dynamic content, MessageSendOptions options = null, long CampaigId = 0, long CampaignResultId = 0, long SenderAccountId = 0)
        {
            Message Hasil = null;
            // Step marks the last stage reached so error messages can name it. The numbers are
            // labels, not execution order: 14 is set before 6 or 10.
            int Step = 0;
            try
            {
                Step = 1;
                // With no options passed, defaults are built from this.Cfg.
                if (options == null) options = new MessageSendOptions(this.Cfg);

                if (IsDebug)
                    AddLog($"{BaseConfig<CT>.Current.SendMsgTo} {chatId.Split('@')[0]} - {Convert.ToString(content)}", "Debug");

                Step = 2;
                // Copies the options field by field, turning empty caption and quoted id into
                // null. mentionedJidList is null when mentions is null, an empty list when
                // mentions is empty, and otherwise one serialized id per mention; two mentions
                // give two strings.
                var opt = new MessageSendOptions
                {
                    linkPreview = options.linkPreview,
                    sendAudioAsVoice = options.sendAudioAsVoice,
                    sendVideoAsGif = options.sendVideoAsGif,
                    sendMediaAsSticker = options.sendMediaAsSticker,
                    sendMediaAsDocument = options.sendMediaAsDocument,
                    parseVCards = options.parseVCards,
                    caption = String.IsNullOrEmpty(options.caption) ? null : options.caption,
                    quotedMessageId = String.IsNullOrEmpty(options.quotedMessageId) ? null : options.quotedMessageId,
                    mentions = options.mentions,
                    sendSeen = options.sendSeen,
                    stickerName = options.stickerName,
                    stickerAuthor = options.stickerAuthor,
                    stickerCategories = options.stickerCategories,
                    mentionedJidList = options.mentions == null ? null : options.mentions.Count > 0 ? options.mentions.Select(x => x.id._serialized).ToList() : new List<string>()
                };
                // Carries the same values as opt, but is only sent when one of its payload fields
                // is set further down.
                var optShared = new MessageSendOptionsShared
                {
                    linkPreview = options.linkPreview,
                    sendAudioAsVoice = options.sendAudioAsVoice,
                    sendVideoAsGif = options.sendVideoAsGif,
                    sendMediaAsSticker = options.sendMediaAsSticker,
                    sendMediaAsDocument = options.sendMediaAsDocument,
                    parseVCards = options.parseVCards,
                    caption = String.IsNullOrEmpty(options.caption) ? null : options.caption,
                    quotedMessageId = String.IsNullOrEmpty(options.quotedMessageId) ? null : options.quotedMessageId,
                    mentions = options.mentions,
                    sendSeen = options.sendSeen,
                    stickerName = options.stickerName,
                    stickerAuthor = options.stickerAuthor,
                    stickerCategories = options.stickerCategories,
                    mentionedJidList = options.mentions == null ? null : options.mentions.Count > 0 ? options.mentions.Select(x => x.id._serialized).ToList() : new List<string>()
                };

                Step = 3;
                // A missing sendSeen is treated as true.
                var sendSeen = (options.sendSeen == null) ? true : options.sendSeen;

                Step = 4;
                // Kept for the array-of-contacts check below.
                Type typeContent = content.GetType();
                // Branches are tested in order and the first match wins. Each one moves the
                // payload into an options object and clears content, so the script gets no text
                // body. For example, plain text "Hi" with options.media set goes out as the media
                // with caption "Hi".
                if (content is MessageMedia)
                {
                    opt.attachment = content;
                    content = "";
                }
                else if (content is MessageMediaShared)
                {
                    optShared.attachment = content;
                    content = "";
                }
                else if (options.media != null)
                {
                    opt.attachment = options.media;
                    opt.caption = content;
                    content = "";
                }
                else if (content is Location)
                {
                    opt.location = content;
                    content = "";
                }
                else if (content is Contact)
                {
                    opt.contactCard = content.id._serialized;
                    content = "";
                }
                else if (typeContent.IsArray && content.length > 0 && content[0] is Contact)
                {
                    // For an array of contacts, content is cleared but no field is set on opt.
                    content = "";
                }
                else if (content is Buttons)
                {
                    // Buttons whose type is not "chat" also carry their body as the attachment.
                    if (((string)content.type) != "chat")
                    {
                        opt.attachment = content.body;
                    }

                    opt.buttons = content;
                    content = "";
                }
                else if (content is ListWa)
                {
                    opt.list = content;
                    content = "";
                }
                else
                if (content is ListWaShared)
                {
                    optShared.list = content;
                    content = "";
                }

                Step = 5;
                // Sticker conversion runs only on opt, and only when there is an attachment to
                // convert.
                if (opt.sendMediaAsSticker.Value && opt.attachment != null)
                {
                    var metadata = new StickerMetadata
                    {
                        name = opt.stickerName,
                        author = opt.stickerAuthor,
                        categories = opt.stickerCategories
                    };

                    // Converts the attachment to a WebP sticker that carries the name, author and
                    // categories; the result replaces the attachment on opt.
                    opt.attachment = await Util.formatToWebpSticker(this, opt.attachment, metadata);
                }

                Step = 14;
                // The shared options are sent when any of their payload fields is non-null;
                // otherwise opt is used.
                if (optShared.attachment != null || optShared.media != null || optShared.buttons != null || optShared.list != null)
                {
                    try
                    {
                        Step = 6;
                        // Runs the send script in the page with chat id, content, options and the
                        // resolved sendSeen; a non-null return is taken as a successful send.
                        var result = await Driver.EvaluateFunctionAsync<object>(JsSendMessage, chatId, content, optShared, sendSeen);

                        if (result != null)
                        {
                            Step = 7;
                            Hasil = new Message(this, result);
                            dynamic jsonResult = JsonConvert.SerializeObject(result);

                            if (IsDebug) AddLog($"sendMessage '{chatId}' step {Step} : {jsonResult}", "Debug");

                            Step = 8;
                            // Reports only for real campaign sends: CampaigId must be non-zero,
                            // the source must not be a campaign test, and it must not be one of
                            // the three CRM outbox sources.
                            if (CampaigId != 0 && sourceTes != "CampaignTest" && sourceCRM != "OutboxCRMMedia" && sourceCRM != "OutboxCRM" && sourceCRM != "OutboxCRMGrup")
                            {
                                await new Api().ReportBroadcastCampaign(this, CampaigId, CampaignResultId, SenderAccountId, "Sent", "");
                            }
                        }
                        else
                        {
                            Step = 9;
                            if (CampaigId != 0 && sourceTes != "CampaignTest" && sourceCRM != "OutboxCRMMedia" && sourceCRM != "OutboxCRM" && sourceCRM != "OutboxCRMGrup")
                            {
                                await new Api().ReportBroadcastCampaign(this, CampaigId, CampaignResultId, SenderAccountId, "Failed", "Sending message is failed");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A script exception is reported as failed, just like a null result, and
                        // is not rethrown. An exception thrown by the report call itself still
                        // reaches the outer handler.
                        Step = 9;
                        if (CampaigId != 0 && sourceTes != "CampaignTest" && sourceCRM != "OutboxCRMMedia" && sourceCRM != "OutboxCRM" && sourceCRM != "OutboxCRMGrup")
                        {
                            await new Api().ReportBroadcastCampaign(this, CampaigId, CampaignResultId, SenderAccountId, "Failed", "Sending message is failed");
                        }
                    }
                }
                else
                {
                    try
                    {
                        Step = 10;
                        // Same send-and-report sequence as the shared path, using the standard
                        // options instead.
                        var result = await Driver.EvaluateFunctionAsync<object>(JsSendMessage, chatId, content, opt, sendSeen);

                        if (result != null)
                        {
                            Step = 11;
                            Hasil = new Message(this, result);
                            dynamic jsonResult = JsonConvert.SerializeObject(result);

                            if (IsDebug) AddLog($"sendMessage '{chatId}' step {Step} : {jsonResult}", "Debug");

                            Step = 12;
                            if (CampaigId != 0 && sourceTes != "CampaignTest" && sourceCRM != "OutboxCRMMedia" && sourceCRM != "OutboxCRM" && sourceCRM != "OutboxCRMGrup")
                            {
                                await new Api().ReportBroadcastCampaign(this, CampaigId, CampaignResultId, SenderAccountId, "Sent", "");
                            }
                        }
                        else
                        {
                            Step = 13;
                            if (CampaigId != 0 && sourceTes != "CampaignTest" && sourceCRM != "OutboxCRMMedia" && sourceCRM != "OutboxCRM" && sourceCRM != "OutboxCRMGrup")
                            {
                                await new Api().ReportBroadcastCampaign(this, CampaigId, CampaignResultId, SenderAccountId, "Failed", "Sending message is failed");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Mirrors the shared path: the failure is reported when the campaign
                        // conditions hold, and execution continues normally.
                        Step = 13;
                        if (CampaigId != 0 && sourceTes != "CampaignTest" && sourceCRM != "OutboxCRMMedia" && sourceCRM != "OutboxCRM" && sourceCRM != "OutboxCRMGrup")
                        {
                            await new Api().ReportBroadcastCampaign(this, CampaigId, CampaignResultId, SenderAccountId, "Failed", "Sending message is failed");
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Covers failures in the preparation stages, in sticker conversion and in the
                // report calls. The Step in the message shows which stage was reached.
                await ErrorHandler(ex, $"sendMessage '{chatId}' step {Step} : {ex.Message}");
                // Queues the failed send with content as it stands at that moment, which after
                // step 4 may already have been cleared.
                await this.RabbitAccountFailed(chatId, content, this.Account, CampaigId, $"sendMessage '{chatId}' step {Step} : {ex.Message}");
            }
            return Hasil;
        }

       
    }


}

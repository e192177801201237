/*
 * Runs the sending side of the WhatsApp form. A timer handler takes the campaign and CRM messages
 * for this channel and account out of the shared App.MsgQueues. It turns each one into WhatsApp
 * ids, text and media, records it in ListPsnRbt, and then either queues it in Outbox or sends it
 * at once through sendMessage. A second timer takes one item from LstSendMessage per tick. Both
 * handlers stop their timer on entry and restart it only while IsStopped is false, so ticks never
 * overlap. InitWhatsApp and ReloadPage load the page, handle QR login and call InitScript once a
 * ready marker appears, while the dialog methods edit chats, contacts and the settings shared with
 * Outbox and Inbox.
 */
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmWhatsApp : FrmWithCallBack
    {
        /// <summary>
        /// Handles every queued message that belongs to this form in one tick. Step records the
        /// last stage reached, so the logged error shows where an exception happened. Any exception
        /// ends the whole batch.
        /// </summary>
        public async Task OnTimerAntrian(Object source, EventArgs e)
        {
            int Step = 0;
            try
            {
                Step = 1;
                // Stopping first keeps the next tick from entering while this batch is still
                // awaiting sends.
                TimerAntrian.Stop();
                Step = 2;

                // Returning here, or inside the loop, skips the restart at the end, so the timer
                // stays stopped.
                if (IsStopped) return;

                // Takes only messages whose campaign channel equals ToolId and whose ProcessBy
                // equals the numeric account id. ToList makes a snapshot, so entries can be
                // removed from App.MsgQueues inside the loop. If Account.Id is not numeric,
                // long.Parse throws and the error is logged with Step 2.
                List<RabbitMsg> Msgs = App.MsgQueues.Where(x => x != null).Where(x => x.Data.ChannelId == this.ToolId && x.Detail.ProcessBy == long.Parse(this.Account.Id)).ToList();

                foreach (RabbitMsg msg in Msgs)
                {
                    // Each message leaves the shared queue before it is handled, so a message that
                    // later throws is not picked up again on the next tick.
                    App.MsgQueues.Remove(msg);
                    Step = 3;
                    
                    if (IsStopped) return;
                    Campaign campaign = msg.Data;
                    CampaignResult campaignResult = msg.Detail;
                    CampaignContact contact = msg.Contact;

                    // ListMsg is form-level state. It is replaced for interactive messages and
                    // left as it was for every other body type.
                    if (msg.Detail.BodyType == (int)TipeBody.INTERACTIVE || msg.Data.BodyType == (int)TipeBody.INTERACTIVE)
                    {
                        this.ListMsg = JsonConvert.DeserializeObject<List<ListMsg>>(msg.Data.InteractiveMsg);
                    }
                    Step = 11;

                    // sourceTes and sourceCRM are set again for every message, so they only ever
                    // reflect the message being handled now.
                    if(msg.Source == "CampaignTest")
                    {
                        this.sourceTes = msg.Source;
                    }
                    else
                    {
                        this.sourceTes = "";
                    }
                    Step = 12;

                    if (msg.Source == "OutboxCRMMedia")
                    {
                        this.sourceCRM = msg.Source;
                    }
                    else
                    {
                        this.sourceCRM = "";
                    }

                    // On the smba platform, a Catalog message runs Test on the UI thread and then
                    // leaves the loop. The messages after it in the snapshot were never removed,
                    // so they wait in App.MsgQueues for a later tick. On other platforms a Catalog
                    // message follows the normal path.
                    if (msg.Source == "Catalog") {                        
                        if (this.Info.platform == "smba") {
                            Invoke (new Action (async () => this.Test ("Catalog")));
                            break;
                        }
                    }

                    Step = 5;
                    List<string> Messages = new List<string> { campaignResult.Body};
                    List<IdNama> Kontak = new List<IdNama> { new IdNama(msg.Source == "CampaignGrup" ? msg.ToId.Replace("+", "") + "@g.us" : msg.ToId.Replace("+", "") + "@c.us", msg.ToName) };
                    List<ObsalinFile> LstFiles = new List<ObsalinFile>();
                    Step = 6;

                    string captionLama = "";
                    List<string> oriName = new List<string>();

                    if (!string.IsNullOrEmpty(campaign.Attachment))
                    {
                        Step = 7;
                        // Attachment holds a JSON array of uploads. One ObsalinFile and one
                        // original name are built per entry, so LstFiles and oriName stay the same
                        // length.
                        UploadFile[] LstUpload = JsonConvert.DeserializeObject<UploadFile[]>(campaign.Attachment);
                        foreach (UploadFile upload in LstUpload)
                        {
                            {
                                // Each file is addressed as BaseUrl followed by "file/" and its
                                // name. The body becomes the caption only when exactly one file is
                                // attached, so with two files both captions are empty.
                                LstFiles.Add(new ObsalinFile { Filename = App.Cfg.BaseUrl + "file/" + upload.Filename, Caption = LstUpload.Length == 1 ? campaignResult.Body : "" });
                                // Uses OriginalName when it is present. Otherwise it stores null
                                // for OutboxCRM and OutboxCRMGrup, and an empty string for every
                                // other source.
                                oriName.Add(!upload.OriginalName.IsNullOrEmpty() ? upload.OriginalName : (msg.Source == "OutboxCRM" || msg.Source == "OutboxCRMGrup") ? null : "");
                            }                            
                        }

                        // With a single attachment, the body moves into that file's caption.
                        // captionLama keeps it for the record below (null when it was empty), Body
                        // is cleared so no separate text goes out, and for campaigns the text list
                        // becomes one empty string.
                        if (LstUpload.Length == 1)
                        {
                            captionLama = campaignResult.Body;
                            if (captionLama == "")
                            {
                                captionLama = null;
                            };
                            campaignResult.Body = "";
                            if (msg.Source == "Campaign" || msg.Source == "CampaignGrup") Messages = new List<string> { "" };
                        }
                    }
                    Step = 8;

                    // Campaign messages are not sent here. Outbox.AddMessage queues them with the
                    // campaign id, result id and ProcessBy, and this branch only builds the
                    // ListPsnRbt records.
                    if (msg.Source == "Campaign" || msg.Source == "CampaignGrup")
                    {
                        this.Outbox.AddMessage(Kontak, Messages, LstFiles, false, true, campaign.Id, campaignResult.Id, campaignResult.ProcessBy);

                        // The main record carries the body text, which is empty when it became a
                        // caption. Note serves as the agent id, or "0" when it is null. dariCRM is
                        // always false here, because the source is Campaign or CampaignGrup.
                        this.ListPsnRbt.Add(new ListRabbit
                        {
                            IdTo = msg.Source == "CampaignGrup" ? msg.ToId + "@g.us" : msg.ToId + "@c.us",
                            IdFrom = msg.Detail.ProcessBy.ToString(),
                            IdAgent = msg.Detail.Note == null ? "0" : msg.Detail.Note,
                            IdPesan = campaign.Id,
                            Pesan = campaignResult.Body,
                            dariCRM = (msg.Source == "OutboxCRM" || msg.Source == "OutboxCRMGrup"),
                        }); 

                        // Adds one extra record per attached file, with that file's original name
                        // as its text.
                        if (oriName.Count() > 0)
                        {
                            foreach (string file in oriName)
                            {
                                this.ListPsnRbt.Add(new ListRabbit
                                {
                                    IdTo = msg.Source == "CampaignGrup" ? msg.ToId + "@g.us" : msg.ToId + "@c.us",
                                    IdFrom = msg.Detail.ProcessBy.ToString(),
                                    IdAgent = msg.Detail.Note == null ? "0" : msg.Detail.Note,
                                    IdPesan = campaign.Id,
                                    Pesan = file,
                                    dariCRM = (msg.Source == "OutboxCRM" || msg.Source == "OutboxCRMGrup"),
                                });
                            }
                        }                       
                    }
                    else
                    {
                        // For other sources, one record is written and its text is chosen in this
                        // order. For the TEXT body type, it is the first original name when
                        // BodyText is empty, otherwise BodyText. For other body types, it is the
                        // saved caption when there is exactly one file, else the first original
                        // name when the body is empty, else the body. Example: a non-text message
                        // with one file and caption "Hi" records "Hi".
                        this.ListPsnRbt.Add(new ListRabbit
                        {
                            IdTo = msg.Source == "OutboxCRMGrup" ? msg.ToId + "@g.us" : msg.ToId + "@c.us",
                            IdFrom = msg.Detail.ProcessBy.ToString(),
                            IdAgent = msg.Detail.Note == null ? "0" : msg.Detail.Note,
                            IdPesan = campaign.Id,
                            Pesan = msg.Detail.BodyType == (int)TipeBody.TEXT && msg.Data.BodyText == "" ? oriName.FirstOrDefault() : msg.Detail.BodyType == (int)TipeBody.TEXT && msg.Data.BodyText != "" ? msg.Data.BodyText : LstFiles.Count == 1 ? captionLama : campaignResult.Body == "" ? oriName.FirstOrDefault() : campaignResult.Body,
                            dariCRM = (msg.Source == "OutboxCRM" || msg.Source == "OutboxCRMGrup"),
                        });

                        // The suffix is added only when ToId does not contain @ yet. An id that
                        // already has one is used as it is.
                        if (!msg.ToId.Contains("@"))
                        {
                            msg.ToId = msg.Source == "OutboxCRMGrup" ? msg.ToId + "@g.us" : msg.ToId + "@c.us";
                        }
                        // Any body that is left is sent as its own text message first and then
                        // cleared. The media loop below needs an empty body, so this clearing is
                        // what lets the files go out after the text.
                        if (campaignResult.Body != "")
                        {
                            await this.sendMessage(msg.ToId, campaignResult.Body, null, campaign.Id, 0, campaignResult.ProcessBy);
                            campaignResult.Body = "";
                        }                        

                        MessageSendOptions options = new MessageSendOptions();
                        // Each file is sent in order, with its own caption set on the options.
                        // Only a lone file therefore carries the original body text.
                        if (LstFiles.Count() > 0 && campaignResult.Body == "")
                        {
                            Step = 13;
                            foreach (ObsalinFile file in LstFiles)
                            {
                                Step = 14;
                                MessageMedia media = new MessageMedia();
                                
                                // A name starting with http is downloaded with fromUrl, using the
                                // first original name left as the file name; any other name is read
                                // from disk. Every attachment was given the BaseUrl prefix above,
                                // so BaseUrl decides which path is taken.
                                if (StringHelper.Left(file.Filename.ToLower(), 4) == "http")
                                    media = await new MessageMedia().fromUrl(file.Filename, null, oriName.Count() > 0 ? oriName.FirstOrDefault() : "");
                                else
                                    media = await new MessageMedia().fromFilePath(file.Filename);
                                // Each file takes its own original name: the one used is removed
                                // so the next file gets the next.
                                if (oriName.Count() > 0)
                                {
                                    oriName.Remove(oriName.FirstOrDefault());
                                }
                                Step = 15;
                                // The part of the MIME type before the slash picks the options. A
                                // type not listed in the switch keeps whatever options object was
                                // already there: the default for the first file, or the previous
                                // file's options for later ones.
                                string jenis = media.mimetype.Split("/")[0];
                                switch (jenis)
                                {
                                    case "image":
                                        options = new MessageSendOptions { sendMediaAsDocument = this.Cfg.IsSendMediaAsDocument };

                                        // For images, sending as a sticker takes priority over
                                        // sending as a document.
                                        if (this.Cfg.IsSendImageAsSticker)
                                        {
                                            options.sendMediaAsSticker = true;
                                            options.sendMediaAsDocument = false;
                                        }
                                        break;
                                    case "application":
                                        options = new MessageSendOptions { sendMediaAsDocument = this.Cfg.IsSendMediaAsDocument };
                                        break;
                                    case "text":
                                        options = new MessageSendOptions { sendMediaAsDocument = this.Cfg.IsSendMediaAsDocument };
                                        break;
                                    case "audio":
                                        options = new MessageSendOptions { sendMediaAsDocument = this.Cfg.IsSendMediaAsDocument };

                                        // Sending as voice turns off document mode, whatever
                                        // IsSendMediaAsDocument says.
                                        if (this.Cfg.IsSendAudioAsVoice)
                                        {
                                            options.sendAudioAsVoice = true;
                                            options.sendMediaAsDocument = false;
                                        }

                                        break;
                                    case "video":
                                        options = new MessageSendOptions { sendMediaAsDocument = this.Cfg.IsSendMediaAsDocument };
                                        if (this.Cfg.IsSendVideoAsSticker)
                                        {
                                            options.sendMediaAsSticker = true;
                                            options.sendMediaAsDocument = false;
                                        }

                                        // The GIF setting is applied after the sticker setting.
                                        // When both video flags are set, the GIF setting wins and
                                        // the video is sent as a GIF.
                                        if (this.Cfg.IsSendVideoAsGif)
                                        {
                                            options.sendVideoAsGif = true;
                                            options.sendMediaAsSticker = false;
                                            options.sendMediaAsDocument = false;
                                        }
                                        break;
                                    default:
                                        break;
                                }
                                options.caption = file.Caption;
                                Step = 16;
                                await this.sendMessage(msg.ToId, media, options, 0, 0, campaignResult.ProcessBy);
                            }
                        }                        

                    }


                }
            }
            catch (Exception ex)
            {
                // Messages in the snapshot that were not reached yet were never removed, so the
                // next tick handles them.
                App.Debug(string.Format("OnTimerAntrian step {0} : {1}", Step, ex.Message), "Error");
            }
            // Runs after both success and failure, but not after the early returns above.
            if (!this.IsStopped) this.TimerAntrian.Start();
        }

        /// <summary>
        /// Sends at most one item from LstSendMessage per tick, so the timer interval sets the
        /// sending rate. Media items get options by MIME type with the same rules as the campaign
        /// path. Every other item is treated as WaSendMessage. The item's campaign ids go with it to
        /// sendMessage, which reports the campaign. Exceptions are logged, and
        /// finally restarts the timer unless the form is stopped.
        /// </summary>
        public async void OnTimerSendMessage(object sender, EventArgs e)
        {
            try
            {
                TimerSendMessage.Stop();
                if (IsStopped) return;

                if (LstSendMessage.Count() > 0)
                {
                    // The item is dequeued before sending, so an item whose send throws is
                    // dropped, not retried.
                    object msg = LstSendMessage.Dequeue();
                    // The type is compared exactly. Any other type goes to the else branch, where
                    // the cast throws, the exception is logged, and that item is lost.
                    if (msg.GetType() == typeof(WaSendMedia))
                    {
                        WaSendMedia sm = (WaSendMedia)msg;
                        MessageMedia media = new MessageMedia();

                        // Downloaded media gets an empty file name here, unlike the campaign path,
                        // which passes the original name.
                        if (StringHelper.Left(sm.Filename.ToLower(), 4) == "http")
                            media = await new MessageMedia().fromUrl(sm.Filename, null, "");
                        else
                            media = await new MessageMedia().fromFilePath(sm.Filename);
                        MessageSendOptions options = new MessageSendOptions();
                        string jenis = media.mimetype.Split("/")[0];
                        switch (jenis)
                        {
                            case "image":
                                options = new MessageSendOptions { sendMediaAsDocument = this.Cfg.IsSendMediaAsDocument };

                                if (this.Cfg.IsSendImageAsSticker)
                                {
                                    options.sendMediaAsSticker = true;
                                    options.sendMediaAsDocument = false;
                                }
                                break;
                            case "application":
                                options = new MessageSendOptions { sendMediaAsDocument = this.Cfg.IsSendMediaAsDocument };
                                break;
                            case "text":
                                options = new MessageSendOptions { sendMediaAsDocument = this.Cfg.IsSendMediaAsDocument };
                                break;
                            case "audio":
                                options = new MessageSendOptions { sendMediaAsDocument = this.Cfg.IsSendMediaAsDocument };

                                if (this.Cfg.IsSendAudioAsVoice)
                                {
                                    options.sendAudioAsVoice = true;
                                    options.sendMediaAsDocument = false;
                                }

                                break;
                            case "video":
                                options = new MessageSendOptions { sendMediaAsDocument = this.Cfg.IsSendMediaAsDocument };
                                if (this.Cfg.IsSendVideoAsSticker)
                                {
                                    options.sendMediaAsSticker = true;
                                    options.sendMediaAsDocument = false;
                                }

                                if (this.Cfg.IsSendVideoAsGif)
                                {
                                    options.sendVideoAsGif = true;
                                    options.sendMediaAsSticker = false;
                                    options.sendMediaAsDocument = false;
                                }
                                break;
                            default:
                                break;
                        }
                        options.caption = sm.Caption;
                        await this.sendMessage(sm.ToId, media, options, sm.CampaignId, sm.CampaignResultId, sm.ProcessBy);
                    }
                    else
                    {
                        WaSendMessage sm = (WaSendMessage)msg;
                        // A text item is sent with its own Options unchanged; the configuration
                        // flags apply only to media.
                        await this.sendMessage(sm.ToId, sm.Message, sm.Options, sm.CampaignId, sm.CampaignResultId, sm.ProcessBy);
                    }
                }
            }
            catch (Exception ex)
            {
                AddLog($"OnTimerSendMessage : {ex.Message}", "Error", true);
            }
            finally
            {
                if (!IsStopped) this.TimerSendMessage.Start();
            }
        }

        /// <summary>
        /// Shows the split container's height and splitter distance as "height / distance" when the
        /// progress label is clicked.
        /// </summary>
        private void LblProgres_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this.uiSplitContainer2.Height.ToString() + " / " + this.uiSplitContainer2.SplitterDistance.ToString());
        }

        public void OpenFormChat()
        {
            // Clearing SelectedIds first means the modal chat dialog starts with no selection.
            this.SelectedIds.Clear();
            FrmWaChat frm = new FrmWaChat(this);
            frm.ShowDialog();
        }

        public void OpenFormContact()
        {
            // Same as the chat dialog: the selection is reset, and the form is passed in before
            // the modal opens.
            this.SelectedIds.Clear();
            FrmWaContact frm = new FrmWaContact(this);
            frm.ShowDialog();
        }

        /// <summary>
        /// Edits Cfg in a modal dialog. On OK, the form's Cfg is handed to Outbox and Inbox, saved
        /// to the server as indented JSON, and App.Pluginsettings is reloaded, but only when that
        /// reload reports no error. Failures are logged with the step reached.
        /// </summary>
        public async void OpenSetting()
        {
            int Step = 0;
            try
            {
                Step = 1;
                FrmWaSetting frm = new FrmWaSetting(this.Cfg, this);
                frm.Render();
                frm.ShowDialog();
                if (frm.IsOK)
                {
                    Step = 2;
                    this.Outbox.Cfg = this.Cfg;
                    this.Inbox.Cfg = this.Cfg;

                    Step = 3;
                    // The setting key joins code and id with a hyphen. For example, Code "WA" with
                    // Id "7" gives "WA-7".
                    string Kode = this.Account.Code + "-" + this.Account.Id;
                    string isi = JsonConvert.SerializeObject(this.Cfg, Formatting.Indented);
                    Pluginsetting data = new Pluginsetting(Kode, this.Account.Code, isi);
                    Step = 4;
                    RsApi<Pluginsetting> rs = await new Api().SavePluginSetting(data);
                    Step = 5;
                    RsApi<List<Pluginsetting>> rs2 = await new Api().GetPluginSetting("", 0, 1000, true);
                    if (!rs2.IsError) App.Pluginsettings = rs2.Data;
                }
                frm.Dispose();
            }
            catch (Exception ex)
            {
                AddLog(string.Format("OpenSetting step {0} : {1}", Step, ex.Message), "Error");
            }
        }

        /// <summary>
        /// Clears the last and revoked message and the selection, then stops the outbox worker and
        /// any page load in progress. It navigates to UrlUtama with an rnd query from
        /// RandomNumber(10012, 1237812), so each reload asks for a different URL. After a 30-second
        /// navigation wait and one more second, it waits up to 30 seconds for the heading and calls
        /// InitScript only if the heading appears.
        /// </summary>
        public async Task ReloadPage()
        {
            this.LastMessage = null;
            this.RevokedMessage = null;
            this.SelectedIds = new List<IdNama>();
            this.AddLog (BaseConfig<CT>.Current.ReloadWait, "Info");
            this.Outbox.StopWorker();
            Browser.WebView.Stop();
            string UrlBaru = this.UrlUtama + "?rnd=" + new RandomGenerator().RandomNumber(10012, 1237812);

            await Browser.NavigateAndWaitAsync(UrlBaru, 30000);
            
            await Task.Delay(1000);

            var halChat = await WebView2Helper.WaitElementSafe(Driver,
                "//h1[text()='WhatsApp Web']",
                true, 30000);

            if (halChat != null)
            {
                InitScript();
            }
        }

        /// <summary>
        /// Loads the page and reads the login state from DOM markers: the intro logo means already
        /// linked, a QR canvas means a scan is needed, and either of two ready markers means the
        /// chat list is shown. Events report authentication and QR codes, and InitScript runs once
        /// a ready marker is found. Exceptions are logged with the step reached.
        /// </summary>
        public async void InitWhatsApp()
        {
            int Step = 0;
            try
            {
                Step = 1;
                AddLog (BaseConfig<CT>.Current.LoadWeb + " " + this.ToolCode + "...", "Info");
                await Browser.NavigateAndWaitAsync(UrlUtama, 30000);
                
                // The first and third selectors are CSS and the others are XPath. The boolean
                // passed to the helper calls with them differs to match each kind.
                string INTRO_IMG_SELECTOR = "[data-testid='intro-md-beta-logo-dark'], [data-testid='intro-md-beta-logo-light'], [data-asset-intro-image-light='true'], [data-asset-intro-image-dark='true']";
                string INTRO_QRCODE_SELECTOR = "//canvas[@aria-label='Scan me!']";
                string QR_RETRY_SELECTOR = "div[data-ref] > span > div";
                string WA_READY = "//h1[text()='WhatsApp Web']";
                string WA_READY2 = "//div[contains(text(),'Cari atau mulai chat baru')]";
                bool isReady = false;

                Step = 3;
                AddLog (BaseConfig<CT>.Current.WaitReady.Replace("{ToolCode}", this.ToolCode) + "...", "Info");
                // Finding the intro logo means the session is already linked, so AUTHENTICATED is
                // emitted and the QR handling is skipped.
                var introImg = await WebView2Helper.FindElementSafe(Driver, INTRO_IMG_SELECTOR, false);
                if (introImg != null) {
                    Emit (Obsalin.Events.AUTHENTICATED);
                } else {
                    Step = 3;
                    // When the retry element is present, it is clicked before checking, so a fresh
                    // QR code can be shown.
                    var qrRetry = await WebView2Helper.FindElementSafe(Driver, QR_RETRY_SELECTOR, false);
                    if (qrRetry != null) await qrRetry.ClickAsync();
                    
                    Step = 4;
                    AddLog (BaseConfig<CT>.Current.CheckQr + "...", "Info");
                    bool isChecking = true;
                    // Each pass waits up to 15 seconds for the second ready marker, then up to 15
                    // seconds for the heading, then checks once for the QR canvas. The loop
                    // repeats until one of them is found, with no overall limit.
                    while(isChecking)
                    {
                        var halChat2 = await WebView2Helper.WaitElementSafe(Driver,
                                WA_READY2, true, 15000);
                        if (halChat2 != null)
                        {
                            // Reaching the second marker leaves isReady false, so InitScript is
                            // started through the second-marker check below.
                            isChecking = false;
                            break;
                        }

                        var halChat1 = await WebView2Helper.WaitElementSafe(Driver,
                                WA_READY, true, 15000);
                        if (halChat1 != null)
                        {
                            isChecking = false;
                            isReady = true;
                            break;
                        }

                        var qrCanvas = await WebView2Helper.FindElementSafe(Driver,
                                INTRO_QRCODE_SELECTOR, true);
                        // The QR image is read with JsQrCode, posted to GetQrCode for this
                        // account, and emitted as QR_RECEIVED. After one check for the intro logo
                        // the loop ends, whether or not login succeeded.
                        if (qrCanvas != null)
                        {
                            isChecking = false;
                            string base64Qr = await this.Driver.EvaluateFunctionAsync<string>(
                                this.JsQrCode);

                            RsApi<object> rsGetQrCode = await new ApiHelper().GetQrCodeAsync<object>(
                                "Services/Obsalin/Account/GetQrCode", long.Parse(this.Account.Id),
                                base64Qr, true);

                            this.Emit (Obsalin.Events.QR_RECEIVED, base64Qr);

                            Step = 5;
                            AddLog (BaseConfig<CT>.Current.WaitReady.Replace("{ToolCode}", this.ToolCode) + "...", "Info");
                            var introImgAfterQr = await WebView2Helper.FindElementSafe(Driver,
                                    INTRO_IMG_SELECTOR, false);
                            // Without the logo, AUTHENTICATION_FAILURE is emitted and
                            // initialisation stops; no ready marker is checked afterwards.
                            if (introImgAfterQr == null)
                            {
                                this.Emit (Obsalin.Events.AUTHENTICATION_FAILURE);
                                return;
                            }

                            this.Emit (Obsalin.Events.AUTHENTICATED);
                        }
                    }
                }

                // isReady is true only after the heading was seen. Otherwise the second marker is
                // looked up again here, and finding it starts InitScript.
                if (!isReady)
                {
                    Step = 6;
                    var halChat = await WebView2Helper.FindElementSafe(Driver,
                                        WA_READY2, true);
                    if (halChat != null)
                    {
                        Step = 7;
                        InitScript();
                        return;
                    }
                }

                // Checks for the heading whatever path came before, including after a QR login
                // that was authenticated, unless the second marker already started InitScript.
                Step = 6;
                var halChat3 = await WebView2Helper.FindElementSafe(Driver,
                                    WA_READY, true);
                if (halChat3 != null)
                {
                    Step = 7;
                    InitScript();
                }
            }
            catch (Exception ex)
            {
                AddLog(string.Format("InitWhatsApp step {0} : {1}", Step, ex.Message), "Error");
            }
        }
    }
}

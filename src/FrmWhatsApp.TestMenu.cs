/*
 * Runs one named test command against the chat whose id comes from App.IdExtWhatsApp, sending
 * sample content or querying account details through the form's messaging methods. Test picks a
 * case by the exact Cmd string. Each case logs a separator line, builds a MessageMedia, Location,
 * Contact, Buttons, ListWa or Order, derives MessageSendOptions from Cfg flags and awaits
 * sendMessage. A step counter, updated as the routine moves forward, is the only state shared
 * across cases and tags any caught exception in the error log. Nothing is sent when no chat id is
 * configured.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using Newtonsoft.Json;
using Sunny.UI;
using File = System.IO.File;

namespace Obsalin
{
    public partial class FrmWhatsApp : FrmWithCallBack
    {
        /// <summary>
        /// Being async void, callers cannot await completion or observe failures, so every
        /// exception is caught and logged inside the method. Cmd must match a case label exactly,
        /// including case and punctuation.
        /// </summary>
        public async void Test(string Cmd)
        {
            // Records the last stage reached so the catch block can say where a failure happened.
            // Each case sets its own number: 121 to 132, with sub-steps such as 1221, 1222 and
            // 1261 for the second and third sends in one case.
            int step = 0;
            try
            {
                step = 1;
                // Set on every call and never reset here, so it stays true after Test returns.
                IsDebug = true;

                #region --- Base Parameter ---

                SetTreeviewTooltipByTag("Debug", " ");
                string chatId = "";

                // Only a non-empty configured id replaces the empty default, and the switch below
                // is guarded on it. With no id, no case runs and nothing is logged.
                if (!App.IdExtWhatsApp.IsNullOrEmpty()) chatId = App.IdExtWhatsApp;

                string chatName = "Obsalin Test Center";
                string toNumber = "6289999999999@c.us";
                string message = "";

                #endregion

                // Default options instance; the Location case sends with it unchanged, while most
                // other cases replace it before sending.
                MessageSendOptions options = new MessageSendOptions();

                if (!chatId.IsNullOrEmpty())
                    switch (Cmd)
                    {
                        #region --- CASE - Text ---

                        case "Send Text":
                            step = 121;
                            AddLog($"{Cmd} " + new string('=', 50), "Debug");
                            // Embedding the current time makes each test message distinguishable
                            // in the chat.
                            message = $"Obsalin. Send direct message at {DateTime.Now}";
                            Message msg = await sendMessage(chatId, message);
                            break;

                        #endregion

                        #region --- CASE - Media - Images (Jpg, Png) ---

                        case "Send Images (Jpg, Png)":
                            // Image JPG
                            step = 122;
                            AddLog($"{Cmd} - Jpg " + new string('=', 50), "Debug");

                            MessageMedia mediaImageJPG = await new MessageMedia()
                                .fromFilePath(App.PathAssets + "Test\\test.jpg");

                            // A fresh options object per send keeps sticker or document flags from
                            // one image leaking into the next.
                            options = new MessageSendOptions() { sendMediaAsDocument = Cfg.IsSendMediaAsDocument };

                            // The sticker setting overrides the document setting: with both Cfg
                            // flags true, the image goes out as a sticker with sendMediaAsDocument
                            // false.
                            if (Cfg.IsSendImageAsSticker)
                            {
                                options.sendMediaAsSticker = true;
                                options.sendMediaAsDocument = false;
                            }

                            // The caption reports the flags actually used after the override, so
                            // the received message shows which combination was tested.
                            options.caption = $"Jpg - sendMediaAsSticker={options.sendMediaAsSticker}, sendMediaAsDocument={options.sendMediaAsDocument}";

                            msg = await sendMessage(chatId, mediaImageJPG, options);

                            // optional - delay
                            await Task.Delay(1000);

                            // Image PNG
                            step = 1221;
                            AddLog($"{Cmd} - Png " + new string('=', 50), "Debug");

                            MessageMedia mediaImagePNG = await new MessageMedia()
                                .fromFilePath(App.PathAssets + "Test\\test.png");

                            options = new MessageSendOptions() { sendMediaAsDocument = Cfg.IsSendMediaAsDocument };

                            if (Cfg.IsSendImageAsSticker)
                            {
                                options.sendMediaAsSticker = true;
                                options.sendMediaAsDocument = false;
                            }

                            options.caption = $"Png - sendMediaAsSticker={options.sendMediaAsSticker}, sendMediaAsDocument={options.sendMediaAsDocument}";

                            msg = await sendMessage(chatId, mediaImagePNG, options);

                            // optional - delay
                            await Task.Delay(1000);

                            // Image PNG from Url
                            step = 1222;
                            AddLog($"{Cmd} - Png from url " + new string('=', 50), "Debug");

                            // Loads the image over the network instead of from the assets folder,
                            // so this third send depends on the remote URL being reachable; a
                            // failure here is logged as step 1222.
                            MessageMedia mediaImagePNGUrl = await new MessageMedia().fromUrl("https://assets.example/uploads/logo-sample.png");

                            options = new MessageSendOptions() { sendMediaAsDocument = Cfg.IsSendMediaAsDocument };

                            if (Cfg.IsSendImageAsSticker)
                            {
                                options.sendMediaAsSticker = true;
                                options.sendMediaAsDocument = false;
                            }

                            options.caption = $"Png from url - sendMediaAsSticker={options.sendMediaAsSticker}, sendMediaAsDocument={options.sendMediaAsDocument}";

                            msg = await sendMessage(chatId, mediaImagePNGUrl, options);
                            break;

                        #endregion

                        #region --- CASE - Media - Documents (Pdf, etc) ---

                        case "Send Documents (Pdf, etc)":
                            step = 123;
                            AddLog($"{Cmd} " + new string('=', 50), "Debug");
                            MessageMedia mediaDocument =
                                await new MessageMedia().fromFilePath(App.PathAssets + "Test\\test.pdf");
                            // Documents have no override: the Cfg document flag is passed through
                            // as is.
                            options = new MessageSendOptions() { sendMediaAsDocument = Cfg.IsSendMediaAsDocument };
                            options.caption = $"Pdf - sendMediaAsDocument={options.sendMediaAsDocument}";
                            msg = await sendMessage(chatId, mediaDocument, options);
                            break;

                        #endregion

                        #region --- CASE - Media - Audio (Mp3) ---

                        case "Send Audio (Mp3)":
                            step = 124;
                            AddLog($"{Cmd} " + new string('=', 50), "Debug");
                            MessageMedia mediaAudio =
                                await new MessageMedia().fromFilePath(App.PathAssets + "Test\\test.mp3");
                            options = new MessageSendOptions() { sendMediaAsDocument = Cfg.IsSendMediaAsDocument };

                            // Voice mode clears the document flag, so sendAudioAsVoice and
                            // sendMediaAsDocument are never both true after this block.
                            if (Cfg.IsSendAudioAsVoice)
                            {
                                options.sendAudioAsVoice = true;
                                options.sendMediaAsDocument = false;
                            }

                            options.caption = $"Mp3 - sendAudioAsVoice={options.sendAudioAsVoice}, sendMediaAsDocument={options.sendMediaAsDocument}";

                            msg = await sendMessage(chatId, mediaAudio, options);
                            break;

                        #endregion

                        #region --- CASE - Media - Video (Mp4) ---

                        case "Send Video (Mp4)":
                            step = 125;
                            AddLog($"{Cmd} " + new string('=', 50), "Debug");
                            MessageMedia mediaVideo =
                                await new MessageMedia().fromFilePath(App.PathAssets + "Test\\test.mp4");

                            options = new MessageSendOptions() { sendMediaAsDocument = Cfg.IsSendMediaAsDocument };

                            if (Cfg.IsSendVideoAsSticker)
                            {
                                options.sendMediaAsSticker = true;
                                options.sendMediaAsDocument = false;
                            }

                            // Checked after the sticker block, so GIF wins. Example:
                            // IsSendVideoAsSticker and IsSendVideoAsGif both true give
                            // sendVideoAsGif true, sendMediaAsSticker false and
                            // sendMediaAsDocument false.
                            if (Cfg.IsSendVideoAsGif)
                            {
                                options.sendVideoAsGif = true;
                                options.sendMediaAsSticker = false;
                                options.sendMediaAsDocument = false;
                            }

                            // The caption lists all three flags so the outcome of the precedence
                            // above is visible in the chat.
                            options.caption = $"Mp4 - sendMediaAsSticker={options.sendMediaAsSticker}, sendVideoAsGif={options.sendVideoAsGif}, sendMediaAsDocument={options.sendMediaAsDocument}";

                            msg = await sendMessage(chatId, mediaVideo, options);
                            break;

                        #endregion

                        #region --- CASE - Media - Stickers (Webp, Png) ---

                        case "Send Stickers (Webp, Png)":
                            // Sticker Webp
                            step = 126;
                            AddLog($"{Cmd} - Webp " + new string('=', 50), "Debug");
                            MessageMedia mediaStickerWebp =
                                await new MessageMedia().fromFilePath(App.PathAssets + "Test\\stiker1.webp");
                            // Stickers ignore the Cfg document and sticker settings and always
                            // send with sendMediaAsSticker true.
                            options = new MessageSendOptions() { sendMediaAsSticker = true };
                            options.caption = $"Webp - sendMediaAsSticker={options.sendMediaAsSticker}";
                            msg = await sendMessage(chatId, mediaStickerWebp, options);

                            // optional - delay
                            await Task.Delay(1000);

                            // Sticker Png
                            step = 1261;
                            AddLog($"{Cmd} - Png " + new string('=', 50), "Debug");
                            MessageMedia mediaStickerPng =
                                await new MessageMedia().fromFilePath(App.PathAssets + "Test\\stiker6.png");

                            // Unlike the Webp sticker, this one also carries stickerAuthor and
                            // stickerName values.
                            options = new MessageSendOptions()
                            {
                                sendMediaAsSticker = true,
                                stickerAuthor = "Obsalin",
                                stickerName = "My Sticker"
                            };
                            options.caption = $"Png - sendMediaAsSticker={options.sendMediaAsSticker}";
                            msg = await sendMessage(chatId, mediaStickerPng, options);
                            break;

                        #endregion

                        #region --- CASE - Location ---

                        case "Send Location":
                            step = 127;
                            AddLog($"{Cmd} " + new string('=', 50), "Debug");
                            // The arguments are passed in the order the Location constructor takes
                            // them: two coordinates followed by a label.
                            Location location = new Location(-7.9422887, 112.5995881,"BRARELIX");
                            msg = await sendMessage(chatId, location, options);
                            break;

                        #endregion

                        #region --- CASE - Contact ---

                        case "Send Contact":
                            step = 128;
                            AddLog($"{Cmd} " + new string('=', 50), "Debug");
                            // The contact is looked up by id first, then passed to sendMessage
                            // with parseVCards set.
                            Contact contact1 = await getContactById("6281200000000@c.us");
                            options = new MessageSendOptions { parseVCards = true };
                            msg = await sendMessage(chatId, contact1, options);
                            break;

                        #endregion

                        #region --- CASE - Buttons ---

                        case "Send Buttons":
                            step = 129;
                            AddLog($"{Cmd} " + new string('=', 50), "Debug");

                            // When Info.platform equals "smba", a warning dialog is shown and the
                            // method returns before building or sending any buttons.
                            if (Info.platform == "smba")
                            {
                                ShowWarningDialog("This feature is not available for WhatsApp Business.");
                                return;
                            }

                            ButtonSpec button1 = new ButtonSpec { id = "button1", body = "This is button 1" };
                            ButtonSpec button2 = new ButtonSpec { id = "button2", body = "This is button 2" };
                            List<ButtonSpec> buttons = new List<ButtonSpec>() { button1, button2 };
                            // The form itself is passed in along with an empty first string, the
                            // two button specs, and title and footer texts.
                            Buttons btn = new Buttons(this, "", buttons, "Judul", "Bagian footer");

                            options = new MessageSendOptions();
                            msg = await sendMessage(chatId, btn, options);
                            break;

                        #endregion

                        #region --- CASE - Lists ---

                        case "Send Lists":
                            step = 130;
                            AddLog($"{Cmd} " + new string('=', 50), "Debug");

                            // Same "smba" guard as the buttons case: the dialog replaces the send.
                            if (Info.platform == "smba")
                            {
                                ShowWarningDialog("This feature is not available for WhatsApp Business.");
                                return;
                            }

                            ListWaSectionItem lst1 = new ListWaSectionItem()
                                { id = "item1", title = "List item #1", description = "Desc #1" };
                            ListWaSectionItem lst2 = new ListWaSectionItem()
                                { id = "item2", title = "List item #2", description = "Desc #2" };

                            // Uses a collection initializer on rows, which adds the items to the
                            // collection the section already holds.
                            ListWaSection sct1 = new ListWaSection() { title = "Judul 1", rows = { lst1, lst2 } };

                            List<ListWaSection> sections = new List<ListWaSection>() { sct1 };

                            // The form, body text, button text, the section list, then title and
                            // footer are passed to the ListWa constructor.
                            ListWa lst = new ListWa(this, "Test send List", "This is button text", sections,
                                "This is title", "This is footer");

                            options = new MessageSendOptions();
                            msg = await sendMessage(chatId, lst, options);

                            break;

                        #endregion

                        #region --- CASE - Order ---

                        case "Send Order":
                            step = 131;
                            AddLog($"{Cmd} " + new string('=', 50), "Debug");

                            // Built from the form and a null second argument, then sent with
                            // default options.
                            Order order = new Order(this, null);
                            options = new MessageSendOptions();
                            msg = await sendMessage(chatId, order, options);
                            break;

                        #endregion

                        #region --- Others ---

                        // Runs read-only queries against the configured chat and the fixed
                        // toNumber, logging each result. Any exception stops the remaining queries
                        // and is logged as step 132.
                        case "Others":
                            step = 132;
                            AddLog($"{Cmd} " + new string('=', 50), "Debug");

                            #region --- Get Chat ---

                            Chat chat = await getChatById(chatId);
                            AddLog($"getChatById '{chatId}' -> {chat.name}", "Debug");

                            #endregion

                            #region --- Get Contact ---

                            Contact contact = await getContactById(toNumber);
                            // A null contact is logged as "Not Found" instead of stopping the
                            // remaining queries.
                            string fromName = contact == null ? "Not Found" : contact.name;
                            AddLog($"getContactById '{toNumber}' -> {fromName}", "Debug");

                            #endregion

                            #region --- isRegisteredUser ---

                            bool isRegistered = await isRegisteredUser(toNumber);
                            AddLog($"isRegisteredUser '{toNumber}' -> {isRegistered}", "Debug");

                            #endregion

                            #region --- getNumberId ---

                            var numberId = await getNumberId(toNumber);
                            // The number id is logged only when the lookup returns a non-null
                            // value; otherwise this query leaves no log line.
                            if (numberId != null) AddLog($"getNumberId '{toNumber}' -> {numberId}", "Debug");

                            #endregion

                            #region --- getProfilePicUrl ---

                            // Queried for chatId, not toNumber, unlike the two lookups just above.
                            string profilePicUrl = await getProfilePicUrl(chatId);
                            AddLog($"getProfilePicUrl '{chatId}' -> {profilePicUrl}", "Debug");

                            #endregion

                            #region --- getWWebVersion ---

                            string wWebVersion = await getWWebVersion();
                            AddLog($"getWWebVersion -> {wWebVersion}", "Debug");

                            #endregion

                            break;

                            #endregion

                        #region --- CASE - Catalog ---

                        // Catalog sets no step of its own, so a failure in this case is logged as
                        // step 1.
                        case "Catalog":

                            // Catalogs are fetched only when Info.platform is "smba"; on any other
                            // platform this case does nothing and logs nothing.
                            if (Info.platform == "smba")
                            {
                                // Runs the script in JsGetCatalogs through Driver and returns its
                                // result as a dynamic value.
                                dynamic result =
                                    await Driver.EvaluateFunctionAsync<object>(JsGetCatalogs);

                                if (result != null)
                                {
                                    // The script result is parsed as a JSON array of Catalogs; a
                                    // null result skips the parsing entirely.
                                    dynamic catalogs = JsonConvert.DeserializeObject<List<Catalogs>>(result);
                                    // An empty list is not saved, so SaveCatalogToTelleRex runs
                                    // only when at least one catalog came back.
                                    if (catalogs != null && catalogs.Count > 0)
                                    {
                                        await SaveCatalogToTelleRex(catalogs);
                                    }
                                }
                            }

                            break;

                            #endregion

                        default:
                            // Unknown commands are logged at "Info" level rather than as errors.
                            AddLog($"Test : Command '{Cmd}' not available.", "Info");
                            break;
                    }
            }
            catch (Exception ex)
            {
                // Only the step number and exception message are logged. Example: if the
                // PNG-from-URL send throws, the log reads "Test step 1222 : " followed by the
                // message.
                AddLog($"Test step {step} : {ex.Message}", "Error");
            }
        }
    }
}

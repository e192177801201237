/*
 * Drives the embedded messaging web client from the desktop form. GetJs fetches named script
 * bodies from the server, once per application run through App.LstCache, and stores each body in
 * its matching Js field. InitScript then injects those scripts into the page, saves the session,
 * optionally starts the chatbot and raises READY. Emit turns each event into log output; on ready
 * it opens the outbox, starts the send and queue timers and offers to requeue messages saved from
 * an unfinished run. The remaining methods run single scripts in the page. The catalog method
 * copies products into the CRM one request at a time.
 */
using Mapster;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Serenity.Services;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmWhatsApp : FrmWithCallBack
    {
        /// <summary>
        /// Fills the Js fields that InitScript and every wrapper below evaluate in the page, so it
        /// has to finish before they run. Because it is async void, callers cannot await it, and
        /// any failure is only logged together with the last step reached.
        /// </summary>
        public async void GetJs()
        {
            // Step records how far the method got, so the error log names the failing stage; the
            // numbering carries on in InitScript from 4 upward.
            int Step = 0;
            try
            {
                Step = 1;
                Step = 2;

                object RsCached;
                RsApi<List<Asset>> Rs;
                // The asset list is kept in the application-wide cache under the key
                // AssetWhatsApp, so only the first successful call in a run contacts the server
                // and later calls reuse the same object.
                var exist = App.LstCache.TryGetValue("AssetWhatsApp", out RsCached);
                if (exist)
                    Rs = (RsApi<List<Asset>>)RsCached;
                else
                {
                    // On a cache miss the list is fetched from the server and, when the fetch
                    // succeeded, added to the cache, so a failed one is tried again next call.
                    Rs = await new Api().GetAsset("WhatsApp", 0, 1000, true);
                    if (!Rs.IsError) App.LstCache.Add("AssetWhatsApp", Rs);
                }

                Step = 3;
                // A failed fetch is logged, shown in a warning dialog and ends the method; no Js
                // field is assigned, so the fields keep whatever values they already had.
                if (Rs.IsError)
                {
                    string Msg = "GetJs step " + Step + " : Load assets script from TelleRex server is failed.";
                    AddLog(Msg, "Error", true);
                    ShowWarningDialog(Msg);
                    return;
                }
                // Each asset pairs a key, Kd, with a script body, Isi, and the switch copies the
                // body into the field that has the same name as the key.
                foreach (var data in Rs.Data)
                {
                    // Keys that are not listed here are ignored. When a key occurs twice, the
                    // later asset wins because it is assigned last. A new script needs both a
                    // field and a case that uses the exact key text.
                    switch (data.Kd)
                    {
                        case "JsMessageReload":
                            JsMessageReload = data.Isi;
                            break;
                        case "JsMessageGetQuotedMessage":
                            JsMessageGetQuotedMessage = data.Isi;
                            break;
                        case "JsMessageForward":
                            JsMessageForward = data.Isi;
                            break;
                        case "JsMessageDownloadMedia":
                            JsMessageDownloadMedia = data.Isi;
                            break;
                        case "JsMessageDelete":
                            JsMessageDelete = data.Isi;
                            break;
                        case "JsMessageStar":
                            JsMessageStar = data.Isi;
                            break;
                        case "JsMessageUnstar":
                            JsMessageUnstar = data.Isi;
                            break;
                        case "JsMessageGetInfo":
                            JsMessageGetInfo = data.Isi;
                            break;
                        case "JsMessageGetOrder":
                            JsMessageGetOrder = data.Isi;
                            break;
                        case "JsMessageGetPayment":
                            JsMessageGetPayment = data.Isi;
                            break;
                        case "JsGetProductMetadata":
                            JsGetProductMetadata = data.Isi;
                            break;
                        case "JsToWebpSticker":
                            JsToWebpSticker = data.Isi;
                            break;
                        case "JsGetLocalStorage":
                            JsGetLocalStorage = data.Isi;
                            break;
                        // JsModuleRaid and JsExposeStore are combined in InitScript to build
                        // window.Store, which the later scripts read.
                        case "JsModuleRaid":
                            JsModuleRaid = data.Isi;
                            break;
                        case "JsExposeStore":
                            JsExposeStore = data.Isi;
                            break;
                        case "JsLoadUtils":
                            JsLoadUtils = data.Isi;
                            break;
                        case "JsHostObjectsBridge":
                            JsHostObjectsBridge = data.Isi;
                            break;
                        case "JsGetClientInfo":
                            JsGetClientInfo = data.Isi;
                            break;
                        case "JsFetchMessages":
                            JsFetchMessages = data.Isi;
                            break;
                        // JsLogout and JsGetWWebVersion back the logout and getWWebVersion
                        // wrappers further down.
                        case "JsLogout":
                            JsLogout = data.Isi;
                            break;
                        case "JsGetWWebVersion":
                            JsGetWWebVersion = data.Isi;
                            break;
                        // JsSendSeen and JsSendMessage back the sendSeen and sendMessage wrappers
                        // at the end of this class.
                        case "JsSendSeen":
                            JsSendSeen = data.Isi;
                            break;
                        case "JsSendMessage":
                            JsSendMessage = data.Isi;
                            break;
                        case "JsSearchMessages":
                            JsSearchMessages = data.Isi;
                            break;
                        case "JsGetChats":
                            JsGetChats = data.Isi;
                            break;
                        case "JsGetChatById":
                            JsGetChatById = data.Isi;
                            break;
                        case "JsGetGroupChatById":
                            JsGetGroupChatById = data.Isi;
                            break;
                        case "JsGetContacts":
                            JsGetContacts = data.Isi;
                            break;
                        case "JsGetContactById":
                            JsGetContactById = data.Isi;
                            break;
                        case "JsGetInviteInfo":
                            JsGetInviteInfo = data.Isi;
                            break;
                        case "JsAcceptInvite":
                            JsAcceptInvite = data.Isi;
                            break;
                        case "JsAcceptGroupV4Invite":
                            JsAcceptGroupV4Invite = data.Isi;
                            break;
                        case "JsSetStatus":
                            JsSetStatus = data.Isi;
                            break;
                        case "JsSetDisplayName":
                            JsSetDisplayName = data.Isi;
                            break;
                        case "JsGetState":
                            JsGetState = data.Isi;
                            break;
                        case "JsSendPresenceAvailable":
                            JsSendPresenceAvailable = data.Isi;
                            break;
                        case "JsSendPresenceUnavailable":
                            JsSendPresenceUnavailable = data.Isi;
                            break;
                        case "JsArchiveChat":
                            JsArchiveChat = data.Isi;
                            break;
                        case "JsUnarchiveChat":
                            JsUnarchiveChat = data.Isi;
                            break;
                        case "JsPinChat":
                            JsPinChat = data.Isi;
                            break;
                        case "JsUnpinChat":
                            JsUnpinChat = data.Isi;
                            break;
                        case "JsMuteChat":
                            JsMuteChat = data.Isi;
                            break;
                        case "JsUnmuteChat":
                            JsUnmuteChat = data.Isi;
                            break;
                        case "JsMarkChatUnread":
                            JsMarkChatUnread = data.Isi;
                            break;
                        case "JsGetProfilePicUrl":
                            JsGetProfilePicUrl = data.Isi;
                            break;
                        case "JsGetCommonGroups":
                            JsGetCommonGroups = data.Isi;
                            break;
                        case "JsResetState":
                            JsResetState = data.Isi;
                            break;
                        case "JsGetNumberId":
                            JsGetNumberId = data.Isi;
                            break;
                        case "JsGetFormattedNumber":
                            JsGetFormattedNumber = data.Isi;
                            break;
                        case "JsGetCountryCode":
                            JsGetCountryCode = data.Isi;
                            break;
                        case "JsCreateGroup":
                            JsCreateGroup = data.Isi;
                            break;
                        case "JsGetLabels":
                            JsGetLabels = data.Isi;
                            break;
                        case "JsGetLabelById":
                            JsGetLabelById = data.Isi;
                            break;
                        case "JsGetChatLabels":
                            JsGetChatLabels = data.Isi;
                            break;
                        case "JsGetChatsByLabelId":
                            JsGetChatsByLabelId = data.Isi;
                            break;
                        case "JsGetBlockedContacts":
                            JsGetBlockedContacts = data.Isi;
                            break;
                        case "JsOpenChatWindow":
                            JsOpenChatWindow = data.Isi;
                            break;
                        case "JsOpenChatDrawer":
                            JsOpenChatDrawer = data.Isi;
                            break;
                        case "JsOpenChatSearch":
                            JsOpenChatSearch = data.Isi;
                            break;
                        case "JsOpenChatWindowAt":
                            JsOpenChatWindowAt = data.Isi;
                            break;
                        case "JsOpenMessageDrawer":
                            JsOpenMessageDrawer = data.Isi;
                            break;
                        case "JsCloseRightDrawer":
                            JsCloseRightDrawer = data.Isi;
                            break;
                        case "JsGetFeatures":
                            JsGetFeatures = data.Isi;
                            break;
                        case "JsCheckFeatureStatus":
                            JsCheckFeatureStatus = data.Isi;
                            break;
                        case "JsEnableFeatures":
                            JsEnableFeatures = data.Isi;
                            break;
                        case "JsDisableFeatures":
                            JsDisableFeatures = data.Isi;
                            break;
                        case "JsClearMessages":
                            JsClearMessages = data.Isi;
                            break;
                        case "JsDeleteChat":
                            JsDeleteChat = data.Isi;
                            break;
                        case "JsSendStateTyping":
                            JsSendStateTyping = data.Isi;
                            break;
                        case "JsSendStateRecording":
                            JsSendStateRecording = data.Isi;
                            break;
                        case "JsClearState":
                            JsClearState = data.Isi;
                            break;
                        case "JsGetBatteryStatus":
                            JsGetBatteryStatus = data.Isi;
                            break;
                        case "JsBlockContact":
                            JsBlockContact = data.Isi;
                            break;
                        case "JsUnblockContact":
                            JsUnblockContact = data.Isi;
                            break;
                        case "JsGetAbout":
                            JsGetAbout = data.Isi;
                            break;
                        case "JsGroupChatAddParticipants":
                            JsGroupChatAddParticipants = data.Isi;
                            break;
                        case "JsGroupChatRemoveParticipants":
                            JsGroupChatRemoveParticipants = data.Isi;
                            break;
                        case "JsGroupChatPromoteParticipants":
                            JsGroupChatPromoteParticipants = data.Isi;
                            break;
                        case "JsGroupChatDemoteParticipants":
                            JsGroupChatDemoteParticipants = data.Isi;
                            break;
                        case "JsGroupChatSetSubject":
                            JsGroupChatSetSubject = data.Isi;
                            break;
                        case "JsGroupChatSetDescription":
                            JsGroupChatSetDescription = data.Isi;
                            break;
                        case "JsGroupChatSetMessagesAdminsOnly":
                            JsGroupChatSetMessagesAdminsOnly = data.Isi;
                            break;
                        case "JsGroupChatSetInfoAdminsOnly":
                            JsGroupChatSetInfoAdminsOnly = data.Isi;
                            break;
                        case "JsGroupChatGetInviteCode":
                            JsGroupChatGetInviteCode = data.Isi;
                            break;
                        case "JsGroupChatRevokeInvite":
                            JsGroupChatRevokeInvite = data.Isi;
                            break;
                        case "JsGroupChatLeave":
                            JsGroupChatLeave = data.Isi;
                            break;
                        case "JsMessageReact":
                            JsMessageReact = data.Isi;
                            break;
                        case "JsQrCode":
                            JsQrCode = data.Isi;
                            break;
                        case "JsGetCatalogs":
                            JsGetCatalogs = data.Isi;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message and the step are logged, for example when Data is
                // null. Fields assigned before the exception keep their new values, while the rest
                // keep their old ones.
                AddLog("GetJs step " + Step + " : " + ex.Message, "Error", true);
            }
        }

        /// <summary>
        /// Injects the downloaded scripts into the loaded page in a fixed order and ends by raising
        /// READY; each step relies on the one before it. It needs GetJs to have filled the Js
        /// fields and Driver to be attached to the page. On any error the step is logged and READY
        /// is never raised, so the outbox and timers stay idle.
        /// </summary>
        public async void InitScript()
        {
            int Step = 0;
            try
            {
                Step = 4;
                // JsModuleRaid is placed into the page code as a JavaScript expression, joined to
                // 'var moduleRaid = ' and passed to eval, so it must yield source text; a function
                // also works, because + turns it into its source. JsExposeStore then runs in the
                // same evaluation.
                await Driver.EvaluateExpressionAsync("eval('var moduleRaid = ' + " + JsModuleRaid + "); " + JsExposeStore);

                Step = 5;
                // Waits until window.Store exists, because the scripts that follow read the store.
                await Driver.WaitForExpressionAsync("window.Store != undefined");

                Step = 6;
                // The local-storage script must return a JSON object string; JObject.Parse throws
                // on anything else, and the run then stops at step 6.
                string localStorageJson = await Driver.EvaluateFunctionAsync<string>(JsGetLocalStorage);
                dynamic localStorage = JObject.Parse(localStorageJson);

                Step = 7;
                // The four stored values are read by key. A key that is missing gives null rather
                // than an exception, because the JObject indexer returns null for unknown
                // properties.
                Session = new ClientSession(localStorage["WABrowserId"], localStorage["WASecretBundle"], localStorage["WAToken1"], localStorage["WAToken2"]);
                if (IsDebug) AddLog("Session loaded", "Debug", true);

                Step = 8;
                string json = JsonConvert.SerializeObject(Session, Newtonsoft.Json.Formatting.Indented);
                // The session is written as indented JSON to Session.json in the browser folder,
                // replacing any earlier file.
                File.WriteAllText(RootBrowserFolder + "Session.json", json);

                Step = 9;
                await Driver.EvaluateExpressionAsync(JsLoadUtils);

                Step = 10;
                // The client info comes back as a dynamic object. When the script returns null,
                // Info keeps the value it had before.
                dynamic clientInfo = await Driver.EvaluateFunctionAsync<object>(JsGetClientInfo);

                if (clientInfo != null) Info = new ClientInfo(this, clientInfo);
                Step = 11;
                if (IsDebug && Info != null) AddLog("Client Info: " + JsonConvert.SerializeObject(Info), "Debug", true);

                Step = 12;
                await Driver.EvaluateExpressionHandleAsync(JsHostObjectsBridge);

                Step = 13;
                // Bot is cleared first, so a run with the bot turned off keeps no chatbot from an
                // earlier run.
                Bot = null;
                if (Account.BotActive)
                {
                    Emit(Obsalin.Events.UPDATE_INFO, "Init bot...", null, "", "Info");
                    var account = Account;
                    Bot = new Chatbot(this, account.BotName, account.BotEngine, account.BotEndpoint, account.BotChannel, account.BotUsername, account.BotPassword, account.BotOptions, account.Channel);
                    // The outcome of BotInit is shown as an event: its error message on failure,
                    // its output otherwise. A failed bot start does not stop READY from being
                    // raised.
                    var Hsl = await Bot.BotInit();
                    Emit(Obsalin.Events.UPDATE_INFO, Hsl.IsError ? Hsl.ErrMsg : Hsl.Output, null, "", "Event");
                }

                Step = 14;
                // Raising READY runs the ready branch of Emit, which enables the outbox and inbox
                // and starts both timers.
                Emit(Obsalin.Events.READY);
            }
            catch (Exception ex)
            {
                AddLog("InitScript step " + Step + " : " + ex.Message, "Error", true);
            }
        }

        /// <summary>
        /// Builds an AxEventArgs whose Type is the description text of the Events value, then acts
        /// on that text; the ready case carries all the start-up work. An exception ends the branch
        /// and is logged, and the caller carries on; a failed ready branch still starts the queue
        /// timer.
        /// </summary>
        public virtual void Emit(Events ev, string Message = "", object Data = null, string Source = "", string Category = "Event", bool AddToLog = true)
        {
            try
            {
                AxEventArgs e = new AxEventArgs(ev.GetDescriptionFromValue<Events>(), Message, Data, Source, Category, AddToLog);
                // The cases compare against description strings, so an enum value whose
                // description changes no longer matches and falls to default.
                switch (e.Type)
                {
                    // The qr and authenticated events only log localised texts taken from the
                    // current CT configuration.
                    case "qr":
                        AddLog(Sunny.UI.BaseConfig<CT>.Current.ScanQr, "Info");
                        break;
                    case "authenticated":
                        AddLog(Sunny.UI.BaseConfig<CT>.Current.AuthSuccess, "Info");
                        break;
                    case "ready":
                        // IsWaReady is set first. If a later step in this branch throws, the catch
                        // below starts TimerAntrian, so the flag still holds.
                        IsWaReady = true;
                        MainContainer.SelectedTab = MainContainer.TabPages["TabOutbox"];
                        Outbox.FormInit();
                        Inbox.FormInit();
                        // TimerSendMessage starts before the saved outbox is restored, while
                        // TimerAntrian starts only at the end of this branch.
                        TimerSendMessage.Start();

                        AddLog(Sunny.UI.BaseConfig<CT>.Current.ToolReady.Replace("{ToolCode}", ToolCode), "Info");

                        // Unsent messages from an earlier run are kept per account in a file named
                        // after the account code and id; for example, code ABC and id 7 give
                        // ABC-7.obsalin in the sessions folder.
                        string path = App.PathSessions + Account.Code + "-" + Account.Id + ".obsalin";
                        if (File.Exists(path))
                        {
                            string IsiPath = File.ReadAllText(path);
                            // The file holds encrypted JSON. It is decrypted with a fixed key
                            // string and then read as an array of Outbox items.
                            IsiPath = Cmd.Decrypt(IsiPath, "SESSION_DECRYPTION_KEY_PLACEHOLDER");
                            var lst = Newtonsoft.Json.JsonConvert.DeserializeObject<Outbox[]>(IsiPath);
                            // A file that holds an empty array asks nothing and queues nothing.
                            if (lst.Length > 0)
                            {
                                var konfirmasi = ShowAskDialog("ObsaLin Desktop", Sunny.UI.BaseConfig<CT>.Current.SessionNotCompleted.Replace("{ToolName}", ToolName));
                                // When the user declines, the saved messages are not queued, and
                                // this code leaves the file in place.
                                if (konfirmasi)
                                {
                                    foreach (var item in lst)
                                    {
                                        // Saved messages are added to the outbox in the order they
                                        // appear in the file.
                                        Outbox.AddMessage(item);
                                    }
                                }
                            }
                        }
                        AddLog(Sunny.UI.BaseConfig<CT>.Current.StartListenBroadcast, "Info");
                        TimerAntrian.Start();
                        break;
                    default:
                        // An event without a message uses its type as the message, so a type T is
                        // logged as "T -- T".
                        if (string.IsNullOrEmpty(e.Message)) e.Message = e.Type;
                        AddLog(e.Type + " -- " + e.Message, "Info");
                        break;
                }
            }
            catch (Exception ex)
            {
                AddLog($"Emit {ev.GetDescriptionFromValue()} : {ex.Message}", "Error", true);
                if (ev == Obsalin.Events.READY) TimerAntrian.Start();
            }
        }

        /// <summary>
        /// Copies each catalog item into a CRM product through the Save service, awaiting each
        /// request before the next and logging every result. Limit or trial errors offer the
        /// upgrade page, and other errors ask whether to continue; declining either one ends the
        /// loop. Items saved before that stay saved. An exception skips the remaining items and is
        /// logged with its step.
        /// </summary>
        public async Task SaveCatalogToTelleRex(List<Catalogs> catalog)
        {
            int Step = 0;
            try
            {
                Step = 2;
                foreach (var item in catalog)
                {
                    Step = 4;
                    ProductCRM produk = new ProductCRM
                    {
                        ProductName = item.Name,
                        ProductDesc = item.Description,
                        PriceList = item.PriceAmount1000 / 1000,
                        TotalPrice = item.PriceAmount1000 / 1000,
                        Quantity = 1,
                        ProductCode = item.Id,
                        IdExt = item.CatalogWid.Split('@')[0],
                        Extra = JsonConvert.SerializeObject(item),
                    };

                    Step = 5;
                    SaveRequest<ProductCRM> ReqSave = new SaveRequest<ProductCRM> { Entity = produk };

                    Step = 7;
                    // Each item is saved with its own awaited request, so items are processed
                    // strictly one after another.
                    var RsSave = await new ApiHelper().CreateAsync<ProductCRM>("Services/Obsalin/Products/Save", ReqSave);
                    if (!RsSave.IsError)
                    {
                        Step = 9;
                        string Msg = Sunny.UI.BaseConfig<CT>.Current.SaveToTelleRex + " : Success insert product " + item.Name;

                        AddLog(Msg, "Info");
                    }
                    else
                    {
                        Step = 10;
                        AddLog(Sunny.UI.BaseConfig<CT>.Current.SaveToTelleRex + " : " + RsSave.ErrMsg, "Info");

                        // Errors are recognised by their text, so these two phrases must match the
                        // messages the server returns.
                        if (RsSave.ErrMsg.Contains("reached limit") || RsSave.ErrMsg.Contains("trial account is expired"))
                        {
                            Step = 11;
                            AddLog(Sunny.UI.BaseConfig<CT>.Current.StopBecauseLimit, "Info");

                            Step = 12;
                            var konfirmasi = ShowAskDialog("ObsaLin Desktop", Sunny.UI.BaseConfig<CT>.Current.DoYouWantUpgrade);
                            // Accepting opens the pricing page and the loop goes on to the next
                            // item; declining ends the loop.
                            if (konfirmasi) System.Diagnostics.Process.Start("https://www.vendor.example/pricing/");
                            else break;
                        }
                        else
                        {
                            Step = 13;
                            // Any other error asks whether to continue: No ends the loop, and Yes
                            // moves on to the next item.
                            bool IsLanjut = ShowAskDialog(Sunny.UI.BaseConfig<CT>.Current.ContinueNextProcess + "?", "SaveCatalogToTelleRex step : " + RsSave.ErrMsg);
                            if (!IsLanjut) break;
                        }
                    }
                }
                // Step 99 marks that the loop has ended, either by finishing or by a break.
                Step = 99;
            }
            catch (Exception ex)
            {
                // Exceptions here are logged at Info level, unlike GetJs and InitScript, which log
                // them as Error.
                AddLog("SaveCatalogToTelleRex step " + Step + " : " + ex.Message, "Info");
            }
        }

        /// <remarks>https://docs.wwebjs.dev/Client.html#logout</remarks>
        public async void logout()
        {
            // Runs the logout script in the page. Because the method is async void, callers cannot
            // await it, and any error is passed to ErrorHandler.
            try
            {
                await Driver.EvaluateFunctionAsync(JsLogout);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "logout : " + ex.Message);
            }
        }

        /// <returns></returns>
        /// <remarks>https://docs.wwebjs.dev/Client.html#getwwebversion</remarks>
        public async Task<string> getWWebVersion()
        {
            // Returns an empty string when the script fails, after ErrorHandler has run.
            string Hasil = "";
            try
            {
                Hasil = await Driver.EvaluateFunctionAsync<string>(JsGetWWebVersion);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "getWWebVersion : " + ex.Message);
            }
            return Hasil;
        }

        /// <summary>
        /// Tandai pesan sebagai dibaca di WhatsApp web
        /// </summary>
        /// <param name="chatId"></param>
        /// <returns></returns>
        /// <remarks>https://docs.wwebjs.dev/Client.html#sendseen</remarks>
        public async Task<bool> sendSeen(string chatId)
        {
            // chatId is passed as the script argument. The method returns the script's boolean
            // result, or false when the evaluation throws.
            bool Hasil = false;
            try
            {
                Hasil = await Driver.EvaluateFunctionAsync<bool>(JsSendSeen, chatId);
            }
            catch (Exception ex)
            {
                await ErrorHandler(ex, "sendSeen '" + chatId + "' : " + ex.Message);
            }
            return Hasil;
        }
    }
}

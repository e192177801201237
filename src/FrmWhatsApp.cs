/*
 * Hosts one account's session of the messaging web client in an embedded browser form. The
 * constructor runs SetupForm, which loads the account's settings, builds the browser wrapper,
 * creates the log, outbox and inbox panels, and wires the queue timers. Start must be called
 * afterwards to initialise the browser and then run GetJs. When the driver is ready,
 * OnDriverInitiated exposes an AxCallback to page scripts under the name bridge and continues into
 * InitWhatsApp. Each stage catches its own exceptions and logs the Step it reached, so failures
 * never leave these methods; downloaded media is cached per URL in LstFiles under the account's
 * session folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Diagnostics.Tracing;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using Sunny.UI;
using WebView2.DevTools.Dom;
using static Obsalin.AxInbox;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public partial class FrmWhatsApp : FrmWithCallBack
    {
        #region Global Variables

        // Akun yang dipilih
        public Account Account;
        /// <summary>
        /// Held as dynamic, so any member used on it is bound only at run time.
        /// </summary>
        public dynamic FrmMenu;

        /// <summary>
        /// Two-second queue timer, created disabled; SetupForm attaches a guarded handler that
        /// calls OnTimerAntrian.
        /// </summary>
        private readonly System.Timers.Timer TimerAntrian = new() { Interval = 2000, Enabled = false };
        /// <summary>
        /// One-second send timer, also created disabled; SetupForm attaches OnTimerSendMessage to
        /// it directly.
        /// </summary>
        private readonly System.Timers.Timer TimerSendMessage = new() { Interval = 1000, Enabled = false };

        /// <summary>
        /// Static, so this connection and channel pair is shared by every open form, not kept per
        /// account.
        /// </summary>
        private static IConnection _connection = null;
        private static IModel _channel = null;

        /// <summary>
        /// Filled in SetupForm from the account's plugin setting and also assigned to the outbox
        /// and inbox panels.
        /// </summary>
        public AppSettings Cfg;
        public ClientSession Session;
        public ClientInfo Info;

        /// <summary>
        /// ToolName is rebuilt in SetupForm from ToolCode and the account name, and is also the
        /// source name passed with every log entry.
        /// </summary>
        public int ToolId = 1;
        public string ToolCode = "WhatsApp";
        public string ToolName = "WhatsApp - Team #1";
        public string UrlUtama = "https://web.whatsapp.com";

        public string sourceTes = "";
        public string sourceCRM = "";

        // List Pesan Di Halaman Ini - Agar gampang referensi kalo mau akses Pesan
        public List<ListMsg> ListMsg = null;

        // List Data yg diterima via Rabbit MQ
        public List<ListRabbit> ListPsnRbt = new();

        // log harus di instance seperti ini agar bisa di update
        public AxLog Log = null;
        /// <summary>
        /// These panels stay null until SetupForm creates them; TranslateForm checks each with a
        /// null-conditional call.
        /// </summary>
        public AxInbox Inbox = null;
        public WaOutbox Outbox = null;
        public Chatbot Bot = null;
        /// <summary>
        /// Backing list handed to the log panel's constructor.
        /// </summary>
        public List<Log> DataLog = new();

        public List<IdNama> SelectedIds = new();

        /// <summary>
        /// Maps a remote media URL to its downloaded local path; GetLocalFile adds an entry only
        /// after a download succeeds.
        /// </summary>
        public IDictionary<string, string> LstFiles = new Dictionary<string, string>();

        /// <summary>
        /// Browser is created in SetupBrowser; Driver stays null until OnDriverInitiated copies
        /// Browser.DevToolsContext, so DOM helpers such as TestSetBackground depend on that event having fired.
        /// </summary>
        public AxBrowser Browser;
        public WebView2DevToolsContext Driver;

        private Sunny.UI.UISplitContainer uiSplitContainer1;
        private Sunny.UI.UISplitContainer uiSplitContainer2;
        private Sunny.UI.UINavMenu Aside;
        private System.Windows.Forms.ImageList imageList1;
        private Sunny.UI.UITabControl MainContainer;
        private System.Windows.Forms.TabPage TabOutbox;
        private System.Windows.Forms.TabPage TabInbox;
        private System.Windows.Forms.TabPage TabLogs;
        private Sunny.UI.UITabControl TabAtas;
        private System.Windows.Forms.TabPage tabProses;
        private Sunny.UI.UILedBulb ImgIndikator;
        private Sunny.UI.UILabel LblProgres;
        private System.ComponentModel.IContainer components = null;

        public Queue<dynamic> LstSendMessage = new();

        public bool IsStopped = false;
        public bool IsDebug = false;
        /// <summary>
        /// ErrorHandler clears this when it treats an error as a lost page.
        /// </summary>
        public bool IsWaReady = false;
        /// <summary>
        /// Per-account session folder ending in a backslash; GetLocalFile stores downloads under
        /// it.
        /// </summary>
        public string RootBrowserFolder = "";
        public int CountNewMessage = 0;
        public dynamic LastMessage = null;
        public Message RevokedMessage = null;

        public string JsGetLocalStorage = "";
        public string JsModuleRaid = "";
        public string JsExposeStore = "";
        public string JsLoadUtils = "";
        public string JsHostObjectsBridge = "";
        public string JsGetClientInfo = "";
        public string JsLogout = "";
        public string JsGetWWebVersion = "";
        public string JsSendSeen = "";
        public string JsSendMessage = "";
        public string JsSearchMessages = "";
        public string JsGetChats = "";
        public string JsGetChatById = "";
        public string JsGetGroupChatById = "";
        public string JsGetContacts = "";
        public string JsGetContactById = "";
        public string JsGetInviteInfo = "";
        public string JsAcceptInvite = "";
        public string JsAcceptGroupV4Invite = "";
        public string JsSetStatus = "";
        public string JsSetDisplayName = "";
        public string JsGetState = "";
        public string JsSendPresenceAvailable = "";
        public string JsSendPresenceUnavailable = "";
        public string JsArchiveChat = "";
        public string JsUnarchiveChat = "";
        public string JsPinChat = "";
        public string JsUnpinChat = "";
        public string JsMuteChat = "";
        public string JsUnmuteChat = "";
        public string JsMarkChatUnread = "";
        public string JsGetProfilePicUrl = "";
        public string JsGetCommonGroups = "";
        public string JsResetState = "";
        public string JsGetNumberId = "";
        public string JsGetFormattedNumber = "";
        public string JsGetCountryCode = "";
        public string JsCreateGroup = "";
        public string JsGetLabels = "";
        public string JsGetLabelById = "";
        public string JsGetChatLabels = "";
        public string JsGetChatsByLabelId = "";
        public string JsGetBlockedContacts = "";
        public string JsOpenChatWindow = "";
        public string JsOpenChatDrawer = "";
        public string JsOpenChatSearch = "";
        public string JsOpenChatWindowAt = "";
        public string JsOpenMessageDrawer = "";
        public string JsCloseRightDrawer = "";
        public string JsGetFeatures = "";
        public string JsCheckFeatureStatus = "";
        public string JsEnableFeatures = "";
        public string JsDisableFeatures = "";
        public string JsClearMessages = "";
        public string JsDeleteChat = "";
        public string JsFetchMessages = "";
        public string JsSendStateTyping = "";
        public string JsSendStateRecording = "";
        public string JsClearState = "";
        public string JsGetBatteryStatus = "";
        public string JsBlockContact = "";
        public string JsUnblockContact = "";
        public string JsGetAbout = "";
        public string JsGroupChatAddParticipants = "";
        public string JsGroupChatRemoveParticipants = "";
        public string JsGroupChatPromoteParticipants = "";
        public string JsGroupChatDemoteParticipants = "";
        public string JsGroupChatSetSubject = "";
        public string JsGroupChatSetDescription = "";
        public string JsGroupChatSetMessagesAdminsOnly = "";
        public string JsGroupChatSetInfoAdminsOnly = "";
        public string JsGroupChatGetInviteCode = "";
        public string JsGroupChatRevokeInvite = "";
        public string JsGroupChatLeave = "";
        public string JsMessageReload = "";
        public string JsMessageGetQuotedMessage = "";
        public string JsMessageForward = "";
        public string JsMessageDownloadMedia = "";
        public string JsMessageDelete = "";
        public string JsMessageStar = "";
        public string JsMessageUnstar = "";
        public string JsMessageGetInfo = "";
        public string JsMessageGetOrder = "";
        public string JsMessageGetPayment = "";
        public string JsGetProductMetadata = "";
        public string JsToWebpSticker = "";
        public string JsMessageReact = "";
        public string JsQrCode = "";
        public string JsGetCatalogs = "";

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent runs first because SetupForm reads and styles the designer-created
        /// tabs, labels and menu.
        /// </summary>
        public FrmWhatsApp(Account account, dynamic frmMenu)
        {
            InitializeComponent();
            SetupForm(account, frmMenu);
        }

        #endregion

        #region Functions

        /// <summary>
        /// Step is advanced before each stage so the error log names the stage that threw; the
        /// account parameter is used in that message.
        /// </summary>
        private async void SetupForm(Account account, dynamic frmMenu)
        {
            int Step = 0;
            try
            {
                Step = 1;
                this.Account = account;
                this.FrmMenu = frmMenu;


                Step = 2;
                ToolName = ToolCode + " - " + this.Account.Name;
                this.Text = ToolName;
                this.Icon = App.FrmMain.Icon;
                TabAtas.TabVisible = false;

                tabProses.BackColor = this.BackColor;
                TabOutbox.BackColor = this.BackColor; 
                TabInbox.BackColor = this.BackColor; 
                TabLogs.BackColor = this.BackColor;

                LblProgres.BackColor = Aside.BackColor;

                Step = 3;
                string Kode = this.Account.Code + "-" + this.Account.Id;
                // Settings key is Code and Id joined by a hyphen, e.g. Code "WA" and Id 3 give
                // "WA-3"; with no matching plugin setting, a default AppSettings is used,
                // otherwise its Isi JSON is deserialised.
                Pluginsetting ps = App.Pluginsettings.Where(x => x.Kd == Kode).FirstOrDefault();
                Cfg = ps == null ? new AppSettings() : JsonConvert.DeserializeObject<AppSettings>(ps.Isi);


                Step = 4;
                CreateMenus();

                Step = 5;
                // Runs after the settings load because the browser config reads Cfg.IsLoadImage.
                SetupBrowser();

                Step = 6;
                Info = new ClientInfo();

                Log = new(this, DataLog) { Visible = true, Dock = DockStyle.Fill };
                TabLogs.Controls.Add(Log);

                Outbox = new WaOutbox(this) { Visible = true, Dock = DockStyle.Fill, Cfg = Cfg };
                TabOutbox.Controls.Add(Outbox);

                Inbox = new AxInbox(this) { Visible = true, Dock = DockStyle.Fill, Cfg = Cfg };
                TabInbox.Controls.Add(Inbox);

                // isDone is captured by the handler so a tick that arrives while the previous
                // OnTimerAntrian call is still awaiting is skipped; System.Timers.Timer raises
                // Elapsed on thread-pool threads whether or not the last handler finished.
                bool isDone = true;
                TimerAntrian.Elapsed += async (object? sender, ElapsedEventArgs e) =>
                {
                    if (isDone == true)
                    {
                        isDone = false;
                        await OnTimerAntrian(sender, e);
                        isDone = true;
                    }
                };

                // Unlike the queue timer, this handler is attached with no overlap guard.
                TimerSendMessage.Elapsed += OnTimerSendMessage;

                Step = 7;
                // Registers the form in the application-wide lists used for translation and for
                // open browser forms.
                App.TranslateForms.Add(this);
                App.LstFormBrowser.Add(this);

                Step = 8;
                // Called last so the log, inbox and outbox panels already exist and get translated
                // too.
                TranslateForm();
            }
            catch (Exception ex)
            {
                AddLog(string.Format("SetupForm {0} step {1} : {2}", account.Name, Step, ex.Message), "Error", true);
            }
        }

        private void SetupBrowser()
        {
            int Step = 0;
            try
            {
                Step = 1;
                // Built from PathSessions plus the same Code-Id key used for settings, so each
                // account gets its own browser folder.
                RootBrowserFolder = App.PathSessions + this.Account.Code + "-" + this.Account.Id + @"\";
                // AutoInitBrowser is off, so nothing loads here; Start calls InitBrowser
                // explicitly. Image loading follows the account setting.
                ObsalinBrowserConfig bc = new()
                {
                    SessionFolder = RootBrowserFolder,
                    OpeningUrl = UrlUtama,
                    AutoInitBrowser = false,
                    AutoInitDriver = true,
                    AutoOpenDevTools = false,
                    IsDefaultImageDetection = true,
                    IsAllowImages = Cfg.IsLoadImage,
                    DeleteFolderBeforeStart = false,
                    IsDebug = IsDebug,
                    AreDevToolsEnabled = true,
                    AreDefaultContextMenusEnabled = true,
                };

                Browser = new(bc);

                Step = 2;
                Browser.Cfg.UserAgent = bc.UserAgent;

                Step = 3;
                // Handlers are attached before the WebView is added and before Start initialises
                // the browser, so they are in place when the events fire.
                Browser.BrowserInitiated += OnBrowserInitiated;
                Browser.BrowserReady += OnBrowserReady;
                Browser.DriverInitiated += OnDriverInitiated;

                Step = 4;
                this.tabProses.Controls.Add(this.Browser.WebView);
            }
            catch (Exception ex)
            {
                AddLog(string.Format("SetupBrowser step {0} : {1}", Step, ex.Message), "Error", true);
            }
        }

        /// <summary>
        /// Public entry point, called after the form is constructed.
        /// </summary>
        public async void Start()
        {
            int Step = 0;
            try
            {
                Step = 1;
                MainContainer.SelectedTab = MainContainer.TabPages["TabLogs"];

                Step = 2;
                if (IsDebug) SetTreeviewTooltipByTag("Debug", " ");

                Step = 3;
                // Polls every 100 ms for at most 10000 / 100 = 100 rounds, about ten seconds, and
                // leaves the loop as soon as Browser is set.
                int timeInMs = 10000;
                for (int i = 0; i < timeInMs / 100; i++)
                {
                    if (Browser != null) break;
                    await Task.Delay(100);
                }

                Step = 4;
                await Browser.InitBrowser();

                Step = 5;
                // Runs only after InitBrowser has completed.
                GetJs();
            }
            catch (Exception ex)
            {
                AddLog(string.Format("Start step {0} : {1}", Step, ex.Message), "Error", true);
            }
        }

        private void OnBrowserInitiated()
        {

        }

        private void OnBrowserReady()
        {
        }

        private async void OnDriverInitiated()
        {
            int Step = 0;
            try
            {
                Step = 1;
                Driver = Browser.DevToolsContext;

                Step = 2;
                // Page scripts can reach this AxCallback as the host object named bridge; it is
                // registered before InitWhatsApp runs.
                Browser.WebView.CoreWebView2.AddHostObjectToScript("bridge", new AxCallback(this));
                // Messages the page posts arrive in OnWebMessageReceived, which only logs them
                // when debugging.
                Browser.WebView.CoreWebView2.WebMessageReceived += OnWebMessageReceived;

                Step = 3;
                InitWhatsApp();
            }
            catch (Exception ex)
            {
                AddLog(string.Format("OnDriverInitiated step {0} : {1}", Step, ex.Message), "Error", true);
            }
        }

        async void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            // WebMessageAsJson gives the posted message as JSON text.
            string webMessageJson = e.WebMessageAsJson;
            if (IsDebug) AddLog("WebMessageReceived : " + webMessageJson, "Debug");
        }

        /// <summary>
        /// Handler kalo ada Ereror khususnya yang berasal dari Puppetter
        /// </summary>
        public async Task ErrorHandler(Exception ex, string msg, dynamic frmCaller = null)
        {
            // Only errors whose message contains "Cannot read properties of undefined" are treated
            // as a lost page; any other error is just logged, and exceptions raised while handling
            // are swallowed.
            try
            {
                if (ex.Message.Contains("Cannot read properties of undefined"))
                {
                    // Line breaks are removed first so the next replace can join stack frames,
                    // e.g. "a\r\n    at b" becomes "a    at b" and then "a at b".
                    msg = msg.Replace(Environment.NewLine, "").Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
                    msg = msg.Replace("    at", " at");
                    msg = msg.Replace("__puppeteer_evaluation_script__:", "");
                    AddLog(msg, "Error", true);

                    // Without a caller form the error is only logged; with one, the form is
                    // closed, IsWaReady cleared, a warning shown and the page reloaded.
                    if (frmCaller != null)
                    {
                        frmCaller.Close();
                        IsWaReady = false;
                        // The {ToolCode} placeholder in the translated text is replaced with this
                        // tool's code.
                        ShowWarningDialog(ToolName, CT.Current.Disconnected.Replace("{ToolCode}", ToolCode));
                        await ReloadPage();
                    }

                }
                else
                {
                    AddLog(msg, "Error", true);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Does nothing while the log panel has not been created yet.
        /// </summary>
        public void AddLog(string Message, string Category = "Info", bool AddToDebug = true)
        {
            if (this.Log != null) this.Log.AddData(ToolName, Message, Category, AddToDebug);
        }

        /// <summary>
        /// Returns the local path for a media URL, downloading it on the first request; on any
        /// failure the step is logged and an empty string is returned.
        /// </summary>
        public string GetLocalFile(string Url)
        {
            string Result = "";
            int Step = 0;
            try
            {
                Step = 1;

                // Linear scan of the cache with exact string comparison; a hit returns immediately
                // without touching the disk.
                foreach (KeyValuePair<string, string> kp in LstFiles)
                {
                    if (kp.Key == Url) return kp.Value;
                }

                Step = 2;
                // GetDirectoryName on a path ending in a separator returns it without that
                // separator, e.g. Root\downloads\ gives Root\downloads, so a backslash is added
                // back below.
                string folderPath = Path.GetDirectoryName(RootBrowserFolder + @"downloads\");
                if (!Directory.Exists(folderPath)) Directory.CreateDirectory(folderPath);

                Step = 3;
                // Extension comes from the URL's path, e.g. photo.jpg?size=2 gives .jpg; a URL
                // without one gives an empty extension.
                string extension = Path.GetExtension(new Uri(Url).AbsolutePath);
                // File name is the current time to the second in yyyyMMddHHmmss form, a unique id
                // and that extension, so two downloads in the same second keep their own files.
                string path = folderPath + @"\" + DateTime.Now.ToString("yyyyMMddHHmmss") + "-" + IdGenerator.NextId() + extension;

                using (var client = new WebClient())
                {
                    client.DownloadFile(new Uri(Url), path);
                }

                Step = 4;
                // Reached only after the download returned, so a failed download is not cached and
                // is retried on the next call; the scan above ensures the key is new.
                LstFiles.Add(Url, path);

                Step = 5;
                Result = path;
            }
            catch (Exception ex)
            {
                AddLog(string.Format("GetLocalFile step {0} : {1}", Step, ex.Message), "Info", true);
            }
            return Result;
        }

        public void ResetCount()
        {
            CountNewMessage = 0;
        }

        public void SetIndikator(bool value)
        {
            // Invoke runs the update on the form's UI thread, so callers on timer threads can use
            // it; switching off also stops the blinking LED and sets it off.
            this.Invoke(new Action(() =>
            {
                ImgIndikator.Blink = value;
                LblProgres.Text = value ? CT.Current.Worker + " " + CT.Current.On : CT.Current.Worker + " " + CT.Current.Off;
                if (!value) ImgIndikator.On = false;
            }));
        }

        public void SetTreeviewTooltipByTag(string NodeTag, string Nilai)
        {
            try
            {
                // Every node of the side menu is visited and each whose Tag text equals NodeTag
                // gets the tip, not only the first match; any exception is logged, not rethrown.
                List<TreeNode> allNodes = TreeviewHelper.GetAllNodes(this.Aside);
                foreach (TreeNode node in allNodes)
                {
                    if (node.Tag?.ToString() == NodeTag) this.Aside.SetNodeTipsText(node, Nilai);
                }
            }
            catch (Exception ex)
            {
                AddLog("SetTreeviewTooltipByTag : " + ex.Message, "Info");
            }
        }

        public void TranslateForm()
        {
            // Current translation is read once and applied to the tab captions before the panels
            // translate themselves.
            CT c = CT.Current;
            TabOutbox.Text = c.Outbox;
            TabInbox.Text = c.Inbox;
            TabLogs.Text = c.Logs;

            Log?.Translate();
            Inbox?.Translate();
            Outbox?.Translate();
        }

        /// <summary>
        /// Colours several page elements red to see which selectors resolve; each lookup is checked
        /// for null so a missing element is skipped, and any exception is ignored.
        /// </summary>
        public async void TestSetBackground()
        {
            try
            {
                HtmlElement el = await WebView2Helper.FindElementSafe(Driver, "#app > div", false);
                if (el != null) await el.EvaluateFunctionAsync("e => e.style.backgroundColor = 'red'");

                // This call passes an XPath expression with the flag set to true; the other helper
                // calls pass CSS selectors with false.
                HtmlElement el2 = await WebView2Helper.FindElementSafe(Driver, "//div[contains(@class, 'app-wrapper-web')]/following-sibling::div", true);
                if (el2 != null) await el2.EvaluateFunctionAsync("e => e.style.backgroundColor = 'red'");

                HtmlElement el3 = await WebView2Helper.FindElementSafe(Driver, "div[class*='app-wrapper-web']::after", false);
                if (el3 != null) await el3.EvaluateFunctionAsync("e => e.style.backgroundColor = 'red'");

                // Queries the driver directly rather than through the helper.
                HtmlElement el4 = await Driver.QuerySelectorAsync("._1ADa8>div");
                if (el4 != null) await el4.EvaluateFunctionAsync("e => e.style.backgroundColor = 'red'");

                // Matches any of four attribute variants of the intro image, and the match gets a
                // red border rather than a background.
                string INTRO_IMG_SELECTOR = "[data-testid='intro-md-beta-logo-dark'], [data-testid='intro-md-beta-logo-light'], [data-asset-intro-image-light='true'], [data-asset-intro-image-dark='true']";
                HtmlElement elIntro = await WebView2Helper.FindElementSafe(Driver, INTRO_IMG_SELECTOR, false);
                if (elIntro != null) await elIntro.EvaluateFunctionAsync("e => e.style.borderColor = 'red'");

            }
            catch
            {

            }
        }

        #endregion
    }
}

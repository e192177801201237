/*
 * Logging in to the WhatsApp Web stand-in through the browser stand-in (chromium), as Program and
 * FrmMain start the account window: QR, scan, reload, the linked start, the page's events reaching
 * AxCallback, and the cases InitWhatsApp and InitScript check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using Xunit;

namespace Obsalin.Tests
{
    public class BrowserTests
    {
        /// <summary>
        /// One client is shared by all tests; relative paths such as wa/scan resolve against its
        /// base address, the host the third test also maps web.whatsapp.com to.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:5080/") };

        /// <summary>
        /// Starts the account window as FrmMain.OpenAccount does, with its sessions in a new
        /// folder, its handle made but unshown, so that no RabbitMQ consumer starts (its connection
        /// thread blocks the test runner's unloading); with assets, the server's answer to the
        /// scripts' request is taken to be that list; make builds the window instead of FrmWhatsApp.
        /// </summary>
        internal static FrmWhatsApp Start(out string sessions, List<Asset> assets = null, Func<Account, FrmWhatsApp> make = null)
        {
            App.Load();
            // Clearing after Load drops any cached answer from an earlier test; when assets is
            // null the AssetWhatsApp key stays unset and the real request is made.
            App.LstCache.Clear();
            if (assets != null) App.LstCache["AssetWhatsApp"] = new RsApi<List<Asset>> { Data = assets };
            // A GUID folder per call keeps each test's sessions and browser profile apart; the
            // trailing slash matters because callers append relative paths such as
            // WA-1/Session.json straight onto it.
            sessions = Path.Combine(Path.GetTempPath(), "obsalin-" + Guid.NewGuid().ToString("N")) + "/";
            App.PathSessions = sessions;
            // The first test looks for this account's files under WA-1 in the session folder and
            // under key 1 in the server's qrcodes map.
            return Open(new Account { Id = "1", Code = "WA", Name = "Team #1" }, make);
        }

        /// <summary>
        /// Also used on its own to reopen an account; App.PathSessions still holds the folder Start
        /// set, so the reopened window finds the earlier session.
        /// </summary>
        internal static FrmWhatsApp Open(Account account, Func<Account, FrmWhatsApp> make = null)
        {
            var frm = make?.Invoke(account) ?? new FrmWhatsApp(account, new FrmMain());
            // Reading Handle creates the native window without showing the form; frm.Start only
            // runs after that.
            _ = frm.Handle;
            frm.Start();
            return frm;
        }

        /// <summary>
        /// ToList takes a copy of the log before searching; any category counts and the text only
        /// has to be a substring.
        /// </summary>
        internal static bool Logged(FrmWhatsApp frm, string text) => frm.DataLog.ToList().Any(l => l.Message.Contains(text));

        /// <summary>
        /// Blocks on Result and gives false on a status that isn't a success instead of throwing,
        /// so callers wrap it in Assert.True.
        /// </summary>
        internal static bool Post(string path, object body)
        {
            // The body goes through JObject.FromObject, so an anonymous object such as new { } is
            // posted as an empty JSON object.
            var content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            return Http.PostAsync(path, content).Result.IsSuccessStatusCode;
        }

        /// <summary>Waits until the page shows an element the CSS selector finds.</summary>
        internal static void WaitPage(FrmWhatsApp frm, string selector)
        {
            Dialogs.Pump(() =>
            {
                // A lookup that throws counts as not found, so an error while the page is still
                // loading doesn't end the wait early.
                try { return Dialogs.Await(WebView2Helper.FindElementSafe(frm.Driver, selector, false)) != null; }
                catch (Exception) { return false; }
            }, 60000);
        }

        /// <summary>The phone scans the QR code the page shows; the page then shows the chats.</summary>
        internal static void Scan(FrmWhatsApp frm)
        {
            // The scan is posted only once the QR canvas is on the page, and the h1 is then
            // awaited as the sign that the chats are shown.
            WaitPage(frm, "canvas[aria-label='Scan me!']");
            Assert.True(Post("wa/scan", new { }));
            WaitPage(frm, "h1");
        }

        internal static void WaitReady(FrmWhatsApp frm)
        {
            // Ready needs both: the IsWaReady flag and the StartListenBroadcast text in the log,
            // within 60 s.
            Dialogs.Pump(() => frm.IsWaReady && Logged(frm, CT.Current.StartListenBroadcast), 60000);
        }

        private static void Idle(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            // Pump's limit is set 1 s past the end time so that the clock, not the limit, ends the
            // wait; Idle(35000) pumps for about 35 s under a 36 s limit.
            Dialogs.Pump(() => DateTime.Now > end, ms + 1000);
        }

        /// <summary>True while a chromium process runs with a profile in the folder.</summary>
        internal static bool BrowserRuns(string folder)
        {
            // Linux only: it reads /proc/<pid>/cmdline for every process and looks for the folder
            // without its trailing slash; a process that has gone or can't be read is skipped by
            // the catch.
            return Directory.GetDirectories("/proc").Any(dir =>
            {
                try { return File.ReadAllText(dir + "/cmdline").Contains(folder.TrimEnd('/')); }
                catch (Exception) { return false; }
            });
        }

        internal static void Click(FrmWhatsApp frm, int pageIndex)
        {
            // Find searches nested controls by name and [0] throws when there is no Aside; First
            // throws when no node maps to pageIndex.
            UINavMenu aside = (UINavMenu)frm.Controls.Find("Aside", true)[0];
            TreeNode node = TreeviewHelper.GetAllNodes(aside).First(n => aside.GetPageIndex(n) == pageIndex);
            // OnNodeMouseClick is protected on TreeView, so reflection raises the same event a
            // left click would, with no visible window and no real mouse input.
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(aside, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
        }

        [Fact]
        public void FirstStartShowsTheQrThenScanAndReloadReachReadyAndTheLinkedStartNeedsNoQr()
        {
            var frm = Start(out string sessions);
            try
            {
                // With a fresh session folder the log has to reach auth_failure within 90 s, the
                // QR prompt must have been logged, and the window must not be ready.
                Dialogs.Pump(() => Logged(frm, "auth_failure"), 90000);
                Assert.True(Logged(frm, CT.Current.ScanQr));
                Assert.False(frm.IsWaReady);
                var crm = JObject.Parse(File.ReadAllText(Path.Combine(Dialogs.Root(), "stubs/server/state/crm.json")));
                Assert.StartsWith("data:image/png;base64,", (string)crm["qrcodes"]["1"]);

                // After the scan, the menu page with index 143 is clicked before waiting for
                // ready.
                Scan(frm);
                Click(frm, 143);
                WaitReady(frm);
                // All four session keys must be non-empty once ready; the second start below
                // reuses this folder.
                var session = JObject.Parse(File.ReadAllText(sessions + "WA-1/Session.json"));
                Assert.All(new[] { "WABrowserId", "WASecretBundle", "WAToken1", "WAToken2" }, key => Assert.NotEmpty((string)session[key]));
                Assert.Equal("Obsalin Team", frm.Info.pushname);
                Assert.Equal("6281200000001@c.us", frm.Info.wid._serialized);
                Assert.True(Logged(frm, CT.Current.ToolReady.Replace("{ToolCode}", frm.ToolCode)));
                // Once ready, the Outbox's tab page must be the selected tab of MainContainer.
                Assert.Same(frm.Outbox.Parent, ((TabControl)frm.Controls.Find("MainContainer", true)[0]).SelectedTab);
                Assert.Equal(CT.Current.Worker + " " + CT.Current.On, frm.Controls.Find("LblProgres", true)[0].Text);

                // Checked before Stop, so the wait after the finally block sees a browser that
                // really ends.
                Assert.True(BrowserRuns(sessions));
            }
            finally { frm.Stop(); }
            // The second window is opened only after the first chromium has left, so the two never
            // share the profile folder at the same time.
            Dialogs.Pump(() => !BrowserRuns(sessions), 15000);

            // Same Account and same session folder: this start must reach ready with AuthSuccess
            // logged and no QR prompt.
            var again = Open(frm.Account);
            try
            {
                WaitReady(again);
                Assert.True(Logged(again, CT.Current.AuthSuccess));
                Assert.False(Logged(again, CT.Current.ScanQr));
            }
            finally { again.Stop(); }
        }

        [Fact]
        public void AMessageTheStoreRaisesReachesAxCallback()
        {
            var frm = Start(out _);
            try
            {
                Scan(frm);
                WaitReady(frm);
                // After its page 142 node is clicked the window must be in debug mode; the
                // Debug-category log line awaited below depends on it.
                Click(frm, 142);
                Assert.True(frm.IsDebug);
                // A GUID in the body makes the log match unique to this run.
                string body = "Halo " + Guid.NewGuid().ToString("N");
                Assert.True(Post("wa/incoming", new { from = "6281234567890@c.us", body }));
                // Uses Pump's default limit; the message has to reach onAddMessageEvent and be
                // logged in Debug with the body.
                Dialogs.Pump(() => frm.DataLog.ToList().Any(l => l.Category == "Debug" && l.Message.StartsWith("onAddMessageEvent 1 :") && l.Message.Contains(body)));
                // The logged sender is the from id without its @c.us suffix.
                Assert.True(Logged(frm, "message_create -- Received from 6281234567890 - " + body));
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void APageWithoutQrOrReadyMarkerKeepsCheckingAndNeverAuthenticates()
        {
            // The environment variable is process-wide: web.whatsapp.com is pointed at the
            // server's file path for this test only, and the finally block puts the wa mapping
            // back for later tests.
            Environment.SetEnvironmentVariable("WEBVIEW2_SITE_MAP", "web.whatsapp.com=http://127.0.0.1:5080/file/");
            // Set to null first so that frm?.Stop() in the finally block still works if Start
            // throws.
            FrmWhatsApp frm = null;
            try
            {
                frm = Start(out _);
                Dialogs.Pump(() => Logged(frm, CT.Current.CheckQr), 30000);
                // Idles 35 s after the first CheckQr line to show that the checking goes on
                // without ever logging a QR prompt, a failure or a success.
                Idle(35000);
                Assert.False(Logged(frm, CT.Current.ScanQr));
                Assert.False(Logged(frm, "auth_failure"));
                Assert.False(Logged(frm, CT.Current.AuthSuccess));
                Assert.False(frm.IsWaReady);
            }
            finally
            {
                Environment.SetEnvironmentVariable("WEBVIEW2_SITE_MAP", "web.whatsapp.com=http://127.0.0.1:5080/wa/");
                frm?.Stop();
            }
        }

        [Fact]
        public void WithoutTheServersScriptsInitScriptStopsBeforeReady()
        {
            // An empty asset list stands in for the server's answer, so InitScript gets no
            // scripts; its step 4 log line is awaited and the window must stay not ready.
            var frm = Start(out _, new List<Asset>());
            try
            {
                Scan(frm);
                Dialogs.Pump(() => Logged(frm, "InitScript step 4 :"), 60000);
                Assert.False(frm.IsWaReady);
                Assert.False(Logged(frm, CT.Current.ToolReady.Replace("{ToolCode}", frm.ToolCode)));
            }
            finally { frm.Stop(); }
        }
    }
}

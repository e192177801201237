/*
 * The account's browser: the WebView2 control, its DevTools context (DevToolsContext) once the driver is up, and
 * the events that tell the form each stage.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public class AxBrowser
    {
        public Microsoft.Web.WebView2.WinForms.WebView2 WebView;
        public WebView2DevToolsContext DevToolsContext;
        public ObsalinBrowserConfig Cfg;

        public event Action BrowserInitiated;
        public event Action BrowserReady;
        public event Action DriverInitiated;

        /// <summary>
        /// Makes the control, filling its parent; the browser starts here only with
        /// AutoInitBrowser, otherwise when InitBrowser is called.
        /// </summary>
        public AxBrowser(ObsalinBrowserConfig cfg)
        {
            Cfg = cfg;
            WebView = new Microsoft.Web.WebView2.WinForms.WebView2 { Dock = DockStyle.Fill };
            if (Cfg.AutoInitBrowser) _ = InitBrowser();
        }

        /// <summary>
        /// Starts the browser on the session folder, applies the settings and raises
        /// BrowserInitiated; with AutoInitDriver the DevTools context follows (DriverInitiated);
        /// BrowserReady comes last.
        /// </summary>
        public async Task InitBrowser()
        {
            if (Cfg.DeleteFolderBeforeStart && Directory.Exists(Cfg.SessionFolder)) Directory.Delete(Cfg.SessionFolder, true);
            Directory.CreateDirectory(Cfg.SessionFolder);
            var env = await CoreWebView2Environment.CreateAsync(null, Cfg.SessionFolder);
            await WebView.EnsureCoreWebView2Async(env);
            CoreWebView2Settings settings = WebView.CoreWebView2.Settings;
            settings.AreDevToolsEnabled = Cfg.AreDevToolsEnabled;
            settings.AreDefaultContextMenusEnabled = Cfg.AreDefaultContextMenusEnabled;
            if (!string.IsNullOrEmpty(Cfg.UserAgent)) settings.UserAgent = Cfg.UserAgent;
            BrowserInitiated?.Invoke();

            if (Cfg.AutoInitDriver)
            {
                DevToolsContext = await WebView.CoreWebView2.CreateDevToolsContextAsync();
                DriverInitiated?.Invoke();
            }
            BrowserReady?.Invoke();
        }

        /// <summary>
        /// Loads the address and completes when the page has loaded.
        /// </summary>
        public Task NavigateToAsync(string url)
        {
            return NavigateAndWaitAsync(url, Timeout.Infinite);
        }

        /// <summary>
        /// Loads the address and completes when the page has loaded or after timeoutMs, whichever
        /// comes first.
        /// </summary>
        public async Task NavigateAndWaitAsync(string url, int timeoutMs)
        {
            var loaded = new TaskCompletionSource<bool>();
            void completed(object sender, CoreWebView2NavigationCompletedEventArgs e) => loaded.TrySetResult(e.IsSuccess);
            CoreWebView2 core = WebView.CoreWebView2;
            core.NavigationCompleted += completed;
            try
            {
                core.Navigate(url);
                await Task.WhenAny(loaded.Task, Task.Delay(timeoutMs));
            }
            finally
            {
                core.NavigationCompleted -= completed;
            }
        }

        /// <summary>
        /// Closes the browser; the control goes with it.
        /// </summary>
        public void DisposeBrowser()
        {
            DevToolsContext = null;
            WebView.Dispose();
        }
    }
}

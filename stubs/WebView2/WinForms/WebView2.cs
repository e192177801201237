/*
 * Stand-in for Microsoft.Web.WebView2.WinForms, which needs Windows and the Edge runtime; the work
 * is handed to PuppeteerSharp driving Debian's chromium headless, with the account's session
 * folder as profile.
 * Holds the WebView2 control: a plain WinForms Control that the program adds to a tab page, with
 * the CoreWebView2 it gets once initialised, EnsureCoreWebView2Async to start the browser on an
 * environment (the user data folder), Stop, and Dispose, which ends the browser process.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        /// <summary>
        /// The browser behind the control; null until EnsureCoreWebView2Async has completed.
        /// </summary>
        public CoreWebView2 CoreWebView2 { get; internal set; }

        /// <summary>
        /// Starts the browser with the environment's user data folder as profile and sets
        /// CoreWebView2. Null takes a default environment.
        /// </summary>
        public async Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            if (CoreWebView2 != null) return;
            environment = environment ?? await CoreWebView2Environment.CreateAsync();
            CoreWebView2 = await CoreWebView2.StartAsync(environment);
        }

        /// <summary>
        /// Stops the page load in progress.
        /// </summary>
        public void Stop()
        {
            CoreWebView2?.Stop();
        }

        /// <summary>
        /// Closes the browser and ends its process.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            var browser = CoreWebView2?.Browser;
            CoreWebView2 = null;
            if (disposing && browser != null)
            {
                try
                {
                    if (!Task.Run(() => browser.CloseAsync()).Wait(5000)) browser.Process?.Kill();
                }
                catch (Exception)
                {
                }
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Stand-in for Microsoft.Web.WebView2.WinForms, which needs Windows and the Edge runtime; the later
 * issue hands the work to PuppeteerSharp driving Debian's chromium headless, with the account's
 * session folder as profile.
 * Holds the WebView2 control: a plain WinForms Control that the program adds to a tab page, with
 * the CoreWebView2 it gets once initialised, EnsureCoreWebView2Async to start the browser on an
 * environment (the user data folder) and Stop.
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
        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            throw new NotImplementedException("WebView2 stand-in: EnsureCoreWebView2Async is not implemented yet.");
        }

        /// <summary>
        /// Stops the page load in progress.
        /// </summary>
        public void Stop()
        {
            throw new NotImplementedException("WebView2 stand-in: Stop is not implemented yet.");
        }
    }
}

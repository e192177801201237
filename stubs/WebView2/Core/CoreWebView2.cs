/*
 * Stand-in for Microsoft.Web.WebView2.Core, which needs Windows and the Edge runtime; the later
 * issue hands the work to PuppeteerSharp driving Debian's chromium headless.
 * Holds CoreWebView2, the browser behind the WebView2 control: host objects for page scripts
 * (chrome.webview.hostObjects), the WebMessageReceived and NavigationCompleted events, navigation,
 * the current Source, Stop and the Settings the program's browser config sets.
 */
using System;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2
    {
        internal CoreWebView2()
        {
        }

        /// <summary>
        /// Settings applied to the page; plain values until the browser reads them.
        /// </summary>
        public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();

        /// <summary>
        /// Raised when the page calls chrome.webview.postMessage.
        /// </summary>
        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;

        /// <summary>
        /// Raised when a navigation has finished, successfully or not.
        /// </summary>
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        internal void OnWebMessageReceived(CoreWebView2WebMessageReceivedEventArgs e)
        {
            WebMessageReceived?.Invoke(this, e);
        }

        internal void OnNavigationCompleted(CoreWebView2NavigationCompletedEventArgs e)
        {
            NavigationCompleted?.Invoke(this, e);
        }

        /// <summary>
        /// The address of the page shown now.
        /// </summary>
        public string Source
        {
            get { throw new NotImplementedException("WebView2 stand-in: Source is not implemented yet."); }
        }

        /// <summary>
        /// Makes chrome.webview.hostObjects.&lt;name&gt;.&lt;method&gt;(…) in page scripts call
        /// that method of rawObject; each call returns a promise.
        /// </summary>
        public void AddHostObjectToScript(string name, object rawObject)
        {
            throw new NotImplementedException("WebView2 stand-in: AddHostObjectToScript is not implemented yet.");
        }

        /// <summary>
        /// Starts loading uri; NavigationCompleted tells when it has finished.
        /// </summary>
        public void Navigate(string uri)
        {
            throw new NotImplementedException("WebView2 stand-in: Navigate is not implemented yet.");
        }

        /// <summary>
        /// Shows htmlContent as the page.
        /// </summary>
        public void NavigateToString(string htmlContent)
        {
            throw new NotImplementedException("WebView2 stand-in: NavigateToString is not implemented yet.");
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

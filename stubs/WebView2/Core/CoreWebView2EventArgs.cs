/*
 * Stand-in for Microsoft.Web.WebView2.Core, which needs Windows and the Edge runtime.
 * Holds the event arguments of CoreWebView2's events: the posted message of WebMessageReceived
 * (as JSON text) and the outcome of NavigationCompleted.
 */
using System;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2WebMessageReceivedEventArgs : EventArgs
    {
        internal CoreWebView2WebMessageReceivedEventArgs(string webMessageAsJson)
        {
            WebMessageAsJson = webMessageAsJson;
        }

        /// <summary>
        /// The message the page passed to chrome.webview.postMessage, as JSON text.
        /// </summary>
        public string WebMessageAsJson { get; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        internal CoreWebView2NavigationCompletedEventArgs(bool isSuccess)
        {
            IsSuccess = isSuccess;
        }

        /// <summary>
        /// True when the page loaded.
        /// </summary>
        public bool IsSuccess { get; }
    }
}

/*
 * Stand-in for Microsoft.Web.WebView2.Core.DevToolsProtocolExtension (the WebView2 DevTools
 * protocol wrapper), which needs Windows and the Edge runtime; the call goes to chromium through
 * PuppeteerSharp's DevTools session of the page.
 * Holds GetDevToolsProtocolHelper on CoreWebView2 and, of the protocol, only Network's
 * ClearBrowserCacheAsync, for clearing the browser cache.
 */
using System;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core.DevToolsProtocolExtension
{
    public static class CoreWebView2DevToolsExtensions
    {
        public static DevToolsProtocolHelper GetDevToolsProtocolHelper(this CoreWebView2 coreWebView2)
        {
            if (coreWebView2 == null) throw new ArgumentNullException(nameof(coreWebView2));
            return new DevToolsProtocolHelper(coreWebView2);
        }
    }

    public class DevToolsProtocolHelper
    {
        internal DevToolsProtocolHelper(CoreWebView2 coreWebView2)
        {
            Network = new Network(coreWebView2);
        }

        public Network Network { get; }
    }

    /// <summary>
    /// The protocol's Network domain.
    /// </summary>
    public class Network
    {
        private readonly CoreWebView2 _coreWebView2;

        internal Network(CoreWebView2 coreWebView2)
        {
            _coreWebView2 = coreWebView2;
        }

        /// <summary>
        /// Empties the browser cache of the profile.
        /// </summary>
        public Task ClearBrowserCacheAsync()
        {
            return _coreWebView2.Page.Client.SendAsync("Network.clearBrowserCache");
        }
    }
}

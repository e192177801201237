/*
 * Stand-in for WebView2.DevTools.Dom, which needs Windows and the Edge runtime; the context drives
 * the page the CoreWebView2 shows through PuppeteerSharp.
 * Holds CreateDevToolsContextAsync, the extension method that makes a WebView2DevToolsContext for
 * a CoreWebView2.
 */
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;

namespace WebView2.DevTools.Dom
{
    public static class CoreWebView2Extensions
    {
        public static Task<WebView2DevToolsContext> CreateDevToolsContextAsync(this CoreWebView2 coreWebView2)
        {
            return Task.FromResult(new WebView2DevToolsContext(coreWebView2));
        }
    }
}

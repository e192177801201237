/*
 * Stand-in for WebView2.DevTools.Dom, which needs Windows and the Edge runtime; the later issue
 * attaches PuppeteerSharp to the page shown by the CoreWebView2.
 * Holds CreateDevToolsContextAsync, the extension method that makes a WebView2DevToolsContext for
 * a CoreWebView2.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;

namespace WebView2.DevTools.Dom
{
    public static class CoreWebView2Extensions
    {
        public static Task<WebView2DevToolsContext> CreateDevToolsContextAsync(this CoreWebView2 coreWebView2)
        {
            throw new NotImplementedException("WebView2 stand-in: CreateDevToolsContextAsync is not implemented yet.");
        }
    }
}

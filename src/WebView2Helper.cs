/*
 * Element look-ups on the page that answer null instead of throwing, and clearing the browser's
 * cache.
 */
using System;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public static class WebView2Helper
    {
        public static Task<HtmlElement> FindElementSafe(WebView2DevToolsContext driver, string selector, bool isXPath)
        {
            throw new NotImplementedException();
        }

        public static Task<HtmlElement> WaitElementSafe(WebView2DevToolsContext driver, string selector, bool isXPath, int timeoutMs)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the address the browser showed, to go back to it.
        /// </summary>
        public static Task<string> ClearCache(Microsoft.Web.WebView2.WinForms.WebView2 webView)
        {
            throw new NotImplementedException();
        }
    }
}

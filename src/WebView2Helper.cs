/*
 * Element look-ups on the page that answer null instead of throwing, and clearing the browser's
 * cache.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core.DevToolsProtocolExtension;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public static class WebView2Helper
    {
        /// <summary>
        /// The first element the CSS selector, or with isXPath the XPath expression, finds; null
        /// when none does or the page cannot be asked.
        /// </summary>
        public static async Task<HtmlElement> FindElementSafe(WebView2DevToolsContext driver, string selector, bool isXPath)
        {
            try
            {
                return await driver.QuerySelectorAsync(isXPath ? "xpath/" + selector : selector);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Looks for the element every half second until it is there or timeoutMs has passed, then
        /// answers it or null.
        /// </summary>
        public static async Task<HtmlElement> WaitElementSafe(WebView2DevToolsContext driver, string selector, bool isXPath, int timeoutMs)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (true)
            {
                HtmlElement element = await FindElementSafe(driver, selector, isXPath);
                if (element != null || DateTime.Now >= end) return element;
                await Task.Delay(500);
            }
        }

        /// <summary>
        /// Returns the address the browser showed, to go back to it; empty when the cache could not
        /// be cleared.
        /// </summary>
        public static async Task<string> ClearCache(Microsoft.Web.WebView2.WinForms.WebView2 webView)
        {
            try
            {
                string url = webView.CoreWebView2.Source;
                await webView.CoreWebView2.GetDevToolsProtocolHelper().Network.ClearBrowserCacheAsync();
                return url;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}

/*
 * Stand-in for Microsoft.Web.WebView2.Core, which needs Windows and the Edge runtime.
 * Holds CoreWebView2Settings: the three settings the program's browser config carries (dev tools,
 * default context menus, user agent), kept as plain values for the browser to apply.
 */
namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Settings
    {
        public bool AreDevToolsEnabled { get; set; } = true;

        public bool AreDefaultContextMenusEnabled { get; set; } = true;

        /// <summary>
        /// User agent sent with requests; null keeps the browser's own.
        /// </summary>
        public string UserAgent { get; set; }
    }
}

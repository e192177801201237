/*
 * Stand-in for Microsoft.Web.WebView2.Core, which needs Windows and the Edge runtime.
 * Holds CoreWebView2Environment: the folder of chromium (null: /usr/bin) and the user data
 * folder (profile) it uses; CreateAsync only records the two folders, the browser starts in
 * WebView2.EnsureCoreWebView2Async.
 */
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Environment
    {
        private CoreWebView2Environment(string browserExecutableFolder, string userDataFolder)
        {
            BrowserExecutableFolder = browserExecutableFolder;
            UserDataFolder = userDataFolder;
        }

        /// <summary>
        /// Folder of the browser to run; null takes the installed one.
        /// </summary>
        public string BrowserExecutableFolder { get; }

        /// <summary>
        /// Profile folder: cookies, local storage and cache of the session live here.
        /// </summary>
        public string UserDataFolder { get; }

        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null)
        {
            return Task.FromResult(new CoreWebView2Environment(browserExecutableFolder, userDataFolder));
        }
    }
}

/*
 * The account's browser: the WebView2 control, its DevTools context (Ct) once the driver is up, and
 * the events that tell the form each stage.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.WinForms;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public class AxBrowser
    {
        public Microsoft.Web.WebView2.WinForms.WebView2 WebView;
        public WebView2DevToolsContext Ct;
        public ObsalinBrowserConfig Cfg;

        public event Action BrowserInitiated;
        public event Action BrowserReady;
        public event Action DriverInitiated;

        public AxBrowser(ObsalinBrowserConfig cfg)
        {
            throw new NotImplementedException();
        }

        public Task InitBrowser()
        {
            throw new NotImplementedException();
        }

        public Task NavigateToAsync(string url)
        {
            throw new NotImplementedException();
        }

        public Task NavigateAndWaitAsync(string url, int timeoutMs)
        {
            throw new NotImplementedException();
        }

        public void DisposeBrowser()
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Stand-in for WebView2.DevTools.Dom, which needs Windows and the Edge runtime; the later issue
 * backs it with PuppeteerSharp.
 * Holds JavascriptHandle, a reference to a value that stays in the page, and HtmlElement, a
 * handle to a page element: running a script function on it (the element is the first argument)
 * and clicking it.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace WebView2.DevTools.Dom
{
    public class JavascriptHandle
    {
        internal JavascriptHandle()
        {
        }

        /// <summary>
        /// Calls the script function with this handle's value as first argument, then args, and
        /// returns its result as JSON.
        /// </summary>
        public Task<JToken> EvaluateFunctionAsync(string script, params object[] args)
        {
            throw new NotImplementedException("WebView2 stand-in: JavascriptHandle.EvaluateFunctionAsync is not implemented yet.");
        }
    }

    public class HtmlElement : JavascriptHandle
    {
        internal HtmlElement()
        {
        }

        /// <summary>
        /// Scrolls the element into view and clicks its centre.
        /// </summary>
        public Task ClickAsync()
        {
            throw new NotImplementedException("WebView2 stand-in: HtmlElement.ClickAsync is not implemented yet.");
        }
    }
}

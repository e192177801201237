/*
 * Stand-in for WebView2.DevTools.Dom, the DOM and script library over WebView2's DevTools
 * protocol, which needs Windows and the Edge runtime; the later issue hands the work to
 * PuppeteerSharp driving Debian's chromium.
 * Holds WebView2DevToolsContext, the page driver the program keeps as Driver: running script
 * functions and expressions (arguments and results cross as Json.NET JSON; a result comes back as
 * a JToken, converted to the asked type), waiting for an expression to turn truthy, querying one
 * element (a CSS selector, or an XPath after "xpath/") and disposing.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json.Linq;

namespace WebView2.DevTools.Dom
{
    public class WebView2DevToolsContext
    {
        internal WebView2DevToolsContext(CoreWebView2 coreWebView2)
        {
            CoreWebView2 = coreWebView2 ?? throw new ArgumentNullException(nameof(coreWebView2));
        }

        /// <summary>
        /// The browser this context drives.
        /// </summary>
        internal CoreWebView2 CoreWebView2 { get; }

        /// <summary>
        /// Calls the script function (its source text) with args and returns its result as JSON.
        /// </summary>
        public Task<JToken> EvaluateFunctionAsync(string script, params object[] args)
        {
            throw new NotImplementedException("WebView2 stand-in: EvaluateFunctionAsync is not implemented yet.");
        }

        /// <summary>
        /// Calls the script function with args; its JSON result is converted to T.
        /// </summary>
        public Task<T> EvaluateFunctionAsync<T>(string script, params object[] args)
        {
            throw new NotImplementedException("WebView2 stand-in: EvaluateFunctionAsync<T> is not implemented yet.");
        }

        /// <summary>
        /// Evaluates the script expression and returns its value as JSON.
        /// </summary>
        public Task<JToken> EvaluateExpressionAsync(string script)
        {
            throw new NotImplementedException("WebView2 stand-in: EvaluateExpressionAsync is not implemented yet.");
        }

        /// <summary>
        /// Evaluates the script expression and returns a handle to its value, which stays in the page.
        /// </summary>
        public Task<JavascriptHandle> EvaluateExpressionHandleAsync(string script)
        {
            throw new NotImplementedException("WebView2 stand-in: EvaluateExpressionHandleAsync is not implemented yet.");
        }

        /// <summary>
        /// Waits until the script expression is truthy and returns a handle to its value; fails
        /// when options.Timeout passes first.
        /// </summary>
        public Task<JavascriptHandle> WaitForExpressionAsync(string script, WaitForFunctionOptions options = null)
        {
            throw new NotImplementedException("WebView2 stand-in: WaitForExpressionAsync is not implemented yet.");
        }

        /// <summary>
        /// First element matching selector, or null when none does. A selector starting with
        /// "xpath/" is an XPath expression, any other a CSS selector.
        /// </summary>
        public Task<HtmlElement> QuerySelectorAsync(string selector)
        {
            throw new NotImplementedException("WebView2 stand-in: QuerySelectorAsync is not implemented yet.");
        }

        /// <summary>
        /// Lets go of the page connection; the browser itself stays.
        /// </summary>
        public Task DisposeAsync()
        {
            throw new NotImplementedException("WebView2 stand-in: DisposeAsync is not implemented yet.");
        }
    }
}

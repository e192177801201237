/*
 * Stand-in for WebView2.DevTools.Dom, the DOM and script library over WebView2's DevTools
 * protocol, which needs Windows and the Edge runtime; the work is handed to PuppeteerSharp driving
 * the CoreWebView2's page in Debian's chromium.
 * Holds WebView2DevToolsContext, the page driver the program keeps as Driver: running script
 * functions and expressions (arguments and results cross as Json.NET JSON; a result comes back as
 * a JToken, converted to the asked type), waiting for an expression to turn truthy, querying one
 * element (a CSS selector, or an XPath after "xpath/") and disposing.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json.Linq;
using PuppeteerSharp;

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

        private IPage Page => CoreWebView2.Page;

        private Task<string> CallAsync(string script, object[] args)
        {
            return Page.EvaluateFunctionAsync<string>(Json.CallFunction, Json.Source(script), Json.Arguments(args));
        }

        /// <summary>
        /// Calls the script function (its source text) with args and returns its result as JSON.
        /// </summary>
        public async Task<JToken> EvaluateFunctionAsync(string script, params object[] args)
        {
            return Json.Parse(await CallAsync(script, args).ConfigureAwait(false));
        }

        /// <summary>
        /// Calls the script function with args; its JSON result is converted to T.
        /// </summary>
        public async Task<T> EvaluateFunctionAsync<T>(string script, params object[] args)
        {
            return Json.Convert<T>(await CallAsync(script, args).ConfigureAwait(false));
        }

        /// <summary>
        /// Evaluates the script expression and returns its value as JSON.
        /// </summary>
        public async Task<JToken> EvaluateExpressionAsync(string script)
        {
            return Json.Parse(await Page.EvaluateFunctionAsync<string>(Json.EvaluateExpression, script).ConfigureAwait(false));
        }

        /// <summary>
        /// Evaluates the script expression and returns a handle to its value, which stays in the page.
        /// </summary>
        public async Task<JavascriptHandle> EvaluateExpressionHandleAsync(string script)
        {
            return new JavascriptHandle(await Page.EvaluateExpressionHandleAsync(script).ConfigureAwait(false));
        }

        /// <summary>
        /// Waits until the script expression is truthy and returns a handle to its value; fails
        /// when options.Timeout passes first.
        /// </summary>
        public async Task<JavascriptHandle> WaitForExpressionAsync(string script, WaitForFunctionOptions options = null)
        {
            var wait = new PuppeteerSharp.WaitForFunctionOptions { Timeout = (options ?? new WaitForFunctionOptions()).Timeout };
            return new JavascriptHandle(await Page.WaitForExpressionAsync(script, wait).ConfigureAwait(false));
        }

        /// <summary>
        /// First element matching selector, or null when none does. A selector starting with
        /// "xpath/" is an XPath expression, any other a CSS selector.
        /// </summary>
        public async Task<HtmlElement> QuerySelectorAsync(string selector)
        {
            IElementHandle element = await Page.QuerySelectorAsync(selector).ConfigureAwait(false);
            return element == null ? null : new HtmlElement(element);
        }

        /// <summary>
        /// Lets go of the context. The page connection belongs to the WebView2 control, which
        /// closes it with the browser, so the context holds nothing of its own to release.
        /// </summary>
        public Task DisposeAsync()
        {
            return Task.CompletedTask;
        }
    }
}

/*
 * Stand-in for WebView2.DevTools.Dom, which needs Windows and the Edge runtime; backed by
 * PuppeteerSharp's handles.
 * Holds JavascriptHandle, a reference to a value that stays in the page, and HtmlElement, a
 * handle to a page element: running a script function on it (the element is the first argument)
 * and clicking it.
 */
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using PuppeteerSharp;

namespace WebView2.DevTools.Dom
{
    public class JavascriptHandle
    {
        internal readonly IJSHandle Handle;

        internal JavascriptHandle(IJSHandle handle)
        {
            Handle = handle;
        }

        /// <summary>
        /// Calls the script function with this handle's value as first argument, then args, and
        /// returns its result as JSON.
        /// </summary>
        public async Task<JToken> EvaluateFunctionAsync(string script, params object[] args)
        {
            return Json.Parse(await Handle.EvaluateFunctionAsync<string>(Json.CallFunctionOn, Json.Source(script), Json.Arguments(args)).ConfigureAwait(false));
        }
    }

    public class HtmlElement : JavascriptHandle
    {
        internal HtmlElement(IElementHandle element) : base(element)
        {
        }

        /// <summary>
        /// Scrolls the element into view and clicks its centre.
        /// </summary>
        public Task ClickAsync()
        {
            return ((IElementHandle)Handle).ClickAsync();
        }
    }
}

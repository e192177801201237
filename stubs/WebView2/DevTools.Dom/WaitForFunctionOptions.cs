/*
 * Stand-in for WebView2.DevTools.Dom, which needs Windows and the Edge runtime.
 * Holds WaitForFunctionOptions, the options of WebView2DevToolsContext.WaitForExpressionAsync:
 * how long to wait.
 */
namespace WebView2.DevTools.Dom
{
    public class WaitForFunctionOptions
    {
        /// <summary>
        /// Milliseconds to wait before giving up; 0 waits without limit.
        /// </summary>
        public int Timeout { get; set; } = 30000;
    }
}

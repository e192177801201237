/*
 * Stand-in for Microsoft.Web.WebView2.Core, which needs Windows and the Edge runtime; the work is
 * handed to PuppeteerSharp driving Debian's chromium headless.
 * Holds CoreWebView2, the browser behind the WebView2 control: host objects for page scripts
 * (chrome.webview.hostObjects), the WebMessageReceived and NavigationCompleted events, navigation,
 * the current Source, Stop and the Settings the program's browser config sets. Requests to a host
 * named in WEBVIEW2_SITE_MAP ("web.whatsapp.com=http://127.0.0.1:5080/wa/", several joined by ';')
 * are answered from the mapped address. Host object calls and events reach the program on the
 * thread that started the browser, as WebView2 raises them on the UI thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PuppeteerSharp;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2
    {
        private static readonly HttpClient Http = new HttpClient();

        /// <summary>
        /// Page side of chrome.webview: postMessage and the hostObjects proxies, each method call
        /// sent to the .NET side as (object name, method name, JSON of the arguments).
        /// </summary>
        private const string WebViewScript = @"(() => {
  const call = (name, method, args) => window.__webview_host_call(name, method, JSON.stringify(args))
    .then((r) => JSON.parse(r));
  const hostObjects = new Proxy({}, { get: (_, name) => new Proxy({}, {
    get: (__, method) => method === 'then' ? undefined : (...args) => call(name, method, args) }) });
  window.chrome = window.chrome || {};
  window.chrome.webview = { hostObjects,
    postMessage: (message) => { window.__webview_post_message(JSON.stringify(message)); } };
})();";

        private readonly SynchronizationContext _context;
        private readonly ConcurrentDictionary<string, object> _hostObjects = new ConcurrentDictionary<string, object>();
        private readonly Dictionary<string, string> _siteMap;

        internal IBrowser Browser { get; private set; }

        internal IPage Page { get; private set; }

        private CoreWebView2(SynchronizationContext context)
        {
            _context = context ?? new SynchronizationContext();
            _siteMap = (Environment.GetEnvironmentVariable("WEBVIEW2_SITE_MAP") ?? "")
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Split(new[] { '=' }, 2))
                .Where(x => x.Length == 2)
                .ToDictionary(x => x[0].Trim(), x => x[1].Trim(), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Starts chromium with the environment's user data folder as profile and prepares its
        /// page: the site map, chrome.webview and the two functions the page calls back.
        /// </summary>
        internal static async Task<CoreWebView2> StartAsync(CoreWebView2Environment environment)
        {
            var core = new CoreWebView2(SynchronizationContext.Current);
            string folder = environment.BrowserExecutableFolder;
            var options = new LaunchOptions
            {
                Headless = true,
                ExecutablePath = string.IsNullOrEmpty(folder) ? "/usr/bin/chromium" : folder.TrimEnd('/') + "/chromium",
                UserDataDir = environment.UserDataFolder?.Replace('\\', '/'),
                Args = new[] { "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run",
                    "--disable-background-networking", "--disable-component-update", "--disable-sync" },
            };
            core.Browser = await Puppeteer.LaunchAsync(options).ConfigureAwait(false);
            core.Page = (await core.Browser.PagesAsync().ConfigureAwait(false)).FirstOrDefault()
                ?? await core.Browser.NewPageAsync().ConfigureAwait(false);
            if (core._siteMap.Count > 0)
            {
                await core.Page.SetRequestInterceptionAsync(true).ConfigureAwait(false);
                core.Page.Request += core.OnRequest;
            }
            await core.Page.ExposeFunctionAsync<string, string, string, Task<string>>("__webview_host_call", core.CallHostObject).ConfigureAwait(false);
            await core.Page.ExposeFunctionAsync<string, bool>("__webview_post_message", core.PostWebMessage).ConfigureAwait(false);
            await core.Page.EvaluateExpressionOnNewDocumentAsync(WebViewScript).ConfigureAwait(false);
            return core;
        }

        /// <summary>
        /// Answers a request to a mapped host from the mapped address; any other goes on as asked.
        /// </summary>
        private async void OnRequest(object sender, RequestEventArgs e)
        {
            IRequest request = e.Request;
            try
            {
                var uri = new Uri(request.Url);
                if (!_siteMap.TryGetValue(uri.Host, out string target))
                {
                    await request.ContinueAsync().ConfigureAwait(false);
                    return;
                }
                var message = new HttpRequestMessage(new HttpMethod(request.Method.ToString().ToUpperInvariant()),
                    target.TrimEnd('/') + uri.PathAndQuery);
                if (request.PostData != null)
                    message.Content = new StringContent(request.PostData.ToString(), System.Text.Encoding.UTF8, "application/json");
                using (HttpResponseMessage answer = await Http.SendAsync(message).ConfigureAwait(false))
                {
                    await request.RespondAsync(new ResponseData
                    {
                        Status = answer.StatusCode,
                        ContentType = answer.Content.Headers.ContentType?.ToString(),
                        BodyData = await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false),
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
                try { await request.AbortAsync().ConfigureAwait(false); } catch (Exception) { }
            }
        }

        /// <summary>
        /// A page call of chrome.webview.hostObjects.name.method(args): the method of that name and
        /// argument count runs on the program's thread; its result (awaited when it is a task)
        /// goes back as JSON.
        /// </summary>
        private Task<string> CallHostObject(string name, string method, string argsJson)
        {
            var done = new TaskCompletionSource<string>();
            _context.Post(async _ =>
            {
                try
                {
                    if (!_hostObjects.TryGetValue(name, out object target))
                        throw new InvalidOperationException("No host object named " + name + ".");
                    JArray args = JArray.Parse(argsJson);
                    MethodInfo info = target.GetType().GetMethods()
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Count)
                        ?? throw new MissingMethodException(target.GetType().Name, method);
                    object[] values = info.GetParameters().Select((p, i) => args[i].ToObject(p.ParameterType)).ToArray();
                    object result = info.Invoke(target, values);
                    if (result is Task task)
                    {
                        await task;
                        result = task.GetType().IsGenericType ? task.GetType().GetProperty("Result").GetValue(task) : null;
                    }
                    done.SetResult(JsonConvert.SerializeObject(result));
                }
                catch (Exception ex)
                {
                    done.SetException(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
                }
            }, null);
            return done.Task;
        }

        private bool PostWebMessage(string json)
        {
            _context.Post(_ => WebMessageReceived?.Invoke(this, new CoreWebView2WebMessageReceivedEventArgs(json)), null);
            return true;
        }

        /// <summary>
        /// Settings applied to the page; the user agent is taken at the next navigation.
        /// </summary>
        public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();

        /// <summary>
        /// Raised when the page calls chrome.webview.postMessage.
        /// </summary>
        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;

        /// <summary>
        /// Raised when a navigation has finished, successfully or not.
        /// </summary>
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        /// <summary>
        /// The address of the page shown now.
        /// </summary>
        public string Source => Page.Url;

        /// <summary>
        /// Makes chrome.webview.hostObjects.&lt;name&gt;.&lt;method&gt;(…) in page scripts call
        /// that method of rawObject; each call returns a promise.
        /// </summary>
        public void AddHostObjectToScript(string name, object rawObject)
        {
            _hostObjects[name] = rawObject ?? throw new ArgumentNullException(nameof(rawObject));
        }

        /// <summary>
        /// Starts loading uri; NavigationCompleted tells when it has finished.
        /// </summary>
        public async void Navigate(string uri)
        {
            bool isSuccess;
            try
            {
                if (!string.IsNullOrEmpty(Settings.UserAgent))
                    await Page.SetUserAgentAsync(Settings.UserAgent).ConfigureAwait(false);
                IResponse response = await Page.GoToAsync(uri, 0).ConfigureAwait(false);
                isSuccess = response == null || response.Ok;
            }
            catch (Exception)
            {
                isSuccess = false;
            }
            _context.Post(_ => NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs(isSuccess)), null);
        }

        /// <summary>
        /// Stops the page load in progress.
        /// </summary>
        public void Stop()
        {
            _ = Page.EvaluateExpressionAsync("window.stop()");
        }
    }
}

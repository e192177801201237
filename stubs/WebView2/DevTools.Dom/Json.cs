/*
 * Stand-in for WebView2.DevTools.Dom, which needs Windows and the Edge runtime.
 * Holds how script arguments and results cross between .NET and the page as Json.NET JSON: the
 * page functions that run a script's source with the JSON arguments and give back the result's
 * JSON, and the conversion of that JSON to the type a caller asks for (object gives the JToken,
 * or the plain value of a JValue, so dynamic callers can read it).
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WebView2.DevTools.Dom
{
    internal static class Json
    {
        private const string ToJson = "const toJson = (r) => { try { return JSON.stringify(r === undefined ? null : r); } catch (e) { return 'null'; } };";

        /// <summary>
        /// Page function (source, argsJson): calls the script function with the arguments.
        /// </summary>
        internal const string CallFunction = "async (source, argsJson) => { " + ToJson +
            " const f = (0, eval)('(' + source + '\\n)'); return toJson(await f(...JSON.parse(argsJson))); }";

        /// <summary>
        /// Page function (handle, source, argsJson): calls the script function with the handle's
        /// value first, then the arguments.
        /// </summary>
        internal const string CallFunctionOn = "async (handle, source, argsJson) => { " + ToJson +
            " const f = (0, eval)('(' + source + '\\n)'); return toJson(await f(handle, ...JSON.parse(argsJson))); }";

        /// <summary>
        /// Page function (expression): evaluates it in the page's global scope.
        /// </summary>
        internal const string EvaluateExpression = "async (expression) => { " + ToJson +
            " return toJson(await (0, eval)(expression)); }";

        internal static string Source(string script) => script.Trim().TrimEnd(';');

        internal static string Arguments(object[] args) => JsonConvert.SerializeObject(args ?? new object[0]);

        internal static JToken Parse(string json)
        {
            if (json == null) return JValue.CreateNull();
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return JToken.ReadFrom(reader);
        }

        internal static T Convert<T>(string json)
        {
            JToken token = Parse(json);
            if (typeof(T) == typeof(object))
                return (T)(token.Type == JTokenType.Null ? null : token is JValue value ? value.Value : (object)token);
            if (typeof(JToken).IsAssignableFrom(typeof(T))) return (T)(object)token;
            return token.ToObject<T>();
        }
    }
}

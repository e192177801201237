/*
 * The answer of a CRM server call: an error flag and text, the data read into T, and the server's
 * extra values (such as the Insert and Update counts of a save).
 */
using System.Collections.Generic;

namespace Obsalin
{
    public class RsApi<T>
    {
        public bool IsError { get; set; }
        public string ErrMsg { get; set; } = "";
        public T Data { get; set; }
        public Dictionary<string, object> CustomData { get; set; }
    }
}

/*
 * A message id as the page gives it: sender flag, remote chat, the message key and the serialized
 * form.
 */
namespace Obsalin
{
    public class IdMessage
    {
        public bool fromMe { get; set; }
        public string remote { get; set; }
        public string id { get; set; }
        public string _serialized { get; set; }
    }
}

/*
 * A WhatsApp id as the page gives it: the user part, the server part and the joined serialized
 * form.
 */
namespace Obsalin
{
    public class IdWa
    {
        public string server { get; set; }
        public string user { get; set; }
        public string _serialized { get; set; }
    }
}

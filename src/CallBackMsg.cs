/*
 * A message handed back to a window through its OnReceiveMsg callback.
 */
namespace Obsalin
{
    public class CallBackMsg
    {
        public string Cmd { get; set; }
        public object Data { get; set; }
    }
}

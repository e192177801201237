/*
 * The base of the tool windows: a Sunny.UI form that can be handed messages back through
 * OnReceiveMsg and remembers the page its menu shows.
 */
using Sunny.UI;

namespace Obsalin
{
    public delegate void ReceiveMsgHandler(CallBackMsg model);

    public class FrmWithCallBack : UIForm
    {
        public event ReceiveMsgHandler OnReceiveMsg;
        protected int pageCurrent = 0;
    }
}

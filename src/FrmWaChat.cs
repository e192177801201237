/*
 * The chats dialog of menu 101.
 */
using System;
using Sunny.UI;

namespace Obsalin
{
    public class FrmWaChat : UIEditForm
    {
        public FrmWaChat(FrmWhatsApp frmPlugin)
        {
            throw new NotImplementedException();
        }
    }
}

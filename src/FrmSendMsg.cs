/*
 * The compose dialog: text lines, attached files and two options, for the contact and member
 * dialogs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public class FrmSendMsg : UIEditForm
    {
        public DialogResult GetMessage(ref List<string> texts, ref List<ObsalinFile> files, ref bool isBroadcast, ref bool isAddToCampaign, string title)
        {
            throw new NotImplementedException();
        }
    }
}

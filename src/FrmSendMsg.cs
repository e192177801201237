/*
 * The compose dialog: text lines, attached files and two options, for the contact and member
 * dialogs. Each non-empty line of the text box is one message; the callers replace {name} per
 * recipient and queue the result in the outbox.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public class FrmSendMsg : UIEditForm
    {
        private readonly UITextBox TxtMessage = new UITextBox { Name = "TxtMessage", Multiline = true, ScrollBars = ScrollBars.Vertical, Location = new Point(15, 45), Size = new Size(530, 150), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
        private readonly ListBox LstFiles = new ListBox { Name = "LstFiles", Location = new Point(15, 205), Size = new Size(400, 60), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
        private readonly UISymbolButton CmdAddFile = new UISymbolButton { Name = "CmdAddFile", Location = new Point(425, 205), Size = new Size(120, 28), Anchor = AnchorStyles.Top | AnchorStyles.Right };
        private readonly UISymbolButton CmdRemoveFile = new UISymbolButton { Name = "CmdRemoveFile", Location = new Point(425, 237), Size = new Size(120, 28), Anchor = AnchorStyles.Top | AnchorStyles.Right };
        private readonly CheckBox ChkBroadcast = new CheckBox { Name = "ChkBroadcast", Text = "Broadcast", Location = new Point(15, 272), AutoSize = true };
        private readonly CheckBox ChkAddToCampaign = new CheckBox { Name = "ChkAddToCampaign", Text = "Add to campaign", Location = new Point(200, 272), AutoSize = true };

        public FrmSendMsg()
        {
            Style = UIStyle.LayuiGreen;
            Icon = App.FrmMain?.Icon;
            CmdAddFile.Text = "+ " + BaseConfig<CT>.Current.File;
            CmdRemoveFile.Text = "- " + BaseConfig<CT>.Current.File;
            CmdAddFile.Click += CmdAddFile_Click;
            CmdRemoveFile.Click += (s, e) => { if (LstFiles.SelectedIndex >= 0) LstFiles.Items.RemoveAt(LstFiles.SelectedIndex); };
            Controls.AddRange(new Control[] { TxtMessage, LstFiles, CmdAddFile, CmdRemoveFile, ChkBroadcast, ChkAddToCampaign });
            ClientSize = new Size(560, 360);
        }

        private void CmdAddFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Multiselect = true })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK) LstFiles.Items.AddRange(dlg.FileNames);
            }
        }

        /// <summary>
        /// Shows the dialog with the title; on OK the texts, files and the two options are handed
        /// back through the references. Cancel leaves them as they were.
        /// </summary>
        public DialogResult GetMessage(ref List<string> texts, ref List<ObsalinFile> files, ref bool isBroadcast, ref bool isAddToCampaign, string title)
        {
            Text = title;
            DialogResult result = ShowDialog();
            if (result == DialogResult.OK)
            {
                texts = TxtMessage.Lines.Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
                files = LstFiles.Items.Cast<string>().Select(x => new ObsalinFile { Filename = x, Caption = "" }).ToList();
                isBroadcast = ChkBroadcast.Checked;
                isAddToCampaign = ChkAddToCampaign.Checked;
            }
            return result;
        }
    }
}

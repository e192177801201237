/*
 * The main window: lists the configured accounts (an account's unread count is its tooltip), owns
 * the work queue ObsalinThreads, and opens each account's window. It stands for the host
 * application's windows that the code reaches as App.FrmMain, App.FrmAutomation and
 * FrmMenu.frmMain.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
    public class FrmMain : Form
    {
        public ObsalinThreads ObsalinThreads = new ObsalinThreads();
        public readonly ListView LstAccounts = new ListView { Dock = DockStyle.Fill, View = View.List, ShowItemToolTips = true };

        public FrmMain frmMain => this;

        public FrmMain()
        {
            Text = Utils.AppName;
            Size = new Size(320, 240);
            Controls.Add(LstAccounts);
            App.FrmMain = this;
            App.FrmAutomation = this;
            foreach (Account account in App.Accounts)
                LstAccounts.Items.Add(new ListViewItem(account.Code + " - " + account.Name) { Name = account.Id, Tag = account });
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            foreach (Account account in App.Accounts) OpenAccount(account);
        }

        /// <summary>
        /// Each open account window closes, and so stops, before the program ends.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            foreach (FrmWhatsApp frm in App.LstFormBrowser.ToList()) frm.Close();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// An account window that closes stops (timers, panels, browser; its unsent outbox is saved).
        /// </summary>
        public FrmWhatsApp OpenAccount(Account account)
        {
            FrmWhatsApp frm = new FrmWhatsApp(account, this);
            frm.FormClosing += (sender, e) =>
            {
                App.LstFormBrowser.Remove(frm);
                frm.Stop();
            };
            frm.Show();
            frm.Start();
            return frm;
        }

        /// <summary>
        /// Shows the text as the tooltip of the account's entry.
        /// </summary>
        public void SetMenuTooltip(Account account, string text)
        {
            void set()
            {
                ListViewItem item = LstAccounts.Items.Cast<ListViewItem>().FirstOrDefault(x => x.Name == account.Id);
                if (item != null) item.ToolTipText = text;
            }
            if (InvokeRequired) Invoke((MethodInvoker)set);
            else set();
        }
    }
}

/*
 * The inbox panel: the received messages in a grid.
 */
using System;
using System.Windows.Forms;

namespace Obsalin
{
    public class AxInbox : UserControl
    {
        private readonly FrmWhatsApp FrmPlugin;
        public AppSettings Cfg;
        public readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
        };

        public AxInbox(FrmWhatsApp frmPlugin)
        {
            FrmPlugin = frmPlugin;
            Grid.Columns.Add("cFrom", "From");
            Grid.Columns.Add("cName", "Name");
            Grid.Columns.Add("cMessage", "Message");
            Grid.Columns.Add("cType", "Type");
            Grid.Columns["cMessage"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Controls.Add(Grid);
        }

        public void FormInit()
        {
            throw new NotImplementedException();
        }

        public void LoadData()
        {
            throw new NotImplementedException();
        }

        public void Translate()
        {
            CT c = CT.Current;
            Grid.Columns["cFrom"].HeaderText = c.From;
            Grid.Columns["cName"].HeaderText = c.Name;
            Grid.Columns["cMessage"].HeaderText = c.Message;
            Grid.Columns["cType"].HeaderText = c.Type;
        }

        public void AddMessage(string from, string name, string body, string type, bool isRead, bool isReplied)
        {
            throw new NotImplementedException();
        }

        public void Stop()
        {
            throw new NotImplementedException();
        }
    }
}

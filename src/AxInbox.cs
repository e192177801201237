/*
 * The inbox panel: the received messages in a grid.
 */
using System.Collections.Generic;

namespace Obsalin
{
    public class AxInbox : AxPanel
    {
        private readonly FrmWhatsApp FrmPlugin;
        public AppSettings Cfg;
        private readonly List<string[]> Rows = new List<string[]>();

        public AxInbox(FrmWhatsApp frmPlugin) : base("From", "Name", "Message", "Type")
        {
            FrmPlugin = frmPlugin;
        }

        public void FormInit()
        {
            LoadData();
        }

        /// <summary>
        /// Shows the received messages, the latest first.
        /// </summary>
        public void LoadData()
        {
            OnPanelThread(() =>
            {
                Grid.Rows.Clear();
                lock (Rows)
                    for (int i = Rows.Count - 1; i >= 0; i--) Grid.Rows.Add(Rows[i]);
            });
        }

        public void Translate()
        {
            CT c = CT.Current;
            Grid.Columns["cFrom"].HeaderText = c.From;
            Grid.Columns["cName"].HeaderText = c.Name;
            Grid.Columns["cMessage"].HeaderText = c.Message;
            Grid.Columns["cType"].HeaderText = c.Type;
        }

        /// <summary>
        /// Adds a received message's row; the two flags are not shown.
        /// </summary>
        public void AddMessage(string from, string name, string body, string type, bool isRead, bool isReplied)
        {
            lock (Rows) Rows.Add(new[] { from, name, body, type });
            LoadData();
        }

        /// <summary>
        /// The inbox panel runs no worker of its own, so there is nothing to end; its rows stay.
        /// </summary>
        public void Stop()
        {
        }
    }
}

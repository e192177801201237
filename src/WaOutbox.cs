/*
 * The outbox panel: the queued messages in a grid, and the worker that hands each due item to the
 * window's send queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
    public class WaOutbox : UserControl
    {
        private readonly FrmWhatsApp FrmPlugin;
        public AppSettings Cfg;
        public string myQueue;
        public readonly List<Outbox> Items = new List<Outbox>();
        public readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
        };

        public WaOutbox(FrmWhatsApp frmPlugin)
        {
            FrmPlugin = frmPlugin;
            Grid.Columns.Add("cTo", "To");
            Grid.Columns.Add("cMessage", "Message");
            Grid.Columns.Add("cFile", "File");
            Grid.Columns["cMessage"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Controls.Add(Grid);
        }

        public void FormInit()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Shows the queued items in the grid, one row each.
        /// </summary>
        public void LoadData()
        {
            void load()
            {
                Grid.Rows.Clear();
                lock (Items)
                    foreach (Outbox item in Items)
                        Grid.Rows.Add(string.Join(", ", item.Ids.Select(x => x.Id)), string.Join(" | ", item.Messages), string.Join(", ", item.Files.Select(x => x.Filename)));
            }
            if (InvokeRequired && IsHandleCreated) BeginInvoke((MethodInvoker)load);
            else load();
        }

        public void Translate()
        {
            CT c = CT.Current;
            Grid.Columns["cTo"].HeaderText = c.To;
            Grid.Columns["cMessage"].HeaderText = c.Message;
            Grid.Columns["cFile"].HeaderText = c.File;
        }

        public void AddMessage(List<IdNama> ids, List<string> texts, List<ObsalinFile> files, bool isBroadcast, bool isAddToCampaign, long campaignId = 0, long campaignResultId = 0, long processBy = 0)
        {
            throw new NotImplementedException();
        }

        public void AddMessage(Outbox item)
        {
            throw new NotImplementedException();
        }

        public void StopWorker()
        {
            throw new NotImplementedException();
        }

        public void Stop()
        {
            throw new NotImplementedException();
        }
    }
}

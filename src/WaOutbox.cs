/*
 * The outbox panel: the queued messages in a grid, and the worker that hands each due item to the
 * window's send queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obsalin
{
    public class WaOutbox : AxPanel
    {
        private readonly FrmWhatsApp FrmPlugin;
        public AppSettings Cfg;
        public string myQueue;
        public readonly List<Outbox> Items = new List<Outbox>();

        public WaOutbox(FrmWhatsApp frmPlugin) : base("To", "Message", "File")
        {
            FrmPlugin = frmPlugin;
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
            OnPanelThread(() =>
            {
                Grid.Rows.Clear();
                lock (Items)
                    foreach (Outbox item in Items)
                        Grid.Rows.Add(string.Join(", ", item.Ids.Select(x => x.Id)), string.Join(" | ", item.Messages), string.Join(", ", item.Files.Select(x => x.Filename)));
            });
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

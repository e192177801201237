/*
 * The outbox panel: the queued messages in a grid, and the worker that hands each due item to the
 * window's send queue.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Obsalin
{
    public class WaOutbox : AxPanel
    {
        private readonly FrmWhatsApp FrmPlugin;
        public AppSettings Cfg;
        public string myQueue;
        public readonly List<Outbox> Items = new List<Outbox>();
        private readonly Timer Worker = new Timer { Interval = 1000 };

        public WaOutbox(FrmWhatsApp frmPlugin) : base("To", "Message", "File")
        {
            FrmPlugin = frmPlugin;
            Worker.Tick += (sender, e) => HandOver();
        }

        /// <summary>
        /// Shows the queue and starts the worker; the window's indicator follows it.
        /// </summary>
        public void FormInit()
        {
            LoadData();
            Worker.Start();
            FrmPlugin.SetIndikator(true);
        }

        /// <summary>
        /// When the window's send queue is empty, the first item goes there: for each recipient its
        /// texts as WaSendMessage, then its files as WaSendMedia with their captions, each with the
        /// item's campaign ids. The saved outbox then no longer holds the item.
        /// </summary>
        private void HandOver()
        {
            Outbox item;
            lock (Items)
            {
                if (Items.Count == 0 || FrmPlugin.LstSendMessage.Count > 0) return;
                item = Items[0];
                Items.RemoveAt(0);
            }
            foreach (IdNama id in item.Ids)
            {
                foreach (string text in item.Messages) FrmPlugin.LstSendMessage.Enqueue(new WaSendMessage(id.Id, text, null) { CampaignId = item.CampaignId, CampaignResultId = item.CampaignResultId, ProcessBy = item.ProcessBy });
                foreach (ObsalinFile file in item.Files) FrmPlugin.LstSendMessage.Enqueue(new WaSendMedia(id.Id, file.Filename, file.Caption, null) { CampaignId = item.CampaignId, CampaignResultId = item.CampaignResultId, ProcessBy = item.ProcessBy });
            }
            Save(Enumerable.Empty<Outbox>());
            LoadData();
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
            AddMessage(new Outbox
            {
                Ids = ids,
                Messages = texts,
                Files = files,
                IsBroadcast = isBroadcast,
                IsAddToCampaign = isAddToCampaign,
                CampaignId = campaignId,
                CampaignResultId = campaignResultId,
                ProcessBy = processBy,
            });
        }

        public void AddMessage(Outbox item)
        {
            lock (Items) Items.Add(item);
            Save(Enumerable.Empty<Outbox>());
            LoadData();
        }

        public void StopWorker()
        {
            Worker.Stop();
            FrmPlugin.SetIndikator(false);
        }

        /// <summary>
        /// Stops the worker and saves the items not sent yet: first what waits in the window's send
        /// queue, one item per text or file with its campaign ids, then the items not handed over.
        /// </summary>
        public void Stop()
        {
            StopWorker();
            Save(FrmPlugin.LstSendMessage.Cast<dynamic>().Select(x => new Outbox
            {
                Ids = { new IdNama(x.ToId, "") },
                Messages = x is WaSendMedia ? new List<string>() : new List<string> { x.Message },
                Files = x is WaSendMedia ? new List<ObsalinFile> { new ObsalinFile { Filename = x.Filename, Caption = x.Caption } } : new List<ObsalinFile>(),
                CampaignId = x.CampaignId,
                CampaignResultId = x.CampaignResultId,
                ProcessBy = x.ProcessBy,
            }));
        }

        /// <summary>
        /// Writes the queued items and the items not handed over to the account's .obsalin file,
        /// encrypted with the key that READY decrypts it with, so the file follows the outbox.
        /// </summary>
        private void Save(IEnumerable<Outbox> queued)
        {
            string path = App.PathSessions + FrmPlugin.Account.Code + "-" + FrmPlugin.Account.Id + ".obsalin";
            lock (Items) File.WriteAllText(path, Cmd.Encrypt(JsonConvert.SerializeObject(queued.Concat(Items)), "SESSION_DECRYPTION_KEY_PLACEHOLDER"));
        }
    }
}

/*
 * The inbox panel: the received messages in a grid.
 */
using System;

namespace Obsalin
{
    public class AxInbox : AxPanel
    {
        private readonly FrmWhatsApp FrmPlugin;
        public AppSettings Cfg;

        public AxInbox(FrmWhatsApp frmPlugin) : base("From", "Name", "Message", "Type")
        {
            FrmPlugin = frmPlugin;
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

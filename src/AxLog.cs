/*
 * The log panel: a grid of time, source, message and category, newest last, filled by AddData from
 * any thread.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class AxLog : AxPanel
    {
        private readonly FrmWhatsApp FrmPlugin;
        private readonly List<Log> Datas;
        private bool IsStopped = false;

        public AxLog(FrmWhatsApp frmPlugin, List<Log> datas) : base("Time", "Source", "Message", "Category")
        {
            FrmPlugin = frmPlugin;
            Datas = datas;
        }

        /// <summary>
        /// Adds a row; with addToDebug the line also goes to the program's debug output.
        /// </summary>
        public void AddData(string source, string message, string category = "Info", bool addToDebug = true)
        {
            Log log = new Log { Waktu = DateTime.Now, Source = source, Message = message, Category = category };
            lock (Datas) Datas.Add(log);
            if (addToDebug) App.Debug(source + " : " + message, category);
            if (IsStopped || IsDisposed) return;
            OnPanelThread(() =>
            {
                int i = Grid.Rows.Add(log.Waktu.ToString("HH:mm:ss"), log.Source, log.Message, log.Category);
                Grid.FirstDisplayedScrollingRowIndex = i;
            });
        }

        public void Translate()
        {
            CT c = CT.Current;
            Grid.Columns["cTime"].HeaderText = c.Time;
            Grid.Columns["cSource"].HeaderText = c.Source;
            Grid.Columns["cMessage"].HeaderText = c.Message;
            Grid.Columns["cCategory"].HeaderText = c.Category;
        }

        public void Stop()
        {
            IsStopped = true;
        }
    }
}

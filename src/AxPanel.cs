/*
 * The base of the log, outbox and inbox panels: a read-only grid with the given columns, the
 * message column taking the free width, and updates run on the panel's thread.
 */
using System;
using System.Windows.Forms;

namespace Obsalin
{
    public class AxPanel : UserControl
    {
        public readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
        };

        /// <summary>
        /// Each column is named "c" followed by its header, e.g. "Message" gives cMessage.
        /// </summary>
        protected AxPanel(params string[] headers)
        {
            foreach (string header in headers) Grid.Columns.Add("c" + header, header);
            Grid.Columns["cMessage"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Controls.Add(Grid);
        }

        /// <summary>
        /// Runs the update on the panel's thread, later when called from another thread.
        /// </summary>
        protected void OnPanelThread(Action update)
        {
            if (InvokeRequired && IsHandleCreated) BeginInvoke(update);
            else update();
        }
    }
}

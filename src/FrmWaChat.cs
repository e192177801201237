/*
 * The chats dialog of menu 101, the sibling of FrmWaContact: a paged grid of the account's chats
 * with a tick column, an act button and id and name links, a search box and an Actions menu. Each
 * ChatAction runs on the clicked chat (act button menu) or on the ticked chats (Actions menu)
 * through the matching FrmWhatsApp or Chat call, and the list is read again so the grid shows the
 * change. A double click or the name link opens the chat, the id link composes a message, a group's
 * members open in FrmWaMember. OK hands the ticked chats back in FrmPlugin.SelectedIds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public class FrmWaChat : UIEditForm
    {
        /// <summary>
        /// The account window whose page this dialog reads and changes; it also takes every logged
        /// error and, on OK, the ticked chats.
        /// </summary>
        readonly private FrmWhatsApp FrmPlugin;
        /// <summary>
        /// The chats read from the page; null means read them again on the next ChatGetList.
        /// </summary>
        List<Chat> chats = null;
        /// <summary>
        /// Rows listed after the search; their Chk flags record the ticked chats.
        /// </summary>
        List<DataChat> datas = new List<DataChat>();
        /// <summary>
        /// Targets of the next action: either the one clicked row or all ticked rows, replaced
        /// wholesale by SelectRow or SelectTicked; CloseForm hands this same list to FrmPlugin.
        /// </summary>
        private List<IdNama> SelectedIds = new List<IdNama>();

        /// <summary>
        /// AutoGenerateColumns is off, so only the columns declared below appear, each bound to a
        /// DataChat property by DataPropertyName.
        /// </summary>
        private readonly UIDataGridView Grid1 = new UIDataGridView { Name = "Grid1", Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, RowHeadersVisible = false };
        /// <summary>
        /// The grid shows one 50-row slice of datas at a time, so grid row indexes and GridSelect
        /// cover only the current page.
        /// </summary>
        private readonly UIPagination uiPagination1 = new UIPagination { Name = "uiPagination1", Dock = DockStyle.Bottom, PageSize = 50 };
        private readonly UIProgressIndicator Progress1 = new UIProgressIndicator { Name = "Progress1", Visible = false };
        private readonly UITextBox TxtCari = new UITextBox { Name = "TxtCari", Location = new Point(15, 12), Size = new Size(200, 29) };
        private readonly UISymbolButton CmdCari = new UISymbolButton { Name = "CmdCari", Text = "Find", Location = new Point(220, 12), Size = new Size(50, 29) };
        private readonly UISymbolButton CmdAction = new UISymbolButton { Name = "CmdAction", Location = new Point(280, 12), Size = new Size(100, 29) };
        /// <summary>
        /// MnActions acts on the ticked chats, while MnChat, opened from a row's act button, acts
        /// on that one row.
        /// </summary>
        private readonly UIContextMenuStrip MnActions = new UIContextMenuStrip { Name = "MnActions" };
        private readonly UIContextMenuStrip MnChat = new UIContextMenuStrip { Name = "MnChat" };
        private readonly ToolStripMenuItem CmdActSelectAll = new ToolStripMenuItem { Name = "CmdActSelectAll" };
        private readonly ToolStripMenuItem CmdActDeselectAll = new ToolStripMenuItem { Name = "CmdActDeselectAll" };
        private readonly ToolStripMenuItem CmdActSendMessage = new ToolStripMenuItem { Name = "CmdActSendMessage" };
        private readonly ToolStripMenuItem CmdActReload = new ToolStripMenuItem { Name = "CmdActReload" };
        private readonly ToolStripMenuItem CmdActExport = new ToolStripMenuItem { Name = "CmdActExport" };
        private readonly ToolStripMenuItem CmdChatSendMsg = new ToolStripMenuItem { Name = "CmdChatSendMsg" };
        private readonly ToolStripMenuItem CmdChatDetail = new ToolStripMenuItem { Name = "CmdChatDetail" };
        private readonly ToolStripMenuItem CmdChatMembers = new ToolStripMenuItem { Name = "CmdChatMembers" };
        /// <summary>
        /// Bound to DataChat.Chk; Grid1_CellValueChanged copies each change back to the matching
        /// object in datas.
        /// </summary>
        private readonly DataGridViewCheckBoxColumn X = new DataGridViewCheckBoxColumn { Name = "X", DataPropertyName = "Chk", HeaderText = "", Width = 30 };
        private readonly DataGridViewButtonColumn cAct = new DataGridViewButtonColumn { Name = "cAct", DataPropertyName = "Act", Width = 40 };
        private readonly DataGridViewTextBoxColumn cId = new DataGridViewTextBoxColumn { Name = "cId", DataPropertyName = "id", ReadOnly = true, Width = 190 };
        private readonly DataGridViewTextBoxColumn cName = new DataGridViewTextBoxColumn { Name = "cName", DataPropertyName = "name", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
        private readonly DataGridViewCheckBoxColumn cIsGroup = new DataGridViewCheckBoxColumn { Name = "cIsGroup", DataPropertyName = "isGroup", ReadOnly = true, Width = 60 };
        private readonly DataGridViewTextBoxColumn cUnread = new DataGridViewTextBoxColumn { Name = "cUnread", DataPropertyName = "unreadCount", ReadOnly = true, Width = 60 };
        private readonly DataGridViewCheckBoxColumn cPinned = new DataGridViewCheckBoxColumn { Name = "cPinned", DataPropertyName = "pinned", ReadOnly = true, Width = 60 };
        private readonly DataGridViewCheckBoxColumn cMuted = new DataGridViewCheckBoxColumn { Name = "cMuted", DataPropertyName = "isMuted", ReadOnly = true, Width = 60 };
        private readonly DataGridViewCheckBoxColumn cArchived = new DataGridViewCheckBoxColumn { Name = "cArchived", DataPropertyName = "archived", ReadOnly = true, Width = 60 };
        /// <summary>
        /// Enabled from construction; the first tick switches it off and does the first
        /// ChatGetList, so the chats are read only once the dialog's message loop runs, not inside
        /// the constructor.
        /// </summary>
        private readonly Timer TimerStart = new Timer { Interval = 200, Enabled = true };

        public FrmWaChat(FrmWhatsApp frmPlugin)
        {
            FrmPlugin = frmPlugin;
            Style = UIStyle.LayuiGreen;
            Icon = App.FrmMain.Icon;
            ClientSize = new Size(800, 560);

            Grid1.Columns.AddRange(X, cAct, cId, cName, cIsGroup, cUnread, cPinned, cMuted, cArchived);
            Controls.Add(Grid1);
            Controls.Add(uiPagination1);
            Controls.Add(Progress1);
            // Grid1 goes to the front and pnlBtm to the back, so the bottom panel docks first and
            // the filling grid takes only the space left over.
            Grid1.BringToFront();
            pnlBtm.SendToBack();
            // The search box and the Actions button sit on the bottom panel next to the edit
            // form's buttons.
            pnlBtm.Controls.AddRange(new Control[] { TxtCari, CmdCari, CmdAction });

            // Each ChatAction but NotSet is an entry of both menus: on the clicked chat and on the
            // ticked chats.
            MnActions.Items.AddRange(new ToolStripItem[] { CmdActSelectAll, CmdActDeselectAll, new ToolStripSeparator(), CmdActSendMessage, new ToolStripSeparator() });
            MnChat.Items.AddRange(new ToolStripItem[] { CmdChatSendMsg, CmdChatDetail, CmdChatMembers, new ToolStripSeparator() });
            foreach (ChatAction action in Enum.GetValues(typeof(ChatAction)).Cast<ChatAction>().Where(x => x != ChatAction.NotSet))
            {
                // Puts a space before each capital that is not at a word start, so ClearMessage
                // becomes "Clear Message" and AddToList becomes "Add To List".
                string text = Regex.Replace(action.ToString(), "(\\B[A-Z])", " $1");
                // action is a new variable on each pass of the foreach, so every handler keeps its
                // own value; true targets the ticked chats, false the clicked one.
                MnActions.Items.Add(new ToolStripMenuItem(text, null, async (s, e) => await RunAction(action, true)) { Name = "CmdAct" + action });
                MnChat.Items.Add(new ToolStripMenuItem(text, null, async (s, e) => await RunAction(action, false)) { Name = "CmdChat" + action });
            }
            MnActions.Items.AddRange(new ToolStripItem[] { new ToolStripSeparator(), CmdActReload, CmdActExport });

            // OK first collects the ticked chats, then hands them to FrmPlugin and closes.
            ButtonOkClick += (s, e) => CloseForm(true);
            TimerStart.Tick += (s, e) => { TimerStart.Enabled = false; ChatGetList(); };
            // Each page change rebinds the grid to that page's rows only.
            uiPagination1.PageChanged += (sender, pagingSource, pageIndex, count) => Grid1.DataSource = pagingSource;
            Grid1.CellClick += Grid1_CellClick;
            Grid1.CellContentClick += Grid1_CellContentClick;
            // The header row (index -1) is ignored; a real row becomes the single target before
            // its chat opens.
            Grid1.CellDoubleClick += async (s, e) => { if (e.RowIndex >= 0) { SelectRow(e.RowIndex); await TampilkanChat(); } };
            Grid1.CellValueChanged += Grid1_CellValueChanged;
            // A checkbox click stays a pending edit until the cell is left; committing it at once
            // raises CellValueChanged, so datas follows every click.
            Grid1.CurrentCellDirtyStateChanged += (s, e) => { if (Grid1.IsCurrentCellDirty) Grid1.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            TxtCari.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) ChatGetList(TxtCari.Text); };
            CmdCari.Click += (s, e) => ChatGetList(TxtCari.Text);
            // Opens the Actions menu right under the button, offset by the button's height.
            CmdAction.Click += (s, e) => ControlEx.ShowContextMenuStrip(CmdAction, MnActions, 0, CmdAction.Height);
            CmdActSelectAll.Click += (s, e) => GridSelect(true);
            CmdActDeselectAll.Click += (s, e) => GridSelect(false);
            CmdActSendMessage.Click += (s, e) => SendMessage(true);
            // Dropping the cached chats and clearing the search makes the next read fetch the full
            // list from the page.
            CmdActReload.Click += (s, e) => { chats = null; TxtCari.Text = ""; ChatGetList(); };
            CmdActExport.Click += CmdActExport_Click;
            // These three entries use the row chosen when its act button was clicked.
            CmdChatSendMsg.Click += (s, e) => SendMessage();
            CmdChatDetail.Click += async (s, e) => await TampilkanChat();
            CmdChatMembers.Click += async (s, e) => await ShowMembers();

            TranslateForm();
        }

        /// <summary>
        /// The clicked row becomes the one target of the next action.
        /// </summary>
        private void SelectRow(int rowIndex)
        {
            SelectedIds.Clear();
            // Reads the id and name from the grid cells of the clicked row on the current page.
            SelectedIds.Add(new IdNama((string)Grid1[cId.Index, rowIndex].Value, (string)Grid1[cName.Index, rowIndex].Value));
        }

        /// <summary>
        /// The ticked rows become the targets of the next action.
        /// </summary>
        private void SelectTicked()
        {
            SelectedIds.Clear();
            // Reads datas, not the grid, so ticks on other pages count too; rows hidden by the
            // search are never targets.
            foreach (DataChat data in datas.Where(x => x.Chk)) SelectedIds.Add(new IdNama(data.id, data.name));
        }

        private void Grid1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == cAct.Index)
            {
                SelectRow(e.RowIndex);
                // Members is offered only for ids holding @g.us, since ShowMembers needs the chat
                // to be a GroupChat.
                CmdChatMembers.Enabled = SelectedIds[0].Id.Contains("@g.us");
                // The menu opens at the mouse pointer rather than at the cell.
                MnChat.Show(Cursor.Position.X, Cursor.Position.Y);
            }
        }

        private void Grid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row are ignored.
            if (e.RowIndex < 0) return;
            // The id link composes a message to the chat, the name link opens it.
            if (e.ColumnIndex == cId.Index)
            {
                SelectRow(e.RowIndex);
                SendMessage();
            }
            else if (e.ColumnIndex == cName.Index)
            {
                SelectRow(e.RowIndex);
                _ = TampilkanChat();
            }
        }

        private void Grid1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == X.Index)
            {
                // The row is found by id, because the grid row index is relative to the page shown
                // and does not match a position in datas; Find takes the first match.
                DataChat data = datas.Find(x => x.id == (string)Grid1[cId.Index, e.RowIndex].Value);
                if (data != null) data.Chk = (bool)Grid1[X.Index, e.RowIndex].Value;
            }
        }

        /// <summary>
        /// Setting each cell raises CellValueChanged, which copies the tick into datas, so these
        /// ticks count for SelectTicked too.
        /// </summary>
        private void GridSelect(bool IsSelect)
        {
            // Only the rows of the page shown change, as in the contacts dialog.
            foreach (DataGridViewRow row in Grid1.Rows) row.Cells[X.Index].Value = IsSelect;
        }

        /// <summary>
        /// Reads the chats once (again after a reload or an action) and lists those whose id holds
        /// the search text or whose upper-cased name holds it upper-cased.
        /// </summary>
        private async void ChatGetList(string TxtSearch = "")
        {
            // Step records how far the method got, so a logged error names the stage that failed;
            // the other methods here use it the same way.
            var Step = 0;
            try
            {
                Step = 1;
                // The grid is hidden and the progress indicator shown while the chats are read.
                Grid1.Visible = false;
                Progress1.Visible = true;
                // The page is asked only when nothing is cached, so a search reuses the list
                // already read.
                if (chats == null)
                    chats = await FrmPlugin.getChats(this);

                Step = 2;
                datas = chats.Select(x => new DataChat
                {
                    Act = "...",
                    id = x.id._serialized.Replace("@c.us", ""),
                    name = x.name,
                    isGroup = x.isGroup,
                    unreadCount = x.unreadCount,
                    pinned = x.pinned,
                    isMuted = x.isMuted,
                    archived = x.archived,
                }).ToList();

                Step = 3;
                // The id match is a case-sensitive substring test, while the name match
                // upper-cases both sides; a chat with no name can match only by its id, so "ann"
                // finds a chat named "Anna".
                if (!string.IsNullOrEmpty(TxtSearch))
                    datas = datas.Where(x => x.id.Contains(TxtSearch) || (!string.IsNullOrEmpty(x.name) && x.name.ToUpper().Contains(TxtSearch.ToUpper()))).ToList();

                Step = 4;
                // The full filtered list goes to the pager, which starts again at page 1 and gives
                // the grid that page's slice.
                uiPagination1.DataSource = datas;
                uiPagination1.ActivePage = 1;
                Grid1.DataSource = uiPagination1.PageDataSource;
                Grid1.Visible = true;
                Progress1.Visible = false;
                TxtCari.Select();
                // The title shows how many chats the search left, overwriting the plain title set
                // by TranslateForm.
                Text = $"{BaseConfig<CT>.Current.Chats} : {datas.Count}";
            }
            catch (Exception ex)
            {
                // Errors are logged through the account window rather than thrown, since this
                // method is async void and nothing awaits it.
                FrmPlugin.AddLog($"ChatGetList step {Step} : {ex.Message}", "Error", true);
            }
        }

        /// <summary>
        /// Runs the action on the ticked chats (fromActions) or on the clicked one, then reads the
        /// chats again. Add to list saves them in a list of the CRM.
        /// </summary>
        private async Task RunAction(ChatAction action, bool fromActions)
        {
            var Step = 0;
            try
            {
                Step = 1;
                // From the Actions menu the ticked rows are used; from a row's menu SelectedIds
                // already holds the clicked row.
                if (fromActions) SelectTicked();
                if (SelectedIds.Count == 0)
                {
                    ShowWarningDialog("ObsaLin Desktop", BaseConfig<CT>.Current.Select + " " + BaseConfig<CT>.Current.Chats, UIStyle.Orange, false);
                    return;
                }

                Step = 2;
                // Add to list sends the whole selection at once and returns without reading the
                // chats again.
                if (action == ChatAction.AddToList)
                {
                    await FrmPlugin.SaveChatToMyObsaLin(SelectedIds);
                    return;
                }

                // Iterates a copy, because during each await the user can click a row, and
                // SelectRow clearing SelectedIds would otherwise break the enumeration.
                foreach (IdNama sel in SelectedIds.ToList())
                {
                    Step = 3;
                    string Id = sel.Id.Contains("@") ? sel.Id : sel.Id + "@c.us";
                    switch (action)
                    {
                        case ChatAction.Pin: await FrmPlugin.pinChat(Id); break;
                        case ChatAction.Unpin: await FrmPlugin.unpinChat(Id); break;
                        // Mute lasts eight hours from the moment the action runs.
                        case ChatAction.Mute: await FrmPlugin.muteChat(Id, DateTime.Now.AddHours(8)); break;
                        case ChatAction.Unmute: await FrmPlugin.unmuteChat(Id); break;
                        case ChatAction.Archive: await FrmPlugin.archiveChat(Id); break;
                        case ChatAction.Unarchive: await FrmPlugin.unarchiveChat(Id); break;
                        case ChatAction.Read: await FrmPlugin.sendSeen(Id); break;
                        case ChatAction.Unread: await FrmPlugin.markChatUnread(Id); break;
                        // Clearing and deleting first fetch the chat object by id, then call the
                        // operation on that object.
                        case ChatAction.ClearMessage: await (await FrmPlugin.getChatById(Id)).clearMessages(); break;
                        case ChatAction.DeleteChat: await (await FrmPlugin.getChatById(Id)).delete(); break;
                    }
                }

                Step = 4;
                // Dropping the cache makes ChatGetList read the page again with the current search
                // text; it is async void, so RunAction returns without waiting for the new list.
                chats = null;
                ChatGetList(TxtCari.Text);
            }
            catch (Exception ex)
            {
                // The log line names the action as well as the step.
                FrmPlugin.AddLog($"RunAction {action} step {Step} : {ex.Message}", "Error", true);
            }
        }

        /// <summary>
        /// Composes a message in FrmSendMsg and queues it in the outbox for each target, with
        /// {name} replaced by that chat's name.
        /// </summary>
        private void SendMessage(bool IsFromActions = false)
        {
            int Step = 0;
            try
            {
                Step = 1;
                if (IsFromActions) SelectTicked();
                if (SelectedIds.Count == 0)
                {
                    ShowWarningDialog("ObsaLin Desktop", BaseConfig<CT>.Current.Select + " " + BaseConfig<CT>.Current.Chats, UIStyle.Orange, false);
                    return;
                }

                Step = 2;
                IdNama first = SelectedIds[0];
                // Title text for the recipients: the name with the id in brackets, or the id alone
                // when the name is empty or equal to the id; three targets starting with Shop
                // (12345) give "Shop (12345)" followed by the configured and/another words and the
                // count 2.
                string strPenerima = string.IsNullOrEmpty(first.Nama) || first.Nama == first.Id ? first.Id : $"{first.Nama} ({first.Id})";
                if (SelectedIds.Count > 1)
                    strPenerima += $" {BaseConfig<CT>.Current.And} {SelectedIds.Count - 1} {BaseConfig<CT>.Current.Another} {BaseConfig<CT>.Current.Chats}";

                Step = 3;
                List<string> lTextMsg = new List<string>();
                List<ObsalinFile> lFiles = new List<ObsalinFile>();
                bool IsBroadcast = false;
                bool IsAddToCampaign = false;
                DialogResult dlgResult = new FrmSendMsg().GetMessage(ref lTextMsg, ref lFiles, ref IsBroadcast, ref IsAddToCampaign, BaseConfig<CT>.Current.SendMsgTo + " " + strPenerima);
                // Nothing is queued unless the dialog ends with OK and holds at least one text
                // line or one file.
                if ((lTextMsg.Count > 0 || lFiles.Count > 0) && dlgResult == DialogResult.OK)
                {
                    foreach (IdNama idnama in SelectedIds)
                    {
                        Step = 4;
                        // Each target gets its own outbox entry with its own name in place of
                        // {name}; a null name makes Replace remove the placeholder.
                        string strId = idnama.Id.Contains("@") ? idnama.Id : idnama.Id + "@c.us";
                        List<string> texts = lTextMsg.Select(x => x.Replace("{name}", idnama.Nama)).ToList();
                        FrmPlugin.Outbox.AddMessage(new List<IdNama> { new IdNama(strId, idnama.Nama) }, texts, lFiles, IsBroadcast, IsAddToCampaign, 0L, 0L, 0L);
                    }
                }
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"SendMessage step {Step} : {ex.Message}", "Error", true);
            }
        }

        /// <summary>
        /// Opens the clicked group's participants in FrmWaMember.
        /// </summary>
        private async Task ShowMembers()
        {
            var Step = 0;
            try
            {
                Step = 1;
                // The cast gives null for a chat that is not a group, and the method then quietly
                // returns.
                GroupChat group = await FrmPlugin.getChatById(SelectedIds[0].Id) as GroupChat;
                if (group == null) return;
                Step = 2;
                // The participants are handed to a modal FrmWaMember, which is disposed when it
                // closes.
                using (FrmWaMember frm = new FrmWaMember(FrmPlugin, group.getParticipants()))
                    frm.ShowDialog();
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"ShowMembers step {Step} : {ex.Message}", "Error", true);
            }
        }

        private async void CmdActExport_Click(object sender, EventArgs e)
        {
            var Step = 0;
            try
            {
                Step = 1;
                // The export holds the listed chats; their count is what the subscription check
                // is asked about, as in the contacts dialog.
                RsApi<FinalBerlangganan> rs = await new Api().GetBerlangganan("Channel", FrmPlugin.ToolId, datas.Count);
                if (rs.IsError)
                {
                    // A "reached the limit" error offers the pricing page when the user agrees;
                    // any other error is only logged as Info.
                    if (rs.ErrMsg.Contains("reached the limit") && ShowAskDialog("ObsaLin Desktop", rs.ErrMsg + ". " + BaseConfig<CT>.Current.DoYouWantUpgrade, UIStyle.Orange, false))
                        System.Diagnostics.Process.Start("https://www.obsalin.example/pricing/");
                    else
                        FrmPlugin.AddLog(rs.ErrMsg, "Info", true);
                    return;
                }

                Step = 2;
                // These are DataChat property names; ExportListToExcel looks each one up by
                // reflection, so a name without a matching property yields an empty column.
                List<string> Headers = new List<string> { "id", "name", "isGroup", "unreadCount", "pinned", "isMuted", "archived" };
                // Exports datas, which holds the chats listed after the search across all pages,
                // not just the page shown.
                string NamaFile = new ExportHelper().ExportListToExcel(datas, Headers);
                UIMessageTip.ShowOk(BaseConfig<CT>.Current.Success ?? "");

                Step = 3;
                // Opens the written file with the program the system assigns to .xlsx files.
                System.Diagnostics.Process.Start(NamaFile);
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"CmdActExport_Click step {Step} : {ex.Message}", "Error", true);
            }
        }

        private void CloseForm(bool IsSetIds = true)
        {
            if (IsSetIds) SelectTicked();
            // The account window gets this very list, ticked or not; an empty list means nothing
            // was chosen.
            FrmPlugin.SelectedIds = SelectedIds;
            Close();
        }

        private async Task TampilkanChat()
        {
            // Uses the first target only; with no targets Id stays null and nothing opens.
            string Id = SelectedIds.FirstOrDefault()?.Id;
            try
            {
                if (string.IsNullOrEmpty(Id)) return;
                // A bare number gets @c.us added, while ids that already hold @, such as groups,
                // are used as they are.
                if (!Id.Contains("@")) Id += "@c.us";
                await FrmPlugin.openChatWindow(Id);
            }
            catch (Exception ex)
            {
                // The log line names the chat id that failed to open.
                FrmPlugin.AddLog("TampilkanChat '" + Id + "' : " + ex.Message, "Error", true);
            }
        }

        public void TranslateForm()
        {
            CT lang = BaseConfig<CT>.Current;
            // This title holds only until the first ChatGetList, which replaces it with the count
            // of listed chats.
            Text = lang.Chats;
            cAct.HeaderText = lang.Act;
            cId.HeaderText = lang.Id;
            cName.HeaderText = lang.Name;
            // These five headers are fixed English text, since the configured language values are
            // not used for them.
            cIsGroup.HeaderText = "Group";
            cUnread.HeaderText = "Unread";
            cPinned.HeaderText = "Pinned";
            cMuted.HeaderText = "Muted";
            cArchived.HeaderText = "Archived";
            CmdAction.Text = lang.Actions;
            CmdActSelectAll.Text = lang.SelectAll;
            CmdActDeselectAll.Text = lang.DeselectAll;
            CmdActSendMessage.Text = lang.SendMessage;
            CmdActReload.Text = lang.Reload;
            CmdActExport.Text = lang.ExportToExcel;
            CmdChatSendMsg.Text = lang.SendMessage;
            CmdChatDetail.Text = lang.OpenChatWindow;
            CmdChatMembers.Text = lang.GroupMembers;
        }
    }
}

/*
 * Shows a chat group's participants in a paged, checkable grid and lets the user search, filter,
 * message, open chats for, save or export them. TimerStart fires once after the form appears and
 * calls MemberGetList, which builds members from the participants, derives the visible list datas
 * from the search text and filter ticks, and binds the grid. On that first load only it also
 * starts TimerExtract, which looks up each member's contact, rewrites the entry and rebuilds the
 * view. Grid clicks put one row into SelectedIds, while menu actions and OK collect every checked
 * entry of datas into it before messaging, saving or handing the selection back to FrmPlugin.
 */
using Mapster;
using MapsterMapper;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
    /// <summary>
    /// Form Group Member
    /// </summary>
    public class FrmWaMember : UIEditForm
    {
        private Sunny.UI.UIDataGridView Grid1;
        private Sunny.UI.UISymbolButton CmdAction;
        private UIContextMenuStrip MnActions;
        private ToolStripMenuItem CmdActExport;
        /// <summary>
        /// Owning window; it supplies logging, contact lookup, chat opening, the outbox and the
        /// config, and it receives the final selection in CloseForm.
        /// </summary>
        private FrmWhatsApp FrmPlugin;
        /// <summary>
        /// Raw participants passed in; they are read only while members is null.
        /// </summary>
        private List<GroupParticipant> Participants;
        /// <summary>
        /// Full member list that the view is derived from; null means not loaded yet, which makes
        /// MemberGetList rebuild it from Participants and start the contact lookup.
        /// </summary>
        private List<DataGroupMember> members = null;
        /// <summary>
        /// Members currently shown after search and filters; selection, export and sending all read
        /// their ticks from this list, not from the grid.
        /// </summary>
        private List<DataGroupMember> datas = new List<DataGroupMember>();
        private Sunny.UI.UIPagination uiPagination1;
        private System.Windows.Forms.Timer TimerStart;
        private Sunny.UI.UIProgressIndicator Progress1;
        private Sunny.UI.UITextBox TxtCari;
        private Sunny.UI.UISymbolButton CmdCari;
        private UIContextMenuStrip MnContact;
        private ToolStripMenuItem CmdContactDetail;
        private ToolStripMenuItem CmdContactSendMsg;
        private ToolStripMenuItem CmdActSelectAll;
        private ToolStripMenuItem CmdActDeselectAll;
        private ToolStripSeparator separator1ToolStripMenuItem;
        private ToolStripMenuItem CmdActSendMessage;
        private ToolStripSeparator separator2ToolStripMenuItem;
        private System.Windows.Forms.Timer TimerExtract;
        private Sunny.UI.UIProcessBar Progress2;
        private ToolStripMenuItem CmdActReload;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem CmdExtra;
        private ToolStripMenuItem FltAdmin;
        private ToolStripMenuItem FltSuperAdmin;
        private ToolStripMenuItem FltMyContact;
        private ToolStripMenuItem FltBusiness;
        private ToolStripMenuItem FltBlocked;
        private DataGridViewCheckBoxColumn X;
        private DataGridViewButtonColumn cAct;
        private DataGridViewTextBoxColumn cId;
        private DataGridViewTextBoxColumn cName;
        private DataGridViewCheckBoxColumn cIsAdmin;
        private DataGridViewCheckBoxColumn cIsSuperAdmin;
        private DataGridViewCheckBoxColumn cIsMyContact;
        private DataGridViewCheckBoxColumn cIsBusiness;
        private DataGridViewCheckBoxColumn cIsBlocked;
        private ToolStripMenuItem CmdAddToList;
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Takes the owning window and the group's participants; no data is loaded here, because
        /// loading waits for TimerStart.
        /// </summary>
        public FrmWaMember(FrmWhatsApp frmPlugin, List<GroupParticipant> participants)
        {
            InitializeComponent();
            Style = Sunny.UI.UIStyle.Green;
            this.Icon = App.FrmMain.Icon;
            FrmPlugin = frmPlugin;
            Participants = participants;
            ButtonOkClick += new EventHandler(ButtonOkClick_Handler);            

            // Tells Mapster to fill DataGroupMember.id from the participant's id._serialized when
            // MemberGetList adapts the participant list; other members map by matching names.
            TypeAdapterConfig<GroupParticipant, DataGroupMember>
                        .NewConfig().
                        Map(dest => dest.id, src => src.id._serialized);

            TranslateForm();
        }

        /// <summary>
        /// Working recipient list shared by the click handlers, SendMessage, TampilkanChat,
        /// CmdAddToList and CloseForm; each one fills it afresh before use.
        /// </summary>
        List<IdNama> SelectedIds = new List<IdNama>();

        private void Grid1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Clicking the cAct button cell of a data row targets just that row and pops the
                // contact menu at the mouse; row -1 is the header.
                if (e.RowIndex >= 0 && e.ColumnIndex == Grid1.Columns["cAct"].Index)
                {
                    // Columns 2 and 3 are cId and cName because of their order in
                    // InitializeComponent, so reordering the columns there breaks these reads.
                    var Id = (string)Grid1[2, e.RowIndex].Value;
                    var Nama = (string)Grid1[3, e.RowIndex].Value;
                    SelectedIds.Clear();
                    SelectedIds.Add(new IdNama(Id, Nama));
                    MnContact.Show(Cursor.Position.X, Cursor.Position.Y);
                }
            }
            catch
            {
            }
        }

        private void Grid1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Double-clicking any data row opens that member's chat.
                if (e.RowIndex >= 0)
                {
                    var Id = (string)Grid1[2, e.RowIndex].Value;
                    var Nama = (string)Grid1[3, e.RowIndex].Value;
                    SelectedIds.Clear();
                    SelectedIds.Add(new IdNama(Id, Nama));
                    TampilkanChat();
                }
            }
            catch
            {
            }
        }

        private void Grid1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0)
                {
                    // Copies a tick in the X column back to the matching entry in datas, found by
                    // id. The grid shows ids without "@c.us" and MemberGetList strips the same
                    // suffix from datas, so the two compare equal and the menu actions see the
                    // tick.
                    if (e.ColumnIndex == Grid1.Columns["X"].Index)
                    {
                        var Value = (bool)Grid1[0, e.RowIndex].Value;
                        var Id = (string)Grid1[2, e.RowIndex].Value;
                        DataGroupMember  data = datas.Find(x => x.id == Id);
                        if (data != null) data.Chk = Value;
                    }

                }
            }
            catch
            {
            }
        }

        private void Grid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // CellContentClick on cId fires when the id text itself is clicked, which
                // SetHyperLinkOnGrid styles like a link; it messages that single member.
                if (e.RowIndex >= 0 && e.ColumnIndex == Grid1.Columns["cId"].Index)
                {
                    var Id = (string)Grid1[2, e.RowIndex].Value;
                    var Nama = (string)Grid1[3, e.RowIndex].Value;
                    SelectedIds.Clear();
                    SelectedIds.Add(new IdNama(Id, Nama));
                    SendMessage();
                }
            }
            catch
            {

            }
        }

        private void CmdAction_Click(object sender, EventArgs e)
        {
            // Drops the actions menu just below the button's left edge.
            this.CmdAction.ShowContextMenuStrip(MnActions, 0, CmdAction.Height);
        }

        private void CmdActSelectAll_Click(object sender, EventArgs e)
        {
            GridSelect(IsSelect: true);
        }


        private void CmdActDeselectAll_Click(object sender, EventArgs e)
        {
            GridSelect(IsSelect: false);
        }

        private void CmdActSendMessage_Click(object sender, EventArgs e)
        {
            // true makes SendMessage gather every checked entry of datas instead of using the
            // clicked row.
            SendMessage(true);
        }

        private void CmdActReload_Click(object sender, EventArgs e)
        {
            // Clearing members forces MemberGetList to rebuild from Participants and to run the
            // contact lookup again; the search box is cleared so the whole list shows, while
            // filter ticks stay in force.
            members = null;
            datas = new List<DataGroupMember>();
            TxtCari.Text = "";
            MemberGetList(TxtSearch : "");
        }

        private async void CmdActExport_Click(object sender, EventArgs e)
        {
            int Step = 0;
            try
            {

                Step = 1;
                // Exports datas, which holds only the members left by the current search and
                // filters; the Step numbers are reported in the log if something throws.
                var dataExport = datas.Adapt<List<DataGroupMemberExport>>();

                Step = 2;
                // Asks the subscription service whether dataExport.Count rows may be exported for
                // this tool id; any error ends the export without writing a file.
                var rs = await new Obsalin.Api().GetBerlangganan("Channel",FrmPlugin.ToolId, dataExport.Count);
                if (rs.IsError)
                {
                    // The two limit messages are matched by exact text and both offer the pricing
                    // page; any other error is only logged.
                    if (rs.ErrMsg == "you have reached the limit. Your level is trial, the maximum export is 100 data")
                    {
                        var konfirmasi = ShowAskDialog("ObsaLin Desktop", "You have reached the limit. Your level is trial, the maximum export is 100 data.", UIStyle.Orange, IsDrag: false);
                        if (konfirmasi)
                            Process.Start("https://www.vendor.example/pricing/");
                        return;
                    }
                    else if (rs.ErrMsg == "You have reached limit.")
                    {
                        Step = 3;
                        var konfirmasi = ShowAskDialog("ObsaLin Desktop", BaseConfig<CT>.Current.DoYouWantUpgrade, UIStyle.Orange, IsDrag: false);
                        if (konfirmasi)
                            Process.Start("https://www.vendor.example/pricing/");
                    }
                    else
                    {
                        FrmPlugin.AddLog(rs.ErrMsg, "Info", true);
                    }
                    return;
                }


                Step = 4;
                // The column headers are the public instance property names of
                // DataGroupMemberExport, in the order reflection returns them.
                var propertyInfos = typeof(DataGroupMemberExport).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                List<string> Headers = propertyInfos.Select(x => x.Name).ToList<string>();
                var NamaFile = new ExportHelper().ExportListToExcel(dataExport, Headers);
                UIMessageTip.ShowOk(BaseConfig<CT>.Current.Success ?? "");

                Step = 5;
                // An empty or null file name skips opening; otherwise Process.Start hands the file
                // to the shell, which opens it in its default program.
                if (!string.IsNullOrEmpty(NamaFile))
                    Process.Start(NamaFile);
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"CmdActExport_Click step {Step} : {ex.Message}","Error", true);
            }
        }

        #region Filter
        /// <summary>
        /// Each filter item flips its own tick and rebuilds the view with the current search text;
        /// ticked filters combine, so a member must meet all of them.
        /// </summary>
        private void FltAdmin_Click(object sender, EventArgs e)
        {
            FltAdmin.Checked = !FltAdmin.Checked;
            MemberGetList(TxtSearch: TxtCari.Text);
        }


        private void FltSuperAdmin_Click(object sender, EventArgs e)
        {
            FltSuperAdmin.Checked = !FltSuperAdmin.Checked;
            MemberGetList(TxtSearch: TxtCari.Text);
        }

        private void FltMyContact_Click(object sender, EventArgs e)
        {
            FltMyContact.Checked = !FltMyContact.Checked;
            MemberGetList(TxtSearch: TxtCari.Text);
        }


        private void FltBusiness_Click(object sender, EventArgs e)
        {
            FltBusiness.Checked = !FltBusiness.Checked;
            MemberGetList(TxtSearch: TxtCari.Text);
        }


        private void FltBlocked_Click(object sender, EventArgs e)
        {
            FltBlocked.Checked = !FltBlocked.Checked;
            MemberGetList(TxtSearch: TxtCari.Text);
        }

        #endregion

        private async void CmdAddToList_Click(object sender, EventArgs e)
        {
            int Step = 0;
            try
            {
                Step = 1;
                // Saves the checked members of datas to the saved list through FrmPlugin; if none
                // are checked it warns and stops.
                SelectedIds.Clear();
                foreach (var item in datas)
                {
                    if (item.Chk)
                        SelectedIds.Add(new IdNama(item.id, item.name));
                }

                Step = 2;
                if (SelectedIds.Count() == 0)
                {
                    ShowWarningDialog("ObsaLin Desktop", BaseConfig<CT>.Current.Select + " " + BaseConfig<CT>.Current.Users, style: UIStyle.Orange, IsDrag: false);
                    return;
                }

                Step = 3;
                await FrmPlugin.SaveUserToMyObsaLin(SelectedIds);
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"CmdAddToList_Click step {Step} : {ex.Message}", "Info", true);
            }
        }

        private void CmdContactDetail_Click(object sender, EventArgs e)
        {
            TampilkanChat();
        }

        private void CmdContactSendMsg_Click(object sender, EventArgs e)
        {
            SendMessage();
        }

        private void TxtCari_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the search box runs the search, the same as CmdCari.
            if (e.KeyCode == Keys.Return)
            {
                MemberGetList(TxtSearch: TxtCari.Text);
            }
        }

        private void CmdCari_Click(object sender, EventArgs e)
        {
            MemberGetList(TxtSearch: TxtCari.Text);
        }

        private void uiPagination1_PageChanged(object sender, object pagingSource, int pageIndex, int count)
        {
            // The pager hands over the rows of the new page, which become the grid's source.
            Grid1.DataSource = pagingSource;
        }

        private void TimerStart_Tick(object sender, EventArgs e)
        {
            // TimerStart is enabled at 200 ms in InitializeComponent; its first tick turns it off
            // so the load runs once, after the form has been shown.
            TimerStart.Enabled = false;
            MemberGetList();
        }

        private async void TimerExtract_Tick(object sender, EventArgs e)
        {
            int Step = 0;
            try
            {

                // Runs the per-member contact lookup started by the first MemberGetList, on the
                // form's thread through Invoke; the timer is disabled first so it does not tick
                // again.
                this.Invoke(new Action(async () =>
                {
                    // Errors of this async lambda never reach the caller's catch below, so they
                    // are caught here.
                    try
                    {
                        Step = 1;
                        TimerExtract.Enabled = false;
                        // The lookup keeps to the list shown when it started: a search, filter or
                        // reload meanwhile gives datas a new list, which must not become members.
                        List<DataGroupMember> datas = this.datas;

                        // Progress2 counts the processed members, from 0 up to datas.Count.
                        Progress2.Maximum = datas.Count;
                        Progress2.Value = 0;
                        Progress2.Visible = true;

                        Step = 2;
                        int Ke = 0;
                        foreach (var data in datas)
                        {
                            Step = 3;
                            var Id = data.id;
                            // Ids shown in the grid have had "@c.us" stripped, so it is put back
                            // before the lookup; ids that already contain "@" are passed as they are.
                            if (!Id.Contains("@")) Id += "@c.us";

                            Step = 4;
                            var contact = await FrmPlugin.getContactById(Id);
                            // A member with no contact found keeps its entry unchanged. A found one
                            // gets its id, name, contact and blocked flags from the contact and its
                            // tick cleared, and a null isBusiness is stored as false.
                            if (contact != null)
                            {
                                data.Chk = false;
                                data.Act = "...";
                                data.id = contact.id._serialized;
                                data.name = contact.name;

                                data.isMyContact = contact.isMyContact;
                                data.isBusiness = contact.isBusiness == null ? false : contact.isBusiness;
                                data.isBlocked = contact.isBlocked;
                            }

                            Ke++;
                            Progress2.Value = Ke;
                            // Lets the window repaint and handle input between lookups, since the loop
                            // runs on the form's thread.
                            Application.DoEvents();

                        }

                        Step = 5;
                        // The enriched list becomes the source for later searches. Because members is
                        // no longer null, MemberGetList does not start this timer again; it is called
                        // here without search text.
                        members = datas;
                        MemberGetList();

                        Step = 6;
                        Progress2.Visible = false;
                    }
                    catch (Exception ex)
                    {
                        FrmPlugin.AddLog($"TimerExtract_Tick step {Step} : {ex.Message}", "Error", true);
                    }
                }));

            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"TimerExtract_Tick step {Step} : {ex.Message}", "Error", true);
            }
        }

        #region Handle

        private void ButtonOkClick_Handler(object sender, EventArgs e)
        {
            // OK hands the checked members back to FrmPlugin and closes the form.
            CloseForm(true);
        }
        #endregion


        #region ModuleMethods
        private void GridInit()
        {
            try
            {
                // Left-aligns the id and name headers, which the grid's header style otherwise
                // centres.
                Grid1.Columns["cId"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                Grid1.Columns["cName"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Set Text Column Id to hyperlink
        /// </summary>
        private void SetHyperLinkOnGrid()
        {
            try
            {
                if (Grid1.Columns.Contains("cId"))
                {
                    // Replaces the whole cId cell style, including the 11.25 pt font set in
                    // InitializeComponent, with the blue 12 pt style.
                    Grid1.Columns["cId"].DefaultCellStyle = GetHyperLinkStyleForGridCell();
                }
            }
            catch (Exception)
            {
            }
        }



        private void GridSelect(bool IsSelect)
        {
            try
            {
                // Sets the X tick on every row in Grid1, which holds only the current page of 50
                // rows while paging, so other pages keep their ticks; each change reaches datas
                // through Grid1_CellValueChanged.
                foreach (DataGridViewRow row in Grid1.Rows)
                {
                    // Column 0 must stay the X checkbox column for this cast to work.
                    DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)(row.Cells[0]);
                    chk.Value = IsSelect;
                }
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog("GridSelect : " + ex.Message, "Error", true);
            }
        }

        private void MemberGetList(string TxtSearch = "")
        {
            int Step = 0;
            try
            {
                // Hides the controls and shows the spinner while the view is rebuilt; any
                // exception is logged with the last Step reached.
                Step = 1;
                Grid1.Visible = false;
                uiPagination1.Visible = false;
                CmdAction.Visible = false;
                TxtCari.Visible = false;
                CmdCari.Visible = false;
                Progress1.Visible = true;


                Step = 2;
                bool bSetTimerExtract = false;
                // First load only: builds members from Participants with the Mapster rule from the
                // constructor, and remembers to start TimerExtract at the end.
                if (members == null)
                {
                    bSetTimerExtract = true;
                    members = Participants.Adapt<List<DataGroupMember>>();
                }

                Step = 3;
                // datas is rebuilt from members on every call, so search and filters always start
                // from the full list.
                datas = members.Adapt<List<DataGroupMember>>();
                if (datas == null)
                {
                    ShowWarningDialog(BaseConfig<CT>.Current.DataEmpty, false);
                    return;
                }

                Step = 4;
                // The id match is case sensitive and the name match is not. For example, "shop"
                // keeps a member named "Shop Team", and "628" keeps any id that contains those
                // digits; members with an empty name can match by id only.
                if ((!string.IsNullOrEmpty(TxtSearch)))
                {
                    Step = 5;
                    List<DataGroupMember> searchMatches = new List<DataGroupMember>();
                    foreach (var item in datas)
                    {
                        Step = 6;
                        if (item.id.Contains(TxtSearch))
                        {
                            searchMatches.Add(item);
                        }
                        else if (!string.IsNullOrEmpty(item.name))
                        {
                            if (item.name.ToUpper().Contains(TxtSearch.ToUpper()))
                                searchMatches.Add(item);
                        }

                    }
                    Step = 7;
                    datas = searchMatches;
                }


                Step = 8;
                // Rows to drop are collected here and removed after the loop, because removing
                // entries from datas while enumerating it would throw.
                List <DataGroupMember> datasToRemove = new List<DataGroupMember>();
                foreach (var item in datas)
                {
                    // Act feeds the cAct button text, and the "@c.us" suffix is stripped for
                    // display; this changes the entries in datas in place.
                    item.Act = "...";
                    item.id = item.id.Replace("@c.us","");

                    Step = 81;
                    // The status@broadcast entry is always dropped. It can be listed twice when a
                    // filter also rejects it, which is harmless because List.Remove just returns
                    // false for an entry already removed.
                    if (item.id == "status@broadcast")
                        datasToRemove.Add(item);

                    Step = 82;
                    // A ticked filter rejects the member if its flag is false; continue stops at
                    // the first rejection, so an entry is listed once per filter pass.
                    if (FltAdmin.Checked)
                    {
                        if (!item.isAdmin)
                        {
                            datasToRemove.Add(item);
                            continue;
                        }
                    }
                    
                    Step = 83;
                    if (FltSuperAdmin.Checked)
                    {
                        if (!item.isSuperAdmin)
                        {
                            datasToRemove.Add(item);
                            continue;
                        }
                    }

                    Step = 84;
                    if (FltMyContact.Checked)
                    {
                        if (!item.isMyContact )
                        {
                            datasToRemove.Add(item);
                            continue;
                        }
                    }
                    
                    Step = 85;
                    if (FltBusiness.Checked)
                    {
                        // isBusiness is nullable, and null counts as not a business.
                        if (!(item.isBusiness ?? false))
                        {
                            datasToRemove.Add(item);
                            continue;
                        }
                    }

                    Step = 86;
                    if (FltBlocked.Checked)
                    {
                        if (!item.isBlocked)
                        {
                            datasToRemove.Add(item);
                        }
                    }

                    Step = 87;
                }

                Step = 9;
                foreach (var item in datasToRemove)
                {
                    datas.Remove(item);
                }

                Step = 10;
                // With no rows, the grid is bound to the empty list directly and the pager stays
                // hidden.
                if (datas.Count == 0)
                {
                    Step = 11;
                    Grid1.DataSource = datas;
                    Grid1.Visible = true;
                    CmdAction.Visible = true;

                }
                else
                {
                    Step = 12;
                    // The pager splits datas into pages of PageSize, which is 50 from
                    // InitializeComponent; for example, 120 members give pages of 50, 50 and 20.
                    // The grid shows page 1, and later pages arrive through
                    // uiPagination1_PageChanged.
                    uiPagination1.DataSource = datas;
                    uiPagination1.ActivePage = 1;
                    uiPagination1.Visible = true;

                    Step = 13;
                    Grid1.DataSource = uiPagination1.PageDataSource;
                    Grid1.Visible = true;

                    GridInit();
                    CmdAction.Visible = true;

                }

                Step = 14;
                SetHyperLinkOnGrid();

                Step = 15;
                Progress1.Visible = false;
                TxtCari.Visible = true;
                CmdCari.Visible = true;
                TxtCari.Select();
                // The contact lookup starts only now, after the first list is on screen.
                if (bSetTimerExtract)
                    TimerExtract.Enabled = true;


                // The title shows the count after search and filters, not the group size.
                this.Text = $"{BaseConfig<CT>.Current.GroupMembers} : {datas.Count}";

            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"MemberGetList step {Step} : {ex.Message}", "Error", true);
            }
        }

        private void SendMessage(bool IsFromActions = false)
        {
            int Step = 0;
            try
            {
                Step = 1;

                // With IsFromActions, the recipients are the checked entries of datas; otherwise
                // SelectedIds already holds the clicked row.
                if (IsFromActions)
                {
                    SelectedIds.Clear();
                    foreach (var item in datas)
                    {
                        if (item.Chk)
                            SelectedIds.Add(new IdNama(item.id, item.name));
                    }
                }

                Step = 2;
                if (SelectedIds.Count() == 0)
                {
                    ShowWarningDialog("ObsaLin Desktop", BaseConfig<CT>.Current.Select + " " + BaseConfig<CT>.Current.Contacts, style: UIStyle.Orange, IsDrag: false);
                    return;
                }


                Step = 3;
                var Id = SelectedIds.FirstOrDefault().Id;
                // The dialog caption names the first recipient. An empty name becomes "Unknow",
                // and the name and id are both shown unless they are equal. Further recipients add
                // a count: three selected give the first name and id followed by the And, 2,
                // Another and Contacts texts.
                var Nama = string.IsNullOrEmpty(SelectedIds.FirstOrDefault().Nama) ? "Unknow" : SelectedIds.FirstOrDefault().Nama;
                var NamaContacts = Id == Nama ? Nama : $"{Nama} ({Id})";
                if (SelectedIds.Count() > 1) NamaContacts += $" {BaseConfig<CT>.Current.And} {SelectedIds.Count() - 1} {BaseConfig<CT>.Current.Another} {BaseConfig<CT>.Current.Contacts}";

                Step = 4;
                var datasMsg = new List<string>();
                var datasAtc = new List<ObsalinFile>();
                var isBroadcast = false;
                var isAddToCampaign = false;
                var FrmSendMsg = new FrmSendMsg();
                // GetMessage fills datasMsg, datasAtc and the broadcast and add-to-campaign flags through ref
                // and returns the dialog result; nothing is queued unless that result is OK and at
                // least one message or attachment came back.
                var DlgRS = FrmSendMsg.GetMessage(ref datasMsg, ref datasAtc, ref isBroadcast, ref isAddToCampaign, $"{BaseConfig<CT>.Current.SendMsgTo} {NamaContacts}");


                if ((datasMsg.Count > 0 || datasAtc.Count > 0) && DlgRS == System.Windows.Forms.DialogResult.OK)
                {
                    foreach (var sel in SelectedIds)
                    {
                        Step = 5;
                        var ToUser = sel.Id;
                        // Bare ids get "@c.us" added back, as in the contact lookup.
                        if (!ToUser.Contains("@")) ToUser += "@c.us";


                        Step = 6;
                        var opts = new MessageSendOptions(FrmPlugin.Cfg);

                        Step = 7;
                        var Messages = new List<string>();
                        foreach (var item in datasMsg)
                        {
                            // "{name}" in each message is replaced by this recipient's name, so
                            // every recipient gets a personalized copy. The "Unknow" fallback
                            // applies only to the caption, so a null name removes the placeholder.
                            Messages.Add(item.Replace("{name}", sel.Nama));
                        }
                        var recipient = new List<IdNama>() { new IdNama(ToUser, sel.Nama) };
                        // Each recipient is queued separately with a one-entry list, and all share
                        // the same attachments and flags.
                        FrmPlugin.Outbox.AddMessage(recipient, Messages, datasAtc, isBroadcast, isAddToCampaign);
                    }
                }
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"SendMessage step {Step} : {ex.Message}", "Error", true);
            }
        }

        private void CloseForm(bool IsSetIds = true)
        {
            // With IsSetIds, SelectedIds is refilled from the checked entries of datas, so members
            // hidden by search or filters are not returned; the list is handed to
            // FrmPlugin.SelectedIds before the form closes.
            if (IsSetIds)
            {
                SelectedIds.Clear();
                foreach (var item in datas)
                {
                    if (item.Chk)
                        SelectedIds.Add(new IdNama(item.id, item.name));
                }
            }
            FrmPlugin.SelectedIds = SelectedIds;
            Close();
        }

        private async void TampilkanChat()
        {
            // Opens the chat of the first entry in SelectedIds, adding "@c.us" to bare ids. An
            // error whose message contains "Cannot read property" is shown as the chat session not
            // being available; other errors are logged.
            var Id = SelectedIds.FirstOrDefault().Id;
            try
            {
                if (!string.IsNullOrEmpty(Id))
                {
                    if (!Id.Contains("@")) Id += "@c.us";
                    await FrmPlugin.openChatWindow(Id);
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Cannot read property"))
                    MessageBox.Show("Chat session for '" + Id + "' is not available.", "ObsaLin Desktop");
                else
                    FrmPlugin.AddLog("TampilkanChat '" + Id + "' : " + ex.Message, "Error", true);
            }
        }

        /// <summary>
        /// Translate Form to Text Current Language
        /// </summary>
        public void TranslateForm()
        {
            // Sets the title, column headers and menu texts from BaseConfig<CT>.Current; the
            // constructor calls this once, so a later language change needs another call.
            var CT = BaseConfig<CT>.Current;
            this.Text = CT.GroupMembers;

            cAct.HeaderText = CT.Act;
            cId.HeaderText = CT.Id;
            cName.HeaderText = CT.Name;
            cIsAdmin.HeaderText = CT.Admin;
            cIsSuperAdmin.HeaderText = CT.SuperAdmin;
            cIsMyContact.HeaderText = CT.MyContact;
            cIsBusiness.HeaderText = CT.Business;
            cIsBlocked.HeaderText = CT.Blocked;

            CmdAction.Text = CT.Actions;
            CmdActSelectAll.Text = CT.SelectAll;
            CmdActDeselectAll.Text = CT.DeselectAll;
            CmdActSendMessage.Text = CT.SendMessage;
            CmdActReload.Text = CT.Reload;
            CmdActExport.Text = CT.ExportToExcel;
            CmdExtra.Text = CT.Extra;

            FltAdmin.Text = CT.FltAdmin;
            FltSuperAdmin.Text = CT.FltSuperAdmin;
            FltMyContact.Text = CT.FltMyContact;
            FltBusiness.Text = CT.FltBusiness;
            FltBlocked.Text = CT.FltBlocked;

            CmdContactSendMsg.Text = CT.SendMessage;
            CmdContactDetail.Text = CT.OpenChatWindow;
        }

        private DataGridViewCellStyle GetHyperLinkStyleForGridCell()
        {
            // Builds a fresh style with a blue Arial 12 pt regular font; each call creates a new
            // Font.
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.Font = new Font(new FontFamily("Arial"), 12, FontStyle.Regular);
            cellStyle.ForeColor = Color.Blue;
            return cellStyle;
        }

        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the two timers, before the base form
            // cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer
        /// <summary>
        /// Creates the controls and wires their events. The handlers' index reads rely on the grid
        /// column order X, cAct, cId, cName, then the flag columns, and each column's
        /// DataPropertyName binds it to the DataGroupMember property of that name. The pager shows
        /// 50 rows a page, TimerStart starts enabled at 200 ms, and TimerExtract has no interval
        /// set and is enabled only from code.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWaMember));
			this.Grid1 = new Sunny.UI.UIDataGridView();
			this.X = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.cAct = new System.Windows.Forms.DataGridViewButtonColumn();
			this.cId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cIsAdmin = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.cIsSuperAdmin = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.cIsMyContact = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.cIsBusiness = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.cIsBlocked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.CmdAction = new Sunny.UI.UISymbolButton();
			this.MnActions = new Sunny.UI.UIContextMenuStrip();
			this.CmdActSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.CmdActDeselectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.separator1ToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
			this.CmdActSendMessage = new System.Windows.Forms.ToolStripMenuItem();
			this.separator2ToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
			this.CmdActReload = new System.Windows.Forms.ToolStripMenuItem();
			this.CmdActExport = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.CmdExtra = new System.Windows.Forms.ToolStripMenuItem();
			this.FltAdmin = new System.Windows.Forms.ToolStripMenuItem();
			this.FltSuperAdmin = new System.Windows.Forms.ToolStripMenuItem();
			this.FltMyContact = new System.Windows.Forms.ToolStripMenuItem();
			this.FltBusiness = new System.Windows.Forms.ToolStripMenuItem();
			this.FltBlocked = new System.Windows.Forms.ToolStripMenuItem();
			this.uiPagination1 = new Sunny.UI.UIPagination();
			this.TimerStart = new System.Windows.Forms.Timer(this.components);
			this.Progress1 = new Sunny.UI.UIProgressIndicator();
			this.TxtCari = new Sunny.UI.UITextBox();
			this.CmdCari = new Sunny.UI.UISymbolButton();
			this.MnContact = new Sunny.UI.UIContextMenuStrip();
			this.CmdContactSendMsg = new System.Windows.Forms.ToolStripMenuItem();
			this.CmdContactDetail = new System.Windows.Forms.ToolStripMenuItem();
			this.TimerExtract = new System.Windows.Forms.Timer(this.components);
			this.Progress2 = new Sunny.UI.UIProcessBar();
			this.CmdAddToList = new System.Windows.Forms.ToolStripMenuItem();
			this.pnlBtm.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Grid1)).BeginInit();
			this.MnActions.SuspendLayout();
			this.MnContact.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlBtm
			// 
			this.pnlBtm.Controls.Add(this.CmdCari);
			this.pnlBtm.Controls.Add(this.TxtCari);
			this.pnlBtm.Controls.Add(this.CmdAction);
			this.pnlBtm.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(251)))), ((int)(((byte)(241)))));
			this.pnlBtm.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(251)))), ((int)(((byte)(241)))));
			resources.ApplyResources(this.pnlBtm, "pnlBtm");
			this.pnlBtm.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(135)))), ((int)(((byte)(64)))));
			this.pnlBtm.Style = Sunny.UI.UIStyle.Custom;
			// 
			// btnCancel
			// 
			this.btnCancel.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.btnCancel.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.btnCancel.FillDisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(118)))), ((int)(((byte)(59)))));
			this.btnCancel.FillDisableColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(103)))), ((int)(((byte)(36)))), ((int)(((byte)(0)))));
			this.btnCancel.FillHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(42)))), ((int)(((byte)(80)))));
			this.btnCancel.FillPressColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			this.btnCancel.FillSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.btnCancel.RectDisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(207)))), ((int)(((byte)(114)))), ((int)(((byte)(37)))));
			this.btnCancel.RectHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(69)))), ((int)(((byte)(100)))));
			this.btnCancel.RectPressColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(14)))), ((int)(((byte)(42)))));
			this.btnCancel.RectSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(14)))), ((int)(((byte)(42)))));
			this.btnCancel.Style = Sunny.UI.UIStyle.Custom;
			// 
			// btnOK
			// 
			this.btnOK.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.btnOK.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.btnOK.FillDisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(118)))), ((int)(((byte)(59)))));
			this.btnOK.FillDisableColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(103)))), ((int)(((byte)(36)))), ((int)(((byte)(0)))));
			this.btnOK.FillHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(42)))), ((int)(((byte)(80)))));
			this.btnOK.FillPressColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			this.btnOK.FillSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.btnOK.RectDisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(207)))), ((int)(((byte)(114)))), ((int)(((byte)(37)))));
			this.btnOK.RectHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(69)))), ((int)(((byte)(100)))));
			this.btnOK.RectPressColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(14)))), ((int)(((byte)(42)))));
			this.btnOK.RectSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(14)))), ((int)(((byte)(42)))));
			this.btnOK.Style = Sunny.UI.UIStyle.Custom;
			// 
			// Grid1
			// 
			this.Grid1.AllowUserToAddRows = false;
			this.Grid1.AllowUserToDeleteRows = false;
			this.Grid1.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(251)))), ((int)(((byte)(241)))));
			this.Grid1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.Grid1, "Grid1");
			this.Grid1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(251)))), ((int)(((byte)(241)))));
			this.Grid1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.Grid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.Grid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.X,
            this.cAct,
            this.cId,
            this.cName,
            this.cIsAdmin,
            this.cIsSuperAdmin,
            this.cIsMyContact,
            this.cIsBusiness,
            this.cIsBlocked});
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(242)))), ((int)(((byte)(212)))));
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.Grid1.DefaultCellStyle = dataGridViewCellStyle3;
			this.Grid1.EnableHeadersVisualStyles = false;
			this.Grid1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(7)))), ((int)(((byte)(42)))));
			this.Grid1.MultiSelect = false;
			this.Grid1.Name = "Grid1";
            this.Grid1.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(251)))), ((int)(((byte)(241)))));
			dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 12F);
			dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
			this.Grid1.RowHeadersVisible = false;
			dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(242)))), ((int)(((byte)(212)))));
			dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			this.Grid1.RowsDefaultCellStyle = dataGridViewCellStyle5;
			this.Grid1.RowTemplate.Height = 29;
			this.Grid1.ScrollBarBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(251)))), ((int)(((byte)(241)))));
			this.Grid1.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.Grid1.ScrollBarRectColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.Grid1.SelectedIndex = -1;
			this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.Grid1.StripeOddColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(251)))), ((int)(((byte)(241)))));
			this.Grid1.Style = Sunny.UI.UIStyle.Custom;
			this.Grid1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid1_CellClick);
			this.Grid1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid1_CellContentClick);
			this.Grid1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid1_CellDoubleClick);
			this.Grid1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid1_CellValueChanged);
			// 
			// X
			// 
			this.X.DataPropertyName = "Chk";
			resources.ApplyResources(this.X, "X");
			this.X.Name = "X";
			// 
			// cAct
			// 
			this.cAct.DataPropertyName = "Act";
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle6.Font = new System.Drawing.Font("Arial", 11.25F);
			this.cAct.DefaultCellStyle = dataGridViewCellStyle6;
			resources.ApplyResources(this.cAct, "cAct");
			this.cAct.Name = "cAct";
			this.cAct.Text = "...";
			// 
			// cId
			// 
			this.cId.DataPropertyName = "id";
			dataGridViewCellStyle7.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cId.DefaultCellStyle = dataGridViewCellStyle7;
			resources.ApplyResources(this.cId, "cId");
			this.cId.Name = "cId";
			this.cId.ReadOnly = true;
			// 
			// cName
			// 
			this.cName.DataPropertyName = "name";
			dataGridViewCellStyle8.Font = new System.Drawing.Font("Arial", 11.25F);
			this.cName.DefaultCellStyle = dataGridViewCellStyle8;
			resources.ApplyResources(this.cName, "cName");
			this.cName.Name = "cName";
			this.cName.ReadOnly = true;
			// 
			// cIsAdmin
			// 
			this.cIsAdmin.DataPropertyName = "isAdmin";
			resources.ApplyResources(this.cIsAdmin, "cIsAdmin");
			this.cIsAdmin.Name = "cIsAdmin";
			this.cIsAdmin.ReadOnly = true;
			// 
			// cIsSuperAdmin
			// 
			this.cIsSuperAdmin.DataPropertyName = "isSuperAdmin";
			resources.ApplyResources(this.cIsSuperAdmin, "cIsSuperAdmin");
			this.cIsSuperAdmin.Name = "cIsSuperAdmin";
			this.cIsSuperAdmin.ReadOnly = true;
			// 
			// cIsMyContact
			// 
			this.cIsMyContact.DataPropertyName = "isMyContact";
			resources.ApplyResources(this.cIsMyContact, "cIsMyContact");
			this.cIsMyContact.Name = "cIsMyContact";
			this.cIsMyContact.ReadOnly = true;
			this.cIsMyContact.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.cIsMyContact.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// cIsBusiness
			// 
			this.cIsBusiness.DataPropertyName = "isBusiness";
			resources.ApplyResources(this.cIsBusiness, "cIsBusiness");
			this.cIsBusiness.Name = "cIsBusiness";
			this.cIsBusiness.ReadOnly = true;
			// 
			// cIsBlocked
			// 
			this.cIsBlocked.DataPropertyName = "isBlocked";
			resources.ApplyResources(this.cIsBlocked, "cIsBlocked");
			this.cIsBlocked.Name = "cIsBlocked";
			this.cIsBlocked.ReadOnly = true;
			// 
			// CmdAction
			// 
			this.CmdAction.Cursor = System.Windows.Forms.Cursors.Hand;
			this.CmdAction.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.CmdAction.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.CmdAction.FillHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(42)))), ((int)(((byte)(80)))));
			this.CmdAction.FillPressColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			this.CmdAction.FillSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			resources.ApplyResources(this.CmdAction, "CmdAction");
			this.CmdAction.Name = "CmdAction";
			this.CmdAction.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.CmdAction.RectHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(42)))), ((int)(((byte)(80)))));
			this.CmdAction.RectPressColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			this.CmdAction.RectSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			this.CmdAction.Style = Sunny.UI.UIStyle.Custom;
			this.CmdAction.Symbol = 61451;
			this.CmdAction.Click += new System.EventHandler(this.CmdAction_Click);
			// 
			// MnActions
			// 
			this.MnActions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(251)))), ((int)(((byte)(250)))));
			resources.ApplyResources(this.MnActions, "MnActions");
			this.MnActions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			this.MnActions.IsScaled = true;
			this.MnActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CmdActSelectAll,
            this.CmdActDeselectAll,
            this.separator1ToolStripMenuItem,
            this.CmdActSendMessage,
            this.separator2ToolStripMenuItem,
            this.CmdActReload,
            this.CmdActExport,
            this.CmdAddToList,
            this.toolStripSeparator1,
            this.CmdExtra});
			this.MnActions.Name = "MnActions";
			this.MnActions.Style = Sunny.UI.UIStyle.Colorful;
			// 
			// CmdActSelectAll
			// 
			this.CmdActSelectAll.Name = "CmdActSelectAll";
			resources.ApplyResources(this.CmdActSelectAll, "CmdActSelectAll");
			this.CmdActSelectAll.Click += new System.EventHandler(this.CmdActSelectAll_Click);
			// 
			// CmdActDeselectAll
			// 
			this.CmdActDeselectAll.Name = "CmdActDeselectAll";
			resources.ApplyResources(this.CmdActDeselectAll, "CmdActDeselectAll");
			this.CmdActDeselectAll.Click += new System.EventHandler(this.CmdActDeselectAll_Click);
			// 
			// separator1ToolStripMenuItem
			// 
			this.separator1ToolStripMenuItem.Name = "separator1ToolStripMenuItem";
			resources.ApplyResources(this.separator1ToolStripMenuItem, "separator1ToolStripMenuItem");
			// 
			// CmdActSendMessage
			// 
			resources.ApplyResources(this.CmdActSendMessage, "CmdActSendMessage");
			this.CmdActSendMessage.Name = "CmdActSendMessage";
			this.CmdActSendMessage.Click += new System.EventHandler(this.CmdActSendMessage_Click);
			// 
			// separator2ToolStripMenuItem
			// 
			this.separator2ToolStripMenuItem.Name = "separator2ToolStripMenuItem";
			resources.ApplyResources(this.separator2ToolStripMenuItem, "separator2ToolStripMenuItem");
			// 
			// CmdActReload
			// 
			this.CmdActReload.Name = "CmdActReload";
			resources.ApplyResources(this.CmdActReload, "CmdActReload");
			this.CmdActReload.Click += new System.EventHandler(this.CmdActReload_Click);
			// 
			// CmdActExport
			// 
			this.CmdActExport.Name = "CmdActExport";
			resources.ApplyResources(this.CmdActExport, "CmdActExport");
			this.CmdActExport.Click += new System.EventHandler(this.CmdActExport_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// CmdExtra
			// 
			this.CmdExtra.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FltAdmin,
            this.FltSuperAdmin,
            this.FltMyContact,
            this.FltBusiness,
            this.FltBlocked});
			this.CmdExtra.Name = "CmdExtra";
			resources.ApplyResources(this.CmdExtra, "CmdExtra");
			// 
			// FltAdmin
			// 
			this.FltAdmin.Name = "FltAdmin";
			resources.ApplyResources(this.FltAdmin, "FltAdmin");
			this.FltAdmin.Click += new System.EventHandler(this.FltAdmin_Click);
			// 
			// FltSuperAdmin
			// 
			this.FltSuperAdmin.Name = "FltSuperAdmin";
			resources.ApplyResources(this.FltSuperAdmin, "FltSuperAdmin");
			this.FltSuperAdmin.Click += new System.EventHandler(this.FltSuperAdmin_Click);
			// 
			// FltMyContact
			// 
			this.FltMyContact.Name = "FltMyContact";
			resources.ApplyResources(this.FltMyContact, "FltMyContact");
			this.FltMyContact.Click += new System.EventHandler(this.FltMyContact_Click);
			// 
			// FltBusiness
			// 
			this.FltBusiness.Name = "FltBusiness";
			resources.ApplyResources(this.FltBusiness, "FltBusiness");
			this.FltBusiness.Click += new System.EventHandler(this.FltBusiness_Click);
			// 
			// FltBlocked
			// 
			this.FltBlocked.Name = "FltBlocked";
			resources.ApplyResources(this.FltBlocked, "FltBlocked");
			this.FltBlocked.Click += new System.EventHandler(this.FltBlocked_Click);
			// 
			// uiPagination1
			// 
			this.uiPagination1.ActivePage = 20;
			resources.ApplyResources(this.uiPagination1, "uiPagination1");
			this.uiPagination1.CausesValidation = false;
			this.uiPagination1.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(251)))), ((int)(((byte)(241)))));
			this.uiPagination1.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(251)))), ((int)(((byte)(241)))));
			this.uiPagination1.Name = "uiPagination1";
			this.uiPagination1.PagerCount = 11;
			this.uiPagination1.PageSize = 50;
            this.uiPagination1.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.uiPagination1.RectSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.None;
			this.uiPagination1.ShowText = false;
			this.uiPagination1.Style = Sunny.UI.UIStyle.Custom;
			this.uiPagination1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.uiPagination1.TotalCount = 40000;
			this.uiPagination1.PageChanged += new Sunny.UI.UIPagination.OnPageChangeEventHandler(this.uiPagination1_PageChanged);
			// 
			// TimerStart
			// 
			this.TimerStart.Enabled = true;
			this.TimerStart.Interval = 200;
			this.TimerStart.Tick += new System.EventHandler(this.TimerStart_Tick);
			// 
			// Progress1
			// 
			resources.ApplyResources(this.Progress1, "Progress1");
            this.Progress1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(135)))), ((int)(((byte)(64)))));
			this.Progress1.Name = "Progress1";
			this.Progress1.Style = Sunny.UI.UIStyle.Custom;
			this.Progress1.TabStop = false;
			// 
			// TxtCari
			// 
			this.TxtCari.ButtonFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.TxtCari.ButtonFillHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(42)))), ((int)(((byte)(80)))));
			this.TxtCari.ButtonFillPressColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			this.TxtCari.ButtonRectColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.TxtCari.ButtonRectHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(42)))), ((int)(((byte)(80)))));
			this.TxtCari.ButtonRectPressColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			this.TxtCari.ButtonSymbol = 61761;
			this.TxtCari.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.TxtCari.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(251)))), ((int)(((byte)(241)))));
			resources.ApplyResources(this.TxtCari, "TxtCari");
			this.TxtCari.Name = "TxtCari";
            this.TxtCari.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.TxtCari.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.TxtCari.ShowText = false;
			this.TxtCari.Style = Sunny.UI.UIStyle.Custom;
			this.TxtCari.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.TxtCari.Watermark = "";
			this.TxtCari.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtCari_KeyDown);
			// 
			// CmdCari
			// 
			this.CmdCari.CircleRectWidth = 2;
			this.CmdCari.Cursor = System.Windows.Forms.Cursors.Hand;
			this.CmdCari.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.CmdCari.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.CmdCari.FillHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(42)))), ((int)(((byte)(80)))));
			this.CmdCari.FillPressColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			this.CmdCari.FillSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			resources.ApplyResources(this.CmdCari, "CmdCari");
			this.CmdCari.IsCircle = true;
			this.CmdCari.Name = "CmdCari";
			this.CmdCari.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.CmdCari.RectHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(42)))), ((int)(((byte)(80)))));
			this.CmdCari.RectPressColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			this.CmdCari.RectSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(16)))), ((int)(((byte)(44)))));
			this.CmdCari.Style = Sunny.UI.UIStyle.Custom;
			this.CmdCari.Symbol = 61442;
			this.CmdCari.Click += new System.EventHandler(this.CmdCari_Click);
			// 
			// MnContact
			// 
			this.MnContact.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(251)))), ((int)(((byte)(250)))));
			resources.ApplyResources(this.MnContact, "MnContact");
			this.MnContact.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			this.MnContact.IsScaled = true;
			this.MnContact.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CmdContactSendMsg,
            this.CmdContactDetail});
			this.MnContact.Name = "MnContact";
			this.MnContact.Style = Sunny.UI.UIStyle.Colorful;
			// 
			// CmdContactSendMsg
			// 
			resources.ApplyResources(this.CmdContactSendMsg, "CmdContactSendMsg");
			this.CmdContactSendMsg.Name = "CmdContactSendMsg";
			this.CmdContactSendMsg.Click += new System.EventHandler(this.CmdContactSendMsg_Click);
			// 
			// CmdContactDetail
			// 
			this.CmdContactDetail.Name = "CmdContactDetail";
			resources.ApplyResources(this.CmdContactDetail, "CmdContactDetail");
			this.CmdContactDetail.Click += new System.EventHandler(this.CmdContactDetail_Click);
			// 
			// TimerExtract
			// 
			this.TimerExtract.Tick += new System.EventHandler(this.TimerExtract_Tick);
			// 
			// Progress2
			// 
			resources.ApplyResources(this.Progress2, "Progress2");
			this.Progress2.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(251)))), ((int)(((byte)(241)))));
            this.Progress2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(135)))), ((int)(((byte)(64)))));
			this.Progress2.Name = "Progress2";
			this.Progress2.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(135)))), ((int)(((byte)(64)))));
			this.Progress2.ShowValue = false;
			this.Progress2.Style = Sunny.UI.UIStyle.Custom;
			this.Progress2.TabStop = false;
			// 
			// CmdAddToList
			// 
			resources.ApplyResources(this.CmdAddToList, "CmdAddToList");
			this.CmdAddToList.Name = "CmdAddToList";
			this.CmdAddToList.Click += new System.EventHandler(this.CmdAddToList_Click);
			// 
			// FrmWaMember
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
            this.ControlBoxFillHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.Controls.Add(this.Progress2);
			this.Controls.Add(this.Progress1);
			this.Controls.Add(this.uiPagination1);
			this.Controls.Add(this.Grid1);
			this.KeyPreview = true;
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			this.Name = "FrmWaMember";
			this.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.ShowInTaskbar = true;
			this.Style = Sunny.UI.UIStyle.Custom;
			this.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(20)))), ((int)(((byte)(55)))));
			this.TopMost = true;
			this.ZoomScaleRect = new System.Drawing.Rectangle(15, 15, 788, 554);
			this.Controls.SetChildIndex(this.Grid1, 0);
			this.Controls.SetChildIndex(this.pnlBtm, 0);
			this.Controls.SetChildIndex(this.uiPagination1, 0);
			this.Controls.SetChildIndex(this.Progress1, 0);
			this.Controls.SetChildIndex(this.Progress2, 0);
			this.pnlBtm.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Grid1)).EndInit();
			this.MnActions.ResumeLayout(false);
			this.MnContact.ResumeLayout(false);
			this.ResumeLayout(false);

        }




        #endregion

    }
}

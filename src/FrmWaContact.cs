/*
 * Shows a contact list in a paged grid where the user can search, filter, tick contacts, message
 * them, save them or export them. The raw contact list is fetched once through the parent form and
 * cached in contacts. ContactGetList rebuilds datas from that cache on every search, filter or
 * reload, and binds it to the pager and grid. Every action first fills SelectedIds, either with
 * the single clicked row or with all ticked rows. SendMessage, TampilkanChat, CmdAddToList and
 * CloseForm then read that list. Errors are mostly logged through the parent form's AddLog
 * together with the Step value reached.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Sunny.UI;
using System.Threading.Tasks;
using Mapster;
using System.Reflection;
using System.Data.Common;
using System.Net.Http;
using Microsoft.CSharp.RuntimeBinder;

namespace Obsalin
{
    public partial class FrmWaContact : UIEditForm
    {
        /// <summary>
        /// Parent form that supplies the contacts, opens chats, queues outgoing messages, saves
        /// users and receives the final selection.
        /// </summary>
        readonly private FrmWhatsApp FrmPlugin;
        /// <summary>
        /// Cache of raw contacts; null means not fetched yet, so the next ContactGetList call
        /// fetches them again.
        /// </summary>
        List<Contact> contacts = null;
        /// <summary>
        /// Rows currently listed after search and filters; their Chk flags record which contacts
        /// are ticked.
        /// </summary>
        List<DataContact> datas = new List<DataContact>();
        /// <summary>
        /// Targets of the next action; each handler clears and refills it before use.
        /// </summary>
        private List<IdNama> SelectedIds = new List<IdNama>();
        /// <summary>
        /// Theme colour, read from App.Cfg.Theme as a 32-bit ARGB integer.
        /// </summary>
        private System.Drawing.Color color = System.Drawing.Color.FromArgb(Convert.ToInt32(App.Cfg.Theme));

        public FrmWaContact(FrmWhatsApp frmPlugin)
        {
            InitializeComponent();
            FrmPlugin = frmPlugin;

            Style = UIStyle.LayuiGreen;
            Icon = App.FrmMain.Icon;

            ButtonOkClick += new EventHandler(ButtonOkClick_Handler);

            // Registers the Mapster mapping so that DataContact.id takes the _serialized string of
            // Contact.id; every later Adapt from contacts depends on it.
            TypeAdapterConfig<Contact, DataContact>
                .NewConfig()
                .Map(dest => dest.id, src => src.id._serialized);

            TranslateForm();
        }

        private void Grid1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0)
                {
                    if (e.ColumnIndex == Grid1.Columns["cAct"].Index)
                    {
                        // The hard-coded column indexes follow the designer order: 0 is X (Chk), 1
                        // is cAct, 2 is cId and 3 is cName.
                        string Id = (string)Grid1[2, e.RowIndex].Value;
                        string Name = (string)Grid1[3, e.RowIndex].Value;
                        SelectedIds.Clear();
                        // The context menu items act on SelectedIds, so the clicked row must be
                        // stored before the menu opens.
                        SelectedIds.Add(new IdNama(Id, Name));

                        // This shows the context menu where the button was clicked
                        MnContact.Show(Cursor.Position.X , Cursor.Position.Y);
                    }
                }
            }
            catch
            {
            }
        }

        private async void Grid1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0)
                {
                    string Id = (string)Grid1[2, e.RowIndex].Value;
                    string Name = (string)Grid1[3, e.RowIndex].Value;
                    SelectedIds.Clear();
                    SelectedIds.Add(new IdNama(Id, Name));
                    // A double click anywhere on a data row opens the chat for that row's contact.
                    await TampilkanChat();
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
                    if (e.ColumnIndex == Grid1.Columns["X"].Index)
                    {
                        // Copies the tick in column 0 back into the matching datas entry, found by
                        // id. SendMessage, CmdAddToList, CloseForm and export all read datas, not
                        // the grid.
                        Boolean Chk = (Boolean)Grid1[0, e.RowIndex].Value;
                        string Id = (string)Grid1[2, e.RowIndex].Value;
                        DataContact Data = datas.Find(x => x.id == Id);
                        if (Data != null)
                            Data.Chk = Chk;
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
                if (e.RowIndex >= 0)
                {
                    if (e.ColumnIndex == Grid1.Columns["cId"].Index)
                    {
                        string Id = (string)Grid1[2, e.RowIndex].Value;
                        string Name = (string)Grid1[3, e.RowIndex].Value;
                        SelectedIds.Clear();
                        SelectedIds.Add(new IdNama(Id, Name));

                        // Clicking the id cell starts composing a message to that one contact;
                        // clicking the name cell opens its chat instead.
                        SendMessage();
                    }
                    else if (e.ColumnIndex == Grid1.Columns["cName"].Index)
                    {
                        string Id = (string)Grid1[2, e.RowIndex].Value;
                        string Name = (string)Grid1[3, e.RowIndex].Value;
                        SelectedIds.Clear();
                        SelectedIds.Add(new IdNama(Id, Name));
                        // The chat is opened without awaiting it; TampilkanChat catches its own
                        // exceptions.
                        _ = TampilkanChat();
                    }
                }
            }
            catch
            {
            }
        }

        private void Grid1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        private void CmdAction_Click(object sender, EventArgs e)
        {
            ControlEx.ShowContextMenuStrip(CmdAction, MnActions, 0, CmdAction.Height);
        }

        private void CmdActSelectAll_Click(object sender, EventArgs e)
        {
            GridSelect(true);
        }

        private void CmdActDeselectAll_Click(object sender, EventArgs e)
        {
            GridSelect(false);
        }

        private void CmdActSendMessage_Click(object sender, EventArgs e)
        {
            SendMessage(true);
        }

        private void CmdActReload_Click(object sender, EventArgs e)
        {
            // Clearing the cache forces ContactGetList to fetch from the parent form again. The
            // search box is cleared, so the full list is shown.
            contacts = null;
            datas = new List<DataContact>();
            TxtCari.Text = "";
            ContactGetList();
        }

        private async void CmdActExport_Click(object sender, EventArgs e)
        {
            var Step = 0;
            try
            {
                Step = 1;
                // Exports the currently filtered rows, and their count is what the subscription
                // check below is asked about.
                List<DataContactExport> dataExport = TypeAdapter.Adapt<List<DataContactExport>>(datas);

                Step = 2;
                // The server decides whether this many rows may be exported. Two known error texts
                // lead to an upgrade prompt that opens the pricing page if the user confirms. Any
                // other error is only logged.
                RsApi<FinalBerlangganan> rs = await new Api().GetBerlangganan("Channel", FrmPlugin.ToolId, dataExport.Count);
                if (rs.IsError)
                {
                    if (rs.ErrMsg == "you have reached the limit. Your level is trial, the maximum export is 100 data")
                    {
                        bool konfirmasi = base.ShowAskDialog("ObsaLin Desktop", "You have reached the limit. Your level is trial, the maximum export is 100 data.", UIStyle.Orange, false);
                        if (konfirmasi)
                            System.Diagnostics.Process.Start("https://www.obsalin.example/pricing/");
                    }
                    else if (rs.ErrMsg == "You have reached limit.")
                    {
                        Step = 3;
                        bool konfirmasi = base.ShowAskDialog("ObsaLin Desktop", Sunny.UI.BaseConfig<CT>.Current.DoYouWantUpgrade, UIStyle.Orange, false);
                        if (konfirmasi)
                            System.Diagnostics.Process.Start("https://www.obsalin.example/pricing/");
                    }
                    else
                        FrmPlugin.AddLog(rs.ErrMsg, "Info", true);

                    // Nothing is exported when the subscription check fails.
                    return;
                }

                Step = 4;
                PropertyInfo[] propertyInfos = typeof(DataContactExport).GetProperties(BindingFlags.Public | BindingFlags.Instance);
                // Spreadsheet headers are the public instance property names of DataContactExport.
                List<string> Headers = propertyInfos.Select(x => x.Name).ToList();
                string NamaFile = new ExportHelper().ExportListToExcel(dataExport, Headers);
                UIMessageTip.ShowOk(Sunny.UI.BaseConfig<CT>.Current.Success ?? "");

                Step = 5;
                // Opens the produced file with its associated program when a file name came back.
                if (!string.IsNullOrEmpty(NamaFile))
                    System.Diagnostics.Process.Start(NamaFile);
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"CmdActExport_Click step {Step} : {ex.Message}", "Error", true);
            }
        }

        private void FltMyContact_Click(object sender, EventArgs e)
        {
            // Each filter toggles its own checked state and reloads from the cache with the
            // current search text. Filters combine, so all checked ones must hold for a contact to
            // stay listed.
            FltMyContact.Checked = !FltMyContact.Checked;
            ContactGetList(TxtCari.Text);
        }

        private void FltBusiness_Click(object sender, EventArgs e)
        {
            FltBusiness.Checked = !FltBusiness.Checked;
            ContactGetList(TxtCari.Text);
        }

        private void FltBlocked_Click(object sender, EventArgs e)
        {
            FltBlocked.Checked = !FltBlocked.Checked;
            ContactGetList(TxtCari.Text);
        }

        private async void CmdAddToList_Click(object sender, EventArgs e)
        {
            var Step = 0;
            try
            {
                Step = 1;
                SelectedIds.Clear();
                // Only ticked rows count here; the row last clicked for the context menu is
                // discarded.
                foreach (DataContact data in datas)
                {
                    if (data.Chk == true)
                        SelectedIds.Add(new IdNama(data.id, data.name));
                }

                Step = 2;
                if (SelectedIds.Count() == 0)
                {
                    ShowWarningDialog("ObsaLin Desktop", Sunny.UI.BaseConfig<CT>.Current.Select + " " + Sunny.UI.BaseConfig<CT>.Current.Users, UIStyle.Orange, false);
                    return;
                }

                Step = 3;
                // Hands the ticked contacts to the parent form for saving to the account.
                await FrmPlugin.SaveUserToMyObsaLin(SelectedIds);
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"CmdAddToList_Click step {Step} : {ex.Message}", "Info", true);
            }
        }

        private async void CmdContactDetail_Click(object sender, EventArgs e)
        {
            await TampilkanChat();
        }

        private void CmdContactSendMsg_Click(object sender, EventArgs e)
        {
            SendMessage();
        }

        private void TxtCari_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ContactGetList(TxtCari.Text);
            }
        }

        private void CmdCari_Click(object sender, EventArgs e)
        {
            ContactGetList(TxtCari.Text);
        }

        private void uiPagination1_PageChanged(object sender, object pagingSource, int pageIndex, int count)
        {
            // Rebinds the grid to the slice for the new page. With the designer page size of 50,
            // 120 contacts give three pages, the last one holding 20 rows.
            Grid1.DataSource = pagingSource;
        }

        private void TimerStart_Tick(object sender, EventArgs e)
        {
            // Disabled first so the load runs once. The designer starts this timer enabled with a
            // 200 ms interval, so the list loads shortly after the form opens.
            TimerStart.Enabled = false;
            ContactGetList();
        }

        private void ButtonOkClick_Handler(object sender, EventArgs e)
        {
            // OK hands the ticked contacts to the parent form and closes.
            CloseForm(true);
        }

        private void GridInit()
        {
            try
            {
                Grid1.Columns["cId"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                Grid1.Columns["cName"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            catch {}
        }

        private void SetHyperLinkOnGrid()
        {
            try
            {
                // The hyperlink styling is applied only when the grid has a column named id.
                if (Grid1.Columns.Contains("id"))
                {
                    Grid1.Columns["cId"].DefaultCellStyle = CellStyleHyperLink();
                    Grid1.Columns["cName"].DefaultCellStyle = CellStyleHyperLink();
                }
            }
            catch {}
        }

        private void GridSelect(bool IsSelect)
        {
            try
            {
                // Grid1.Rows holds only the current page, so only visible rows change. Each value
                // change raises CellValueChanged, which updates Chk in datas.
                foreach (DataGridViewRow row in Grid1.Rows)
                {
                    DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)row.Cells[0];
                    chk.Value = IsSelect;
                }
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog("GridSelect : " + ex.Message, "Error", true);
            }
        }

        /// <summary>
        /// Runs as async void from event handlers, so failures only reach the log. While loading,
        /// the grid and search controls are hidden and the progress indicator is shown.
        /// </summary>
        private async void ContactGetList(string TxtSearch = "")
        {
            var Step = 0;
            try
            {
                Step = 1;
                Grid1.Visible = false;
                uiPagination1.Visible = false;
                CmdAction.Visible = false;
                TxtCari.Visible = false;
                CmdCari.Visible = false;
                Progress1.Visible = true;

                Step = 2;
                if (contacts == null)
                    contacts = await FrmPlugin.getContacts(this);

                Step = 3;
                // datas is rebuilt from the cache on every call, so ids are stripped and filters
                // are reapplied to fresh objects each time.
                datas = TypeAdapter.Adapt<List<DataContact>>(contacts);

                if (datas == null)
                {
                    ShowWarningDialog(Sunny.UI.BaseConfig<CT>.Current.DataEmpty);
                    return;
                }

                Step = 4;
                if (!string.IsNullOrEmpty(TxtSearch))
                {
                    Step = 5;
                    List<DataContact> dts = new List<DataContact>();
                    foreach (DataContact data in datas)
                    {
                        Step = 6;
                        // The id match is case-sensitive and tested on the raw id before its
                        // suffix is stripped. The name match upper-cases both sides, so "ann"
                        // finds "Anna".
                        if (data.id.Contains(TxtSearch))
                        {
                            dts.Add(data);
                            // continue prevents a contact that matches on both id and name from
                            // being added twice.
                            continue;
                        }

                        if (!string.IsNullOrEmpty(data.name))
                        {
                            if (data.name.ToUpper().Contains(TxtSearch.ToUpper()))
                                dts.Add(data);
                        }
                    }

                    Step = 7;
                    datas = dts;
                }

                Step = 8;
                List<DataContact> LstRemoveDatas = new List<DataContact>();
                foreach (DataContact data in datas)
                {
                    data.Act = "...";
                    // Removes the @c.us suffix for display; SendMessage and TampilkanChat add it
                    // back to ids that contain no @.
                    data.id = data.id.Replace("@c.us", "");

                    Step = 81;
                    // The status@broadcast entry is always dropped from the list.
                    if (data.id == "status@broadcast")
                        LstRemoveDatas.Add(data);

                    Step = 82;
                    if (FltMyContact.Checked)
                    {
                        if (!data.isMyContact)
                        {
                            LstRemoveDatas.Add(data);
                            continue;
                        }
                    }

                    Step = 83;
                    if (FltBusiness.Checked)
                    {
                        if (!data.isBusiness)
                        {
                            LstRemoveDatas.Add(data);
                            continue;
                        }
                    }

                    Step = 85;
                    if (FltBlocked.Checked)
                    {
                        if (!data.isBlocked)
                        {
                            LstRemoveDatas.Add(data);
                        }
                    }
                    Step = 85;
                }

                // Rows are removed after the loop because removing from datas inside its own
                // foreach would throw InvalidOperationException.
                Step = 9;
                foreach (DataContact data in LstRemoveDatas)
                {
                    datas.Remove(data);
                }

                Step = 10;
                if (datas.Count == 0)
                {
                    Step = 11;
                    // With no rows the grid is bound straight to the empty list and the pager
                    // stays hidden.
                    Grid1.DataSource = datas;
                    Grid1.Visible = true;
                    CmdAction.Visible = true;
                }
                else
                {
                    Step = 12;
                    uiPagination1.DataSource = datas;
                    // Every load starts again at page 1; the grid then shows that page's slice.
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

                // The title shows the number of rows left after search and filters.
                Text = $"{Sunny.UI.BaseConfig<CT>.Current.Contacts} : {datas.Count}";
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"ContactGetList step {Step} : {ex.Message}", "Error", true);
            }
        }

        private void SendMessage(bool IsFromActions = false)
        {
            int Step = 0;
            try
            {
                Step = 1;
                if (IsFromActions)
                {
                    // From the actions menu the targets are all ticked rows; from a row click or
                    // the row context menu, the single row already in SelectedIds is used.
                    SelectedIds.Clear();
                    foreach (DataContact data in datas)
                    {
                        if (data.Chk == true)
                            SelectedIds.Add(new IdNama(data.id, data.name));
                    }
                }

                Step = 2;
                if (SelectedIds.Count() == 0)
                {
                    ShowWarningDialog("ObsaLin Desktop", Sunny.UI.BaseConfig<CT>.Current.Select + " " + Sunny.UI.BaseConfig<CT>.Current.Contacts, UIStyle.Orange, false);
                    return;
                }

                Step = 3;
                string strFirstId = SelectedIds.FirstOrDefault().Id;
                string strFirstNama = string.IsNullOrEmpty(SelectedIds.FirstOrDefault().Nama) ? "Unknow" : SelectedIds.FirstOrDefault().Nama;
                
                // Builds the dialog caption. The name alone is shown when it equals the id,
                // otherwise "name (id)". A missing name falls back to "Unknow". With 3 selected
                // contacts, the text gets the translated "and 2 another contacts" appended.
                String strPenerima = (strFirstId == strFirstNama) ? strFirstNama : strFirstNama + " (" + strFirstId + ")";
                if (SelectedIds.Count() > 1)
                    strPenerima += " " + Sunny.UI.BaseConfig<CT>.Current.And + " " + (SelectedIds.Count() - 1).ToString() + " " + Sunny.UI.BaseConfig<CT>.Current.Another + " " + Sunny.UI.BaseConfig<CT>.Current.Contacts;

                Step = 4;
                List<string> lTextMsg = new List<string>();
                List<ObsalinFile> lFiles = new List<ObsalinFile>();
                bool IsBroadcast = false;
                bool IsAddToCampaign = false;
                FrmSendMsg frmSend = new FrmSendMsg();
                DialogResult dlgResult = frmSend.GetMessage(ref lTextMsg, ref lFiles, ref IsBroadcast, ref IsAddToCampaign, Sunny.UI.BaseConfig<CT>.Current.SendMsgTo + " " + strPenerima);
                // Messages are queued only if the dialog returned OK and at least one text or file
                // was given.
                if ((lTextMsg.Count > 0 || lFiles.Count > 0) && dlgResult == DialogResult.OK)
                {
                    foreach (IdNama idnama in SelectedIds)
                    {
                        Step = 5;
                        string strId = idnama.Id;
                        if (!strId.Contains("@"))
                            strId += "@c.us";

                        Step = 6;
                        MessageSendOptions messageSendOptions = new MessageSendOptions(FrmPlugin.Cfg);

                        Step = 7;
                        List<string> LstTextMsgFinal = new List<string>();
                        // Each recipient gets its own copy of the texts with {name} replaced by
                        // its name. string.Replace with a null new value removes the placeholder.
                        foreach (string textMessage in lTextMsg)
                        {
                            LstTextMsgFinal.Add(textMessage.Replace("{name}", idnama.Nama));
                        }
                        
                        List<IdNama> SendToIds = new List<IdNama> { new IdNama(strId, idnama.Nama) };
                        // One outbox entry per contact, so each personalised text goes to exactly
                        // one recipient; the files are shared.
                        FrmPlugin.Outbox.AddMessage(SendToIds, LstTextMsgFinal, lFiles, IsBroadcast, IsAddToCampaign, 0L, 0L, 0L);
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
            if (IsSetIds)
            {
                SelectedIds.Clear();
                foreach (DataContact data in datas)
                {
                    if (data.Chk == true)
                        SelectedIds.Add(new IdNama(data.id, data.name));
                }
            }

            // The parent receives this same list object, not a copy.
            FrmPlugin.SelectedIds = SelectedIds;
            Close();
        }
        
        private async Task<Rs> TampilkanChat()
        {
            Rs Hasil = new Rs();
            // Only the first selected contact's chat is opened.
            string Id = SelectedIds.FirstOrDefault().Id;
            try
            {
                if (!string.IsNullOrEmpty(Id))
                {
                    if (!Id.Contains("@"))
                        Id += "@c.us";

                    await FrmPlugin.openChatWindow(Id);
                }
            }
            catch (Exception ex)
            {
                // A message containing "Cannot read property" is shown to the user as an
                // unavailable chat session; all other errors are logged instead.
                if (ex.Message.Contains("Cannot read property"))
                    MessageBox.Show($"Chat session for '{Id}' is not available.", "ObsaLin Desktop");
                else
                    FrmPlugin.AddLog("TampilkanChat '" + Id + "' : " + ex.Message, "Error", true);

                // The returned Rs carries the error, but the callers in this form ignore it.
                Hasil.Error("TampilkanChat '" + Id + "' : " + ex.Message);
            }

            return Hasil;
        }

        /// <summary>
        /// Sets the title, column headers and menu texts from the current language set of
        /// BaseConfig&lt;CT&gt;.
        /// </summary>
        public void TranslateForm()
        {
            CT lang = Sunny.UI.BaseConfig<CT>.Current;

            Text = lang.Contacts;
            cAct.HeaderText = lang.Act;
            cId.HeaderText = lang.Id;
            cName.HeaderText = lang.Name;
            cIsMyContact.HeaderText = lang.MyContact;
            cIsBusiness.HeaderText = lang.Business;
            cIsBlocked.HeaderText = lang.Blocked;

            CmdAction.Text = lang.Actions;
            CmdActSelectAll.Text = lang.SelectAll;
            CmdActDeselectAll.Text = lang.DeselectAll;
            CmdActSendMessage.Text = lang.SendMessage;
            CmdActReload.Text = lang.Reload;
            CmdActExport.Text = lang.ExportToExcel;

            CmdExtra.Text = lang.Extra;
            FltMyContact.Text = lang.FltMyContact;
            FltBusiness.Text = lang.FltBusiness;
            FltBlocked.Text = lang.FltBlocked;

            CmdContactSendMsg.Text = lang.SendMessage;
            CmdContactDetail.Text = lang.OpenChatWindow;
        }

        /// <summary>
        /// Blue Arial 12 text, used for the clickable id and name columns.
        /// </summary>
        private DataGridViewCellStyle CellStyleHyperLink()
        {
            DataGridViewCellStyle cellStyleHyperLink = new DataGridViewCellStyle();
            cellStyleHyperLink.Font = new Font(new FontFamily("Arial"), 12, FontStyle.Regular);
            cellStyleHyperLink.ForeColor = System.Drawing.Color.Blue;
            return cellStyleHyperLink;
        }

        /// <summary>
        /// Fore, back and selection colours are all set to the theme colour, with centred
        /// alignment.
        /// </summary>
        private DataGridViewCellStyle CellStyleCheckbox()
        {
            System.Drawing.Color datagBgColor = System.Drawing.Color.FromArgb(Convert.ToInt32(App.Cfg.Theme));

            DataGridViewCellStyle cellStyleChk = new DataGridViewCellStyle();
            cellStyleChk.ForeColor = datagBgColor;
            cellStyleChk.BackColor = datagBgColor;
            cellStyleChk.SelectionBackColor = datagBgColor;
            cellStyleChk.Alignment = DataGridViewContentAlignment.MiddleCenter;
            return cellStyleChk;
        }
    }
}

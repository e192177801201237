namespace Obsalin
{
    partial class FrmWaContact
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWaContact));
            this.Grid1 = new Sunny.UI.UIDataGridView();
            this.X = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cAct = new System.Windows.Forms.DataGridViewButtonColumn();
            this.cId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cName = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.pnlBtm.FillColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.pnlBtm.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
            resources.ApplyResources(this.pnlBtm, "pnlBtm");
            this.pnlBtm.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.pnlBtm.Style = Sunny.UI.UIStyle.Colorful;
            this.pnlBtm.Controls.SetChildIndex(this.btnOK, 0);
            this.pnlBtm.Controls.SetChildIndex(this.btnCancel, 0);
            this.pnlBtm.Controls.SetChildIndex(this.CmdAction, 0);
            this.pnlBtm.Controls.SetChildIndex(this.TxtCari, 0);
            this.pnlBtm.Controls.SetChildIndex(this.CmdCari, 0);
            // 
            // btnCancel
            // 
            this.btnCancel.FillColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.btnCancel.FillColor2 = System.Drawing.Color.FromArgb(0, 190, 172);
            this.btnCancel.FillHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
            this.btnCancel.FillPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.btnCancel.FillSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.btnCancel.RectHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
            this.btnCancel.RectPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.btnCancel.RectSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.btnCancel.Style = Sunny.UI.UIStyle.Colorful;
            // 
            // btnOK
            // 
            this.btnOK.FillColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.btnOK.FillColor2 = System.Drawing.Color.FromArgb(0, 190, 172);
            this.btnOK.FillHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
            this.btnOK.FillPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.btnOK.FillSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.btnOK.RectHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
            this.btnOK.RectPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.btnOK.RectSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.btnOK.Style = Sunny.UI.UIStyle.Colorful;
            // 
            // Grid1
            // 
            this.Grid1.AllowUserToAddRows = false;
            this.Grid1.AllowUserToDeleteRows = false;
            this.Grid1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.Grid1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.Grid1, "Grid1");
            this.Grid1.BackgroundColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.Grid1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(0, 190, 172);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(0, 190, 172);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.Grid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.Grid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.X,
            this.cAct,
            this.cId,
            this.cName,
            this.cIsMyContact,
            this.cIsBusiness,
            this.cIsBlocked});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(204, 242, 238);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid1.DefaultCellStyle = dataGridViewCellStyle3;
            this.Grid1.EnableHeadersVisualStyles = false;
            this.Grid1.GridColor = System.Drawing.Color.FromArgb(34, 199, 183);
            this.Grid1.MultiSelect = false;
            this.Grid1.Name = "Grid1";
            this.Grid1.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(238, 251, 250);
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 12F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(0, 190, 172);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.Grid1.RowHeadersVisible = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(204, 242, 238);
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.Grid1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.Grid1.RowTemplate.Height = 29;
            this.Grid1.ScrollBarBackColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.Grid1.ScrollBarColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.Grid1.ScrollBarRectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.Grid1.SelectedIndex = -1;
            this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid1.StripeOddColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.Grid1.Style = Sunny.UI.UIStyle.Colorful;
            this.Grid1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.Grid1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid1_CellClick);
            this.Grid1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid1_CellContentClick);
            this.Grid1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid1_CellDoubleClick);
            this.Grid1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.Grid1_CellFormatting);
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
            this.CmdAction.FillColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.CmdAction.FillColor2 = System.Drawing.Color.FromArgb(0, 190, 172);
            this.CmdAction.FillHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
            this.CmdAction.FillPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.CmdAction.FillSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
            resources.ApplyResources(this.CmdAction, "CmdAction");
            this.CmdAction.Name = "CmdAction";
            this.CmdAction.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.CmdAction.RectHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
            this.CmdAction.RectPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.CmdAction.RectSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.CmdAction.Style = Sunny.UI.UIStyle.Colorful;
            this.CmdAction.Symbol = 61451;
            this.CmdAction.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CmdAction.Click += new System.EventHandler(this.CmdAction_Click);
            // 
            // MnActions
            // 
            this.MnActions.BackColor = System.Drawing.Color.FromArgb(238, 251, 250);
            resources.ApplyResources(this.MnActions, "MnActions");
            this.MnActions.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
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
            this.MnActions.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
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
            this.FltMyContact,
            this.FltBusiness,
            this.FltBlocked});
            this.CmdExtra.Name = "CmdExtra";
            resources.ApplyResources(this.CmdExtra, "CmdExtra");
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
            this.uiPagination1.FillColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.uiPagination1.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
            this.uiPagination1.Name = "uiPagination1";
            this.uiPagination1.PagerCount = 11;
            this.uiPagination1.PageSize = 50;
            this.uiPagination1.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.uiPagination1.RectSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.None;
            this.uiPagination1.ShowText = false;
            this.uiPagination1.Style = Sunny.UI.UIStyle.Colorful;
            this.uiPagination1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiPagination1.TotalCount = 40000;
            this.uiPagination1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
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
            this.Progress1.ForeColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.Progress1.Name = "Progress1";
            this.Progress1.Style = Sunny.UI.UIStyle.Colorful;
            this.Progress1.TabStop = false;
            this.Progress1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // TxtCari
            // 
            this.TxtCari.ButtonFillColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.TxtCari.ButtonFillHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
            this.TxtCari.ButtonFillPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.TxtCari.ButtonRectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.TxtCari.ButtonRectHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
            this.TxtCari.ButtonRectPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.TxtCari.ButtonSymbol = 61761;
            this.TxtCari.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.TxtCari.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
            resources.ApplyResources(this.TxtCari, "TxtCari");
            this.TxtCari.Name = "TxtCari";
            this.TxtCari.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.TxtCari.ScrollBarColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.TxtCari.ShowText = false;
            this.TxtCari.Style = Sunny.UI.UIStyle.Colorful;
            this.TxtCari.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.TxtCari.Watermark = "";
            this.TxtCari.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.TxtCari.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtCari_KeyDown);
            // 
            // CmdCari
            // 
            this.CmdCari.CircleRectWidth = 2;
            this.CmdCari.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CmdCari.FillColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.CmdCari.FillColor2 = System.Drawing.Color.FromArgb(0, 190, 172);
            this.CmdCari.FillHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
            this.CmdCari.FillPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.CmdCari.FillSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
            resources.ApplyResources(this.CmdCari, "CmdCari");
            this.CmdCari.IsCircle = true;
            this.CmdCari.Name = "CmdCari";
            this.CmdCari.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.CmdCari.RectHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
            this.CmdCari.RectPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.CmdCari.RectSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.CmdCari.Style = Sunny.UI.UIStyle.Colorful;
            this.CmdCari.Symbol = 61442;
            this.CmdCari.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CmdCari.Click += new System.EventHandler(this.CmdCari_Click);
            // 
            // MnContact
            // 
            this.MnContact.BackColor = System.Drawing.Color.FromArgb(238, 251, 250);
            resources.ApplyResources(this.MnContact, "MnContact");
            this.MnContact.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.MnContact.IsScaled = true;
            this.MnContact.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CmdContactSendMsg,
            this.CmdContactDetail});
            this.MnContact.Name = "MnContact";
            this.MnContact.Style = Sunny.UI.UIStyle.Colorful;
            this.MnContact.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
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
            // CmdAddToList
            // 
            resources.ApplyResources(this.CmdAddToList, "CmdAddToList");
            this.CmdAddToList.Name = "CmdAddToList";
            this.CmdAddToList.Click += new System.EventHandler(this.CmdAddToList_Click);
            // 
            // FrmWaContact
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBoxFillHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
            this.Controls.Add(this.Progress1);
            this.Controls.Add(this.uiPagination1);
            this.Controls.Add(this.Grid1);
            this.KeyPreview = true;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "FrmWaContact";
            this.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.ShowInTaskbar = true;
            this.Style = Sunny.UI.UIStyle.Colorful;
            this.TitleColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.ZoomScaleRect = new System.Drawing.Rectangle(15, 15, 788, 554);
            this.Controls.SetChildIndex(this.Grid1, 0);
            this.Controls.SetChildIndex(this.pnlBtm, 0);
            this.Controls.SetChildIndex(this.uiPagination1, 0);
            this.Controls.SetChildIndex(this.Progress1, 0);
            this.pnlBtm.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid1)).EndInit();
            this.MnActions.ResumeLayout(false);
            this.MnContact.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Sunny.UI.UIDataGridView Grid1;
        private Sunny.UI.UISymbolButton CmdAction;
        private Sunny.UI.UIContextMenuStrip MnActions;
        private System.Windows.Forms.ToolStripMenuItem CmdActExport;
        private Sunny.UI.UIPagination uiPagination1;
        private System.Windows.Forms.Timer TimerStart;
        private Sunny.UI.UIProgressIndicator Progress1;
        private Sunny.UI.UITextBox TxtCari;
        private Sunny.UI.UISymbolButton CmdCari;
        private Sunny.UI.UIContextMenuStrip MnContact;
        private System.Windows.Forms.ToolStripMenuItem CmdContactDetail;
        private System.Windows.Forms.ToolStripMenuItem CmdContactSendMsg;
        private System.Windows.Forms.ToolStripMenuItem CmdActSelectAll;
        private System.Windows.Forms.ToolStripMenuItem CmdActDeselectAll;
        private System.Windows.Forms.ToolStripSeparator separator1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CmdActSendMessage;
        private System.Windows.Forms.ToolStripSeparator separator2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CmdActReload;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem CmdExtra;
        private System.Windows.Forms.ToolStripMenuItem FltMyContact;
        private System.Windows.Forms.ToolStripMenuItem FltBusiness;
        private System.Windows.Forms.ToolStripMenuItem FltBlocked;
        private System.Windows.Forms.DataGridViewCheckBoxColumn X;
        private System.Windows.Forms.DataGridViewButtonColumn cAct;
        private System.Windows.Forms.DataGridViewTextBoxColumn cId;
        private System.Windows.Forms.DataGridViewTextBoxColumn cName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cIsMyContact;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cIsBusiness;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cIsBlocked;
        private System.Windows.Forms.ToolStripMenuItem CmdAddToList;
    }
}

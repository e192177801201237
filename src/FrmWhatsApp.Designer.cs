/*
 * Hosts the operator window, where a side menu switches a bottom tab control between outbox, inbox
 * and log pages and a label shows status text. On first show it builds a per-session queue name
 * from a new GUID and passes it to Outbox before loading it. It then wires the validation error
 * display and starts Program.WhatsappQueue last.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using Mapster;
using Newtonsoft.Json;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using Sunny.UI;
using Formatting = Newtonsoft.Json.Formatting;
using Task = System.Threading.Tasks.Task;


namespace Obsalin
{
   
    public partial class FrmWhatsApp : FrmWithCallBack
    {
        private IModel channel;
        /// <summary>
        /// These are read once when the type is first used; a port value that is not an integer
        /// makes int.Parse throw during type initialization.
        /// </summary>
        private static string RABBIT_HOST = AppConfig.Config["Rabbit:Host"];
        private static string RABBIT_USERNAME = AppConfig.Config["Rabbit:UserName"];
        private static string RABBIT_PW = AppConfig.Config["Rabbit:Password"];
        private static int RABBIT_PORT= (int.Parse(AppConfig.Config["Rabbit:Port"]));
        private static string RABBIT_VHOST = AppConfig.Config["Rabbit:VHost"];


        public string _bucket;
        public Guid current_uuid;
        public string myQueue;
        public FrmWhatsApp()
        {
            InitializeComponent();
        }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            this.Text = Utils.AppName;
            Aside.SelectedIndex = 0;
            current_uuid = Guid.NewGuid();
            // The result has the form "<guid>.In", so each run gets a distinct name.
            myQueue = current_uuid.ToString()+".In";
            // This is set before LoadData so the load sees this session's queue name.
            Outbox.myQueue=myQueue;
            Outbox.LoadData();

            // It focuses the failing control and shows "Minimal", then MinLength, then ErrorChars.
            UISetting.onError += (Control ctl, IErrorProvider errorProvider) =>
            {
                ctl.Focus();
                errorProvider.SetIconPadding(ctl, 0);
                errorProvider.SetError(ctl, "Minimal " + UISetting.MinLength + " " + UISetting.ErrorChars);


              

            };
            UISetting.onClear += (Control ctl, IErrorProvider errorProvider) =>
            {
                errorProvider.SetIconPadding(ctl, 0);
                errorProvider.Clear();



            };

            Utils.AppWebsite = "https://obsalin.example";


            OnReceiveMsg += (CallBackMsg model) =>
            {
            };

           

            Program.WhatsappQueue.Start();
        }

        public void ShowStatus(string msg)
        {
            // The lock serializes callers. Off the UI thread, BeginInvoke queues the update there
            // without waiting, so a UI thread waiting on the lock cannot deadlock with it.
            lock(this)
                if (this.LblProgres.InvokeRequired)
                this.LblProgres.BeginInvoke(new Action(() =>
                {
                    this.LblProgres.Text = msg;
                }));
            else
                this.LblProgres.Text = msg;

        }
        public void LoadInbox()
        {
            Inbox.LoadData();
        }

        private void Aside_MenuItemClick(string itemText, int menuIndex, int pageIndex)
        {
            // The page index is used directly as the tab index and is also kept in pageCurrent.
            pageCurrent = MainContainer.SelectedIndex = pageIndex;
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWhatsApp));
            this.uiSplitContainer1 = new Sunny.UI.UISplitContainer();
            this.LblProgres = new Sunny.UI.UILabel();
            this.ImgIndikator = new Sunny.UI.UILedBulb();
            this.Aside = new Sunny.UI.UINavMenu();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.uiSplitContainer2 = new Sunny.UI.UISplitContainer();
            this.TabAtas = new Sunny.UI.UITabControl();
            this.tabProses = new System.Windows.Forms.TabPage();
            this.MainContainer = new Sunny.UI.UITabControl();
            this.TabOutbox = new System.Windows.Forms.TabPage();
            this.TabInbox = new System.Windows.Forms.TabPage();
            this.TabLogs = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.uiSplitContainer1)).BeginInit();
            this.uiSplitContainer1.Panel1.SuspendLayout();
            this.uiSplitContainer1.Panel2.SuspendLayout();
            this.uiSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiSplitContainer2)).BeginInit();
            this.uiSplitContainer2.Panel1.SuspendLayout();
            this.uiSplitContainer2.Panel2.SuspendLayout();
            this.uiSplitContainer2.SuspendLayout();
            this.TabAtas.SuspendLayout();
            this.MainContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiSplitContainer1
            // 
            this.uiSplitContainer1.ArrowColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.uiSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.uiSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiSplitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.uiSplitContainer1.Location = new System.Drawing.Point(0, 35);
            this.uiSplitContainer1.MinimumSize = new System.Drawing.Size(20, 20);
            this.uiSplitContainer1.Name = "uiSplitContainer1";
            this.uiSplitContainer1.Panel1.Controls.Add(this.LblProgres);
            this.uiSplitContainer1.Panel1.Controls.Add(this.ImgIndikator);
            this.uiSplitContainer1.Panel1.Controls.Add(this.Aside);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiSplitContainer2);
            this.uiSplitContainer1.Size = new System.Drawing.Size(960, 615);
            this.uiSplitContainer1.SplitterDistance = 230;
            this.uiSplitContainer1.SplitterWidth = 11;
            this.uiSplitContainer1.Style = Sunny.UI.UIStyle.Custom;
            this.uiSplitContainer1.TabIndex = 0;
            this.uiSplitContainer1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // LblProgres
            // 
            this.LblProgres.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.LblProgres.AutoSize = true;
            this.LblProgres.BackColor = System.Drawing.Color.Transparent;
            this.LblProgres.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.LblProgres.Location = new System.Drawing.Point(28, 590);
            this.LblProgres.Name = "LblProgres";
            this.LblProgres.Size = new System.Drawing.Size(214, 25);
            this.LblProgres.Style = Sunny.UI.UIStyle.Custom;
            this.LblProgres.TabIndex = 61;
            this.LblProgres.Text = "Waiting WhatApp ready...";
            this.LblProgres.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LblProgres.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.LblProgres.Click += new System.EventHandler(this.LblProgres_Click);
            // 
            // ImgIndikator
            // 
            this.ImgIndikator.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.ImgIndikator.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.ImgIndikator.BlinkInterval = 500;
            this.ImgIndikator.Location = new System.Drawing.Point(5, 590);
            this.ImgIndikator.Name = "ImgIndikator";
            this.ImgIndikator.On = false;
            this.ImgIndikator.Size = new System.Drawing.Size(23, 20);
            this.ImgIndikator.TabIndex = 60;
            this.ImgIndikator.Text = "uiLedBulb4";
            this.ImgIndikator.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // Aside
            // 
            this.Aside.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Aside.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Aside.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Aside.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.Aside.ExpandSelectFirst = false;
            this.Aside.FillColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Aside.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.Aside.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.Aside.FullRowSelect = true;
            this.Aside.HoverColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.Aside.ImageIndex = 0;
            this.Aside.ImageList = this.imageList1;
            this.Aside.ItemHeight = 36;
            this.Aside.Location = new System.Drawing.Point(0, 0);
            this.Aside.MenuStyle = Sunny.UI.UIMenuStyle.Custom;
            this.Aside.Name = "Aside";
            this.Aside.ScrollBarColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.Aside.ScrollBarHoverColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.Aside.ScrollBarPressColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.Aside.ScrollFillColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Aside.SecondBackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.Aside.SelectedColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Aside.SelectedColor2 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.Aside.SelectedForeColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.Aside.SelectedHighColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.Aside.SelectedImageIndex = 0;
            this.Aside.ShowLines = false;
            this.Aside.ShowNodeToolTips = true;
            this.Aside.ShowTips = true;
            this.Aside.Size = new System.Drawing.Size(230, 615);
            this.Aside.Style = Sunny.UI.UIStyle.Custom;
            this.Aside.TabIndex = 0;
            this.Aside.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.Aside.MenuItemClick += new Sunny.UI.UINavMenu.OnMenuItemClick(this.Aside_MenuItemClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Add_16x16.png");
            this.imageList1.Images.SetKeyName(1, "AddFooter_16x16.png");
            this.imageList1.Images.SetKeyName(2, "AddGroupFooter_16x16.png");
            this.imageList1.Images.SetKeyName(3, "AddGroupHeader_16x16.png");
            // 
            // uiSplitContainer2
            // 
            this.uiSplitContainer2.ArrowColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.uiSplitContainer2.CollapsePanel = Sunny.UI.UISplitContainer.UICollapsePanel.Panel2;
            this.uiSplitContainer2.Cursor = System.Windows.Forms.Cursors.Default;
            this.uiSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiSplitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.uiSplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.uiSplitContainer2.MinimumSize = new System.Drawing.Size(20, 20);
            this.uiSplitContainer2.Name = "uiSplitContainer2";
            this.uiSplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.uiSplitContainer2.Panel1.Controls.Add(this.TabAtas);
            this.uiSplitContainer2.Panel1.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.uiSplitContainer2.Panel2.Controls.Add(this.MainContainer);
            this.uiSplitContainer2.Size = new System.Drawing.Size(719, 615);
            this.uiSplitContainer2.SplitterDistance = 398;
            this.uiSplitContainer2.SplitterWidth = 11;
            this.uiSplitContainer2.Style = Sunny.UI.UIStyle.Custom;
            this.uiSplitContainer2.TabIndex = 0;
            this.uiSplitContainer2.TagString = "404";
            this.uiSplitContainer2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // TabAtas
            // 
            this.TabAtas.Controls.Add(this.tabProses);
            this.TabAtas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabAtas.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.TabAtas.FillColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.TabAtas.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.TabAtas.Frame = null;
            this.TabAtas.ItemSize = new System.Drawing.Size(150, 40);
            this.TabAtas.Location = new System.Drawing.Point(0, 0);
            this.TabAtas.MainPage = "";
            this.TabAtas.Name = "TabAtas";
            this.TabAtas.SelectedIndex = 0;
            this.TabAtas.Size = new System.Drawing.Size(719, 398);
            this.TabAtas.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.TabAtas.Style = Sunny.UI.UIStyle.Custom;
            this.TabAtas.TabIndex = 0;
            this.TabAtas.TabSelectedForeColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.TabAtas.TabSelectedHighColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.TabAtas.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabProses
            // 
            this.tabProses.BackColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.tabProses.Location = new System.Drawing.Point(0, 40);
            this.tabProses.Name = "tabProses";
            this.tabProses.Size = new System.Drawing.Size(719, 358);
            this.tabProses.TabIndex = 0;
            this.tabProses.Text = "Proses";
            // 
            // MainContainer
            // 
            this.MainContainer.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.MainContainer.Controls.Add(this.TabOutbox);
            this.MainContainer.Controls.Add(this.TabInbox);
            this.MainContainer.Controls.Add(this.TabLogs);
            this.MainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainContainer.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.MainContainer.FillColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.MainContainer.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.MainContainer.Frame = null;
            this.MainContainer.ItemSize = new System.Drawing.Size(150, 40);
            this.MainContainer.Location = new System.Drawing.Point(0, 0);
            this.MainContainer.MainPage = "";
            this.MainContainer.Name = "MainContainer";
            this.MainContainer.SelectedIndex = 0;
            this.MainContainer.Size = new System.Drawing.Size(719, 206);
            this.MainContainer.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.MainContainer.Style = Sunny.UI.UIStyle.Custom;
            this.MainContainer.TabIndex = 4;
            this.MainContainer.TabSelectedForeColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.MainContainer.TabSelectedHighColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.MainContainer.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // TabOutbox
            // 
            this.TabOutbox.BackColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.TabOutbox.Location = new System.Drawing.Point(0, 0);
            this.TabOutbox.Name = "TabOutbox";
            this.TabOutbox.Size = new System.Drawing.Size(719, 166);
            this.TabOutbox.TabIndex = 0;
            this.TabOutbox.Text = "Outbox";
            // 
            // TabInbox
            // 
            this.TabInbox.BackColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.TabInbox.Location = new System.Drawing.Point(0, 0);
            this.TabInbox.Name = "TabInbox";
            this.TabInbox.Size = new System.Drawing.Size(200, 60);
            this.TabInbox.TabIndex = 1;
            this.TabInbox.Text = "Inbox";
            // 
            // TabLogs
            // 
            this.TabLogs.BackColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.TabLogs.Location = new System.Drawing.Point(0, 0);
            this.TabLogs.Name = "TabLogs";
            this.TabLogs.Size = new System.Drawing.Size(200, 60);
            this.TabLogs.TabIndex = 2;
            this.TabLogs.Text = "Logs";
            // 
            // FrmWhatsApp
            // 
            this.AllowShowTitle = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(960, 650);
            this.Controls.Add(this.uiSplitContainer1);
            this.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.Name = "FrmWhatsApp";
            this.Padding = new System.Windows.Forms.Padding(0, 35, 0, 0);
            this.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.ShowTitle = true;
            this.Style = Sunny.UI.UIStyle.Custom;
            this.Symbol = 162002;
            this.Text = "WhatsApp";
            this.uiSplitContainer1.Panel1.ResumeLayout(false);
            this.uiSplitContainer1.Panel1.PerformLayout();
            this.uiSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiSplitContainer1)).EndInit();
            this.uiSplitContainer1.ResumeLayout(false);
            this.uiSplitContainer2.Panel1.ResumeLayout(false);
            this.uiSplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiSplitContainer2)).EndInit();
            this.uiSplitContainer2.ResumeLayout(false);
            this.TabAtas.ResumeLayout(false);
            this.MainContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

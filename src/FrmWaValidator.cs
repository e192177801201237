/*
 * Lets the user check which phone numbers the parent form can resolve, taking them either from
 * checked saved lists or from typed lines in a text box. The radio group switches between these
 * two input panels, and Start runs the matching path in btnOK_Click. Each number is passed to the
 * parent form's getNumberId, one at a time, and the outcome is added to listResult. The result
 * window then receives this form and can read that shared list through GetListResult. The
 * constructor calls SetCfg, which fills the list picker from the API without being awaited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Obsalin;
using Sunny.UI;
using static Obsalin.CT;

namespace Obsalin;

public class FrmWaValidator : UIEditForm
{
	/// <summary>
	/// One result row: Valid is true when the parent's lookup returned non-null. Name holds the
	/// contact's name in list mode and repeats the number in typed mode.
	/// </summary>
	public class NumberValidatorClass
	{
		public string Name { get; set; }

		public string Number { get; set; }

		public bool Valid { get; set; }
	}

	/// <summary>
	/// Used only as the data source type of phoneClassBindingSource.
	/// </summary>
	public class PhoneClass
	{
		public long Number { get; set; }
	}

	/// <summary>
	/// Shared result buffer: each Start run clears and refills it, and GetListResult returns this
	/// same instance.
	/// </summary>
	public List<NumberValidatorClass> listResult = new List<NumberValidatorClass>();

	private AppSettings Cfg;

	/// <summary>
	/// Parent form that performs the number lookups and receives error log entries from
	/// SetDataList.
	/// </summary>
	private readonly FrmWhatsApp FrmInduk;

	private UILabel uiLabel1;

	private UIComboTreeView SaveToList;

	private UIRadioButtonGroup uiRadioButtonGroup1;

	private UIPanel panelInput;

	private UIPanel panelSourceList;

	private UIPanel uiPanel1;

	private UIPanel uiPanel2;

	private UIPanel uiPanel3;

	private UISymbolButton BtnRefreshList;

	private UIPanel panelSourceInput;

	private BindingSource phoneClassBindingSource;

	private ErrorProvider errorProvider1;

	private UIRichTextBox inputNoHp;

	private UIButton btnFixNumber;

	private UIButton btnImport;

	private FileSystemWatcher fileSystemWatcher1;

	private IContainer components = null;

	public FrmWaValidator(AppSettings cfg, FrmWhatsApp frmInduk)
	{
		InitializeComponent();
		Cfg = cfg;
		FrmInduk = frmInduk;
		btnOK.Text = "Start";
		// SetCfg is async void, so list loading can still be in progress after the constructor
		// returns.
		SetCfg(Cfg);
		App.TranslateForms.Add(this);
		TranslateForm();
	}

	/// <summary>
	/// Passes fresh settings to SetCfg, which switches back to list mode and reloads the lists.
	/// </summary>
	private void BtnReset_Click(object sender, EventArgs e)
	{
		AppSettings cfg = new AppSettings();
		SetCfg(cfg);
	}

	private async void btnOK_Click(object sender, EventArgs e)
	{
		int Step = 0;
		try
		{
			listResult.Clear();
			Step = 1;
			// Index 1 is the typed-input mode; any other index takes the saved-list path below.
			if (uiRadioButtonGroup1.SelectedIndex == 1)
			{
				// A failed check leaves the error text on the box and returns without opening the
				// result window.
				if (inputNoHp_Validate())
				{
					string[] dataListNomor = inputNoHp.Lines;
					foreach (string item in dataListNomor)
					{
						// Lookups are awaited one by one in line order, so the result order
						// matches the input order.
						dynamic hasil = await FrmInduk.getNumberId(item);
						listResult.Add(new NumberValidatorClass
						{
							Valid = hasil != null,
							Number = item,
							Name = item
						});
					}
					FrmWaValidatorResult frm = new FrmWaValidatorResult(FrmInduk, this);
					frm.ShowDialog();
					frm.Dispose();
				}
				return;
			}
			// Node Names hold list ids, because SetDataList builds each node with Name set to the
			// list's Id.
			List<string> dataList = (from n in TreeviewHelper.Descendants(SaveToList.Nodes)
				where n.Checked
				select n.Name).ToList();
			// If no list is checked, nothing is shown and listResult stays empty.
			if (dataList == null || dataList.Count <= 0)
			{
				return;
			}
			foreach (string listId in dataList)
			{
				RsApi<List<ContactLink>> rs = await new Api().GetListLink(listId);
				// A list whose fetch fails is skipped, and the remaining lists are still
				// processed.
				if (rs.IsError)
				{
					continue;
				}
				// Only contacts with ChId 1 are looked up. Their IdExt is used as the number.
				foreach (ContactLink x in rs.Data.Where((ContactLink y) => y.ChId == 1))
				{
					dynamic hasil = await FrmInduk.getNumberId(x.IdExt);
					listResult.Add(new NumberValidatorClass
					{
						Name = x.Name,
						Number = x.IdExt,
						Valid = (hasil != null)
					});
				}
			}
			FrmWaValidatorResult resultForm = new FrmWaValidatorResult(FrmInduk, this);
			resultForm.ShowDialog();
			resultForm.Dispose();
		}
		catch (Exception ex)
		{
			// Step tells whether the failure came before or after the results were cleared.
			App.Debug($"Save setting step {Step} : {ex.Message}", "Error");
		}
	}

	private async void BtnRefreshList_Click(object sender, EventArgs e)
	{
		await SetDataList();
	}

	private async void uiRadioButtonGroup1_ValueChanged(object sender, int index, string text)
	{
		// The caption mirrors the chosen source. Index 0 shows the list picker, and index 1 shows
		// the text box.
		uiLabel1.Text = text;
		switch (index)
		{
		case 0:
			panelSourceList.Visible = true;
			panelSourceInput.Visible = false;
			panelSourceList.Dock = DockStyle.Top;
			break;
		case 1:
			panelSourceList.Visible = false;
			panelSourceInput.Visible = true;
			break;
		}
	}

	private void SaveToList_NodeSelected(object sender, TreeNode node)
	{
	}

	private void uiPanel3_Click(object sender, EventArgs e)
	{
	}

	private void inputNoHp_KeyPress(object sender, KeyPressEventArgs e)
	{
	}

	/// <summary>
	/// Runs the same checks as inputNoHp_Validate but only sets the error text and never cancels
	/// focus change. It also removes empty lines from the box.
	/// </summary>
	private void inputNoHp_Validating(object sender, CancelEventArgs e)
	{
		if (inputNoHp.Lines.Length == 0)
		{
			errorProvider1.SetError(inputNoHp, "Field cannot be empty.");
			return;
		}
		inputNoHp.Lines = inputNoHp.Lines.Where((string x) => !x.IsNullOrEmpty()).ToArray();
		List<string> source;
		if ((source = inputNoHp.Lines.ToList()) == null || inputNoHp.Lines.Length == 0)
		{
			errorProvider1.SetError(inputNoHp, "");
		}
		else if (source.FindIndex((string x) => !x.IsNullOrEmpty() && long.TryParse(x, out var _)) == -1)
		{
			errorProvider1.SetError(inputNoHp, "Please fill a valid number");
		}
		else if (source.FindIndex((string x) => !x.IsNullOrEmpty() && long.TryParse(x, out var _) && x.StartsWith("0")) == -1)
		{
			errorProvider1.SetError(inputNoHp, "");
		}
		else
		{
			errorProvider1.SetError(inputNoHp, "Phone Number must start with country code like (62xxxxxxxxxxx)");
		}
	}

	/// <summary>
	/// Removes empty lines from the box. It returns true only if at least one line parses as a long
	/// and no parsable line starts with "0". For example, "abc" and "62812" pass, while "62812" and
	/// "0812" fail with the country-code message.
	/// </summary>
	private bool inputNoHp_Validate()
	{
		if (inputNoHp.Lines.Length == 0)
		{
			errorProvider1.SetError(inputNoHp, "Field cannot be empty.");
			return false;
		}
		inputNoHp.Lines = inputNoHp.Lines.Where((string x) => !x.IsNullOrEmpty()).ToArray();
		List<string> source;
		if ((source = inputNoHp.Lines.ToList()) == null || inputNoHp.Lines.Length == 0)
		{
			errorProvider1.SetError(inputNoHp, "Field cannot be empty.");
			return false;
		}
		if (source.FindIndex((string x) => !x.IsNullOrEmpty() && long.TryParse(x, out var _)) == -1)
		{
			errorProvider1.SetError(inputNoHp, "Please fill a valid number");
			return false;
		}
		if (source.FindIndex((string x) => !x.IsNullOrEmpty() && long.TryParse(x, out var _) && x.StartsWith("0")) == -1)
		{
			errorProvider1.SetError(inputNoHp, "");
			return true;
		}
		errorProvider1.SetError(inputNoHp, "Phone Number must start with country code like (62xxxxxxxxxxx)");
		return false;
	}

	private void inputNoHp_Validated(object sender, EventArgs e)
	{
	}

	private void FrmWaValidator_ButtonCancelClick(object sender, EventArgs e)
	{
		Close();
	}

	private void btnImport_Click(object sender, EventArgs e)
	{
		OpenFileDialog openFileDialog = new OpenFileDialog();
		openFileDialog.Filter = "Text files (*.txt)|*.txt";
		if (openFileDialog.ShowDialog() == DialogResult.OK)
		{
			string fileName = openFileDialog.FileName;
			string text = File.ReadAllText(fileName);
			// Replaces the box's content with the whole file. Its lines are checked only when
			// Start is pressed.
			inputNoHp.Text = text;
		}
		openFileDialog.Dispose();
	}

	protected override bool ProcessKeyPreview(ref System.Windows.Forms.Message m)
	{
		return base.ProcessKeyPreview(ref m);
	}

	private void btnFixNumber_Click(object sender, EventArgs e)
	{
		string[] lines = inputNoHp.Lines;
		if (lines.Length != 0)
		{
			int Step = 0;
			// Lines that are empty after trimming are dropped first, so Step indexes this filtered
			// array.
			lines = inputNoHp.Lines.Where((string x) => !x.Trim().IsNullOrEmpty()).ToArray();
			foreach (string item in lines.ToList())
			{
				string text = item.Trim();
				text = text.Replace(" ", "");
				// Removes every non-digit. For example, " 0812-3456 " becomes "08123456" and then
				// "628123456".
				text = Regex.Replace(text, "[^0-9]", "");
				if (text.StartsWith("+"))
				{
					text = text.Substring(1) ?? "";
				}
				if (text.StartsWith("0"))
				{
					text = "62" + text.Substring(1);
				}
				text = text.Replace("-", "");
				lines[Step] = text;
				Step++;
			}
		}
		inputNoHp.Lines = lines;
	}

	private void fileSystemWatcher1_Changed(object sender, FileSystemEventArgs e)
	{
	}

	/// <summary>
	/// The cfg argument is not read. The method forces list mode and reloads the list picker.
	/// </summary>
	public async void SetCfg(AppSettings cfg)
	{
		panelSourceList.Visible = true;
		panelSourceInput.Visible = false;
		uiRadioButtonGroup1.SelectedIndex = 0;
		await SetDataList();
	}

	public void TranslateForm()
	{
		CT ct = BaseConfig<CT>.Current;
	}

	public async Task SetDataList(bool CallFromRefresh = false)
	{
		try
		{
			// The picker is emptied before the awaited fetch, so it shows no lists until the API
			// replies.
			SaveToList.Nodes.Clear();
			SaveToList.Text = "";
			RsApi<List<List>> rs = await new Api().GetList("", 0, 1000, true);
			if (!rs.IsError)
			{
				foreach (List x in from x in rs.Data
					orderby x.Nm
					select x)
				{
					// Node Name carries the list Id, which btnOK_Click later passes to
					// GetListLink. New nodes start unchecked.
					TreeNode tn = new TreeNode
					{
						Name = x.Id.ToString(),
						Text = x.Nm,
						Checked = false
					};
					SaveToList.Nodes.Add(tn);
				}
				// Because every new node is unchecked, this leaves the picker text empty right
				// after loading.
				List<string> checkedListNames = (from n in TreeviewHelper.Descendants(SaveToList.Nodes)
					where n.Checked
					select n.Text).ToList();
				SaveToList.Text = string.Join("; ", checkedListNames);
				if (SaveToList.Text.Length > 0)
				{
					SaveToList.Text += ";";
				}
			}
		}
		catch (Exception ex)
		{
			FrmInduk.AddLog("SetDataList : " + ex.Message, "Info", true);
		}
	}

	/// <summary>
	/// Completes synchronously and hands out the live list instead of a copy.
	/// </summary>
	public async Task<List<NumberValidatorClass>> GetListResult()
	{
		return listResult;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds and lays out the controls. It connects the base form's OK and Cancel events to
	/// btnOK_Click and FrmWaValidator_ButtonCancelClick, and connects the text box's validation
	/// events.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.uiLabel1 = new Sunny.UI.UILabel();
		this.SaveToList = new Sunny.UI.UIComboTreeView();
		this.uiRadioButtonGroup1 = new Sunny.UI.UIRadioButtonGroup();
		this.panelInput = new Sunny.UI.UIPanel();
		this.panelSourceInput = new Sunny.UI.UIPanel();
		this.btnFixNumber = new Sunny.UI.UIButton();
		this.btnImport = new Sunny.UI.UIButton();
		this.inputNoHp = new Sunny.UI.UIRichTextBox();
		this.panelSourceList = new Sunny.UI.UIPanel();
		this.uiPanel1 = new Sunny.UI.UIPanel();
		this.uiPanel3 = new Sunny.UI.UIPanel();
		this.uiPanel2 = new Sunny.UI.UIPanel();
		this.BtnRefreshList = new Sunny.UI.UISymbolButton();
		this.phoneClassBindingSource = new System.Windows.Forms.BindingSource(this.components);
		this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
		this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
		this.pnlBtm.SuspendLayout();
		this.panelInput.SuspendLayout();
		this.panelSourceInput.SuspendLayout();
		this.panelSourceList.SuspendLayout();
		this.uiPanel1.SuspendLayout();
		this.uiPanel3.SuspendLayout();
		this.uiPanel2.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.phoneClassBindingSource).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.errorProvider1).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.fileSystemWatcher1).BeginInit();
		base.SuspendLayout();
		this.pnlBtm.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
		this.pnlBtm.Dock = System.Windows.Forms.DockStyle.None;
		this.pnlBtm.FillColor = System.Drawing.Color.FromArgb(238, 251, 250);
		this.pnlBtm.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
		this.pnlBtm.Font = new System.Drawing.Font("Segoe UI", 12f);
		this.pnlBtm.Location = new System.Drawing.Point(1, 453);
		this.pnlBtm.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.pnlBtm.Size = new System.Drawing.Size(726, 55);
		this.pnlBtm.Style = Sunny.UI.UIStyle.Colorful;
		this.pnlBtm.TabIndex = 7;
		this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.FillColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.btnCancel.FillColor2 = System.Drawing.Color.FromArgb(0, 190, 172);
		this.btnCancel.FillHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
		this.btnCancel.FillPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnCancel.FillSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 12f);
		this.btnCancel.Location = new System.Drawing.Point(598, 12);
		this.btnCancel.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.btnCancel.RectHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
		this.btnCancel.RectPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnCancel.RectSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnCancel.Style = Sunny.UI.UIStyle.Colorful;
		this.btnCancel.Text = "Cancel";
		this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
		this.btnOK.FillColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.btnOK.FillColor2 = System.Drawing.Color.FromArgb(0, 190, 172);
		this.btnOK.FillHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
		this.btnOK.FillPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnOK.FillSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnOK.Font = new System.Drawing.Font("Segoe UI", 12f);
		this.btnOK.Location = new System.Drawing.Point(483, 12);
		this.btnOK.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.btnOK.RectHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
		this.btnOK.RectPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnOK.RectSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnOK.Style = Sunny.UI.UIStyle.Colorful;
		this.btnOK.Text = "Start";
		this.uiLabel1.Font = new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		this.uiLabel1.Location = new System.Drawing.Point(27, 154);
		this.uiLabel1.Name = "uiLabel1";
		this.uiLabel1.Size = new System.Drawing.Size(100, 29);
		this.uiLabel1.Style = Sunny.UI.UIStyle.Colorful;
		this.uiLabel1.TabIndex = 8;
		this.uiLabel1.Text = "List";
		this.uiLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.uiLabel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
		this.SaveToList.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.SaveToList.CheckBoxes = true;
		this.SaveToList.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
		this.SaveToList.FillColor = System.Drawing.Color.White;
		this.SaveToList.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
		this.SaveToList.Font = new System.Drawing.Font("Segoe UI", 12f);
		this.SaveToList.Location = new System.Drawing.Point(11, 16);
		this.SaveToList.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.SaveToList.MinimumSize = new System.Drawing.Size(63, 0);
		this.SaveToList.Name = "SaveToList";
		this.SaveToList.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
		this.SaveToList.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.SaveToList.Size = new System.Drawing.Size(225, 29);
		this.SaveToList.Style = Sunny.UI.UIStyle.Colorful;
		this.SaveToList.TabIndex = 170;
		this.SaveToList.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
		this.SaveToList.Watermark = "";
		this.SaveToList.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
		this.SaveToList.NodeSelected += new Sunny.UI.UIComboTreeView.OnNodeSelected(SaveToList_NodeSelected);
		this.uiRadioButtonGroup1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.uiRadioButtonGroup1.ColumnCount = 2;
		this.uiRadioButtonGroup1.FillColor = System.Drawing.Color.FromArgb(238, 251, 250);
		this.uiRadioButtonGroup1.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
		this.uiRadioButtonGroup1.Font = new System.Drawing.Font("Microsoft YaHei", 12f);
		this.uiRadioButtonGroup1.Items.AddRange(new object[2] { "List", "Input" });
		this.uiRadioButtonGroup1.Location = new System.Drawing.Point(31, 53);
		this.uiRadioButtonGroup1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.uiRadioButtonGroup1.MinimumSize = new System.Drawing.Size(1, 1);
		this.uiRadioButtonGroup1.Name = "uiRadioButtonGroup1";
		this.uiRadioButtonGroup1.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
		this.uiRadioButtonGroup1.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.uiRadioButtonGroup1.Size = new System.Drawing.Size(668, 96);
		this.uiRadioButtonGroup1.Style = Sunny.UI.UIStyle.Colorful;
		this.uiRadioButtonGroup1.TabIndex = 119;
		this.uiRadioButtonGroup1.Text = "Source";
		this.uiRadioButtonGroup1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
		this.uiRadioButtonGroup1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
		this.uiRadioButtonGroup1.ValueChanged += new Sunny.UI.UIRadioButtonGroup.OnValueChanged(uiRadioButtonGroup1_ValueChanged);
		this.panelInput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
		this.panelInput.Controls.Add(this.panelSourceInput);
		this.panelInput.Controls.Add(this.panelSourceList);
		this.panelInput.FillColor = System.Drawing.Color.FromArgb(238, 251, 250);
		this.panelInput.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
		this.panelInput.Font = new System.Drawing.Font("Microsoft YaHei", 12f);
		this.panelInput.Location = new System.Drawing.Point(32, 193);
		this.panelInput.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.panelInput.MinimumSize = new System.Drawing.Size(1, 1);
		this.panelInput.Name = "panelInput";
		this.panelInput.Padding = new System.Windows.Forms.Padding(2);
		this.panelInput.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.panelInput.Size = new System.Drawing.Size(667, 250);
		this.panelInput.Style = Sunny.UI.UIStyle.Colorful;
		this.panelInput.TabIndex = 172;
		this.panelInput.Text = null;
		this.panelInput.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
		this.panelInput.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
		this.panelSourceInput.Controls.Add(this.btnFixNumber);
		this.panelSourceInput.Controls.Add(this.btnImport);
		this.panelSourceInput.Controls.Add(this.inputNoHp);
		this.panelSourceInput.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panelSourceInput.FillColor = System.Drawing.Color.FromArgb(238, 251, 250);
		this.panelSourceInput.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
		this.panelSourceInput.Font = new System.Drawing.Font("Microsoft YaHei", 12f);
		this.panelSourceInput.Location = new System.Drawing.Point(2, 58);
		this.panelSourceInput.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.panelSourceInput.MinimumSize = new System.Drawing.Size(1, 1);
		this.panelSourceInput.Name = "panelSourceInput";
		this.panelSourceInput.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.panelSourceInput.RectSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.None;
		this.panelSourceInput.Size = new System.Drawing.Size(663, 190);
		this.panelSourceInput.Style = Sunny.UI.UIStyle.Colorful;
		this.panelSourceInput.TabIndex = 173;
		this.panelSourceInput.Text = null;
		this.panelSourceInput.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
		this.panelSourceInput.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
		this.btnFixNumber.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.btnFixNumber.Cursor = System.Windows.Forms.Cursors.Hand;
		this.btnFixNumber.FillColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.btnFixNumber.FillColor2 = System.Drawing.Color.FromArgb(0, 190, 172);
		this.btnFixNumber.FillHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
		this.btnFixNumber.FillPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnFixNumber.FillSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnFixNumber.Font = new System.Drawing.Font("Microsoft YaHei", 12f);
		this.btnFixNumber.Location = new System.Drawing.Point(346, 51);
		this.btnFixNumber.MinimumSize = new System.Drawing.Size(1, 1);
		this.btnFixNumber.Name = "btnFixNumber";
		this.btnFixNumber.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.btnFixNumber.RectHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
		this.btnFixNumber.RectPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnFixNumber.RectSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnFixNumber.Size = new System.Drawing.Size(136, 35);
		this.btnFixNumber.Style = Sunny.UI.UIStyle.Colorful;
		this.btnFixNumber.TabIndex = 3;
		this.btnFixNumber.Text = "Fix Numbers";
		this.btnFixNumber.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
		this.btnFixNumber.Click += new System.EventHandler(btnFixNumber_Click);
		this.btnImport.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.btnImport.Cursor = System.Windows.Forms.Cursors.Hand;
		this.btnImport.FillColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.btnImport.FillColor2 = System.Drawing.Color.FromArgb(0, 190, 172);
		this.btnImport.FillHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
		this.btnImport.FillPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnImport.FillSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnImport.Font = new System.Drawing.Font("Microsoft YaHei", 12f);
		this.btnImport.Location = new System.Drawing.Point(346, 10);
		this.btnImport.MinimumSize = new System.Drawing.Size(1, 1);
		this.btnImport.Name = "btnImport";
		this.btnImport.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.btnImport.RectHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
		this.btnImport.RectPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnImport.RectSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.btnImport.Size = new System.Drawing.Size(136, 35);
		this.btnImport.Style = Sunny.UI.UIStyle.Colorful;
		this.btnImport.TabIndex = 2;
		this.btnImport.Text = "Import txt";
		this.btnImport.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
		this.btnImport.Click += new System.EventHandler(btnImport_Click);
		this.inputNoHp.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
		this.inputNoHp.FillColor = System.Drawing.Color.White;
		this.inputNoHp.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
		this.inputNoHp.Font = new System.Drawing.Font("Microsoft YaHei", 12f);
		this.inputNoHp.Location = new System.Drawing.Point(8, 10);
		this.inputNoHp.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.inputNoHp.MinimumSize = new System.Drawing.Size(1, 1);
		this.inputNoHp.Name = "inputNoHp";
		this.inputNoHp.Padding = new System.Windows.Forms.Padding(2);
		this.inputNoHp.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.inputNoHp.ScrollBarColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.inputNoHp.ShowText = false;
		this.inputNoHp.Size = new System.Drawing.Size(331, 175);
		this.inputNoHp.Style = Sunny.UI.UIStyle.Colorful;
		this.inputNoHp.TabIndex = 1;
		this.inputNoHp.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
		this.inputNoHp.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
		this.inputNoHp.Validated += new System.EventHandler(inputNoHp_Validated);
		this.inputNoHp.Validating += new System.ComponentModel.CancelEventHandler(inputNoHp_Validating);
		this.panelSourceList.Controls.Add(this.uiPanel1);
		this.panelSourceList.Dock = System.Windows.Forms.DockStyle.Top;
		this.panelSourceList.FillColor = System.Drawing.Color.FromArgb(238, 251, 250);
		this.panelSourceList.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
		this.panelSourceList.Font = new System.Drawing.Font("Microsoft YaHei", 12f);
		this.panelSourceList.Location = new System.Drawing.Point(2, 2);
		this.panelSourceList.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.panelSourceList.MinimumSize = new System.Drawing.Size(1, 1);
		this.panelSourceList.Name = "panelSourceList";
		this.panelSourceList.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.panelSourceList.RectSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.None;
		this.panelSourceList.Size = new System.Drawing.Size(663, 56);
		this.panelSourceList.Style = Sunny.UI.UIStyle.Colorful;
		this.panelSourceList.TabIndex = 173;
		this.panelSourceList.Text = null;
		this.panelSourceList.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
		this.panelSourceList.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
		this.uiPanel1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
		this.uiPanel1.Controls.Add(this.uiPanel3);
		this.uiPanel1.Controls.Add(this.uiPanel2);
		this.uiPanel1.FillColor = System.Drawing.Color.FromArgb(238, 251, 250);
		this.uiPanel1.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
		this.uiPanel1.Font = new System.Drawing.Font("Microsoft YaHei", 12f);
		this.uiPanel1.Location = new System.Drawing.Point(-3, -2);
		this.uiPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.uiPanel1.MinimumSize = new System.Drawing.Size(1, 1);
		this.uiPanel1.Name = "uiPanel1";
		this.uiPanel1.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.uiPanel1.RectSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.None;
		this.uiPanel1.Size = new System.Drawing.Size(371, 58);
		this.uiPanel1.Style = Sunny.UI.UIStyle.Colorful;
		this.uiPanel1.TabIndex = 173;
		this.uiPanel1.Text = null;
		this.uiPanel1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
		this.uiPanel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
		this.uiPanel3.Controls.Add(this.SaveToList);
		this.uiPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
		this.uiPanel3.FillColor = System.Drawing.Color.FromArgb(238, 251, 250);
		this.uiPanel3.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
		this.uiPanel3.Font = new System.Drawing.Font("Microsoft YaHei", 12f);
		this.uiPanel3.Location = new System.Drawing.Point(0, 0);
		this.uiPanel3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.uiPanel3.MinimumSize = new System.Drawing.Size(1, 1);
		this.uiPanel3.Name = "uiPanel3";
		this.uiPanel3.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.uiPanel3.RectSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.None;
		this.uiPanel3.Size = new System.Drawing.Size(240, 58);
		this.uiPanel3.Style = Sunny.UI.UIStyle.Colorful;
		this.uiPanel3.TabIndex = 175;
		this.uiPanel3.Text = null;
		this.uiPanel3.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
		this.uiPanel3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
		this.uiPanel2.Controls.Add(this.BtnRefreshList);
		this.uiPanel2.Dock = System.Windows.Forms.DockStyle.Right;
		this.uiPanel2.FillColor = System.Drawing.Color.FromArgb(238, 251, 250);
		this.uiPanel2.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
		this.uiPanel2.Font = new System.Drawing.Font("Microsoft YaHei", 12f);
		this.uiPanel2.Location = new System.Drawing.Point(240, 0);
		this.uiPanel2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.uiPanel2.MinimumSize = new System.Drawing.Size(1, 1);
		this.uiPanel2.Name = "uiPanel2";
		this.uiPanel2.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.uiPanel2.RectSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.None;
		this.uiPanel2.Size = new System.Drawing.Size(131, 58);
		this.uiPanel2.Style = Sunny.UI.UIStyle.Colorful;
		this.uiPanel2.TabIndex = 174;
		this.uiPanel2.Text = null;
		this.uiPanel2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
		this.uiPanel2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
		this.BtnRefreshList.Cursor = System.Windows.Forms.Cursors.Hand;
		this.BtnRefreshList.FillColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.BtnRefreshList.FillColor2 = System.Drawing.Color.FromArgb(0, 190, 172);
		this.BtnRefreshList.FillHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
		this.BtnRefreshList.FillPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.BtnRefreshList.FillSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.BtnRefreshList.Font = new System.Drawing.Font("Microsoft YaHei", 12f);
		this.BtnRefreshList.IsCircle = true;
		this.BtnRefreshList.Location = new System.Drawing.Point(7, 15);
		this.BtnRefreshList.MinimumSize = new System.Drawing.Size(1, 1);
		this.BtnRefreshList.Name = "BtnRefreshList";
		this.BtnRefreshList.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.BtnRefreshList.RectHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
		this.BtnRefreshList.RectPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.BtnRefreshList.RectSelectedColor = System.Drawing.Color.FromArgb(0, 152, 138);
		this.BtnRefreshList.RectSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.None;
		this.BtnRefreshList.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
		this.BtnRefreshList.Size = new System.Drawing.Size(30, 30);
		this.BtnRefreshList.Style = Sunny.UI.UIStyle.Colorful;
		this.BtnRefreshList.Symbol = 61473;
		this.BtnRefreshList.SymbolSize = 20;
		this.BtnRefreshList.TabIndex = 171;
		this.BtnRefreshList.TipsFont = new System.Drawing.Font("Microsoft YaHei", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
		this.BtnRefreshList.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
		this.BtnRefreshList.Click += new System.EventHandler(BtnRefreshList_Click);
		this.phoneClassBindingSource.DataSource = typeof(Obsalin.FrmWaValidator.PhoneClass);
		this.errorProvider1.ContainerControl = this;
		this.fileSystemWatcher1.EnableRaisingEvents = true;
		this.fileSystemWatcher1.SynchronizingObject = this;
		this.fileSystemWatcher1.Changed += new System.IO.FileSystemEventHandler(fileSystemWatcher1_Changed);
		base.AcceptButton = this.btnOK;
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		base.CancelButton = this.btnCancel;
		base.ClientSize = new System.Drawing.Size(728, 511);
		base.ControlBoxFillHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
		base.Controls.Add(this.panelInput);
		base.Controls.Add(this.uiRadioButtonGroup1);
		base.Controls.Add(this.uiLabel1);
		base.Font = new System.Drawing.Font("Segoe UI", 12f);
		base.Name = "FrmWaValidator";
		this.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
		base.Style = Sunny.UI.UIStyle.Colorful;
		this.Text = "Number Validator";
		this.TitleColor = System.Drawing.Color.FromArgb(0, 190, 172);
		this.ZoomScaleRect = new System.Drawing.Rectangle(15, 15, 520, 362);
		base.ButtonOkClick += new System.EventHandler(btnOK_Click);
		base.ButtonCancelClick += new System.EventHandler(FrmWaValidator_ButtonCancelClick);
		base.Controls.SetChildIndex(this.uiLabel1, 0);
		base.Controls.SetChildIndex(this.uiRadioButtonGroup1, 0);
		base.Controls.SetChildIndex(this.panelInput, 0);
		base.Controls.SetChildIndex(this.pnlBtm, 0);
		this.pnlBtm.ResumeLayout(false);
		this.panelInput.ResumeLayout(false);
		this.panelSourceInput.ResumeLayout(false);
		this.panelSourceList.ResumeLayout(false);
		this.uiPanel1.ResumeLayout(false);
		this.uiPanel3.ResumeLayout(false);
		this.uiPanel2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.phoneClassBindingSource).EndInit();
		((System.ComponentModel.ISupportInitialize)this.errorProvider1).EndInit();
		((System.ComponentModel.ISupportInitialize)this.fileSystemWatcher1).EndInit();
		base.ResumeLayout(false);
	}
}

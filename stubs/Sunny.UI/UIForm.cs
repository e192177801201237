// Stand-in for the Sunny.UI control library (not served by NuGet).
// This file holds UIForm, the base window (Form) with the dialog helpers the program calls on it
// (ShowAskDialog asks Yes/No, ShowWarningDialog / ShowErrorDialog / ShowSuccessDialog show a
// message box) and the status form (ShowStatusForm, SetStatusFormDescription, StatusFormStepIt,
// HideStatusForm: a small progress window); and UIEditForm, a UIForm with a bottom panel pnlBtm
// holding the btnOK and btnCancel buttons that derived designer code styles, the
// ButtonOkClick / ButtonCancelClick events and IsOK. The helpers may be called from any thread:
// they run on the form's UI thread.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI;

/// <summary>The base window.</summary>
public class UIForm : Form
{
    private UIStatusForm statusForm;

    public UIStyle Style { get; set; }
    public Color RectColor { get; set; }
    public Color TitleColor { get; set; } = Color.FromArgb(80, 160, 255);
    public Color ControlBoxFillHoverColor { get; set; }
    public Rectangle ZoomScaleRect { get; set; }
    public bool AllowShowTitle { get; set; } = true;
    public int Symbol { get; set; }

    private bool showTitle = true;

    /// <summary>
    /// Whether a title strip is drawn: when the form keeps a top Padding (as Sunny forms do for
    /// their own title bar), that strip is filled with TitleColor and shows Text.
    /// </summary>
    [DefaultValue(true)]
    public bool ShowTitle
    {
        get => showTitle;
        set { showTitle = value; Invalidate(); }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (!ShowTitle || !AllowShowTitle || Padding.Top < 16) return;
        var strip = new Rectangle(0, 0, ClientSize.Width, Padding.Top);
        using (var brush = new SolidBrush(TitleColor)) e.Graphics.FillRectangle(brush, strip);
        strip.Inflate(-8, 0);
        TextRenderer.DrawText(e.Graphics, Text, Font, strip, Color.White,
            TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
    }

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        if (Padding.Top >= 16) Invalidate(new Rectangle(0, 0, ClientSize.Width, Padding.Top));
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        if (Padding.Top >= 16) Invalidate(new Rectangle(0, 0, ClientSize.Width, Padding.Top));
    }

    /// <summary>Applies Style to the form and its controls; the stand-in only repaints them.</summary>

    /// <summary>Runs f on this form's UI thread (directly when already there or without a window handle).</summary>
    private T OnUi<T>(Func<T> f)
    {
        if (InvokeRequired && IsHandleCreated && !IsDisposed) return (T)Invoke(f);
        return f();
    }

    private void OnUi(Action a) => OnUi(() => { a(); return true; });

    /// <summary>Owner for a dialog: this form when it is shown, else none.</summary>
    private IWin32Window DialogOwner => IsHandleCreated && Visible && !IsDisposed ? this : null;

    private DialogResult ShowMessageBox(string title, string msg, MessageBoxButtons buttons, MessageBoxIcon icon) =>
        OnUi(() => MessageBox.Show(DialogOwner, msg ?? "", title ?? "", buttons, icon));

    /// <summary>Asks a Yes/No question; true when the user answers Yes.</summary>
    public bool ShowAskDialog(string title, string msg, UIStyle style = UIStyle.Blue, bool IsDrag = false) =>
        ShowMessageBox(title, msg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

    /// <summary>Shows a warning.</summary>
    public void ShowWarningDialog(string msg, bool showMask = false) =>
        ShowMessageBox("Warning", msg, MessageBoxButtons.OK, MessageBoxIcon.Warning);

    /// <summary>Shows a warning with a title.</summary>
    public void ShowWarningDialog(string title, string msg, UIStyle style = UIStyle.Orange, bool IsDrag = false) =>
        ShowMessageBox(title, msg, MessageBoxButtons.OK, MessageBoxIcon.Warning);

    /// <summary>Shows an error.</summary>
    public void ShowErrorDialog(string msg, bool showMask = false) =>
        ShowMessageBox("Error", msg, MessageBoxButtons.OK, MessageBoxIcon.Error);

    /// <summary>Shows a success message.</summary>
    public void ShowSuccessDialog(string msg, bool showMask = false) =>
        ShowMessageBox("Success", msg, MessageBoxButtons.OK, MessageBoxIcon.Information);

    /// <summary>Shows the status form: a description and a progress bar running from value to maximum.</summary>
    public void ShowStatusForm(int maximum = 100, string desc = "...", int value = 0) => OnUi(() =>
    {
        if (statusForm == null || statusForm.IsDisposed) statusForm = new UIStatusForm();
        statusForm.Setup(maximum, desc, value);
        if (!statusForm.Visible)
        {
            if (IsHandleCreated && Visible)
            {
                statusForm.StartPosition = FormStartPosition.Manual;
                statusForm.Location = new Point(Left + (Width - statusForm.Width) / 2, Top + (Height - statusForm.Height) / 2);
                statusForm.Show(this);
            }
            else
            {
                statusForm.StartPosition = FormStartPosition.CenterScreen;
                statusForm.Show();
            }
        }
        statusForm.Refresh();
    });

    /// <summary>Changes the status form's description.</summary>
    public void SetStatusFormDescription(string desc) => OnUi(() =>
    {
        if (statusForm != null && !statusForm.IsDisposed) statusForm.Description = desc;
    });

    /// <summary>Advances the status form's progress bar by one.</summary>
    public void StatusFormStepIt() => OnUi(() =>
    {
        if (statusForm != null && !statusForm.IsDisposed) statusForm.StepIt();
    });

    /// <summary>Closes the status form.</summary>
    public void HideStatusForm() => OnUi(() =>
    {
        if (statusForm != null && !statusForm.IsDisposed)
        {
            statusForm.Close();
            statusForm.Dispose();
        }
        statusForm = null;
    });

    protected override void Dispose(bool disposing)
    {
        if (disposing && statusForm != null && !statusForm.IsDisposed) statusForm.Dispose();
        base.Dispose(disposing);
    }
}

/// <summary>A small window with a description and a progress bar.</summary>
internal class UIStatusForm : Form
{
    private readonly Label label = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleLeft };
    private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Top, Height = 24, Step = 1 };

    public UIStatusForm()
    {
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        ControlBox = false;
        ShowInTaskbar = false;
        TopMost = true;
        Text = "";
        ClientSize = new Size(400, 84);
        Padding = new Padding(10);
        Controls.Add(bar);
        Controls.Add(label);
    }

    public string Description
    {
        get => label.Text;
        set { label.Text = value ?? ""; label.Refresh(); }
    }

    public void Setup(int maximum, string desc, int value)
    {
        bar.Minimum = 0;
        bar.Maximum = Math.Max(1, maximum);
        bar.Value = Math.Min(Math.Max(0, value), bar.Maximum);
        Description = desc;
    }

    public void StepIt()
    {
        if (bar.Value < bar.Maximum) bar.PerformStep();
        bar.Refresh();
    }
}

/// <summary>
/// A form with a bottom panel (pnlBtm) holding OK and Cancel buttons. OK raises ButtonOkClick when
/// it has handlers, else closes with DialogResult.OK; Cancel raises ButtonCancelClick when it has
/// handlers, else closes with DialogResult.Cancel.
/// </summary>
public class UIEditForm : UIForm
{
    protected UIPanel pnlBtm;
    protected UISymbolButton btnOK;
    protected UISymbolButton btnCancel;

    public event EventHandler ButtonOkClick;
    public event EventHandler ButtonCancelClick;

    /// <summary>Whether the form was closed with OK (DialogResult.OK).</summary>
    [Browsable(false)]
    public bool IsOK => DialogResult == DialogResult.OK;

    public UIEditForm()
    {
        pnlBtm = new UIPanel { Name = "pnlBtm", Dock = DockStyle.Bottom, Height = 55 };
        btnOK = new UISymbolButton { Name = "btnOK", Text = "OK", Size = new Size(110, 35) };
        btnCancel = new UISymbolButton { Name = "btnCancel", Text = "Cancel", Size = new Size(110, 35) };
        btnOK.Anchor = btnCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
        btnCancel.Location = new Point(pnlBtm.Width - btnCancel.Width - 14, 10);
        btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 10, 10);
        btnOK.Click += (s, e) => OnButtonOkClick(e);
        btnCancel.Click += (s, e) => OnButtonCancelClick(e);
        pnlBtm.Controls.Add(btnOK);
        pnlBtm.Controls.Add(btnCancel);
        Controls.Add(pnlBtm);
        ClientSize = new Size(560, 360);
        StartPosition = FormStartPosition.CenterParent;
    }

    protected virtual void OnButtonOkClick(EventArgs e)
    {
        if (ButtonOkClick != null)
        {
            ButtonOkClick(this, e);
            return;
        }
        DialogResult = DialogResult.OK;
        Close();
    }

    protected virtual void OnButtonCancelClick(EventArgs e)
    {
        if (ButtonCancelClick != null)
        {
            ButtonCancelClick(this, e);
            return;
        }
        DialogResult = DialogResult.Cancel;
        Close();
    }
}

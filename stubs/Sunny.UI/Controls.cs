// Stand-in for the Sunny.UI control library (not served by NuGet).
// This file holds the simple controls, each derived from the plain WinForms control it stands
// for: UIPanel, UILabel, UIButton, UISymbolButton, UITextBox, UIRichTextBox, UIContextMenuStrip,
// UIDataGridView, UITabControl and UISplitContainer. Their colour, radius and zoom properties
// only style the real controls, so here they are plain auto-properties.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI;

/// <summary>A panel (Panel).</summary>
public class UIPanel : Panel
{
    public Color FillColor { get; set; }
    public Color FillColor2 { get; set; }
    public Color RectColor { get; set; }
    public ToolStripStatusLabelBorderSides RectSides { get; set; } = ToolStripStatusLabelBorderSides.All;
    public UIStyle Style { get; set; }
    public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleCenter;
    public Rectangle ZoomScaleRect { get; set; }
}

/// <summary>A label (Label).</summary>
public class UILabel : Label
{
    public UIStyle Style { get; set; }
    public Rectangle ZoomScaleRect { get; set; }
}

/// <summary>A push button (Button) with the Sunny colour properties.</summary>
public class UIButton : Button
{
    public Color FillColor { get; set; }
    public Color FillColor2 { get; set; }
    public Color FillHoverColor { get; set; }
    public Color FillPressColor { get; set; }
    public Color FillSelectedColor { get; set; }
    public Color FillDisableColor { get; set; }
    public Color FillDisableColor2 { get; set; }
    public Color RectColor { get; set; }
    public Color RectHoverColor { get; set; }
    public Color RectPressColor { get; set; }
    public Color RectSelectedColor { get; set; }
    public Color RectDisableColor { get; set; }
    public ToolStripStatusLabelBorderSides RectSides { get; set; } = ToolStripStatusLabelBorderSides.All;
    public Font TipsFont { get; set; }
    public UIStyle Style { get; set; }
    public Rectangle ZoomScaleRect { get; set; }
}

/// <summary>
/// A button that carries a FontAwesome symbol code. The stand-in draws no symbol; a symbol
/// button without text shows a small mark so that it can still be seen and clicked.
/// </summary>
public class UISymbolButton : UIButton
{
    public int Symbol { get; set; }
    public int SymbolSize { get; set; } = 24;
    public bool IsCircle { get; set; }
    public int CircleRectWidth { get; set; } = 1;

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (string.IsNullOrEmpty(Text) && Symbol != 0)
        {
            var r = ClientRectangle;
            int d = System.Math.Max(4, System.Math.Min(r.Width, r.Height) / 3);
            using var pen = new Pen(ForeColor, 2);
            e.Graphics.DrawEllipse(pen, r.X + (r.Width - d) / 2, r.Y + (r.Height - d) / 2, d, d);
        }
    }
}

/// <summary>A single-line text box (TextBox).</summary>
public class UITextBox : TextBox
{
    public Color ButtonFillColor { get; set; }
    public Color ButtonFillHoverColor { get; set; }
    public Color ButtonFillPressColor { get; set; }
    public Color ButtonRectColor { get; set; }
    public Color ButtonRectHoverColor { get; set; }
    public Color ButtonRectPressColor { get; set; }
    public int ButtonSymbol { get; set; }
    public Color FillColor2 { get; set; }
    public Color RectColor { get; set; }
    public Color ScrollBarColor { get; set; }
    public bool ShowText { get; set; } = true;
    public UIStyle Style { get; set; }
    public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;
    public string Watermark { get; set; } = "";
    public Rectangle ZoomScaleRect { get; set; }
}

/// <summary>A multi-line rich text box (RichTextBox).</summary>
public class UIRichTextBox : RichTextBox
{
    public Color FillColor { get; set; }
    public Color FillColor2 { get; set; }
    public Color RectColor { get; set; }
    public Color ScrollBarColor { get; set; }
    public bool ShowText { get; set; } = true;
    public UIStyle Style { get; set; }
    public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleCenter;
    public Rectangle ZoomScaleRect { get; set; }
}

/// <summary>A context menu (ContextMenuStrip).</summary>
public class UIContextMenuStrip : ContextMenuStrip
{
    public bool IsScaled { get; set; }
    public UIStyle Style { get; set; }
    public Rectangle ZoomScaleRect { get; set; }
}

/// <summary>A data grid (DataGridView); SelectedIndex is the index of the current row.</summary>
public class UIDataGridView : DataGridView
{
    public Color RectColor { get; set; }
    public Color ScrollBarBackColor { get; set; }
    public Color ScrollBarColor { get; set; }
    public Color ScrollBarRectColor { get; set; }
    public Color StripeOddColor { get; set; }
    public UIStyle Style { get; set; }
    public Rectangle ZoomScaleRect { get; set; }

    /// <summary>Index of the current row, -1 when there is none; setting it selects that row.</summary>
    [DefaultValue(-1)]
    public int SelectedIndex
    {
        get => CurrentRow?.Index ?? -1;
        set
        {
            if (value >= 0 && value < Rows.Count && ColumnCount > 0)
            {
                var column = Columns.GetFirstColumn(DataGridViewElementStates.Visible);
                if (column != null) CurrentCell = Rows[value].Cells[column.Index];
                Rows[value].Selected = true;
            }
            else if (value < 0 && IsHandleCreated)
            {
                ClearSelection();
            }
        }
    }
}

/// <summary>
/// A tab control (TabControl). TabVisible = false hides the tab headers: the pages then fill the
/// whole control. DrawMode is kept only as a value, the tabs are drawn as usual.
/// </summary>
public class UITabControl : TabControl
{
    private bool tabVisible = true;

    public Color FillColor { get; set; }
    public object Frame { get; set; }
    public string MainPage { get; set; } = "";
    public Color TabSelectedForeColor { get; set; }
    public Color TabSelectedHighColor { get; set; }
    public UIStyle Style { get; set; }
    public Rectangle ZoomScaleRect { get; set; }
    public new TabDrawMode DrawMode { get; set; }

    /// <summary>Whether the tab headers are shown.</summary>
    [DefaultValue(true)]
    public bool TabVisible
    {
        get => tabVisible;
        set
        {
            if (tabVisible == value) return;
            tabVisible = value;
            foreach (TabPage page in TabPages) page.Bounds = DisplayRectangle;
            PerformLayout();
            Invalidate();
        }
    }

    public override Rectangle DisplayRectangle => tabVisible ? base.DisplayRectangle : ClientRectangle;

    protected override void OnLayout(LayoutEventArgs levent)
    {
        base.OnLayout(levent);
        if (!tabVisible && SelectedTab != null) SelectedTab.Bounds = ClientRectangle;
    }
}

/// <summary>A split container (SplitContainer).</summary>
public class UISplitContainer : SplitContainer
{
    /// <summary>Which panel the splitter's arrow collapses.</summary>
    public enum UICollapsePanel
    {
        None,
        Panel1,
        Panel2
    }

    public Color ArrowColor { get; set; }
    public UICollapsePanel CollapsePanel { get; set; } = UICollapsePanel.None;
    public string TagString { get; set; }
    public UIStyle Style { get; set; }
    public Rectangle ZoomScaleRect { get; set; }
}

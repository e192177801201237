// Stand-in for the Sunny.UI control library (not served by NuGet).
// This file holds UINavMenu, the side navigation menu (a TreeView), and NavMenuItem, what the
// menu keeps for each node: the page index given at CreateNode / CreateChildNode, the symbol and
// the tips text. Clicking a node (or pressing Enter on it) raises MenuItemClick with that page
// index. A node's tips text is shown as a small badge after its text and as its tooltip.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI;

/// <summary>What the navigation menu keeps for one node.</summary>
public class NavMenuItem
{
    public NavMenuItem(string text, int pageIndex)
    {
        Text = text;
        PageIndex = pageIndex;
    }

    public string Text { get; set; }
    public int PageIndex { get; set; }
    public int Symbol { get; set; }
    public int SymbolSize { get; set; } = 24;
    public string TipsText { get; set; } = "";
}

/// <summary>A side navigation menu built from a TreeView.</summary>
public class UINavMenu : TreeView
{
    /// <summary>Raised by a click on a node, with the page index the node was created with.</summary>
    public delegate void OnMenuItemClick(TreeNode node, NavMenuItem item, int pageIndex);

    public event OnMenuItemClick MenuItemClick;

    private readonly Dictionary<TreeNode, NavMenuItem> items = new Dictionary<TreeNode, NavMenuItem>();

    public UINavMenu()
    {
        base.DrawMode = TreeViewDrawMode.OwnerDrawText;
        HideSelection = false;
    }

    public bool ExpandSelectFirst { get; set; } = true;
    public Color FillColor { get; set; }
    public Color HoverColor { get; set; }
    public UIMenuStyle MenuStyle { get; set; }
    public Color ScrollBarColor { get; set; }
    public Color ScrollBarHoverColor { get; set; }
    public Color ScrollBarPressColor { get; set; }
    public Color ScrollFillColor { get; set; }
    public Color SecondBackColor { get; set; }
    public Color SelectedColor { get; set; }
    public Color SelectedColor2 { get; set; } = Color.FromArgb(230, 245, 243);
    public Color SelectedForeColor { get; set; } = Color.FromArgb(0, 190, 172);
    public Color SelectedHighColor { get; set; }
    public bool ShowTips { get; set; }
    public UIStyle Style { get; set; }
    public Rectangle ZoomScaleRect { get; set; }

    /// <summary>Kept as a value only; the menu always draws its node texts itself.</summary>
    public new TreeViewDrawMode DrawMode { get; set; }

    /// <summary>Index of the selected top-level node, -1 when none; setting it selects without raising MenuItemClick.</summary>
    public int SelectedIndex
    {
        get => SelectedNode == null ? -1 : Nodes.IndexOf(RootOf(SelectedNode));
        set => SelectedNode = value >= 0 && value < Nodes.Count ? Nodes[value] : null;
    }

    /// <summary>Adds a top-level node.</summary>
    public TreeNode CreateNode(string text, int symbol, int symbolSize, int pageIndex)
    {
        var node = new TreeNode(text);
        items[node] = new NavMenuItem(text, pageIndex) { Symbol = symbol, SymbolSize = symbolSize };
        Nodes.Add(node);
        return node;
    }

    /// <summary>Adds a node under parent.</summary>
    public TreeNode CreateChildNode(TreeNode parent, string text, int pageIndex)
    {
        if (parent == null) throw new ArgumentNullException(nameof(parent));
        var node = new TreeNode(text);
        items[node] = new NavMenuItem(text, pageIndex);
        parent.Nodes.Add(node);
        return node;
    }

    /// <summary>Sets the FontAwesome symbol of a node.</summary>
    public void SetNodeSymbol(TreeNode node, int symbol, int symbolSize = 24)
    {
        var item = ItemOf(node);
        item.Symbol = symbol;
        item.SymbolSize = symbolSize;
    }

    /// <summary>Sets the tips text of a node (shown as a badge and tooltip; empty removes it).</summary>
    public void SetNodeTipsText(TreeNode node, string tipsText)
    {
        ItemOf(node).TipsText = tipsText ?? "";
        node.ToolTipText = tipsText ?? "";
        Invalidate();
    }

    /// <summary>The page index a node was created with, -1 for a node the menu did not create.</summary>
    public int GetPageIndex(TreeNode node) => ItemOf(node).PageIndex;

    private NavMenuItem ItemOf(TreeNode node)
    {
        if (node == null) throw new ArgumentNullException(nameof(node));
        if (!items.TryGetValue(node, out var item))
        {
            item = new NavMenuItem(node.Text, -1);
            items[node] = item;
        }
        return item;
    }

    private static TreeNode RootOf(TreeNode node)
    {
        while (node.Parent != null) node = node.Parent;
        return node;
    }

    private void RaiseMenuItemClick(TreeNode node)
    {
        var item = ItemOf(node);
        MenuItemClick?.Invoke(node, item, item.PageIndex);
    }

    protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
    {
        base.OnNodeMouseClick(e);
        if (e.Node == null || e.Button != MouseButtons.Left) return;
        // A click on the node itself (not on its plus/minus sign) selects it, opens or closes a
        // group and raises MenuItemClick.
        if (HitTest(e.Location).Location == TreeViewHitTestLocations.PlusMinus) return;
        SelectedNode = e.Node;
        if (e.Node.Nodes.Count > 0)
        {
            if (e.Node.IsExpanded) e.Node.Collapse(); else e.Node.Expand();
        }
        RaiseMenuItemClick(e.Node);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        if (e.KeyCode == Keys.Enter && SelectedNode != null)
        {
            e.Handled = true;
            RaiseMenuItemClick(SelectedNode);
        }
    }

    protected override void OnDrawNode(DrawTreeNodeEventArgs e)
    {
        base.OnDrawNode(e);
        var node = e.Node;
        if (node == null || e.Bounds.IsEmpty) return;
        bool selected = (e.State & TreeNodeStates.Selected) != 0;
        var font = node.NodeFont ?? Font;
        var back = selected ? (SelectedColor2.IsEmpty ? SystemColors.Highlight : SelectedColor2) : BackColor;
        var fore = selected ? (SelectedForeColor.IsEmpty ? SystemColors.HighlightText : SelectedForeColor) : ForeColor;
        var textSize = TextRenderer.MeasureText(e.Graphics, node.Text, font);
        var textRect = new Rectangle(e.Bounds.X, e.Bounds.Y, Math.Max(e.Bounds.Width, textSize.Width + 4), e.Bounds.Height);
        using (var brush = new SolidBrush(back)) e.Graphics.FillRectangle(brush, textRect);
        TextRenderer.DrawText(e.Graphics, node.Text, font, textRect, fore,
            TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);

        if (items.TryGetValue(node, out var item) && !string.IsNullOrEmpty(item.TipsText))
        {
            // The badge: a red rounded mark right of the text, holding the tips text.
            var tips = item.TipsText.Trim();
            using var small = new Font(font.FontFamily, Math.Max(6f, font.Size * 0.7f));
            var tipsSize = tips.Length == 0 ? new Size(0, 0) : TextRenderer.MeasureText(e.Graphics, tips, small);
            int h = Math.Max(8, Math.Min(e.Bounds.Height - 2, tipsSize.Height));
            int w = Math.Max(h, tipsSize.Width + 8);
            if (tips.Length == 0) w = h = Math.Max(8, e.Bounds.Height / 3);
            var badge = new Rectangle(textRect.X + textSize.Width + 6, e.Bounds.Y + (e.Bounds.Height - h) / 2, w, h);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (var red = new SolidBrush(Color.FromArgb(230, 80, 80))) e.Graphics.FillEllipse(red, badge);
            if (tips.Length > 0)
                TextRenderer.DrawText(e.Graphics, tips, small, badge, Color.White,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }
    }
}

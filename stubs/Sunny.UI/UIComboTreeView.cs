// Stand-in for the Sunny.UI control library (not served by NuGet).
// This file holds UIComboTreeView: a box showing Text with a drop-down button; the drop-down
// (a borderless window below the box) holds a TreeView whose nodes are Nodes. With CheckBoxes, ticking nodes writes the ticked
// nodes' texts into Text ("a; b;"); selecting a node raises NodeSelected (and, without check
// boxes, takes the node's text and closes the drop-down).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sunny.UI;

/// <summary>A drop-down that picks nodes of a tree.</summary>
public class UIComboTreeView : UserControl
{
    /// <summary>Raised when a node is selected in the drop-down.</summary>
    public delegate void OnNodeSelected(object sender, TreeNode node);

    public event OnNodeSelected NodeSelected;

    private readonly TextBox box = new TextBox { ReadOnly = true, BorderStyle = BorderStyle.None, BackColor = SystemColors.Window };
    private readonly Button button = new Button { Text = "▼", TabStop = false };
    private readonly TreeView tree = new TreeView { BorderStyle = BorderStyle.FixedSingle, HideSelection = false, Dock = DockStyle.Fill };
    private readonly Form dropDown = new Form
    {
        FormBorderStyle = FormBorderStyle.None,
        ShowInTaskbar = false,
        StartPosition = FormStartPosition.Manual,
        TopMost = true
    };
    private DateTime closedAt = DateTime.MinValue;

    public UIComboTreeView()
    {
        BorderStyle = BorderStyle.FixedSingle;
        BackColor = SystemColors.Window;
        Size = new Size(150, 29);
        Controls.Add(box);
        Controls.Add(button);
        dropDown.Controls.Add(tree);
        // The drop-down closes when the user clicks anywhere outside it.
        dropDown.Deactivate += (s, e) => CloseDropDown();
        box.Click += (s, e) => ShowDropDown();
        button.Click += (s, e) => ShowDropDown();
        tree.AfterCheck += (s, e) => UpdateTextFromChecks();
        tree.NodeMouseClick += (s, e) =>
        {
            if (e.Button != MouseButtons.Left || e.Node == null) return;
            if (tree.HitTest(e.Location).Location == TreeViewHitTestLocations.StateImage) return;
            tree.SelectedNode = e.Node;
            NodeSelected?.Invoke(this, e.Node);
            if (!CheckBoxes)
            {
                Text = e.Node.Text;
                CloseDropDown();
            }
        };
    }

    public Color FillColor { get; set; }
    public Color FillColor2 { get; set; }
    public Color RectColor { get; set; }
    public UIStyle Style { get; set; }
    public UIDropDownStyle DropDownStyle { get; set; }
    public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;
    public string Watermark { get; set; } = "";
    public Rectangle ZoomScaleRect { get; set; }

    /// <summary>Whether the tree's nodes have check boxes.</summary>
    [DefaultValue(false)]
    public bool CheckBoxes
    {
        get => tree.CheckBoxes;
        set => tree.CheckBoxes = value;
    }

    /// <summary>The nodes of the drop-down tree.</summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public TreeNodeCollection Nodes => tree.Nodes;

    /// <summary>The text shown in the box.</summary>
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override string Text
    {
        get => box.Text;
        set
        {
            box.Text = value ?? "";
            base.Text = value ?? "";
        }
    }

    private void ShowDropDown()
    {
        // A click on the box or button that just closed the drop-down (by deactivating it) does not reopen it.
        if (dropDown.Visible || (DateTime.Now - closedAt).TotalMilliseconds < 200)
        {
            CloseDropDown();
            return;
        }
        dropDown.Bounds = new Rectangle(PointToScreen(new Point(0, Height)), new Size(Math.Max(Width, 150), 200));
        var owner = FindForm();
        if (owner != null && !ReferenceEquals(dropDown.Owner, owner)) dropDown.Owner = owner;
        dropDown.Show();
        dropDown.Activate();
        tree.Focus();
    }

    private void CloseDropDown()
    {
        if (!dropDown.Visible) return;
        dropDown.Hide();
        closedAt = DateTime.Now;
    }

    private void UpdateTextFromChecks()
    {
        var texts = Checked(tree.Nodes).Select(n => n.Text).ToList();
        Text = texts.Count == 0 ? "" : string.Join("; ", texts) + ";";
    }

    private static IEnumerable<TreeNode> Checked(TreeNodeCollection nodes)
    {
        foreach (TreeNode n in nodes)
        {
            if (n.Checked) yield return n;
            foreach (var c in Checked(n.Nodes)) yield return c;
        }
    }

    protected override void OnLayout(LayoutEventArgs e)
    {
        base.OnLayout(e);
        var r = ClientRectangle;
        int bw = Math.Min(r.Height + 4, Math.Max(20, r.Width / 3));
        button.SetBounds(r.Right - bw, r.Top, bw, r.Height);
        int bh = box.PreferredHeight;
        box.SetBounds(r.Left + 4, r.Top + Math.Max(0, (r.Height - bh) / 2), Math.Max(10, r.Width - bw - 6), bh);
    }

    protected override void OnFontChanged(EventArgs e)
    {
        base.OnFontChanged(e);
        tree.Font = Font;
        PerformLayout();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) dropDown.Dispose();
        base.Dispose(disposing);
    }
}

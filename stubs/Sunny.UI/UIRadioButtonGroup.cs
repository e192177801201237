// Stand-in for the Sunny.UI control library (not served by NuGet).
// This file holds UIRadioButtonGroup: a titled box (GroupBox) with one radio button per entry of
// Items, laid out in ColumnCount columns. Choosing one (by click or by SelectedIndex) raises
// ValueChanged with its index and text.
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI;

/// <summary>A group of radio buttons.</summary>
public class UIRadioButtonGroup : GroupBox
{
    /// <summary>Raised when the chosen entry changes.</summary>
    public delegate void OnValueChanged(object sender, int index, string text);

    public event OnValueChanged ValueChanged;

    /// <summary>The entries; changing them rebuilds the radio buttons.</summary>
    public class ItemCollection : Collection<object>
    {
        private readonly UIRadioButtonGroup owner;
        internal ItemCollection(UIRadioButtonGroup owner) => this.owner = owner;

        public void AddRange(IEnumerable<object> items)
        {
            foreach (var item in items) Items.Add(item);
            owner.Rebuild();
        }

        protected override void InsertItem(int index, object item) { base.InsertItem(index, item); owner.Rebuild(); }
        protected override void SetItem(int index, object item) { base.SetItem(index, item); owner.Rebuild(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); owner.Rebuild(); }
        protected override void ClearItems() { base.ClearItems(); owner.Rebuild(); }
    }

    private readonly List<RadioButton> buttons = new List<RadioButton>();
    private int columnCount = 1;
    private int selectedIndex = -1;
    private bool updating;

    public UIRadioButtonGroup()
    {
        Items = new ItemCollection(this);
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ItemCollection Items { get; }

    public Color FillColor { get; set; }
    public Color FillColor2 { get; set; }
    public Color RectColor { get; set; }
    public UIStyle Style { get; set; }
    public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleCenter;
    public Rectangle ZoomScaleRect { get; set; }

    /// <summary>Number of columns the radio buttons are laid out in.</summary>
    [DefaultValue(1)]
    public int ColumnCount
    {
        get => columnCount;
        set { columnCount = Math.Max(1, value); LayoutButtons(); }
    }

    /// <summary>Index of the chosen entry, -1 for none; setting it raises ValueChanged when it changes.</summary>
    [DefaultValue(-1)]
    public int SelectedIndex
    {
        get => selectedIndex;
        set
        {
            if (value < -1 || value >= buttons.Count) value = -1;
            if (value == selectedIndex) return;
            selectedIndex = value;
            updating = true;
            for (int i = 0; i < buttons.Count; i++) buttons[i].Checked = i == value;
            updating = false;
            ValueChanged?.Invoke(this, value, value >= 0 ? buttons[value].Text : "");
        }
    }

    private void Rebuild()
    {
        foreach (var b in buttons) { Controls.Remove(b); b.Dispose(); }
        buttons.Clear();
        for (int i = 0; i < Items.Count; i++)
        {
            int index = i;
            var b = new RadioButton { Text = Items[i]?.ToString() ?? "", AutoSize = false };
            b.CheckedChanged += (s, e) =>
            {
                if (!updating && b.Checked) SelectedIndex = index;
            };
            buttons.Add(b);
            Controls.Add(b);
        }
        if (selectedIndex >= buttons.Count) selectedIndex = -1;
        if (selectedIndex >= 0) { updating = true; buttons[selectedIndex].Checked = true; updating = false; }
        LayoutButtons();
    }

    protected override void OnLayout(LayoutEventArgs levent)
    {
        base.OnLayout(levent);
        LayoutButtons();
    }

    private void LayoutButtons()
    {
        if (buttons.Count == 0) return;
        var area = DisplayRectangle;
        int rowHeight = Math.Max(24, Font.Height + 8);
        int width = Math.Max(20, area.Width / columnCount);
        for (int i = 0; i < buttons.Count; i++)
        {
            int col = i % columnCount, row = i / columnCount;
            buttons[i].SetBounds(area.X + col * width + 8, area.Y + row * rowHeight, width - 12, rowHeight);
        }
    }
}

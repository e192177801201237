// Stand-in for the Sunny.UI control library (not served by NuGet).
// This file holds UIPagination, a pager: it splits DataSource into pages of PageSize items,
// offers first / previous / next / last buttons with a "page of pages" text, and raises
// PageChanged with the active page's slice (a list of the same item type and the same item
// objects) whenever ActivePage is set or a button changes it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sunny.UI;

/// <summary>A pager over a list.</summary>
public class UIPagination : UIPanel
{
    /// <summary>Raised when the active page changes; pagingSource is that page's slice of DataSource.</summary>
    public delegate void OnPageChangeEventHandler(object sender, object pagingSource, int pageIndex, int count);

    public event OnPageChangeEventHandler PageChanged;

    private readonly Button btnFirst, btnPrev, btnNext, btnLast;
    private readonly Label lblPage;
    private object dataSource;
    private int activePage = 1;
    private int pageSize = 20;
    private int totalCount;

    public UIPagination()
    {
        Size = new Size(600, 35);
        btnFirst = MakeButton("«", () => ActivePage = 1);
        btnPrev = MakeButton("‹", () => ActivePage = activePage - 1);
        btnNext = MakeButton("›", () => ActivePage = activePage + 1);
        btnLast = MakeButton("»", () => ActivePage = PageCount);
        lblPage = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleCenter };
        Controls.AddRange(new Control[] { btnFirst, btnPrev, lblPage, btnNext, btnLast });
        UpdatePager();
    }

    public bool ShowText { get; set; } = true;
    public int PagerCount { get; set; } = 7;

    /// <summary>Number of items; setting DataSource sets it to the list's count.</summary>
    [DefaultValue(0)]
    public int TotalCount
    {
        get => totalCount;
        set { totalCount = Math.Max(0, value); UpdatePager(); }
    }

    /// <summary>Items on one page.</summary>
    [DefaultValue(20)]
    public int PageSize
    {
        get => pageSize;
        set { pageSize = Math.Max(1, value); UpdatePager(); }
    }

    /// <summary>Number of pages (at least 1).</summary>
    private int PageCount => Math.Max(1, (totalCount + pageSize - 1) / pageSize);

    /// <summary>The list to page through (an IList or other IEnumerable).</summary>
    [Browsable(false)]
    public object DataSource
    {
        get => dataSource;
        set
        {
            dataSource = value;
            totalCount = Items()?.Count ?? 0;
            activePage = Math.Min(Math.Max(1, activePage), PageCount);
            UpdatePager();
        }
    }

    /// <summary>The 1-based active page; setting it raises PageChanged.</summary>
    [DefaultValue(1)]
    public int ActivePage
    {
        get => activePage;
        set
        {
            activePage = Math.Min(Math.Max(1, value), PageCount);
            UpdatePager();
            var slice = PageDataSource;
            PageChanged?.Invoke(this, slice, activePage, (slice as ICollection)?.Count ?? 0);
        }
    }

    /// <summary>The active page's slice of DataSource, or null without a DataSource.</summary>
    [Browsable(false)]
    public object PageDataSource
    {
        get
        {
            var all = Items();
            if (all == null) return null;
            var slice = NewListLike(dataSource);
            int start = (activePage - 1) * pageSize;
            for (int i = start; i < Math.Min(all.Count, start + pageSize); i++) slice.Add(all[i]);
            return slice;
        }
    }

    private List<object> Items()
    {
        if (dataSource == null) return null;
        if (dataSource is IListSource source) return source.GetList().Cast<object>().ToList();
        if (dataSource is IEnumerable list) return list.Cast<object>().ToList();
        return null;
    }

    /// <summary>An empty List&lt;T&gt; of the source's item type, so that a grid binds the slice's columns as it would the source's.</summary>
    private static IList NewListLike(object source)
    {
        Type itemType = source.GetType().GetInterfaces()
            .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
            .Select(i => i.GetGenericArguments()[0])
            .FirstOrDefault(t => t != typeof(object)) ?? typeof(object);
        return (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
    }

    private Button MakeButton(string text, Action onClick)
    {
        var b = new Button { Text = text, Size = new Size(32, 28), TabStop = false };
        b.Click += (s, e) => onClick();
        return b;
    }

    private void UpdatePager()
    {
        if (lblPage == null) return;
        lblPage.Text = $"{activePage} / {PageCount}" + (ShowText ? $"  ({totalCount})" : "");
        btnFirst.Enabled = btnPrev.Enabled = activePage > 1;
        btnNext.Enabled = btnLast.Enabled = activePage < PageCount;
        LayoutPager();
    }

    protected override void OnResize(EventArgs eventargs)
    {
        base.OnResize(eventargs);
        LayoutPager();
    }

    private void LayoutPager()
    {
        if (lblPage == null) return;
        int h = Math.Max(20, Math.Min(28, ClientSize.Height - 4));
        int y = (ClientSize.Height - h) / 2;
        int labelWidth = 110;
        int total = 4 * 34 + labelWidth;
        int x = Math.Max(0, (ClientSize.Width - total) / 2);
        foreach (Control c in new Control[] { btnFirst, btnPrev, lblPage, btnNext, btnLast })
        {
            int w = c == lblPage ? labelWidth : 32;
            c.SetBounds(x, y, w, h);
            x += w + 2;
        }
    }
}

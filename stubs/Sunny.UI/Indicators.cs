// Stand-in for the Sunny.UI control library (not served by NuGet).
// This file holds the status indicators: UILedBulb (a round lamp that can be on, off or
// blinking), UIProgressIndicator (a turning ring of dots shown while something loads) and
// UIProcessBar (a progress bar, ProgressBar).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Sunny.UI;

/// <summary>A round lamp: lit green when On; with Blink it turns on and off every BlinkInterval ms.</summary>
public class UILedBulb : Control
{
    private readonly Timer timer = new Timer();
    private bool on = true;
    private bool blink;
    private bool blinkPhase = true;

    public UILedBulb()
    {
        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                 | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        Size = new Size(32, 32);
        timer.Interval = 1000;
        timer.Tick += (s, e) => { blinkPhase = !blinkPhase; Invalidate(); };
    }

    public Rectangle ZoomScaleRect { get; set; }

    /// <summary>Whether the lamp is lit.</summary>
    [DefaultValue(true)]
    public bool On
    {
        get => on;
        set { on = value; Invalidate(); }
    }

    /// <summary>Whether the lamp blinks.</summary>
    [DefaultValue(false)]
    public bool Blink
    {
        get => blink;
        set
        {
            blink = value;
            blinkPhase = true;
            timer.Enabled = value;
            Invalidate();
        }
    }

    /// <summary>Blink period in milliseconds.</summary>
    [DefaultValue(1000)]
    public int BlinkInterval
    {
        get => timer.Interval;
        set => timer.Interval = Math.Max(50, value);
    }

    /// <summary>Whether the lamp is drawn lit right now.</summary>
    private bool Lit => blink ? blinkPhase : on;

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        int d = Math.Max(2, Math.Min(ClientSize.Width, ClientSize.Height) - 2);
        var r = new Rectangle((ClientSize.Width - d) / 2, (ClientSize.Height - d) / 2, d, d);
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        using (var brush = new SolidBrush(Lit ? Color.FromArgb(0, 190, 0) : Color.FromArgb(160, 160, 160)))
            e.Graphics.FillEllipse(brush, r);
        using (var pen = new Pen(Color.FromArgb(100, 100, 100)))
            e.Graphics.DrawEllipse(pen, r);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) timer.Dispose();
        base.Dispose(disposing);
    }
}

/// <summary>A busy indicator: a ring of dots whose bright dot turns while the control is visible.</summary>
public class UIProgressIndicator : Control
{
    private const int DotCount = 8;
    private readonly Timer timer = new Timer { Interval = 120 };
    private int step;

    public UIProgressIndicator()
    {
        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                 | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        Size = new Size(100, 100);
        timer.Tick += (s, e) => { step = (step + 1) % DotCount; Invalidate(); };
    }

    public UIStyle Style { get; set; }
    public Rectangle ZoomScaleRect { get; set; }

    protected override void OnVisibleChanged(EventArgs e)
    {
        base.OnVisibleChanged(e);
        timer.Enabled = Visible;
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        timer.Enabled = Visible;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        float size = Math.Min(ClientSize.Width, ClientSize.Height);
        if (size < 8) return;
        float dot = size / 6f;
        float radius = size / 2f - dot / 2f - 1;
        float cx = ClientSize.Width / 2f, cy = ClientSize.Height / 2f;
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        for (int i = 0; i < DotCount; i++)
        {
            double angle = 2 * Math.PI * i / DotCount - Math.PI / 2;
            int alpha = i == step ? 255 : 70;
            using var brush = new SolidBrush(Color.FromArgb(alpha, ForeColor));
            e.Graphics.FillEllipse(brush, cx + (float)Math.Cos(angle) * radius - dot / 2,
                cy + (float)Math.Sin(angle) * radius - dot / 2, dot, dot);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) timer.Dispose();
        base.Dispose(disposing);
    }
}

/// <summary>A progress bar (ProgressBar).</summary>
public class UIProcessBar : ProgressBar
{
    public Color FillColor { get; set; }
    public Color RectColor { get; set; }
    public bool ShowValue { get; set; } = true;
    /// <summary>The Sunny colour theme (ProgressBar's own Style is hidden by it).</summary>
    public new UIStyle Style { get; set; }
    public Rectangle ZoomScaleRect { get; set; }
}

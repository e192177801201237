// Stand-in for the Sunny.UI control library (not served by NuGet).
// This file holds the small helper classes the program calls: ControlEx (show a context menu
// under a control), SystemEx (a delay that keeps the window responsive) and StringEx (string
// checks, splitting and conversions).
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Sunny.UI;

/// <summary>Helpers on controls.</summary>
public static class ControlEx
{
    /// <summary>Shows menu at (x, y) relative to control, e.g. (0, control.Height) for just below it.</summary>
    public static void ShowContextMenuStrip(this Control control, ContextMenuStrip menu, int x, int y)
    {
        menu.Show(control, x, y);
    }
}

/// <summary>Helpers on the running system.</summary>
public static class SystemEx
{
    /// <summary>Waits ms milliseconds while still processing window messages, so the UI repaints meanwhile.</summary>
    public static void Delay(int ms)
    {
        var watch = Stopwatch.StartNew();
        do
        {
            Application.DoEvents();
            if (watch.ElapsedMilliseconds < ms) Thread.Sleep(1);
        } while (watch.ElapsedMilliseconds < ms);
    }
}

/// <summary>Helpers on strings.</summary>
public static class StringEx
{
    /// <summary>True for null or "".</summary>
    public static bool IsNullOrEmpty(this string s) => string.IsNullOrEmpty(s);

    /// <summary>Splits s at each occurrence of separator (as string.Split(string) of newer .NET).</summary>
    public static string[] Split(this string s, string separator) =>
        s.Split(new[] { separator }, System.StringSplitOptions.None);

    /// <summary>The string as a long, or defaultValue when it is not one.</summary>
    public static long ToLong(this string s, long defaultValue = 0) =>
        long.TryParse(s?.Trim(), out var value) ? value : defaultValue;
}

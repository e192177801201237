// Stand-in for the Sunny.UI control library (not served by NuGet).
// This file holds UISetting, the library-wide validation settings: the minimal text length and
// its message word, and the onError / onClear events through which a program decides how a
// validation error is shown on a control (with an IErrorProvider such as ErrorProvider).
using System;
using System.Windows.Forms;

namespace Sunny.UI;

/// <summary>What a validation handler needs of an error provider (ErrorProvider's members).</summary>
public interface IErrorProvider
{
    void SetError(Control control, string value);
    void SetIconPadding(Control control, int padding);
    void Clear();
}

/// <summary>Validation settings shared by the controls.</summary>
public static class UISetting
{
    /// <summary>Minimal text length a validated control requires.</summary>
    public static int MinLength { get; set; } = 1;

    /// <summary>Word that follows MinLength in the error message.</summary>
    public static string ErrorChars { get; set; } = "characters";

#pragma warning disable CS0067 // raised by validating controls, none of which the program uses yet
    /// <summary>Shows a validation error on a control.</summary>
    public static event Action<Control, IErrorProvider> onError;

    /// <summary>Clears a control's validation error.</summary>
    public static event Action<Control, IErrorProvider> onClear;
#pragma warning restore CS0067
}

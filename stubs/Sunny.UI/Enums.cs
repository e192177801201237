// Stand-in for the Sunny.UI control library (not served by NuGet).
// This file holds the style enums that the program's designer code sets: UIStyle, UIMenuStyle
// and UIDropDownStyle. They only choose colours in the real library; here they are plain values.
namespace Sunny.UI;

/// <summary>Colour theme of a control or form.</summary>
public enum UIStyle
{
    Custom = 0,
    Blue,
    Green,
    Orange,
    Red,
    Gray,
    Purple,
    LayuiGreen,
    LayuiRed,
    LayuiOrange,
    DarkBlue,
    Black,
    Colorful
}

/// <summary>Colour scheme of a navigation menu.</summary>
public enum UIMenuStyle
{
    Custom = 0,
    Black,
    White
}

/// <summary>Whether a drop-down control's text can be typed or only picked.</summary>
public enum UIDropDownStyle
{
    DropDown = 0,
    DropDownList
}

// Stand-in for DevComponents DotNetBar: the enumerations the project uses, with the values it names.
using System;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eAlertAnimation { TopToBottom = 1 }
    public enum eBackgroundImagePosition { Center = 1 }
    public enum eBallonStyle { Flat = 1, Office2007Alert }
    public enum eBarType { MenuBar = 1 }
    [Flags] public enum eBorderSide { Left = 1, Right = 2, Bottom = 8, All = 15 }
    public enum eBorderType { None, SingleLine, Etched, RaisedInner, Sunken }
    public enum eButtonColor { Office2007WithBackground, Flat, BlueOrb, BlueWithBackground, MagentaWithBackground, Orange, OrangeWithBackground }
    public enum eButtonStyle { Default, ImageAndText, TextOnlyAlways }
    public enum eButtonTextAlignment { Center, Left }
    public enum eCheckBoxPosition { Left }
    public enum eCheckBoxStyle { CheckBox, RadioButton }
    public enum eColorSchemePart
    {
        None, BarBackground, BarBackground2, BarDockedBorder, ItemBorder, ItemPressedBackground, ItemPressedBackground2,
        ItemText, PanelBackground, PanelBackground2, PanelBorder, PanelEditor, PanelText
    }
    public enum eCornerType { Square, Rounded }
    public enum eDotNetBarStyle { StyleManagerControlled, Office2007, VS2005, VS2010, Windows7, Metro }
    public enum eEventSource { Mouse = 1 }
    public enum eHorizontalItemsAlignment { Left }
    public enum eHotTrackingStyle { Color, Image }
    public enum eImagePosition { Left, Right }
    public enum eItemAlignment { Near, Far }
    public enum eOrientation { Horizontal, Vertical }
    public enum ePopupAnimation { Slide = 1 }
    public enum ePopupSide { Bottom }
    public enum ePopupType { Container = 1 }
    public enum eRenderMode { Office2007 }
    // Values are the WinForms key combinations they stand for.
    public enum eShortcut { F2 = Keys.F2, ShiftDel = Keys.Shift | Keys.Delete }
    public enum eSplitterStyle { Office2007, Mozilla, Mobile2010 }
    public enum eStyleBorderType { None, Solid }
    public enum eStyleTextAlignment { Near, Center }
    public enum eStyleTextTrimming { EllipsisWord = 1, EllipsisPath }
    public enum eTabLayoutType { FixedWithNavigationBox, MultiLine, MultilineNoNavigationBox }
    public enum eTabStripAlignment { Top, Bottom, Left, Right }
    public enum eTabStripStyle { Office2007Document, Office2007Dock, Office2010BackstageBlue, Metro }
    public enum eTooltipColor { Default, System, Blue, PaleBlue, Lemon }
    public enum eVerticalItemsAlignment { Top }
    public enum eWatermarkBehavior { HideNonEmpty = 1, HideNonFocused }
}

namespace DevComponents.DotNetBar.Schedule
{
    public enum eTimeIndicatorArea { All = 1 }
    public enum eTimeIndicatorVisibility { AllResources = 1 }
}

namespace DevComponents.DotNetBar.Validator
{
    public enum eHighlightColor { None, Custom }
}

namespace DevComponents.Editors
{
    public enum eHorizontalAlignment { Left }
}

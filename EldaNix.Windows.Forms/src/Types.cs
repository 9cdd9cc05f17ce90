/*
 * Shared enums and delegates for bar controls, the corners where a combined image places its
 * overlay, the shape and state of device items, the parts of a double expand button, and paste
 * notifications.
 */
using System;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms
{
    #region #### Bar Enums ####

    public enum BarType
    {
        Static,
        Progressbar,
        Animated
    }

    /// <summary>
    /// Uses the standard sender and EventArgs signature and carries no new value; a handler reads
    /// the bar itself.
    /// </summary>
    public delegate void BarValueChanged(object sender, EventArgs e);

    #endregion

    #region #### CombinedImage Enums ####

    /// <summary>
    /// Each style names the corner at which the overlay is placed.
    /// </summary>
    public enum CombinedImageStyle
    {
        OverlayTopLeft,
        OverlayTopRight,
        OverlayBottomLeft,
        OverlayBottomRight
    }

    #endregion

    #region #### Device Item Enums ####

    public enum DeviceItemShape
    {
        Square,
        Circel
    }

    public enum DeviceItemState
    {
        Invalid,
        Idle,
        Occupied,
        Forwared
    }

    #endregion

    #region #### DoubleExpandButton Enums ####

    /// <summary>
    /// None is −1 and the parts start at 1, so default(DoubleExpandButtonType), which is 0, matches
    /// no member.
    /// </summary>
    public enum DoubleExpandButtonType
    {
        None = -1,
        Left = 1,
        Right = 2,
        Separator = 3
    }

    #endregion

    #region #### PasteControl Enums ####

    /// <summary>
    /// The pre-paste and post-paste delegates share the same sender and EventArgs signature.
    /// </summary>
    public delegate void PrePasteEvent(object sender, EventArgs e);

    public delegate void PostPastEvent(object sender, EventArgs e);

    #endregion
}

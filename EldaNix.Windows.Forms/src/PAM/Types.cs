/*
 * Enums for how result grid columns resize and what they hold, plus delegates for grid item
 * clicks, column size changes, header moves and tab selection changes.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.PAM
{
    public enum ResultColumnResizeMode
    {
        None,
        AllCells,
        Fill,
    }

    /// <summary>
    /// The values start at 1, so default(ResultColumnTypes), which is 0, matches no named member.
    /// </summary>
    public enum ResultColumnTypes
    {
        Text = 0x01,
        Image = 0x02,
        Checkbox = 0x03
    }

    public delegate void ResultGridItemClicked(object sender, ResultGridItemClickedEventArgs e);

    public delegate void ColumnSizeChanged(object sender, EventArgs e);

    public delegate void ColumnHeaderPositionChanged(object sender, EventArgs e);

    public delegate void SelectedTabChanged(object sender, EventArgs e);
}

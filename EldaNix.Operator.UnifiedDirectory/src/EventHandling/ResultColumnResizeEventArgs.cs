/*
 * Event data pairing a column index with a width, both set by the constructor and changeable
 * afterwards; it is the payload of the list presenter's ResultColumnsResized event.
 */
using System;

namespace EldaNix.Operator.UnifiedDirectory.EventHandling
{
    public class ResultColumnResizeEventArgs : EventArgs
    {
        public int ColumnIndex { get; set; }

        public int Width { get; set; }

        public ResultColumnResizeEventArgs(int columnIndex, int width)
        {
            ColumnIndex = columnIndex;
            Width = width;
        }
    }
}

/*
 * Carries one click on the result grid: the column and row that were hit, and whether it was a
 * double-click.
 */
using System;

namespace EldaNix.Windows.Forms.PAM
{
    /// <summary>
    /// Event arguments for Result Grid item clicked.
    /// </summary>
    public class ResultGridItemClickedEventArgs : EventArgs
    {
        public ResultColumn Column;
        public ResultRow Row;
        public bool IsDoubleClick;

        /// <summary>
        /// Leaves Column and Row null and IsDoubleClick false, so readers should expect null here.
        /// </summary>
        public ResultGridItemClickedEventArgs()
            : this(null, null, false)
        {

        }

        public ResultGridItemClickedEventArgs(ResultColumn column, ResultRow row, bool isDoubleClicked)
        {
            Column = column;
            Row = row;
            IsDoubleClick = isDoubleClicked;
        }
    }
}

using System;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.PAM
{
    /// <summary>
    /// Thin wrapper over one DataGridViewRow; Row is assigned by the owning grid after construction
    /// and every member throws while it is null.
    /// </summary>
    public class ResultRow
    {
        internal DataGridViewRow Row;

        internal ResultRow()
        {
            this.Row = null;
        }

        /// <summary>
        /// Get the tag of the cell with the specified column.
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public object Tag(ResultColumn column)
        {
            // Looks the cell up by the column's collection Index, so the ResultColumn must belong
            // to the same grid as this row.
            return this.Row.Cells[column.Index].Tag;
        }

        /// <summary>
        /// Get the tag of the cell with the specified column name.
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public object Tag(string columnName)
        {
            // The name must match DataGridViewColumn.Name exactly; an unknown name throws instead
            // of returning null.
            return Row.Cells[columnName].Tag;
        }

        /// <summary>
        /// Set tag for the specified column name.
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public void Tag(string columnName, object value)
        {
            Row.Cells[columnName].Tag = value;
        }

        /// <summary>
        /// Set tag for the specifed result column.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="value"></param>
        public void Tag(ResultColumn column, object value)
        {
            Row.Cells[column.Index].Tag = value;
        }

        /// <summary>
        /// Get or set the value of the cell with the given column name.
        /// </summary>
        public object this[string columnName]
        {
            // Writes the raw cell value; the grid's formatting decides how it is shown.
            set
            {
                Row.Cells[columnName].Value = value;
            }

            get
            {
                return Row.Cells[columnName].Value;
            }
        }

        /// <summary>
        /// Get or set the value of the cell with the given column index.
        /// </summary>
        public object this[int index]
        {
            set
            {
                Row.Cells[index].Value = value;
            }
            get
            {
                return Row.Cells[index].Value;
            }
        }

        /// <summary>
        /// Get or set the value of the cell with the given column.
        /// </summary>
        public object this[ResultColumn column]
        {
            set
            {
                Row.Cells[column.Index].Value = value;
            }
            get
            {
                return Row.Cells[column.Index].Value;
            }
        }

        /// <summary>
        /// Number of cells of the row.
        /// </summary>
        public int CellCount
        {
            get
            {
                return Row.Cells.Count;
            }
        }

        /// <summary>
        /// Index of the row.
        /// </summary>
        public int RowIndex
        {
            // This is -1 for a shared row, and it changes when rows are sorted or removed, so do
            // not keep it as a key.
            get
            {
                return Row.Index;
            }
        }

        /// <summary>
        /// Is the row is read only.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return Row.ReadOnly;
            }
            set
            {
                Row.ReadOnly = value;
            }
        } 
    }
}

/*
 * Wraps a grid column for the search-result view. Most properties read or write straight through
 * to the internal Column, so it must be attached before they are used. Tag, ColumnType and
 * ColumnResizeMode are kept in the wrapper itself and work while Column is null. The constructor
 * is internal, so only this assembly creates instances and attaches their columns.
 */
using System;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.PAM
{
    /// <summary>
    /// Column of the search result.
    /// </summary>
    public class ResultColumn
    {
        private object tag;
        private ResultColumnTypes columnType;
        /// <summary>
        /// Stored locally so the getter works even before a column is attached.
        /// </summary>
        private ResultColumnResizeMode columnResizeMode = ResultColumnResizeMode.None;

        /// <summary>
        /// While null, every property except Tag, ColumnType and ColumnResizeMode throws
        /// NullReferenceException.
        /// </summary>
        internal DataGridViewColumn Column = null;

        internal ResultColumn()
        {
            columnType = ResultColumnTypes.Text;
            tag = null;
        }

        public ResultColumnResizeMode ColumnResizeMode
        {
            set
            {
                columnResizeMode = value;

                // With no column attached only the field is stored; nothing in this class applies
                // the stored mode when Column is assigned later.
                if(Column != null)
                {
                    switch (columnResizeMode)
                    {
                        case ResultColumnResizeMode.AllCells:
                            Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                            break;

                        case ResultColumnResizeMode.Fill:
                            Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                            break;

                        // Any value other than AllCells or Fill maps to the grid's None mode.
                        case ResultColumnResizeMode.None:
                        default:
                            Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                            break;
                    }
                }
            }

            get
            {
                return this.columnResizeMode;
            }
        }

        /// <summary>
        /// Header text.
        /// </summary>
        public string Text
        {
            get
            {
                // Text is the column's header text, not a cell value.
                return Column.HeaderText;
            }
            set
            {
                Column.HeaderText = value;
            }
        }

        /// <summary>
        /// Name of the column.
        /// </summary>
        public string Name
        {
            get
            {
                return Column.Name;
            }
            set
            {
                Column.Name = value;
            }
        }

        /// <summary>
        /// Tag of the column.
        /// </summary>
        public object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        /// <summary>
        /// Column type.
        /// </summary>
        public ResultColumnTypes ColumnType
        {
            get
            {
                return this.columnType;
            }
            set
            {
                this.columnType = value;
            }
        }

        /// <summary>
        /// Index of the column.
        /// </summary>
        public int Index
        {
            get
            {
                // This is the position in the grid's Columns collection, which ResultRow uses to
                // reach a cell. DataGridViewColumn reports -1 when the column is not in a grid.
                return Column.Index;
            }
        }

        /// <summary>
        /// Display index of the column.
        /// </summary>
        public int DisplayIndex
        {
            set
            {
                // DisplayIndex is the on-screen order and can differ from Index once columns are
                // reordered.
                Column.DisplayIndex = value;
            }
            get
            {
                return Column.DisplayIndex;
            }
        }

        /// <summary>
        /// Is the column visible.
        /// </summary>
        public bool Visible
        {
            set
            {
                Column.Visible = value;
            }
            get
            {
                return Column.Visible;
            }
        }

        /// <summary>
        /// Is the column read only.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return Column.ReadOnly;
            }

            set
            {
                Column.ReadOnly = value;
            }
        }

        /// <summary>
        /// Width of the column.
        /// </summary>
        public int Width
        {
            get
            {
                return this.Column.Width;
            }
            set
            {
                // No local copy is kept, so the width is always whatever the attached grid column
                // currently reports.
                this.Column.Width = value;
            }
        }
    }
}

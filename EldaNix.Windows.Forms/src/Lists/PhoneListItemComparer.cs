/*
 * Orders ListView rows for column sorting by a column index, column kind and sort direction, all
 * fixed at construction. State columns compare the call type held by each row's PhoneListItem tag.
 * Date columns compare parsed dates when both cells parse. Every other case, including None,
 * compares cell text.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.Lists
{
    public class PhoneListItemComparer : IComparer
    {
        private readonly int _columnIndex;
        private readonly PhoneListColumnType _columnType;
        private readonly SortOrder _sortOrder;

        public PhoneListItemComparer(int columnIndex, PhoneListColumnType columnType, SortOrder sortOrder)
        {
            _columnIndex = columnIndex;
            _columnType = columnType;
            _sortOrder = sortOrder;
        }

        public enum PhoneListColumnType
        {
            None,
            Text,
            Date,
            State
        }

        public int Compare(object x, object y)
        {
            if (_columnType == PhoneListColumnType.State)
            {
                var lix = ((ListViewItem) x).Tag as PhoneListItem;
                var liy = ((ListViewItem) y).Tag as PhoneListItem;
                // A row whose tag is not a PhoneListItem compares equal to anything.
                if (lix == null || liy == null) return 0;
                // Descending compares x to y here, and any other order compares y to x.
                return _sortOrder == SortOrder.Descending ? lix.CallType.CompareTo(liy.CallType) : liy.CallType.CompareTo(lix.CallType);
            }

            string s1 = ((ListViewItem) x).SubItems[_columnIndex].Text;
            string s2 = ((ListViewItem) y).SubItems[_columnIndex].Text;

            DateTime d;
            // If either cell fails to parse as a date, the comparison falls through to text.
            if (_columnType == PhoneListColumnType.Date && DateTime.TryParse(s1, out d))
            {
                DateTime d2;
                if (DateTime.TryParse(s2, out d2))
                {
                    return _sortOrder == SortOrder.Descending ? DateTime.Compare(d2, d) : DateTime.Compare(d, d2);
                }
            }
            // Text compares with the invariant culture and ignores case, and Descending swaps the
            // operands.
            return _sortOrder == SortOrder.Descending ? String.Compare(s2, s1, StringComparison.InvariantCultureIgnoreCase) : String.Compare(s1, s2, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}

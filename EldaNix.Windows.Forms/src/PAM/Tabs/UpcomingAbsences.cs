/*
 * Lays out AbsenceListItem controls as a vertical, scrollable list. The items list holds the
 * display order, and OnItemsChanged walks it whenever items are added, removed, replaced or
 * cleared or the control is resized, placing each item below the one before and tinting every
 * second one. Sorting by start time happens there only when AutoSort is on and the change is a
 * removal or an in-range replacement; adds, clears and resizes keep the current order.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using EldaNix.Windows.Forms.PAM.AbsenceManagement;

namespace EldaNix.Windows.Forms.PAM.Tabs
{
    public class UpcomingAbsences<T> : TabBase<T> where T : class
    {
        private List<AbsenceListItem> items = null;
        private Color itemAlternatingColor = System.Drawing.ColorTranslator.FromHtml("#e0edff"); //design;
        private bool autoSort = false;

        public UpcomingAbsences()
        {
            items = new List<AbsenceListItem>(5);

            this.AutoScroll = true;
            this.Dock = DockStyle.Fill;
            this.Padding = new System.Windows.Forms.Padding(4, 2, 0, 0);
            this.BackColor = Color.White;
        }

        public void AddItem(AbsenceListItem item)
        {
            // An item already in the list is ignored, so each control appears once.
            if (!items.Contains(item))
            {
                item.Parent = this;
                // Every item starts with the list's background; OnItemsChanged only tints every
                // second position and never resets the others.
                item.BackColor = this.BackColor;
                items.Add(item);

                OnItemsChanged(true);
            }
        }

        public void RemoveItem(AbsenceListItem item)
        {
            if (items.Remove(item))
            {
                this.Controls.Remove(item);
                OnItemsChanged(false);
            }
        }

        public void ClearItems()
        {
            items.Clear();
            // Controls.Clear removes every child control, not only the items.
            this.Controls.Clear();
            OnItemsChanged(true);
        }

        public void AutoSortItems()
        {
            if (items == null || items.Count <= 0)
                return;

            // Reorders the list without placing the items again; their positions change on the
            // next OnItemsChanged.
            items.Sort(SortItems);
        }

        /// <summary>
        /// Negating CompareTo puts the later start time first; a null item sorts to the end.
        /// </summary>
        private static int SortItems(AbsenceListItem x, AbsenceListItem y)
        {
            if (x == null)
                return 1;
            if (y == null)
                return -1;

            return -x.StartTime.CompareTo(y.StartTime);
        }

        protected virtual void OnItemsChanged(bool ignoreSorting)
        {
            if (autoSort && !ignoreSorting)
                items.Sort(SortItems);

            // Re-locate items
            int margin_top = this.Padding.Top;
            bool invertColors = false;

            for (int i = 0; i < items.Count; ++i)
            {
                items[i].Parent = this;
                items[i].Dock = DockStyle.None;
                // AutoScrollPosition is zero or negative once scrolled, so adding it keeps
                // placement in scrolled coordinates. With Padding (4,2,0,0), no scrolling and
                // items 40 high, the tops are 2, 44 and 86, and each item is 8 pixels narrower
                // than the client area.
                items[i].Location = new Point(this.Padding.Left + this.AutoScrollPosition.X, margin_top + this.AutoScrollPosition.Y);
                items[i].Width = this.ClientRectangle.Width - (this.Padding.Left * 2 + this.Padding.Right); // full width with some padding

                // Positions 1, 3, 5 and so on get the alternating colour.
                if (invertColors)
                    items[i].BackColor = itemAlternatingColor;

                margin_top += items[i].Height + this.Padding.Top;

                invertColors = !invertColors;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            OnItemsChanged(true);
        }

        public AbsenceListItem this[int index]
        {
            get
            {
                return items[index];
            }
            set
            {
                // An index outside the list appends through AddItem instead of throwing, and a
                // duplicate is ignored there.
                if (index < 0 || index >= items.Count)
                {
                    AddItem(value);
                    return;
                }

                AbsenceListItem oldItem = items[index];
                items[index] = value;
                // The old control is removed only when it differs from the new one; OnItemsChanged
                // then parents the new one.
                if (oldItem != value)
                    this.Controls.Remove(oldItem);
                OnItemsChanged(false);
            }
        }

        public bool AutoSort
        {
            get { return autoSort; }
            set { autoSort = value; }
        }
    }
}

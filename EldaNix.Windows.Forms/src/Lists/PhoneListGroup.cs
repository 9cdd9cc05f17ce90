/*
 * Keeps a titled group of phone list items with an optional image, either capped at a maximum
 * count or unlimited. Each change to the text, image or item list raises an internal event so that
 * an owner can react. AddItem puts the new item at the front and drops the oldest items at the
 * tail once the cap is reached. Lowering MaxNumberOfItems trims the tail right away. PurgeItems
 * removes every item whose number matches the filter, or whose name matches if the filter has no
 * number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.Lists
{
    public class PhoneListGroup
    {
        #region Fields

        private string _text;
        private Image _image;
        private List<PhoneListItem> _items;
        /// <summary>
        /// A value of zero or less means the group has no cap; -1 is the starting value, so a new
        /// group is unlimited.
        /// </summary>
        private int _maxNumberOfItems = -1;
        #endregion

        #region CTOR

        public PhoneListGroup()
            : this(string.Empty, null)
        {
        }

        public PhoneListGroup(string text, Image image)
            : this(text, image, null)
        {
        }

        /// <summary>
        /// A null items array gives an empty list with room for 10 items; otherwise the given items
        /// are copied into a new list in their order.
        /// </summary>
        public PhoneListGroup(string text, Image image, params PhoneListItem[] items)
        {
            _text = text;
            _image = image;
            _items = items != null
                        ? new List<PhoneListItem>(items)
                        : new List<PhoneListItem>(10);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Trims the list to the new cap by removing items from the end, so the first items are
        /// kept. For example, with 8 items and a cap of 5, RemoveRange(5, 3) leaves items 0 to 4.
        /// ItemsChanged is raised only when something was removed.
        /// </summary>
        private void OnMaxNumberOfItemsChanged()
        {
            if (_maxNumberOfItems <= 0) return;
            if (_items.Count <= _maxNumberOfItems) return;

            _items.RemoveRange(_maxNumberOfItems, _items.Count - _maxNumberOfItems);
            if (this.ItemsChanged != null)
                this.ItemsChanged(this, EventArgs.Empty);
        }
       
        /// <summary>
        /// Builds a new list with the new item first, followed by the existing items in their
        /// order. With a cap of 5 and 5 items already present, 4 old items are copied and the last
        /// one is dropped. With no cap, all old items are kept. A null item is ignored and raises
        /// no event.
        /// </summary>
        public void AddItem(PhoneListItem item)
        {
            if (item == null) return;

            // Initialize local list with capacity:
            var list = new List<PhoneListItem>(_maxNumberOfItems + 1) { item };

            // Add existing items to the list far as we can:
            var count = _maxNumberOfItems > 0 ? _maxNumberOfItems - 1 : _items.Count;
            // Keeps the copy count within the current list, for when the list is shorter than the
            // cap allows.
            count = Math.Min(count, _items.Count);
            for (var i = 0; i < count; i++)
                list.Add(_items[i]);

            // Assign the list to our Items property:
            _items = list;

            if (this.ItemsChanged != null)
                this.ItemsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The filter's Number is read before anything else, so the filter must not be null. A null
        /// or empty number switches the match to Name.
        /// </summary>
        public void PurgeItems(PhoneListItem filter)
        {
            var removeItems = new List<PhoneListItem>(_items.Count);
            if (!string.IsNullOrEmpty(filter.Number))
            {
                removeItems = GetItemsByNumber(filter.Number);
            }
            else
            {
                removeItems = GetItemsByName(filter.Name);
            }

            // Both lookups return null when there is nothing to search or nothing to match by, so
            // null means no change and no event.
            if (removeItems != null && removeItems.Any())
            {
                foreach (var remove in removeItems)
                {
                    _items.Remove(remove);
                }

                if (this.ItemsChanged != null)
                    this.ItemsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets PhoneListItems by number
        /// </summary>
        private List<PhoneListItem> GetItemsByNumber(string number)
        {
            if (string.IsNullOrEmpty(number)) return null;
            if (_items == null || !_items.Any()) return null;

            // Matching ignores case and uses the invariant culture, so "ABC" and "abc" count as
            // the same number.
            return _items.FindAll(x => x.Number.Equals(number, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Gets PhoneListItems by Name
        /// </summary>
        private List<PhoneListItem> GetItemsByName(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (_items == null || !_items.Any()) return null;

            return _items.FindAll(x => x.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
        }
       
        #endregion

        #region Events

        internal event EventHandler TextChanged;
        internal event EventHandler ImageChanged;
        /// <summary>
        /// All three events are raised after the field has already been set, so handlers read the
        /// new value.
        /// </summary>
        internal event EventHandler ItemsChanged;
        #endregion

        #region Properties

        public ImageList ItemImages { get; set; }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                if (this.TextChanged != null)
                    this.TextChanged(this, EventArgs.Empty);
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                if (this.ImageChanged != null)
                    this.ImageChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The assigned list is stored as it is and is not trimmed against MaxNumberOfItems.
        /// Trimming happens only when MaxNumberOfItems itself is set.
        /// </summary>
        public List<PhoneListItem> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                if (this.ItemsChanged != null)
                    this.ItemsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Setting this trims the existing items at once. Setting it to zero or less removes the
        /// cap and leaves the items as they are.
        /// </summary>
        public int MaxNumberOfItems
        {
            get { return _maxNumberOfItems; }
            set
            {
                _maxNumberOfItems = value;
                OnMaxNumberOfItemsChanged();
            }
        }

        public object Tag { get; set; }

        #endregion
    }

    /// <summary>
    /// Carries the group that changed to event handlers.
    /// </summary>
    public class PhoneListGroupChangedEventArgs : EventArgs
    {
        public PhoneListGroup Group;

        public PhoneListGroupChangedEventArgs(PhoneListGroup group)
        {
            this.Group = group;
        }
    }
}

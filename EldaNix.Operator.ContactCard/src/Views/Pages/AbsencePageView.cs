/*
 * Shows the absences page of the contact card by hosting the item views as its child controls.
 * Assigning Items stores the list and rebuilds the controls from it, and Clear removes them. Both
 * paths rerun themselves on the UI thread through Invoke before touching Controls, so callers may
 * use them from other threads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.ContactCard.Enums;

namespace EldaNix.Operator.ContactCard.Views.Pages
{
    public partial class AbsencePageView : UserControl, IAbsencePageView
    {
        private List<IItemView> _items;

        public event EventHandler<GenericInfoEventArgs> Log;

        public AbsencePageView()
        {
            InitializeComponent();
            // A fixed identifier, so every instance of this page reports the same Id.
            Id = "4837B76A-C94F-43F6-BC79-CE5F1525D169";
            PageType = PageType.Absences;
        }

        #region IItemPage implementation

        public PageType PageType { get; }

        public bool IsDefaultView { get; set; }

        public string Id { get; }

        public Image ToolBarButtonImage { get; set; }

        public Image ToolBarButtonImageInactive { get; set; }

        public bool HasAdminRights { get; set; }

        public bool IsDesignMode { get; set; }

        public void Clear()
        {
            // Invoke blocks until Clear has run on the UI thread, and the return keeps the calling
            // thread from touching Controls itself.
            if (InvokeRequired)
            {
                Invoke(new Action(Clear));
                return;
            }

            // Only the child controls go; _items is kept, so the Items getter still returns the
            // last list assigned.
            Controls.Clear();
        }

        public List<IItemView> Items
        {
            get => _items;
            set
            {
                _items = value;
                // Every assignment rebuilds the controls, even when the same list is assigned
                // again.
                ApplyItems();
            }
        }

        /// <summary>
        /// Expects a non-null list. Views that are not UserControls are skipped.
        /// </summary>
        private void ApplyItems()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ApplyItems));
                return;
            }

            Controls.Clear();

            // Adds items last to first.
            for (var i = _items.Count - 1; i >= 0; i--)
            {
                var entryView = _items[i] as UserControl;
                if (entryView != null)
                {
                    Controls.Add(entryView);
                }
            }
            Refresh();
        }
        #endregion
        #region Log handler

        private void OnLog(string format, params object[] args)
        {
            // The prefix marks which page the message came from.
            Log?.Invoke(this, new GenericInfoEventArgs("AbsencePageView: " + format, args));
        }

        #endregion
    }
}

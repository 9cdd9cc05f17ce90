using System;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Windows.Forms;

namespace EldaNix.Branevo.Operator.Controls
{
    /// <summary>
    /// Pop-up list of the search types; a click on an entry selects it and raises OnItemSelected.
    /// </summary>
    public class SearchTypePopup : PopupControl
    {
        private readonly ListView list = new ListView
        {
            Dock = DockStyle.Fill,
            View = View.List,
            MultiSelect = false,
            HideSelection = false,
            BorderStyle = BorderStyle.None
        };

        public event EventHandler<EventArgs> OnItemSelected;

        public SearchTypePopup()
        {
            Size = new Size(180, 160);
            Controls.Add(list);
            list.BringToFront();
            // Activation and mouse clicks both raise OnItemSelected, so one selection can raise it
            // more than once. Handlers must check SelectedItem for null.
            list.ItemActivate += (s, e) => OnItemSelected?.Invoke(this, EventArgs.Empty);
            list.MouseClick += (s, e) => OnItemSelected?.Invoke(this, EventArgs.Empty);
        }

        public ListView.ListViewItemCollection Items => list.Items;

        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        public ListViewItem SelectedItem => list.SelectedItems.Count > 0 ? list.SelectedItems[0] : null;

        public void Show(Control referenceControl)
        {
            Show(referenceControl, true);
        }
    }
}

/*
 * Shows a caller-supplied list of item views in a flow panel and replaces the whole panel content
 * each time Items is assigned. The rebuild and Clear both move to the UI thread first, so they may
 * be called from a worker thread.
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
    public partial class CustomDataPageView : UserControl, ICustomDataPageView
    {
        public event EventHandler<GenericInfoEventArgs> Log;

        public CustomDataPageView()
        {
            InitializeComponent();
            Id = "EC987FB5-2DBB-49B3-8D4A-41103C667692";
            PageType = PageType.CustomData;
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
            // InvokeRequired is true off the UI thread; Invoke reruns this method there
            // synchronously, and the return stops the body from also running on the calling
            // thread.
            if (InvokeRequired)
            {
                Invoke(new Action(Clear));
                return;
            }

            itemPanel.Controls.Clear();
        }

        public List<IItemView> Items
        {
            get => _items;
            set
            {
                _items = value;
                // Every assignment rebuilds the panel, even when the same list is assigned again;
                // changes made to the list afterwards do not show until the next assignment.
                ApplyItems();
            }
        }

        private void ApplyItems()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ApplyItems));
                return;
            }

            itemPanel.Controls.Clear();
            foreach (var item in _items)
            {
                // Each item must be an ItemPanelView control or the cast throws
                // InvalidCastException; list order becomes the order in the flow panel.
                itemPanel.Controls.Add((ItemPanelView)item);
            }
        }
        #endregion
        #region Log handler

        private void OnLog(string format, params object[] args)
        {
            Log?.Invoke(this, new GenericInfoEventArgs("CustomDataPageView: " + format, args));
        }
        #endregion

       private List<IItemView> _items = null;
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Views
{
    /// <summary>
    /// One column of the card: item views, or item selectors in design mode, stacked top down at
    /// the column's width.
    /// </summary>
    public class ItemViewContainer : UserControl, IItemViewContainer
    {
        private readonly FlowLayoutPanel _itemPanel;

        public ItemViewContainer()
        {
            _itemPanel = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                Name = "itemPanel",
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoScroll = true
            };
            // Resizing refits every child to the new width.
            _itemPanel.Resize += (sender, args) => FitWidths();
            Controls.Add(_itemPanel);
            AccessibleRole = AccessibleRole.Grouping;
            ApplyColorProfile(ColorProfile.ActiveProfile);
        }

        public int ColumnIndex { get; set; }

        public bool IsDesignMode { get; set; }

        public int ItemCount => GetItems().Count;

        public ContextMenuStrip ContextActionMenu
        {
            get => ContextMenuStrip;
            set
            {
                if (InvokeRequired)
                    Invoke(new Action(() => ContextMenuStrip = value));
                else
                    ContextMenuStrip = value;
            }
        }

        public List<IItemView> GetItems()
        {
            // Invoke returns object, hence the cast.
            if (InvokeRequired) return (List<IItemView>)Invoke(new Func<List<IItemView>>(GetItems));
            return _itemPanel.Controls.OfType<IItemView>().ToList();
        }

        public List<IItemSelector> GetSelectors()
        {
            if (InvokeRequired) return (List<IItemSelector>)Invoke(new Func<List<IItemSelector>>(GetSelectors));
            return _itemPanel.Controls.OfType<IItemSelector>().ToList();
        }

        public void AddItems(List<IItemView> items)
        {
            // Every item must be a Control. Cast is lazy, so a wrong type throws only while
            // AddControls enumerates, which may be on the UI thread.
            AddControls(items.Cast<Control>());
        }

        public void AddItems(List<IItemSelector> items)
        {
            AddControls(items.Cast<Control>());
        }

        /// <summary>
        /// A position outside the current list appends the item.
        /// </summary>
        public void AddItem(IItemView item, int position = -1)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<IItemView, int>(AddItem), item, position);
                return;
            }
            var control = (Control)item;
            AddControls(new[] { control });
            // The check runs after adding, so Count already includes the new item. For example,
            // with 3 items a position of 3 or more, or a negative one, leaves it last.
            if (position >= 0 && position < _itemPanel.Controls.Count)
            {
                _itemPanel.Controls.SetChildIndex(control, position);
            }
        }

        public void RemoveItem(string name)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(RemoveItem), name);
                return;
            }
            // Only the first control with that name is removed; an unknown name is ignored.
            var control = _itemPanel.Controls.Cast<Control>().FirstOrDefault(x => x.Name == name);
            if (control != null) _itemPanel.Controls.Remove(control);
        }

        public void ClearItems()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ClearItems));
                return;
            }
            // Controls.Clear removes the controls without disposing them.
            _itemPanel.Controls.Clear();
        }

        /// <summary>
        /// Also drops the context menu, which belongs to the contact that was shown.
        /// </summary>
        public void Clear()
        {
            ClearItems();
            // The ContextActionMenu setter marshals to the UI thread itself, so Clear works from
            // any thread.
            ContextActionMenu = null;
        }

        private void AddControls(IEnumerable<Control> controls)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<IEnumerable<Control>>(AddControls), controls);
                return;
            }
            // Layout is suspended while adding, so many items cost one layout pass. Widths are
            // fitted before resuming, so that pass uses the final widths.
            _itemPanel.SuspendLayout();
            foreach (var control in controls)
            {
                _itemPanel.Controls.Add(control);
            }
            FitWidths();
            _itemPanel.ResumeLayout(true);
        }

        private void FitWidths()
        {
            var width = _itemPanel.ClientSize.Width;
            foreach (Control control in _itemPanel.Controls)
            {
                // Fills the client width less the control's margins, never below 0. For example, a
                // width of 300 and margins of 1 + 1 give 298.
                control.Width = Math.Max(0, width - control.Margin.Horizontal);
            }
        }

        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }

        private void ApplyColorProfile(ColorProfile profile)
        {
            BackColor = profile.ContactCardItemBackColor;
            _itemPanel.BackColor = profile.ContactCardItemBackColor;
            foreach (Control control in _itemPanel.Controls)
            {
                (control as ItemPanelView)?.ColorProfileChanged(profile);
            }
        }

        public bool IgnoreProfileChanges => false;
    }
}

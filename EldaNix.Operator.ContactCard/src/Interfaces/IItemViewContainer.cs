/*
 * A column of item views and selectors: it carries its ColumnIndex, returns and accepts lists of
 * either kind, adds items, removes them by name or clears them, reports the item count and holds a
 * context menu, and inherits the design-mode flag, Clear and the color profile.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IItemViewContainer : IContainerBase, IColorProfile
    {
        int ColumnIndex { get; set; }
        List<IItemView> GetItems();
        List<IItemSelector> GetSelectors();
        
        void AddItems(List<IItemView> items);
        void AddItems(List<IItemSelector> items);
        /// <summary>
        /// When no position is passed it is -1.
        /// </summary>
        void AddItem(IItemView item, int position = -1);
        void RemoveItem(string name);
        void ClearItems();
        int ItemCount { get; }
        ContextMenuStrip ContextActionMenu { get; set; }
    }
}

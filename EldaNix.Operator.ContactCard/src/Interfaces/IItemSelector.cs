/*
 * Describes a selector placed by RowIndex and ColumnIndex that carries two search types,
 * SearchType and SearchTypeB, and a resource manager.
 */
using System.Collections.Generic;
using System.ComponentModel;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IItemSelector
    {
        /// <summary>
        /// Items is write-only, so a selector takes contact card items but cannot be asked for them
        /// back.
        /// </summary>
        List<IContactCardItem> Items { set; }
        int RowIndex { get; set; }
        int ColumnIndex { get; set; }

        WellKnownSearchType SearchType { get; set; }
        WellKnownSearchType SearchTypeB { get; set; }
        ComponentResourceManager Resources { get; set; }
    }
}

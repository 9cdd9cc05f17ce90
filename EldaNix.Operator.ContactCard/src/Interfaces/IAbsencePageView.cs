/*
 * Declares a page view that holds its absence entries as a list of item views.
 */
using System.Collections.Generic;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IAbsencePageView : IPageView, IViewBase
    {
        List<IItemView> Items { get; set; }
    }
}

/*
 * A keywords page view that holds a settable list of item views.
 */
using System.Collections.Generic;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IKeywordsPageView : IPageView, IViewBase
    {
        List<IItemView> Items { get; set; }
    }
}

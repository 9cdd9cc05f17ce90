/*
 * A custom data page view that holds a settable list of item views.
 */
using System.Collections.Generic;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface ICustomDataPageView: IPageView, IViewBase
    {
        List<IItemView> Items { get; set; }
    }
}

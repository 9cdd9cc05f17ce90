/*
 * A message page view that holds a settable list of message items.
 */
using System.Collections.Generic;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IMessagePageView : IPageView, IViewBase
    {
        List<IMessageItem> Messages { get; set; }
    }
}

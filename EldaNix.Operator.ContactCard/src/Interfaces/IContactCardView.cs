/*
 * Describes the card's main view: its user image, calendar, page and result sub-views, a list of
 * item containers that each carry a ColumnIndex, and read-write DetailsView and CalendarSupport
 * flags.
 */
using System.Collections.Generic;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IContactCardView : IViewBase
    {
        IUserImageView UserImageView { get; }
        ICalendarView CalendarView { get; }

        List<IItemViewContainer> ItemViewsContainers { get; }
        IPageViewContainer PageViewContainer { get; }
        IResultViewContainer ResultViewContainer { get; }

        bool DetailsView { get; set; }
        bool CalendarSupport { get; set; }
    }
}

/*
 * Applies results to a details area: contact details and calendar items, plus a call to hide the
 * list.
 */
using EldaNix.Presence.Base.Interface;

namespace EldaNix.Operator.UnifiedDirectory.Presenters
{
    public interface ISearchApplyDetails
    {
        void ApplyDetails(UnifiedDirectoryDetails result);

        void HideList();
        
        void ApplyCalendarDetails(ICalendarItemsResponse result);
    }
}

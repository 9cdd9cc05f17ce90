/*
 * Consumes results: one Process overload takes directory results, the other calendar item
 * responses.
 */
using EldaNix.Presence.Base.Interface;

namespace EldaNix.Operator.UnifiedDirectory
{
    public interface ISearchableResultHandler
    {
        void Process(UnifiedDirectoryResult result);
        
        void Process(ICalendarItemsResponse result);
    }
}

/*
 * Details presenter contract combining the base presenter with details application, plus an
 * emptiness check, a calendar flag and the current details.
 */
using EldaNix.Presence.Base.Interface;

namespace EldaNix.Operator.UnifiedDirectory.Presenters
{
    public interface IUnifiedDirectoryDetailsPresenter : IUnifiedDirectoryPresenter, ISearchApplyDetails
    {
        bool IsEmpty();
        
        bool HasCalendar { get; set; }
        
        UnifiedDirectoryDetails CurrentDetails { get; }
    }
}

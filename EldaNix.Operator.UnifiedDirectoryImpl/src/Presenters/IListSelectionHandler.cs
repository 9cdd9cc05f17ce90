/*
 * Callbacks for a result item being selected, selected manually or opened, plus a write-only
 * property that hands over an ISearchApplyDetails.
 */
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectory.Presenters;

namespace EldaNix.Operator.UnifiedDirectoryImpl.Presenters
{
    public interface IListSelectionHandler
    {
        void RowSelected(IUnifiedDirectoryResultItem selectedResultItem);
        void RowManuallySelected(IUnifiedDirectoryResultItem selectedResultItem);
        void RowOpened(IUnifiedDirectoryResultItem selectedResultItem);
        ISearchApplyDetails RowSelectionInvoker {set;}
    }
}

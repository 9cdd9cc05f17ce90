/*
 * Result presenter contract that joins list and details application with ISearchApply, and exposes
 * the current result, current details, name column order and both child presenters.
 */
namespace EldaNix.Operator.UnifiedDirectory.Presenters
{
    public interface IUnifiedDirectoryResultPresenter
        : IUnifiedDirectoryPresenter, ISearchApply, ISearchApplyList, ISearchApplyDetails
    {
        UnifiedDirectoryResult CurrentResult { get; }

        UnifiedDirectoryDetails CurrentDetails { get; }

        bool ShowFirstNameColumnFirst { get; set; }

        IUnifiedDirectoryListPresenter ListPresenter { get; }

        IUnifiedDirectoryDetailsPresenter DetailsPresenter { get; }
    }
}

/*
 * Contract with one method that applies a directory search result.
 */
namespace EldaNix.Operator.UnifiedDirectory.Presenters
{
    public interface ISearchApplyList
    {
        void ApplyResult(UnifiedDirectoryResult result);
    }
}

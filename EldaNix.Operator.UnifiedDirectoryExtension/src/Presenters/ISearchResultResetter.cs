/*
 * Declares a single operation, ClearAll, for resetting search results.
 */
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectoryExtension.Views;
using EldaNix.Windows.Forms;

namespace EldaNix.Operator.UnifiedDirectoryExtension.Presenters
{
    public interface ISearchResultResetter
    {
        void ClearAll();
    }
}

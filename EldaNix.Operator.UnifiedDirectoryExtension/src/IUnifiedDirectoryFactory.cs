/*
 * Declares a factory initialized with searchable directories and an operator engine. It exposes
 * the directory list, the sort, merge and clear result handlers, the search manager, the unified
 * directory and the feature view.
 */
using System.Collections.Generic;

using EldaNix.Operator.Interfaces;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectoryExtension.Views;

namespace EldaNix.Operator.UnifiedDirectoryExtension
{
    public interface IUnifiedDirectoryFactory
    {
        /// <summary>
        /// Init and RegisterEvents return the factory, so the calls can be chained; Initialized is
        /// settable by callers.
        /// </summary>
        IUnifiedDirectoryFactory Init(IEnumerable<ISearchableDirectory> directories, IOperatorEngine operatorEngine);
        IUnifiedDirectoryFactory RegisterEvents();
        List<ISearchableDirectory> Directories { get; }
        ISearchableResultHandler SearchSortResultHandler { get; }
        ISearchableResultHandler SearchMergeResultHandler { get; }
        IClearSearchResultHandler ClearSearchResultHandler { get; }
        IUnifiedDirectorySearchAsync SearchManager { get; }
        UnifiedDirectory UnifiedDirectory { get; }
        UnifiedDirectoryFeatureView UnifiedDirectoryFeatureView { get; }
        bool Initialized { get; set; }
    }
}

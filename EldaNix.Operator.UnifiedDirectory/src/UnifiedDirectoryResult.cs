using System.Collections.Generic;

namespace EldaNix.Operator.UnifiedDirectory
{
    /// <summary>
    /// The hits of one search, carrying the query that produced them.
    /// </summary>
    public class UnifiedDirectoryResult : List<IUnifiedDirectoryResultItem>
    {
        public UnifiedDirectoryResult()
        {
        }

        public UnifiedDirectoryResult(IEnumerable<IUnifiedDirectoryResultItem> items) : base(items)
        {
        }

        public UnifiedDirectorySearchQuery SearchQuery { get; set; }
    }
}

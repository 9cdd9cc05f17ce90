using System.Collections.Generic;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.UnifiedDirectory
{
    /// <summary>
    /// A search request. A text given alone is searched in the unified directory search field;
    /// unique ids ask each named directory for its own entry. Timeout is in milliseconds.
    /// </summary>
    public class UnifiedDirectorySearchQuery
    {
        public UnifiedDirectorySearchQuery(string query)
            : this(query, UnifiedSearchType.Default)
        {
        }

        public UnifiedDirectorySearchQuery(string query, UnifiedSearchType type)
            : this(query, type, WellKnownSearchType.UnifiedDirectorySearch)
        {
        }

        public UnifiedDirectorySearchQuery(string query, UnifiedSearchType type, WellKnownSearchType fieldType)
            : this(type, new List<UnifiedDirectoryQueryInfo> { new UnifiedDirectoryQueryInfo { Query = query, FieldType = fieldType } })
        {
        }

        public UnifiedDirectorySearchQuery(UnifiedSearchType type, List<UnifiedDirectoryQueryInfo> queryInfos)
        {
            Type = type;
            QueryInfos = queryInfos ?? new List<UnifiedDirectoryQueryInfo>();
        }

        public UnifiedDirectorySearchQuery(Dictionary<UnifiedDirectoryType, string> uniqueIds)
            : this(UnifiedSearchType.Unique, null)
        {
            UniqueIds = uniqueIds;
        }

        public UnifiedSearchType Type { get; set; }

        public List<UnifiedDirectoryQueryInfo> QueryInfos { get; }

        public Dictionary<UnifiedDirectoryType, string> UniqueIds { get; set; }

        /// <summary>
        /// None searches every enabled directory.
        /// </summary>
        public UnifiedDirectoryType Directory { get; set; } = UnifiedDirectoryType.None;

        public int Timeout { get; set; } = 3000;

        /// <summary>
        /// The fields to search and to return; null leaves the choice to each directory.
        /// </summary>
        public List<ISearchable> Searchables { get; set; }

        /// <summary>
        /// A combo search fills several fields at once, one query info each.
        /// </summary>
        public bool IsComboSearch => QueryInfos.Count > 1;
    }
}

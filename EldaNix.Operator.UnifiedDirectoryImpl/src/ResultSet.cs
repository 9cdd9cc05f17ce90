/*
 * Plain container for a flattened multi-hit search: the joined query text, the query type, header
 * columns and one row per hit.
 */
using System.Collections.Generic;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.UnifiedDirectoryImpl
{
    public class ResultSet : IResultSet
    {
        public ResultSet()
        {
            UnifiedSearchType = UnifiedSearchType.Unknown;
            Headers = new List<IResultAttribute>();
            // The capacity of 500 only presizes the list; it does not limit the item count.
            Items = new List<IResultItem>(500);
        }

        public string Searched { get; set; }

        public List<IResultItem> Items { get; set; }

        public List<IResultAttribute> Headers { get; set; }
        public UnifiedSearchType UnifiedSearchType { get; set; }
    }
}

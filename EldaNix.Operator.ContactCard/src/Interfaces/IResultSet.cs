/*
 * A search result set: the searched text, the result items, the header attributes, and the
 * UnifiedSearchType used.
 */
using System.Collections.Generic;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IResultSet
    {
        string Searched { get; set; }
        List<IResultItem> Items { get; set; }
        List<IResultAttribute> Headers { get; set; }

        UnifiedSearchType UnifiedSearchType { get; set; }
    }
}

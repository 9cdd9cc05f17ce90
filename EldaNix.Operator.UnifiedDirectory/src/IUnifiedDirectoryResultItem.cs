/*
 * Contract for one directory result: identifier strings keyed by directory type, searchables, two
 * phone values, a type, presence data and notes. GetMergeHashCode takes a dial-by-name flag and
 * returns an int, and GetValue returns the string held for a given search type.
 */
using System.Collections.Generic;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Presence.Base.Model;

namespace EldaNix.Operator.UnifiedDirectory
{
    public interface IUnifiedDirectoryResultItem
    {
        Dictionary<UnifiedDirectoryType, string> Identifiers { get; set; }

        List<ISearchable> Searchables { get; set; }

        UnifiedDirectoryPhone DefaultDialablePhone { get; set; }

        UnifiedDirectoryPhone PhoneNumber { get; set; }

        UnifiedDirectoryType Type { get; set; }

        StatusData Presence { get; set; }

        string Notes { get; set; }

        int GetMergeHashCode(bool hasDialByName);

        string GetValue(WellKnownSearchType searchType);
    }
}

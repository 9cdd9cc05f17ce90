using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.UnifiedDirectory.Search
{
    /// <summary>
    /// Turns a raw query into name or number parts; the delimiters control how names are split.
    /// </summary>
    public interface IUnifiedDirectorySearchParser
    {
        char NameDelimiter { get; set; }

        char WordDelimiter { get; set; }

        SearchParserResult Parse(string queryString, WellKnownSearchType searchType = default(WellKnownSearchType));
    }
}

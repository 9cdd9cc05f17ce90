using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory.LDAP.Interfaces;
using EldaNix.Operator.UnifiedDirectory.Search;

namespace EldaNix.Operator.UnifiedDirectory.LDAP
{
    /// <summary>
    /// A searchable field mapped onto an LDAP attribute, and the LDAP filter built from the searchables.
    /// Per attribute the filter is: Equals "(a=v)", BeginsWith "(a=v*)", EndsWith "(a=*v)", Contains "(a=*v*)",
    /// Approximate "(a~=v)"; None counts as Approximate (the settings grid shows it so); Ignore leaves the
    /// attribute out of searches. IsApproximate adds "(a~=v)" beside the filter. A value holding the user's
    /// (or the number normalisation's) "*" is matched as typed, whatever the filter. Values are escaped per
    /// RFC 4515, "*" excepted.
    /// </summary>
    public class LdapSearchable : Searchable, ILdapSearchable
    {
        /// <summary>
        /// Field types of a free search, which goes to every searchable attribute.
        /// </summary>
        private static readonly WellKnownSearchType[] AnyFieldSearchTypes =
        {
            WellKnownSearchType.None, WellKnownSearchType.SearchAll, WellKnownSearchType.UnifiedDirectorySearch, WellKnownSearchType.Any, WellKnownSearchType.Search_Number
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="LdapSearchable"/> class.
        /// </summary>
        public LdapSearchable()
        {
            LdapAttributeName = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LdapSearchable"/> class from another searchable.
        /// </summary>
        /// <param name="source">The source.</param>
        public LdapSearchable(ISearchable source) : this()
        {
            SearchType = source.SearchType;
            IsSearchable = source.IsSearchable;
            IsApproximate = source.IsApproximate;
            IsSelectable = source.IsSelectable;
            SortOrder = source.SortOrder;
            Filter = source.Filter;
            Result = (ISearchableResult)source.Result?.Clone();
            BinaryResult = source.BinaryResult;
            if (source is ILdapSearchable ldapSource) LdapAttributeName = ldapSource.LdapAttributeName;
        }

        /// <summary>
        /// Gets or sets the name of the LDAP attribute that this entity represents.
        /// </summary>
        public string LdapAttributeName { get; set; }

        /// <summary>
        /// Converts to XML: the searchable's element plus the attribute name.
        /// </summary>
        /// <returns></returns>
        public override XElement ToXml()
        {
            var element = base.ToXml();
            element.Add(new XAttribute("LdapAttributeName", LdapAttributeName ?? string.Empty));
            return element;
        }

        /// <summary>
        /// Parses an element written by <see cref="ToXml"/>; an unknown search type gives None, which the settings drop.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        public static LdapSearchable Parse(XElement element)
        {
            string Read(string name) => element.Attribute(name)?.Value;
            var ret = new LdapSearchable { LdapAttributeName = Read("LdapAttributeName") ?? string.Empty };
            ret.SearchType = Enum.TryParse(Read("SearchType"), out WellKnownSearchType searchType) ? searchType : WellKnownSearchType.None;
            if (Enum.TryParse(Read("Filter"), out SearchFilter filter)) ret.Filter = filter;
            if (bool.TryParse(Read("IsSearchable"), out var searchable)) ret.IsSearchable = searchable;
            if (bool.TryParse(Read("IsApproximate"), out var approximate)) ret.IsApproximate = approximate;
            if (bool.TryParse(Read("IsSelectable"), out var selectable)) ret.IsSelectable = selectable;
            if (int.TryParse(Read("SortOrder"), out var sortOrder)) ret.SortOrder = sortOrder;
            return ret;
        }

        /// <summary>
        /// Converts legacy attribute mappings into searchables; each mapping attribute has the search type of the same name.
        /// </summary>
        /// <param name="mappings">The mappings.</param>
        /// <returns></returns>
        public static List<ILdapSearchable> ToSearchables(Dictionary<LdapSettings.LdapMappingAttribute, string> mappings)
        {
            var ret = new List<ILdapSearchable>();
            foreach (var mapping in mappings)
            {
                if (mapping.Key == LdapSettings.LdapMappingAttribute.None || string.IsNullOrEmpty(mapping.Value)) continue;
                var searchType = (WellKnownSearchType)Enum.Parse(typeof(WellKnownSearchType), mapping.Key.ToString());
                ret.Add(new LdapSearchable(GetDefaultSearchable(searchType))
                {
                    LdapAttributeName = mapping.Value,
                    IsSelectable = !IsSystemSearchType(searchType)
                });
            }
            return ret;
        }

        /// <summary>
        /// Builds the LDAP filter for the parsed queries (all must match): a name's words each match one of the
        /// searchable attributes, a number matches the phone attributes; a query for one field searches only that
        /// field. A unique query whose text was taken as the base DN adds nothing.
        /// </summary>
        /// <param name="searchables">The searchables.</param>
        /// <param name="searchFor">The parsed queries.</param>
        /// <returns>The filter, or an empty string when nothing can be searched.</returns>
        public static string FormatSearchFilter(List<ILdapSearchable> searchables, List<SearchParserResult> searchFor)
        {
            var parts = new List<string>();
            foreach (var query in searchFor)
            {
                if (query.IsUnique && string.IsNullOrEmpty(query.OriginalQuery)) continue;
                var isNumber = !string.IsNullOrEmpty(query.Number);
                var anyField = AnyFieldSearchTypes.Contains(query.SearchType);
                var fields = (searchables ?? new List<ILdapSearchable>()).Where(s => s.IsSearchable && s.Filter != SearchFilter.Ignore
                        && !string.IsNullOrEmpty(s.LdapAttributeName)
                        && (anyField ? IsPhone(s.SearchType) == isNumber : s.SearchType == query.SearchType)).ToList();
                var values = isNumber ? new List<string> { query.Number } : query.Words;
                foreach (var value in values.Select(v => v.Trim()).Where(v => v.Length > 0))
                {
                    var matches = fields.SelectMany(f => FormatMatches(f, value)).Distinct().ToList();
                    if (matches.Count == 0) return string.Empty;
                    parts.Add(Combine('|', matches));
                }
            }
            return parts.Count == 0 ? string.Empty : Combine('&', parts);
        }

        /// <summary>
        /// The attributes to request: every mapped attribute once.
        /// </summary>
        /// <param name="searchables">The searchables.</param>
        /// <returns></returns>
        public static string[] GetAttributesForDisplay(List<ILdapSearchable> searchables)
        {
            return searchables?.Select(s => s.LdapAttributeName).Where(a => !string.IsNullOrEmpty(a))
                .Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
        }

        public override string ToString()
        {
            return string.Format("{0} => '{1}' (Searchable:{2}, Selectable:{3}, Approximate:{4}, Filter:{5})",
                SearchType, LdapAttributeName, IsSearchable, IsSelectable, IsApproximate, Filter);
        }

        private static IEnumerable<string> FormatMatches(ILdapSearchable searchable, string value)
        {
            var attribute = searchable.LdapAttributeName;
            var escaped = Escape(value);
            if (value.Contains("*"))
            {
                yield return $"({attribute}={escaped})";
                yield break;
            }
            switch (searchable.Filter)
            {
                case SearchFilter.Equals:
                    yield return $"({attribute}={escaped})";
                    break;
                case SearchFilter.BeginsWith:
                    yield return $"({attribute}={escaped}*)";
                    break;
                case SearchFilter.EndsWith:
                    yield return $"({attribute}=*{escaped})";
                    break;
                case SearchFilter.Contains:
                    yield return $"({attribute}=*{escaped}*)";
                    break;
                default:
                    yield return $"({attribute}~={escaped})";
                    yield break;
            }
            if (searchable.IsApproximate) yield return $"({attribute}~={escaped})";
        }

        // RFC 4515: "\", "(", ")" and NUL become "\hh"; "*" stays a wildcard.
        private static string Escape(string value)
        {
            var sb = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                if (c == '\\' || c == '(' || c == ')' || c == '\0') sb.AppendFormat("\\{0:x2}", (int)c);
                else sb.Append(c);
            }
            return sb.ToString();
        }

        private static string Combine(char op, List<string> filters)
        {
            return filters.Count == 1 ? filters[0] : $"({op}{string.Join(string.Empty, filters)})";
        }
    }
}

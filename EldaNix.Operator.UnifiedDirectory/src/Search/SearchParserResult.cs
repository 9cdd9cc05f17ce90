using System;
using System.Collections.Generic;
using System.Linq;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.UnifiedDirectory.Search
{
    /// <summary>
    /// A parsed query: the name parts as Words (lastname first) or a dialable Number.
    /// </summary>
    public class SearchParserResult
    {
        public SearchParserResult(string originalQuery)
            : this(originalQuery, string.Empty, string.Empty, string.Empty, WellKnownSearchType.None)
        {
        }

        public SearchParserResult(string originalQuery, string lastname, string firstname, string number, WellKnownSearchType searchType)
        {
            OriginalQuery = originalQuery;
            Lastname = lastname;
            Firstname = firstname;
            Number = number;
            SearchType = searchType;
            Words = new[] { lastname, firstname }.Where(x => !string.IsNullOrEmpty(x)).ToList();
        }

        public string OriginalQuery { get; set; }

        public string Lastname { get; }

        public string Firstname { get; }

        public string Number { get; }

        /// <summary>
        /// The field the query was parsed for; None is the free search.
        /// </summary>
        public WellKnownSearchType SearchType { get; }

        public List<string> Words { get; }

        /// <summary>
        /// The first and second single word of the name parts, e.g. "John" and "Smith" for both
        /// "John Smith" and "John, Smith".
        /// </summary>
        public string FirstWord => SingleWords.FirstOrDefault() ?? string.Empty;

        public string SecondWord => SingleWords.Skip(1).FirstOrDefault() ?? string.Empty;

        /// <summary>
        /// Set when a name part still holds a space.
        /// </summary>
        public bool IsComposed { get; set; }

        /// <summary>
        /// Set when the query must find exactly one entry.
        /// </summary>
        public bool IsUnique { get; set; }

        private IEnumerable<string> SingleWords => Words.SelectMany(x => x.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
    }
}

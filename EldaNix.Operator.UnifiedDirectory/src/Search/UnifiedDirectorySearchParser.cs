/*
 * Splits a raw query into name and number parts. Parse tests, in order, for an empty query, a
 * string IsNumber accepts, the name delimiter and then the word delimiter; the first match
 * decides, and anything else becomes a plain last name.
 */
using System;
using System.Globalization;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.UnifiedDirectory.Search
{
    public class UnifiedDirectorySearchParser : IUnifiedDirectorySearchParser
    {
        public char NameDelimiter { get; set; } = ',';
        public char WordDelimiter { get; set; } = ' ';

        public SearchParserResult Parse(string queryString, WellKnownSearchType searchType = WellKnownSearchType.None)
        {
            if (string.IsNullOrEmpty(queryString))
            {
                return new SearchParserResult(queryString);
            }

            if (IsNumber(queryString))
            {
                // The query goes in both the first and fourth arguments with both name arguments
                // empty; "+4930*12#" takes this path.
                return new SearchParserResult(queryString, string.Empty, string.Empty, queryString, searchType);
            }

            if (queryString.Contains(NameDelimiter.ToString(CultureInfo.InvariantCulture)))
            {
                // Empty pieces are dropped, so "Doe,,Jane" gives "Doe" and "Jane", and anything
                // after the second piece is ignored.
                var parts = queryString.Split(new[] { NameDelimiter }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 0)
                {
                    string lastname = parts[0].Trim();
                    var firstname = parts.Length > 1 ? parts[1].Trim() : string.Empty;
                    // IsComposed marks a space inside either trimmed part: "van Dyk, Anna" sets
                    // it, "Smith, John" does not.
                    return new SearchParserResult(queryString, lastname, firstname, string.Empty, searchType)
                    {
                        IsComposed = lastname.Contains(" ") || firstname.Contains(" ")
                    };
                }

                return new SearchParserResult(queryString);
            }

            if (queryString.Contains(WordDelimiter.ToString(CultureInfo.InvariantCulture)))
            {
                int index = queryString.IndexOf(WordDelimiter);
                if (index >= 0)
                {
                    // With searchType None, "John Smith" gives lastname "John" and firstname
                    // "Smith"; any other type keeps the whole untrimmed query as lastname.
                    string lastname = searchType == WellKnownSearchType.None ? queryString.Substring(0, index).Trim() : queryString;
                    string firstname = searchType == WellKnownSearchType.None ? queryString.Substring(index).Trim() : string.Empty;
                    // IsComposed is true only when nothing follows the first space after trimming,
                    // e.g. "Smith ", or for any search type other than None.
                    return new SearchParserResult(queryString, lastname, firstname, string.Empty, searchType) { IsComposed = string.IsNullOrEmpty(firstname) };
                }

                return new SearchParserResult(queryString);
            }

            return new SearchParserResult(queryString, queryString, string.Empty, string.Empty, searchType);
        }

        /// <summary>
        /// Accepts digits, A to D, '#', '*' and '+', so a letter-only query such as "BAD" also
        /// counts as a number.
        /// </summary>
        private static bool IsNumber(string query)
        {
            foreach (char ch in query)
            {
                switch (ch)
                {
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                    case 'A':
                    case 'B':
                    case 'C':
                    case 'D':
                    case '#':
                    case '*':
                    case '+':
                        break;
                    default:
                        return false;
                }
            }

            return true;
        }
    }
}

/*
 * Reads and writes search-attribute mappings as a single text value, and checks whether a string
 * is made of digits only. Serialize writes each entry as enum name, colon, value, with a comma
 * between entries. Deserialize reads that format back into a dictionary: it drops any entry it
 * cannot parse, any Unknown entry and any repeated key. An empty mapping gives an empty string,
 * and an empty string gives an empty dictionary.
 */
namespace BRAVOTEC.Rainbow.Extensions
{
    #region Using Directives

    using EldaNix.Operator.Interfaces.Enums;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    public static class Extensions
    {
        #region Public Methods

        /// <summary>
        /// char.IsNumber also accepts non-ASCII digits and other numeric characters, but rejects
        /// signs and decimal points: "123" gives true, "-5" and "1.5" give false.
        /// </summary>
        public static bool IsNumeric(this string input)
        {
            // A null or empty string is not numeric, so the loop never has to decide the
            // zero-character case.
            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            foreach (char c in input)
            {
                if (!char.IsNumber(c))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Because this is an extension method, it can also be called on a null dictionary, which
        /// yields an empty string.
        /// </summary>
        public static string Serialize(this Dictionary<WellKnownSearchType, string> value)
        {
            string result = string.Empty;

            if ((value == null) || (!value.Any()))
            {
                return result;
            }

            foreach (var mapping in value)
            {
                if (!string.IsNullOrEmpty(result))
                {
                    result += ",";
                }

                // Formatting an enum key gives its member name, so a two-entry dictionary becomes
                // "A:x,B:y" in enumeration order.
                result += string.Format("{0}:{1}", mapping.Key, mapping.Value);
            }

            return result;
        }

        public static Dictionary<WellKnownSearchType, string> Deserialize(this string value)
        {
            var result = new Dictionary<WellKnownSearchType, string>();

            if (string.IsNullOrEmpty(value))
            {
                return result;
            }

            var mappings = value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            foreach (var mapping in mappings)
            {
                // Empty parts are removed, so "A::x" still yields two parts. A value containing a
                // colon yields more than two parts, and that entry is skipped.
                var pair = mapping.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (pair.Length == 2)
                {
                    string searchType = pair.First();
                    string attribute = pair.Last();

                    // TryParse is case-sensitive and also accepts numeric text, so "7:x" is kept
                    // under the enum value 7.
                    if (Enum.TryParse(searchType, out WellKnownSearchType type))
                    {
                        if (type == WellKnownSearchType.Unknown)
                        {
                            continue;
                        }

                        // When a key repeats, the first entry wins and later ones are ignored.
                        if (result.ContainsKey(type))
                        {
                            continue;
                        }

                        result.Add(type, attribute);
                    }
                }
            }
            return result;
        }

        #endregion
    }
}

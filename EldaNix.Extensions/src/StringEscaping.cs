using System;
using System.Linq;

namespace EldaNix.Extensions {
    public static class StringEscaping {

        /// <summary>
        /// True when the value is made of the digits 0-9 only; null or empty is not numeric.
        /// </summary>
        public static bool IsNumeric(this string value) {
            return !string.IsNullOrEmpty(value) && value.All(c => c >= '0' && c <= '9');
        }

        /// <summary>
        /// The value with every reserved character percent-encoded, so it holds no argument
        /// delimiter (space , : ; =); null gives an empty string.
        /// </summary>
        public static string Escape(this string value) {
            return string.IsNullOrEmpty(value) ? string.Empty : Uri.EscapeDataString(value);
        }
    }
}

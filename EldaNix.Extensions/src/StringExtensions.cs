namespace EldaNix.Extensions {
    public static class StringExtensions {

        /// <summary>
        /// Null or empty comes back as given; "abc" becomes "Abc", in every culture.
        /// </summary>
        public static string Capitalize(this string value) {
            if (string.IsNullOrEmpty(value)) return value;

            return char.ToUpperInvariant(value[0]) + value.Substring(1);
        }
    }
}

using System.Text.RegularExpressions;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.ContactCard
{
    /// <summary>
    /// Checks on item values and search types used by the card's views and presenters.
    /// </summary>
    internal static class ContactCardExtensions
    {
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        /// <summary>
        /// One '@' between a non-empty name and a dotted domain, with no whitespace.
        /// </summary>
        public static bool IsEmail(this string value)
        {
            return !string.IsNullOrEmpty(value) && EmailPattern.IsMatch(value.Trim());
        }

        /// <summary>
        /// System search types identify or picture an entry and are never shown as columns.
        /// </summary>
        public static bool IsSystemSearchType(this WellKnownSearchType searchType)
        {
            return Searchable.IsSystemSearchType(searchType);
        }
    }
}

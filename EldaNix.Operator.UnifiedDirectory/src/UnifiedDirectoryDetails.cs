using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Presence.Base.Model;

namespace EldaNix.Operator.UnifiedDirectory
{
    /// <summary>
    /// One directory entry: its fields as searchables, keyed by search type.
    /// </summary>
    public class UnifiedDirectoryDetails : IUnifiedDirectoryResultItem
    {
        public Dictionary<UnifiedDirectoryType, string> Identifiers { get; set; } = new Dictionary<UnifiedDirectoryType, string>();

        public List<ISearchable> Searchables { get; set; } = new List<ISearchable>();

        public UnifiedDirectoryPhone DefaultDialablePhone { get; set; } = UnifiedDirectoryPhone.NullPhone;

        public UnifiedDirectoryPhone PhoneNumber { get; set; } = UnifiedDirectoryPhone.NullPhone;

        public UnifiedDirectoryType Type { get; set; }

        public StatusData Presence { get; set; }

        public string Notes { get; set; }

        public ImageList ItemImages { get; set; }

        /// <summary>
        /// The same person found in several directories gets the same hash: first and last name
        /// (else display or full name), ignoring case, plus the e-mail address. Dial-by-name
        /// entries carry no e-mail, so while one is in the result only the name counts. An entry
        /// without any name hashes by reference and is never merged.
        /// </summary>
        public int GetMergeHashCode(bool hasDialByName)
        {
            var name = $"{GetValue(WellKnownSearchType.FirstName).Trim()} {GetValue(WellKnownSearchType.LastName).Trim()}".Trim();
            if (name.Length == 0)
                name = GetValue(WellKnownSearchType.DisplayName).Trim();
            if (name.Length == 0)
                name = GetValue(WellKnownSearchType.FullName).Trim();
            if (name.Length == 0)
                return RuntimeHelpers.GetHashCode(this);

            var key = hasDialByName ? name : name + "|" + GetValue(WellKnownSearchType.Email).Trim();
            return StringComparer.OrdinalIgnoreCase.GetHashCode(key);
        }

        /// <summary>
        /// The data of the first searchable of the given type; empty when there is none.
        /// </summary>
        public string GetValue(WellKnownSearchType searchType)
        {
            return Searchables?.FirstOrDefault(x => x.SearchType == searchType)?.Result?.Data ?? string.Empty;
        }
    }
}

/*
 * Defines a personal directory contact whose identity is its first-name, last-name and
 * phone-number searchables. Equality, hashing and text form each look these values up in
 * Searchables the same way, so lists of entries can detect duplicates and display them
 * consistently.
 */
using System;
using System.Linq;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.PersonalDirectory
{
    public class PersonalDirectoryEntry : UnifiedDirectoryDetails
    {
        public PersonalDirectoryEntry()
        {
            PhoneNumber = UnifiedDirectoryPhone.NullPhone;
            Type = UnifiedDirectoryType.ContactEntry;
        }

        #region  Equality, GetHashCode, ToString

        /// <summary>
        /// Each field comes from the first searchable of its type. A field missing on both sides
        /// counts as matching, since both sides then give null. The PhoneNumber property itself is
        /// not compared, only the phone searchable.
        /// </summary>
        public bool Equals(PersonalDirectoryEntry other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            var f1 = Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.FirstName);
            var l1 = Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.LastName);
            var p1 = Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.PhoneNumber);
            var f2 = other.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.FirstName);
            var l2 = other.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.LastName);
            var p2 = other.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.PhoneNumber);
            return Equals(f2?.Result.Data, f1?.Result.Data) && Equals(l2?.Result.Data, l1?.Result.Data) && Equals(p2?.Result.Data, p1?.Result.Data);
        }


        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type is required, so an instance of a derived class never equals a plain
            // entry, even with the same names and number.
            if (obj.GetType() != typeof(PersonalDirectoryEntry)) return false;
            return Equals((PersonalDirectoryEntry)obj);
        }


        public override int GetHashCode()
        {
            var f1 = Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.FirstName);
            var l1 = Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.LastName);
            var p1 = Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.PhoneNumber);
            // Only the fields that are present are combined, in the same order as Equals. With a
            // first-name hash of 5, a last-name hash of 2 and no phone, the result is (5*397)^2 =
            // 1985^2 = 1987.
            var hashCode = 0;
            if (f1 != null) hashCode = (hashCode * 397) ^ f1.Result.Data.GetHashCode();
            if (l1 != null) hashCode = (hashCode * 397) ^ l1.Result.Data.GetHashCode();
            if (p1 != null) hashCode = (hashCode * 397) ^ p1.Result.Data.GetHashCode();
            return hashCode;
        }


        public override string ToString()
        {
            // Missing names print as empty, and the number comes from PhoneNumber rather than the
            // phone searchable. With no data at all, the text is a space, a comma and a space.
            var f1 = Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.FirstName)?.Result?.Data ?? string.Empty;
            var l1 = Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.LastName)?.Result?.Data ?? string.Empty;
            var p = PhoneNumber?.Number ?? string.Empty;
            return $"{f1} {l1}, {p}";
        }

        #endregion

    }

}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.UnifiedDirectory
{
    /// <summary>
    /// A field of a directory entry or of a query. System search types identify or picture an
    /// entry, or steer a search; they are never offered as columns or card items.
    /// </summary>
    public class Searchable : ISearchable
    {
        /// <summary>
        /// Fields of these types are never searchable by default and report IsSystem.
        /// </summary>
        private static readonly WellKnownSearchType[] SystemSearchTypes =
        {
            WellKnownSearchType.None,
            WellKnownSearchType.UniqueId,
            WellKnownSearchType.UniversalId,
            WellKnownSearchType.UserImage,
            WellKnownSearchType.ImageData,
            WellKnownSearchType.PortraitImageData,
            WellKnownSearchType.SearchAll,
            WellKnownSearchType.UnifiedDirectorySearch,
            WellKnownSearchType.Any
        };

        private static readonly WellKnownSearchType[] PhoneSearchTypes =
        {
            WellKnownSearchType.Phone,
            WellKnownSearchType.Mobile,
            WellKnownSearchType.HomePhone,
            WellKnownSearchType.Fax,
            WellKnownSearchType.IsdnNumber,
            WellKnownSearchType.Pager,
            WellKnownSearchType.Work,
            WellKnownSearchType.Home
        };

        /// <summary>
        /// Computed from SearchType on each read, so ToXml does not write it.
        /// </summary>
        public bool IsSystem => IsSystemSearchType(SearchType);

        public bool IsSearchable { get; set; }

        public bool IsApproximate { get; set; }

        /// <summary>
        /// Selectable by default, whereas IsSearchable starts false.
        /// </summary>
        public bool IsSelectable { get; set; } = true;

        public int SortOrder { get; set; }

        public ISearchableResult Result { get; set; } = new SearchableResult();

        /// <summary>
        /// Empty rather than null by default.
        /// </summary>
        public byte[] BinaryResult { get; set; } = new byte[0];

        public WellKnownSearchType SearchType { get; set; }

        public SearchFilter Filter { get; set; }

        public static bool IsSystemSearchType(WellKnownSearchType searchType)
        {
            return SystemSearchTypes.Contains(searchType);
        }

        public static bool IsPhone(WellKnownSearchType searchType)
        {
            return PhoneSearchTypes.Contains(searchType);
        }

        /// <summary>
        /// Every search type once, in value order.
        /// </summary>
        public static IEnumerable<WellKnownSearchType> GetSearchTypes()
        {
            // Enum members that share a value appear more than once in GetValues; Distinct keeps
            // one of each.
            return Enum.GetValues(typeof(WellKnownSearchType)).Cast<WellKnownSearchType>().Distinct();
        }

        /// <summary>
        /// A selectable field of the given type, searchable unless it is a system type.
        /// </summary>
        public static ISearchable GetDefaultSearchable(WellKnownSearchType searchType)
        {
            // For example None or UniqueId give a field that is selectable but not searchable.
            return new Searchable { SearchType = searchType, IsSearchable = !IsSystemSearchType(searchType) };
        }

        public virtual XElement ToXml()
        {
            // Result and BinaryResult are not written; SearchType is written by name.
            return new XElement("Searchable",
                new XAttribute("SearchType", SearchType),
                new XAttribute("IsSearchable", IsSearchable),
                new XAttribute("IsApproximate", IsApproximate),
                new XAttribute("IsSelectable", IsSelectable),
                new XAttribute("SortOrder", SortOrder),
                new XAttribute("Filter", Filter));
        }

        public virtual object Clone()
        {
            // MemberwiseClone copies Filter and the scalar fields as they are.
            var clone = (Searchable)MemberwiseClone();
            clone.Result = (ISearchableResult)Result?.Clone();
            // Copying the array keeps clone and source from sharing bytes; null stays null.
            clone.BinaryResult = (byte[])BinaryResult?.Clone();
            return clone;
        }
    }
}

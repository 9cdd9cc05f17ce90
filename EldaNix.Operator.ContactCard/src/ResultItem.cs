/*
 * Holds one search result: its attributes, presence data, directory type and unique ids keyed by
 * directory.
 */
using System.Collections.Generic;
using EldaNix.Presence.Base.Model;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.ContactCard
{
    public class ResultItem : IResultItem
    {
        public Dictionary<UnifiedDirectoryType, string> UniqueIds { get; set; }
        public StatusData Presence { get; set; }
        public List<IResultAttribute> Attributes { get; set; }
        public UnifiedDirectoryType Directory { get; set; }

        /// <summary>
        /// Both collections are created up front so callers can add to them without null checks; 50
        /// is only the initial capacity.
        /// </summary>
        public ResultItem()
        {
            this.Attributes = new List<IResultAttribute>(50);
            this.UniqueIds = new Dictionary<UnifiedDirectoryType, string>();
        }
    }
}

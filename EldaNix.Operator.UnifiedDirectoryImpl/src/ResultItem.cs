/*
 * Plain data row for one search hit: its per-directory identifiers, presence status, the attribute
 * cells that line up with the set's headers, and the source directory.
 */
using System.Collections.Generic;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Presence.Base.Model;

namespace EldaNix.Operator.UnifiedDirectoryImpl
{
    public class ResultItem : IResultItem
    {
        public ResultItem()
        {
            // Both collections start empty, so callers can add entries without null checks.
            UniqueIds = new Dictionary<UnifiedDirectoryType, string>();
            Attributes = new List<IResultAttribute>();
        }

        public Dictionary<UnifiedDirectoryType, string> UniqueIds { get; set; }
        
        public StatusData Presence { get; set; }
       
        public List<IResultAttribute> Attributes { get; set; }
      
        public UnifiedDirectoryType Directory { get; set; }
    }
}

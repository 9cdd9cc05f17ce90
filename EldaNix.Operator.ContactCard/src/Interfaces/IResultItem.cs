/*
 * One search result: unique ids keyed by UnifiedDirectoryType, so an item can hold one id per
 * directory, plus its directory, presence StatusData and attribute list.
 */
using System.Collections.Generic;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Presence.Base.Model;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IResultItem
    {
        Dictionary<UnifiedDirectoryType, string> UniqueIds { get; set; }
        StatusData Presence { get; set; }
        List<IResultAttribute> Attributes { get; set; }
        UnifiedDirectoryType Directory { get; set; }
    }
}

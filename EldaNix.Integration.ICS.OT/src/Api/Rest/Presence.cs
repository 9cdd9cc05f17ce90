/*
 * Holds presence as type and value string pairs; Presences groups such a list with the PartyInfo
 * it belongs to.
 */
using System.Collections.Generic;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class Presence
    {
        public string type { get; set; }
        public string value { get; set; }
    }

    public class Presences
    {
        public PartyInfo party { get; set; }
        public List<Presence> presences { get; set; }
    }
}

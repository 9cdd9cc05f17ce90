/*
 * Describes one leg of a call: its device, media type and state, and the actions allowed on it.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class Leg
    {
        public string deviceId { get; set; }
        public MediaType media { get; set; }
        public MediaState state { get; set; }
        public LegCapabilities capabilities { get; set; }
    }
}

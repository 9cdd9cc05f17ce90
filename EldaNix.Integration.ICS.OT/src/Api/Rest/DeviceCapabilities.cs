/*
 * Lists, for one device id, boolean flags for the call actions it allows; event and state classes
 * carry lists of these.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class DeviceCapabilities
    {
        public string deviceId { get; set; }
        public bool makeCall { get; set; }
        public bool makeBusinessCall { get; set; }
        public bool makePrivateCall { get; set; }
        public bool unParkCall { get; set; }
    }
}

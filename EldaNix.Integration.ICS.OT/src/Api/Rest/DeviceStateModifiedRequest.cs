/*
 * Holds an event name and a login name as strings, with a list of ApiDeviceCapabilities entries,
 * which declare no members.
 */
using System.Collections.Generic;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class DeviceStateModifiedRequest
    {
        public string eventName { get; set; }
        public string loginName { get; set; }
        public List<ApiDeviceCapabilities> apiDeviceCapabilities { get; set; }
    }
}

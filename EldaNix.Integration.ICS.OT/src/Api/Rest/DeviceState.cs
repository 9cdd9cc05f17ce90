/*
 * Pairs a device id with its operational state, and DeviceStateCollection wraps a list of these
 * pairs.
 */
using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class DeviceState
    {
        public string deviceId { get; set; }
        public OperationalState state { get; set; }
    }

    public class DeviceStateCollection
    {
        public List<DeviceState> DeviceStates { get; set; } 
    }
}

/*
 * Extends Device with an operational state, so each listed device carries its state.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class DeviceEx : Device
    {
        public OperationalState state { get; set; }
    }
}

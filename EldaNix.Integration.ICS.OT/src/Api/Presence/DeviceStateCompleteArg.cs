/*
 * Carries a login name together with that user's device-state list; both are set once in the
 * constructor, and the list reference is stored as passed, not copied.
 */
using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsPresence;

namespace EldaNix.Integration.ICS.OT.Api.Presence
{
    public class DeviceStateCompleteArg
    {
        public string LoginName { get; }
        public List<Rest.DeviceState> DeviceStates { get; }
        public DeviceStateCompleteArg(string loginName, List<Rest.DeviceState> deviceStates)
        {
            LoginName = loginName;
            DeviceStates = deviceStates;
        }
    }
}

/*
 * Keeps one user's last known device states, presences, routing state and phone state, and records
 * whether each assignment changed them. Each of the four setters compares the incoming value with
 * the stored one through its own equality helper, sets the matching IsUpdated flag to the negated
 * result, then stores the value. Every assignment rewrites the flag, so assigning an equal value
 * after a change clears it again. UserState has no such setter, so UserStateIsUpdated changes only
 * when set directly.
 */
using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class UserStatus
    {
        /// <summary>
        /// Backing fields start as empty lists or fresh objects, so the first assignment is
        /// compared against empty state: an empty list gives false, and a one-item list gives true.
        /// </summary>
        private  List<DeviceState> _deviceStates = new List<DeviceState>();
        private List<Presence> _presences = new List<Presence>();
        private RoutingState _routingState = new RoutingState();
        private TelephonicState _phoneState = new TelephonicState();

        public UserStatus()
        {
            Loginname =  string.Empty ?? "";
            UserState = UserState.UNKNOWN;
        }
        public string Loginname { get; set; }
        public UserState  UserState   { get; set; }
        
        public List<DeviceState> DeviceStates
        {
            get { return _deviceStates; }
            set
            {
                DeviceStatesIsUpdated = !DeviceStateEquals(value, _deviceStates);
                _deviceStates = value;
            }
        }
        public RoutingState RoutingState
        {
            get { return _routingState; } 
            set
            {
                RoutingStateIsUpdated = !RoutingStateEquals(value,_routingState);
                _routingState = value;
            }
        }

        public List<Presence> Presences
        {
            get { return _presences; }
            set
            {
                PresenceStateIsUpdated = !PresenceEquals(value, _presences);
                _presences = value;
            }
        }
        public TelephonicState PhoneState
        {
            get { return _phoneState; }
            set
            {
                PhoneStateStateIsUpdated = !PhoneStateEquals(value, _phoneState);
                _phoneState = value;
            }
        }

        /// <summary>
        /// Lists match only when they have equal length and each index holds the same state and
        /// deviceId, so reordered lists count as changed. Both null counts as equal, and one null
        /// as changed. Equals is called on the incoming item's deviceId, so that deviceId is
        /// expected to be non-null.
        /// </summary>
        private bool DeviceStateEquals(List<DeviceState> a, List<DeviceState> b)
        {
            if (a == null || b == null)
                return a == b;
            
            if (a.Count != b.Count) return false;
            for (var index = 0; index < a.Count; index++)
            {
                if (!(a[index].state == b[index].state)) return false;
                if (!a[index].deviceId.Equals(b[index].deviceId)) return false;
            }
            return true;
        }
        private bool RoutingStateEquals(RoutingState a, RoutingState b)
        {
            if (a == null || b == null)
                return a == b;

            if (!string.Equals(a.currentDeviceId, b.currentDeviceId)) return false;
            // Profiles and route lists are compared by reference. A new RoutingState holding equal
            // but distinct lists therefore counts as changed, while one reusing the same objects
            // and device id counts as unchanged.
            if (a.appliedProfile != b.appliedProfile) return false;
            if (a.activableProfiles != b.activableProfiles) return false;
            if (a.advancedRoutes != b.advancedRoutes) return false;
            if (a.forwardRoutes != b.forwardRoutes) return false;
            if (a.overflowRoutes != b.overflowRoutes) return false;
            if (a.presentationRoutes != b.presentationRoutes) return false;
            return true;
        }
        private bool PresenceEquals(List<Presence> a, List<Presence> b)
        {
            if (a == null || b == null)
                return a == b;

            if (a.Count != b.Count) return false;
            for (var index = 0; index < a.Count; index++)
            {
                // Each incoming presence's type and value are expected to be non-null; matching is
                // by index.
                if (!a[index].type.Equals(b[index].type)) return false;
                if (!a[index].value.Equals(b[index].value)) return false;
            }
            return true;
        }
        private bool PhoneStateEquals(TelephonicState a, TelephonicState b)
        {
            if (a == null || b == null)
                return a == b;

            // Only counts are compared, so two states with one call each match even if the calls
            // differ. Two null lists match, but a null list and an empty one do not.
            return (a.calls?.Count == b.calls?.Count &&
                     a.deviceCapabilities?.Count == b.deviceCapabilities?.Count);
        }
        public bool DeviceStatesIsUpdated { get; set; }
        public bool UserStateIsUpdated { get; set; }
        public bool RoutingStateIsUpdated { get; set; }
        public bool PresenceStateIsUpdated { get; set; }
        public bool PhoneStateStateIsUpdated { get; set; }
    }
}

/*
 * Wraps one contact's presence data: a basic routing state, telephonic availability and presence
 * info, plus an optional routing state, phone state and device state list. Null required parts are
 * replaced with empty objects, but the optional parts stay null when not given, which makes the
 * Has* flags false and makes the routing and phone getters throw InvalidOperationException.
 * IsForwarded checks the detailed routing state when it exists and otherwise falls back to the
 * basic forward type. UserId comes from the first non-empty contact id in a fixed source order and
 * can be reassigned later.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EldaNix.Integration.ICS.OT.Api.Presence;
using EldaNix.Integration.ICS.OT.Api.Rest;
using EldaNix.Integration.ICS.OT.IcsPresence;
using EldaNix.Integration.ICS.OT.Translations;

namespace EldaNix.Integration.ICS.OT.Api
{
    public class DevicePresence
    {
        /// <summary>
        /// Never null after construction, because the constructor substitutes an empty
        /// ContactBasicRoutingState for null.
        /// </summary>
        private readonly ContactBasicRoutingState _devicePresence;
        private readonly ContactTelephonicAvailability _telephonyAvailabillity;
        /// <summary>
        /// May be null; HasRoutingState reports this, and every routing getter except IsForwarded
        /// throws while it is null.
        /// </summary>
        private readonly RoutingState _routingState;
        private readonly TelephonicState _phoneState;
        /// <summary>
        /// May be null; IsOutOfService is false while it is null.
        /// </summary>
        private readonly List<DeviceState> _deviceStates;
        /// <summary>
        /// Looks up display strings by enum name, using the resources attached to the
        /// DestinationTypes type.
        /// </summary>
        private readonly ComponentResourceManager _resources;

        /// <summary>
        /// For compliance with older ICS versions
        /// </summary>
        /// <param name="devicePresence"></param>
        /// <param name="telephonyAvailabillity"></param>
        public DevicePresence(ContactBasicRoutingState devicePresence, ContactTelephonicAvailability telephonyAvailabillity, PresenceInfo presence)
            : this(devicePresence, telephonyAvailabillity, presence, null, null, null)
        {
        }
        
        /// <summary>
        /// The required inputs fall back to empty objects, while the optional inputs are stored as
        /// they come, including null.
        /// </summary>
        public DevicePresence(ContactBasicRoutingState devicePresence, ContactTelephonicAvailability telephonyAvailabillity, PresenceInfo presence, List<DeviceState> deviceStates, RoutingState routingState, TelephonicState phoneState)
        {
            _devicePresence = devicePresence ?? new ContactBasicRoutingState();
            _telephonyAvailabillity = telephonyAvailabillity ?? new ContactTelephonicAvailability();
            _resources = new ComponentResourceManager(typeof(DestinationTypes));
            _routingState = routingState;
            _phoneState = phoneState;
            _deviceStates = deviceStates;
            Presence = presence ?? new PresenceInfo();
            // Basic routing state wins over telephonic availability, which wins over the IM
            // presence; if all three ids are empty, UserId stays null.
            if (!string.IsNullOrEmpty(_devicePresence.contactId))
                UserId = _devicePresence.contactId;
            else if (!string.IsNullOrEmpty(_telephonyAvailabillity.contactId))
                UserId = _telephonyAvailabillity.contactId;
            else if (!string.IsNullOrEmpty(presence?.ImPresence.contactId))
                UserId = presence.ImPresence.contactId;
        }

        public string GetDestinationTypeString(DestinationType destinationType)
        {
            // The resource key is the enum member's name; ResourceManager.GetString returns null
            // when no entry matches that key.
            return _resources.GetString(destinationType.ToString());
        }

        public ForwardTargetType ForwardTargetType
        {
            get
            {
                // The targetTypeSpecified flag marks whether targetType carries a real value;
                // without it the property reports NONE rather than the enum's default member.
                return _devicePresence.forwardState.targetTypeSpecified ? _devicePresence.forwardState.targetType : ForwardTargetType.NONE;
            }
        }

        public string TargetNumber
        {
            get
            {
                // Returns empty only when forwardState is null; a present forwardState with a null
                // targetNumber still yields null.
                return (_devicePresence != null && _devicePresence.forwardState != null)
                    ? _devicePresence.forwardState.targetNumber
                    : string.Empty;
            }
        }

        public bool IsForwarded
        {
            get
            {
                // The detailed routing state takes precedence, and the basic forwardState is
                // ignored whenever it exists.
                if (HasRoutingState)
                {
                    bool f = false;
                    if (_routingState.forwardRoutes != null)
                    {
                        // True if any destination in any forward route is selected.
                        f = _routingState.forwardRoutes
                            .Exists(route => route.destinations
                                .Exists(x => x.selected));
                    }

                    if (!f && _routingState.overflowRoutes != null)
                    {
                        // Holds true when at least one overflow route has a type other than NONE;
                        // only then are overflow selections counted.
                        bool noOverflowType = _routingState.overflowRoutes
                            .Exists(x => x.overflowType != OverflowType.NONE);
                        if (noOverflowType)
                        {
                            // Checks selected destinations in every overflow route, not only the
                            // typed ones. Example: if no forward destination is selected and the
                            // routes are [NONE with a selected destination, BUSY with none], the
                            // result is true.
                            bool o = _routingState.overflowRoutes
                                .Exists(route => route.destinations
                                    .Exists(x => x.selected));
                            f = o;
                        }
                    }

                    return f;
                }
                else
                    return _devicePresence.forwardState.type != BasicForwardType.NO_FORWARD;
            }
        }

        public bool IsOutOfService
        {
            // Enumerable.All returns true on an empty sequence, so an empty device list reports
            // out of service, while a null list reports false.
            get { return HasDeviceStates && _deviceStates.All(x => x.state == OperationalState.OUT_OF_SERVICE); }
        }

        public BasicForwardType ForwardType
        {
            get { return _devicePresence != null ? _devicePresence.forwardState.type : BasicForwardType.UNKNOWN; }
        }

        public PresenceInfo Presence { get; }

        public TelephonicAvailability TelephonicAvailability
        {
            get { return _telephonyAvailabillity.telephonicAvailability; }
        }

        public bool HasRoutingState
        {
            get { return _routingState != null; }
        }

        public bool HasPhoneState
        {
            get { return _phoneState != null; }
        }

        public bool HasDeviceStates
        {
            get { return _deviceStates != null; }
        }

        /// <summary>
        /// Empty when there is no routing state, no applied profile or no name. The comparison with
        /// "DEFAULT" is exact and case-sensitive, so "default" is returned unchanged.
        /// </summary>
        public string AppliedRoutingProfileName()
        {
            if (HasRoutingState)
            {
                if (_routingState.appliedProfile != null)
                {
                    if (string.IsNullOrEmpty(_routingState.appliedProfile.name))
                        return string.Empty;
                    return _routingState.appliedProfile.name.Equals("DEFAULT") ? "Default" : _routingState.appliedProfile.name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the localized label for the type of the destination whose deviceId matches
        /// currentDeviceId, rather than a number. The first presentation route with a match wins;
        /// if none matches, the raw device id is returned.
        /// </summary>
        public string CurrentRoutingDeviceNumber()
        {
            if (HasRoutingState)
            {
                string deviceId = _routingState.currentDeviceId;
                if (!string.IsNullOrEmpty(deviceId))
                {
                    if (_routingState.presentationRoutes != null)
                    {
                        foreach (PresentationRoute route in _routingState.presentationRoutes)
                        {
                            Destination currentDestination = route.destinations.FirstOrDefault(x => x.deviceId == deviceId);
                            if (currentDestination != null)
                            {
                                return GetDestinationTypeString(currentDestination.type);
                            }
                        }
                    }

                    return deviceId;
                }
            }

            return string.Empty;
        }

        public DestinationType RoutingForwardDestinationType
        {
            get
            {
                // Callers must check HasRoutingState first.
                if (!HasRoutingState)
                    throw new System.InvalidOperationException("Use ICS API properties!");

                if (_routingState.forwardRoutes != null)
                {
                    // Routes are scanned in list order, and the first selected destination found
                    // determines the result.
                    foreach (ForwardRoute forwardRoute in _routingState.forwardRoutes)
                    {
                        Destination d = forwardRoute.destinations.FirstOrDefault(x => x.selected);
                        if (d != null)
                        {
                            return d.type;
                        }
                    }
                }
                return DestinationType.UNKNOWN;
            }
        }

        public OverflowType RoutingOverflowType
        {
            get
            {
                // Returns the overflow type of the first route that has a selected destination,
                // which can itself be NONE; NONE is also returned when nothing is selected.
                if (!HasRoutingState)
                    throw new System.InvalidOperationException("Use ICS API properties!");

                if (_routingState.overflowRoutes != null)
                {
                    foreach (OverflowRoute forwardRoute in _routingState.overflowRoutes)
                    {
                        Destination d = forwardRoute.destinations.FirstOrDefault(x => x.selected);
                        if (d != null)
                        {
                            return forwardRoute.overflowType;
                        }
                    }
                }
                return OverflowType.NONE;
            }
        }

        public DestinationType RoutingOverflowDestinationType
        {
            get
            {
                if (!HasRoutingState)
                    throw new System.InvalidOperationException("Use ICS API properties!");

                if (_routingState.overflowRoutes != null)
                {
                    foreach (OverflowRoute route in _routingState.overflowRoutes)
                    {
                        // Same scan as RoutingOverflowType, but returns the destination's type;
                        // UNKNOWN means no overflow destination is selected.
                        Destination d = route.destinations.FirstOrDefault(x => x.selected);
                        if (d != null)
                        {
                            return d.type;
                        }
                    }
                }
                return DestinationType.UNKNOWN;
            }
        }


        public string RoutingOverflowDestinationNumber
        {
            get
            {
                if (!HasRoutingState)
                    throw new System.InvalidOperationException("Use ICS API properties!");

                if (_routingState.overflowRoutes != null)
                {
                    foreach (OverflowRoute route in _routingState.overflowRoutes)
                    {
                        // A selected destination with an empty number is skipped and the scan
                        // moves on. Example: route A's selected destination has no number and
                        // route B's has "200", so the result is "200".
                        Destination d = route.destinations.FirstOrDefault(x => x.selected);
                        if (d != null && !string.IsNullOrEmpty(d.number))
                        {
                            return d.number;
                        }
                    }
                }
                return string.Empty;
            }
        }

        public string RoutingForwardDestinationNumber
        {
            get
            {
                if (!HasRoutingState)
                    throw new System.InvalidOperationException("Use ICS API properties!");

                if (_routingState.forwardRoutes != null)
                {
                    foreach (ForwardRoute forwardRoute in _routingState.forwardRoutes)
                    {
                        // Unlike the overflow variant, the first selected destination ends the
                        // search even without a number. In that case the raw enum name of its type
                        // is returned, not the localized label.
                        Destination d = forwardRoute.destinations.FirstOrDefault(x => x.selected);
                        if (d != null)
                        {
                            return string.IsNullOrEmpty(d.number) ? d.type.ToString() : d.number;
                        }
                    }
                }
                return string.Empty;
            }
        }

        public string RoutingForwardDestinationName
        {
            get
            {
                if (!HasRoutingState)
                    throw new System.InvalidOperationException("Use ICS API properties!");

                if (_routingState.forwardRoutes != null)
                {
                    foreach (ForwardRoute forwardRoute in _routingState.forwardRoutes)
                    {
                        // A selected destination without information is skipped and later routes
                        // are tried. The first one with information returns, even when both names
                        // are empty.
                        Destination d = forwardRoute.destinations.FirstOrDefault(x => x.selected);
                        if (d != null)
                        {
                            if (d.information != null)
                            {
                                if (!string.IsNullOrEmpty(d.information.lastName))
                                    return string.Format("{0} {1}", d.information.lastName, d.information.firstName ?? string.Empty);
                                return d.information.firstName ?? string.Empty;
                            }
                        }
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Collects one number per destination type across all presentation routes, using only
        /// destinations that are both selected and acceptable.
        /// </summary>
        public Dictionary<DestinationType, string> GetRoutingPresentationRoutes()
        {
            if (!HasRoutingState)
                throw new System.InvalidOperationException("Use ICS API properties!");

            var dic = new Dictionary<DestinationType, string>();

            if (_routingState.presentationRoutes != null)
            {
                foreach (PresentationRoute route in _routingState.presentationRoutes)
                {
                    List<Destination> destinations = route.destinations.FindAll(x => x.selected && x.acceptable);

                    foreach (Destination destination in destinations)
                    {
                        // When number is empty, the value falls back to information.phoneNumber;
                        // it can still be null or empty if that is missing too.
                        string number = destination.number;
                        if (string.IsNullOrEmpty(number))
                        {
                            if (destination.information != null)
                            {
                                number = destination.information.phoneNumber;
                            }
                        }

                        // The first destination of each type wins; later duplicates are ignored
                        // instead of throwing on Add.
                        if (!dic.ContainsKey(destination.type))
                            dic.Add(destination.type, number);
                    }
                }
            }

            return dic;
        }

        /// <summary>
        /// Reports the media state of the first call only; further calls are ignored.
        /// </summary>
        public MediaState PhoneState
        {
            get
            {
                if (!HasPhoneState)
                    throw new System.InvalidOperationException("Use ICS API properties!");

                // A null call list, an empty list or a first call without callData all map to
                // UNKNOWN.
                if (_phoneState.calls == null)
                    return MediaState.UNKNOWN;

                var call = _phoneState.calls.FirstOrDefault();
                if (call == null || call.callData == null)
                    return MediaState.UNKNOWN;

                return call.callData.state;
            }
        }

        /// <summary>
        /// Exposes the underlying routing object, which is null when the short constructor was
        /// used.
        /// </summary>
        public RoutingState RoutingStateObject
        {
            get { return _routingState; }
        }

        public TelephonicState PhoneStateObject
        {
            get { return _phoneState; }
        }
        /// <summary>
        /// Set by the constructor from the first non-empty contact id; may be null and can be
        /// changed afterwards.
        /// </summary>
        public string UserId { get; set; }
    }
}

/*
 * Defines the event payload classes: ApiEvent holds the fields every event shares, the event name,
 * login name and version, and each subclass adds the data for one kind of event. Several
 * subclasses add nothing, so they differ from the base only by runtime type. ApiAlcUserId and
 * ApiApplicationName are standalone single-value wrappers that do not derive from ApiEvent. The
 * classes hold data only; nothing here reads eventName.
 */
using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiEvent
    {
        /// <summary>
        /// Nothing here checks that eventName agrees with the concrete subclass it sits on.
        /// </summary>
        public EventName eventName { get; set; }
        public string loginName { get; set; }
        public string version { get; set; }
    }

    public class ApiEventMessage : ApiEvent
    {
        public string text { get; set; }
    }

    public class ApiEventOnCallRemoved : ApiEvent
    {
        public string callRef { get; set; }
        public CallCause cause { get; set; }
        public string reason { get; set; }
        public string newDestination { get; set; }
        /// <summary>
        /// Per-device capability flags; the created and modified call events carry the same list
        /// type.
        /// </summary>
        public List<DeviceCapabilities> deviceCapabilities { get; set; }
    }

    public class ApiAlcUserId
    {
        public string AlcUserId { get; set; }
    }

    public class ApiApplicationName
    {
        public string applicationName { get; set; }
    }

    public class ApiEventOnCallCreated : ApiEvent
    {
        public string callRef { get; set; }
        public string requestId { get; set; }
        public CallCause cause { get; set; }
        public CallData callData { get; set; }
        public string initiator { get; set; }
        public List<Leg> legs { get; set; }
        public List<Participant> participants { get; set; }
        public List<DeviceCapabilities> deviceCapabilities { get; set; }
    }

    public class ApiEventOnCallModified : ApiEvent
    {
        public string callRef { get; set; }
        public CallCause cause { get; set; }
        public string previousCallRef { get; set; }
        public string replacedByCallRef { get; set; }
        public CallData callData { get; set; }
        public List<Leg> modifiedLegs { get; set; }
        public List<Leg> addedLegs { get; set; }
        public List<Leg> removedLegs { get; set; }
        public List<Participant> modifiedParticipants { get; set; }
        public List<Participant> addedParticipants { get; set; }
        /// <summary>
        /// Removed participants come as a single string, unlike added and modified ones, which are
        /// Participant lists.
        /// </summary>
        public string removedParticipantIds { get; set; }
        public List<DeviceCapabilities> deviceCapabilities { get; set; }
    }

    public class ApiEventOnChannelInformation : ApiEvent
    {
        public string text { get; set; }
    }

    /// <summary>
    /// The five ComRecord events and the summary event below carry no fields beyond the base.
    /// </summary>
    public class ApiEventOnComRecordCreated : ApiEvent
    {
    }

    public class ApiEventOnComRecordDeleted : ApiEvent
    {
    }

    public class ApiEventOnComRecordModified : ApiEvent
    {
    }

    public class ApiEventOnComRecordsAck : ApiEvent
    {
    }

    public class ApiEventOnComRecordsUnAck : ApiEvent
    {
    }

    public class ApiEventOnDeviceCapabilitiesModified : ApiEvent
    {
        /// <summary>
        /// Property name kept as it stands; it holds the per-device capability list.
        /// </summary>
        public List<DeviceCapabilities> deviceCapabilitieses { get; set; }
    }

    public class ApiEventOnDeviceStateModified : ApiEvent
    {
        public List<DeviceState> deviceStates { get; set; }
    }

    public class ApiEventOnEventSummaryUpdated : ApiEvent
    {
    }

    public class ApiEventOnRoutingManagementFailed : ApiEvent
    {
        public string loginName { get; set; }
    }

    public class ApiEventOnRoutingProfilesChanged : ApiEvent
    {
        public List<Profile> profiles { get; set; }
    }

    public class ApiEventOnRoutingStateChanged : ApiEvent
    {
        public string requestId { get; set; }
        public RoutingState routingState { get; set; }
    }

    public class ApiEventOnUserPresenceUpdated : ApiEvent
    {
        public string loginName { get; set; }
        public List<Presence> presences { get; set; }
    }

    public class ApiEventOnUserStateModified : ApiEvent
    {
        public UserState state { get; set; }
    }

    public class ApiEventUserInfoChanged : ApiEvent
    {
        public ApiUser user { get; set; }
    }
}

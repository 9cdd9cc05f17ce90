using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Routing snapshot; UserStatus compares its lists by reference, so replacing any list marks
    /// the state changed.
    /// </summary>
    public class RoutingState
    {
        /// <summary>
        /// Gets or Sets AppliedProfile
        /// </summary>
        public ProfileSummary appliedProfile { get; set; }
        /// <summary>
        /// Gets or Sets ActivableProfiles
        /// </summary>
        public List<ProfileSummary> activableProfiles { get; set; }
        /// <summary>
        /// Gets or Sets PresentationRoutes
        /// </summary>
        public List<PresentationRoute> presentationRoutes { get; set; }
        /// <summary>
        /// Gets or Sets ForwardRoutes
        /// </summary>
        public List<ForwardRoute> forwardRoutes { get; set; }
        /// <summary>
        /// Gets or Sets OverflowRoutes
        /// </summary>
        public List<OverflowRoute> overflowRoutes { get; set; }
        /// <summary>
        /// Gets or Sets AdvancedRoutes
        /// </summary>
        public List<AdvancedRoute> advancedRoutes { get; set; }
        /// <summary>
        /// Gets or Sets CurrentDeviceId
        /// </summary>
        public string currentDeviceId { get; set; }
    }
}

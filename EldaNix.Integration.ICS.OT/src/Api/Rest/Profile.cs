using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Profile
    /// </summary>
    public class Profile
    {
        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// Gets or Sets DefaultProfile
        /// </summary>
        public bool defaultProfile { get; set; }
        /// <summary>
        /// Gets or Sets Activable
        /// </summary>
        public bool activable { get; set; }
        /// <summary>
        /// Gets or Sets Removable
        /// </summary>
        public bool removable { get; set; }
        /// <summary>
        /// Gets or Sets Renameable
        /// </summary>
        public bool renameable { get; set; }
        /// <summary>
        /// Gets or Sets Updatable
        /// </summary>
        public bool updatable { get; set; }
        /// <summary>
        /// Gets or Sets PresentationRoutes
        /// </summary>
        public List<PresentationRoute> presentationRoutes { get; set; }
        /// <summary>
        /// Gets or Sets ForwardRoutes
        /// </summary>
        public List<ForwardRoute> forwardRoutes { get; set; }
        /// <summary>
        /// Gets or Sets CurrentDeviceId
        /// </summary>
        public string currentDeviceId { get; set; }
    }
}

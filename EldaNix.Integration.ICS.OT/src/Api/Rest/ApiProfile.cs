/*
 * Describes routing profiles as nested arrays: ApiProfiles holds profiles, each profile holds
 * presentation and forward routes, and each route is an ApiProfileDestinations holding
 * ApiProfileDestination entries. The flags on ApiProfile are plain booleans that nothing here
 * enforces.
 */
namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiProfileDestination
    {
        /// <summary>
        /// type is a plain string here, whereas the Destination class types it as DestinationType.
        /// </summary>
        public string type { get; set; }
        public string deviceId { get; set; }
        public string number { get; set; }
        public bool acceptable { get; set; }
        public bool selected { get; set; }
    }

    public class ApiProfileDestinations
    {
        public ApiProfileDestination[] destinations { get; set; }
    }

    public class ApiProfile
    {
        public string id { get; set; }
        public string name { get; set; }
        public bool defaultProfile { get; set; }
        public bool activable { get; set; }
        public bool removable { get; set; }
        public bool renameable { get; set; }
        public bool updatable { get; set; }
        public ApiProfileDestinations[] presentationRoutes { get; set; }
        public ApiProfileDestinations[] forwardRoutes { get; set; }
        public string currentDeviceId { get; set; }
    }

    public class ApiProfiles
    {
        public ApiProfile[] profiles { get; set; }
    }
}

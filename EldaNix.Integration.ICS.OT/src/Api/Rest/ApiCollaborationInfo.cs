/*
 * Data type with three flags that say whether collaboration, privacy and sharing are enabled.
 */
namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiCollaborationInfo
    {
        public bool collaborationEnabled { get; set; }
        public bool privacyEnabled { get; set; }
        public bool sharingEnabled { get; set; }
    }
}

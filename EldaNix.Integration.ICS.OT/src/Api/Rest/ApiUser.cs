/*
 * Holds a user's profile as settable properties: names, phones, e-mail addresses, login and
 * messaging ids, and language and type strings, plus device, right, collaboration and dialing-rule
 * objects. The devices list uses DeviceEx, so each device carries its operational state.
 */
using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiUser
    {
        public string companyPhone { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string email { get; set; }
        public string loginName { get; set; }
        public string collaborationId { get; set; }
        public string guiLanguage { get; set; }
        public string personalMobile { get; set; }
        public string personalPhone { get; set; }
        public string companyEmail { get; set; }
        public string instantMessagingId { get; set; }
        public string type { get; set; }
        public List<DeviceEx> devices { get; set; }
        public List<UserRight> apiRights { get; set; }
        public List<ApplicationRight> applicationRights { get; set; }
        public ApiCollaborationInfo collaborationInfo { get; set; }
        /// <summary>
        /// Nested ApiDialingRule, which holds its own list of exception rules.
        /// </summary>
        public ApiDialingRule dialingRule { get; set; }
        public string vcardPath { get; set; }
    }
}

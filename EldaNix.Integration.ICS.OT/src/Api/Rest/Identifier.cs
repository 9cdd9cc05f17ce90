using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Represents an identifier.  At least one must be filled: loginName, phoneNum, instantMessagingId
    /// </summary>
    public class Identifier
    {
        /// <summary>
        /// User login name (used as unique identifier by RCS)
        /// </summary>
        /// <value>User login name (used as unique identifier by RCS)</value>
        public string loginName { get; set; }

        /// <summary>
        /// telephone number
        /// </summary>
        /// <value>telephone number</value>
        public string phoneNumber { get; set; }

        /// <summary>
        /// Identifier for Instant messaging client
        /// </summary>
        /// <value>Identifier for Instant messaging client</value>
        public string instantMessagingId { get; set; }
    }
}

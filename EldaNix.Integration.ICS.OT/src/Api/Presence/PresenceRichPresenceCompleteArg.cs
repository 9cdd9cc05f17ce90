/*
 * Event args for a rich presence result. Besides what the base class takes, they carry a user id,
 * a phone number and whether the session was found not logged in.
 */
using EldaNix.Integration.ICS.OT.IcsPresence;

namespace EldaNix.Integration.ICS.OT.Api.Presence
{
    public class PresenceRichPresenceCompleteArg : PresencePresenceCompleteArg
    {
        private readonly string _userId;
        private readonly string _phoneNumber;
        private readonly bool _notLoggedIn;

        public PresenceRichPresenceCompleteArg(
            bool success, object userState, string userId, string phoneNumber,
            DevicePresence devicePresence, bool notLoggedIn)
            : base(success, devicePresence, userState)
        {
            _userId = userId;
            _phoneNumber = phoneNumber;
            _notLoggedIn = notLoggedIn;
        }

        /// <summary>
        /// Short form with empty strings for both ids, no device presence and NotLoggedIn false.
        /// </summary>
        public PresenceRichPresenceCompleteArg(bool success, object userState)
            : this(success, userState, string.Empty, string.Empty, null, false)
        {
        }


        public bool NotLoggedIn
        {
            get { return _notLoggedIn; }
        }

        public string UserId
        {
            get { return _userId; }
        }

        public string PhoneNumber
        {
            get { return _phoneNumber; }
        }
    }
}

/*
 * Adapts an asynchronous presence service proxy to the IIcsPresence contract. The two query
 * methods build requests from the session's framework session id and a list of phone-number
 * contacts, then send them without waiting. Init connects the proxy's completion events to two
 * private handlers. Each handler turns a result into a success flag, a not-logged-in flag and
 * device presence data, then raises RichPresenceReceived or TelephonicAvailabilityReceived through
 * TriggerEvent. Init therefore has to run before any query, or completions never become events.
 * Url passes straight through to the proxy, so the endpoint can change after construction.
 */
#region Using Directives

using System;
using System.Linq;
using EldaNix.Integration.ICS.OT.IcsPresence;


#endregion

namespace EldaNix.Integration.ICS.OT.Api.Presence
{

    public class IcsPresence : IIcsPresence
    {
        #region Member Variables

        /// <summary>
        /// Proxy shared by both queries; its completion events are the only path by which results
        /// reach this class's events.
        /// </summary>
        private readonly IIcsPresenceService _icsPresenceService;

        #endregion // Member Variables

        #region Constructor

        public IcsPresence(IIcsPresenceService icsPresenceService)
        {
            _icsPresenceService = icsPresenceService;
        }

        #endregion // Constructor

        #region Public Interface

        #region Methods

        #region IPresence Members

        /// <summary>
        /// The lambdas are never unsubscribed, so calling Init twice makes every completion raise
        /// its event twice.
        /// </summary>
        public void Init()
        {	
            _icsPresenceService.getRichPresenceCompleted +=
                (sender, e) => HandleRichPresenceComplete(e);
            _icsPresenceService.getTelephonicAvailabilityCompleted +=
                (sender, e) => HandleTelephonicAvailabilityComplete(e);
        }

        /// <summary>
        /// phoneNumbers must not be null: Select throws ArgumentNullException on the calling thread
        /// before anything is sent. An empty array still sends a request with no contacts.
        /// </summary>
        public void QueryRichPresence(IIcsSession session, string loginName, string[] phoneNumbers, object userState)
        {
            // A null userState is replaced by a new GUID string, so each pending call carries a
            // distinct, non-null state that comes back as UserState in the event args.
            _icsPresenceService.getRichPresenceAsync(
                new getRichPresenceRequest
                {
                    fwSessionId = session.FrameworkSessionId,
                    loginName = loginName,
                    contact = phoneNumbers.Select(
                        phoneNumber => new ContactId { type = ContactIdType.PHONE_NUMBER, value = phoneNumber}).ToArray()
                }, userState ?? Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Same request shape as QueryRichPresence, but answered through
        /// getTelephonicAvailabilityCompleted and raised as TelephonicAvailabilityReceived.
        /// </summary>
        public void QueryTelephonicPresence(IIcsSession session, string loginName, string[] phoneNumbers, object userState)
        {
            _icsPresenceService.getTelephonicAvailabilityAsync(
                new getTelephonicAvailabilityRequest()
                {
                    fwSessionId = session.FrameworkSessionId,
                    loginName = loginName,
                    contact = phoneNumbers.Select(
                        phoneNumber => new ContactId { type = ContactIdType.PHONE_NUMBER, value = phoneNumber }).ToArray()
                }, userState ?? Guid.NewGuid().ToString());
        }

        #endregion

        #endregion // Methods

        #region Events

        #region IPresence Members

        public event EventHandler<PresenceCompleteArg> LoginCompleted;
        public event EventHandler<PresenceCompleteArg> LogoutCompleted;
        public event EventHandler<PresenceRichPresenceCompleteArg> RichPresenceReceived;
        public event EventHandler<PresenceTelephonicAvailabilityCompleteArg> TelephonicAvailabilityReceived;

        #endregion

        #endregion // Events

        #region Properties

        #region IPresence Members

        public string Url
        {
            get { return _icsPresenceService.Url; }
            set { _icsPresenceService.Url = value; }
        }

        #endregion

        #endregion // Properties

        #endregion // Public Interface

        #region Private Interface

        #region Methods

        /// <summary>
        /// An empty catch swallows every error, including handler exceptions. On success, a null
        /// basicRoutingState or telephonicAvailability array is treated as empty.
        /// </summary>
        private void HandleRichPresenceComplete(getRichPresenceCompletedEventArgs presenceArg)
        {
            getRichPresenceResponse response = null;
            DevicePresence devicePresence = null;

            try
            {
                bool hasFailed = (presenceArg.Error != null);
                // Error is checked first, so Result is read only when the call did not fail.
                // Success also needs a SUCCESS code and a presence array, even an empty one.
                bool success = !hasFailed
                               && presenceArg.Result.resultCode == ResultCode.SUCCESS
                               && presenceArg.Result.presence != null;

                if (success)
                {
                    response = presenceArg.Result;
                    // Only the first presence entry is kept; an empty array yields a null
                    // ImPresence.
                    var presenceInfo = new PresenceInfo
                                           {
                                               ImPresence = response.presence.FirstOrDefault()
                                           };
                    // Takes the first routing state and the first telephonic availability; each is
                    // null when its array is null or empty.
                    devicePresence = new DevicePresence(
                        FirstOrDefaultOf(response.basicRoutingState),
                        FirstOrDefaultOf(response.telephonicAvailability),
                        presenceInfo);
                }

                // Not logged in means a transport error, or a server rejection of the framework
                // session id; other failure codes leave it false.
                bool notLoggedIn = hasFailed || (presenceArg.Result.resultCode ==
                                            ResultCode.ERROR_BAD_FRAMEWORK_SESSION_IDENTIFIER);
                // The first routing state's contactId becomes both UserId and PhoneNumber of the
                // event args. It stays null on failure or when no routing state came back.
                var loginName = (response != null && response.basicRoutingState != null
                                 && response.basicRoutingState.Length != 0)
                    ? response.basicRoutingState[0].contactId
                    : null;

                TriggerEvent(RichPresenceReceived,
                             new PresenceRichPresenceCompleteArg(success, presenceArg.UserState,
                                                                 loginName, loginName,
                                                                 devicePresence, notLoggedIn));
            }
            catch
            {
            }
        }

        private void HandleTelephonicAvailabilityComplete(getTelephonicAvailabilityCompletedEventArgs e)
        {
            getTelephonicAvailabilityResponse response = null;
            // Starts empty, so a failed call still raises the event with a zero-length array
            // instead of null.
            var telephonicAvailabilities = new System.Collections.Generic.List<DevicePresence>();

            try
            {
                bool hasFailed = (e.Error != null);
                bool success = !hasFailed
                               && e.Result.resultCode == ResultCode.SUCCESS
                               && e.Result.telephonicAvailability != null;

                if (success)
                {
                    response = e.Result;

                    // Builds one DevicePresence per returned availability, carrying only that
                    // availability; routing state and presence info stay null.
                    telephonicAvailabilities.AddRange(
                        from telephonicAvailability in response.telephonicAvailability
                        select new DevicePresence(
                            null,
                            telephonicAvailability, null));
                }

                bool notLoggedIn = hasFailed ||
                                   (e.Result.resultCode == ResultCode.ERROR_BAD_FRAMEWORK_SESSION_IDENTIFIER);
                TriggerEvent(TelephonicAvailabilityReceived,
                             new PresenceTelephonicAvailabilityCompleteArg(success, e.UserState,
                                                                           telephonicAvailabilities.ToArray(),
                                                                           notLoggedIn));
            }
            catch
            {
            }


        }

        /// <summary>
        /// The handler arrives as a parameter value, so the delegate checked for null is the same
        /// one invoked.
        /// </summary>
        private void TriggerEvent<TArg>(EventHandler<TArg> handler, TArg arg) where TArg : PresenceCompleteArg
        {
            if (handler != null)
            {
                handler(this, arg);
            }
        }

        /// <summary>
        /// Returns default(T) for a null or empty array; for example, {a, b} gives a.
        /// </summary>
        private static T FirstOrDefaultOf<T>(T[] items)
        {
            return items != null ? items.FirstOrDefault() : default(T);
        }

        #endregion // Methods

        #endregion // Private Interface
    }
}

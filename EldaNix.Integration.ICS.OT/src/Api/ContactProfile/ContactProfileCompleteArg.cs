/*
 * Event payloads for contact-profile lookups. One carries the outcome, the caller's state, the
 * found profiles and whether the session was rejected; the other carries the phone numbers
 * reported as invalid. Both carry the lookup purpose.
 */
using System;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Integration.ICS.OT.Api.ContactProfile
{
    public class ContactProfileCompleteArg : EventArgs
    {
        public ContactProfileCompleteArg(bool success, object userState, ContactProfile[] contactProfiles, bool notLoggedIn, PresenceLookupPurpose purpose)
        {
            Purpose = purpose;
            Success = success;
            UserState = userState;
            Contacts = contactProfiles;
            NotLoggedIn = notLoggedIn;
        }

        public bool Success { get; }

        public object UserState { get; }

        /// <summary>
        /// Null on the REST failure paths. The service-client path always supplies an array, which
        /// is empty when nothing matched.
        /// </summary>
        public ContactProfile[] Contacts { get; }

        public bool NotLoggedIn { get; }

        public PresenceLookupPurpose Purpose { get; }
    }

    public class ContactProfileInvalidPhoneNumberCompleteArg : EventArgs
    {
      public string[] InvalidPhoneNumbers { get; }
      public PresenceLookupPurpose Purpose { get; }

      public ContactProfileInvalidPhoneNumberCompleteArg(string[] invalidPhoneNumbers, PresenceLookupPurpose purpose = PresenceLookupPurpose.None)
      {
        InvalidPhoneNumbers = invalidPhoneNumbers;
        Purpose = purpose;
      }
    }
}

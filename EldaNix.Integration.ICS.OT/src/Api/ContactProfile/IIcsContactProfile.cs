/*
 * Contract for asynchronous contact-profile lookup by phone number. Results come back through the
 * two events rather than as return values, and Init prepares the implementation before any lookup.
 */
using System;

namespace EldaNix.Integration.ICS.OT.Api.ContactProfile
{
  public interface IIcsContactProfile
  {
    #region Methods
    void GetContactProfile(IIcsSession session, string[] phoneNumbers, object userState);
    void Init();
    #endregion Methods

    #region Properties
    string Url { get; set; }
    #endregion Properties

    #region Events
    event EventHandler<ContactProfileCompleteArg> ContactProfileReceived;
    event EventHandler<ContactProfileInvalidPhoneNumberCompleteArg> InvalidPhoneNumbersReceived;
    #endregion Events
  }
}

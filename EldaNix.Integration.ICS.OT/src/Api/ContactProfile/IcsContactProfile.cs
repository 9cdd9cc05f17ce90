/*
 * Looks up contact profiles by phone number through an injected service client and turns each
 * asynchronous completion into events. GetContactProfile sends a request carrying the framework
 * session id and the caller's state. The completion handler, wired by Init, maps the returned
 * profiles and sorts them into conversation contacts and invalid numbers. It then raises
 * InvalidPhoneNumbersReceived, when there are any, before ContactProfileReceived. Init must run
 * before lookups, or completions are never handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EldaNix.Integration.ICS.OT.IcsContactProfile;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Integration.ICS.OT.Api.ContactProfile
{
  public class IcsContactProfile : IIcsContactProfile
  {
    public event EventHandler<ContactProfileCompleteArg> ContactProfileReceived;
    public event EventHandler<ContactProfileInvalidPhoneNumberCompleteArg> InvalidPhoneNumbersReceived;

    private readonly IIcsContactProfileService _icsContactProfileService;

    public IcsContactProfile(IIcsContactProfileService icsContactProfileService)
    {
      _icsContactProfileService = icsContactProfileService;
    }

    private void TriggerEvent<TArg>(EventHandler<TArg> handler, TArg arg) where TArg : ContactProfileCompleteArg
    {
      if (handler != null)
      {
        handler(this, arg);
      }
    }

    private void TriggerErrorEvent<TArg>(EventHandler<TArg> handler, TArg arg) where TArg : ContactProfileInvalidPhoneNumberCompleteArg
    {
      if (handler != null)
      {
        handler(this, arg);
      }
    }

    /// <summary>
    /// Each call adds another handler, so calling Init twice handles every completion twice.
    /// </summary>
    public void Init()
    {
      _icsContactProfileService.getContactProfileCompleted += (sender, e) => HandleContactProfileComplete(e);
    }

    private void HandleContactProfileComplete(getContactProfileCompletedEventArgs e)
    {
      // Profiles are mapped only when there is no error, a result exists, its code is zero and it
      // has a profile array.
      bool success = (e.Error == null) && (e.Result != null) && (e.Result.resultCode == 0) && (e.Result.profile != null);
      List<ContactProfile> contactProfiles = new List<ContactProfile>();
      List<string> invalidNumbers = new List<string>();

      if (success)
      {
        foreach (var p in e.Result.profile)
        {

            var profile = new ContactProfile();

            if (p.collaborationId != null) profile.CollaborationId = p.collaborationId;
            if (p.contactId != null) profile.ContactId = p.contactId;
            if (p.email != null) profile.Email = p.email;
            if (p.firstName != null) profile.FirstName = p.firstName;
            if (p.guiLanguage != null) profile.GuiLangage = p.guiLanguage;
            // Only ICM becomes Conversation. Any other type, or a missing one, leaves None, and
            // the profile then counts as an invalid number below.
            if (p.userTypeSpecified) profile.Type = p.userType == UserType.ICM ? ContactProfile.UserType.Conversation : ContactProfile.UserType.None;
            if (p.loginName != null) profile.LoginName = p.loginName;
            if (p.officePhone != null) profile.OfficePhone = p.officePhone;
            if (p.salutationSpecified) profile.Salutation = p.salutation.ToString();
            if (p.name != null) profile.SurName = p.name;
            if (p.timezone != null) profile.Timezone = p.timezone;
            if (p.tuiLanguage != null) profile.TuiLanguage = p.tuiLanguage;

          // Conversation profiles are returned as contacts. Each other profile adds its ContactId
          // to the invalid-number list, once and only when it is non-empty.
          if (profile.Type == ContactProfile.UserType.Conversation)
          {
            if (!contactProfiles.Contains(profile)) contactProfiles.Add(profile);
          }
          else
          {
            if (!string.IsNullOrEmpty(profile.ContactId) && !invalidNumbers.Contains(profile.ContactId)) invalidNumbers.Add(profile.ContactId);
          }
        }
      }
      
      // The cast throws unless the caller passed an IcsApi.ContactProfileUserState to
      // GetContactProfile; its Tag and Purpose go into the event.
      IcsApi.ContactProfileUserState userState = (IcsApi.ContactProfileUserState)e.UserState;
      // If the call succeeded but Result is null, this is not treated as a session error.
      bool notLoggedIn = (e.Error != null) 
        || (e.Result != null && e.Result.resultCode == ResultCode.ERROR_BAD_FRAMEWORK_SESSION_IDENTIFIER);

      // Only single-number dialog lookups scan the result comment for rejected numbers, and only
      // when the call itself returned without error.
      if( ( userState.Purpose == PresenceLookupPurpose.SinglePhoneNumberDialog ) && ! ( e.Error != null ) && ( e.Result != null ) && ! string.IsNullOrEmpty( e.Result.comment ) )
      {
          string[] invalidPhoneNumbers;
          if ( ParseResponseComment( e.Result.comment, out invalidPhoneNumbers ) )
          {
            foreach (string phoneNumber in invalidPhoneNumbers)
            {
              if (!invalidNumbers.Contains(phoneNumber)) invalidNumbers.Add(phoneNumber);
            }
          }
      }

      // The invalid-number event is raised first, with Purpose None. ContactProfileReceived
      // follows on every completion, whether it succeeded or not.
      if (invalidNumbers.Count > 0) TriggerErrorEvent(InvalidPhoneNumbersReceived, new ContactProfileInvalidPhoneNumberCompleteArg(invalidNumbers.ToArray()));
      TriggerEvent(ContactProfileReceived, new ContactProfileCompleteArg(success, userState.Tag, contactProfiles.ToArray(), notLoggedIn, userState.Purpose));

    }

    /// <summary>
    /// Splits on parentheses and keeps the first field of each piece that has exactly two
    /// comma-separated fields, with quotes removed and spaces trimmed. For example, "bad ('123',
    /// x)" gives the pieces "bad " and "'123', x", which yields 123. Returns false only when there
    /// is no "("; otherwise it returns true, even with an empty array.
    /// </summary>
    private bool ParseResponseComment(string comment, out string[] invalidPhoneNumbers)
    {
        invalidPhoneNumbers = new string[0];
        if (!comment.Contains("(")) return false;

        var invalidNumbers = new List<string>();

        // Get everthing between ( and ) ...
        var separators = new[] { '(', ')' };
        var entries = comment.Split(separators, StringSplitOptions.RemoveEmptyEntries);

        if (entries.Length > 0)
        {
            foreach (var line in entries)
            {
                if (line.Contains(","))
                {
                    var params_ = line.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (params_.Length == 2)
                    {
                        var phoneNumber = params_[0].Replace("'", "").Trim();
                        if (!invalidNumbers.Contains(phoneNumber)) invalidNumbers.Add(phoneNumber);
                    }
                }
            }
        }

        if (invalidNumbers.Count > 0) invalidPhoneNumbers = invalidNumbers.ToArray();
        return true;
    }
    /// <summary>
    /// Returns without a request or an event when no numbers are given. Otherwise one request
    /// carries every number as a phone-number contact id, with a mask asking for login name, first
    /// name, name and user type.
    /// </summary>
    public void GetContactProfile(IIcsSession session, string[] phoneNumbers, object userState)
    {
      if ((phoneNumbers == null) || (phoneNumbers.Length == 0)) return;

      var request = new getContactProfileRequest
      {
        fwSessionId = session.FrameworkSessionId,
        contactId = phoneNumbers.Select(phoneNumber => new ContactId
          {
            type = ContactIdType.PHONE_NUMBER, value = phoneNumber
          })
          .ToArray(),

        mask = new ProfileMask
        {
          loginNameSpecified = true,
          loginName = true,
          firstNameSpecified = true,
          firstName = true,
          nameSpecified = true,
          name = true,
          userTypeSpecified = true,
          userType = true
        }
      };

      System.Diagnostics.Trace.WriteLine(string.Format("GetContactProfile()::uState:{0}", userState??"NULL"));
      // The result arrives later through the completion handler wired by Init.
      _icsContactProfileService.getContactProfileAsync(request, userState);
    }

    public string Url 
    { 
      get 
      { 
        return _icsContactProfileService.Url;  
      } 

      set 
      {
        _icsContactProfileService.Url = value;
      } 
    }
  }
}

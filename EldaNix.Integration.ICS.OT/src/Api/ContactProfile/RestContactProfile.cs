// ReSharper disable RedundantUsingDirective
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using EldaNix.Extensions;
using EldaNix.Integration.ICS.OT.Api.Rest;
using System.Diagnostics;
using EldaNix.Operator.Interfaces.Enums;
using System.Linq;
// ReSharper restore RedundantUsingDirective

namespace EldaNix.Integration.ICS.OT.Api.ContactProfile
{
  /// <summary>
  /// Answers contact-profile lookups from an in-memory cache of REST users rather than from
  /// per-request calls. Init builds the Logins and Users URLs from ApiSessionDetails and fills the
  /// cache on a thread-pool thread. A lookup resolves each phone number to a login name by company
  /// phone, then to the cached user, and raises ContactProfileReceived synchronously on the
  /// caller's thread. ApiSessionDetails and Cookies must be set before Init.
  /// </summary>
  public class RestContactProfile : IRestContactProfile
  {
    /// <summary>
    /// Servers whose major product version parses to at least this value get the request filter
    /// appended to the logins URL.
    /// </summary>
    private const int RequestFilterSupportVersion = 11;
    /// <summary>
    /// Combined bits become a comma-separated apiRights list in GetRequestFilter.
    /// </summary>
    [Flags]
    private enum UserRights
    {
      None = 0x00,
      TelephonyBasic = 0x01,
      TelephonyAdvanced = 0x02,
      BusinessCommunications = 0x04,
      Desktop = 0x08,
      Nomadic = 0x10,
      NomadicGsm = 0x20,
      NomadicSip = 0x40
    }

    [Flags]
    private enum UserType
    {
      None = 0x00,
      Standard = 0x01,
      Multimedia = 0x02
    }

    /// <summary>
    /// Pairs the caller's lookup state with the requested numbers.
    /// </summary>
    private class UserState
    {
        public UserState() { }

        public IcsApi.ContactProfileUserState ContactProfileUserState { get; set; }
        public string[] PhoneNumbers { get; set; }

    }

    private ApiLogins _apiLogins;
    /// <summary>
    /// Cached users keyed by login name. Every read and write locks on this dictionary, because
    /// GetLogins fills it on a pool thread.
    /// </summary>
    private readonly Dictionary<string, ApiUser> _users;
    private string _loginUrl;
    private string _usersUrl;

    /// <summary>
    /// Starts signalled so the first request passes. GetJsonFromUrl takes it before each HTTP call
    /// and sets it again afterwards, so requests from this instance run one at a time.
    /// </summary>
    private readonly AutoResetEvent _requestTrigger = new AutoResetEvent(true);

    public event EventHandler<ContactProfileCompleteArg> ContactProfileReceived;
    public event EventHandler<ContactProfileInvalidPhoneNumberCompleteArg> InvalidPhoneNumbersReceived;
    public event EventHandler<ApiUsersEventArgs> UsersCollected;

    #region Constructor
    public RestContactProfile()
    {
      _users = new Dictionary<string, ApiUser>();
      _loginUrl = string.Empty;
      _usersUrl = string.Empty;
    }
    #endregion
    #region Properties

    public string Url { get; set; }
    public ApiSessionDetails ApiSessionDetails { get; set; }
    public CookieCollection Cookies { get; set; }

    #endregion

    /// <summary>
    /// Scans the cache linearly and returns null when the login name is absent.
    /// </summary>
    public ApiUser GetUser(string loginName)
    {
      if (_users == null) return null;
      lock (_users)
      {
        return _users.FirstOrDefault(x => x.Key == loginName).Value;
      }
    }

    /// <summary>
    /// Copies each matching device's state onto the cached user's device objects in place. Devices
    /// without a matching deviceId keep their state, and an unknown login or a user without devices
    /// changes nothing. The nested GetUser lock is re-entered on the same thread.
    /// </summary>
    public void UpdateDeviceState(string loginName, List<DeviceState> deviceStates)
    {
      if (_users == null || deviceStates == null) return;

      lock (_users)
      {
        var user = GetUser(loginName);
        if (user?.devices == null) return;

        foreach (var device in user.devices)
        {
          var updatedDevice = deviceStates.FirstOrDefault(x => x.deviceId == device.id);
          if (updatedDevice == null) continue;

          device.state = updatedDevice.state;
        }
      }
    }

    public void GetContactProfile(IIcsSession session, string[] phoneNumbers, object userState)
    {
        // Any other state type returns without raising an event.
        if ( !( userState is IcsApi.ContactProfileUserState ) ) return;
        var uState = new UserState { ContactProfileUserState = (IcsApi.ContactProfileUserState)userState, PhoneNumbers = phoneNumbers };

        // An empty login URL means Init found no session details or no Logins service, so the
        // lookup fails at once.
        if (!string.IsNullOrEmpty(_loginUrl))
        {
            SanitizeCookies();

            // The cache is filled asynchronously after Init, so a lookup that runs before
            // GetLogins finishes fails with no contacts.
            if (_users == null || _users.Count == 0)
            {
                OnContactProfileReceived(false, uState.ContactProfileUserState.Purpose, null, uState.ContactProfileUserState.Tag);
            }
            else
            {
                var users = new List<ApiUser>(phoneNumbers.Length);
                lock (_users)
                {
                    foreach (var phoneNumber in phoneNumbers)
                    {
                        try
                        {
                            // Continue upon empty values.
                            if (string.IsNullOrEmpty(phoneNumber))
                            {
                                continue;
                            }

                            // Numbers resolve through the user's company phone to a login name,
                            // then to the cached user. Numbers with no exact match are skipped.
                            var key = GetLoginName(phoneNumber);
                            if (!string.IsNullOrEmpty(key))
                            {
                                var user = _users.FirstOrDefault(x => x.Key == key).Value;
                                if (user != null)
                                {
                                    users.Add(user);
                                }
                            }
                        }
                        catch { }
                    }
                }

                // Success needs at least one resolved user. For example, three numbers of which
                // one matches give success with one profile.
                if (users.Count > 0)
                {
                    var profiles = ToContactProfiles(users);
                    OnContactProfileReceived(true, uState.ContactProfileUserState.Purpose, profiles.ToArray(), uState.ContactProfileUserState.Tag);
                }
                else
                {
                    OnContactProfileReceived(false, uState.ContactProfileUserState.Purpose, null, uState.ContactProfileUserState.Tag);
                }
            }
        }
        else
        {
            OnContactProfileReceived(false, uState.ContactProfileUserState.Purpose, null, uState.ContactProfileUserState.Tag);
        }

    }

    /// <summary>
    /// Returns an empty string when no user has this office phone; a user with a null companyPhone
    /// never matches.
    /// </summary>
    private string GetLoginName(string phoneNumber)
    {
      string result;
      try
      {
        var user = _users.Values.FirstOrDefault(x => string.Equals(x.companyPhone, phoneNumber));
        result = user != null ? user.loginName : string.Empty;
      }
      catch { result = string.Empty; }

      return result;
    }
    /// <summary>
    /// Clears each cookie's Path. This runs before every lookup and every request.
    /// </summary>
    private void SanitizeCookies()
    {
      foreach (var cookie in Cookies)
      {
        ((Cookie)cookie).Path = string.Empty;
      }
    }
    /// <summary>
    /// Builds a query string such as
    /// "?type=STANDARD,MULTIMEDIA&amp;apiRights=TELEPHONY_BASIC,DESKTOP" for Standard|Multimedia
    /// with TelephonyBasic|Desktop. Rights are appended in enum order and separated by commas; with
    /// no type and no rights the result is empty.
    /// </summary>
    private static string GetRequestFilter(UserType type, UserRights rights)
    {
      var stringBuilder = new StringBuilder();
      var queried = false;
      var isTeleworker = false;

      if ((type & UserType.Standard) == UserType.Standard)
      {
        // Append the get string first, since its always the same.
        // if the request returns an error, this part can be omitted.
        stringBuilder.Append("type=STANDARD");
        queried = true;
      }

      if ((type & UserType.Multimedia) == UserType.Multimedia)
      {
        // Append the get string first, since its always the same.
        // if the request returns an error, this part can be omitted.
        stringBuilder.Append(queried ? ",MULTIMEDIA" : "type=MULTIMEDIA");
        queried = true;
      }

      // The rights separator is only added after a type clause.
      if (queried && rights != UserRights.None) stringBuilder.Append("&apiRights=");

      // Telework can be requested explicitly.
      if ((rights & UserRights.TelephonyBasic) == UserRights.TelephonyBasic)
      {
        isTeleworker = true;
        stringBuilder.Append("TELEPHONY_BASIC");
      }
      if ((rights & UserRights.TelephonyAdvanced) == UserRights.TelephonyAdvanced)
      {
        // Teleworker is out. We request this right explicitly and 
        // not by requesting either nomadic right.
        if(isTeleworker) stringBuilder.Append(",");
        stringBuilder.Append("TELEPHONY_ADVANCED");
        isTeleworker = true;
      }
      if ((rights & UserRights.BusinessCommunications) == UserRights.BusinessCommunications)
      {
        // Teleworker is out. We request this right explicitly and 
        // not by requesting either nomadic right.
        if (isTeleworker) stringBuilder.Append(",");
        stringBuilder.Append("BUSINESS_COMMUNICATIONS");
        isTeleworker = true;
      }

      // Nomad can be requested explicitly.
      if ((rights & UserRights.Desktop) == UserRights.Desktop)
      {
        if (isTeleworker) stringBuilder.Append(",");
        stringBuilder.Append("DESKTOP");
        isTeleworker = true;
      }
      if ((rights & UserRights.Nomadic) == UserRights.Nomadic)
      {
        if (isTeleworker) stringBuilder.Append(",");
        stringBuilder.Append("NOMADIC");
        isTeleworker = true;
      }
      if ((rights & UserRights.NomadicGsm) == UserRights.NomadicGsm)
      {
        if (isTeleworker) stringBuilder.Append(",");
        stringBuilder.Append("NOMADIC_GSM");
        isTeleworker = true;
      }
      if ((rights & UserRights.NomadicSip) == UserRights.NomadicSip)
      {
        if (isTeleworker) stringBuilder.Append(",");
        stringBuilder.Append("NOMADIC_SIP");
      }

      if(stringBuilder.Length > 0) stringBuilder.Insert(0, "?");
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Runs on a pool thread started by Init. It empties the cache, fetches the login list, then
    /// fetches each user from the Users URL by login and caches it under its login name, ignoring
    /// duplicates. The first exception while handling a user stops the loop and keeps the users
    /// cached so far. Any other exception is only traced.
    /// </summary>
    private void GetLogins(object o)
    {
      try
      {
        lock (_users)
        {
          _users.Clear();
        }
        SanitizeCookies();

        var requestFilter = string.Empty;
        var apiInfo = IcsFactory.Instance.Api.ServerInfo;
        // Only the part of the major version before the first dot is parsed; for example "12.1"
        // gives 12, which meets the threshold.
        var versions = apiInfo?.serverInfo?.productVersion?.major.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        if (versions != null && versions.Length > 0)
        {
          int version;
          if (int.TryParse(versions[0], out version))
          {
            // Both arguments are None here, so the filter is empty and the logins URL is used
            // unchanged.
            if (version >= RequestFilterSupportVersion) requestFilter = GetRequestFilter(UserType.None, UserRights.None);
          }
        }

        var json = GetJsonFromUrl(_loginUrl + requestFilter);
        if (!string.IsNullOrEmpty(json))
        {
          _apiLogins = json.FromJson<ApiLogins>();
          DebugOutput("Got {0} logins...", _apiLogins?.loginNames?.Length ?? 0);

          if (_apiLogins?.loginNames?.Length > 0)
          {
            lock (_apiLogins)
            {
              foreach (var login in _apiLogins.loginNames)
              {
                try
                {
                  var url = string.Format("{0}/{1}", _usersUrl, login);
                  json = GetJsonFromUrl(url);
                  if (!string.IsNullOrEmpty(json))
                  {
                    var user = json.FromJson<ApiUser>();
                    if (user == null) continue;

                    lock (_users)
                    {
                      if (!_users.ContainsKey(user.loginName)) _users.Add(user.loginName, user);
                    }
                  }
                }
                catch (Exception e)
                {
                  DebugOutput("Error retrieving user data: {0}", e.Message);
                  break;
                }
              }

              DebugOutput("{0} OpenTouch users cached...", _users.Count);
            }

            // Fire this when the user dictionary has been populated...
            lock (_users)
            {
              // UsersCollected fires only when at least one user was cached, and it passes a new
              // list of the cached user objects.
              if (_users.Any())
              {
                UsersCollected?.Invoke(this, new ApiUsersEventArgs(_users.Values.ToList()));
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        DebugOutput("Error in GetLogins: {0}", e);
      }
    }

    /// <summary>
    /// ContactId is set to the company phone so that it matches the number the caller asked about.
    /// The type text goes through ContactProfile.ParseUserType.
    /// </summary>
    private static List<ContactProfile> ToContactProfiles(List<ApiUser> users)
    {
      var result = new List<ContactProfile>();
      if (users == null || users.Count == 0) return result;

      foreach(var u in users)
      {
        var profile = new ContactProfile
        {
          CollaborationId = u.instantMessagingId,
          Email = u.companyEmail,
          FirstName = u.firstName,
          SurName = u.lastName,
          LoginName = u.loginName,
          GuiLangage = u.guiLanguage,
          OfficePhone = u.companyPhone,
          ContactId = u.companyPhone,
          Type = ContactProfile.ParseUserType(u.type)
        };
        result.Add(profile);
      }

      return result;
    }

    /// <summary>
    /// Waits up to three seconds for the previous request, then proceeds even if the wait timed
    /// out. Each call sends the current Cookies in a new container, returns null on any exception
    /// and always sets the event again.
    /// </summary>
    private string GetJsonFromUrl(string url)
    {
      string result;
      try
      {
        _requestTrigger.WaitOne(3000);
        SanitizeCookies();
        result = Extensions.JsonExtensions.GetJsonFromUrl(url, (request) =>
          {
            request.CookieContainer = new CookieContainer();
            request.CookieContainer.Add(Cookies);
          },
          null);
      }
      catch { result = null; }
      finally { _requestTrigger.Set(); }
      return result;
    }
    /// <summary>
    /// Clears the login URL first, so without ApiSessionDetails every later lookup fails. Otherwise
    /// the cache fill runs in the background and Init returns at once.
    /// </summary>
    public void Init()
    {
      _loginUrl = string.Empty;
      if (ApiSessionDetails == null) return;
      
      _usersUrl = GetServiceUrl("Users");
      _loginUrl = GetServiceUrl("Logins");

      ThreadPool.QueueUserWorkItem(GetLogins);
    }

    /// <summary>
    /// Joins privateBaseUrl and the service's relative URL. A missing service or any exception
    /// gives an empty string.
    /// </summary>
    private string GetServiceUrl(string serviceName)
    {
      string result;
      try
      {
        var service = ApiSessionDetails.services.FirstOrDefault(x => x.serviceName == serviceName);
        result = service != null ? (ApiSessionDetails.privateBaseUrl + service.relativeUrl) : string.Empty;
      }
      catch { result = string.Empty; }

      return result;
    }

    /// <summary>
    /// NotLoggedIn is always false on this path.
    /// </summary>
    private void OnContactProfileReceived(bool success, PresenceLookupPurpose purpose, ContactProfile[] contacts, object userState)
    {
        ContactProfileReceived?.Invoke(this, new ContactProfileCompleteArg(success, userState, contacts, false, purpose));
    }

    /// <summary>
    /// The format is applied only when arguments are given, so a message without arguments is
    /// printed unchanged.
    /// </summary>
    private void DebugOutput(string format, params object[] args)
    {
      var msg = args.Length > 0 ? string.Format(format, args) : format;
      Trace.WriteLine("OT REST ContactProfile:" + msg);
    }
  }
}

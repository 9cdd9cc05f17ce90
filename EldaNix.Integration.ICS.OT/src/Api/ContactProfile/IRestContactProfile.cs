/*
 * Extends the lookup contract with a cache of REST users and with device-state updates on cached
 * users. The cache depends on the session details and cookies set here.
 */
using System;
using System.Collections.Generic;
using System.Net;
using EldaNix.Integration.ICS.OT.Api.Rest;

namespace EldaNix.Integration.ICS.OT.Api.ContactProfile
{
  public interface IRestContactProfile : IIcsContactProfile
  {
    event EventHandler<ApiUsersEventArgs> UsersCollected;
    ApiSessionDetails ApiSessionDetails { get; set; }
    CookieCollection Cookies { get; set; }
    ApiUser GetUser(string loginName);
    void UpdateDeviceState(string loginName, List<DeviceState> deviceStates);
  }
}

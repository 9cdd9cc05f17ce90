using System;
using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.Api.Rest;

namespace EldaNix.Integration.ICS.OT.Api.ContactProfile
{
  /// <summary>
  /// Carries a snapshot list, taken while the cache was locked.
  /// </summary>
  public class ApiUsersEventArgs : EventArgs
  {
    public List<ApiUser> Results { get; set; }

    public ApiUsersEventArgs(List<ApiUser> results)
    {
      Results = results;
    }
  }
}

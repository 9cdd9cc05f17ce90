using System;
using EldaNix.Integration.ICS.OT.Api.Rest;

namespace EldaNix.Integration.ICS.OT.Api.Notifier
{
    /// <summary>
    /// Status is the user's cached status after the event was applied, its *IsUpdated flags
    /// marking what the event changed; it is null for a text message, which comes in Text.
    /// </summary>
    public class RestNotificationEventArgs : EventArgs
    {
        public UserStatus Status { get; set; }
        public string Text { get; set; }
    }
}

using System;
using EldaNix.Presence.Base.Model;

namespace EldaNix.Integration.ICS.OT.Api
{
    /// <summary>
    /// One pushed status change, already turned into the console's presence model.
    /// </summary>
    public class NotificationServerCompleteArg : EventArgs
    {
        public NotificationServerCompleteArg(StatusData presence)
        {
            Presence = presence;
        }

        public StatusData Presence { get; }
    }
}

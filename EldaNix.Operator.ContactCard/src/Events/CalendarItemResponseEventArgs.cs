using System;
using EldaNix.Presence.Base;
using EldaNix.Presence.Base.Interface;

namespace EldaNix.Operator.ContactCard.Events
{
    /// <summary>
    /// EventArgs with a calendar items response and its provider
    /// </summary>
    public class CalendarItemResponseEventArgs : EventArgs
    {
        /// <summary>
        /// Response
        /// </summary>
        public ICalendarItemsResponse Response { get; set; }
        
        /// <summary>
        /// Presence provider
        /// </summary>
        public IPresenceProvider Provider { get; set; }

        /// <summary>
        /// Default Ctor
        /// </summary>
        /// <param name="response"></param>
        /// <param name="provider"></param>
        public CalendarItemResponseEventArgs(ICalendarItemsResponse response, IPresenceProvider provider)
        {
            // Both references are stored as given, without null checks, so handlers must cope with
            // a null response or provider.
            Response = response;
            // Handlers can use the provider to tell which presence source produced the response.
            Provider = provider;
        }
    }
}

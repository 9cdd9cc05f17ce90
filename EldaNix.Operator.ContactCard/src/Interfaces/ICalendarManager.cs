/*
 * Declares a calendar source: callers set the presence host, call RequestCalendarItemsAsync, then
 * receive the items through RequestCalendarItemsComplete.
 */
using System;
using EldaNix.Operator.ContactCard.Events;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface ICalendarManager
    {
        string PresenceServiceHost { get; set; }

        event EventHandler<CalendarItemResponseEventArgs> RequestCalendarItemsComplete;

        void RequestCalendarItemsAsync(string identifier, DateTime startDate, int days = 1);
    }
}

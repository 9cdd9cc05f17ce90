/*
 * Declares a calendar-item request by identifier, start date and presence service host, plus a
 * Completed event carrying a CalendarItemResponseArg.
 */
using System;

using EldaNix.Presence.Base.EventData;

namespace EldaNix.Operator.UnifiedDirectoryExtension
{
    public interface ICalendarManagerAsync
    {
        void RequestCalendarItemsAsync(string identifier, DateTime startDate, string presenceServiceHost);

        event EventHandler<CalendarItemResponseArg> Completed;
    }
}

/*
 * Carries an identifier and a start date as event data; the constructor copies both unchanged, and
 * both stay settable afterwards.
 */
using System;

namespace EldaNix.Operator.UnifiedDirectoryImpl.EventHandling
{
    public class CalendarItemsRequestArgs : EventArgs
    {
        public string Identifier { get; set; }
        public DateTime StartDate { get; set; }

        public CalendarItemsRequestArgs(string identifier, DateTime startDate)
        {
            Identifier = identifier;
            StartDate = startDate;
        }
    }
}

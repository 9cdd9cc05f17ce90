using System;

namespace EldaNix.Operator.ContactCard.Events
{
    /// <summary>
    /// EventArgs for selecting a date via Calendar/ historical views
    /// </summary>
    public class DateTimeEventArgs : EventArgs
    {
        /// <summary>
        /// The selected and issued date
        /// </summary>
        public DateTime SelectedDate { get; }

        /// <summary>
        /// Default Ctor
        /// </summary>
        /// <param name="selectedDate"></param>
        public DateTimeEventArgs(DateTime selectedDate)
        {
            // SelectedDate is get-only, so handlers receive the date exactly as raised and cannot
            // alter it.
            SelectedDate = selectedDate;
        }
    }
}

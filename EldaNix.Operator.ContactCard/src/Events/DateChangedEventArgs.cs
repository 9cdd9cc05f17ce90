namespace EldaNix.Operator.ContactCard.Events
{
    using System;

    /// <summary>
    /// EventArgs for DateChanged event
    /// </summary>
    public class DateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// New start date
        /// </summary>
        public DateTime NewStartDate { get; set; }

        /// <summary>
        /// Default Ctor
        /// </summary>
        /// <param name="newStartDate"></param>
        public DateChangedEventArgs(DateTime newStartDate)
        {
            // The date is kept unchanged, including its Kind; no conversion to local or UTC time
            // happens here.
            NewStartDate = newStartDate;
        }
    }
}

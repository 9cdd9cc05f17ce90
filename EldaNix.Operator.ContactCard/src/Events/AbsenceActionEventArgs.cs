namespace EldaNix.Operator.ContactCard.Events
{
    using System;

    /// <summary>
    /// EventArgs for events triggered on a calendar item
    /// </summary>
    public class AbsenceActionEventArgs : EventArgs
    {
        /// <summary>
        /// Id of CalendarItem
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Default ctor
        /// </summary>
        /// <param name="id"></param>
        public AbsenceActionEventArgs(long id)
        {
            // The id is stored as given; no check is made that a calendar item with this id
            // exists.
            Id = id;
        }
    }
}

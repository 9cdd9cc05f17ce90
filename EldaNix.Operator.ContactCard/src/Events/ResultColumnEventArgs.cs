namespace EldaNix.Operator.ContactCard.Events
{
    using System;
    using System.Collections.Generic;
    using EldaNix.Operator.Interfaces;

    /// <summary>
    /// EventArgs for changed Result Column ordering
    /// </summary>
    public class ResultColumnEventArgs : EventArgs
    {
        /// <summary>
        /// Result columns to sync with providerSettings
        /// </summary>
        public List<IResultColumn> ResultColumns { get; set; }

        /// <summary>
        /// Default Ctor
        /// </summary>
        /// <param name="resultColumns"></param>
        public ResultColumnEventArgs(List<IResultColumn> resultColumns)
        {
            // The list itself is kept, not copied, so changes made by handlers reach the sender's
            // list.
            ResultColumns = resultColumns;
        }
    }
}

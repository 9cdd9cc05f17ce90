namespace EldaNix.Operator.ContactCard.Events
{
    using System;
    using Presence.Base.Model;

    /// <summary>
    /// EventArgs for StatusData
    /// </summary>
    public class StatusDataEventArgs : EventArgs
    {
        /// <summary>
        /// Status data
        /// </summary>
        public StatusData StatusData { get; }

        /// <summary>
        /// Default Ctor
        /// </summary>
        /// <param name="statusData"></param>
        public StatusDataEventArgs(StatusData statusData)
        {
            // Only the reference is kept, no copy is made, so handlers see later changes to that
            // StatusData.
            StatusData = statusData;
        }
    }
}

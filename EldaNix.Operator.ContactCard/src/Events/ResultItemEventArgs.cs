using System;
using EldaNix.Operator.ContactCard.Interfaces;

namespace EldaNix.Operator.ContactCard.Events
{
    /// <summary>
    /// EventArgs for events related to a result item
    /// </summary>
    public class ResultItemEventArgs : EventArgs
    {
        /// <summary>
        /// <see cref="IResultItem"/> related to the event
        /// </summary>
        public IResultItem Item { get; private set; }

        /// <summary>
        /// Default Ctor
        /// </summary>
        public ResultItemEventArgs(IResultItem item)
        {
            // The setter is private, so the item can be set only here, when the args are built.
            Item = item;
        }
    }
}

using System;

namespace EldaNix.Operator.ContactCard.Events
{
    /// <summary>
    /// Generic EventArgs with a bool value
    /// </summary>
    public class BoolEventArgs : EventArgs
    {
        /// <summary>
        /// The value resulting from the triggered action
        /// </summary>
        public bool Value { get; set; }

        /// <summary>
        /// Default Ctor
        /// </summary>
        /// <param name="value"></param>
        public BoolEventArgs(bool value)
        {
            // The value is stored as passed; it can be changed later because the setter is public.
            Value = value;
        }
    }
}

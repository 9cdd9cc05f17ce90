using System;

namespace EldaNix.Operator.ContactCard.Events
{
    /// <summary>
    /// Should be used to handle informations
    /// without any other action
    /// </summary>
    public class GenericInfoEventArgs : EventArgs
    {
        /// <summary>
        /// Generic information to be used for any display
        /// types, f.e. MsgBox.Show(info)
        /// </summary>
        public string Info { get; set; }

        /// <summary>
        /// Default Ctor
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public GenericInfoEventArgs(string format, params object[] args)
        {
            // Format runs only when arguments are passed, so braces in a plain message stay
            // literal; a null args array would throw here.
            Info = args.Length > 0 ? string.Format(format, args) : format;
        }
    }
}

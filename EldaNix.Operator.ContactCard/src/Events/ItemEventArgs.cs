namespace EldaNix.Operator.ContactCard.Events
{
    using System;
    using System.Windows.Forms;
    using Enums;
    using EldaNix.Operator.Interfaces.Enums;

    /// <summary>
    /// EventArgs for event related to information action buttons
    /// </summary>
    public class ItemEventArgs : EventArgs
    {
        /// <summary>
        /// <see cref="ItemInformationAction"/> the host
        /// is asked to execute an action for
        /// </summary>
        public ItemInformationAction Action { get; }

        /// <summary>
        /// Data the action applies to
        /// </summary>
        public string Data { get; }

        /// <summary>
        /// Mouse button the user used to open the menu
        /// </summary>
        public MouseButtons Button { get; }

        /// <summary>
        /// Search type
        /// </summary>
        public WellKnownSearchType SearchType { get; }

        /// <summary>
        /// Ctor with mandatory parameters
        /// </summary>
        public ItemEventArgs(ItemInformationAction action, string data, WellKnownSearchType searchType = WellKnownSearchType.None,  MouseButtons button = MouseButtons.None)
        {
            // All four values are get-only, so every handler sees the same action, data, search
            // type and button.
            Action = action;
            Data = data;
            // SearchType defaults to None when the caller gives no search context.
            SearchType = searchType;

            // Button defaults to None when the action was not started by a mouse click.
            Button = button;
        }
    }
}

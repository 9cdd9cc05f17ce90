using System;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.ContactCard.Events
{
    /// <summary>
    /// Event args for events related to switching views
    /// </summary>
    public class SelectedViewEventArgs : EventArgs
    {
        /// <summary>
        /// The corresponding view
        /// </summary>
        public ViewSelection SelectedView { get; }

        /// <summary>
        /// The date to update the view's start date with
        /// </summary>
        public DateTime SelectedDate { get; }

        /// <summary>
        /// Default Ctor
        /// </summary>
        public SelectedViewEventArgs(ViewSelection view, DateTime date)
        {
            // View and date are get-only, so all handlers switch to the same view.
            SelectedView = view;
            // This date becomes the start date of the view being switched to.
            SelectedDate = date;
        }
    }
}

using System;
using EldaNix.Operator.ContactCard.Interfaces;

namespace EldaNix.Operator.ContactCard.Events
{
    /// <summary>
    /// EventArgs for events related to <see cref="IPageView"/>s
    /// </summary>
    public class PageViewEventArgs : EventArgs
    {
        /// <summary>
        /// The page the event applies to
        /// </summary>
        public IPageView Page { get; set; }

        /// <summary>
        /// Default Ctor
        /// </summary>
        public PageViewEventArgs(IPageView page)
        {
            // The page reference is stored as given, with no null check; it can be replaced later
            // through the public setter.
            Page = page;
        }
    }
}

/*
 * A page view holding operator information text, with a ReadOnly flag, a ShowContent call and an
 * RtfTextChanged event.
 */
using System;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IOperatorInfoPageView : IPageView, IViewBase
    {
        event EventHandler RtfTextChanged;

        string OperatorInformation { get; set; }
        bool ReadOnly { get; set; }
        void ShowContent();
    }
}

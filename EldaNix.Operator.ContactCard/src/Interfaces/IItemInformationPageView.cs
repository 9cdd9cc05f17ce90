/*
 * A page view holding settable lists of item views and item selectors, its item containers, a
 * ToolBar flag, and SetDesignMode, Cancel and Save events.
 */
using System;
using System.Collections.Generic;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IItemInformationPageView : IPageView, IViewBase
    {
        event EventHandler SetDesignMode;
        event EventHandler Cancel;
        event EventHandler Save;

        List<IItemView> Items { get; set; }
        List<IItemSelector> ItemSelectors { get; set; }

        List<IItemViewContainer> ItemViewsContainers { get; }
        bool ToolBar { get; set; }
    }
}

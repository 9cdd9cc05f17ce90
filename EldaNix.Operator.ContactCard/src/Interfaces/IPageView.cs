/*
 * Base for card pages: a PageType, a string Id, a default-view flag, and active and inactive
 * toolbar button images.
 */
using System.Drawing;
using EldaNix.Operator.ContactCard.Enums;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IPageView : IViewBase
    {
        PageType PageType { get; }
        bool IsDefaultView { get; set; }
        string Id { get; }

        Image ToolBarButtonImage { get; set; }
        Image ToolBarButtonImageInactive { get; set; }
    }
}

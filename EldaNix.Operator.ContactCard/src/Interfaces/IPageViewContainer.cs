/*
 * Hosts the card pages: shows a given page, adds toolbar buttons and switches toolbar visibility,
 * with a color profile.
 */
using EldaNix.Operator.ContactCard.Controls;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IPageViewContainer : IColorProfile
    {
        void ShowPage(IPageView page);
        void AddButton(PageButton button);
        bool VisibleToolbar { get; set; }
    }
}

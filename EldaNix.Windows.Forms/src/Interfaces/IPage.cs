/*
 * A contract for a page with a title, an icon, a read-only active flag and a settable
 * IPageContainer, plus begin and end hooks for activation and deactivation.
 */
using System.Drawing;

namespace EldaNix.Windows.Forms.Interfaces
{
    public interface IPage
    {
        string Title { get; set; }

        Image Icon { get; set; }

        bool IsActive { get; }

        IPageContainer PageContainer { get; set; }

        void Activated();

        void BeginActivate();

        void EndActivate();

        void BeginDeActivate();

        void EndDeActivate();

        void DeActivated();
    }
}

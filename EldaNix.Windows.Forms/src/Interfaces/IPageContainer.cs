/*
 * A host that exposes the active IPage and can set or reset the title text and icon.
 */
using System.Drawing;

namespace EldaNix.Windows.Forms.Interfaces
{
    public interface IPageContainer
    {
        void SetTitleInformation(string text, Image icon);

        void ResetTitleInformation();

        IPage ActivePage { get; }
    }
}

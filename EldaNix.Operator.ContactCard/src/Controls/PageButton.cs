using System.Drawing;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Interfaces;

namespace EldaNix.Operator.ContactCard.Controls
{
    /// <summary>
    /// Toolbar button of the page container; it shows the page's image and carries the page it
    /// opens.
    /// </summary>
    [System.ComponentModel.DesignerCategory("Code")]
    public class PageButton : Button
    {
        public PageButton()
        {
            Size = new Size(40, 40);
            Margin = new Padding(2);
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            ImageAlign = ContentAlignment.MiddleCenter;
            Cursor = Cursors.Hand;
            AccessibleRole = AccessibleRole.PushButton;
            TabStop = false;
        }

        private IPageView _page;

        public IPageView Page
        {
            get => _page;
            set
            {
                _page = value;
                AccessibleName = _page?.PageType.ToString();
            }
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

using EldaNix.Windows.Forms.Interfaces;

namespace EldaNix.Operator.UnifiedDirectoryExtension.Views
{
    /// <summary>
    /// The directory tab: a page that holds the contact card view.
    /// </summary>
    public class UnifiedDirectoryFeatureView : UserControl, IPage
    {
        private Image _icon;
        private bool _isActive;

        public UnifiedDirectoryFeatureView()
        {
            // Fills whatever container the page is placed in.
            Dock = DockStyle.Fill;
        }

        public string Title
        {
            get { return Text; }
            // Title lives in the control's Text; each change is pushed to the page container.
            set { Text = value; UpdateTitleInformation(); }
        }

        public Image Icon
        {
            get { return _icon; }
            set { _icon = value; UpdateTitleInformation(); }
        }

        public bool IsActive => _isActive;

        public IPageContainer PageContainer { get; set; }

        public void Activated()
        {
            _isActive = true;
            UpdateTitleInformation();
        }

        public void BeginActivate() { }
        public void EndActivate() { }
        public void BeginDeActivate() { }
        public void EndDeActivate() { }

        public void DeActivated()
        {
            // Unlike Activated, this leaves the title information as it is.
            _isActive = false;
        }

        private void UpdateTitleInformation()
        {
            // Nothing is pushed until PageContainer is set.
            PageContainer?.SetTitleInformation(Text, Icon);
        }
    }
}

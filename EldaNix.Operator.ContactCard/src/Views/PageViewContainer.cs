using System;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Controls;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Views
{
    /// <summary>
    /// Shows one page at a time beside a vertical toolbar of page buttons. The toolbar stays hidden
    /// until the presenter asks for it.
    /// </summary>
    public class PageViewContainer : UserControl, IPageViewContainer
    {
        private readonly FlowLayoutPanel _toolbar;
        private readonly Panel _pagePanel;

        public PageViewContainer()
        {
            _pagePanel = new Panel { Dock = DockStyle.Fill, Name = "pagePanel" };
            _toolbar = new FlowLayoutPanel
            {
                Dock = DockStyle.Left,
                Name = "pageToolbar",
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoScroll = true,
                Width = 46,
                Visible = false
            };
            // The fill panel goes in before the toolbar: docking lays out the later-added toolbar
            // first, so it claims its left strip and the page fills what is left. Swapped, the
            // page would take the whole area and the toolbar would lie over it.
            Controls.Add(_pagePanel);
            Controls.Add(_toolbar);
            AccessibleName = "PageViewContainer";
            AccessibleRole = AccessibleRole.Pane;
            // Colors are set at construction so the container matches the active profile before
            // any change notice arrives.
            ApplyColorProfile(ColorProfile.ActiveProfile);
        }

        public void ShowPage(IPageView page)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<IPageView>(ShowPage), page);
                return;
            }
            // Pages that are not controls are ignored.
            if (!(page is Control control)) return;
            // Asking for the page already on display does nothing, so it is not detached and
            // re-added.
            if (_pagePanel.Controls.Contains(control)) return;
            _pagePanel.SuspendLayout();
            // Clearing detaches the previous page without disposing it, so it can be shown again
            // later.
            _pagePanel.Controls.Clear();
            control.Dock = DockStyle.Fill;
            _pagePanel.Controls.Add(control);
            _pagePanel.ResumeLayout(true);
        }

        public void AddButton(PageButton button)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<PageButton>(AddButton), button);
                return;
            }
            // Buttons take the toolbar color when added; later profile changes recolor them in
            // ApplyColorProfile.
            button.BackColor = _toolbar.BackColor;
            _toolbar.Controls.Add(button);
        }

        public bool VisibleToolbar
        {
            get => _toolbar.Visible;
            set
            {
                if (InvokeRequired)
                    Invoke(new Action(() => _toolbar.Visible = value));
                else
                    _toolbar.Visible = value;
            }
        }

        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }

        private void ApplyColorProfile(ColorProfile profile)
        {
            BackColor = profile.ContactCardItemBackColor;
            _pagePanel.BackColor = profile.ContactCardItemBackColor;
            _toolbar.BackColor = profile.ContactCardEditToolBarBackColor;
            foreach (Control button in _toolbar.Controls)
            {
                button.BackColor = profile.ContactCardEditToolBarBackColor;
            }
            // Pages follow the profile through the container unless they opt out.
            foreach (Control page in _pagePanel.Controls)
            {
                // The container passes only the new profile; each page applies it itself.
                if (page is IColorProfile p && !p.IgnoreProfileChanges) p.ColorProfileChanged(profile);
            }
        }

        public bool IgnoreProfileChanges => false;
    }
}

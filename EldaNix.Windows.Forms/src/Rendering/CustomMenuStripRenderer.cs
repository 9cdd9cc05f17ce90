/*
 * Paints menus using a ColorProfile, which also serves as the base renderer's color table. Arrow
 * and text colors are set on the event args before the base renderer draws. Top-level items of a
 * MenuStripEx use the strip foreground color, while every other item uses the menu item color.
 */
using System.Windows.Forms;
using EldaNix.Windows.Forms;

namespace EldaNix.Windows.Forms.Rendering {
    public class CustomMenuStripRenderer : ToolStripProfessionalRenderer {
        private readonly ColorProfile _colorProfile;

        public CustomMenuStripRenderer(ColorProfile profile) : base(profile) {
            _colorProfile = profile;
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e) {
            e.ArrowColor = _colorProfile.MenuItemForeColor;
            base.OnRenderArrow(e);
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e) {
            // An item with no OwnerItem that sits directly on a MenuStripEx is a top-level entry.
            // Items inside drop-downs have an OwnerItem, so they fall through to
            // MenuItemForeColor.
            e.TextColor = e.Item.OwnerItem == null && e.Item.Owner is MenuStripEx ? _colorProfile.MenuStripForeColor
                                                                                  : _colorProfile.MenuItemForeColor;
            base.OnRenderItemText(e);
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e) {
            // Sets the strip's BackColor on every background pass, before the base renderer paints
            // it, so the profile color wins over any color set elsewhere.
            e.ToolStrip.BackColor = _colorProfile.MenuItemBackColor;
            base.OnRenderToolStripBackground(e);
        }
    }
}

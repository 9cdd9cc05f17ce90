/*
 * Provides a DotNetBar text box that carries a typed Value plus several flags, and themes itself
 * from ColorProfile.ActiveProfile. SetupRenderer writes the profile's button colors into the
 * Orange entry of the global Office 2007 renderer's color table and sets the box's own back and
 * fore colors. It runs at construction and again on every profile change. Message 123 is swallowed
 * in WndProc.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Rendering;
using EldaNix.Windows.Forms.Rendering;
using System;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms
{
    public class SearchBox<T> : TextBoxX, IColorProfile
    {
        #region Constructor
        public SearchBox() : base()
        {
            // Value starts as default(T), which is null for a reference type; popup support starts
            // on, while locking and navigation start off.
            Value = default(T);
            Locked = false;
            SupportsPopup = true;
            SupportsNavigateToSearchResults = false;
            SetupRenderer();
        }
        #endregion
        #region SetupRenderer 
        private void SetupRenderer()
        {
            // An exception at any step is swallowed, and assignments made before it stay in
            // effect.
            try
            {
                // The renderer comes from GlobalManager, so the color table edited below is the
                // shared one, and any other item drawn with the Orange button color by that
                // renderer picks up the same colors.
                Office2007Renderer renderer = GlobalManager.Renderer as Office2007Renderer;
                // Without an Office 2007 renderer nothing is changed, not even this box's
                // BackColor and ForeColor.
                if (null == renderer) return;
                // The color table is keyed by the enum's name string, here "Orange".
                string name = Enum.GetName(typeof(eButtonColor), eButtonColor.Orange);
                base.RenderMode = eRenderMode.Office2007;
                base.Renderer = renderer;
                renderer.ColorTable.ButtonItemColors[name].Default.TopBackground.Start = ColorProfile.ActiveProfile.ButtonBackGround;
                renderer.ColorTable.ButtonItemColors[name].Default.TopBackground.End = ColorProfile.ActiveProfile.ButtonBackGround;
                renderer.ColorTable.ButtonItemColors[name].Default.BottomBackground.Start = ColorProfile.ActiveProfile.ButtonBackGround;
                renderer.ColorTable.ButtonItemColors[name].Default.BottomBackground.End = ColorProfile.ActiveProfile.ButtonBackGround;
                renderer.ColorTable.ButtonItemColors[name].MouseOver.TopBackground.Start = ColorProfile.ActiveProfile.ButtonHotBackGround;
                renderer.ColorTable.ButtonItemColors[name].MouseOver.TopBackground.End = ColorProfile.ActiveProfile.ButtonHotBackGround;
                renderer.ColorTable.ButtonItemColors[name].MouseOver.BottomBackground.Start = ColorProfile.ActiveProfile.ButtonHotBackGround;
                renderer.ColorTable.ButtonItemColors[name].MouseOver.BottomBackground.End = ColorProfile.ActiveProfile.ButtonHotBackGround;
                renderer.ColorTable.ButtonItemColors[name].MouseOver.InnerBorder.Start = ColorProfile.ActiveProfile.ButtonBorder;
                renderer.ColorTable.ButtonItemColors[name].MouseOver.InnerBorder.End = ColorProfile.ActiveProfile.ButtonBorder;
                // Hot and pressed states get a flat fill, with the profile's border color as the
                // inner border and no outer border.
                renderer.ColorTable.ButtonItemColors[name].MouseOver.OuterBorderWidth = 0;
                renderer.ColorTable.ButtonItemColors[name].Pressed.TopBackground.Start = ColorProfile.ActiveProfile.ButtonPressedBackGround;
                renderer.ColorTable.ButtonItemColors[name].Pressed.TopBackground.End = ColorProfile.ActiveProfile.ButtonPressedBackGround;
                renderer.ColorTable.ButtonItemColors[name].Pressed.BottomBackground.Start = ColorProfile.ActiveProfile.ButtonPressedBackGround;
                renderer.ColorTable.ButtonItemColors[name].Pressed.BottomBackground.End = ColorProfile.ActiveProfile.ButtonPressedBackGround;
                renderer.ColorTable.ButtonItemColors[name].Pressed.InnerBorder.Start = ColorProfile.ActiveProfile.ButtonBorder;
                renderer.ColorTable.ButtonItemColors[name].Pressed.InnerBorder.End = ColorProfile.ActiveProfile.ButtonBorder;
                renderer.ColorTable.ButtonItemColors[name].Pressed.OuterBorderWidth = 0;
                this.BackColor = ColorProfile.ActiveProfile.TextBoxBackGround;
                this.ForeColor = ColorProfile.ActiveProfile.TextBoxForeGround;
            }
            catch
            { // nothing to do

            }
        }
        #endregion
        #region WndProc, suppress the context menu
        protected override void WndProc(ref Message m)
        {
            // Message 123 returns without reaching base.WndProc, so the text box never handles it;
            // all other messages pass through.
            if (m.Msg == 123) return;
            base.WndProc(ref m);
        }
        #endregion
        #region Properties
        public T Value { get; set; }
        public bool Locked { get; set; }
        public bool SupportsPopup { get; set; }
        public bool SupportsNavigateToSearchResults { get; set; }
        #endregion
        #region Color Profile
        public void ColorProfileChanged(ColorProfile newProfile)
        {
            // The profile argument isn't passed on; SetupRenderer reads ColorProfile.ActiveProfile
            // again.
            SetupRenderer();
        }

        public bool IgnoreProfileChanges => false;
        #endregion
    }
}

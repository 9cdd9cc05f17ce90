using System.Windows.Forms;

namespace EldaNix.Windows.Forms.PAM
{
    /// <summary>
    /// Grid control for the PAM Tellus implementation.
    /// </summary>
    public class TellusPAMGrid : DataGridView
    {
        public TellusPAMGrid()
        {
            // Both flags are set so that repainting the coloured rows does not flicker.
            this.DoubleBuffered = true;
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // The colours are read from the active profile once, here; changing the profile later
            // does not restyle a grid that already exists.
            ApplyPamStyles();
        }

        public void BeginInit() => ((System.ComponentModel.ISupportInitialize)this).BeginInit();

        public void EndInit() => ((System.ComponentModel.ISupportInitialize)this).EndInit();

        /// <summary>
        /// Grid controls contain some sub controls that have input field for each cell, 
        /// this one intercepts the key events to prevent cell editing.
        /// </summary>
        /// <param name="keyData">Key</param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Returning false keeps these keys from the grid's own dialog-key handling, which
            // would start editing a cell or move the current cell.
            switch (keyData)
            {
                // This group of keys will cause the cell to go into editing state.
                case Keys.Space:
                case Keys.Return:
                case Keys.Left:
                case Keys.Right:
                // Alt+Enter is listed as a combined value because keyData carries modifier bits;
                // plain Keys.Return would not match it.
                case (Keys.Return | Keys.Alt):

                    return false;
            }

            return base.ProcessDialogKey(keyData);
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            // This switch compares KeyCode, which has no modifier bits, so Shift+Tab and Ctrl+Home
            // are also stopped before the grid's navigation.
            switch (e.KeyCode)
            {
                // intercept tab/home/end/left/right/return/space
                // Returning false here allows us to handle it on OnKeyDown not KeyUp.
                case Keys.Tab:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Right:
                case Keys.Return:
                case Keys.Space:

                    // Unhandled here, so these keys reach the KeyDown handlers of the grid and its
                    // owner instead.
                    return false;
            }

            return base.ProcessDataGridViewKey(e);
        }

        /// <summary>
        /// Apply search result grid style.
        /// </summary>
        private void ApplyPamStyles()
        {

            // Without this, visual styles draw the headers and the profile colours are not used
            // for them.
            this.EnableHeadersVisualStyles = false;

            DataGridViewCellStyle normalCellStyle = new DataGridViewCellStyle()
            {
                BackColor = Rendering.ColorProfile.ActiveProfile.ResultGridCellBackColor,
                ForeColor = Rendering.ColorProfile.ActiveProfile.ResultGridCellForeColor,
                SelectionBackColor = Rendering.ColorProfile.ActiveProfile.ResultGridCellSelectionBackColor,
                SelectionForeColor = Rendering.ColorProfile.ActiveProfile.ResultGridCellSelectionForeColor
            };


            // Only the normal colours change on alternate rows; the selection colours stay the
            // same so a selected row looks the same on any line.
            DataGridViewCellStyle altCellStyle = new DataGridViewCellStyle()
            {
                BackColor = Rendering.ColorProfile.ActiveProfile.ResultGridCellBackAltColor,
                ForeColor = Rendering.ColorProfile.ActiveProfile.ResultGridCellForeAltColor,
                SelectionBackColor = Rendering.ColorProfile.ActiveProfile.ResultGridCellSelectionBackColor,
                SelectionForeColor = Rendering.ColorProfile.ActiveProfile.ResultGridCellSelectionForeColor
            };

            this.DefaultCellStyle = normalCellStyle;
            this.AlternatingRowsDefaultCellStyle = altCellStyle;
            this.BackColor = Rendering.ColorProfile.ActiveProfile.ResultGridBackColor;
            this.ForeColor = Rendering.ColorProfile.ActiveProfile.ResultGridForeColor;
            this.GridColor = Rendering.ColorProfile.ActiveProfile.ResultGridGridLineColor;
        }
    }
}

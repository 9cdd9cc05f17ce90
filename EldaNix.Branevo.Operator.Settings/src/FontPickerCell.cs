/*
 * Lets a DataGridView cell hold a Font, edit it with a FontPickerControl and paint it as a small
 * box showing the sample "Aa" in that font rather than the font's name. Starting an edit copies
 * the cell value into the picker. Painting lays out the box with GetDisplayLayout and shrinks the
 * sample with GetMaxFont until it is narrower than the box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Branevo.Operator.Settings.Controls;

namespace EldaNix.Branevo.Operator.Settings
{
	public class FontPickerCell : DataGridViewTextBoxCell
	{
		public override Type EditType => typeof(FontPickerControl);
		
		public override Type ValueType => typeof(Font);

		/// <summary>
		/// New rows start with the system default font.
		/// </summary>
		public override object DefaultNewRowValue => SystemFonts.DefaultFont;

		public override Type FormattedValueType => typeof(Font);

		public override void InitializeEditingControl (int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl (rowIndex, initialFormattedValue, dataGridViewCellStyle);
			var dtp = DataGridView.EditingControl as FontPickerControl;
			var inputValue = Value as Font;
			if (dtp != null && inputValue != null) {
				dtp.Font = inputValue;
			}
		}

		protected override void Paint (System.Drawing.Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			// Passing null as the formatted value keeps the base paint from drawing any text, so
			// only background, borders and selection come from it.
			base.Paint (graphics, clipBounds, cellBounds, rowIndex, cellState, value, null, errorText, cellStyle, advancedBorderStyle, paintParts);
			Rectangle colorBoxRect = new Rectangle();
			RectangleF textBoxRect = new RectangleF ();
			GetDisplayLayout (cellBounds, ref colorBoxRect, ref textBoxRect);
			if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background) {
			    using (var backBrush = new SolidBrush (cellStyle.BackColor)) {
			        graphics.FillRectangle (backBrush, colorBoxRect);
			        graphics.DrawRectangle (Pens.DarkGray, colorBoxRect);
			        // Returning here still disposes the brush, leaving an empty bordered box for
			        // null or non-Font values.
			        if (!(value is Font)) return;
			        var text = "Aa";
			        var font = GetMaxFont (text, (Font) value, colorBoxRect.Width);
			        // Shifts the sample 2 pixels right of the box edge. The rectangle keeps the
			        // full box width, so the text may reach 2 pixels past the box.
			        const int allowance = 2;
			        using (var foreBrush = new SolidBrush (cellStyle.ForeColor)) {
			            graphics.DrawString (text, font, foreBrush,
			                                 new Rectangle (colorBoxRect.X + allowance, colorBoxRect.Y, colorBoxRect.Width, colorBoxRect.Height));
			        }
			    }
			}
		}

        private static Font GetMaxFont(string caption, Font font, int maxWidth)
        {
            // Recursively lowers the size by a quarter point for as long as the caption measures
            // at least maxWidth. With the 25-pixel box, an "Aa" measuring 27 pixels at 12 points
            // is retried at 11.75, then 11.5 and so on, until it measures under 25. SizeInPoints
            // matches the Font constructor, whose default unit is the point.
            return TextRenderer.MeasureText(caption, font).Width >= maxWidth 
                ? GetMaxFont(caption, new Font(font.FontFamily, font.SizeInPoints - .25f, font.Style), maxWidth) 
                : font;
        }

		protected virtual void GetDisplayLayout (Rectangle cellRect, ref Rectangle colorBoxRect, ref RectangleF textBoxRect)
		{
			colorBoxRect.X = cellRect.X + 2;
			colorBoxRect.Y = cellRect.Y + 1;
			colorBoxRect.Size = new Size (25, cellRect.Height - 4);
			textBoxRect = RectangleF.FromLTRB (colorBoxRect.X + colorBoxRect.Width + 5, colorBoxRect.Y + 2, 
				cellRect.X + cellRect.Width - 2, colorBoxRect.Y + colorBoxRect.Height);
		}
	}
}

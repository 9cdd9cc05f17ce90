/*
 * Lets a DataGridView cell hold a Color value, edit it through a ColorPickerControl and paint it
 * as a bordered swatch instead of text. The grid calls InitializeEditingControl when editing
 * starts, which seeds the picker from the cell value. Paint relies on GetDisplayLayout to decide
 * where the swatch sits inside the cell.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Branevo.Operator.Settings.Controls;

namespace EldaNix.Branevo.Operator.Settings
{
	public class ColorPickerCell : DataGridViewTextBoxCell
	{
		public override Type EditType => typeof(ColorPickerControl);

		public override Type ValueType => typeof(Color);

		/// <summary>
		/// Rows added through the grid's new-row line start with blue.
		/// </summary>
		public override object DefaultNewRowValue => Color.Blue;

		public override Type FormattedValueType => typeof(Color);

	    public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
	                                                  DataGridViewCellStyle dataGridViewCellStyle)
	    {
	        base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

	        // The picker is seeded only when the editor really is a ColorPickerControl and the
	        // stored value is a Color; otherwise it keeps whatever color it already had.
	        if (DataGridView.EditingControl is ColorPickerControl c && Value is Color)
	        {
	            c.Color = (Color) Value;
	        }
	    }

	    protected override void Paint (System.Drawing.Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			// Clearing the formatted value makes the base text-box paint draw background, borders
			// and selection but no text, which leaves room for the swatch.
			formattedValue = null;
			base.Paint (graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			Rectangle colorBoxRect = new Rectangle();
			RectangleF textBoxRect = new RectangleF();
			GetDisplayLayout (cellBounds, ref colorBoxRect, ref textBoxRect);
			if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background) {
				// A value that is not a Color, such as null, fills the swatch with the cell's
				// background color, so only the gray border stands out.
				using (var backBrush = new SolidBrush (value is Color ? (Color) value : cellStyle.BackColor)) {
					graphics.FillRectangle (backBrush, colorBoxRect);
					graphics.DrawRectangle (Pens.DarkGray, colorBoxRect);
				}
			}
		}

		protected virtual void GetDisplayLayout (Rectangle cellRect, ref Rectangle colorBoxRect, ref RectangleF textBoxRect)
		{
			// Example: a cell at (100, 50) sized 120 by 22 gives a swatch at (102, 51) sized 25 by
			// 18, and a text area from x 132 to 218 and y 53 to 69.
			colorBoxRect.X = cellRect.X + 2;
			colorBoxRect.Y = cellRect.Y + 1;
			colorBoxRect.Size = new Size (25, cellRect.Height - 4);
			textBoxRect = RectangleF.FromLTRB (colorBoxRect.X + colorBoxRect.Width + 5, colorBoxRect.Y + 2, 
				cellRect.X + cellRect.Width - 2, colorBoxRect.Y + colorBoxRect.Height);
		}
	}
}

/*
 * Grid column built on ColorPickerCell. The template setter silently ignores null and any cell
 * whose type is neither ColorPickerCell nor one of its base types.
 */
using System.Windows.Forms;

namespace EldaNix.Branevo.Operator.Settings
{
	public class ColorPickerColumn : DataGridViewColumn
	{
		public ColorPickerColumn () : base (new ColorPickerCell ())
		{
		}

		public override DataGridViewCell CellTemplate {
			get { return base.CellTemplate; }
			set {
				if (value != null && value.GetType ().IsAssignableFrom (typeof(ColorPickerCell))) {
					base.CellTemplate = value;
				}
			}
		}
	}
}

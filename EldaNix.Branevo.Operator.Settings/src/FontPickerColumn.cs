/*
 * Grid column built on FontPickerCell. A null template, or one whose type is neither
 * FontPickerCell nor one of its base types, is silently ignored and the current template is kept.
 */
using System.Windows.Forms;

namespace EldaNix.Branevo.Operator.Settings
{
	public class FontPickerColumn : DataGridViewColumn
	{
		public FontPickerColumn () : base (new FontPickerCell ())
		{
		}

		public override DataGridViewCell CellTemplate {
			get { return base.CellTemplate; }
			set {
				if (value != null && value.GetType().IsAssignableFrom (typeof(FontPickerCell))) {
					base.CellTemplate = value;
				}
			}
		}
	}
}

/*
 * Type editor that edits a Font in a drop-down. It asks the provider for an
 * IWindowsFormsEditorService, shows a FontControl seeded with the current font, and returns that
 * control's font once the drop-down call returns. Without a provider, a service or a Font value,
 * the input is returned unchanged. It paints no value preview, and its drop-down cannot be
 * resized.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevComponents.DotNetBar;
using EldaNix.Branevo.Operator.Settings.Controls;

namespace EldaNix.Branevo.Operator.Settings
{
	public class FontEditorDropDown : System.Drawing.Design.UITypeEditor
	{
		public override object EditValue (ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
		    if (provider == null) return value;
			var edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService (typeof (System.Windows.Forms.Design.IWindowsFormsEditorService));

		    if (edSvc == null) return value;
			if (!(value is Font)) return value;
			var originalFont = (Font)value;
			var fontControl = new FontControl {
				Font = originalFont
			};

			edSvc.DropDownControl (fontControl);

			return fontControl.Font;
		}

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
		{
			return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
		}

		public override bool IsDropDownResizable => false;

		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return false;
		}
	}
}

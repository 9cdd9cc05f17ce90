/*
 * Provides the Windows Forms editor service for a grid editing control, so a UITypeEditor can show
 * its control in a modal drop-down window placed next to that editing control. GetService returns
 * this object only for IWindowsFormsEditorService requests. DropDownControl builds, positions and
 * shows the holder window, and CloseDropDown ends it.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace EldaNix.Branevo.Operator.Settings
{
	public class EditorService : IWindowsFormsEditorService, IServiceProvider
	{
		private readonly IDataGridViewEditingControl _picker;
		private DropDownForm _dropDown;

		public EditorService (IDataGridViewEditingControl owner)
		{
			_picker = owner;
		}

		public bool Cancelled { get; set; }

		public void CloseDropDown ()
		{
		    // Does nothing until DropDownControl has created a holder window.
		    _dropDown?.CloseDropDown();
		}

		public void DropDownControl (Control control)
		{
		    Cancelled = false;
			_dropDown = new DropDownForm {
				Bounds = control.Bounds
			};
			_dropDown.SetControl (control);
			
		    // When the owner is not a Control there is nothing to position against, so the window
		    // is never shown and Cancelled stays false.
		    if (!(_picker is Control parent)) return;
			PositionDropDownHolder (parent);
			// ShowDialog blocks until the window closes, so the calling editor reads its control
			// only after the user has finished.
			Cancelled = _dropDown.ShowDialog (parent) == DialogResult.Cancel;
		}

		private void PositionDropDownHolder (Control parent)
		{
			var location = parent.PointToScreen (parent.Location);
			var area = Screen.GetWorkingArea (location);

			if (location.X < area.X) {
				location.X = area.X;
			} else if (location.X + _dropDown.Width > area.Right) {
				location.X = area.Right - _dropDown.Width;
			}

			// The window opens below the owner unless that would pass the working area's bottom,
			// in which case it opens above. With a bottom of 1040, Y of 900, owner height 20 and
			// drop-down height 200, the total of 1120 overflows and Y becomes 700.
			if (location.Y + parent.Height + _dropDown.Height > area.Bottom) {
				location.Offset (0, -_dropDown.Height);
			} else {
				location.Offset (0, parent.Height);
			}

			_dropDown.Location = location;
		}

		public DialogResult ShowDialog (Form dialog)
		{
			throw new NotSupportedException ("Not supported here!");
		}

		public object GetService (Type serviceType)
		{
			return serviceType == typeof (IWindowsFormsEditorService)? this: null;
		}
	}
}

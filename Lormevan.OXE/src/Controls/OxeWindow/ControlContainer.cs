/*
 * A plain Control that carries a window id and a list of window action definitions for callers to
 * read and replace, and disposes its own child controls when it is disposed.
 */
using Lormevan.OXE.Dialogs;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Lormevan.OXE.Controls.OxeWindow
{
	public class ControlContainer : Control
	{
		private List<frmOxeWindow.OxeWindowDefinition.OxeWindowActionDefinition> windowActions;

		private int windowId;

		public int WindowId
		{
			get
			{
				return windowId;
			}
			set
			{
				windowId = value;
			}
		}

		public List<frmOxeWindow.OxeWindowDefinition.OxeWindowActionDefinition> WindowActions
		{
			get
			{
				return windowActions;
			}
			set
			{
				windowActions = value;
			}
		}

		/// <summary>
		/// Each child is disposed before the base class runs; an exception from one child's Dispose
		/// is swallowed so it does not escape this method.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				System.Windows.Forms.Control.ControlCollection controls = this.Controls;
				foreach (Control item in controls)
				{
					Control control = item;
					try
					{
						control.Dispose();
					}
					catch
					{
					}
				}
			}
			base.Dispose(disposing);
		}
	}
}

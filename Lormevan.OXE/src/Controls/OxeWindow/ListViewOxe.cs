/*
 * A ListView that forwards its SelectedIndexChanged event as OnSelectedIndexChangedEx and adds a
 * write-only SelectedIndex for selecting an item from code.
 */
using System;
using System.Windows.Forms;

namespace Lormevan.OXE.Controls.OxeWindow
{
	public class ListViewOxe : ListView
	{
		public event EventHandler OnSelectedIndexChangedEx;

		/// <summary>
		/// Values outside 0 to Items.Count - 1 are ignored; the forwarding handler is detached
		/// around the selection so a selection made from code does not raise
		/// OnSelectedIndexChangedEx.
		/// </summary>
		public int SelectedIndex
		{
			set
			{
				if (value >= 0 && value < this.Items.Count)
				{
					this.SelectedIndexChanged -= ListViewOxe_SelectedIndexChanged;
					this.Items[value].Selected = true;
					this.SelectedIndexChanged += ListViewOxe_SelectedIndexChanged;
				}
			}
		}

		public ListViewOxe()
		{
			this.SelectedIndexChanged += ListViewOxe_SelectedIndexChanged;
		}

		private void ListViewOxe_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (OnSelectedIndexChangedEx != null)
			{
				OnSelectedIndexChangedEx(this, e);
			}
		}
	}
}

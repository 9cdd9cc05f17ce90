using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;

namespace EldaNix.Windows.Forms.PAM.Tabs
{
	/// <summary>
	/// Shows keywords as buttons in a wrapping panel; the list and the panel's items are kept in
	/// the same order.
	/// </summary>
	public class Keywords<T> : TabBase<T> where T : class
	{
		private ItemPanel itemPanel = null;
		private List<KeyValueButton> items = null;

		public event KeywordItemClicked OnKeywordItemClicked = null;

		public Keywords()
		{
			items = new List<KeyValueButton>(20);

			// Basic Settings
			this.Dock = DockStyle.Fill;
			this.Location = new System.Drawing.Point(0, 0);
			this.Size = new System.Drawing.Size(100, 100);
			this.Text = "Keywords";

			// Create Buttons
			CreateControls();
		}

		/// <summary>
		/// Each button is cloned from the panel template and tagged with its entry, so a click can
		/// be mapped back to it.
		/// </summary>
		public void AddItem (KeyValueButton item)
		{
			// Create the new child and text value.
			DevComponents.DotNetBar.ButtonItem child = (DevComponents.DotNetBar.ButtonItem) itemPanel.ItemTemplate.Clone();
			child.Text = item.Text;
			child.Tag = item;
			item.Label = child;

			// Add to our list
			items.Add(item);

			// Add the button
			itemPanel.Items.Add(child);
		}

		/// <summary>
		/// Layout is suspended while the buttons are added and recalculated once at the end,
		/// instead of after each button.
		/// </summary>
		public void AddRange(KeyValueButton[] array)
		{
			// Suspend the button panel layout
			this.itemPanel.SuspendLayout();
			
			// Create sub item array
			DevComponents.DotNetBar.ButtonItem[] itemSubs = new DevComponents.DotNetBar.ButtonItem[array.Length];

			// Create the new child and set the text values.
			for ( int i = 0; i < array.Length; i++ )
			{
				// Convert the item button to a button item.
				itemSubs[i] = (DevComponents.DotNetBar.ButtonItem) itemPanel.ItemTemplate.Clone();
				itemSubs[i].Text = array[i].Text;
				itemSubs[i].Tag = array[i];
				array[i].Label = itemSubs[i];
			}

			// Add to our internal list
			items.AddRange(array);

			// Add the array of buttons
			itemPanel.Items.AddRange(itemSubs);
			
			// Resume the layout
			this.itemPanel.ResumeLayout();
			this.itemPanel.RecalcLayout();
		}

		/// <summary>
		/// Entries not in the list are ignored; otherwise the first panel item that is this entry's
		/// button is removed.
		/// </summary>
		public void RemoveItem (KeyValueButton item)
		{
			// Remove the item from the list
			if ( !items.Remove(item) )
				return;

			// Remove the item from the UI items
			for ( int i = 0; i < this.itemPanel.Items.Count; i++ )
			{
				if ( itemPanel.Items[i] == item.Label )
				{
					itemPanel.Items.RemoveAt(i);
					return;
				}
			}
		}
		
		public void ClearItems ()
		{
			this.items.Clear();
			itemPanel.Items.Clear();
		}

		/// <summary>
		/// Setting an index below zero or past the end appends instead of throwing.
		/// </summary>
		public KeyValueButton this[int index]
		{
			get { return items[index]; }
			set
			{
				// Add a new one if the index is out of range
				if ( index < 0 || index >= items.Count)
				{
					// Because this appends, the new entry's index can differ from the one that was
					// given.
					this.AddItem(value);
					return;
				}

				// Assign Label var and point the button at the new entry
				ButtonItem label = items[index].Label;
				label.Text = value.Text;
				label.Tag = value;
				value.Label = label;

				// Assign new value
				items[index] = value;
			}
		}

		// Create child controls
		private void CreateControls ()
		{
			// MAIN CONTAINER

			// Starting block
			this.SuspendLayout();

			// MENU SETTINGS
			this.itemPanel = new DevComponents.DotNetBar.ItemPanel();
			this.itemPanel.ForeColor = this.ForeColor;
			this.itemPanel.Font = this.Font;
			this.itemPanel.Location = new System.Drawing.Point(0, 0);
			this.itemPanel.Dock = DockStyle.Fill;
			// Horizontal orientation with MultiLine wraps the buttons into rows, and AutoScroll
			// covers overflow.
			this.itemPanel.ItemSpacing = 5;
			this.itemPanel.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Horizontal;
			this.itemPanel.Style = eDotNetBarStyle.Office2007;
			this.itemPanel.TabStop = true;
			this.itemPanel.TabIndex = 0;
			this.itemPanel.AutoScroll = true;
			this.itemPanel.AntiAlias = false;
			this.itemPanel.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Left;
			this.itemPanel.MultiLine = true;
			this.itemPanel.BackgroundStyle.BackColor = System.Drawing.Color.White;
			this.itemPanel.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.itemPanel.BackgroundStyle.BorderBottomWidth = 1;
			this.itemPanel.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int) (((byte) (127)))), ((int) (((byte) (157)))), ((int) (((byte) (185)))));
			this.itemPanel.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.itemPanel.BackgroundStyle.BorderLeftWidth = 1;
			this.itemPanel.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.itemPanel.BackgroundStyle.BorderRightWidth = 1;
			this.itemPanel.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.itemPanel.BackgroundStyle.BorderTopWidth = 1;
			this.itemPanel.BackgroundStyle.PaddingBottom = 1;
			this.itemPanel.BackgroundStyle.PaddingLeft = 1;
			this.itemPanel.BackgroundStyle.PaddingRight = 1;
			this.itemPanel.BackgroundStyle.PaddingTop = 1;
			this.itemPanel.ItemClick += new EventHandler (OnItemClicked);
			this.itemPanel.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";

			// Create buttons
			CreateTemplateControls();

			// Add all the child controls
			
			this.Controls.Add(this.itemPanel);

			// Complete the layout
			this.ResumeLayout(true);
		}

		/// <summary>
		/// The template has Stretch off so each cloned button sizes to its text instead of filling
		/// the row.
		/// </summary>
		private void CreateTemplateControls ()
		{
			ButtonItem item = new ButtonItem();
			item.Stretch = false;
			this.itemPanel.ItemTemplate = item;
		}

		/// <summary>
		/// Ignores clicks when no handler is attached or the sender is not a button tagged with its
		/// entry.
		/// </summary>
		private void OnItemClicked (object sender, EventArgs e)
		{
			if ( OnKeywordItemClicked == null )
				return;

			if ( !(sender is ButtonItem) )
				return;

			ButtonItem b = (ButtonItem) sender;
			if ( b == null )
				return;

			KeyValueButton kb = (KeyValueButton) b.Tag;
			if ( kb == null )
				return;

			// Invoke callback
			OnKeywordItemClicked(this, kb);
		}

		/// <summary>
		/// Moves focus to the panel so the keyboard can reach the buttons as soon as the tab is
		/// shown.
		/// </summary>
		public override void BecomesActive()
		{
			base.BecomesActive();
			this.itemPanel.Focus();
		}

#region SIZE HANDLING
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);			
		}

		/// <summary>
		/// The panel copied the font once when it was created, so later font changes are passed on
		/// here.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.itemPanel.Font = this.Font;
		}		
#endregion
	}
}

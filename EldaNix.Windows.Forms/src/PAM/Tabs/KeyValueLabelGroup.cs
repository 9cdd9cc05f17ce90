using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using DevComponents.DotNetBar;

namespace EldaNix.Windows.Forms.PAM.Tabs
{
	public class KeyValueLabelGroup
	{
		public KeyValueLabelGroup() : this("", new List<KeyValueLabel>(5)) {}
		/// <summary>
		/// Create a grouped set of lables
		/// </summary>
		/// <param name="title">The title to use for this set of data.</param>
		/// <param name="items">The data we're to store.</param>
		public KeyValueLabelGroup(string title, List<KeyValueLabel> items)
		{
			this.title = title;
			this.items = items;
			TitleItem = null;
			LabelItems = null;
			OwningControl = null;
		}

		internal int TitleLabelStaticWidth = 125;
		internal bool showValueLabel = true;

		#region Properties

		public string Title
		{
			get { return title; }
			set { title = value; OnTitleChanged(); }
		}
		public List<KeyValueLabel> Items
		{
			get { return items; }
			set { items = value; OnItemsChanged(); }
		}
		/// <summary>
		/// TitleItem starts null, so it must be assigned before BackColor, ForeColor or Font are
		/// used.
		/// </summary>
		public Color BackColor
		{
			get { return ((LabelItem)TitleItem).BackColor; }
			set { ((LabelItem)TitleItem).BackColor = value; }
		}
		public Color ForeColor
		{
			get { return ((LabelItem)TitleItem).ForeColor; }
			set { ((LabelItem)TitleItem).ForeColor = value; }
		}

		public Font Font
		{
			get { return ((LabelItem)TitleItem).Font; }
			set { ((LabelItem)TitleItem).Font = value; }
		}
		#endregion

		/// <summary>
		/// These statics are shared by every group.
		/// </summary>
		internal static int ItemSpacing = 5;
		internal static Color AlternatingItemBackColor = Color.LightGray;
		internal static StringAlignment TitleLabelHorisontalAlign = StringAlignment.Far;
		internal static Font TitleLabelFont = SystemFonts.MessageBoxFont;

		#region Internal data - mostly auto generated

		protected string title;
		protected List<KeyValueLabel> items;
		internal BaseItem TitleItem;
		internal List<ItemContainer> LabelItems;
		internal ItemPanel OwningControl;

		#endregion

		/// <summary>
		/// Returns the widest caption plus 10 from GetLabelWidth, plus another 10: a longest
		/// caption of 80 px gives 100.
		/// </summary>
		private int CalculateLabelWidth()
		{
			float width = 0;
			for (int i = 0; i < items.Count; i++ )
			{
				float newWidth = KeyValueLabelGroup.GetLabelWidth(TitleLabelFont, this);
				if (newWidth >= width)
					width = newWidth;
			}
			return (int) (width + 10); // add 10 pixels so we don't clip at the edge of the control
		}

		/// <summary>
		/// Generic "a data property has changed" helper.
		/// </summary>
		protected virtual void OnTitleChanged()
		{
			if (TitleItem != null)
				TitleItem.Text = title;
		}

		internal void UpdateControls(bool clearItems)
		{
			// remake the controls.
			OnItemsChanged();
		}
		/// <summary>
		/// Generic "a data property has changed" helper.
		/// </summary>
		protected virtual void OnItemsChanged()
		{
			if (OwningControl != null && LabelItems != null)
				foreach (ItemContainer oldContainer in LabelItems)
					OwningControl.Items.Remove(oldContainer);
			LabelItems = null;
			if (OwningControl == null || items == null || items.Count <= 0) return;
			LabelItems = new List<ItemContainer>(items.Count);

			// Rows built earlier by this group are removed before the new rows are appended.
			// Nothing is built until an owner and at least one item exist.
			float labelWidth = showValueLabel ? CalculateLabelWidth(): 0;

			// construct the rest
			for (int x = 0; x < items.Count; x++)
			{
				// containers get positioned more easily.
				ItemContainer container = new ItemContainer();
				container.LayoutOrientation = eOrientation.Horizontal;
				container.ItemAlignment = eItemAlignment.Near;
				container.Stretch = true;
				// for later lookup
				container.Tag = items[x];
				container.ItemSpacing = ItemSpacing;

				LabelItem valueLabel = null;
				// add the value label (if we have one)
				if (showValueLabel)
				{
					// ItemTemplate must be a LabelItem, or this cast throws.
					valueLabel = (LabelItem)OwningControl.ItemTemplate.Clone();
					valueLabel.WordWrap = true;
					valueLabel.Text = items[x].Text;
					valueLabel.TextAlignment = TitleLabelHorisontalAlign;
					valueLabel.Font = TitleLabelFont;
					valueLabel.Width = (int) labelWidth; // make stylish
					valueLabel.PaddingRight = OwningControl.ItemSpacing * 3; // add some space
					// add the titleItem - winforms
					container.SubItems.Add(valueLabel);
				}
				// Label keeps the caption, or null when captions are hidden. For text rows the
				// value item is stored in ValueLabel below.
				items[x].Label = valueLabel;

				// add the value - note that we test for a control first!
				if ((items[x] is KeyValueLabelControl) && ((KeyValueLabelControl)items[x]).Control != null)
				{
					// KeyValueLabelControl
					ControlContainerItem controlContainer = new ControlContainerItem();
					controlContainer.Expanded = true;
					// for later calls
					controlContainer.Tag = items[x];
					controlContainer.Control = ((KeyValueLabelControl)items[x]).Control;
					controlContainer.AutoExpand = true;
					controlContainer.ItemAlignment = eItemAlignment.Near;

					// move the item to the top left of its container
					controlContainer.Control.Location = new Point(0,0);

					container.SubItems.Add(controlContainer);
				}
				else
				{
					// plain-old KeyValueLabel
					LabelItem valueObject = (LabelItem)OwningControl.ItemTemplate.Clone();
					valueObject.WordWrap = true;
					valueObject.Text = items[x].Value;
					valueObject.Cursor = Cursors.Hand;
					if (items[x].LinkClicked != null)
						valueObject.MarkupLinkClick += new MarkupLinkClickEventHandler(items[x].LinkClicked.Invoke);
					items[x].Label = valueLabel;
					items[x].ValueLabel = valueObject;
					valueObject.ImagePosition = eImagePosition.Left;
					if (items[x].Icon != null)
						valueObject.Image = items[x].Icon;

					// make sure the container knows us...
					valueObject.Tag = items[x];
					// ... and we know our container - makes for smoother keyboard use.
					if (valueLabel != null)
						valueLabel.Tag = items[x];

					container.SubItems.Add(valueObject);
				}

				// add the container to the owning collection
				OwningControl.Items.Add(container);
				LabelItems.Add(container);
			}

			// Layout is recalculated once, after all rows are added.
			OwningControl.RecalcLayout();
		}

		/// <summary>
		/// Measures every caption with TextRenderer and returns the widest plus 10. An empty list
		/// gives 10.
		/// </summary>
		internal static float GetLabelWidth(Font f, KeyValueLabelGroup grp)
		{
			float width = 0;
			for (int i = 0; i < grp.Items.Count; i++ )
			{
				// Measure each panel item and set the width from the largest of any item
				Size size = TextRenderer.MeasureText(grp.Items[i].Text, f);
				if (size.Width >= width)
					width = size.Width;
			}
			// add 10 pixels so we don't clip at the edge of the control
			return width + 10;
		}
	}
}

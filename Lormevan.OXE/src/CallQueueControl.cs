/*
 * Shows call queue items as rows of a single-column, owner-drawn details ListView and raises
 * ItemActivated when the user picks one. The private items list is kept in the same order as the
 * ListView rows, so a row index doubles as an index into items for activation, lookup and removal.
 * Adding an item sets its Queue to this control, subscribes to its Changed event and inserts a row
 * whose Tag points back to the item; removing reverses these steps. Changed events either refresh
 * the row's text and colour or drop the item once its Queue names another owner. Colours come from
 * a ColorProfile, with disabled variants while SetActive(false) is in effect.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using Lormevan.OXE.Controls.CallQueue;
using EldaNix.Windows.Forms.Rendering;
using Monitor = System.Threading.Monitor;

internal class CallQueueControl : System.Windows.Forms.Control, ICallQueueBase, IColorProfile
{
	public event EventHandler<ItemActivatedArgs> ItemActivated;

	internal CallQueueList callQueue = null;

	private readonly System.Windows.Forms.ListView listView;

	/// <summary>
	/// Parallel to listView.Items: entry i and row i always refer to the same CallQueueItem, which
	/// every index-based member relies on.
	/// </summary>
	private readonly System.Collections.Generic.List<CallQueueItem> items;

	/// <summary>
	/// Taken from ColorProfile.ActiveProfile on the first item paint or set by ColorProfileChanged;
	/// header painting is skipped while it is null.
	/// </summary>
	private ColorProfile profile;

	private Font listFont;

	/// <summary>
	/// When false, activation is ignored and rows use the disabled colours without a selection
	/// highlight.
	/// </summary>
	private bool isActive;

	public CallQueueControl(CallQueueList clist, string columnsTitle)
	{
		SetStyle(System.Windows.Forms.ControlStyles.ContainerControl | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
		callQueue = clist;
		isActive = true;
		items = new System.Collections.Generic.List<CallQueueItem>(10);
		listView = new System.Windows.Forms.ListView
		{
			BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle,
			Font = clist.ApplicationFont,
			Dock = System.Windows.Forms.DockStyle.Fill,
			View = System.Windows.Forms.View.Details,
			ShowGroups = false,
			AutoArrange = false,
			FullRowSelect = true,
			HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable,
			OwnerDraw = true,
			AccessibleRole = System.Windows.Forms.AccessibleRole.List,
			AccessibleName = "CallQueue"
		};
		listView.DoubleClick += OnItemActivate;
		// A right click also activates, so only a left click merely selects.
		listView.MouseClick += OnListMouseClick;
		// Together with OnColumnWidthChanging this keeps the single column at the width
		// ResizeColumn gives it.
		listView.ColumnWidthChanging += OnColumnWidthChanging;
		listView.DrawColumnHeader += OnDrawColumnHeader;
		listView.DrawItem += OnDrawItem;
		System.Windows.Forms.ColumnHeader value = new System.Windows.Forms.ColumnHeader
		{
			Name = "colTitle",
			Text = columnsTitle
		};
		listView.Columns.Clear();
		listView.Columns.Add(value);
		Controls.Add(listView);
	}

	public void SetActive(bool isEnabled)
	{
		isActive = isEnabled;
		// ApplyBackColor reads profile, so a profile must already have been set by a paint or by
		// ColorProfileChanged.
		ApplyBackColor(isEnabled);
	}

	private void OnListMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if (!isActive)
		{
			return;
		}
		if (e.Button == System.Windows.Forms.MouseButtons.Right)
		{
			OnItemActivate(sender, System.EventArgs.Empty);
		}
	}

	private void OnDrawItem(object sender, System.Windows.Forms.DrawListViewItemEventArgs e)
	{
		// The Tag is the CallQueueItem set by InsertListItem.
		CallQueueItem callQueueItem = (CallQueueItem)e.Item.Tag;
		if (profile == null)
		{
			profile = ColorProfile.ActiveProfile;
		}
		if (!isActive)
		{
			// VIP or emergency items keep a distinct colour even when disabled.
			Color color = (callQueueItem.IsVipOrEmergency ? profile.CallQueueListDisabledItemForeColorVip : profile.CallQueueListDisabledItemForeColor);
			// Setting the colour asks for another paint (under Mono), so it is set only when it changes.
			if (e.Item.ForeColor != color)
				e.Item.ForeColor = color;
		}
		else
		{
			bool selected = e.Item.Selected;
			if (selected)
			{
				using SolidBrush brush = new SolidBrush(profile.CallQueueListBackSelectedColor);
				e.Graphics.FillRectangle(brush, e.Bounds);
			}
			// The VIP colour wins over the selected colour, so a selected VIP row gets the VIP
			// fore colour on the selected background.
			Color color = ((!callQueueItem.IsVipOrEmergency) ? (selected ? profile.CallQueueListSelectedForeColor : profile.CallQueueListForeColor) : profile.CallQueueListForeColorVip);
			if (e.Item.ForeColor != color)
				e.Item.ForeColor = color;
		}
		if (listView.View != System.Windows.Forms.View.Details)
		{
			return;
		}
		// Draws the text with the ForeColor just assigned above.
		e.DrawText();
	}

	private void OnDrawColumnHeader(object sender, System.Windows.Forms.DrawListViewColumnHeaderEventArgs e)
	{
		if (profile == null)
		{
			return;
		}
		using (SolidBrush brush = new SolidBrush(profile.CallQueueHeaderBgColor))
		{
			e.Graphics.FillRectangle(brush, e.Bounds);
		}
		using StringFormat format = new StringFormat
		{
			Alignment = StringAlignment.Near
		};
		using SolidBrush brush2 = new SolidBrush(profile.CallQueueHeaderForeColor);
		// The two leading spaces indent the title away from the header's left edge.
		e.Graphics.DrawString("  " + e.Header.Text, listView.Font, brush2, e.Bounds, format);
	}

	private void OnColumnWidthChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
	{
		System.Windows.Forms.ColumnWidthChangingEventArgs obj = e;
		bool cancel = true;
		obj.Cancel = cancel;
		// Cancelling and restoring the old width stops the user from dragging the column edge.
		e.NewWidth = listView.Columns[e.ColumnIndex].Width;
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		EventArgs e2 = e;
		base.OnSizeChanged(e2);
		ResizeColumn();
	}

	private void ApplyBackColor(bool isEnabled)
	{
		listView.BackColor = (isEnabled ? profile.CallQueueListBackColor : profile.CallQueueListBackColorDisabled);
	}

	private void ResizeColumn()
	{
		if (listView.Columns.Count >= 0)
		{
			// Two pixels less than the control leaves room for the FixedSingle border, e.g. a
			// 300-pixel control gives a 298-pixel column.
			listView.Columns[0].Width = Width - 2;
		}
	}

	/// <summary>
	/// Stores the row in item.ListItem so OnItemChanged can update it later; a negative position
	/// appends.
	/// </summary>
	private void InsertListItem(ref CallQueueItem item, int position)
	{
		System.Windows.Forms.ListViewItem listViewItem = new System.Windows.Forms.ListViewItem(item.Text);
		listViewItem.ForeColor = item.TextColor;
		listViewItem.Tag = item;
		CallQueueItem callQueueItem = item;
		callQueueItem.ListItem = listViewItem;
		bool lockTaken = false;
		try
		{
			// The same listView lock guards every row insert, removal and scan in this control.
			Monitor.Enter(listView, ref lockTaken);
			if (position >= 0)
			{
				listView.Items.Insert(position, listViewItem);
			}
			else
			{
				listView.Items.Add(listViewItem);
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(listView);
			}
		}
	}

	private void AttachItem(ref CallQueueItem item)
	{
		item.Changed += OnItemChanged;
	}

	private void DetachItem(ref CallQueueItem item)
	{
		item.Changed -= OnItemChanged;
	}

	private void OnItemChanged(object sender, EventArgs e)
	{
		if (!(sender is CallQueueItem callQueueItem))
		{
			return;
		}
		// An item whose Queue was cleared is ignored here.
		if (callQueueItem.Queue == null)
		{
			return;
		}
		if (callQueueItem.Queue != this)
		{
			// Queue now names another owner, so the item leaves this list.
			RemoveItem(callQueueItem);
		}
		else if (callQueueItem.ListItem != null)
		{
			callQueueItem.ListItem.Text = callQueueItem.Text;
			callQueueItem.ListItem.ForeColor = callQueueItem.TextColor;
		}
	}

	private void OnItemActivate(object sender, EventArgs e)
	{
		if (!isActive)
		{
			return;
		}
		EventHandler<ItemActivatedArgs> eventHandler = ItemActivated;
		if (eventHandler != null)
		{
			// Only the first selected row counts, and its index selects the matching entry in
			// items.
			int num = ((listView.SelectedItems.Count > 0) ? listView.SelectedItems[0].Index : (-1));
			if (num >= 0)
			{
				CallQueueItem item = items[num];
				ItemActivated(this, new ItemActivatedArgs(item, num, CallQueueTargets.None));
			}
		}
	}

	public void ColorProfileChanged(ColorProfile newProfile)
	{
		ColorProfile colorProfile = newProfile;
		profile = colorProfile;
		// Uses listView.Enabled rather than isActive to pick the back colour.
		ApplyBackColor(listView.Enabled);
	}

	public bool IgnoreProfileChanges => false;

	public void AddItem(CallQueueItem item)
	{
		CallQueueItem callQueueItem = item;
		// Queue is set before the handler is attached, so OnItemChanged sees this control as
		// owner.
		callQueueItem.Queue = this;
		items.Add(item);
		AttachItem(ref item);
		InsertListItem(ref item, -1);
	}

	public void AddItem(CallQueueItem item, int position)
	{
		CallQueueItem callQueueItem = item;
		callQueueItem.Queue = this;
		// Any position at or past the end becomes an append, e.g. with 3 items position 7 becomes
		// 3.
		if (position >= items.Count)
		{
			if (position > 0)
			{
				position = items.Count;
			}
			else
			{
				position = 0;
			}
		}
		items.Insert(position, item);
		AttachItem(ref item);
		InsertListItem(ref item, position);
	}

	public bool ContainsItem(CallQueueItem callQueueItem)
	{
		try
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(listView, ref lockTaken);
				// Matches by substring of OriginalWaitText, not by reference, e.g. "abc" matches a
				// row whose text is "xabcx"; a blank text never matches, and any exception is
				// traced and yields false.
				if (!string.IsNullOrWhiteSpace(callQueueItem.OriginalWaitText))
				{
					return listView.Items.Cast<System.Windows.Forms.ListViewItem>().Any((System.Windows.Forms.ListViewItem item) => item.Tag is CallQueueItem && ((CallQueueItem)item.Tag).OriginalWaitText.Contains(callQueueItem.OriginalWaitText));
				}
				return false;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(listView);
				}
			}
		}
		catch (Exception obj)
		{
			Trace.WriteLine(obj);
			return false;
		}
	}

	public void MoveItem(int fromIndex, int toIndex)
	{
		int count = items.Count;
		int num = fromIndex;
		// Both indexes must be below the current count before anything is removed.
		bool num2 = count <= num || count <= toIndex;
		if (!num2)
		{
			try
			{
				CallQueueItem item = (CallQueueItem)listView.Items[fromIndex].Tag;
				RemoveItemAt(fromIndex);
				// toIndex refers to the shortened list, e.g. with 5 items MoveItem(0, 4) removes
				// one and then appends at 4; any exception is swallowed.
				AddItem(item, toIndex);
			}
			catch
			{
			}
		}
	}

	public void RemoveItem(CallQueueItem item)
	{
		// The index is read before removal so the row at the same position can be removed from
		// listView.
		int num = items.IndexOf(item);
		DetachItem(ref item);
		items.Remove(item);
		bool lockTaken = false;
		try
		{
			Monitor.Enter(listView, ref lockTaken);
			listView.Items.RemoveAt(num);
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(listView);
			}
		}
		item.Queue = null;
	}

	public void RemoveItemAt(int index)
	{
		int num = index;
		int count = items.Count;
		// Out-of-range indexes are ignored.
		if (num >= 0 && count > index)
		{
			CallQueueItem callQueueItem = items[index];
			callQueueItem.Queue = null;
			DetachItem(ref callQueueItem);
			items.RemoveAt(index);
			bool lockTaken = false;
			try
			{
				Monitor.Enter(listView, ref lockTaken);
				listView.Items.RemoveAt(index);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(listView);
				}
			}
		}
	}

	public void ClearItems()
	{
		// Items keep their Changed subscription and Queue value after this.
		items?.Clear();
		bool lockTaken = false;
		try
		{
			Monitor.Enter(listView, ref lockTaken);
			listView.Items.Clear();
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(listView);
			}
		}
	}

	public CallQueueItem GetFirstItem()
	{
		System.Collections.Generic.List<CallQueueItem> list = items;
		CallQueueItem result;
		if (list == null)
		{
			result = null;
		}
		else
		{
			System.Collections.Generic.List<CallQueueItem> source = list;
			// Returns null when the list is empty.
			result = source.FirstOrDefault();
		}
		return result;
	}

	public CallQueueItem GetItem(int index)
	{
		// An index at or past the end gives null.
		if (items != null && items.Count > index)
		{
			return items[index];
		}
		return null;
	}

	public Font ListFont
	{
		get
		{
			return listFont;
		}
		set
		{
			Font font = value;
			listFont = font;
			// Also applies the font to the rows.
			listView.Font = value;
		}
	}

	/// <summary>
	/// Counts rows, which matches items while the two stay in step.
	/// </summary>
	public int ItemCount => listView.Items.Count;

	public void SetHeaderText(string text)
	{
		if (listView != null && listView.Columns.Count > 0)
		{
			listView.Columns[0].Text = text;
		}
	}

	public string GetItemText(int index)
	{
		if (items != null && items.Count > index)
		{
			return items[index].Text;
		}
		// An index at or past the end gives an empty string.
		return string.Empty;
	}
}

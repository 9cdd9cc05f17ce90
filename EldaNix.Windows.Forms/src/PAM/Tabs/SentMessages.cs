/*
 * Shows sent messages as read-only rows in a DataGridViewX and raises OnOpenMessageRequest when a
 * row is double-clicked. The constructor builds the grid and its nine columns through
 * InitControls, and AddItems depends on them: it returns at once when the grid has no columns.
 * Each added SentMessageItem is kept in the items list, stored in its row's Tag and given a
 * reference back to that row. The double-click handler and the remove methods use these links to
 * go from row to item and back.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using DevComponents.DotNetBar.Controls;

using EldaNix.Windows.Forms.PAM;

namespace EldaNix.Windows.Forms.PAM.Tabs
{
    /// <summary>
    /// Carries the item behind the double-clicked row to OnOpenMessageRequest handlers.
    /// </summary>
    public class SentMessageOpeningArgs : EventArgs
    {
        public SentMessageItem Message;

        public SentMessageOpeningArgs(SentMessageItem message)
        {
            Message = message;
        }
    }

	/// <summary>
	/// The items list and the grid rows stay in step only through these methods: AddItems appends
	/// to both, ClearItems empties both, RemoveItemAt takes one from each, and RemoveItem changes
	/// only the grid.
	/// </summary>
	public class SentMessages<T> : TabBase<T> where T : class
	{
		#region Controls
		private DataGridViewX messageGrid;
		private DataGridViewImageColumn colFlagged;
		private DataGridViewImageColumn colStatus;
		private DataGridViewTextBoxColumn colSubject;
		private DataGridViewTextBoxColumn colMessage;
		private DataGridViewTextBoxColumn colSentAt;
		private DataGridViewImageColumn colWebClient;
		private DataGridViewImageColumn colSMS;
		private DataGridViewImageColumn colEmail;
		private DataGridViewTextBoxColumn colFullName;
		#endregion Controls

		// Data
		private List<SentMessageItem> items = null;

		// Ui Settings
		private Color alternatingItemBackColor = Color.FromArgb(240, 240, 240);

        // Icons
        private Image targetMessageImage = null;
        /// <summary>
        /// A 1x1 blank bitmap placed in image cells with nothing to show, such as an untargeted
        /// channel, so those cells look empty instead of showing a default image.
        /// </summary>
        private Bitmap nullImage = new Bitmap(1,1);

        /// <summary>
        /// Raised when a message (row in grid) is Requested / Opened
        /// </summary>
        public event EventHandler<SentMessageOpeningArgs> OnOpenMessageRequest = null;

		#region Constructor
		public SentMessages()
		{
			// 10 is only the starting capacity; the list grows as items are added.
			items = new List<SentMessageItem>(10);
			Text = "Sent Messages";

			this.Dock = DockStyle.Fill;

			// The grid and columns are created here, and every member that touches messageGrid or
			// a column relies on this having run.
			InitControls();
		}
		#endregion

		#region Public methods
		public void SortByColumn(SortColumn column, bool ascending)
		{
			DataGridViewColumn gridColumn = null;
			// Maps the public enum onto a text column; a value outside the enum leaves gridColumn
			// null, so the grid is not re-sorted.
			if (column == SortColumn.SentAt)
				gridColumn = colSentAt;
			else if (column == SortColumn.Message)
				gridColumn = colMessage;
			else if (column == SortColumn.Subject)
				gridColumn = colSubject;

			if (gridColumn != null)
				messageGrid.Sort(gridColumn, ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
		}

		public void AddItem(SentMessageItem item)
		{
			// Wraps the item in a one-element array so single and batch adds share the same
			// row-building code.
			AddItems(new SentMessageItem[] { item });
		}

		public void AddItems(SentMessageItem[] messageItems)
		{
			if (messageItems == null || messageItems.Length == 0)
				return;

			// Columns exist only after InitControls; without them the cell indexes below would not
			// be valid.
			if (messageGrid.Columns.Count < 1)
				return;

			// Add messages to session
			this.items.AddRange(messageItems);

			// Add to grid
			messageGrid.SuspendLayout();

			for (int i = 0; i < messageItems.Length; ++i)
			{
                // Rows.Add() returns the new row's index, which is used to fetch the row it just
                // created.
                var row = messageGrid.Rows[messageGrid.Rows.Add()];
                // Cells are addressed by each column's Index, so the display order set in
                // InitControls does not affect this code.
                row.Cells[this.colFlagged.Index].Value = ImportanceFlagImage(messageItems[i].ImportanceFlag);
                row.Cells[this.colStatus.Index].Value = StatusFlagImage(messageItems[i].StatusFlag);
				row.Cells[this.colSubject.Index].Value = messageItems[i].Subject;
				row.Cells[this.colMessage.Index].Value = messageItems[i].Message;
				row.Cells[this.colSentAt.Index].Value = messageItems[i].SentAt;
                // Channel cells start blank and get the target icon below only when the item
                // targets that channel.
                row.Cells[this.colWebClient.Index].Value = this.nullImage;
                row.Cells[this.colSMS.Index].Value = this.nullImage;
                row.Cells[this.colEmail.Index].Value = this.nullImage;
                row.Cells[this.colFullName.Index].Value = messageItems[i].FullName;
				// Tag and Row link row and item both ways: the double-click handler reads Tag, and
				// RemoveItem and RemoveItemAt use Row.
				row.Tag = messageItems[i];

				messageItems[i].Row = row;

                // The icon is read as each row is added, so a later change to TargetMessageImage
                // only affects rows added after it; with no image set, CallControls.greenled is
                // used.
                Image icon = this.targetMessageImage != null ? this.targetMessageImage : CallControls.greenled;

                if (messageItems[i].TargetWebClient)
                    row.Cells[this.colWebClient.Index].Value = icon;
                if (messageItems[i].TargetSMS)
                    row.Cells[this.colSMS.Index].Value = icon;
                if (messageItems[i].TargetEmail)
                    row.Cells[this.colEmail.Index].Value = icon;
			}

			// Pairs with SuspendLayout above, so layout runs once for the whole batch.
			messageGrid.ResumeLayout(true);
		}

		public void RemoveItem(SentMessageItem item)
		{
			// Takes only the grid row out; the item stays in the items list, and an item that
			// never got a row is ignored.
			if (item.Row != null)
				messageGrid.Rows.Remove(item.Row);
		}

		/// <summary>
		/// The index refers to the items list; the item's own grid row is removed with it.
		/// </summary>
		public void RemoveItemAt(int index)
		{
			// The list indexer throws for an index outside 0..Count-1 before anything is removed.
			SentMessageItem item = this.items[index];
			this.items.RemoveAt(index);
			// The row is removed only while it still belongs to this grid, so a row already taken
			// out, for example by RemoveItem, is not removed twice.
			if (item.Row != null && item.Row.DataGridView == messageGrid)
				messageGrid.Rows.Remove(item.Row);
		}

		public void ClearItems()
		{
			// Both the list and the grid are emptied; the items keep their Row references.
			this.items.Clear();
			messageGrid.Rows.Clear();
		}

		public void Sort()
		{
			// Does nothing until some column has a sort order; the constructor sorts by Sent at,
			// so one is normally set.
			if (messageGrid.SortedColumn != null && messageGrid.SortOrder != SortOrder.None)
			{
				// Re-sorts the current column with the direction flipped: an ascending grid
				// becomes descending and the other way round, so two calls restore the first
				// order.
				messageGrid.Sort(messageGrid.SortedColumn, messageGrid.SortOrder == SortOrder.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending);
			}
		}
		#endregion

		#region Private methods
		/// <summary>
		/// High and Low get priority icons; any other value gets the blank bitmap.
		/// </summary>
		private Image ImportanceFlagImage(SentMessageItem.Importance importance)
		{
			if (importance == SentMessageItem.Importance.High)
				return CallControls.priority_high;
			else if (importance == SentMessageItem.Importance.Low)
				return CallControls.priority_low;

			// normal priority = no icon
			return this.nullImage;
		}

		private Image StatusFlagImage(SentMessageItem.Status status)
		{
			// Only Read gets the read icon; every other status shows as unread.
			if (status == SentMessageItem.Status.Read)
				return CallControls.msg_read;

			return CallControls.msg_unread;
		}

		#region Events

		/// <summary>
		/// Opens the first selected row; with FullRowSelect the selection is made of whole rows.
		/// </summary>
		private void OnMessageGridDoubleClicked(object sender, EventArgs e)
		{
			// Anything registered ?
			if (OnOpenMessageRequest == null)
				return;

			// Get associated data
			if (messageGrid.SelectedRows == null || messageGrid.SelectedRows.Count <= 0)
				return;

			// A row without a Tag has no item to open and is skipped.
			if (messageGrid.SelectedRows[0].Tag == null)
				return;

			// The cast throws InvalidCastException if Tag holds anything other than a
			// SentMessageItem.
			SentMessageItem item = (SentMessageItem)messageGrid.SelectedRows[0].Tag;

			// Fire event if valid
			if(item != null)
				OnOpenMessageRequest(this, new SentMessageOpeningArgs(item));
		}
		#endregion

		#region Initializing
		/// <summary>
		/// Creates, styles and fills the grid, then adds it to this control; the constructor runs
		/// it once.
		/// </summary>
		private void InitControls()
		{
			// Message Grid
			messageGrid = new DataGridViewX();

			messageGrid.Dock = DockStyle.Fill;
			// Edits can only come from code, and with ReadOnly below the user cannot change cells.
			messageGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
			messageGrid.AllowUserToDeleteRows = false;
			messageGrid.AllowUserToAddRows = false;
			messageGrid.AllowUserToOrderColumns = false;
			messageGrid.AllowUserToResizeRows = false;
			messageGrid.AllowUserToResizeColumns = true;
			messageGrid.ShowEditingIcon = false;
			messageGrid.RowHeadersVisible = false;
			messageGrid.AllowUserToResizeColumns = true;
			messageGrid.ReadOnly = true;
			messageGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			// The grid-wide Fill applies only to columns without their own AutoSizeMode; below,
			// every column except Message uses AllCells.
			messageGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			messageGrid.BackgroundColor = Color.White;
			messageGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			messageGrid.ForeColor = Color.Black;
			messageGrid.BorderStyle = BorderStyle.Fixed3D;
			messageGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			// Double-click is the only path that raises OnOpenMessageRequest.
			messageGrid.DoubleClick += OnMessageGridDoubleClicked;

			#region Styling
			messageGrid.ColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			messageGrid.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            messageGrid.ColumnHeadersDefaultCellStyle.NullValue = null;

            // Centred by default, which the icon columns keep; the four text columns are switched
            // to left alignment further down.
            messageGrid.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			messageGrid.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			messageGrid.DefaultCellStyle.SelectionForeColor = Color.Black;

			messageGrid.AlternatingRowsDefaultCellStyle = messageGrid.DefaultCellStyle;
			// alternatingItemBackColor is read here, during construction, and nowhere else.
			messageGrid.AlternatingRowsDefaultCellStyle.BackColor = alternatingItemBackColor;
			messageGrid.AlternatingRowsDefaultCellStyle.SelectionForeColor = Color.Black;
			messageGrid.AlternatingRowsDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			#endregion Styling

			// Columns
			colFlagged = new DataGridViewImageColumn();
			colStatus = new DataGridViewImageColumn();
			colSubject = new DataGridViewTextBoxColumn();
			colMessage = new DataGridViewTextBoxColumn();
            colSentAt = new DataGridViewTextBoxColumn();
            colWebClient = new DataGridViewImageColumn();
            colSMS = new DataGridViewImageColumn();
            colEmail = new DataGridViewImageColumn();
            colFullName = new DataGridViewTextBoxColumn();

			colFlagged.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			colFlagged.MinimumWidth = 16;
            colFlagged.ValueType = typeof(Image);
            // The column Image is what an image cell shows before a value is set, so new cells
            // look blank.
            colFlagged.Image = this.nullImage;

            colStatus.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colStatus.MinimumWidth = 16;
            colStatus.ValueType = typeof(Image);
            colStatus.Image = this.nullImage;

            colWebClient.HeaderText = "Web";
            colSMS.HeaderText = "SMS";
            colEmail.HeaderText = "Email";

            colWebClient.AutoSizeMode = colSMS.AutoSizeMode = colEmail.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colWebClient.MinimumWidth = colSMS.MinimumWidth = colEmail.MinimumWidth = 16;
            colWebClient.ValueType = typeof(Image);
            colWebClient.Image = this.nullImage;
            colSMS.ValueType = typeof(Image);
            colSMS.Image = this.nullImage;
            colEmail.ValueType = typeof(Image);
            colEmail.Image = this.nullImage;

			colSubject.HeaderText = "Subject";
			colSubject.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			colSubject.MinimumWidth = 95;

			// Message is the only Fill column, so it takes the width the others leave, but never
			// less than 175 pixels.
			colMessage.HeaderText = "Message";
			colMessage.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			colMessage.Resizable = DataGridViewTriState.True;
			colMessage.MinimumWidth = 175;

			colSentAt.HeaderText = "Sent at";
			colSentAt.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			colSentAt.MinimumWidth = 150;

			colFullName.HeaderText = "Recipient";
			colFullName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			colFullName.MinimumWidth = 175;

			// Styling
			colSubject.DefaultCellStyle.Alignment = colMessage.DefaultCellStyle.Alignment = colFullName.DefaultCellStyle.Alignment = colSentAt.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			colSubject.CellTemplate.Style.Alignment = colMessage.CellTemplate.Style.Alignment = colFullName.CellTemplate.Style.Alignment = colSentAt.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;

			// Display order puts Recipient before the three channel columns.
			messageGrid.Columns.AddRange(new DataGridViewColumn[]{
				colFlagged,
				colStatus,
				colSubject,
				colMessage,
				colSentAt,
                colFullName,
                colWebClient,
                colSMS,
                colEmail
			});

			// Sorting the still-empty grid sets Sent at, descending, as the sort column and order
			// that Sort() later reads.
			messageGrid.Sort(colSentAt, ListSortDirection.Descending);

			this.Controls.Add(messageGrid);
		}
		#endregion
		#endregion


		#region Properties
		/// <summary>
		/// The setter only stores the colour; the grid style has already taken its value in
		/// InitControls.
		/// </summary>
		public Color AlternatingItemBackColor
		{
			get{return alternatingItemBackColor;}
			set{alternatingItemBackColor = value;}
		}

        /// <summary>
        /// Gets/Sets the image used for message targeting.
        /// </summary>
        public Image TargetMessageImage
        {
            get { return this.targetMessageImage; }
            // Read by AddItems for each new row; null falls back to CallControls.greenled.
            set { this.targetMessageImage = value; }
        }

		/// <summary>
		/// These header properties read and write the column headers directly; the columns exist
		/// from construction, so they work at any time.
		/// </summary>
		public string SubjectColumnText
		{
			get{return colSubject.HeaderText;}
			set{colSubject.HeaderText = value;}
		}

		public string MessageColumnText
		{
			get{return colMessage.HeaderText;}
			set{colMessage.HeaderText = value;}
		}

		public string SentAtColumnText
		{
			get{return colSentAt.HeaderText;}
			set{colSentAt.HeaderText = value;}
		}

		public string RecipientColumnText
		{
			get{return colFullName.HeaderText;}
			set{colFullName.HeaderText = value;}
		}

        public string WebClientColumnText
        {
            get { return colWebClient.HeaderText; }
            set { colWebClient.HeaderText = value; }
        }

        public string SMSColumnText
        {
            get { return colSMS.HeaderText; }
            set { colSMS.HeaderText = value; }
        }

        public string EmailColumnText
        {
            get { return colEmail.HeaderText; }
            set { colEmail.HeaderText = value; }
        }

        public string FlaggedColumnText
        {
            get { return colFlagged.HeaderText; }
            set { colFlagged.HeaderText = value; }
        }

        public string StatusColumnText
        {
            get { return colStatus.HeaderText; }
            set { colStatus.HeaderText = value; }
        }

        public bool ShowRecipientColumn
        {
            get { return colFullName.Visible; }
            // Hides or shows the Recipient column; the cell values stay either way.
            set { colFullName.Visible = value; }
        }
		#endregion

		#region Subclasses
		#region Enums
		/// <summary>
		/// Values understood by SortByColumn, each mapped to one text column.
		/// </summary>
		public enum SortColumn
		{
			Subject,
			Message,
			SentAt
		}
		#endregion
		#endregion

	}
}

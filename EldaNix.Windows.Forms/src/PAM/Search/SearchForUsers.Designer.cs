using System;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.PAM.Search
{
    /// <summary>
    /// Generic search utilitiy.
    /// </summary>
    public partial class SearchForUsers
    {
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.Controls.TextBoxX txtSearchTerm;
        private DevComponents.DotNetBar.ButtonX btnSearch;
        private DevComponents.DotNetBar.Controls.ListViewEx lstResult;
        private System.Windows.Forms.ColumnHeader colUsername;
        private System.Windows.Forms.ColumnHeader colFirstName;
        private System.Windows.Forms.ColumnHeader colLastName;
        private DevComponents.DotNetBar.ButtonX btnSelectAll;


        /// <summary>
        /// Column id - name table.
        /// </summary>
        private Dictionary<string, string> resultColumns;

        /// <summary>
        /// User Search event for that search tool.
        /// </summary>
        public event BasicSearch OnBasicSearch;
        public event BasicSearchComplete OnBasicSearchComplete;


        /// <summary>
        /// Constructor.
        /// </summary>
        public SearchForUsers()
        {
            resultRows = null;
            OnBasicSearch = null;
            OnBasicSearchComplete = null;
            components = null;

            // initialize everything.
            InitializeComponent();

            resultRows = new List<BasicSearchResultRow>(10);
            resultColumns = new Dictionary<string, string>(5);

            this.Icon = CallControls.search;


        }
        private List<BasicSearchResultRow> resultRows;
        #region UI Members
        /// <summary>
        /// This method is for setting the result grid columns.
        /// </summary>
        /// <param name="columnInfo">Column id and column name table.</param>
        public void SetResultColumns(Dictionary<string, string> columnInfo)
        {

            this.resultColumns = columnInfo;

            lstResult.SuspendLayout();

            // Clear all existing items and existing columns
            lstResult.Items.Clear();
            lstResult.Columns.Clear();

            // calculate the width of the column.
            int width = lstResult.Width / columnInfo.Count - 10;

            // Create new columns.
            foreach (string key in columnInfo.Keys)
            {
                ColumnHeader column = new ColumnHeader();
                column.Text = columnInfo[key];
                column.Name = key;
                column.Width = width;
                lstResult.Columns.Add(column);
            }

            // allow the list view to arrange.
            lstResult.ResumeLayout(true);
        }

        public void AddItemsToResultList(BasicSearchResultRow[] rows, bool updateList)
        {
            // set the row whole
            resultRows.AddRange(rows);

            if (updateList) ItemsToList();
        }

        /// <summary>
        /// clear the result grid.
        /// </summary>
        public void ClearAll(bool includeColumns)
        {
            // clear both grid control and search result array.
            lstResult.Items.Clear();

            // column subtracted if necessary.
            if (includeColumns)
                resultColumns.Clear();

            // clear all the records and search field.
            resultRows.Clear();
            txtSearchTerm.Text = "";

            txtSearchTerm.Focus();
            // replant the focus at the search term field.
        }

        public void SortList(SortOrder sortingOrder)
        {
            // set the sorting requirement for the list view
            this.lstResult.Sorting = sortingOrder;

            // and call for sorting.
            this.lstResult.Sort();

            // listview will do the rest.
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Precondition : 
        ///    List must contain at least one item to sort(well actually 
        ///    its no problem even if theres no items but sorting multiple columns
        ///    is not supported in that case.)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnResultColumnClicked(object sender, ColumnClickEventArgs e)
        {
            lstResult.Sorting = lstResult.Sorting == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            lstResult.Sort();
        }
        

        /// <summary>
        /// Create items in the list view. Called after search event done.
        /// </summary>
        private void ItemsToList()
        {
            lstResult.SuspendLayout();

            lstResult.Items.Clear();

            // loop the all result itmes
            for (int cur = 0; cur < resultRows.Count; cur++)
            {
                ListViewItem item = new ListViewItem();

                // no item appended to the list view, so no text is appended.
                bool noFirstItem = false;

                // foreach column,
                foreach (string id in resultColumns.Keys)
                {
                    // look at whether the current row instance 
                    // from the search result has value for current column.
                    if (!resultRows[cur].ColumnValues.ContainsKey(id))
                        continue;

                    string value = resultRows[cur].ColumnValues[id];

                        if (!noFirstItem)
                        {
                            item.Text = value;
                            noFirstItem = true;
                        }
                        else
                            item.SubItems.Add(value);
                }

                item.Tag = resultRows[cur];

                lstResult.Items.Add(item);

            }

            lstResult.ResumeLayout(true);
        }
        #endregion

        /// <summary>
        /// Always focus on the search term field.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            txtSearchTerm.Focus();
        }

        protected override void OnShown(EventArgs e)
        {
            txtSearchTerm.Focus();
        }

        /// <summary>
        /// Raise search event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSearch(object sender, EventArgs e)
        {
            // raise search event and automatically block when no handler given.
            // also, empty string cannot do.
            if(OnBasicSearch != null && txtSearchTerm.Text.Length > 0)
                OnBasicSearch.Invoke(this, new BasicSearchEventArgs(txtSearchTerm.Text));
        }

        /// <summary>
        /// Check all the checkboxes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectAll(object sender, EventArgs e)
        {
            // when all is checked, skip the whole process.
            if (lstResult.CheckedItems != null && lstResult.Items.Count == lstResult.CheckedItems.Count) return;

            // check all the boxes.
            for (int cur = 0; cur < lstResult.Items.Count; cur++)
                lstResult.Items[cur].Checked = true;
        }

        /// <summary>
        /// Done with the list of selected value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOK(object sender, EventArgs e)
        {
            // check if the event is hooked and thereby something is selected.
            if (OnBasicSearchComplete == null || lstResult.CheckedItems == null || lstResult.CheckedItems.Count <= 0)
                return;

            List<BasicSearchResultRow> selectedRows = new List<BasicSearchResultRow>(lstResult.CheckedItems.Count);

            // loop the checked item collections.
            for (int cur = 0; cur < lstResult.CheckedItems.Count; cur++)
            {
                if (lstResult.CheckedItems[cur].Tag == null || !(lstResult.CheckedItems[cur].Tag is BasicSearchResultRow))
                    continue;

                selectedRows.Add((BasicSearchResultRow)lstResult.CheckedItems[cur].Tag);
            }

            // raise the event.
            OnBasicSearchComplete.Invoke(this, new BasicSearchCompleteEventArgs(selectedRows.ToArray()));
            ClearAll(false);

            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Cancel the search dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelDialog(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Run the search when pressed enter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSearchFieldKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                OnSearch(sender, EventArgs.Empty);
        }

        public List<BasicSearchResultRow> ResultRows
        {
            get { return resultRows; }
            set { resultRows = value; }
        }

        #region Form Designer generated code.

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>

        private void InitializeComponent() {

            btnOK = new DevComponents.DotNetBar.ButtonX();
            btnCancel = new DevComponents.DotNetBar.ButtonX();
            txtSearchTerm = new DevComponents.DotNetBar.Controls.TextBoxX();
            btnSearch = new DevComponents.DotNetBar.ButtonX();
            lstResult = new DevComponents.DotNetBar.Controls.ListViewEx();
            colUsername = new System.Windows.Forms.ColumnHeader();
            colFirstName = new System.Windows.Forms.ColumnHeader();
            colLastName = new System.Windows.Forms.ColumnHeader();
            btnSelectAll = new DevComponents.DotNetBar.ButtonX();
            SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            btnOK.Location = new System.Drawing.Point(339, 186);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 4;
            btnOK.Text = "&OK";
            btnOK.Click += new System.EventHandler(OnOK);
            // 
            // btnCancel
            // 
            btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(258, 186);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "&Cancel";
            btnCancel.Click += new System.EventHandler(OnCancelDialog);
            // 
            // txtSearchTerm
            // 
            txtSearchTerm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            txtSearchTerm.Border.Class = "TextBoxBorder";
            txtSearchTerm.Location = new System.Drawing.Point(12, 12);
            txtSearchTerm.Name = "txtSearchTerm";
            txtSearchTerm.Size = new System.Drawing.Size(402, 20);
            txtSearchTerm.TabIndex = 0;
            txtSearchTerm.KeyUp += new System.Windows.Forms.KeyEventHandler(OnSearchFieldKeyUp);
            // 
            // btnSearch
            // 
            btnSearch.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnSearch.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            btnSearch.Location = new System.Drawing.Point(330, 38);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new System.Drawing.Size(84, 23);
            btnSearch.TabIndex = 1;
            btnSearch.Text = "&Search";
            btnSearch.Click += new System.EventHandler(OnSearch);
            // 
            // lstResult
            // 
            lstResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            lstResult.Border.Class = "ListViewBorder";
            lstResult.CheckBoxes = true;
            lstResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            colUsername,
            colFirstName,
            colLastName});
            lstResult.Location = new System.Drawing.Point(12, 67);
            lstResult.Name = "lstResult";
            lstResult.Size = new System.Drawing.Size(402, 113);
            lstResult.Sorting = System.Windows.Forms.SortOrder.Ascending;
            lstResult.TabIndex = 2;
            lstResult.UseCompatibleStateImageBehavior = false;
            lstResult.View = System.Windows.Forms.View.Details;
            lstResult.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(OnResultColumnClicked);
            // 
            // colUsername
            // 
            colUsername.Text = "Username";
            colUsername.Width = 120;
            // 
            // colFirstName
            // 
            colFirstName.Text = "First Name";
            colFirstName.Width = 124;
            // 
            // colLastName
            // 
            colLastName.Text = "Last Name";
            colLastName.Width = 155;
            // 
            // btnSelectAll
            // 
            btnSelectAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnSelectAll.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            btnSelectAll.Location = new System.Drawing.Point(12, 186);
            btnSelectAll.Name = "btnSelectAll";
            btnSelectAll.Size = new System.Drawing.Size(96, 23);
            btnSelectAll.TabIndex = 3;
            btnSelectAll.Text = "Select All";
            btnSelectAll.Click += new System.EventHandler(OnSelectAll);
            // 
            // SearchForUsers
            // 
            AcceptButton = this.btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = this.btnCancel;
            ClientSize = new System.Drawing.Size(426, 221);
            Controls.Add(btnSelectAll);
            Controls.Add(lstResult);
            Controls.Add(btnSearch);
            Controls.Add(txtSearchTerm);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SearchForUsers";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Find User";
            TopMost = true;
            ResumeLayout(false);

        }
        #endregion
    }
}

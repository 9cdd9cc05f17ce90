using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;
using System.ComponentModel;
using EldaNix.Windows.Forms.Rendering;
using EldaNix.Windows.Forms.PAM.Tabs;
using EldaNix.Windows.Forms.Interfaces;

namespace EldaNix.Windows.Forms.PAM
{
    /// <summary>
    /// <p><h1>TellusPAM</h1>
    /// A generic implementation of a search- and result-grid with a details display.<br>
    /// The grid will show records, and when clicking any of the records the inquiry pane will be updated.<br>
    /// All query-, detail-, and appearance-logic is controlled through the TabBase generic class.<br>
    /// <br>
    /// You must create a derived class from TabBase to access the Tellus PAM object. You can have as many
    /// tabs as you want.
    /// </p>
    /// <h1>Grid</h1>
    /// <p>Columns are defined by using the <code>NewResultColumn()</code> to create a new ResultColumn object.
    /// From the newly created ResultColumn you can set anything you want, and it will be applied right away.
    /// All column types that the grid can show are documented. Besides simple appearance settings, the column
    /// defines what data it can show by the TabBase class, by the <code>ResultRow</code> object it represents.
    /// <br>
    /// Rows are added by calling <code>NewResultRow()</code> and by doing this another handle is established to be used
    /// by the client. On the handle you must also set the cell data to be show in the grid.
    /// </p>
    /// <h1>Results In Minor Size</h1>
    /// <p>When no inquiry tabs are in use, the TellusPAM class can be used to show a minor list, such as a small grid,
    /// without an inquiry section. Call <code>SetVisibleControls()</code> with showDetails set to false to hide the inquiry
    /// tabs. When doing this, it is recommended that you also set the property <code>IsSearchListExpanded</code> to true,
    /// to prevent the list from collapsing.
    /// </p>
    /// </summary>
    public class TellusPAM<T> : UserControl, IPage where T : class
    {
        #region Events
        public event ResultGridItemClicked OnResultGridItemClicked = null;
        public event SelectedTabChanged OnSelectedTabChanged = null;
        public event ColumnSizeChanged OnColumnSizeChanged = null;
        public event ColumnHeaderPositionChanged OnColumnHeaderPositionChanged = null;
        public event EventHandler OnActivated = null;
        public event EventHandler OnDeactivated = null;
        #endregion

        #region Private members
        private string title = "Tellus PAM";
        private Image icon = null;
        private bool isActive = false;
        private List<TabBase<T>> tabPages = null;
        private IPageContainer pageContainer = null;
        private bool eventsIsSuspended = false;
        private Image emptyImageCellImage = null;
        Dictionary<string,DataGridViewAutoSizeColumnMode> cachedColumnSizeMapping = new Dictionary<string,DataGridViewAutoSizeColumnMode>();
        #endregion

        /// <summary>
        /// Creates a new TellusPanel and initializes the internal settings:
        ///  - creates result tab group
        ///  - sets initial splitter positions
        ///  - establishes the image cell column to use
        /// </summary>
        public TellusPAM()
        {
            // Every tab passed to AddTab is appended here, and SelectedTabIndex and OnFontChanged
            // work from this list. RemoveTab and RemoveAllTabs change only the tab control, so
            // entries stay in this list after their tabs are removed.
            this.tabPages = new List<TabBase<T>>(5);
            InitializeComponent();
            tcTabs.Size = new Size(this.Width, 250);
            tcTabs.Animate = false;
            // Grid stuff
            // The designer adds the placeholder columns Column1 to Column6. Clearing them leaves
            // only columns made by NewResultColumn, whose Tag holds a ResultColumn that
            // GetColumnsState, Columns and the indexer read.
            dgResults.Columns.Clear();
            dgResults.Rows.Clear();
            dgResults.ColumnWidthChanged += new DataGridViewColumnEventHandler(OnGridColumnWidthChanged);
            dgResults.ColumnDisplayIndexChanged += new DataGridViewColumnEventHandler(OnGridColumnDisplayIndexChanged);
            dgResults.MouseDoubleClick += new MouseEventHandler(OnGridColumnMouseDoubleClick);
            // The splitter keeps at least 95 pixels for the result list and 200 for the rest of
            // the control. An animation time of 0 makes expand and collapse take effect at once.
            this.esBottom.MinExtra = 200;
            this.esBottom.MinSize = 95;
            this.esBottom.AnimationTime = 0;

            // Create image cell image
            Bitmap newImg = new Bitmap(1, 1);
            using (Graphics g = Graphics.FromImage(newImg))
            {
                g.FillRectangle(Brushes.Transparent, 0, 0, 1, 1);
            }
            this.emptyImageCellImage = newImg;
            this.tcTabs.TabAlignment = eTabStripAlignment.Bottom;
            this.esBottom.BackColor = ColorProfile.ActiveProfile.SplitterBackColor;
            this.esBottom.BackColor = ColorProfile.ActiveProfile.SplitterBackColor;
            this.esBottom.GripDarkColor = ColorProfile.ActiveProfile.SplitterGripColor;
            this.esBottom.GripLightColor = ColorProfile.ActiveProfile.SplitterGripColor;
            this.esBottom.HotBackColor = ColorProfile.ActiveProfile.SplitterHotBackColor;
            this.esBottom.HotBackColor2 = ColorProfile.ActiveProfile.SplitterHotBackColor;
            // WinForms docks controls from the back of the z-order to the front. With this order
            // the grid is docked at the bottom first, the splitter is docked above it, and the tab
            // control, brought to the front last, fills the space that is left.
            this.tcTabs.Visible = this.esBottom.Visible = this.dgResults.Visible = true;
            dgResults.BringToFront();
            esBottom.BringToFront();
            tcTabs.BringToFront();
        }

        /// <summary>
        /// Resumes the internal event triggers that were suspended by SuspendAllEvents.
        /// </summary>
        public void ResumeAllEvents()
        {
            // This clears the same flag that SuspendAllEvents(true) sets. There is no counter, so
            // one resume undoes any number of suspends.
            SuspendAllEvents(false);
        }
        /// <summary>
        /// Controls whether or not this PAM is suspending event triggers. This is used
        /// internally, and to be used when clients wishes to (un)populate tabs without
        /// triggering event backs. I this value is true, the internal mechanism will be
        /// suspended, and no events will be triggered.
        /// </summary>
        public void SuspendAllEvents(bool eventsIsSuspended)
        {
            // The flag is read only by this class's grid and tab handlers. While it is true, tab
            // activation, column move and resize notices, and row clicks are all dropped.
            // SelectCurrentResultRow and Activated ignore it.
            this.eventsIsSuspended = eventsIsSuspended;
        }
        /// <summary>
        /// Returns an array of columns in their current state<br>
        /// The resulting array is empty, if there are no columns. 
        /// </summary>
        /// <returns></returns>
        public ResultColumn[] GetColumnsState()
        {
            // Columns whose Tag is not a ResultColumn are skipped, so the array can be shorter
            // than ColumnCount. The +1 only sizes the list and never adds an entry.
            List<ResultColumn> list = new List<ResultColumn>(dgResults.Columns.Count + 1);
            foreach (DataGridViewColumn c in dgResults.Columns)
            {
                if (c.Tag == null || !(c.Tag is ResultColumn)) continue;
                ResultColumn rc = (ResultColumn)c.Tag;
                list.Add(rc);
            }
            return list.ToArray();
        }
        /// <summary>
        /// Returns a list of ResultRow objects, each corresponding to a row that is
        /// currently checked in the result grid. The parameter is the column name used to
        /// hold the checkbox state. Notice, if the column is not a checkbox column, or
        /// no row is checked, the return value is null.
        /// This method is usually used to perform mass actions, such as update of entities.
        /// </summary>
        /// <param name="checkboxColumn"></param>
        /// <returns></returns>
        public ResultRow[] FindAllCheckedRows(string checkboxColumn)
        {
            List<ResultRow> rows = new List<ResultRow>(5);
            foreach (DataGridViewRow r in dgResults.Rows)
            {
                // The type check runs on each row, so a non-bool column returns null at the first
                // row. An empty grid also returns null, because no row is added. An unknown column
                // name makes the Cells indexer throw.
                if (r.Cells[checkboxColumn].ValueType != typeof(bool)) return null;
                // A null cell value counts as unchecked.
                if (r.Cells[checkboxColumn].Value != null && (bool)r.Cells[checkboxColumn].Value) rows.Add((ResultRow)r.Tag);
            }
            if (rows.Count > 0) return rows.ToArray();
            else return null;
        }


        /// <summary>
        /// Adds a new PAM tab to the tab control in TellusPAM. The tab is appended after the
        /// existing tabs in the tab control. The operation wraps the procedure inside a
        /// SuspendLayout/ResumeLayout pair of calls for efficiency reasons.
        /// </summary>
        /// <param name="tab">A PAM tab of any kind, including custom ones derived from the PAM tab base class.</param>
        public void AddTab(TabBase<T> tab)
        {
            tab.Visible = true; // Ensure tab is visible
            tab.Dock = DockStyle.Fill;
            // The tab is added to the list before its UI is built, so a failure later in this
            // method still leaves it in Tabs.
            tabPages.Add(tab);
            this.tcTabs.SuspendLayout();
            TabControlPanel tablPanel = new TabControlPanel();
            DevComponents.DotNetBar.TabItem tabItem = new DevComponents.DotNetBar.TabItem();
            tab.TabItem = tabItem;
            tablPanel.TabItem = tabItem;
            tcTabs.Controls.Add(tablPanel);
            // TabPosition is the index the tab strip returns for this item at the time it is
            // added.
            tab.TabPosition = tcTabs.Tabs.Add(tabItem);
            tablPanel.Dock = DockStyle.Fill;
            tablPanel.Location = new System.Drawing.Point(0, 22);
            tablPanel.Padding = new System.Windows.Forms.Padding(1);
            tablPanel.Size = new System.Drawing.Size(648, 262);
            tablPanel.Style.BackColor1.Color = System.Drawing.Color.FromArgb(253, 253, 254);
            tablPanel.Style.BackColor2.Color = System.Drawing.Color.FromArgb(157, 188, 227);
            tablPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            tablPanel.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 165, 199);
            tablPanel.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left
            | DevComponents.DotNetBar.eBorderSide.Right
            | DevComponents.DotNetBar.eBorderSide.Bottom;
            tablPanel.Style.GradientAngle = 90;
            tablPanel.TabItem = tabItem;
            // The tab must be Controls[0] of its panel. OnTabChanged, SelectedTab and RemoveTab's
            // fallback search find the tab only in that position.
            tablPanel.Controls.Add(tab);
            tabItem.Text = tab.Text;
            tabItem.AttachedControl = tablPanel;
            tablPanel.Visible = true;
            tabItem.Visible = true;
            tcTabs.ResumeLayout();
        }
        /// <summary>
        /// Removes all tabs from the tab container in the TellusPAM
        /// </summary>
        public void RemoveAllTabs()
        {
            // Only the tab items are cleared. The Tabs list and each tab's TabItem reference stay
            // as they were.
            tcTabs.Tabs.Clear();
        }
        /// <summary>
        /// Removes the specified tab from the existing tab container in the TellusPAM
        /// </summary>
        /// <param name="tab"></param>
        public void RemoveTab(TabBase<T> tab)
        {
            if (tab.TabItem != null)
            {
                tcTabs.Tabs.Remove(tab.TabItem);
                tcTabs.Controls.Remove(tab.TabItem.AttachedControl);
            }
            else
            {
                // This handles tabs whose TabItem was never set. It finds the panel that hosts the
                // tab as its first control and removes only the first match.
                foreach (DevComponents.DotNetBar.TabItem item in tcTabs.Tabs)
                {
                    if (item.AttachedControl == null || item.AttachedControl.Controls.Count <= 0) continue;
                    if (item.AttachedControl.Controls[0] == tab)
                    {
                        tcTabs.Controls.Remove(item.AttachedControl);
                        tcTabs.Tabs.Remove(item);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Selects the tab specified
        /// </summary>
        /// <param name="tab"></param>
        public void SelectTab(TabBase<T> tab)
        {
            tcTabs.SelectedTab = tab.TabItem;
        }
        /// <summary>
        /// Sets the visibility of the supplied tab. Notice, this visbility state is only
        /// changed in the view - no conclusion can be draw by making this operation.
        /// This means, that if you write your own handling of events (closings, state changes etc.)
        /// this visibility has nothing to do with these events.
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="visible"></param>
        public void SetTabVisiblility(TabBase<T> tab, bool visible)
        {
            // This throws if the tab was never passed to AddTab, because TabItem is then null.
            // Hiding the tab also clears IsSelectable.
            tab.TabItem.Visible = visible;
            tab.IsSelectable = visible;
        }
        /// <summary>
        /// Returns a boolean value, indicating whether or not the supplied tab is visible
        /// in the control. This does * NOT * mean that the tab is selectable or not. To check
        /// for this flag, see the TabBase property IsSelectable.
        /// </summary>
        /// <param name="tab"></param>
        /// <returns></returns>
        public bool IsTabVisible(TabBase<T> tab)
        {
            return tab.TabItem.Visible;
        }
        /// <summary>
        /// Sets the visibility of the inquiry tabs and the result list, and docks
        /// the result list accordingly.
        /// </summary>
        /// <param name="showDetails">Whether the inquiry tabs are shown</param>
        /// <param name="showResultList">Whether the result list is shown</param>
        public void SetVisibleControls(bool showDetails, bool showResultList)
        {
            tcTabs.Visible = showDetails;
            this.dgResults.Visible = showResultList;
            // The branch follows the tabs' visibility. When the tabs are shown, the grid docks
            // below them with the splitter between. When they are hidden, the grid fills the
            // control and the splitter is hidden. The splitter is changed only when the grid is
            // visible.
            if (tcTabs.Visible)
            {
                this.dgResults.Dock = DockStyle.Bottom;
                if (this.dgResults.Visible) this.esBottom.Visible = true;
            }
            else
            {
                this.dgResults.Dock = DockStyle.Fill;
                if (this.dgResults.Visible) this.esBottom.Visible = false;
            }
        }
        /// <summary>
        /// Creates a new result set column, and returns it as a handle to the caller. The column
        /// will be created of the prefered type specified as the last argument in this method. Any number of
        /// columns can be created, and with the size mode it will affect how the view will present the columns.<br>
        /// NOTICE,<br>
        /// that any number of columns can be defined, they may though, not be shown within this PAM object.
        /// A set of rules are applied when columns are drawn:<br>
        /// for an image column, the column will be shown regardless of its state, as it will simply only
        /// show images possible free of data information, and is rather an (column-separated) empty space.<br>
        /// For both text and checkboxes, the column will be checked against it there is data available and if it's
        /// width is at least 15. If not, then it will be left out.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="sizeMode"></param>
        /// <returns></returns>
        public ResultColumn NewResultColumn(string text, string name, ResultColumnTypes type, ResultColumnResizeMode sizeMode)
        {
            ResultColumn col = new ResultColumn();
            DataGridViewColumn c = null;
            // Text is also the fallback for any unknown type value.
            switch (type)
            {
                case ResultColumnTypes.Image:
                    c = new DataGridViewImageColumn();
                    c.ValueType = typeof(Image);
                    c.Resizable = DataGridViewTriState.True;
                    ((DataGridViewImageColumn)c).Image = emptyImageCellImage;
                    ((DataGridViewImageColumn)c).ImageLayout = DataGridViewImageCellLayout.Normal;
                    break;
                // A checkbox column ignores sizeMode. It always sizes to its cells, cannot be
                // resized and is frozen, so it stays in view when scrolling horizontally.
                case ResultColumnTypes.Checkbox:
                    c = new DataGridViewCheckBoxColumn();
                    c.Resizable = DataGridViewTriState.False;
                    c.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
                    c.ValueType = typeof(bool);
                    c.Frozen = true;
                    c.CellTemplate.Value = false;
                    break;
                case ResultColumnTypes.Text:
                default:
                    c = new DataGridViewTextBoxColumn();
                    c.ValueType = typeof(string);
                    c.Resizable = DataGridViewTriState.True;
                    break;
            }
            c.Name = name;
            c.HeaderText = text;
            // ColumnResizeMode still records the requested sizeMode for checkbox columns, even
            // though it is not applied to them.
            if (type != ResultColumnTypes.Checkbox)
            {
                switch (sizeMode)
                {
                    case ResultColumnResizeMode.AllCells:
                        c.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                        break;
                    case ResultColumnResizeMode.Fill:
                        c.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        break;
                    case ResultColumnResizeMode.None:
                    default:
                        c.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        break;
                }
            }
            // The Tag links the grid column back to its handle, and Column links the handle to the
            // grid column. Both links are needed to look up a column in either direction.
            c.Tag = col;
            col.ColumnResizeMode = sizeMode;
            col.Column = c;
            // Column names are used as dictionary keys by SuspendResultListLayout. Two columns
            // with the same name make that call throw.
            dgResults.Columns.Add(c);
            return col;
        }
        /// <summary>
        /// Removes the supplied result set column from the result set grid. Notice, the operation
        /// triggers a view regenerate, so if many columns must be removed, you may wrap the statement
        /// it with a dgResults.SuspendLayout() and dgResults.ResumeLayout() instruction.<br>
        /// NOTICE,<br>
        /// all columns must have been added by the NewResultColumn() method to be able to be removed.
        /// </summary>
        /// <param name="column"></param>
        public void RemoveResultColumn(ResultColumn column)
        {
            // This throws if the handle's Column is null.
            dgResults.Columns.Remove(column.Column);
        }
        /// <summary>
        /// Removes all result columns from the current result set.
        /// </summary>
        public void RemoveAllResultColumns()
        {
            dgResults.Columns.Clear();
        }
        /// <summary>
        /// Adds a new result set row to the underlying result grid and returns an handle to the newly created row object.
        /// </summary>
        /// <returns></returns>
        public ResultRow NewResultRow()
        {
            // Create row
            ResultRow resultRow = new ResultRow();
            // Add the actual grid row to the resultset grid, and return the handle of it.
            int index = dgResults.Rows.Add();
            // Create pseudo row wrapper
            resultRow.Row = dgResults.Rows[index];
            // Attach wrapper to actual item
            resultRow.Row.Tag = resultRow;
            return resultRow;
        }
        /// <summary>
        /// Adds a specified number of rows to the underlying result set grid and returns an array of row handles to the newly created rows.
        /// </summary>
        /// <param name="numberOfRows"></param>
        /// <returns></returns>
        public ResultRow[] NewResultRow(int numberOfRows)
        {
            this.dgResults.SuspendLayout();
            ResultRow[] newRows = new ResultRow[numberOfRows];
            // Rows are appended after the existing ones. For example, with 10 rows and
            // numberOfRows 5, RowCount becomes 15 and the new handles wrap indices 10 to 14.
            int index = dgResults.RowCount;
            dgResults.RowCount = index + numberOfRows;
            // Each new row gets its ResultRow in Tag here. The click handlers cast Tag to
            // ResultRow.
            for (int i = 0; i < numberOfRows; i++)
            {
                newRows[i] = new ResultRow();
                newRows[i].Row = dgResults.Rows[index + i];
                newRows[i].Row.Tag = newRows[i];
            }
            this.dgResults.ResumeLayout();
            return newRows;
        }
        /// <summary>
        /// Removes the supplied result set row from the current result set.
        /// </summary>
        /// <param name="row"></param>
        public void RemoveResultRow(ResultRow row)
        {
            dgResults.Rows.Remove(row.Row);
        }
        /// <summary>
        /// Removes all result rows from the current result set.
        /// </summary>
        public void RemoveAllResultRows()
        {
            dgResults.Rows.Clear();
        }
        /// <summary>
        /// Suspend layout of result set grid, so batch loading is faster
        /// </summary>
        public void SuspendResultListLayout()
        {
            // Auto-sizing would measure the cells again on every added row, so each mode is saved
            // and set to None until ResumeResultListLayout. A second call before resuming saves
            // the None values and the original modes are lost, so the calls must be paired.
            this.cachedColumnSizeMapping.Clear();
            dgResults.SuspendLayout();
            foreach (DataGridViewColumn col in dgResults.Columns)
            {
                this.cachedColumnSizeMapping.Add(col.Name, col.AutoSizeMode);
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            }
        }
        /// <summary>
        /// Resumes result set list layout processing. Notice, that this will trigger
        /// an evaluation and re-paintning of the result set grid.
        /// It's a balance. While a view is being updated, it's pause is slower than just
        /// running through a lot of operations. That's why we needed the resume processing, on
        /// and why this method is importent.
        /// </summary>
        public void ResumeResultListLayout(bool performLayout)
        {
            // Modes are restored by column name. A column removed between the suspend and resume
            // calls makes Columns[name] null and this line throw.
            foreach (KeyValuePair<string,DataGridViewAutoSizeColumnMode> kvp in this.cachedColumnSizeMapping)
                dgResults.Columns[kvp.Key].AutoSizeMode = kvp.Value;
            this.dgResults.ResumeLayout(performLayout);
        }
        /// <summary>
        /// Sorts the underlying result list grid by supplied column in the supplied direction.
        /// The column can be found using
        /// ResultColumn col = this[colname];
        /// </summary>
        /// <param name="sortColumn"></param>
        /// <param name="direction"></param>
        public void SortResultList(ResultColumn sortColumn, System.ComponentModel.ListSortDirection direction)
        {
            // This throws if sortColumn is null.
            this.dgResults.Sort(sortColumn.Column, direction);
        }
        /// <summary>
        /// Brings the focus down to the result grid itself
        /// </summary>
        public void BringFocusToResultGrid()
        {
            dgResults.Focus();
        }
        /// <summary>
        /// Brings the focus to the tabs section
        /// </summary>
        public void BringFocusToTabs()
        {
            tcTabs.Focus();
        }
        /// <summary>
        /// Raises the OnResultGridItemClicked event for the currently selected row.
        /// Nothing happens if no row is selected.
        /// </summary>
        public void SelectCurrentResultRow()
        {
            // The row is sent with a null column and the double-click flag set to true, the same
            // as a double-click on a cell. This method ignores the suspend flag.
            if (OnResultGridItemClicked == null) return;
            if (!(dgResults.SelectedRows.Count > 0)) return;
            DataGridViewRow r = dgResults.SelectedRows[0];
            OnResultGridItemClicked(this, new ResultGridItemClickedEventArgs(null, (ResultRow)r.Tag, true));
        }
        /// <summary>
        /// Selects the specified row in the result list
        /// </summary>
        /// <param name="rowIndex"></param>
        public void SelectRow(int rowIndex)
        {
            // An index out of range is ignored. Because MultiSelect is false, selecting this row
            // deselects the previous one.
            if (rowIndex < 0 || rowIndex >= dgResults.Rows.Count) return;
            dgResults.Rows[rowIndex].Selected = true;
        }
        /// <summary>
        /// Selects the supplied column in the result list.
        /// </summary>
        /// <param name="column"></param>
        public void ActivateColumn(ResultColumn column)
        {
            // A null handle, or one without a grid column, is ignored.
            if (column == null || column.Column == null) return;
            column.Column.Selected = true;
        }

        #region Event - Grid Column Manipulation (position & width)

        void OnGridColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // The host gets only EventArgs.Empty. It must call GetColumnsState to see the new
            // column order or widths.
            if (this.eventsIsSuspended) return;
            if (OnColumnHeaderPositionChanged != null) OnColumnHeaderPositionChanged(this, EventArgs.Empty);
        }

        void OnGridColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (this.eventsIsSuspended) return;
            if (OnColumnSizeChanged != null) OnColumnSizeChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Event - Result Set Grid

        /// <summary>
        /// This event is fired when a tab is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnTabChanged(object sender, TabStripTabChangedEventArgs e)
        {
            // While suspended, neither BecomesActive nor Deactivated is called, so tab activation
            // can get out of step with the selection.
            if (this.eventsIsSuspended) return;
            if (e.NewTab != null && e.NewTab.AttachedControl != null)
            {
                if (e.NewTab.AttachedControl.Controls.Count > 0)
                {
                    if (e.NewTab.AttachedControl.Controls[0] is TabBase<T>)
                    {
                        TabBase<T> Tab = (TabBase<T>)e.NewTab.AttachedControl.Controls[0];
                        // The new tab is activated and the host notified before the old tab is
                        // deactivated.
                        Tab.BecomesActive();
                        if (OnSelectedTabChanged != null) OnSelectedTabChanged(this, EventArgs.Empty);
                    }
                }
            }
            if (e.OldTab != null && e.OldTab.AttachedControl != null)
                if (e.OldTab.AttachedControl.Controls.Count > 0)
                    if (e.OldTab.AttachedControl.Controls[0] is TabBase<T>)
                        ((TabBase<T>)e.OldTab.AttachedControl.Controls[0]).Deactivated();
        }
        /// <summary>
        /// This event is fired when a cell in the result grid is pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnResultGridCellClicked(object sender, DataGridViewCellEventArgs e)
        {
            if (this.eventsIsSuspended) return;
            // Nothing happens when nobody subscribes, including the checkbox inversion on a header
            // click below.
            if (OnResultGridItemClicked == null) return;
            DataGridViewColumn col = dgResults.Columns[e.ColumnIndex];
            // A header click on a checkbox column inverts each row's value separately and raises
            // no event, and null counts as false. For example, checked, unchecked, null becomes
            // unchecked, checked, checked. A header click on any other column does nothing.
            if (e.RowIndex == -1)
            {
                // Column selected, check for checkbox inversion
                if (col is DataGridViewCheckBoxColumn)
                {
                    for (int i = 0; i < dgResults.Rows.Count; i++ )
                        dgResults.Rows[i].Cells[col.Index].Value = !(dgResults.Rows[i].Cells[col.Index].Value != null ? (bool)dgResults.Rows[i].Cells[col.Index].Value : false);
                }
             }
            else
            {
                // Row selected.
                DataGridViewRow r = dgResults.Rows[e.RowIndex];
                ResultColumn c = (ResultColumn)col.Tag;
                ResultRow rc = (ResultRow)r.Tag;
                if (r == null) return;
                // A single click sends the clicked column and false as the double-click flag.
                OnResultGridItemClicked(this, new ResultGridItemClickedEventArgs(c, rc, false));
            }
        }
        /// <summary>
        /// This event is fired when a double click is made on the result grid
        /// view. Like the SelectCurrentResultRow method, it fires the
        /// OnResultGridItemClicked event, returning null to the client as the
        /// clicked column, and providing the selected row. Double clicks outside
        /// of the cells are ignored.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGridColumnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.eventsIsSuspended) return;
            if (OnResultGridItemClicked == null) return;
            // The row passed on is the selected row, not the one under the mouse.
            if (dgResults.SelectedRows == null || !(dgResults.SelectedRows.Count > 0)) return;
            // Check that there's nothing else than the cells that's been double-clicked.
            DataGridView.HitTestInfo hit = dgResults.HitTest(e.X, e.Y);
            if (hit != null)
            {
                // Double-clicks on headers, scroll bars or empty space are ignored.
                if (hit.Type != DataGridViewHitTestType.Cell) return;
            }
            DataGridViewRow r = dgResults.SelectedRows[0];
            ResultRow rc = (ResultRow)r.Tag;
            if (r == null) return;
            OnResultGridItemClicked(this, new ResultGridItemClickedEventArgs(null, rc, true));
        }
        #endregion

        #region Overrides
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // The selected tab's font is the tab control's font in bold. Each tab in Tabs gets
            // this control's font.
            this.tcTabs.SelectedTabFont = new System.Drawing.Font(tcTabs.Font, System.Drawing.FontStyle.Bold);
            foreach (TabBase<T> tab in this.tabPages)
                tab.Font = this.Font;
        }
        #endregion

        #region IPage Members

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                this.title = value;
            }
        }
        public Image Icon
        {
            get
            {
                return icon;
            }
            set
            {
                this.icon = value;
            }
        }
        public IPageContainer PageContainer
        {
            get
            {
                return pageContainer;
            }
            set
            {
                pageContainer = value;
            }
        }
        public bool IsActive
        {
            get
            {
                return this.isActive;
            }
        }
        /// <summary>
        /// This sets the active state, raises OnActivated and copies the title to Text and to the
        /// page container, if one is set.
        /// </summary>
        public void Activated()
        {
            if (pageContainer != null) pageContainer.SetTitleInformation(title, icon);
            this.isActive = true;
            if (this.OnActivated != null) this.OnActivated(this, EventArgs.Empty);
            if (this.PageContainer != null) this.PageContainer.SetTitleInformation(this.title, this.icon);
            this.Text = this.title;
            this.isActive = true;
        }

        public void BeginActivate()
        {
        }

        public void EndActivate()
        {
            this.isActive = true;
        }

        public void BeginDeActivate()
        {
        }

        public void EndDeActivate()
        {
            this.isActive = false;
        }

        /// <summary>
        /// OnDeactivated is raised after the active state is cleared.
        /// </summary>
        public void DeActivated()
        {
            this.isActive = false;
            if (this.OnDeactivated != null) this.OnDeactivated(this, EventArgs.Empty);
        }

        #endregion
#region Properties

        /// <summary>
        /// Returns a list of all added tabs to the tellus pam setup
        /// </summary>
        public List<TabBase<T>> Tabs
        {
            get
            {
                return tabPages;
            }
        }
        /// <summary>
        /// Returns the currently selected tab.
        /// </summary>
        /// <returns></returns>
        public TabBase<T> SelectedTab
        {
            get
            {
                // This returns null when no tab is selected or the selected panel's first control
                // is not a TabBase.
                if (tcTabs.SelectedTab != null && tcTabs.SelectedTab.AttachedControl != null)
                    if (tcTabs.SelectedTab.AttachedControl.Controls[0] is TabBase<T>)
                        return (TabBase<T>)tcTabs.SelectedTab.AttachedControl.Controls[0];
                return null;
            }
        }
        /// <summary>
        /// Gets/sets the index of the currently selected tab
        /// </summary>
        public int SelectedTabIndex
        {
            get
            {
                return tcTabs.SelectedTabIndex;
            }
            set
            {
                // The index refers to the Tabs list, which follows the order of AddTab calls. A
                // value out of range throws.
                this.SelectTab(tabPages[value]);
            }
        }
        /// <summary>
        /// Returns the number of tabs currently managed by the Tellus PAM object
        /// </summary>
        public int TabCount
        {
            get
            {
                // This returns -1 if the list is null.
                return tabPages != null ? tabPages.Count : -1;
            }
        }
        /// <summary>
        /// Gets/sets a prebuilt image to be used to populating image columns created
        /// using the NewResultColumn method, where type is set to Image.
        /// </summary>
        public Image EmptyImageCellImage
        {
            get
            {
                return emptyImageCellImage;
            }
            set
            {
                // A new image applies only to image columns created afterwards. Dispose disposes
                // whatever image is held here, including one supplied by the caller.
                this.emptyImageCellImage = value;
            }
        }
        /// <summary>
        /// Gets/sets the splitter position between the result list
        /// and the inquiry tabs
        /// </summary>
        public Point SearchListSplitterLocation
        {
            get
            {
                return esBottom.Location;
            }
            set
            {
                esBottom.Location = value;
            }
        }
        /// <summary>
        /// Gets/sets a value determining if the result list is visible or not.
        /// </summary>
        public bool IsSearchListVisible
        {
            get
            {
                return dgResults.Visible;
            }
            set
            {
                // The splitter is shown or hidden together with the grid.
                dgResults.Visible = esBottom.Visible = value;
            }
        }
        /// <summary>
        /// Gets/sets a value determining if the result list is expanded or not.
        /// This is the devcomponents [+]/[-] sign position. If not expanded and visible,
        /// the result list will be rowspan 0 but a visible top-line.
        /// </summary>
        public bool IsSearchListExpanded
        {
            get
            {
                return esBottom.Expanded;
            }
            set
            {
                esBottom.Expanded = value;
            }
        }
        /// <summary>
        /// Returns a specific column, if it exists, given it's name.
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public ResultColumn this[string columnName]
        {
            get
            {
                if (dgResults.Columns[columnName] != null)
                    if (dgResults.Columns[columnName].Tag != null)
                        return (ResultColumn)dgResults.Columns[columnName].Tag;
                return null;
            }
        }
        /// <summary>
        /// Returns a specific result row, if it exists, given it's index
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        public ResultRow this[int rowIndex]
        {
            get
            {
                // An index out of range makes the Rows indexer throw instead of returning null.
                if (dgResults.Rows[rowIndex] != null)
                    if (dgResults.Rows[rowIndex].Tag != null)
                        return (ResultRow)dgResults.Rows[rowIndex].Tag;
                return null;
            } 
        }
        /// <summary>
        /// Returns an array of the currently defined columns in the result list.
        /// </summary>
        public ResultColumn[] Columns
        {
            get
            {
                List<ResultColumn> cols = new List<ResultColumn>(dgResults.Columns.Count + 1);
                for (int i = 0; i < dgResults.Columns.Count; i++ )
                    if (dgResults.Columns[i] != null && dgResults.Columns[i].Tag != null)
                        cols.Add((ResultColumn)dgResults.Columns[i].Tag);
                return cols.ToArray();
            }
        }
        /// <summary>
        /// Returns a handle to the currently selected row in the result grid. Notice, if no
        /// row is selected, this method will return null.
        /// </summary>
        public ResultRow SelectedRow
        {
            get
            {
                if (dgResults.SelectedRows != null && dgResults.SelectedRows.Count > 0)
                {
                    if (dgResults.SelectedRows[0].Tag != null)
                        return (ResultRow)dgResults.SelectedRows[0].Tag;
                }
                return null;
            }
        }
        /// <summary>
        /// Gets the current number of rows in the result grid
        /// </summary>
        public int RowCount
        {
            get
            {
                return dgResults.Rows.Count;
            }
        }
        /// <summary>
        /// Gets the current number of columns in the result grid
        /// </summary>
        public int ColumnCount
        {
            get
            {
                return dgResults.Columns.Count;
            }
        }
        /// <summary>
        /// Gets a value indicating whether or not the grid view (result list) has the current focus.
        /// Used to check for focus items.
        /// </summary>
        public bool GridContainsFocus
        {
            get
            {
                return this.dgResults.ContainsFocus;
            }
        }
        /// <summary>
        /// Gets/sets the context menu strip used by the grid view (result list)
        /// </summary>
        public ContextMenuStrip GridContextMenuStrip
        {
            get
            {
                return dgResults.ContextMenuStrip;
            }
            set
            {
                dgResults.ContextMenuStrip = value;
            }
        }
        /// <summary>
        /// Gets/sets the size of the result list AND it's containing class
        /// </summary>
        public Size GridSize
        {
            get
            {
                return dgResults.Size;
            }
            set
            {
                dgResults.Size = value;
            }
        }
        /// <summary>
        /// Gets/sets the size of the inquiry pane and it's containing class
        /// </summary>
        public Size DetailsSize
        {
            get
            {
                return tcTabs.Size;
            }
            set
            {
                tcTabs.Size = value;
            }
        }
        /// <summary>
        /// Gets/sets a value determining wether or not the result list
        /// is shown. Notice, the value may not be set to true unless a
        /// splitter is also available and visible.
        /// </summary>
        public bool ShowResultList
        {
            get
            {
                // This is true only while the splitter is both visible and enabled. The grid's own
                // visibility is not checked.
                return esBottom.Visible && esBottom.Enabled;
            }
            set
            {
                // Setting false also disables and collapses the splitter. Setting true expands it
                // again.
                this.esBottom.Visible = this.esBottom.Enabled = this.esBottom.Expanded = value;
            }
        }
#endregion

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The image is disposed even if it came from the EmptyImageCellImage setter.
                if (this.emptyImageCellImage != null) this.emptyImageCellImage.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.TabControl tcTabs;
        private TellusPAMGrid dgResults;
        private DevComponents.DotNetBar.ExpandableSplitter esBottom;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tcTabs = new DevComponents.DotNetBar.TabControl();
            this.esBottom = new DevComponents.DotNetBar.ExpandableSplitter();
            this.dgResults = new TellusPAMGrid();
            this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.tcTabs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgResults)).BeginInit();
            this.SuspendLayout();
            // 
            // tcTabs
            // 
            this.tcTabs.CanReorderTabs = false;
            this.tcTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcTabs.Location = new System.Drawing.Point(0, 0);
            this.tcTabs.Name = "tcTabs";
            this.tcTabs.SelectedTabFont = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont, System.Drawing.FontStyle.Bold);
            this.tcTabs.SelectedTabIndex = 0;
            this.tcTabs.Size = new System.Drawing.Size(648, 120);
            this.tcTabs.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Dock;
            this.tcTabs.TabIndex = 0;
            this.tcTabs.Text = "EldaNix Tellus PAM";
            this.tcTabs.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.MultilineNoNavigationBox;
            this.tcTabs.SelectedTabChanged += new DevComponents.DotNetBar.TabStrip.SelectedTabChangedEventHandler(OnTabChanged);
            // 
            // esBottom
            // 
            this.esBottom.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.esBottom.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.esBottom.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.esBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.esBottom.ExpandableControl = this.dgResults;
            this.esBottom.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.esBottom.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.esBottom.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.esBottom.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.esBottom.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.esBottom.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.esBottom.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.esBottom.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.esBottom.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.esBottom.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.esBottom.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.esBottom.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.esBottom.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.esBottom.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.esBottom.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.esBottom.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.esBottom.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.esBottom.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.esBottom.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.esBottom.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.esBottom.Location = new System.Drawing.Point(0, 120);
            this.esBottom.Name = "esBottom";
            this.esBottom.Size = new System.Drawing.Size(648, 3);
            this.esBottom.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.esBottom.TabIndex = 2;
            this.esBottom.TabStop = false;
            // 
            // dgResults
            // 
            this.dgResults.AllowUserToAddRows = false;
            this.dgResults.AllowUserToDeleteRows = false;
            this.dgResults.AllowUserToOrderColumns = true;
            this.dgResults.AllowUserToResizeRows = false;
            this.dgResults.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6});
            this.dgResults.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dgResults.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgResults.Location = new System.Drawing.Point(0, 123);
            this.dgResults.MultiSelect = false;
            this.dgResults.Name = "dgResults";
            this.dgResults.ReadOnly = true;
            this.dgResults.RowHeadersVisible = false;
            this.dgResults.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgResults.ShowEditingIcon = false;
            this.dgResults.Size = new System.Drawing.Size(648, 295);
            this.dgResults.TabIndex = 1;
            this.dgResults.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(OnResultGridCellClicked);
            // 
            // Column1
            // 
            this.Column1.HeaderText = " ";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 108;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 107;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Column3";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 108;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "Column4";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 107;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "Column5";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Width = 108;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "Column6";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Width = 107;
            // 
            // TellusPAM
            // 
            this.Controls.Add(this.tcTabs);
            this.Controls.Add(this.esBottom);
            this.Controls.Add(this.dgResults);
            this.Name = "TellusPAM";
            this.Size = new System.Drawing.Size(648, 418);
            ((System.ComponentModel.ISupportInitialize)(this.tcTabs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgResults)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
    }
}

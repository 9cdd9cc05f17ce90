using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.ContactCard.Properties;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Views
{
    /// <summary>
    /// The list of search hits: a presence column and one column per configured result column.
    /// Enter or a double click picks a row; a right click on the header shows or hides columns, a
    /// right click on a row offers the Rainbow actions for its e-mail address.
    /// </summary>
    public class ResultViewContainer : UserControl, IResultViewContainer
    {
        /// <summary>
        /// The generated presence column and a configured status column share this name, so lookups
        /// by name find whichever exists.
        /// </summary>
        private const string StatusColumnName = "Status";

        private readonly DataGridView _grid;
        private readonly Label _labelNoResults;
        private readonly ComponentResourceManager _resources;
        private List<IResultColumn> _columns = new List<IResultColumn>();
        private IResultSet _results;
        private List<IContactCardItem> _cardItems;
        /// <summary>
        /// Set while columns are rebuilt. Adding columns raises width and display-index events, and
        /// without the flag OnColumnsChanged would report a half-built set and replace _columns
        /// with it.
        /// </summary>
        private bool _building;

        public event EventHandler<ResultItemEventArgs> SelectedItemChanged;
        public event EventHandler<ResultItemEventArgs> ItemSelected;
        public event EventHandler<ResultColumnEventArgs> ResultColumnsChanged;
        public event EventHandler<GenericInfoEventArgs> RainbowMessage;
        public event EventHandler<GenericInfoEventArgs> RainbowInvite;
        public event EventHandler<GenericInfoEventArgs> Log;

        public ResultViewContainer()
        {
            _resources = new ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.ContactCard.ContactCard));
            _grid = new DataGridView
            {
                Name = "resultGrid",
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                AllowUserToOrderColumns = true,
                MultiSelect = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                BorderStyle = BorderStyle.None,
                CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal,
                AccessibleName = "SearchResults"
            };
            // This also fires when rows are cleared or filled, and then the item can be null.
            _grid.SelectionChanged += (sender, args) => SelectedItemChanged?.Invoke(this, new ResultItemEventArgs(GetCurrentItem()));
            _grid.CellDoubleClick += (sender, args) =>
            {
                // Row index -1 is the header, so a header double click picks nothing.
                if (args.RowIndex >= 0) RaiseItemSelected();
            };
            _grid.KeyDown += OnGridKeyDown;
            _grid.ColumnWidthChanged += (sender, args) => OnColumnsChanged();
            _grid.ColumnDisplayIndexChanged += (sender, args) => OnColumnsChanged();
            _grid.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            _grid.CellMouseClick += OnCellMouseClick;
            _labelNoResults = new Label { Name = "labelNoResults", Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleCenter, Visible = false };
            Controls.Add(_grid);
            // The label is added after the grid, so it docks first at the top and the grid fills
            // the rest below it.
            Controls.Add(_labelNoResults);
            TranslateUi();
            ApplyColorProfile(ColorProfile.ActiveProfile);
        }

        #region IResultViewContainer

        public bool HasResults => _grid.Rows.Count > 0;

        public List<IResultColumn> ResultColumns
        {
            set
            {
                if (InvokeRequired)
                {
                    Invoke(new Action(() => ResultColumns = value));
                    return;
                }
                // Null means no configured columns; then only the generated presence column is
                // built.
                _columns = value ?? new List<IResultColumn>();
                BuildColumns();
                FillRows();
            }
        }

        public Font ApplicationFont
        {
            get => _grid.Font;
            set
            {
                // A null font is dropped before marshalling, so neither control ever gets one.
                if (value == null) return;
                if (InvokeRequired)
                    Invoke(new Action(() => ApplicationFont = value));
                else
                    _grid.Font = _labelNoResults.Font = value;
            }
        }

        public IOperatorEngine OperatorEngine { get; set; }

        public bool HasAdminRights { get; set; }

        public bool IsDesignMode { get; set; }

        public void TranslateUi()
        {
            _labelNoResults.Text = _resources.GetString("NoSearchResultMessage");
            if (_columns.Count > 0) ApplyHeaders();
        }

        public void ApplyResults(IResultSet results, List<IContactCardItem> ccItems)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<IResultSet, List<IContactCardItem>>(ApplyResults), results, ccItems);
                return;
            }
            _results = results;
            _cardItems = ccItems;
            OnLog("ApplyResults: {0} item(s) for '{1}'", results?.Items?.Count ?? 0, results?.Searched);
            ApplyHeaders();
            FillRows();
        }

        public bool SetFocus()
        {
            if (InvokeRequired) return (bool)Invoke(new Func<bool>(SetFocus));
            if (!HasResults) return false;
            _grid.Focus();
            // The first visible cell is used because a hidden cell cannot become the current cell.
            if (_grid.CurrentRow == null) _grid.CurrentCell = _grid.Rows[0].Cells.Cast<DataGridViewCell>().First(x => x.Visible);
            return true;
        }

        /// <summary>
        /// Rows whose ids or values hold one of the details' identifiers take their presence.
        /// </summary>
        public void ApplyPresence(IContactCardDetails details)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<IContactCardDetails>(ApplyPresence), details);
                return;
            }
            // Identifiers match without regard to case. With none, or before any columns exist,
            // there is nothing to update.
            var identifiers = new HashSet<string>(details.Identifiers ?? new List<string>(), StringComparer.InvariantCultureIgnoreCase);
            if (identifiers.Count == 0 || !_grid.Columns.Contains(StatusColumnName)) return;
            foreach (DataGridViewRow row in _grid.Rows)
            {
                if (!(row.Tag is IResultItem item)) continue;
                // A row matches on any unique id value or attribute text, e.g. an e-mail address
                // held only as an attribute.
                var values = item.UniqueIds.Values.Concat(item.Attributes.Select(x => x.Text));
                if (!values.Any(x => x != null && identifiers.Contains(x))) continue;
                // The presence is stored on the item too, so later refills keep it.
                item.Presence = details.Presence;
                row.Cells[StatusColumnName].Value = GetPresenceImage(item.Presence);
            }
        }

        public void Clear()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(Clear));
                return;
            }
            // With no result set, the no-results label stays hidden, and later column rebuilds
            // fill no rows. Columns and card items are kept.
            _results = null;
            _grid.Rows.Clear();
            _labelNoResults.Visible = false;
        }

        #endregion

        #region Columns and rows

        /// <summary>
        /// The presence column comes first unless a configured column is marked as the status
        /// column; then that one shows presence at its own place and width.
        /// </summary>
        private void BuildColumns()
        {
            _building = true;
            try
            {
                _grid.Rows.Clear();
                _grid.Columns.Clear();
                // The generated presence column has a null Tag, so captions, the column menu and
                // the columns report all skip it.
                if (!_columns.Any(x => x.IsStatus)) _grid.Columns.Add(CreateStatusColumn(24, true, null));
                foreach (var column in _columns)
                {
                    if (column.IsStatus)
                    {
                        // A configured status column keeps its Tag, so its width, position and
                        // visibility are reported back. It is still left out of the header menu.
                        _grid.Columns.Add(CreateStatusColumn(column.Width, column.Visible, column));
                        continue;
                    }
                    _grid.Columns.Add(new DataGridViewTextBoxColumn
                    {
                        Name = column.SearchType.ToString(),
                        Width = Math.Max(column.Width, 20),
                        Visible = column.Visible,
                        Tag = column,
                        SortMode = DataGridViewColumnSortMode.Automatic
                    });
                }
                ApplyHeaders();
            }
            finally
            {
                _building = false;
            }
        }

        private static DataGridViewImageColumn CreateStatusColumn(int width, bool visible, IResultColumn column)
        {
            return new DataGridViewImageColumn
            {
                Name = StatusColumnName,
                HeaderText = string.Empty,
                Width = Math.Max(width, 20),
                Visible = visible,
                Tag = column,
                ImageLayout = DataGridViewImageCellLayout.Normal,
                DefaultCellStyle = { NullValue = null }
            };
        }

        /// <summary>
        /// Captions come from the card items' DisplayAs, then from the translated search type
        /// name, then from the result headers (the raw type name).
        /// </summary>
        private void ApplyHeaders()
        {
            foreach (DataGridViewColumn gridColumn in _grid.Columns)
            {
                if (!(gridColumn.Tag is IResultColumn column) || column.IsStatus) continue;
                // The first card item with the same search type wins; without card items this step
                // is skipped.
                var header = _cardItems?.FirstOrDefault(x => x.SearchType == column.SearchType)?.DisplayAs;
                // Resource keys have the form "WellKnownSearchType.<name>"; a missing key gives
                // null and falls through.
                if (string.IsNullOrEmpty(header)) header = _resources.GetString("WellKnownSearchType." + column.SearchType);
                if (string.IsNullOrEmpty(header)) header = _results?.Headers?.FirstOrDefault(x => x.SearchType == column.SearchType)?.Text;
                gridColumn.HeaderText = string.IsNullOrEmpty(header) ? column.SearchType.ToString() : header;
            }
        }

        private void FillRows()
        {
            _grid.Rows.Clear();
            var items = _results?.Items;
            // The label shows only when a search came back empty, not before any search or after
            // Clear.
            _labelNoResults.Visible = _results != null && (items == null || items.Count == 0);
            if (items == null) return;
            foreach (var item in items)
            {
                // Values are placed by column index, not display order, as Rows.Add expects.
                var values = new object[_grid.Columns.Count];
                foreach (DataGridViewColumn gridColumn in _grid.Columns)
                {
                    if (gridColumn.Name == StatusColumnName)
                    {
                        values[gridColumn.Index] = GetPresenceImage(item.Presence);
                        continue;
                    }
                    // Every column other than the status column is built with an IResultColumn
                    // tag, which this cast relies on.
                    var searchType = ((IResultColumn)gridColumn.Tag).SearchType;
                    var attribute = item.Attributes.FirstOrDefault(x => x.SearchType == searchType);
                    // DisplayedText wins when set; a missing attribute leaves the cell empty.
                    values[gridColumn.Index] = string.IsNullOrEmpty(attribute?.DisplayedText) ? attribute?.Text : attribute.DisplayedText;
                }
                var index = _grid.Rows.Add(values);
                // The row keeps its item for selection, picking and presence updates.
                _grid.Rows[index].Tag = item;
            }
            // Adding rows makes the first one current and selected; clearing it means nothing
            // looks picked until the user chooses.
            _grid.ClearSelection();
        }

        /// <summary>
        /// The call state comes first; the data status counts only when the phone is unknown or
        /// ready, as on the card's items.
        /// </summary>
        private static Image GetPresenceImage(StatusData presence)
        {
            var status = presence?.Status;
            if (status == null) return null;
            switch (status.TelStatus)
            {
                case TelStatus.AfterCallWork:
                case TelStatus.Forwarding:
                case TelStatus.Holding:
                case TelStatus.NotReady:
                case TelStatus.Ringing:
                case TelStatus.Talking:
                case TelStatus.ARingingB:
                case TelStatus.WaitingForHolding:
                case TelStatus.ObserverMode:
                    // Any call activity shows red whatever the data status.
                    return Resources.Bullet_Red_12x12;
                case TelStatus.Unknown:
                case TelStatus.Ready:
                    switch (status.DataStatus)
                    {
                        case DataStatus.Locked:
                        case DataStatus.Away:
                        case DataStatus.NoInternetAccess:
                            return Resources.Bullet_Yellow_12x12;
                        case DataStatus.DoNotDisturb:
                        case DataStatus.OutOfOffice:
                            return Resources.Bullet_Red_12x12;
                        case DataStatus.Available:
                            return Resources.Bullet_Green_12x12;
                    }
                    // Other data states fall back to the phone: green when Ready, no bullet when
                    // Unknown.
                    return status.TelStatus == TelStatus.Ready ? Resources.Bullet_Green_12x12 : null;
            }
            return null;
        }

        private IResultItem GetCurrentItem()
        {
            return _grid.CurrentRow?.Tag as IResultItem;
        }

        private void RaiseItemSelected()
        {
            var item = GetCurrentItem();
            if (item != null) ItemSelected?.Invoke(this, new ResultItemEventArgs(item));
        }

        #endregion

        #region Grid events

        private void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // Suppressing the key stops the grid moving to the next row, so the picked item is the
            // row Enter was pressed on.
            e.Handled = e.SuppressKeyPress = true;
            RaiseItemSelected();
        }

        /// <summary>
        /// Reports every configured column in display order with its current width and visibility.
        /// </summary>
        private void OnColumnsChanged()
        {
            if (_building) return;
            var ordered = _grid.Columns.Cast<DataGridViewColumn>()
                .Where(x => x.Tag is IResultColumn)
                .OrderBy(x => x.DisplayIndex)
                .Select(x =>
                {
                    var column = (IResultColumn)x.Tag;
                    // Width and visibility are written into the same IResultColumn objects the
                    // caller handed in.
                    column.Width = x.Width;
                    column.Visible = x.Visible;
                    return column;
                })
                .ToList();
            _columns = ordered;
            ResultColumnsChanged?.Invoke(this, new ResultColumnEventArgs(ordered));
        }

        private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            var menu = new ContextMenuStrip();
            foreach (DataGridViewColumn gridColumn in _grid.Columns)
            {
                // Status columns cannot be hidden from this menu.
                if (!(gridColumn.Tag is IResultColumn column) || column.IsStatus) continue;
                var menuItem = new ToolStripMenuItem(gridColumn.HeaderText) { Checked = gridColumn.Visible, Tag = gridColumn };
                menuItem.Click += (s, args) =>
                {
                    var target = (DataGridViewColumn)((ToolStripMenuItem)s).Tag;
                    target.Visible = !target.Visible;
                    // Changing visibility raises neither width nor display-index events, so the
                    // change is reported here.
                    OnColumnsChanged();
                };
                menu.Items.Add(menuItem);
            }
            menu.Show(_grid, _grid.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// Roster members can get a message; others without a pending invite can be invited.
        /// </summary>
        private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || e.RowIndex < 0) return;
            // A right click makes the clicked row current so the menu acts on it; a hidden cell
            // cannot be current.
            _grid.CurrentCell = _grid.Rows[e.RowIndex].Cells.Cast<DataGridViewCell>().First(x => x.Visible);
            // Only the first e-mail attribute of the row is used.
            var email = GetCurrentItem()?.Attributes.FirstOrDefault(x => x.SearchType == WellKnownSearchType.Email)?.Text;
            if (string.IsNullOrEmpty(email) || OperatorEngine == null || !OperatorEngine.HasRainbowIntegration()) return;
            var isInRoster = OperatorEngine.HasContactInRainbowRoster(email);
            // Contacts outside the roster who already have a pending invite get no menu.
            if (!isInRoster && OperatorEngine.HasRainbowPendingInvite(email)) return;
            var menu = new ContextMenuStrip();
            var menuItem = isInRoster
                ? new ToolStripMenuItem(_resources.GetString("ContextMenu.SendMessage")) { Name = "SendMessage" }
                : new ToolStripMenuItem(_resources.GetString("ContextMenu.Invite")) { Name = "Invite" };
            // The click uses the roster state and address captured when the menu opened.
            menuItem.Click += (s, args) =>
            {
                if (isInRoster)
                    RainbowMessage?.Invoke(this, new GenericInfoEventArgs(email));
                else
                    RainbowInvite?.Invoke(this, new GenericInfoEventArgs(email));
            };
            menu.Items.Add(menuItem);
            menu.Show(_grid, _grid.PointToClient(Cursor.Position));
        }

        #endregion

        #region IColorProfile

        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }

        private void ApplyColorProfile(ColorProfile profile)
        {
            BackColor = profile.ResultGridBackColor;
            _labelNoResults.BackColor = profile.ResultGridBackColor;
            _labelNoResults.ForeColor = profile.ResultGridForeColor;
            _grid.BackgroundColor = profile.ResultGridBackColor;
            _grid.GridColor = profile.ResultGridGridLineColor;
            // Without this the header colors below are ignored and the system style is drawn.
            _grid.EnableHeadersVisualStyles = false;
            _grid.ColumnHeadersDefaultCellStyle.BackColor = profile.ResultGridHeaderBackColor;
            _grid.ColumnHeadersDefaultCellStyle.ForeColor = profile.ResultGridHeaderForeColor;
            _grid.DefaultCellStyle.BackColor = profile.ResultGridCellBackColor;
            _grid.DefaultCellStyle.ForeColor = profile.ResultGridCellForeColor;
            _grid.DefaultCellStyle.SelectionBackColor = profile.ResultGridCellSelectionBackColor;
            _grid.DefaultCellStyle.SelectionForeColor = profile.ResultGridCellSelectionForeColor;
            _grid.AlternatingRowsDefaultCellStyle.BackColor = profile.ResultGridCellBackAltColor;
            _grid.AlternatingRowsDefaultCellStyle.ForeColor = profile.ResultGridCellForeAltColor;
        }

        public bool IgnoreProfileChanges => false;

        #endregion

        private void OnLog(string format, params object[] args)
        {
            // The prefix tells this view's entries apart in a shared log.
            Log?.Invoke(this, new GenericInfoEventArgs("ResultViewContainer: " + format, args));
        }
    }
}

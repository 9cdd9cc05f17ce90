/*
 * Edits a private clone of machine settings on two tabs: a general tab with a presence service
 * host and two integration check boxes, and a grid of contact card items. Assigning
 * MachineSettings clones the value and calls ApplyMachineSettingsToUi, which fills the controls
 * and, through PopulateContactCardItemGrid, adds any missing non-system search types before
 * filling and sorting the grid. The event handlers write user edits back into the clone and set
 * HasChanges. Most handlers act only when their control has focus, so the values written while
 * filling the controls are not counted as edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using EldaNix.Operator.ContactCard;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Branevo.Operator.Settings.Dialogs;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.PAM;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Branevo.Operator.Settings.Controls
{
    public class MachineSettingsControl : SettingsControl
    {
        public static string Uid = "F713238A-9917-4045-B516-AC82F9A3EC55";

        /// <summary>
        /// The clone made by the MachineSettings setter. The handlers edit this copy, not the
        /// caller's object, and they read it without a null check, so the setter must run before
        /// the user can edit anything.
        /// </summary>
        private IMachineSettingsEx _machineSettings;
        private readonly ComponentResourceManager _settingsResources;
        private readonly ComponentResourceManager _contactCardResources;
        /// <summary>
        /// These column indexes must match the order of the columns passed to Columns.AddRange in
        /// InitializeComponent.
        /// </summary>
        private const int ColumnSearchType = 0;
        private const int ColumnDisplayAs = 1;
        private const int ColumnFont = 2;
        private const int ColumnColor = 3;
        private const int ColumnImageIndex = 4;
        private const int ColumnInDetails = 5;
        private const int ColumnInResults = 6;
        private const int RowHeight = 24;
        /// <summary>
        /// A 1x1 placeholder that GetImage returns for a negative or out-of-range index, so an
        /// image cell is never given null.
        /// </summary>
        private readonly Bitmap _emptyImage = new Bitmap(1, 1);
        private bool _readOnly;

        private LabelX lblPresenceServiceHost;
        private TextBoxX txtPresenceServiceHost;
        private DevComponents.DotNetBar.TabControl tabControl;
        private TabControlPanel tabControlPanelGeneral;
        private TabItem tabItemGeneral;
        private TabControlPanel tabControlPanelContactCardItems;
        private TellusPAMGrid contactCardItemGrid;
        private TabItem tabItemContactCardItems;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private FontPickerColumn fontPickerColumn1;
        private ColorPickerColumn colorPickerColumn1;
        private Button buttonSetDefaultContactCardItems;
        private DataGridViewTextBoxColumn SearchType;
        private DataGridViewTextBoxColumn DisplayAs;
        private FontPickerColumn Font;
        private ColorPickerColumn Color;
        private DataGridViewImageColumn ImageIndex;
        private DataGridViewCheckBoxColumn IsDisplayedInDetails;
        private DataGridViewCheckBoxColumn IsDisplayedInResults;
        private CheckBox checkBoxPamTo;
        private CheckBox checkBoxCallTo;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because ApplyColors and TranslateUi write to the
        /// controls it creates. The resource managers are stored before TranslateUi reads them.
        /// </summary>
        public MachineSettingsControl(ComponentResourceManager settingsResources,
            ComponentResourceManager contactCardResources)
        {
            InitializeComponent();

            _settingsResources = settingsResources;
            _contactCardResources = contactCardResources;

            ApplyColors();
            TranslateUi();
        }

        private void TranslateUi()
        {
            // If one lookup throws, the exception is traced and the rest of the assignments are
            // skipped. Controls already assigned keep their new text, and the others keep their
            // designer text.
            try
            {
                // Main tabs
                tabItemGeneral.Text = _settingsResources.GetString("tabGeneral.Text");
                tabItemContactCardItems.Text = _settingsResources.GetString("tabContactCard.Text");

                // General tab
                lblPresenceServiceHost.Text = _settingsResources.GetString("presenceServiceHost.Text");
                checkBoxCallTo.Text = _settingsResources.GetString("chkCallToIntegration.Text");
                checkBoxPamTo.Text = _settingsResources.GetString("chkPamToIntegration.Text");

                // Contact card item tab
                buttonSetDefaultContactCardItems.Text = _settingsResources.GetString("btnSetDefaultContactCardItems.Text");

                // DataGrid headers
                SearchType.HeaderText = _contactCardResources.GetString("ContactCardColumnSearchType.Text");
                DisplayAs.HeaderText = _contactCardResources.GetString("ContactCardColumnDisplayAs.Text");
                Font.HeaderText = _contactCardResources.GetString("ContactCardColumnFont.Text");
                Color.HeaderText = _contactCardResources.GetString("ContactCardColumnColor.Text");
                ImageIndex.HeaderText = _contactCardResources.GetString("ContactCardColumnImage.Text");
                IsDisplayedInDetails.HeaderText = _contactCardResources.GetString("ContactCardColumnDetails.Text");
                IsDisplayedInResults.HeaderText = _contactCardResources.GetString("ContactCardColumnResults.Text");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        private void ApplyColors() 
        {
            // The active profile is copied into a local because ApplyProfile takes it by ref.
            var ui = ColorProfile.ActiveProfile;
            ColorProfile.ApplyProfile(this, ref ui);
        }

        private void ApplyMachineSettingsToUi()
        {
            // These assignments raise CheckedChanged and TextChanged. The handlers ignore them
            // because the controls are not focused at this point.
            checkBoxCallTo.Checked = _machineSettings.EnableCallTo;
            checkBoxPamTo.Checked = _machineSettings.EnablePamTo;
            txtPresenceServiceHost.Text = _machineSettings.PresenceServiceHost;

            // A null or empty item list hides the contact card panel instead of filling the grid.
            if ((_machineSettings.ContactCardItems?.Count ?? 0) == 0)
            {
                tabControlPanelContactCardItems.Visible = false;
            }
            else
            {
                PopulateContactCardItemGrid();
            }
        }


        private void PopulateContactCardItemGrid()
        {
            // Existing rows are cleared first, so calling this again, for example from
            // OnSetDefault, rebuilds the grid from the list.
            contactCardItemGrid.Rows.Clear();
            if (_machineSettings.ContactCardItems == null) return;

            // Only non-system items are counted, so the count can be compared with the non-system
            // search types below.
            var availableSearchTypes = _machineSettings.ContactCardItems
                .Where(x => !Searchable.IsSystemSearchType(x.SearchType))
                .ToList();

            var searchTypes = Searchable
                .GetSearchTypes()
                .Where(x => !Searchable.IsSystemSearchType(x))
                .ToList();

            void AddMissingSearchType(WellKnownSearchType searchType)
            {
                try
                {
                    // Any exception from Add is swallowed, so a collection that rejects additions
                    // just leaves that type out of the grid.
                    _machineSettings.ContactCardItems.Add(
                        new ContactCardItem { SearchType = searchType });
                }
                catch { }
            }

            // Missing types are looked for only when the counts differ. For example, 5 non-system
            // items against 7 non-system types sends the loop through all 7, and the 2 types with
            // no matching item get a new item.
            if (availableSearchTypes.Count != searchTypes.Count)
            {
                foreach (var searchType in searchTypes)
                {
                    var found = availableSearchTypes.Any(item => item.SearchType == searchType);
                    if (!found) { AddMissingSearchType(searchType); }
                }
            }

            // The count is taken after the additions above. If it is zero, the grid is left empty.
            var count = _machineSettings.ContactCardItems.Count;
            if (count <= 0) return;

            // Setting RowCount creates every row at once, so the loop can index rows by position.
            contactCardItemGrid.RowCount = count;

            var i = 0;
            foreach (var item in _machineSettings.ContactCardItems)
            {
                contactCardItemGrid.Rows[i].Height = RowHeight;
                // The row Tag holds the search type. After the sort below, row order no longer
                // matches list order, so the handlers find a row's item through this Tag.
                contactCardItemGrid.Rows[i].Tag = item.SearchType;

                // The resource key is "WellKnownSearchType." followed by the enum name. If the
                // lookup returns null or an empty string, the enum name is shown instead.
                var name = _contactCardResources.GetString("WellKnownSearchType." + item.SearchType);
                contactCardItemGrid[ColumnSearchType, i].Value = string.IsNullOrEmpty(name)
                    ? item.SearchType.ToString()
                    : name;

                contactCardItemGrid[ColumnDisplayAs, i].Value = item.DisplayAs;
                contactCardItemGrid[ColumnInDetails, i].Value = item.IsDisplayedInDetails;
                contactCardItemGrid[ColumnInResults, i].Value = item.IsDisplayedInResults;
                contactCardItemGrid[ColumnFont, i].Value = item.SubjectFont;
                contactCardItemGrid[ColumnColor, i].Value = item.ForeColor;
                contactCardItemGrid[ColumnImageIndex, i].Value = GetImage(item.ImageIndex);
                i++;
            }

            // Rows are sorted by the displayed type name, not by list order.
            contactCardItemGrid.Sort(contactCardItemGrid.Columns[ColumnSearchType],
                ListSortDirection.Ascending);
        }

        /// <summary>
        /// For example, with 3 images loaded, index 3 fails the check 3 &gt; 3 and gets the
        /// placeholder, while index 2 returns the third image.
        /// </summary>
        private Image GetImage(int index)
        {
            if (index < 0)
                return _emptyImage;

            var contactCardFactory = ContactCardFactory.Instance;
            return contactCardFactory.ItemImagesDark.Images.Count > index
                ? contactCardFactory.ItemImagesDark.Images[index]
                : _emptyImage;
        }

        public override bool ReadOnly
        {
            get => _readOnly;
            // Setting true locks the controls through SetReadOnly. Setting false only clears the
            // flag and does not undo the locking.
            set
            {
                _readOnly = value;
                if (_readOnly) { SetReadOnly(); }
            }
        }

        private void SetReadOnly()
        {
            txtPresenceServiceHost.ReadOnly = true;
            // With AutoCheck false, a check box keeps showing its state but no longer toggles when
            // clicked.
            checkBoxCallTo.AutoCheck = false;
            checkBoxPamTo.AutoCheck = false;
            contactCardItemGrid.ReadOnly = true;
            buttonSetDefaultContactCardItems.Enabled = false;
        }

        /// <summary>
        /// Copies the cell's EditedFormattedValue, which is its pending value even while editing is
        /// in progress, into the list item whose search type matches the row Tag. A failed cast is
        /// caught and ignored. The type and image columns are not handled here; the image changes
        /// only through ShowImageMappingDialog.
        /// </summary>
        private void UpdateContactCardItem(DataGridViewCellEventArgs e)
        {
            if (!ValidateGridIndexes(e)) return;

            try
            {
                if (!(contactCardItemGrid.Rows[e.RowIndex].Tag is WellKnownSearchType type))
                    return;

                var cell = contactCardItemGrid[e.ColumnIndex, e.RowIndex];
                var item = _machineSettings.ContactCardItems.FirstOrDefault(x =>
                    x.SearchType == type);

                if (item == null) return;

                switch (e.ColumnIndex)
                {
                    case ColumnDisplayAs:
                        item.DisplayAs = (string)cell.EditedFormattedValue;
                        break;
                    case ColumnInResults:
                        item.IsDisplayedInResults = (bool)cell.EditedFormattedValue;
                        break;
                    case ColumnInDetails:
                        item.IsDisplayedInDetails = (bool)cell.EditedFormattedValue;
                        break;
                    case ColumnFont:
                        item.SubjectFont = (System.Drawing.Font)cell.EditedFormattedValue;
                        break;
                    case ColumnColor:
                        item.ForeColor = (System.Drawing.Color)cell.EditedFormattedValue;
                        break;
                }
            }
            catch { }
        }

        private void ShowImageMappingDialog(DataGridViewCellEventArgs e)
        {
            if (!(contactCardItemGrid.Rows[e.RowIndex].Tag is WellKnownSearchType searchType)) return;

            // If no item in the list has the row's search type, no dialog is shown.
            var item = _machineSettings?.ContactCardItems?.FirstOrDefault(x => x.SearchType == searchType);
            if (item == null) return;

            using (var dlg = new ImageMappingsDialog(ContactCardFactory.Instance.ItemImagesDark, _contactCardResources))
            {
                dlg.StartPosition = FormStartPosition.Manual;
                // Placing the dialog at the mouse position opens it next to the clicked cell.
                dlg.Location = MousePosition;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Only OK stores the chosen index, refreshes the cell image and marks changes.
                    // Cancel leaves everything as it was.
                    item.ImageIndex = dlg.ImageIndex;
                    contactCardItemGrid[e.ColumnIndex, e.RowIndex].Value = GetImage(item.ImageIndex);
                    HasChanges = true;
                }
            }
        }

        private void SetGridCursor(Cursor cursor)
        {
            // When called from another thread, the call is re-run on the grid's UI thread through
            // Invoke.
            if (contactCardItemGrid.InvokeRequired)
                contactCardItemGrid.Invoke(new Action<Cursor>(SetGridCursor), cursor);
            else
                contactCardItemGrid.Cursor = cursor;
        }

        #region Event handlers

        /// <summary>
        /// Gets or sets the current 'IMachineSettingsEx'.
        /// </summary>
        public IMachineSettingsEx MachineSettings
        {
            get => _machineSettings;
            set
            {
                // The value must implement ICloneable. Null fails on the Clone call, and a type
                // without ICloneable fails the cast. The getter returns the edited clone, not the
                // object that was assigned.
                _machineSettings = (IMachineSettingsEx)((ICloneable)value).Clone();
                ApplyMachineSettingsToUi();
            }
        }

        private void OnEnableCallToCheckedChanged(object sender, EventArgs e)
        {
            // The focus check lets only user clicks count as changes, not the assignments made in
            // ApplyMachineSettingsToUi.
            if (checkBoxCallTo.Focused && !ReadOnly)
            {
                _machineSettings.EnableCallTo = checkBoxCallTo.Checked;
                HasChanges = true;
            }
        }

        private void OnEnablePamToCheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxPamTo.Focused && !ReadOnly)
            {
                _machineSettings.EnablePamTo = checkBoxPamTo.Checked;
                HasChanges = true;
            }
        }

        private void OnPresenceServiceHostChanged(object sender, EventArgs e)
        {
            // There is no ReadOnly check here; SetReadOnly makes the text box read-only instead.
            // Trim stores "  host " as "host".
            if (txtPresenceServiceHost.Focused)
            {
                _machineSettings.PresenceServiceHost = txtPresenceServiceHost.Text.Trim();
                HasChanges = true;
            }
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!ValidateGridIndexes(e)) return;

            switch (e.ColumnIndex)
            {
                // Check box columns are left to OnCellContentClick, which commits them on click.
                case ColumnInDetails:
                case ColumnInResults:
                    return;
            }

            // Once HasChanges is true it stays true. Otherwise it becomes true only when the grid
            // has focus, so the values written while filling the grid do not count as edits.
            if (!HasChanges)
                HasChanges = contactCardItemGrid.Focused;
            UpdateContactCardItem(e);
        }

        private void OnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!ValidateGridIndexes(e)) return;
            if (ReadOnly) return;

            // Clicking an image cell is the only way to change an item's image.
            if (e.ColumnIndex == ColumnImageIndex)
                ShowImageMappingDialog(e);
        }

        private void OnCellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (!ValidateGridIndexes(e)) return;

            if (e.ColumnIndex == ColumnImageIndex)
                SetGridCursor(Cursors.Hand);
        }

        private void OnCellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (!ValidateGridIndexes(e)) return;

            if (e.ColumnIndex == ColumnImageIndex)
                SetGridCursor(Cursors.Default);
        }

        private void OnCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!ValidateGridIndexes(e)) return;
            if (ReadOnly) return;

            switch (e.ColumnIndex)
            {
                case ColumnInDetails:
                case ColumnInResults:
                    // On a check box click the new state is still pending, and
                    // UpdateContactCardItem reads it from EditedFormattedValue.
                    UpdateContactCardItem(e);
                    HasChanges = true;
                    break;
            }
        }

        /// <summary>
        /// Header cells report index -1, so this rejects header clicks and header mouse events.
        /// </summary>
        private bool ValidateGridIndexes(DataGridViewCellEventArgs e)
            => !(e.ColumnIndex < 0 || e.RowIndex < 0);

        /// <summary>
        /// Handling DataError stops the grid from showing its default error dialog; the message is
        /// only traced.
        /// </summary>
        private void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("OnDataError(): " + e.Exception.Message);
        }

        private void OnSetDefault(object sender, EventArgs e)
        {
            // The focus check ignores Click events that are not raised while the button has focus.
            if (!buttonSetDefaultContactCardItems.Focused) return;

            // The list is replaced with the defaults, and the repopulate below adds any non-system
            // types the defaults lack.
            _machineSettings.ContactCardItems =
                ContactCardItem.CreateDefaultContactItems();

            PopulateContactCardItemGrid();
            HasChanges = true;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components owns the tab items created with it, so disposing it releases them
                // too.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and connects every event handler used above. The grid columns are
        /// added in the order the column index constants expect.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var alternatingCellStyle = new DataGridViewCellStyle();
            var defaultCellStyle = new DataGridViewCellStyle();
            lblPresenceServiceHost = new LabelX();
            txtPresenceServiceHost = new TextBoxX();
            tabControl = new DevComponents.DotNetBar.TabControl();
            tabControlPanelGeneral = new TabControlPanel();
            tabItemGeneral = new TabItem(components);
            tabControlPanelContactCardItems = new TabControlPanel();
            buttonSetDefaultContactCardItems = new Button();
            contactCardItemGrid = new TellusPAMGrid();
            SearchType = new DataGridViewTextBoxColumn();
            DisplayAs = new DataGridViewTextBoxColumn();
            Font = new FontPickerColumn();
            Color = new ColorPickerColumn();
            ImageIndex = new DataGridViewImageColumn();
            IsDisplayedInDetails = new DataGridViewCheckBoxColumn();
            IsDisplayedInResults = new DataGridViewCheckBoxColumn();
            tabItemContactCardItems = new TabItem(components);
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            fontPickerColumn1 = new FontPickerColumn();
            colorPickerColumn1 = new ColorPickerColumn();
            checkBoxCallTo = new CheckBox();
            checkBoxPamTo = new CheckBox();
            ((ISupportInitialize)tabControl).BeginInit();
            tabControl.SuspendLayout();
            tabControlPanelGeneral.SuspendLayout();
            tabControlPanelContactCardItems.SuspendLayout();
            ((ISupportInitialize)contactCardItemGrid).BeginInit();
            SuspendLayout();
            // 
            // lblPresenceServiceHost
            // 
            lblPresenceServiceHost.BackColor = System.Drawing.Color.Transparent;
            lblPresenceServiceHost.BackgroundStyle.CornerType = eCornerType.Square;
            lblPresenceServiceHost.Location = new Point(4, 4);
            lblPresenceServiceHost.Name = "lblPresenceServiceHost";
            lblPresenceServiceHost.Size = new Size(167, 23);
            lblPresenceServiceHost.TabIndex = 2;
            lblPresenceServiceHost.Text = "Presence service host";
            // 
            // txtPresenceServiceHost
            // 
            txtPresenceServiceHost.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtPresenceServiceHost.Border.Class = "TextBoxBorder";
            txtPresenceServiceHost.Border.CornerType = eCornerType.Square;
            txtPresenceServiceHost.Location = new Point(177, 7);
            txtPresenceServiceHost.Name = "txtPresenceServiceHost";
            txtPresenceServiceHost.PreventEnterBeep = true;
            txtPresenceServiceHost.Size = new Size(219, 20);
            txtPresenceServiceHost.TabIndex = 0;
            txtPresenceServiceHost.TextChanged += OnPresenceServiceHostChanged;
            // 
            // tabControl
            // 
            tabControl.CanReorderTabs = false;
            tabControl.Controls.Add(tabControlPanelGeneral);
            tabControl.Controls.Add(tabControlPanelContactCardItems);
            tabControl.Dock = DockStyle.Fill;
            tabControl.Location = new Point(0, 0);
            tabControl.Name = "tabControl";
            tabControl.SelectedTabFont = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Bold);
            tabControl.SelectedTabIndex = 0;
            tabControl.Size = new Size(400, 215);
            tabControl.Style = eTabStripStyle.Office2007Document;
            tabControl.TabIndex = 3;
            tabControl.TabLayoutType = eTabLayoutType.FixedWithNavigationBox;
            tabControl.Tabs.Add(tabItemGeneral);
            tabControl.Tabs.Add(tabItemContactCardItems);
            tabControl.Text = "tabControl";
            // 
            // tabControlPanelGeneral
            // 
            tabControlPanelGeneral.Controls.Add(checkBoxPamTo);
            tabControlPanelGeneral.Controls.Add(checkBoxCallTo);
            tabControlPanelGeneral.Controls.Add(lblPresenceServiceHost);
            tabControlPanelGeneral.Controls.Add(txtPresenceServiceHost);
            tabControlPanelGeneral.DisabledBackColor = System.Drawing.Color.Empty;
            tabControlPanelGeneral.Dock = DockStyle.Fill;
            tabControlPanelGeneral.Location = new Point(0, 25);
            tabControlPanelGeneral.Name = "tabControlPanelGeneral";
            tabControlPanelGeneral.Padding = new System.Windows.Forms.Padding(1);
            tabControlPanelGeneral.Size = new Size(400, 190);
            tabControlPanelGeneral.Style.BackColor1.Color = System.Drawing.Color.FromArgb(253, 253, 254);
            tabControlPanelGeneral.Style.BackColor2.Color = System.Drawing.Color.FromArgb(157, 188, 227);
            tabControlPanelGeneral.Style.Border = eBorderType.SingleLine;
            tabControlPanelGeneral.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 165, 199);
            tabControlPanelGeneral.Style.BorderSide = eBorderSide.Left | eBorderSide.Right | eBorderSide.Bottom;
            tabControlPanelGeneral.Style.BorderWidth = 0;
            tabControlPanelGeneral.Style.GradientAngle = 90;
            tabControlPanelGeneral.TabIndex = 1;
            tabControlPanelGeneral.TabItem = tabItemGeneral;
            // 
            // tabItemGeneral
            // 
            tabItemGeneral.AttachedControl = tabControlPanelGeneral;
            tabItemGeneral.Name = "tabItemGeneral";
            tabItemGeneral.Text = "General";
            // 
            // tabControlPanelContactCardItems
            // 
            tabControlPanelContactCardItems.Controls.Add(buttonSetDefaultContactCardItems);
            tabControlPanelContactCardItems.Controls.Add(contactCardItemGrid);
            tabControlPanelContactCardItems.DisabledBackColor = System.Drawing.Color.Empty;
            tabControlPanelContactCardItems.Dock = DockStyle.Fill;
            tabControlPanelContactCardItems.Location = new Point(0, 25);
            tabControlPanelContactCardItems.Name = "tabControlPanelContactCardItems";
            tabControlPanelContactCardItems.Padding = new System.Windows.Forms.Padding(1);
            tabControlPanelContactCardItems.Size = new Size(400, 190);
            tabControlPanelContactCardItems.Style.BackColor1.Color = System.Drawing.Color.FromArgb(253, 253, 254);
            tabControlPanelContactCardItems.Style.BackColor2.Color = System.Drawing.Color.FromArgb(157, 188, 227);
            tabControlPanelContactCardItems.Style.Border = eBorderType.SingleLine;
            tabControlPanelContactCardItems.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 165, 199);
            tabControlPanelContactCardItems.Style.BorderSide = eBorderSide.Left | eBorderSide.Right | eBorderSide.Bottom;
            tabControlPanelContactCardItems.Style.BorderWidth = 0;
            tabControlPanelContactCardItems.Style.GradientAngle = 90;
            tabControlPanelContactCardItems.TabIndex = 3;
            tabControlPanelContactCardItems.TabItem = tabItemContactCardItems;
            // 
            // buttonSetDefaultContactCardItems
            // 
            buttonSetDefaultContactCardItems.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonSetDefaultContactCardItems.FlatStyle = FlatStyle.Flat;
            buttonSetDefaultContactCardItems.Location = new Point(321, 163);
            buttonSetDefaultContactCardItems.Name = "buttonSetDefaultContactCardItems";
            buttonSetDefaultContactCardItems.Size = new Size(75, 23);
            buttonSetDefaultContactCardItems.TabIndex = 1;
            buttonSetDefaultContactCardItems.Text = "Default";
            buttonSetDefaultContactCardItems.UseVisualStyleBackColor = true;
            buttonSetDefaultContactCardItems.Click += OnSetDefault;
            // 
            // contactCardItemGrid
            // 
            contactCardItemGrid.AllowUserToAddRows = false;
            contactCardItemGrid.AllowUserToDeleteRows = false;
            contactCardItemGrid.AllowUserToResizeRows = false;
            alternatingCellStyle.BackColor = System.Drawing.Color.FromArgb(200, 200, 200);
            alternatingCellStyle.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            alternatingCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(150, 150, 150);
            alternatingCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            contactCardItemGrid.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            contactCardItemGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            contactCardItemGrid.BorderStyle = BorderStyle.None;
            contactCardItemGrid.CellBorderStyle = DataGridViewCellBorderStyle.None;
            contactCardItemGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            contactCardItemGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            contactCardItemGrid.Columns.AddRange(new DataGridViewColumn[]
            {
                SearchType,
                DisplayAs,
                Font,
                Color,
                ImageIndex,
                IsDisplayedInDetails,
                IsDisplayedInResults
            });
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.Color.FromArgb(220, 220, 220);
            defaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 9F);
            defaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            defaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(150, 150, 150);
            defaultCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            contactCardItemGrid.DefaultCellStyle = defaultCellStyle;
            contactCardItemGrid.EnableHeadersVisualStyles = false;
            contactCardItemGrid.GridColor = System.Drawing.Color.FromArgb(180, 180, 180);
            contactCardItemGrid.Location = new Point(4, 4);
            contactCardItemGrid.MultiSelect = false;
            contactCardItemGrid.Name = "contactCardItemGrid";
            contactCardItemGrid.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            contactCardItemGrid.RowHeadersVisible = false;
            contactCardItemGrid.ShowCellErrors = false;
            contactCardItemGrid.ShowRowErrors = false;
            contactCardItemGrid.Size = new Size(392, 153);
            contactCardItemGrid.TabIndex = 0;
            contactCardItemGrid.CellClick += OnCellClick;
            contactCardItemGrid.CellContentClick += OnCellContentClick;
            contactCardItemGrid.CellMouseEnter += OnCellMouseEnter;
            contactCardItemGrid.CellMouseLeave += OnCellMouseLeave;
            contactCardItemGrid.CellValueChanged += OnCellValueChanged;
            contactCardItemGrid.DataError += OnDataError;
            // 
            // SearchType
            // 
            SearchType.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            SearchType.HeaderText = "Type";
            SearchType.MinimumWidth = 100;
            SearchType.Name = "SearchType";
            SearchType.ReadOnly = true;
            // 
            // DisplayAs
            // 
            DisplayAs.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            DisplayAs.HeaderText = "Display as";
            DisplayAs.MinimumWidth = 100;
            DisplayAs.Name = "DisplayAs";
            // 
            // Font
            // 
            Font.HeaderText = "Font";
            Font.MinimumWidth = 100;
            Font.Name = "Font";
            // 
            // Color
            // 
            Color.HeaderText = "Color";
            Color.MinimumWidth = 100;
            Color.Name = "Color";
            // 
            // ImageIndex
            // 
            ImageIndex.HeaderText = "Image";
            ImageIndex.MinimumWidth = 32;
            ImageIndex.Name = "ImageIndex";
            ImageIndex.Resizable = DataGridViewTriState.True;
            ImageIndex.SortMode = DataGridViewColumnSortMode.Automatic;
            ImageIndex.Width = 59;
            // 
            // IsDisplayedInDetails
            // 
            IsDisplayedInDetails.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            IsDisplayedInDetails.HeaderText = "Details";
            IsDisplayedInDetails.Name = "IsDisplayedInDetails";
            IsDisplayedInDetails.Width = 43;
            // 
            // IsDisplayedInResults
            // 
            IsDisplayedInResults.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            IsDisplayedInResults.HeaderText = "Results";
            IsDisplayedInResults.Name = "IsDisplayedInResults";
            IsDisplayedInResults.Width = 46;
            // 
            // tabItemContactCardItems
            // 
            tabItemContactCardItems.AttachedControl = tabControlPanelContactCardItems;
            tabItemContactCardItems.Name = "tabItemContactCardItems";
            tabItemContactCardItems.Text = "Contact card items";
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.HeaderText = "Type";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewTextBoxColumn2.HeaderText = "Display as";
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // fontPickerColumn1
            // 
            fontPickerColumn1.HeaderText = "Font";
            fontPickerColumn1.Name = "fontPickerColumn1";
            // 
            // colorPickerColumn1
            // 
            colorPickerColumn1.HeaderText = "Color";
            colorPickerColumn1.Name = "colorPickerColumn1";
            // 
            // checkBoxCallTo
            // 
            checkBoxCallTo.AutoSize = true;
            checkBoxCallTo.BackColor = System.Drawing.Color.Transparent;
            checkBoxCallTo.Location = new Point(4, 33);
            checkBoxCallTo.Name = "checkBoxCallTo";
            checkBoxCallTo.Size = new Size(56, 17);
            checkBoxCallTo.TabIndex = 9;
            checkBoxCallTo.Text = "CallTo";
            checkBoxCallTo.UseVisualStyleBackColor = false;
            checkBoxCallTo.CheckedChanged += OnEnableCallToCheckedChanged;
            // 
            // checkBoxPamTo
            // 
            checkBoxPamTo.AutoSize = true;
            checkBoxPamTo.BackColor = System.Drawing.Color.Transparent;
            checkBoxPamTo.Location = new Point(4, 63);
            checkBoxPamTo.Name = "checkBoxPamTo";
            checkBoxPamTo.Size = new Size(60, 17);
            checkBoxPamTo.TabIndex = 10;
            checkBoxPamTo.Text = "PamTo";
            checkBoxPamTo.UseVisualStyleBackColor = false;
            checkBoxPamTo.CheckedChanged += OnEnablePamToCheckedChanged;
            // 
            // MachineSettingsControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControl);
            Name = "MachineSettingsControl";
            Size = new Size(400, 215);
            ((ISupportInitialize)tabControl).EndInit();
            tabControl.ResumeLayout(false);
            tabControlPanelGeneral.ResumeLayout(false);
            tabControlPanelGeneral.PerformLayout();
            tabControlPanelContactCardItems.ResumeLayout(false);
            ((ISupportInitialize)contactCardItemGrid).EndInit();
            ResumeLayout(false);
        }
    }
}

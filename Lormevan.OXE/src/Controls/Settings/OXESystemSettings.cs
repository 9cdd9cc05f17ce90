/*
 * Edits a private copy of a machine settings object on a WinForms page with three tabs: a device
 * list with trace levels, OpenTouch connection fields, and dialing prefixes with a number length.
 * The constructor first clones the incoming settings and rebuilds their device list. It then
 * builds the controls, fills the trace list and loads every control from the copy in
 * SettingsDeviceInfos; this order matters because ticking the trace items and showing the trace
 * list depend on what exists by then. After loading, each field handler copies a user edit into
 * the shared _settings object and sets HasChanges, and the device context menu and double-click
 * add, edit or remove entries in both the list view and the copy. Callers read the edited copy
 * through Settings, and assigning Settings clones again and reloads the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lormevan.OXE.Dialogs;
using Lormevan.OXE.Properties;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using EldaNix.Integration.ICS.OT.Settings;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;

namespace Lormevan.OXE.Controls.Settings
{
	[SuppressMessage( "TG: Object Disposal",
		"ADSP2102: Dispose members in Dispose() IDisposable.Dispose implementation",
		Justification = "There aren't any" )]
	public class OXESystemSettings : SettingsControl
	{
		/// <summary>
		/// Supplies the device menu, tab, prefix and device column texts, and is handed to the
		/// device input dialog; it is received by ref but only stored, never reassigned.
		/// </summary>
		private readonly ComponentResourceManager _resources;
		/// <summary>
		/// Supplies the OpenTouch tab's label and checkbox texts.
		/// </summary>
		private readonly ComponentResourceManager _openTouchResources;
		private ContextMenuStripEx _contextMenu;
		/// <summary>
		/// The working copy that every control loads from and every handler writes into; the
		/// Settings getter returns this same object, and the Settings setter replaces it.
		/// </summary>
		private OxeMachineSettings _settings;

		private CheckBox _chkEnableAbcaComTrace;
		private LabelX _lblAbcaComTrace;
		/// <summary>
		/// Holds one checkable item per trace level other than None, with the enum value in each
		/// item's Tag.
		/// </summary>
		private DevComponents.DotNetBar.Controls.ListViewEx _traceLevelsListView;
		private DevComponents.DotNetBar.TabControl _tabControl;
		private TabControlPanel _tabControlPanelDialingRules;
		private TabItem _tabItemAccessCodes;
		private TabControlPanel _tabControlPanelAbcaCom;
		private TabItem _sysConfigTab;
		private LabelX _lblNumberLength;
		private TextBoxX _trunkCodeTextBox;
		private LabelX _lblPrefixTrunkSeizure;
		private TextBoxX _internationalSeizureTextBox;
		private LabelX _lblPrefixIntTrunkSeizure;
		private TextBoxX _countryCodeTextBox;
		private LabelX _lblPrefixCountryCode;
		private TextBoxX _areaCodeTextBox;
		private LabelX _lblPrefixAreaCode;
		private TabControlPanel _tabControlPanelOpenTouch;
		private TextBoxX _hostNameTextBox;
		private LabelX _lblOpenTouchHost;
		private TabItem _openTouchSettingsTabItem;
		private TextBoxX _adminPasswordTextBox;
		private LabelX _lblOpenTouchPassword;
		private TextBoxX _adminUserTextBox;
		private LabelX _lblOpenTouchUser;
		private CheckBoxX _openTouchHttpsCheckBox;
		private CheckBoxX _openTouchNotifHttpsCheckBox;
		private TextBoxX _notificationUrlTextBox;
		private LabelX _lblNotificationPublicUrl;
		private LabelX _lblOpenTouchNotificationPort;
		/// <summary>
		/// Limited to 1..65534 by the designer, so a stored port outside that range has to be
		/// clamped before it is shown.
		/// </summary>
		private NumericUpDown _numericOtNotificationPort;
		/// <summary>
		/// Limited to 0..8 by the designer; its minimum is the NumericUpDown default of 0.
		/// </summary>
		private NumericUpDown _numericNumberLength;
		/// <summary>
		/// Each row's Tag holds the SettingsDeviceInfo it shows; column 0 holds ToDeviceHostString
		/// and column 1 the description.
		/// </summary>
		private ListView _listView;
		private ColumnHeader _columnDevices;
		private ColumnHeader _columnDescription;
		/// <summary>
		/// Created in InitializeComponent and given to the three TabItem constructors, and disposed
		/// in Dispose.
		/// </summary>
		private IContainer components = null;

		public OXESystemSettings( OxeMachineSettings machineSettings,
			ref ComponentResourceManager settingsResources,
			ref ComponentResourceManager openTouchSettingsResources )
		{
			// Both resource managers must be set before InitializeDeviceConfig and
			// RefreshResources read them.
			_resources = settingsResources;
			_openTouchResources = openTouchSettingsResources;
			// The settings are cloned and the device list rebuilt before any control exists, so
			// edits here never touch the caller's object until it is read back through Settings.
			_settings = machineSettings.Clone();
			// Reads the devices from the caller's AbcaSettings and replaces the clone's
			// AbcaSettings with a copy whose device list holds new entries.
			SettingsAbcacomSettings( machineSettings.AbcaSettings );

			// Mandatory for designer support
			InitializeComponent();

			// Needs both _listView and _resources, so it can only run after InitializeComponent.
			InitializeDeviceConfig();
			// The trace items must exist before SettingsDeviceInfos, because RefreshTrace only
			// ticks items already in the list.
			RefreshTraceList();
			SettingsDeviceInfos();
			RefreshResources();
			// Runs after SettingsDeviceInfos has set the trace checkbox, so the level list's
			// visibility matches the loaded trace levels.
			InitializeAbcaConfig();
			// Runs once the controls are built, filled and labelled.
			ApplyColorProfileToControl();

			// Add events and other support manually
			AddEvents();
		}

		/// <summary>
		/// Copies each device entry into a new list, so adding, editing or removing devices here
		/// leaves the caller's device list unchanged.
		/// </summary>
		private void SettingsAbcacomSettings( Abca.AbcaComSettings abcaCom )
		{
			_settings.AbcaSettings = abcaCom.Clone();
			// Each new entry receives only the Device, Description and Hosts values of its source
			// entry.
			var settingsDeviceInfos = new List<SettingsDeviceInfo>();
			foreach ( var device in abcaCom.Devices )
			{
				settingsDeviceInfos.Add(new SettingsDeviceInfo {Device = device.Device, Description = device.Description, Hosts = device.Hosts});
			}
			_settings.AbcaSettings.Devices = settingsDeviceInfos;
		}

		private void InitializeDeviceConfig()
		{
			// Edit and Remove act on the current selection; with nothing selected their loops
			// never run and the click does nothing.
			_contextMenu = new ContextMenuStripEx();
			_contextMenu.Items.Add( _resources.GetString( "Settings.Connection.Device.Add" ), Resources.Add_16x161, ( sender, args ) => OnAddClick() );
			_contextMenu.Items.Add( _resources.GetString( "Settings.Connection.Device.Edit" ), Resources.Edit_16x16, ( sender, args ) => OnEditClick() );
			_contextMenu.Items.Add( _resources.GetString( "Settings.Connection.Device.Remove" ), Resources.Remove_16x161, ( sender, args ) => OnRemoveClick() );

			_listView.ContextMenuStrip = _contextMenu;
		}

		/// <summary>
		/// The dialog opens at the mouse pointer and gets the current device list as KnownDevices;
		/// empty defaults mean an empty form for adding.
		/// </summary>
		private frmDeviceInput GetDeviceInputForm( string device = "", string description = "" ) =>
			new frmDeviceInput( _resources )
			{
				TopMost = true,
				StartPosition = FormStartPosition.Manual,
				Location = MousePosition,
				Device = device,
				Description = description,
				KnownDevices = _settings?.AbcaSettings?.Devices
			};

		private void AddEvents()
		{
			// These TextChanged subscriptions run alongside the ValueChanged ones from
			// InitializeComponent; both call the same handler, which only writes the current value
			// again.
			_numericOtNotificationPort.TextChanged += OnNicePortChanged;
			_numericNumberLength.TextChanged += OnNumericNumberLengthChanged;
		}

		/// <summary>
		/// ApplyProfile takes the profile by ref, so it is passed through a local; anything
		/// ApplyProfile writes back to that local is not kept.
		/// </summary>
		private void ApplyColorProfileToControl()
		{
			var profile = ColorProfile.ActiveProfile;
			ColorProfile.ApplyProfile( this, ref profile );
		}

		/// <summary>
		/// Check boxes stay enabled but stop toggling because AutoCheck is off, text boxes become
		/// ReadOnly, and numeric inputs and list views are disabled.
		/// </summary>
		public override bool ReadOnly
		{
			set
			{
				// Only true has an effect; setting false afterwards does not unlock the controls.
				if ( value )
				{
					SetReadOnly( this );
				}
			}
		}

		private void SetReadOnly( Control control )
		{
			// Walks the whole control tree, because the inputs sit inside tab panels. The type
			// checks run in order and the first match wins, but recursion still descends into
			// every child.
			foreach ( Control control1 in control.Controls )
			{
				if ( control1 is CheckBox cb )
				{
					cb.AutoCheck = false;
				}
				else if ( control1 is CheckBoxX checkBoxX )
				{
					checkBoxX.AutoCheck = false;
				}
				else if ( control1 is TextBoxEx textBoxEx )
				{
					textBoxEx.ReadOnly = true;
				}
				else if ( control1 is TextBox textBox )
				{
					textBox.ReadOnly = true;
				}
				else if ( control1 is DevComponents.Editors.IntegerInput )
				{
					control1.Enabled = false;
				}
				else if ( control1 is NumericUpDown )
				{
					control1.Enabled = false;
				}
				else if ( control1 is ListView )
				{
					control1.Enabled = false;
				}
				// Recursion runs for every child whatever its type, so inputs nested inside the
				// tab panels are reached too.
				SetReadOnly( control1 );
			}
		}

		private void RefreshResources()
		{
			// A missing resource string leaves the designer's default text; any exception is
			// swallowed, so the labels after the failing one keep their defaults too.
			try
			{
				_sysConfigTab.Text = _resources.GetString( "Settings.Connection" );
				_lblAbcaComTrace.Text = _resources.GetString( "Settings.Connection.EnableTrace" );
				_openTouchSettingsTabItem.Text = _resources.GetString( "Settings.OpenTouchSettings" );
				_lblOpenTouchHost.Text = _openTouchResources.GetString( "HostnameLabel.Text" );
				_lblNotificationPublicUrl.Text = _openTouchResources.GetString( "NotificationPublicUrlLabel.Text" );
				_lblOpenTouchNotificationPort.Text = _openTouchResources.GetString( "NotificationPortLabel.Text" );
				_lblOpenTouchPassword.Text = _openTouchResources.GetString( "AdminPasswordLabel.Text" );
				_lblOpenTouchUser.Text = _openTouchResources.GetString( "AdminUserLabel.Text" );

				_openTouchHttpsCheckBox.Text = _openTouchResources.GetString( "UseHttpsCheckbox.Text" );
				// Both HTTPS checkboxes read the same resource key, so they always show the same
				// text.
				_openTouchNotifHttpsCheckBox.Text = _openTouchResources.GetString( "UseHttpsCheckbox.Text" );
				_tabItemAccessCodes.Text = _resources.GetString( "Settings.Prefixes" );
				_lblPrefixTrunkSeizure.Text = _resources.GetString( "Settings.Prefixes.TrunkSeizure" );
				_lblPrefixIntTrunkSeizure.Text = _resources.GetString( "Settings.Prefixes.IntSeizure" );
				_lblPrefixCountryCode.Text = _resources.GetString( "Settings.Prefixes.CountryCode" );
				_lblPrefixAreaCode.Text = _resources.GetString( "Settings.Prefixes.AreaCode" );
				_lblNumberLength.Text = _resources.GetString( "Settings.Prefixes.IntNumLength" );

				// Columns 0 and 1 are the device and description headers added in
				// InitializeComponent.
				_listView.Columns[0].Text = _resources.GetString( "Settings.Connection.Devices" );
				_listView.Columns[1].Text = _resources.GetString( "Settings.Connection.Description" );
			}
			catch
			{
			}
		}

		protected override void OnGotFocus( EventArgs e )
		{
			// OnGotFocus() is used to set the initial focus.
			if ( _listView.Enabled )
			{
				// The list is disabled only once ReadOnly has been set to true; in that case focus
				// is left to the base handling.
				_listView.Focus();
			}

			base.OnGotFocus( e );
		}

		private void InitializeAbcaConfig()
		{
			// This runs in the constructor, and ReadOnly can only be set after construction, so a
			// later ReadOnly = true still disables the list.
			_listView.Enabled = true;

			// Trace configuration
			_traceLevelsListView.Visible = _chkEnableAbcaComTrace.Checked;
		}

		private void OnAddClick()
		{
			var frmDevice = GetDeviceInputForm();
			if ( frmDevice.ShowDialog() == DialogResult.OK )
			{
				var settingsDeviceInfo = SettingsDeviceInfo.Parse( frmDevice.Device, frmDevice.Description );
				// A blank device name cancels the add without changing anything, even though the
				// dialog was confirmed.
				if ( string.IsNullOrWhiteSpace( settingsDeviceInfo.Device ) ) return;

				// The row's Tag is the same object that is added to _settings, so the row and the
				// stored entry stay paired.
				var item = new ListViewItem( settingsDeviceInfo.ToDeviceHostString() );
				item.SubItems.Add( settingsDeviceInfo.Description );
				item.Tag = settingsDeviceInfo;
				_listView.Items.Add( item );
				// The entry goes to the end of both lists; the alphabetical order returns only
				// when SettingsDeviceInfos sorts again.
				_settings.AbcaSettings.Devices.Add( settingsDeviceInfo );

				HasChanges = true;
			}
		}

		private void OnEditClick()
		{
			// The list allows a single selection and every path leaves the loop, so this edits at
			// most one device.
			while ( _listView.SelectedItems.Count != 0 )
			{
				var item = _listView.SelectedItems[ 0 ];
				if ( !( item.Tag is SettingsDeviceInfo deviceToEdit ) ) return;
				// The dialog is prefilled with the device-and-host text of the entry in the row's
				// Tag.
				var frmDevice = GetDeviceInputForm( deviceToEdit.ToDeviceHostString(), deviceToEdit.Description );
				if ( frmDevice.ShowDialog() == DialogResult.OK )
				{
					// Stored devices are matched by their device and host string, not by
					// reference. If no match is found, the edit is dropped.
					var deviceToRemove = _settings.AbcaSettings.Devices.FirstOrDefault( d => d.ToDeviceHostString().Equals( deviceToEdit.ToDeviceHostString() ) );
					// Break leaves the loop, so nothing in the row or the settings changes.
					if ( deviceToRemove == null ) break;

					deviceToEdit = SettingsDeviceInfo.Parse( frmDevice.Device, frmDevice.Description );
					_settings.AbcaSettings.Devices.Remove( deviceToRemove );
					// The replacement goes to the end of the stored list while the row keeps its
					// place until the next sort.
					_settings.AbcaSettings.Devices.Add( deviceToEdit );
					// The row shows the raw dialog text, while the stored entry is the parsed
					// result.
					item.SubItems[ 0 ].Text = frmDevice.Device;
					item.SubItems[ 1 ].Text = frmDevice.Description;
					item.Tag = deviceToEdit;
					HasChanges = true;
				}

				break;
			}
		}

		private void OnRemoveClick()
		{
			// Removes at most one device per call; a row whose tag has no matching stored device
			// stays in the list.
			while ( _listView.SelectedItems.Count > 0 )
			{
				{
					var item = _listView.SelectedItems[ 0 ];
					if ( !( item.Tag is SettingsDeviceInfo info ) ) return;
					// If two stored entries have the same device-and-host text, the first one in
					// the stored list is the one removed.
					var deviceInfo = _settings.AbcaSettings.Devices.FirstOrDefault( d => d.ToDeviceHostString().Equals( info.ToDeviceHostString() ) );
					if ( deviceInfo == null ) break;

					_listView.Items.Remove( item );
					_settings.AbcaSettings.Devices.Remove( deviceInfo );

					HasChanges = true;
					break;
				}
			}
		}

		public OxeMachineSettings Settings
		{
			// Returns the live working copy and not a clone, so later edits made on this page show
			// up in the object a caller already holds.
			get => _settings;
			set
			{
				// Cloned so that later edits in this control do not change the object passed in.
				// The device list is then rebuilt and the controls are reloaded.
				_settings = value.Clone();
				_settings.AbcaSettings = value.AbcaSettings.Clone();
				SettingsAbcacomSettings( value.AbcaSettings );
				// The trace items built in the constructor stay in place; SettingsDeviceInfos only
				// re-ticks them through RefreshTrace.
				SettingsDeviceInfos();
			}
		}

		private void SettingsDeviceInfos()
		{
			// Clearing first lets the page reload repeatedly without duplicating rows.
			_listView.Items.Clear();

			// Setting Checked here raises OnEnableTraceChanged, which only updates the level
			// list's visibility because the checkbox is not focused.
			_chkEnableAbcaComTrace.Checked = _settings.AbcaSettings.TraceLevels != AbcaComRegistry.AbcaComTraceLevels.None;

			{
				// Sorts the stored list itself, ignoring case, so the rows and the settings keep
				// the same order.
				_settings.AbcaSettings.Devices.Sort( compareOpenTouchDevices );
				foreach ( var device in _settings.AbcaSettings.Devices )
				{
					// The Tag is the stored entry itself, which is what edit and remove compare
					// against.
					var item = new ListViewItem( device.ToDeviceHostString() ) {Tag = device};
					item.SubItems.Add( device.Description );
					_listView.Items.Add( item );
				}
			}

			RefreshTrace();

			// The focus guard in each handler keeps these assignments from being written back
			// while the page loads.
			_hostNameTextBox.Text = _settings.OpenTouchSettings.LocatorHostname;
			_notificationUrlTextBox.Text = _settings.OpenTouchSettings.NotificationPublicUrl;
			_adminPasswordTextBox.Text = _settings.OpenTouchSettings.AdminPassword;
			_adminUserTextBox.Text = _settings.OpenTouchSettings.AdminUsername;
			// This checkbox is hidden in the designer but is still loaded and saved.
			_openTouchHttpsCheckBox.Checked = _settings.OpenTouchSettings.LocatorUseHttps;
			_openTouchNotifHttpsCheckBox.Checked = _settings.OpenTouchSettings.UseHttpsForNotification;
			// Clamped like the number length below: the control accepts only 1..65534 and an unset port is 0.
			_numericOtNotificationPort.Value = Math.Max( _numericOtNotificationPort.Minimum, Math.Min( _numericOtNotificationPort.Maximum, _settings.OpenTouchSettings.NotificationPort ) );

			// MaxLength only limits typing, so stored codes longer than 4 or 8 characters are
			// still shown in full.
			_areaCodeTextBox.Text = _settings.AreaCode;
			_countryCodeTextBox.Text = _settings.CountryCode;
			_internationalSeizureTextBox.Text = _settings.InternationalCode;
			_trunkCodeTextBox.Text = _settings.TrunkCode;

			// NumericUpDown throws when Value is outside Minimum..Maximum (0..8 here), so the
			// stored length is clamped first; for example 12 shows as 8 and -1 as 0. The clamped
			// value is written back only if the user changes it.
			_numericNumberLength.Value = _settings.NumberLength > _numericNumberLength.Maximum
				? _numericNumberLength.Maximum
				: _settings.NumberLength < _numericNumberLength.Minimum
					? _numericNumberLength.Minimum
					: _settings.NumberLength;
		}

		/// <summary>
		/// Orders devices by the Device name alone, ignoring case, so "abc" comes before "ABD";
		/// List.Sort is not stable, so entries with equal names may end up in either order.
		/// </summary>
		private int compareOpenTouchDevices( SettingsDeviceInfo settingsDeviceInfo1, SettingsDeviceInfo settingsDeviceInfo2 ) => string.Compare( settingsDeviceInfo1.Device, settingsDeviceInfo2.Device, StringComparison.InvariantCultureIgnoreCase );

		private void RefreshTrace()
		{
			foreach ( var item in _traceLevelsListView.Items.Cast<ListViewItem>() )
			{
				// The loop skips items without a tag; every item added in RefreshTraceList has
				// one.
				if ( item.Tag == null ) continue;

				if ( _settings.AbcaSettings.TraceLevels == AbcaComRegistry.AbcaComTraceLevels.None )
					item.Checked = false;
				else
				{
					// An item whose value shares at least one bit with the stored levels is
					// ticked, so an item combining several bits is ticked when any one of them is
					// set.
					var level = ( AbcaComRegistry.AbcaComTraceLevels ) item.Tag;
					// An item is ticked when its flag bit is set in the stored levels; with None,
					// every item is cleared.
					item.Checked = ( level & _settings.AbcaSettings.TraceLevels ) > 0;
				}
			}
		}

		private void RefreshTraceList()
		{
			_traceLevelsListView.Items.Clear();

			// Create the trace options
			var traceLevels = Enum.GetNames( typeof( AbcaComRegistry.AbcaComTraceLevels ) );
			// An enum with no names leaves the list empty.
			if ( traceLevels.Length == 0 ) return;

			foreach ( var level in traceLevels )
			{
				// Any name whose value equals None is left out as well, because the check compares
				// values and not names.
				var svcType = ( AbcaComRegistry.AbcaComTraceLevels ) Enum.Parse( typeof( AbcaComRegistry.AbcaComTraceLevels ), level );
				var item = new ListViewItem { Tag = svcType, Text = level };
				// None => Excluded
				if ( svcType != AbcaComRegistry.AbcaComTraceLevels.None ) _traceLevelsListView.Items.Add( item );
			}
		}

		private void OnEnableTraceChanged( object sender, EventArgs e )
		{
			_traceLevelsListView.Visible = _chkEnableAbcaComTrace.Checked;
			// Only a user click changes the settings. Ticking the box only shows the list, and the
			// levels stay None until an item is ticked; unticking clears all levels.
			if ( !_chkEnableAbcaComTrace.Focused ) return;
			if ( _chkEnableAbcaComTrace.Checked ) return;
			_settings.AbcaSettings.TraceLevels = AbcaComRegistry.AbcaComTraceLevels.None;

			// The items are cleared while the trace list is not focused, so OnTraceListItemChanged
			// ignores these changes.
			RefreshTrace();
			HasChanges = true;
		}

		private void OnTraceListItemChanged( object sender, ItemCheckedEventArgs e )
		{
			// The focus check keeps RefreshTrace's programmatic ticking from changing the settings
			// or raising HasChanges.
			if ( !_traceLevelsListView.Focused || e.Item == null || e.Item.Tag == null ) return;
			// For example, with stored levels of 4, ticking an item worth 2 gives 6, and then
			// unticking that item subtracts 2 and gives 4 again.
			var itemType = ( AbcaComRegistry.AbcaComTraceLevels ) e.Item.Tag;
			// A tick adds the item's flag to the stored levels with a bitwise OR.
			if ( e.Item.Checked )
				_settings.AbcaSettings.TraceLevels = _settings.AbcaSettings.TraceLevels | itemType;
			else _settings.AbcaSettings.TraceLevels -= itemType;
			// Only the levels change here; unticking every item leaves the levels at None while
			// the enable checkbox stays checked.
			HasChanges = true;
		}

		/// <summary>
		/// Raised by _areaCodeTextBox when changed 
		/// </summary>
		private void OnAreaCodeChanged( object sender, EventArgs e )
		{
			// Each field handler checks focus, so filling the controls from the settings in
			// SettingsDeviceInfos does not write them back or mark the page as changed.
			if ( !_areaCodeTextBox.Focused ) return;
			_settings.AreaCode = _areaCodeTextBox.Text;
			HasChanges = true;
		}

		/// <summary>
		/// Raised by _countryCodeTextBox when changed 
		/// </summary>
		private void OnCountryCodeChanged( object sender, EventArgs e )
		{
			if ( !_countryCodeTextBox.Focused ) return;
			_settings.CountryCode = _countryCodeTextBox.Text;
			HasChanges = true;
		}

		/// <summary>
		/// Raised by _internationalSeizureTextBox when changed 
		/// </summary>
		private void OnInternationalSeizureChanged( object sender, EventArgs e )
		{
			if ( !_internationalSeizureTextBox.Focused ) return;
			_settings.InternationalCode = _internationalSeizureTextBox.Text;
			HasChanges = true;
		}

		/// <summary>
		/// Raised by _trunkCodeTextBox when changed 
		/// </summary>
		private void OnTrunkCodeChanged( object sender, EventArgs e )
		{
			if ( !_trunkCodeTextBox.Focused ) return;
			_settings.TrunkCode = _trunkCodeTextBox.Text;
			HasChanges = true;
		}

		private void OnNumericNumberLengthChanged( object sender, EventArgs e )
		{
			if ( !_numericNumberLength.Focused ) return;
			// The control holds 0..8, so the cast always gives a small int.
			_settings.NumberLength = ( int ) _numericNumberLength.Value;
			HasChanges = true;
		}

		/// <summary>
		/// Raised by _hostNameTextBox when changed 
		/// </summary>
		private void OnOpenTouchHostChanged( object sender, EventArgs e )
		{
			if ( !_hostNameTextBox.Focused ) return;
			// Host, user and notification URL are stored trimmed; the password is stored exactly
			// as typed.
			_settings.OpenTouchSettings.LocatorHostname = _hostNameTextBox.Text.Trim();
			HasChanges = true;
		}

		/// <summary>
		/// Raised by _adminUserTextBox when changed 
		/// </summary>
		private void OnOpenTouchAdminUserChanged( object sender, EventArgs e )
		{
			if ( !_adminUserTextBox.Focused ) return;
			_settings.OpenTouchSettings.AdminUsername = _adminUserTextBox.Text.Trim();
			HasChanges = true;
		}

		/// <summary>
		/// Raised by _adminPasswordTextBox when changed 
		/// </summary>
		private void OnOpenTouchAdminPasswordChanged( object sender, EventArgs e )
		{
			if ( !_adminPasswordTextBox.Focused ) return;
			_settings.OpenTouchSettings.AdminPassword = _adminPasswordTextBox.Text;
			HasChanges = true;
		}

		private void OnOpenTouchNotifUrlChanged( object sender, EventArgs e )
		{
			if ( !_notificationUrlTextBox.Focused ) return;
			_settings.OpenTouchSettings.NotificationPublicUrl = _notificationUrlTextBox.Text.Trim();
			HasChanges = true;
		}

		/// <summary>
		/// Raised by _numericOtNotificationPort when changed 
		/// </summary>
		private void OnNicePortChanged( object sender, EventArgs e )
		{
			if ( !_numericOtNotificationPort.Focused ) return;
			// The value always lies within the control's range of 1..65534, so the cast to int
			// cannot overflow.
			_settings.OpenTouchSettings.NotificationPort = ( int ) _numericOtNotificationPort.Value;
			HasChanges = true;
		}

		/// <summary>
		/// Raised by _openTouchHttpsCheckBox when changed 
		/// </summary>
		private void OnOpenTouchHttpsChanged( object sender, EventArgs e )
		{
			if ( !_openTouchHttpsCheckBox.Focused ) return;
			_settings.OpenTouchSettings.LocatorUseHttps = _openTouchHttpsCheckBox.Checked;
			HasChanges = true;
		}

		/// <summary>
		/// Raised by _openTouchNotifHttpsCheckBox when changed 
		/// </summary>
		private void OnOpenTouchNotifHttpsChanged( object sender, EventArgs e )
		{
			if ( !_openTouchNotifHttpsCheckBox.Focused ) return;
			_settings.OpenTouchSettings.UseHttpsForNotification = _openTouchNotifHttpsCheckBox.Checked;
			HasChanges = true;
		}

		private void OnListViewDoubleClicked( object sender, EventArgs e )
		{
			// With no row selected, OnEditClick's loop does not run and nothing happens.
			OnEditClick();
		}

		protected override void Dispose( bool disposing )
		{
			// The components container owns the tab items created with it in InitializeComponent.
			if ( disposing && components != null )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			_traceLevelsListView = new DevComponents.DotNetBar.Controls.ListViewEx();
			_chkEnableAbcaComTrace = new CheckBox();
			_lblAbcaComTrace = new LabelX();
			_tabControl = new DevComponents.DotNetBar.TabControl();
			_tabControlPanelDialingRules = new TabControlPanel();
			_numericNumberLength = new NumericUpDown();
			_lblNumberLength = new LabelX();
			_trunkCodeTextBox = new TextBoxX();
			_lblPrefixTrunkSeizure = new LabelX();
			_internationalSeizureTextBox = new TextBoxX();
			_lblPrefixIntTrunkSeizure = new LabelX();
			_countryCodeTextBox = new TextBoxX();
			_lblPrefixCountryCode = new LabelX();
			_areaCodeTextBox = new TextBoxX();
			_lblPrefixAreaCode = new LabelX();
			_tabItemAccessCodes = new TabItem( components );
			_tabControlPanelAbcaCom = new TabControlPanel();
			_listView = new ListView();
			_columnDevices = new ColumnHeader();
			_columnDescription = new ColumnHeader();
			_sysConfigTab = new TabItem( components );
			_tabControlPanelOpenTouch = new TabControlPanel();
			_numericOtNotificationPort = new NumericUpDown();
			_lblOpenTouchNotificationPort = new LabelX();
			_hostNameTextBox = new TextBoxX();
			_notificationUrlTextBox = new TextBoxX();
			_lblOpenTouchHost = new LabelX();
			_lblNotificationPublicUrl = new LabelX();
			_lblOpenTouchUser = new LabelX();
			_openTouchNotifHttpsCheckBox = new CheckBoxX();
			_adminUserTextBox = new TextBoxX();
			_openTouchHttpsCheckBox = new CheckBoxX();
			_adminPasswordTextBox = new TextBoxX();
			_lblOpenTouchPassword = new LabelX();
			_openTouchSettingsTabItem = new TabItem( components );
			( ( ISupportInitialize ) _tabControl ).BeginInit();
			_tabControl.SuspendLayout();
			_tabControlPanelDialingRules.SuspendLayout();
			( ( ISupportInitialize ) _numericNumberLength ).BeginInit();
			_tabControlPanelAbcaCom.SuspendLayout();
			_tabControlPanelOpenTouch.SuspendLayout();
			( ( ISupportInitialize ) _numericOtNotificationPort ).BeginInit();
			SuspendLayout();
			//
			// lViewTraceLevels
			//
			_traceLevelsListView.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_traceLevelsListView.Border.Class = "ListViewBorder";
			_traceLevelsListView.Border.CornerType = eCornerType.Square;
			_traceLevelsListView.CheckBoxes = true;
			_traceLevelsListView.DisabledBackColor = Color.Empty;
			_traceLevelsListView.FullRowSelect = true;
			_traceLevelsListView.HideSelection = false;
			_traceLevelsListView.Location = new Point( 4, 313 );
			_traceLevelsListView.Name = "lViewTraceLevels";
			_traceLevelsListView.Size = new Size( 493, 81 );
			_traceLevelsListView.TabIndex = 6;
			_traceLevelsListView.UseCompatibleStateImageBehavior = false;
			_traceLevelsListView.View = View.List;
			_traceLevelsListView.ItemChecked += OnTraceListItemChanged;
			//
			// chkEnableAbcaComTrace
			//
			_chkEnableAbcaComTrace.AutoSize = true;
			_chkEnableAbcaComTrace.Location = new Point( 4, 10 );
			_chkEnableAbcaComTrace.Name = "chkEnableAbcaComTrace";
			_chkEnableAbcaComTrace.Size = new Size( 15, 14 );
			_chkEnableAbcaComTrace.TabIndex = 5;
			_chkEnableAbcaComTrace.UseVisualStyleBackColor = true;
			_chkEnableAbcaComTrace.CheckedChanged += OnEnableTraceChanged;
			//
			// lblAbcaComTrace
			//
			_lblAbcaComTrace.BackColor = Color.Transparent;
			_lblAbcaComTrace.BackgroundStyle.CornerType = eCornerType.Square;
			_lblAbcaComTrace.Location = new Point( 25, 6 );
			_lblAbcaComTrace.Name = "lblAbcaComTrace";
			_lblAbcaComTrace.Size = new Size( 472, 23 );
			_lblAbcaComTrace.TabIndex = 24;
			_lblAbcaComTrace.Text = "Enable trace";
			//
			// tabControl
			//
			_tabControl.BackColor = Color.Transparent;
			_tabControl.CanReorderTabs = true;
			_tabControl.Controls.Add( _tabControlPanelDialingRules );
			_tabControl.Controls.Add( _tabControlPanelAbcaCom );
			_tabControl.Controls.Add( _tabControlPanelOpenTouch );
			_tabControl.Dock = DockStyle.Fill;
			_tabControl.Location = new Point( 0, 0 );
			_tabControl.Name = "tabControl";
			_tabControl.SelectedTabFont = new Font( "Segoe UI", 9F, FontStyle.Bold );
			_tabControl.SelectedTabIndex = 0;
			_tabControl.Size = new Size( 501, 422 );
			_tabControl.Style = eTabStripStyle.Office2007Document;
			_tabControl.TabIndex = 27;
			_tabControl.TabLayoutType = eTabLayoutType.FixedWithNavigationBox;
			_tabControl.Tabs.Add( _sysConfigTab );
			_tabControl.Tabs.Add( _openTouchSettingsTabItem );
			_tabControl.Tabs.Add( _tabItemAccessCodes );
			//
			// tabControlPanelDialingRules
			//
			_tabControlPanelDialingRules.Controls.Add( _numericNumberLength );
			_tabControlPanelDialingRules.Controls.Add( _lblNumberLength );
			_tabControlPanelDialingRules.Controls.Add( _trunkCodeTextBox );
			_tabControlPanelDialingRules.Controls.Add( _lblPrefixTrunkSeizure );
			_tabControlPanelDialingRules.Controls.Add( _internationalSeizureTextBox );
			_tabControlPanelDialingRules.Controls.Add( _lblPrefixIntTrunkSeizure );
			_tabControlPanelDialingRules.Controls.Add( _countryCodeTextBox );
			_tabControlPanelDialingRules.Controls.Add( _lblPrefixCountryCode );
			_tabControlPanelDialingRules.Controls.Add( _areaCodeTextBox );
			_tabControlPanelDialingRules.Controls.Add( _lblPrefixAreaCode );
			_tabControlPanelDialingRules.DisabledBackColor = Color.Empty;
			_tabControlPanelDialingRules.Dock = DockStyle.Fill;
			_tabControlPanelDialingRules.Location = new Point( 0, 25 );
			_tabControlPanelDialingRules.Name = "tabControlPanelDialingRules";
			_tabControlPanelDialingRules.Padding = new System.Windows.Forms.Padding( 1 );
			_tabControlPanelDialingRules.Size = new Size( 501, 397 );
			_tabControlPanelDialingRules.Style.BackColor1.Color = Color.FromArgb( 253, 253, 254 );
			_tabControlPanelDialingRules.Style.BackColor2.Color = Color.FromArgb( 157, 188, 227 );
			_tabControlPanelDialingRules.Style.Border = eBorderType.SingleLine;
			_tabControlPanelDialingRules.Style.BorderColor.Color = Color.FromArgb( 146, 165, 199 );
			_tabControlPanelDialingRules.Style.BorderSide = eBorderSide.Left | eBorderSide.Right | eBorderSide.Bottom;
			_tabControlPanelDialingRules.Style.BorderWidth = 0;
			_tabControlPanelDialingRules.Style.GradientAngle = 90;
			_tabControlPanelDialingRules.TabIndex = 2;
			_tabControlPanelDialingRules.TabItem = _tabItemAccessCodes;
			//
			// numericNumberLength
			//
			_numericNumberLength.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_numericNumberLength.Location = new Point( 315, 108 );
			_numericNumberLength.Maximum = new decimal( new int[] { 8, 0, 0, 0 } );
			_numericNumberLength.Name = "numericNumberLength";
			_numericNumberLength.Size = new Size( 182, 20 );
			_numericNumberLength.TabIndex = 37;
			_numericNumberLength.Value = new decimal( new int[] { 1, 0, 0, 0 } );
			_numericNumberLength.ValueChanged += OnNumericNumberLengthChanged;
			//
			// lblNumberLength
			//
			_lblNumberLength.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_lblNumberLength.BackColor = Color.Transparent;
			_lblNumberLength.BackgroundStyle.CornerType = eCornerType.Square;
			_lblNumberLength.Location = new Point( 4, 105 );
			_lblNumberLength.Name = "lblNumberLength";
			_lblNumberLength.Size = new Size( 305, 23 );
			_lblNumberLength.TabIndex = 36;
			_lblNumberLength.Text = "Number length";
			//
			// txtTrunkCode
			//
			_trunkCodeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_trunkCodeTextBox.BackColor = SystemColors.Window;
			_trunkCodeTextBox.Border.BorderBottomWidth = 1;
			_trunkCodeTextBox.Border.BorderLeftWidth = 1;
			_trunkCodeTextBox.Border.BorderRightWidth = 1;
			_trunkCodeTextBox.Border.BorderTopWidth = 1;
			_trunkCodeTextBox.Border.Class = "TextBoxBorder";
			_trunkCodeTextBox.Border.CornerType = eCornerType.Square;
			_trunkCodeTextBox.Location = new Point( 315, 4 );
			_trunkCodeTextBox.MaxLength = 4;
			_trunkCodeTextBox.Name = "txtTrunkCode";
			_trunkCodeTextBox.Size = new Size( 182, 20 );
			_trunkCodeTextBox.TabIndex = 0;
			_trunkCodeTextBox.TextChanged += OnTrunkCodeChanged;
			//
			// lblTrunkCode
			//
			_lblPrefixTrunkSeizure.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_lblPrefixTrunkSeizure.BackColor = Color.Transparent;
			_lblPrefixTrunkSeizure.BackgroundStyle.CornerType = eCornerType.Square;
			_lblPrefixTrunkSeizure.Location = new Point( 4, 4 );
			_lblPrefixTrunkSeizure.Name = "lblTrunkCode";
			_lblPrefixTrunkSeizure.Size = new Size( 305, 23 );
			_lblPrefixTrunkSeizure.TabIndex = 34;
			_lblPrefixTrunkSeizure.Text = "Trunk code";
			//
			// txtInternationalCode
			//
			_internationalSeizureTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_internationalSeizureTextBox.BackColor = SystemColors.Window;
			_internationalSeizureTextBox.Border.BorderBottomWidth = 1;
			_internationalSeizureTextBox.Border.BorderLeftWidth = 1;
			_internationalSeizureTextBox.Border.BorderRightWidth = 1;
			_internationalSeizureTextBox.Border.BorderTopWidth = 1;
			_internationalSeizureTextBox.Border.Class = "TextBoxBorder";
			_internationalSeizureTextBox.Border.CornerType = eCornerType.Square;
			_internationalSeizureTextBox.Location = new Point( 315, 30 );
			_internationalSeizureTextBox.MaxLength = 4;
			_internationalSeizureTextBox.Name = "txtInternationalCode";
			_internationalSeizureTextBox.Size = new Size( 182, 20 );
			_internationalSeizureTextBox.TabIndex = 1;
			_internationalSeizureTextBox.TextChanged += OnInternationalSeizureChanged;
			//
			// lblInternationalCode
			//
			_lblPrefixIntTrunkSeizure.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_lblPrefixIntTrunkSeizure.BackColor = Color.Transparent;
			_lblPrefixIntTrunkSeizure.BackgroundStyle.CornerType = eCornerType.Square;
			_lblPrefixIntTrunkSeizure.Location = new Point( 4, 27 );
			_lblPrefixIntTrunkSeizure.Name = "lblInternationalCode";
			_lblPrefixIntTrunkSeizure.Size = new Size( 305, 23 );
			_lblPrefixIntTrunkSeizure.TabIndex = 32;
			_lblPrefixIntTrunkSeizure.Text = "International code";
			//
			// txtCountryCode
			//
			_countryCodeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_countryCodeTextBox.BackColor = SystemColors.Window;
			_countryCodeTextBox.Border.BorderBottomWidth = 1;
			_countryCodeTextBox.Border.BorderLeftWidth = 1;
			_countryCodeTextBox.Border.BorderRightWidth = 1;
			_countryCodeTextBox.Border.BorderTopWidth = 1;
			_countryCodeTextBox.Border.Class = "TextBoxBorder";
			_countryCodeTextBox.Border.CornerType = eCornerType.Square;
			_countryCodeTextBox.Location = new Point( 315, 56 );
			_countryCodeTextBox.MaxLength = 4;
			_countryCodeTextBox.Name = "txtCountryCode";
			_countryCodeTextBox.Size = new Size( 182, 20 );
			_countryCodeTextBox.TabIndex = 2;
			_countryCodeTextBox.TextChanged += OnCountryCodeChanged;
			//
			// lblCountryCode
			//
			_lblPrefixCountryCode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_lblPrefixCountryCode.BackColor = Color.Transparent;
			_lblPrefixCountryCode.BackgroundStyle.CornerType = eCornerType.Square;
			_lblPrefixCountryCode.Location = new Point( 4, 53 );
			_lblPrefixCountryCode.Name = "lblCountryCode";
			_lblPrefixCountryCode.Size = new Size( 305, 23 );
			_lblPrefixCountryCode.TabIndex = 30;
			_lblPrefixCountryCode.Text = "Country code";
			//
			// txtAreaCode
			//
			_areaCodeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_areaCodeTextBox.BackColor = SystemColors.Window;
			_areaCodeTextBox.Border.BorderBottomWidth = 1;
			_areaCodeTextBox.Border.BorderLeftWidth = 1;
			_areaCodeTextBox.Border.BorderRightWidth = 1;
			_areaCodeTextBox.Border.BorderTopWidth = 1;
			_areaCodeTextBox.Border.Class = "TextBoxBorder";
			_areaCodeTextBox.Border.CornerType = eCornerType.Square;
			_areaCodeTextBox.Location = new Point( 315, 82 );
			_areaCodeTextBox.MaxLength = 8;
			_areaCodeTextBox.Name = "txtAreaCode";
			_areaCodeTextBox.Size = new Size( 182, 20 );
			_areaCodeTextBox.TabIndex = 3;
			_areaCodeTextBox.TextChanged += OnAreaCodeChanged;
			//
			// lblAreaCode
			//
			_lblPrefixAreaCode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_lblPrefixAreaCode.BackColor = Color.Transparent;
			_lblPrefixAreaCode.BackgroundStyle.CornerType = eCornerType.Square;
			_lblPrefixAreaCode.Location = new Point( 4, 79 );
			_lblPrefixAreaCode.Name = "lblAreaCode";
			_lblPrefixAreaCode.Size = new Size( 305, 23 );
			_lblPrefixAreaCode.TabIndex = 28;
			_lblPrefixAreaCode.Text = "Area code";
			//
			// tabItemDialingRules
			//
			_tabItemAccessCodes.AttachedControl = _tabControlPanelDialingRules;
			_tabItemAccessCodes.Name = "tabItemDialingRules";
			_tabItemAccessCodes.Text = "Access codes";
			//
			// tabControlPanelAbcaCom
			//
			_tabControlPanelAbcaCom.Controls.Add( _listView );
			_tabControlPanelAbcaCom.Controls.Add( _lblAbcaComTrace );
			_tabControlPanelAbcaCom.Controls.Add( _traceLevelsListView );
			_tabControlPanelAbcaCom.Controls.Add( _chkEnableAbcaComTrace );
			_tabControlPanelAbcaCom.DisabledBackColor = Color.Empty;
			_tabControlPanelAbcaCom.Dock = DockStyle.Fill;
			_tabControlPanelAbcaCom.Location = new Point( 0, 25 );
			_tabControlPanelAbcaCom.Name = "tabControlPanelAbcaCom";
			_tabControlPanelAbcaCom.Padding = new System.Windows.Forms.Padding( 1 );
			_tabControlPanelAbcaCom.Size = new Size( 501, 397 );
			_tabControlPanelAbcaCom.Style.BackColor1.Color = Color.FromArgb( 253, 253, 254 );
			_tabControlPanelAbcaCom.Style.BackColor2.Color = Color.FromArgb( 157, 188, 227 );
			_tabControlPanelAbcaCom.Style.Border = eBorderType.SingleLine;
			_tabControlPanelAbcaCom.Style.BorderColor.Color = Color.FromArgb( 146, 165, 199 );
			_tabControlPanelAbcaCom.Style.BorderSide = eBorderSide.Left | eBorderSide.Right | eBorderSide.Bottom;
			_tabControlPanelAbcaCom.Style.BorderWidth = 0;
			_tabControlPanelAbcaCom.Style.GradientAngle = 90;
			_tabControlPanelAbcaCom.TabIndex = 1;
			_tabControlPanelAbcaCom.TabItem = _sysConfigTab;
			//
			// listViewDevices
			//
			_listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_listView.Columns.AddRange( new ColumnHeader[] { _columnDevices, _columnDescription } );
			_listView.FullRowSelect = true;
			_listView.HideSelection = false;
			_listView.Location = new Point( 4, 35 );
			_listView.MultiSelect = false;
			_listView.Name = "listViewDevices";
			_listView.Size = new Size( 494, 272 );
			_listView.TabIndex = 25;
			_listView.UseCompatibleStateImageBehavior = false;
			_listView.View = View.Details;
			_listView.DoubleClick += OnListViewDoubleClicked;
			//
			// columnDevices
			//
			_columnDevices.Text = "Devices";
			_columnDevices.Width = 323;
			//
			// columnDescription
			//
			_columnDescription.Text = "Description";
			_columnDescription.Width = 319;
			//
			// tabItemAbcaCom
			//
			_sysConfigTab.AttachedControl = _tabControlPanelAbcaCom;
			_sysConfigTab.Name = "tabItemAbcaCom";
			_sysConfigTab.Text = "Abcacom";
			//
			// tabControlPanelOpenTouch
			//
			_tabControlPanelOpenTouch.Controls.Add( _numericOtNotificationPort );
			_tabControlPanelOpenTouch.Controls.Add( _lblOpenTouchNotificationPort );
			_tabControlPanelOpenTouch.Controls.Add( _hostNameTextBox );
			_tabControlPanelOpenTouch.Controls.Add( _notificationUrlTextBox );
			_tabControlPanelOpenTouch.Controls.Add( _lblOpenTouchHost );
			_tabControlPanelOpenTouch.Controls.Add( _lblNotificationPublicUrl );
			_tabControlPanelOpenTouch.Controls.Add( _lblOpenTouchUser );
			_tabControlPanelOpenTouch.Controls.Add( _openTouchNotifHttpsCheckBox );
			_tabControlPanelOpenTouch.Controls.Add( _adminUserTextBox );
			_tabControlPanelOpenTouch.Controls.Add( _openTouchHttpsCheckBox );
			_tabControlPanelOpenTouch.Controls.Add( _adminPasswordTextBox );
			_tabControlPanelOpenTouch.Controls.Add( _lblOpenTouchPassword );
			_tabControlPanelOpenTouch.DisabledBackColor = Color.Empty;
			_tabControlPanelOpenTouch.Dock = DockStyle.Fill;
			_tabControlPanelOpenTouch.Location = new Point( 0, 25 );
			_tabControlPanelOpenTouch.Name = "tabControlPanelOpenTouch";
			_tabControlPanelOpenTouch.Padding = new System.Windows.Forms.Padding( 1 );
			_tabControlPanelOpenTouch.Size = new Size( 501, 397 );
			_tabControlPanelOpenTouch.Style.BackColor1.Color = Color.FromArgb( 253, 253, 254 );
			_tabControlPanelOpenTouch.Style.BackColor2.Color = Color.FromArgb( 157, 188, 227 );
			_tabControlPanelOpenTouch.Style.Border = eBorderType.SingleLine;
			_tabControlPanelOpenTouch.Style.BorderColor.Color = Color.FromArgb( 146, 165, 199 );
			_tabControlPanelOpenTouch.Style.BorderSide = eBorderSide.Left | eBorderSide.Right | eBorderSide.Bottom;
			_tabControlPanelOpenTouch.Style.BorderWidth = 0;
			_tabControlPanelOpenTouch.Style.GradientAngle = 90;
			_tabControlPanelOpenTouch.TabIndex = 3;
			_tabControlPanelOpenTouch.TabItem = _openTouchSettingsTabItem;
			//
			// numericOtNotificationPort
			//
			_numericOtNotificationPort.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_numericOtNotificationPort.Location = new Point( 134, 108 );
			_numericOtNotificationPort.Maximum = new decimal( new int[] { 65534, 0, 0, 0 } );
			_numericOtNotificationPort.Minimum = new decimal( new int[] { 1, 0, 0, 0 } );
			_numericOtNotificationPort.Name = "numericOtNotificationPort";
			_numericOtNotificationPort.Size = new Size( 216, 20 );
			_numericOtNotificationPort.TabIndex = 4;
			_numericOtNotificationPort.Value = new decimal( new int[] { 1, 0, 0, 0 } );
			_numericOtNotificationPort.ValueChanged += OnNicePortChanged;
			//
			// lblOpenTouchNotificationPort
			//
			_lblOpenTouchNotificationPort.BackColor = Color.Transparent;
			_lblOpenTouchNotificationPort.BackgroundStyle.CornerType = eCornerType.Square;
			_lblOpenTouchNotificationPort.Location = new Point( 4, 105 );
			_lblOpenTouchNotificationPort.Name = "lblOpenTouchNotificationPort";
			_lblOpenTouchNotificationPort.Size = new Size( 124, 23 );
			_lblOpenTouchNotificationPort.TabIndex = 13;
			_lblOpenTouchNotificationPort.Text = "Notification port";
			//
			// txtOpenTouchHost
			//
			_hostNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_hostNameTextBox.BackColor = SystemColors.Window;
			_hostNameTextBox.Border.BorderBottomWidth = 1;
			_hostNameTextBox.Border.BorderLeftWidth = 1;
			_hostNameTextBox.Border.BorderRightWidth = 1;
			_hostNameTextBox.Border.BorderTopWidth = 1;
			_hostNameTextBox.Border.Class = "TextBoxBorder";
			_hostNameTextBox.Border.CornerType = eCornerType.Square;
			_hostNameTextBox.Location = new Point( 134, 4 );
			_hostNameTextBox.MaxLength = 255;
			_hostNameTextBox.Name = "txtOpenTouchHost";
			_hostNameTextBox.Size = new Size( 364, 20 );
			_hostNameTextBox.TabIndex = 0;
			_hostNameTextBox.TextChanged += OnOpenTouchHostChanged;
			//
			// txtOpenTouchNotifUrl
			//
			_notificationUrlTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_notificationUrlTextBox.BackColor = SystemColors.Window;
			_notificationUrlTextBox.Border.BorderBottomWidth = 1;
			_notificationUrlTextBox.Border.BorderLeftWidth = 1;
			_notificationUrlTextBox.Border.BorderRightWidth = 1;
			_notificationUrlTextBox.Border.BorderTopWidth = 1;
			_notificationUrlTextBox.Border.Class = "TextBoxBorder";
			_notificationUrlTextBox.Border.CornerType = eCornerType.Square;
			_notificationUrlTextBox.Location = new Point( 134, 82 );
			_notificationUrlTextBox.MaxLength = 255;
			_notificationUrlTextBox.Name = "txtOpenTouchNotifUrl";
			_notificationUrlTextBox.Size = new Size( 364, 20 );
			_notificationUrlTextBox.TabIndex = 3;
			_notificationUrlTextBox.TextChanged += OnOpenTouchNotifUrlChanged;
			//
			// lblOpenTouchHost
			//
			_lblOpenTouchHost.BackColor = Color.Transparent;
			_lblOpenTouchHost.BackgroundStyle.CornerType = eCornerType.Square;
			_lblOpenTouchHost.Location = new Point( 4, 4 );
			_lblOpenTouchHost.Name = "lblOpenTouchHost";
			_lblOpenTouchHost.Size = new Size( 124, 23 );
			_lblOpenTouchHost.TabIndex = 2;
			_lblOpenTouchHost.Text = "Host";
			//
			// lblOpenTouchNotifUrl
			//
			_lblNotificationPublicUrl.BackColor = Color.Transparent;
			_lblNotificationPublicUrl.BackgroundStyle.CornerType = eCornerType.Square;
			_lblNotificationPublicUrl.Location = new Point( 4, 79 );
			_lblNotificationPublicUrl.Name = "lblOpenTouchNotifUrl";
			_lblNotificationPublicUrl.Size = new Size( 124, 23 );
			_lblNotificationPublicUrl.TabIndex = 9;
			_lblNotificationPublicUrl.Text = "Notification url";
			//
			// lblOpenTouchUser
			//
			_lblOpenTouchUser.BackColor = Color.Transparent;
			_lblOpenTouchUser.BackgroundStyle.CornerType = eCornerType.Square;
			_lblOpenTouchUser.Location = new Point( 4, 27 );
			_lblOpenTouchUser.Name = "lblOpenTouchUser";
			_lblOpenTouchUser.Size = new Size( 124, 23 );
			_lblOpenTouchUser.TabIndex = 4;
			_lblOpenTouchUser.Text = "User";
			//
			// chkOpenTouchNotifHttps
			//
			_openTouchNotifHttpsCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_openTouchNotifHttpsCheckBox.BackColor = Color.Transparent;
			_openTouchNotifHttpsCheckBox.BackgroundStyle.CornerType = eCornerType.Square;
			_openTouchNotifHttpsCheckBox.Location = new Point( 356, 108 );
			_openTouchNotifHttpsCheckBox.Name = "chkOpenTouchNotifHttps";
			_openTouchNotifHttpsCheckBox.Size = new Size( 134, 20 );
			_openTouchNotifHttpsCheckBox.Style = eDotNetBarStyle.StyleManagerControlled;
			_openTouchNotifHttpsCheckBox.TabIndex = 5;
			_openTouchNotifHttpsCheckBox.Text = "Https";
			_openTouchNotifHttpsCheckBox.CheckedChanged += OnOpenTouchNotifHttpsChanged;
			//
			// txtOpenTouchUser
			//
			_adminUserTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_adminUserTextBox.BackColor = SystemColors.Window;
			_adminUserTextBox.Border.BorderBottomWidth = 1;
			_adminUserTextBox.Border.BorderLeftWidth = 1;
			_adminUserTextBox.Border.BorderRightWidth = 1;
			_adminUserTextBox.Border.BorderTopWidth = 1;
			_adminUserTextBox.Border.Class = "TextBoxBorder";
			_adminUserTextBox.Border.CornerType = eCornerType.Square;
			_adminUserTextBox.Location = new Point( 134, 30 );
			_adminUserTextBox.MaxLength = 255;
			_adminUserTextBox.Name = "txtOpenTouchUser";
			_adminUserTextBox.Size = new Size( 364, 20 );
			_adminUserTextBox.TabIndex = 1;
			_adminUserTextBox.TextChanged += OnOpenTouchAdminUserChanged;
			//
			// chkOpenTouchHttps
			//
			_openTouchHttpsCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_openTouchHttpsCheckBox.BackColor = Color.Transparent;
			_openTouchHttpsCheckBox.BackgroundStyle.CornerType = eCornerType.Square;
			_openTouchHttpsCheckBox.Location = new Point( 356, 134 );
			_openTouchHttpsCheckBox.Name = "chkOpenTouchHttps";
			_openTouchHttpsCheckBox.Size = new Size( 134, 20 );
			_openTouchHttpsCheckBox.Style = eDotNetBarStyle.StyleManagerControlled;
			_openTouchHttpsCheckBox.TabIndex = 0;
			_openTouchHttpsCheckBox.Text = "Https";
			_openTouchHttpsCheckBox.Visible = false;
			_openTouchHttpsCheckBox.CheckedChanged += OnOpenTouchHttpsChanged;
			//
			// txtOpenTouchPassword
			//
			_adminPasswordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_adminPasswordTextBox.BackColor = SystemColors.Window;
			_adminPasswordTextBox.Border.BorderBottomWidth = 1;
			_adminPasswordTextBox.Border.BorderLeftWidth = 1;
			_adminPasswordTextBox.Border.BorderRightWidth = 1;
			_adminPasswordTextBox.Border.BorderTopWidth = 1;
			_adminPasswordTextBox.Border.Class = "TextBoxBorder";
			_adminPasswordTextBox.Border.CornerType = eCornerType.Square;
			_adminPasswordTextBox.Location = new Point( 134, 56 );
			_adminPasswordTextBox.MaxLength = 255;
			_adminPasswordTextBox.Name = "txtOpenTouchPassword";
			_adminPasswordTextBox.Size = new Size( 364, 20 );
			_adminPasswordTextBox.TabIndex = 2;
			_adminPasswordTextBox.UseSystemPasswordChar = true;
			_adminPasswordTextBox.TextChanged += OnOpenTouchAdminPasswordChanged;
			//
			// lblOpenTouchPassword
			//
			_lblOpenTouchPassword.BackColor = Color.Transparent;
			_lblOpenTouchPassword.BackgroundStyle.CornerType = eCornerType.Square;
			_lblOpenTouchPassword.Location = new Point( 4, 53 );
			_lblOpenTouchPassword.Name = "lblOpenTouchPassword";
			_lblOpenTouchPassword.Size = new Size( 124, 23 );
			_lblOpenTouchPassword.TabIndex = 6;
			_lblOpenTouchPassword.Text = "Password";
			//
			// tabItemOpenTouch
			//
			_openTouchSettingsTabItem.AttachedControl = _tabControlPanelOpenTouch;
			_openTouchSettingsTabItem.Name = "tabItemOpenTouch";
			_openTouchSettingsTabItem.Text = "OpenTouch";
			//
			// OXESystemSettings
			//
			AutoScaleDimensions = new SizeF( 6F, 13F );
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.Transparent;
			Controls.Add( _tabControl );
			Name = "OXESystemSettings";
			Size = new Size( 501, 422 );
			( ( ISupportInitialize ) _tabControl ).EndInit();
			_tabControl.ResumeLayout( false );
			_tabControlPanelDialingRules.ResumeLayout( false );
			( ( ISupportInitialize ) _numericNumberLength ).EndInit();
			_tabControlPanelAbcaCom.ResumeLayout( false );
			_tabControlPanelAbcaCom.PerformLayout();
			_tabControlPanelOpenTouch.ResumeLayout( false );
			( ( ISupportInitialize ) _numericOtNotificationPort ).EndInit();
			ResumeLayout( false );
		}
	}
}

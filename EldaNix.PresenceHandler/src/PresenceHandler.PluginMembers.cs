/*
 * Takes presence updates from a provider, fills fields they leave empty from a cache, stores the
 * result and pushes it onto every BLF tile the tracker links to each identifier. For each such
 * tile it then recomputes the status images and rebuilds the context menu. The class also answers
 * status lookups by identifier, clears tile images on provider errors and implements the plugin
 * hooks. Initialize stores the engine and form, and only in Full mode with BLF enabled does it
 * build the context menu, register the control window and translate the UI. Settings pass through
 * _settingsDoc: LoadSettings turns it into _settings, ApplySettings uses them, and SaveSettings
 * writes them back before the document is returned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.Windows.Forms.BLF;
using EldaNix.Windows.Forms.Interfaces;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.PresenceHandler
{
    public partial class PresenceHandler : IPresenceHandler, IEldaNixPluginBase, IEldaNixPlugin, IEldaNixBase, IDisposable
    {
        /// <summary>
        /// Works on the control's UI thread and changes the caller's StatusData objects in place,
        /// so after the call the array holds the merged, cleaned values.
        /// </summary>
        public void OnPresenceData(StatusData[] presenceData)
        {
            // Without a control the whole batch is dropped: nothing is merged, cached or shown.
            if (_blfControl == null)
                return;

            if (_blfControl.InvokeRequired)
            {
                // Invoke is synchronous, so the provider's thread waits until the UI thread has
                // handled the same array through this method.
                _blfControl.Invoke(new Action<StatusData[]>(OnPresenceData), new object[] { presenceData });
                return;
            }

            // Called once per batch before any entry is checked, even when no entry turns out to
            // match a device.
            StopBlfCacheClearingTimer();
            foreach (var data in presenceData)
            {
                // Identifiers that ContainsDevice rejects are skipped before the cache step, so
                // they never reach the cache or the tiles.
                if (!ContainsDevice(data.Identifier))
                {
                    continue;
                }

                // The cache is only consulted when DataStatus or TelStatus is None, and then only
                // None or empty fields are filled. Example: the update has Tel=Busy and Data=None,
                // and the cache has Tel=Idle and Data=Away; the result is Tel=Busy and Data=Away.
                // An update with both set but ForwardStatus None keeps None.
                if (data.Status.DataStatus == DataStatus.None ||
                    data.Status.TelStatus == TelStatus.None)
                {
                    var cachedData = GetCachedStatusData(data);
                    if (cachedData != null)
                    {
                        if (data.Status.DataStatus == DataStatus.None && cachedData.Status.DataStatus != DataStatus.None)
                        {
                            data.Status.DataStatus = cachedData.Status.DataStatus;
                        }
                        if (data.Status.TelStatus == TelStatus.None && cachedData.Status.TelStatus != TelStatus.None)
                        {
                            data.Status.TelStatus = cachedData.Status.TelStatus;
                        }
                        if (data.Status.ForwardStatus == ForwardStatus.None && cachedData.Status.ForwardStatus != ForwardStatus.None)
                        {
                            data.Status.ForwardStatus = cachedData.Status.ForwardStatus;
                        }
                        // Text fields count as missing when null or empty, and they are filled
                        // only from non-empty cached text.
                        if (!string.IsNullOrEmpty(cachedData.Status.CustomStatus) && string.IsNullOrEmpty(data.Status.CustomStatus))
                        {
                            data.Status.CustomStatus = cachedData.Status.CustomStatus;
                        }
                        if (!string.IsNullOrEmpty(cachedData.Status.Where) && string.IsNullOrEmpty(data.Status.Where))
                        {
                            data.Status.Where = cachedData.Status.Where;
                        }
                    }
                }

                // The marker is not empty, so the merge above cannot refill it. Turning it into an
                // empty string only here lets a provider clear the text, and that empty value is
                // then cached, so later partial updates stay cleared.
                if (data.Status.Where == "[EMPTY]")
                    data.Status.Where = string.Empty;

                if (data.Status.CustomStatus == "[EMPTY]")
                    data.Status.CustomStatus = string.Empty;

                // Dump and cache both see the merged, cleaned entry, so the cache builds up the
                // newest known value of every field.
                DumpStatusData(data);

                AddStatusDataToCache(data);

                // The tracker links one identifier to any number of tile uids, so one update can
                // change several tiles.
                var uidsFromTracker = GetItemsFromTracker(data.Identifier);
                if (uidsFromTracker.Any())
                {
                    // Uids for which the control holds no tile are dropped here, so the capacity
                    // is only an upper bound.
                    var matchingDevices = new List<BLFItem<List<StatusData>>>(uidsFromTracker.Count);
                    foreach (var item in uidsFromTracker)
                    {
                        var device = _blfControl.BlfItems.FirstOrDefault(x => x.Uid.Equals(item));
                        if (device != null)
                        {
                            matchingDevices.Add(device);
                        }
                    }

                    if (matchingDevices.Any())
                    {
                        //! loop thru matching devices and update state
                        foreach (var blfItem in matchingDevices)
                        {
                            // Only the first device with a matching identifier (case-insensitive)
                            // on each tile gets the new status, as a copy that keeps the device's
                            // own type (the item dialog's or the saved one): the provider's type
                            // (Terminal, _1_SEMANTIC) would end its monitoring as a switch device.
                            foreach (StatusData device in blfItem.Devices)
                            {
                                if (device.Identifier.Equals(data.Identifier, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // The StatusInfo object is replaced, not edited, so anything
                                    // still holding the old object keeps the old values.
                                    // CalendarStatus is set in the initializer because the
                                    // constructor call does not include it.
                                    device.Status = new StatusInfo(device.Status.DeviceType, data.Status.TelStatus, data.Status.DataStatus, data.Status.ForwardStatus, data.Status.CustomStatus, data.Status.Where) { CalendarStatus = data.Status.CalendarStatus };
                                    break;
                                }
                            }

                            //! Translate status to UI strings, if Label property should change based on state
                            TranslateItemStatus(blfItem);

                            // Legacy tiles are drawn from this one update only. The upper image
                            // shows the forward state when the phone is None or Available and the
                            // phone state otherwise, and the lower image shows the data state.
                            if (IsLegacyDevice(blfItem))
                            {
                                Image upperImg = data.Status.TelStatus == TelStatus.None || data.Status.TelStatus == TelStatus.Available ? GetStatusImage(data.Status.ForwardStatus) : GetStatusImage(data.Status.TelStatus);
                                Image lowerImg = GetStatusImage(data.Status.DataStatus, true);
                                blfItem.DeviceStatusUpper = upperImg;
                                blfItem.DeviceStatusLower = lowerImg;
                            }
                            else
                            {
                                #region Appointment Check
                                // Re-evaluated on every update. The appointment timer is started
                                // each time any device on the tile has a calendar entry that ends
                                // in the future.
                                blfItem.HasAppointment = HasAppointment(blfItem);
                                if (blfItem.HasAppointment)
                                {
                                    StartAppointmentTimer();
                                }
                                #endregion
                                #region DataStatus Check
                                // The checks run in order, so Busy beats Away, Away beats Offline
                                // and Offline beats Idle. Example: device A has Tel=Busy and
                                // device B has Data=Away, so the tile shows Busy. When no check
                                // matches, the lower image is cleared. This branch never touches
                                // DeviceStatusUpper.
                                if (IsBusy(blfItem))
                                {
                                    blfItem.DeviceStatusLower = GetStatusImage(DataStatus.Busy, false);
                                }
                                else if (IsAway(blfItem))
                                {
                                    blfItem.DeviceStatusLower = GetStatusImage(DataStatus.Away, false);
                                }
                                else if (IsOffline(blfItem))
                                {
                                    blfItem.DeviceStatusLower = GetStatusImage(DataStatus.Offline, false);
                                }
                                else if (IsIdle(blfItem))
                                {
                                    blfItem.DeviceStatusLower = GetStatusImage(DataStatus.Idle, false);
                                }
                                else
                                {
                                    blfItem.DeviceStatusLower = null;
                                }
                                #endregion
                            }
                        }

                        // Done in a second pass so every menu is created after its tile's devices
                        // carry the new status, and the old strip is disposed before it is
                        // replaced.
                        foreach (var blfItem in matchingDevices)
                        {
                            blfItem.ContextMenuStrip?.Dispose();
                            blfItem.ContextMenuStrip = CreateBLFItemContextMenu(blfItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A missing Status or CalendarStatus makes the lifted comparison false. The end time is
        /// compared with local time.
        /// </summary>
        private bool HasAppointment(BLFItem<List<StatusData>> blfItem)
        {
            return blfItem.Devices.Any(x => x.Status?.CalendarStatus?.Ends > DateTime.Now);
        }

        /// <summary>
        /// A single device outside the accepted states makes the whole tile not idle, and at least
        /// one hit is needed. Example: A has Tel=Idle and Data=None, and B has Tel=Lunch and
        /// Data=Online, giving a count of 2, so the result is true. When every device is None/None,
        /// or the list is empty, the result is false.
        /// </summary>
        private bool IsIdle(BLFItem<List<StatusData>> blfItem)
        {
            // Counts hits from both the phone and the data switch, despite its name.
            var telIdleStatus = 0;
            foreach (var blfDetail in blfItem.Devices)
            {
                switch (blfDetail.Status.TelStatus)
                {
                    case TelStatus.Idle:
                        telIdleStatus++;
                        break;
                    case TelStatus.None:
                    case TelStatus.Unavailable:
                    case TelStatus.Breakfast:
                    case TelStatus.Lunch:
                    case TelStatus.Dinner:
                    case TelStatus.BRB:
                        break;
                    default:
                        // Any phone state not listed above, such as Busy, ends the check with
                        // false at once.
                        return false;
                }

                switch (blfDetail.Status.DataStatus)
                {
                    case DataStatus.None:
                        break;
                    case DataStatus.Online:
                    case DataStatus.Idle:
                        telIdleStatus++;
                        break;
                    default:
                        return false;
                }
            }

            return telIdleStatus > 0;
        }

        /// <summary>
        /// The first device with a busy-type phone state, or with data DND or Busy, decides the
        /// result. An empty device list gives false.
        /// </summary>
        private bool IsBusy(BLFItem<List<StatusData>> blfItem)
        {
            foreach (var blfDetail in blfItem.Devices)
            {
                switch (blfDetail.Status.TelStatus)
                {
                    case TelStatus.Busy:
                    case TelStatus.Ringing:
                    case TelStatus.RingingSilently:
                    case TelStatus.DND:
                    case TelStatus.Hold:
                    case TelStatus.Meeting:
                    case TelStatus.ProcessingCall:
                    case TelStatus.Speaking:
                    case TelStatus.OutOfOffice:
                    case TelStatus.PresentingInMeeting:
                        return true;
                }

                switch (blfDetail.Status.DataStatus)
                {
                    case DataStatus.DND:
                    case DataStatus.Busy:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only the data state is checked. Phone states such as BRB or OutOfOffice count as busy or
        /// neutral elsewhere, not as away.
        /// </summary>
        private bool IsAway(BLFItem<List<StatusData>> blfItem)
        {
            foreach (var blfDetail in blfItem.Devices)
            {
                switch (blfDetail.Status.DataStatus)
                {
                    case DataStatus.Away:
                    case DataStatus.BRB:
                    case DataStatus.OutOfOffice:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The result depends on device order and Idle wins on its own device. The list [A:
        /// Data=Offline, B: Tel=Idle] gives true, but [B, A] gives false. A device with Tel=Idle
        /// and Data=Offline gives false because the phone state is checked first.
        /// </summary>
        private bool IsOffline(BLFItem<List<StatusData>> blfItem)
        {
            foreach (var blfDetail in blfItem.Devices)
            {
                if (blfDetail.Status.TelStatus == TelStatus.Idle)
                    return false;

                if (blfDetail.Status.DataStatus == DataStatus.Offline)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// For each identifier, the first tile holding a matching device is found and all of that
        /// tile's devices are added. The list holds the tiles' own StatusData objects. A null
        /// control or unknown identifiers give no entries.
        /// </summary>
        public List<StatusData> GetPresenceData(List<string> identifiers)
        {
            var dataList = new List<StatusData>();
            BLFItem<List<StatusData>> itemFromIdentifier;
            foreach (string identifier in identifiers)
            {
                itemFromIdentifier = _blfControl?.BlfItems.FirstOrDefault(
                    x => x.Devices.Any(y => y.Identifier.Equals(identifier, StringComparison.InvariantCultureIgnoreCase)));

                // A null tile makes the lifted comparison false, so both a missing tile and a tile
                // without devices are skipped.
                if (!(itemFromIdentifier?.Devices.Count > 0))
                    continue;

                if (dataList.Any())
                {
                    foreach (var device in itemFromIdentifier.Devices)
                    {
                        //! Check if any item in list matches, if so continue, else add.
                        if (dataList.Any(x => x.Identifier.Equals(device.Identifier, StringComparison.InvariantCultureIgnoreCase)))
                            continue;
                        dataList.Add(device);
                    }
                }
                else
                {
                    // The first tile found is added whole, without the case-insensitive duplicate
                    // check used for later tiles.
                    dataList.AddRange(itemFromIdentifier.Devices);
                }
            }

            return dataList;
        }

        /// <summary>
        /// Creates a named settings document when none exists yet. The three values are written as
        /// strings before LoadSettings, so the reloaded and applied settings already contain them.
        /// </summary>
        public void OnPCXExportBLFControlData(BLFControlData blfData)
        {
            DebugOutput(nameof(OnPCXExportBLFControlData) + "()");
            if (_settingsDoc == null)
            {
                _settingsDoc = new SettingsDocument();
                _settingsDoc.Name = SettingsDocumentName;
            }

            _settingsDoc[SettingsBlfAutoAlignItems].Value = blfData.AutoAlignItems.ToString();
            _settingsDoc[SettingsBlfGridSize].Value = blfData.GridSize.ToString();
            _settingsDoc[SettingsBlfTabAlignment].Value = blfData.TabAlignment.ToString();

            _settings = LoadSettings();
            DumpSettings();
            ApplySettings();
        }

        /// <summary>
        /// devices.Length is read first, so devices must not be null. The import only runs into an
        /// empty control and is ignored when the control is missing.
        /// </summary>
        public void OnPCXExportDevices(StatusBLFData[] devices)
        {
            DebugOutput(nameof(OnPCXExportDevices) + "()::{0} devices...", devices.Length);
            if (_blfControl != null)
            {
                //! No need to read the BLF if already loaded
                if (_blfControl.BlfItems != null
                    && _blfControl.BlfItems.Count > 0)
                {
                    DebugOutput(nameof(OnPCXExportDevices) + "()::Already contains items, import ignored...");
                    return;
                }
                AddBlfItems(devices.ToList());
            }
        }

        #region IPresenceHandler Members

        /// <summary>
        /// Write-only. OnProviderCommError uses the stored value as a flag mask.
        /// </summary>
        StatusType IPresenceHandler.SupportedDeviceTypes
        { set { DebugOutput(nameof(IPresenceHandler.SupportedDeviceTypes) + " (Provider) are {0}", value); _supportedDeviceTypes = value; } }

        /// <summary>
        /// Write-only. The reference is stored as given, and null is accepted and simply not
        /// logged.
        /// </summary>
        public List<DeviceInfo> DeviceInformation
        {
            set
            {
                _deviceInformation = value;
                if (_deviceInformation != null)
                {
                    foreach (DeviceInfo deviceInfo in value)
                    {
                        DebugOutput(nameof(IPresenceHandler.DeviceInformation) + " (Provider):: {0}", deviceInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Only an active error changes anything. Clearing the error leaves the images empty until
        /// presence updates set them again.
        /// </summary>
        public void OnProviderCommError(ProviderType providerType, bool errorActive)
        {
            DebugOutput(nameof(OnProviderCommError) + "()::{0} IsErrorActive:{1}", providerType, errorActive);
            if (errorActive)
            {
                #region Legacy
                if (_blfControl?.BlfItems != null)
                {
                    foreach (var item in _blfControl.BlfItems)
                    {
                        // A tile is affected when any device's DeviceType shares at least one flag
                        // with the supported types, because the bitwise AND is then non-zero.
                        if (item.Devices.Any(x => (x.Status.DeviceType & _supportedDeviceTypes) > 0))
                        {
                            item.DeviceStatusUpper = null;
                            item.DeviceStatusLower = null;
                        }
                    }
                }
                #endregion
            }
        }
        #endregion

        #region IEldaNixPlugin Members

        public IPage DefaultPage => null;

        public ShortcutAction[] GetTranslatedShortcuts()
        {
            return null;
        }

        /// <summary>
        /// The form, the engine, the theme handler and the font are set up before the mode check,
        /// so they exist in every mode. Every path returns true.
        /// </summary>
        public bool Initialize(RunningMode runningMode, Form owningForm, IOperatorEngine operatorEngine)
        {
            DebugOutput(nameof(Initialize) + "()::Mode is {0}, BLF Enabled state is {1}", runningMode, _isBlfEnabled);
            _owningForm = owningForm;
            _operatorEngine = operatorEngine;
            _operatorEngine.OnCurrentThemeChanged += OnCurrentThemeChanged;

            //! Grab the font needed for super status; without it the tile glyphs (letters) are
            //! drawn in a plain font of the same pixel size.
            _imageFont = _operatorEngine.GetImageFont(AuditContext, 26) ?? new Font(FontFamily.GenericSansSerif, 26, FontStyle.Regular, GraphicsUnit.Pixel);

            // Only Full mode goes on to build the BLF UI.
            if (runningMode != RunningMode.Full)
            {
                return true;
            }

            if (_isBlfEnabled)
            {
                InitializePresenceHandler();
            }

            return true;
        }

        /// <summary>
        /// Reads _settings.DetachedWindow: the control and tooltip are recolored only in the
        /// detached window. The message dialog is recolored when it exists, and the theme images
        /// are reapplied in every case.
        /// </summary>
        private void OnCurrentThemeChanged(object sender, EventArgs e)
        {
            if (_settings.DetachedWindow)
            {
                _blfControl.ColorProfileChanged(ColorProfile.ActiveProfile);
                _toolTip.ColorProfileChanged(ColorProfile.ActiveProfile);
            }

            _sendMessageDialog?.ColorProfileChanged(ColorProfile.ActiveProfile);

            ApplyThemeImages();
        }

        /// <summary>
        /// The flag is set first. TranslateUI writes texts onto the _mnuCtx items, so it runs after
        /// the context menu is created and the window is registered.
        /// </summary>
        private void InitializePresenceHandler()
        {
            DebugOutput(nameof(InitializePresenceHandler) + "()");
            _isInitialized = true;
            CreateContextMenu();
            RegisterBLFControlWindow(false);
            TranslateUI();
        }

        /// <summary>
        /// The detach/attach entry shows the action opposite to the current
        /// _settings.DetachedWindow. Each tile's ContextMenuStrip is used without a null check.
        /// </summary>
        private void TranslateUI()
        {
            _mnuCtxAddItem.Text = _generalResources.GetString("ContextMenu.BLF.AddItem");
            _mnuCtxAlignItems.Text = _generalResources.GetString("ContextMenu.BLF.AlignItems");
            _mnuCtxSortAndAlignItems.Text = _generalResources.GetString("ContextMenu.BLF.SortAndAlignItems");
            _mnuCtxAutoAlignItems.Text = _generalResources.GetString("ContextMenu.BLF.AutoAlignItems");
            _mnuCtxAddTab.Text = _generalResources.GetString("ContextMenu.BLF.AddTab");
            _mnuCtxRenameTab.Text = _generalResources.GetString("ContextMenu.BLF.RenameTab");
            // The remove-tab entry reuses the caption string of the close-tab dialog.
            _mnuCtxRemoveTab.Text = _generalResources.GetString("BLFCloseTabDialog.Caption");
            _mnuCtxAlignBottom.Text = _generalResources.GetString("ContextMenu.BLF.AlignTabBottom");
            _mnuCtxAlignLeft.Text = _generalResources.GetString("ContextMenu.BLF.AlignTabLeft");
            _mnuCtxAlignRight.Text = _generalResources.GetString("ContextMenu.BLF.AlignTabRight");
            _mnuCtxAlignTop.Text = _generalResources.GetString("ContextMenu.BLF.AlignTabTop");
            _mnuCtxDetachAttachWindow.Text = _settings.DetachedWindow
                                            ? _generalResources.GetString("ContextMenu.BLF.AttachWindow")
                                            : _generalResources.GetString("ContextMenu.BLF.DetachWindow");
            if (_detachedDialog != null) _detachedDialog.Text = _generalResources.GetString("BLFDialog.Caption");
            _mnuCtxImportItems.Text = _generalResources.GetString("ContextMenu.BLF.ImportItems");
            _mnuCtxExportItems.Text = _generalResources.GetString("ContextMenu.BLF.ExportItems");
            _mnuCtxAddBackgroundImage.Text = _generalResources.GetString("ContextMenu.BLF.AddBgImage");
            _mnuCtxClearBackgroundImage.Text = _generalResources.GetString("ContextMenu.BLF.ClearBgImage");
            _mnuCtxSingleLineTabs.Text = _generalResources.GetString("ContextMenu.BLF.SingleLineTabs");

            if (_blfControl?.BlfItems != null)
            {
                foreach (var item in _blfControl.BlfItems)
                {
                    TranslateMenuItems(item.ContextMenuStrip.Items, item.IsLockedToPosition);
                    TranslateItemStatus(item);
                }
            }
        }

        /// <summary>
        /// Translates the status of each tile in the list with the single-tile overload.
        /// </summary>
        private void TranslateItemStatus(List<BLFItem<List<StatusData>>> blfItems)
        {
            foreach (BLFItem<List<StatusData>> blfItem in blfItems)
            {
                TranslateItemStatus(blfItem);
            }
        }
        /// <summary>
        /// Items are matched by Name. Non-menu items such as separators are skipped. Unmatched
        /// names keep their text, but their sub-items are still visited, so nested menus are
        /// translated at every depth.
        /// </summary>
        private void TranslateMenuItems(ToolStripItemCollection items, bool locked)
        {
            foreach (var item in items)
            {
                if (!(item is ToolStripMenuItem))
                    continue;

                ToolStripMenuItem menuItem = (ToolStripMenuItem)item;
                switch (menuItem.Name)
                {
                    case MNU_BLFITEM_COLOR:
                        menuItem.Text = _generalResources.GetString("ContextMenu.BLFItem.Color");
                        break;
                    case MNU_BLFITEM_CALL:
                        menuItem.Text = _generalResources.GetString("ContextMenu.BLFItem.Dial");
                        break;
                    case MNU_BLFITEM_DND:
                        menuItem.Text = _generalResources.GetString("ContextMenu.BLFItem.Dnd");
                        break;
                    case MNU_BLFITEM_EDIT:
                        menuItem.Text = _generalResources.GetString("ContextMenu.BLFItem.Edit");
                        break;
                    case MNU_BLFITEM_FWD:
                        menuItem.Text = _generalResources.GetString("ContextMenu.BLFItem.Fwd");
                        break;
                    case MNU_BLFITEM_FWDTT:
                        menuItem.Text = _generalResources.GetString("ContextMenu.BLFItem.FwdToText");
                        break;
                    case MNU_BLFITEM_INVITE:
                        menuItem.Text = _generalResources.GetString("ContextMenu.BLFItem.Invite");
                        break;
                    // Shows the action that toggles the lock: Unlock while the tile is locked,
                    // Lock otherwise.
                    case MNU_BLFITEM_LOCKED:
                        menuItem.Text = locked
                                            ? _generalResources.GetString("ContextMenu.BLFItem.Unlock")
                                            : _generalResources.GetString("ContextMenu.BLFItem.Lock");
                        break;
                    case MNU_BLFITEM_MOVE:
                        menuItem.Text = _generalResources.GetString("ContextMenu.BLFItem.Move");
                        break;
                    case MNU_BLFITEM_MSG:
                        menuItem.Text = _generalResources.GetString("ContextMenu.BLFItem.SendMessage");
                        break;
                    case MNU_BLFITEM_REMOVE:
                        menuItem.Text = _generalResources.GetString("ContextMenu.BLFItem.Remove");
                        break;
                    case MNU_BLFITEM_TEXTCOLOR:
                        menuItem.Text = _generalResources.GetString("ContextMenu.BLFItem.TextColor");
                        break;
                    case MNU_BLFITEM_DEFCOLOR:
                        menuItem.Text = _generalResources.GetString("ContextMenu.BLFItem.DefaultColor");
                        break;
                    case MNU_BLFITEM_DEVCOLOR:
                        menuItem.Text = _generalResources.GetString("ContextMenu.BLFItem.DeviceColor");
                        break;
                }

                if (menuItem.DropDownItems.Count > 0)
                {
                    TranslateMenuItems(menuItem.DropDownItems, locked);
                }
            }
        }

        #endregion IEldaNixPlugin Members

        #region IEldaNixPluginBase Members

        public List<ShortcutAction> KeyboardActions
        {
            get { return null; }
            set { }
        }

        public void KeyboardSchemaChanged()
        {

        }

        public bool LoadKeyboardSchemaFromFile(string targetPath)
        {
            return false;
        }

        public bool OnActionNodeActivated(TreeNode activatedNode)
        {
            return false;
        }

        /// <summary>
        /// Retranslates only when BLF is enabled. newCulture must not be null because its
        /// DisplayName is logged.
        /// </summary>
        public void OnApplicationCultureChanged(System.Globalization.CultureInfo newCulture)
        {
            if (!_isBlfEnabled)
                return;

            DebugOutput(nameof(OnApplicationCultureChanged) + "()::{0}", newCulture.DisplayName);
            TranslateUI();
        }

        public void OnApplicationFontChanged(System.Drawing.Font font)
        {

        }

        public void OnApplicationFinishedLoading()
        {
            DebugOutput(nameof(OnApplicationFinishedLoading) + "()");
        }

        public bool OnMessageNotificationClicked()
        {
            return false;
        }

        public void OnNetworkAddressChanged(IOperatorEngine engine, System.EventArgs e)
        {

        }

        public void OnNetworkConnectivityChanged(IOperatorEngine engine, NetworkConnectivityChangedArgs args)
        {

        }

        public void OnSettingsControlsChanged(IEnumerable<SettingsControlInfo> settingsControls)
        {

        }

        /// <summary>
        /// Only a document with the expected name is taken. It is stored even when BLF is disabled,
        /// but loaded and applied only when BLF is enabled.
        /// </summary>
        public void OnReceiveUserSettings(SettingsDocument savedSettings)
        {
            DebugOutput(nameof(OnReceiveUserSettings) + "()");
            if (savedSettings.Name != SettingsDocumentName)
                return;

            _settingsDoc = savedSettings;

            if (!_isBlfEnabled)
                return;

            _settings = LoadSettings();
            DumpSettings();
            ApplySettings();
        }

        public void OnReceiveMachineSettings(SettingsDocument savedSettings)
        {

        }

        /// <summary>
        /// Machine settings are ignored and the user list is handed back unchanged.
        /// </summary>
        public List<SettingsDocument> OnReceiveSettingsForMigration(List<SettingsDocument> machineSettings, List<SettingsDocument> userSettings)
        {
            return userSettings;
        }

        /// <summary>
        /// Saves only when BLF is enabled. The returned document can be null if none was ever
        /// received or created.
        /// </summary>
        public SettingsDocument OnRequestUserSettings(bool isClosing)
        {
            if (_isBlfEnabled)
            {
                DumpSettings();
                SaveSettings(false);
            }
            return _settingsDoc;
        }

        #endregion IEldaNixPluginBase Members
    }
}

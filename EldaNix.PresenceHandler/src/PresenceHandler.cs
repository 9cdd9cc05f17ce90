/*
 * Shows a busy-lamp-field panel of tabbed status items and keeps it fed by presence data arriving
 * over UDP multicast. The BLF control is created once and registered with the operator engine.
 * Items are added singly or in batches, and batches start one monitor call for the monitored
 * device types. Two lookups are shared state: an identifier-to-item-Uid tracker and a status cache
 * keyed by identifier. Each is guarded by a lock on its own dictionary, because timers and network
 * callbacks can run off the UI thread. One timer empties the cache an hour after the last write,
 * and another rechecks appointment flags near the start of each minute.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Presence.Base.Model;
using EldaNix.Presence.Base.Enums;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.BLF;
using EldaNix.Sockets;
using DevComponents.DotNetBar;
using EldaNix.Windows.Forms.Rendering;
using EldaNix.PresenceHandler.Extensions;

namespace EldaNix.PresenceHandler
{
    public partial class PresenceHandler : IPresenceHandler, IDisposable
    {
        #region Constants
        /// <summary>
        /// Context string written on audit entries, such as the one RemoveBLFItem records when an
        /// item is removed.
        /// </summary>
        private const string AuditContext = "BLF";
        #endregion

        #region Private Members
        private readonly string SETTINGS_DOCNAME = "F2008D74-C5D8-426F-A7CB-3FB1A8948BC2";
        private UdpServer _presenceDaemon = null;
        private System.ComponentModel.ComponentResourceManager _generalResources = null;
        private BLFControl<List<StatusData>> _blfControl = null;
        private Dialogs.DetachedDialog _detachedDialog = null;
        private bool _isPresenceServerLicensed = false;
        private bool _isInitialized = false;
        /// <summary>
        /// Holds the latest StatusData per device identifier. Every read and write locks this
        /// dictionary, because timer callbacks also clear it.
        /// </summary>
        private readonly Dictionary<string, StatusData> _blfCache;
        /// <summary>
        /// One-shot timer that empties _blfCache. It is rearmed on every cache write.
        /// </summary>
        private System.Timers.Timer _blfCacheClearingTimer;
        private Font _imageFont = null;
        private ItemToolTip _toolTip = null;
        /// <summary>
        /// Maps a device identifier to the Uids of every BLF item containing that device. An item
        /// with several devices is listed under each of their identifiers.
        /// </summary>
        private readonly Dictionary<string, List<Guid>> _itemIdTracker;
        /// <summary>
        /// Polls appointment state every five seconds. It is created in the constructor but runs
        /// only after StartAppointmentTimer is called.
        /// </summary>
        private System.Timers.Timer _appointmentTimer;
        private bool _isBlfEnabled = false;
        private IOperatorEngine _operatorEngine;
        private StatusType _supportedDeviceTypes;
        private List<DeviceInfo> _deviceInformation;
        private bool _isDisposed = false;
        private Form _owningForm = null;
        #endregion

        #region BLF ContextMenu Members

        private const string MNU_BLFITEM_EDIT = "BlfItem_Edit";
        private const string MNU_BLFITEM_REMOVE = "BlfItem_Remove";
        private const string MNU_BLFITEM_FWD = "BlfItem_Fwd";
        private const string MNU_BLFITEM_FWDTT = "BlfItem_FwdToText";
        private const string MNU_BLFITEM_DND = "BlfItem_Dnd";
        private const string MNU_BLFITEM_CALL = "BlfItem_Call";
        private const string MNU_BLFITEM_MSG = "BlfItem_Msg";
        private const string MNU_BLFITEM_INVITE = "BlfItem_Invite";
        private const string MNU_BLFITEM_LOCKED = "BlfItem_Locked";
        private const string MNU_BLFITEM_COLOR = "BlfItem_Color";
        private const string MNU_BLFITEM_DEFCOLOR = "BlfItem_DefColor";
        private const string MNU_BLFITEM_DEVCOLOR = "BlfItem_DevColor";
        private const string MNU_BLFITEM_TEXTCOLOR = "BlfItem_TextColor";
        private const string MNU_BLFITEM_MOVE = "BlfItem_Move";
        #endregion

        #region Controls
        private ContextMenuStripEx _mnuContextBlf;
        private ToolStripMenuItem _mnuCtxAddItem;
        private ToolStripMenuItem _mnuCtxAlignItems;
        private ToolStripMenuItem _mnuCtxRenameTab;
        private ToolStripMenuItem _mnuCtxAddTab;
        private ToolStripMenuItem _mnuCtxRemoveTab;
        private ToolStripMenuItem _mnuCtxAlignTop;
        private ToolStripMenuItem _mnuCtxAlignLeft;
        private ToolStripMenuItem _mnuCtxAlignRight;
        private ToolStripMenuItem _mnuCtxAlignBottom;
        private ToolStripMenuItem _mnuCtxAutoAlignItems;
        private ToolStripMenuItem _mnuCtxSortAndAlignItems;
        private ToolStripMenuItem _mnuCtxExportItems;
        private ToolStripMenuItem _mnuCtxImportItems;
        private ToolStripMenuItem _mnuCtxDetachAttachWindow;
        private ToolStripMenuItem _mnuCtxAddBackgroundImage;
        private ToolStripMenuItem _mnuCtxClearBackgroundImage;
        private ToolStripMenuItem _mnuCtxSingleLineTabs;
        private Windows.Forms.Dialogs.SendMessageDialog _sendMessageDialog;
        #endregion

        #region Properties and Construction
        private SettingsDocument _settingsDoc;
        private AppSettings _settings;
        private const string PresenceServiceLicId = "36faa8e3-c37c-4cf0-9b99-c78e63650ba2";

        // Settings array
        private const string SettingsMcastEnabled = "MultiCast.Enabled";
        private const string SettingsMcastAddress = "MultiCast.Address";
        private const string SettingsMcastPort = "MultiCast.Port";
        private const string SettingsMcastTtl = "MultiCast.TTL";
        private const string SettingsBlfTabAlignment = "BLF.TabAlignment";
        private const string SettingsBlfAutoAlignItems = "BLF.AutoAlignItems";
        private const string SettingsBlfGridSize = "BLF.GridSize";
        private const string SettingsBlfItems = "BLF.BLFItems";
        private const string SettingsBlfDetached = "BLF.Detached";
        private const string SettingsBlfDetachedState = "BLF.DetachedState";
        private const string SettingsBlfDetachedSize = "BLF.DetachedSize";
        private const string SettingsBlfDetachedLocation = "BLF.DetachedLocation";
        private const string SettingsBlfTabImages = "BLF.TabImages";
        private const string SettingsBlfCustomColors = "BLF.CustomColors";
        private const string SettingsBlfTabs = "BLF.Tabs";
        private const string SettingsBlfSingleLineTbs = "BLF.SingleLineTabs";

        /// <summary>
        /// Two-level image lookup. The dictionary is created in the constructor before
        /// SetupThemeImages runs.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, Image>> _themeImages;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the collections and resources before the setup calls, and creates both timers
        /// without starting them. _blfControl stays null until RegisterBLFControlWindow runs.
        /// </summary>
        public PresenceHandler()
        {
            _isBlfEnabled = false;
            _isInitialized = false;
            _blfCache = new Dictionary<string, StatusData>();
            _settings = new AppSettings();
            _generalResources = new System.ComponentModel.ComponentResourceManager(typeof(EldaNix.PresenceHandler.Translations.General));
            _themeImages = new Dictionary<string, Dictionary<string, Image>>();
            _itemIdTracker = new Dictionary<string, List<Guid>>();

            SetupThemeImages();
            SetupBlfCacheClearingTimer();
            SetupAppointmentTimer();
            SetupToolTip();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the five-second, auto-resetting appointment timer. Only the Elapsed handler is
        /// wired here; starting the timer is left to StartAppointmentTimer.
        /// </summary>
        private void SetupAppointmentTimer()
        {
            _appointmentTimer = new System.Timers.Timer
            {
                Interval = TimeSpan.FromSeconds(5).TotalMilliseconds,
                AutoReset = true
            };

            _appointmentTimer.Elapsed += (sender, args) =>
            {
                var now = DateTime.Now;
                // Checks run only in seconds 0 to 9 of a minute, so a five-second tick acts on
                // about two ticks per minute. For example, ticks at 12:00:03 and 12:00:08 both
                // qualify, while a tick at 12:00:13 only restarts the timer.
                if (now.Second >= 0 && now.Second < 10)
                {
                    // Only items that are currently flagged are rechecked. An item whose flag
                    // drops to false is not picked up again by this loop.
                    var items =
                        _blfControl.BlfItems.Where(x => x.HasAppointment).ToList();

                    if (items.Any())
                    {
                        foreach (var item in items)
                        {
                            item.HasAppointment = HasAppointment(item);
                        }

                        StartAppointmentTimer();
                    }
                }
                else
                {
                    StartAppointmentTimer();
                }
            };
        }

        private void StartAppointmentTimer()
        {
            _appointmentTimer?.Start();
        }

        private void StopAppointmentTimer()
        {
            _appointmentTimer?.Stop();
        }

        /// <summary>
        /// Answers true when at least one tracked BLF item holds a device with this identifier.
        /// </summary>
        public bool ContainsDevice(string identifier)
        {
            return GetItemsFromTracker(identifier).Count > 0;
        }

        #region BLF ItemId Tracker
        /// <summary>
        /// Registers the item's Uid under each of its device identifiers. If an identifier already
        /// lists this Uid, it is skipped, so calling this twice for the same item adds nothing. A
        /// new identifier gets a fresh one-element list.
        /// </summary>
        private void AddItemToTracker(BLFItem<List<StatusData>> item)
        {
            lock (_itemIdTracker)
            {
                foreach (var device in item.Devices)
                {
                    var identifier = device.Identifier;
                  
                    if (_itemIdTracker.ContainsKey(identifier))
                    {
                        if (_itemIdTracker[identifier].Contains(item.Uid)) continue;
                        _itemIdTracker[identifier].Add(item.Uid);
                    }
                    else
                    {
                        _itemIdTracker.Add(identifier, new List<Guid> { item.Uid });
                    }
                }
            }
        }

        /// <summary>
        /// Returns the tracker's own list when the identifier is known. Otherwise it returns a new
        /// empty list, so callers never receive null.
        /// </summary>
        private List<Guid> GetItemsFromTracker(string identifier)
        {
            lock (_itemIdTracker)
            {
                if (_itemIdTracker.ContainsKey(identifier))
                {
                    return _itemIdTracker[identifier];
                }                
            }

            return new List<Guid>();
        }

        /// <summary>
        /// Unregisters the item from each of its device identifiers. When an identifier's list
        /// holds a single entry, the whole key is dropped instead of leaving an empty list behind.
        /// </summary>
        private void RemoveItemFromTracker(BLFItem<List<StatusData>> item)
        {
            lock (_itemIdTracker)
            {
                foreach (var device in item.Devices)
                {
                    var identifier = device.Identifier;

                    if (_itemIdTracker.ContainsKey(identifier))
                    {
                        if (_itemIdTracker[identifier].Count == 1)
                        {
                            _itemIdTracker.Remove(identifier);
                        }
                        else
                        {
                            if (_itemIdTracker[identifier].Contains(item.Uid))
                            {
                                _itemIdTracker[identifier].Remove(item.Uid);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties the whole identifier-to-item map under the same lock that the other tracker
        /// methods use.
        /// </summary>
        private void ClearItemIdTracker()
        {
            lock (_itemIdTracker)
            {
                _itemIdTracker.Clear();
            }
        }
        #endregion

        #region ToolTip
        /// <summary>
        /// Rebuilds the item tooltip from the active color profile. It disposes any previous
        /// tooltip first, so calling it again after a profile change does not leak the old one. The
        /// title font is a bold variant of the profile's default font.
        /// </summary>
        private void SetupToolTip()
        {
            var colors = ColorProfile.ActiveProfile;

            _toolTip?.Dispose();
            
            _toolTip = new ItemToolTip
                                {
                                    Resources = _generalResources,
                                    ForeColor = colors.BlfToolTipForeground,
                                    BackColor = colors.BlfToolTipBackground,
                                    CalendarBackColor = colors.BlfToolTipCalendarBackground,
                                    SidebarBackColor = colors.BlfToolTipSidebar,
                                    CalendarSidebarBackColor = colors.BlfToolTipCalendarSidebar,
                                    TitleFont = new Font(ColorProfile.ActiveProfile.DefaultFont, FontStyle.Bold),
                                    StandardFont = ColorProfile.ActiveProfile.DefaultFont
                                };

            _toolTip.Popup += (sender, args) =>
            {
                // The pixel density is read at popup time, not at setup, so the tooltip follows
                // the form's current monitor. When the control has no parent form, it falls back
                // to 96.
                _toolTip.Ppi = _blfControl.ParentForm?.Dpi() ?? 96;
            };
        }
        #endregion

        #region Status MRU Cache
        /// <summary>
        /// 3600 * 1000 ms is one hour. AutoReset is false, so the timer fires once per arming and
        /// clears the cache on that single tick.
        /// </summary>
        private void SetupBlfCacheClearingTimer()
        {
            _blfCacheClearingTimer = new System.Timers.Timer(3600 * 1000) { AutoReset = false };

            _blfCacheClearingTimer.Elapsed += (sender, args) => ClearStatusDataCache();
        }

        /// <summary>
        /// Stopping before starting resets the countdown. The cache is therefore cleared one hour
        /// after the most recent addition, not after the first. Timer errors are swallowed.
        /// </summary>
        private void StartBlfCacheClearingTimer()
        {
            try
            {
                if (_blfCacheClearingTimer == null) return;
                StopBlfCacheClearingTimer();
                _blfCacheClearingTimer.Start();
            }
            catch { }
        }

        private void StopBlfCacheClearingTimer()
        {
            try
            {
                if (_blfCacheClearingTimer != null && _blfCacheClearingTimer.Enabled) _blfCacheClearingTimer.Stop();
            }
            catch { }
        }

        /// <summary>
        /// Looks up by the incoming data's Identifier and returns the cached instance, or null when
        /// nothing is cached for it.
        /// </summary>
        private StatusData GetCachedStatusData(StatusData statusData)
        {
            lock (_blfCache)
            {
                return _blfCache.ContainsKey(statusData.Identifier) ? _blfCache[statusData.Identifier] : null;
            }
        }

        /// <summary>
        /// Inserts or overwrites the entry for the identifier, then restarts the hour-long clearing
        /// countdown while still holding the cache lock.
        /// </summary>
        private void AddStatusDataToCache(StatusData statusData)
        {
            lock (_blfCache)
            {
                if (_blfCache.ContainsKey(statusData.Identifier)) _blfCache[statusData.Identifier] = statusData;
                else _blfCache.Add(statusData.Identifier, statusData);

                StartBlfCacheClearingTimer();
            }
        }

        private void RemoveStatusDataFromCache(List<StatusData> statusDatas)
        {
            lock (_blfCache)
            {
                foreach (var statusData in statusDatas)
                {
                    if (_blfCache.ContainsKey(statusData.Uid))
                    {
                        _blfCache.Remove(statusData.Uid);
                    }
                }
            }
        }

        /// <summary>
        /// Called from the clearing timer's thread, which is why it takes the cache lock.
        /// </summary>
        private void ClearStatusDataCache()
        {
            DebugOutput("Clearing StatusData cache...");
            lock (_blfCache)
            {
                _blfCache.Clear();
            }
        }
        #endregion

        #region Server Methods
        /// <summary>
        /// Stops the server and drops the reference, so the next StartPresenceDaemon builds a fresh
        /// instance.
        /// </summary>
        private void StopPresenceDaemon()
        {
            if (_presenceDaemon != null)
            {
                _presenceDaemon.Stop();
                _presenceDaemon = null;
            }
        }

        /// <summary>
        /// Binds a UDP server to all local addresses on the configured port, attaches the data and
        /// exception handlers, and joins the configured multicast group. If a server already
        /// exists, it only logs and still returns true. It returns false when an exception ends
        /// startup.
        /// </summary>
        private bool StartPresenceDaemon()
        {
            try
            {
                DebugOutput("StartPresenceDaemon()::Using {0}", _settings.ToString());

                if (_presenceDaemon == null)
                {
                    // Native socket mode is switched on before multicast is started.
                    _presenceDaemon = new UdpServer(new IPEndPoint(IPAddress.Any, _settings.MCastPort))
                    {
                        UseNativeSocketImplementation = true
                    };
                    _presenceDaemon.OnDataReceived += presenceDaemon_OnDataReceived;
                    _presenceDaemon.OnException += presenceDaemon_OnException;

                    _presenceDaemon.StartMulticast(IPAddress.Any, _settings.MCastPort, IPAddress.Parse(_settings.MCastAddress));

                    DebugOutput("StartPresenceDaemon()::Successfully started....");
                }
                else
                {
                    _operatorEngine.WriteToLog("StartPresenceDaemon()::Server is already running, no action taken...");
                }

                return ((true));
            }
            catch (SocketException s)
            {
                _operatorEngine.WriteToLog(LogLevels.Errors, s.ToString());
                // Joining the group failed (no multicast route): the port is bound but not read,
                // so listen on it for datagrams sent to it directly.
                _presenceDaemon?.Stop();
                _presenceDaemon?.Start();
                return ((false));
            }
            catch (Exception e)
            {
                _operatorEngine.WriteToLog(LogLevels.Errors, e.ToString());
                return ((false));
            }
        }

        #endregion

        #region BLF Window Methods

        /// <summary>
        /// Creates the BLF control only once, with a 20-pixel grid, fill docking, auto-alignment
        /// and the shared context menu. Event handlers are attached only at creation, so repeated
        /// calls never subscribe twice. The color profile is reapplied on every call, and the
        /// control is registered as the engine's tertiary feature control only when
        /// attachedToMainWindow is true.
        /// </summary>
        private void RegisterBLFControlWindow(bool attachedToMainWindow = false)
        {
            if (_blfControl == null)
            {
                _blfControl = new BLFControl<List<StatusData>>
                {
                    GridSize = 20,
                    Name = "Presence Container",
                    Dock = DockStyle.Fill,
                    AutoAlign = true,
                    ContextMenuStrip = _mnuContextBlf
                };

                // Removes the border from the first tab's panel when the active tab is backed by a
                // TabControlPanel.
                if (_blfControl.ActiveTab?.AttachedControl is TabControlPanel panel)
                {
                    panel.Style.Border = eBorderType.None;
                }

                _blfControl.OnBLFCompare += blfControl_OnBLFCompare;
                _blfControl.OnBLFItemDeviceUpdate += blfControl_OnBLFItemDeviceUpdate;
                _blfControl.OnBLFItemClicked += blfControl_OnBLFItemClicked;
                _blfControl.OnBLFItemDoubleClicked += blfControl_OnBLFItemDoubleClicked;
                _blfControl.OnTabClosing += blfControl_OnTabClosing;
            }

            _blfControl.ColorProfileChanged(ColorProfile.ActiveProfile);

            if (attachedToMainWindow) _operatorEngine.RegisterFeatureControl(this, LoadedFeatures.Tertiary, _blfControl);
        }

        /// <summary>
        /// Always detaches the control from the engine when it exists. Passing false for
        /// disposeControl keeps the instance, along with its items and subscriptions, for a later
        /// RegisterBLFControlWindow call to reuse.
        /// </summary>
        private void UnRegisterBLFControlWindow(bool disposeControl = true)
        {
            if (_blfControl != null)
            {
                _operatorEngine.RemoveFeatureControl(this, LoadedFeatures.Tertiary, _blfControl);
            }

            if (disposeControl && _blfControl != null)
            {
                _blfControl.Dispose();
                _blfControl = null;
            }
        }

        /// <summary>
        /// Wraps one device in a single-device item. The description is the first and last name,
        /// the status text lines start empty, and the image and item type are derived from the
        /// device type. The item is then passed to the item overload with the monitor and position
        /// flags unchanged.
        /// </summary>
        private void AddBLFItem(StatusBLFData device, bool startMonitor, Point location, bool defaultColor, Color deviceColor, Color textColor, bool locked, string tabId, bool absolutePosition)
        {
            var devices = new List<StatusData> {device};
            var item = new BLFItem<List<StatusData>>(devices)
            {
                Description = $@"{device.Firstname} {device.Lastname}",
                DeviceStatusUpper = null,
                DeviceStatusLower = null,
                DeviceImage = Helpers.Helpers.GetDeviceImage(device.Status.DeviceType),
                UseDefaultColor = defaultColor,
                DeviceColor = deviceColor,
                TextColor = textColor,
                ImageFont = _imageFont,
                Location = location,
                IsLockedToPosition = locked,
                TabIdentifier = tabId,
                ItemType = ConvertDeviceType(device.Status.DeviceType)
            };            

            AddBlfItem(item, startMonitor, absolutePosition);
        }

       
        /// <summary>
        /// PCX, PVX and SpearFish map to item types of the same name. Every other status type
        /// becomes User.
        /// </summary>
        private BLFItem<List<StatusData>>.BlfItemType ConvertDeviceType(StatusType statusType)
        {
            switch (statusType)
            {
                case StatusType.PCX:
                    return BLFItem<List<StatusData>>.BlfItemType.PCX;
                case StatusType.PVX:
                    return BLFItem<List<StatusData>>.BlfItemType.PVX;
                case StatusType.SpearFish:
                    return BLFItem<List<StatusData>>.BlfItemType.SpearFish;
                default:
                    return BLFItem<List<StatusData>>.BlfItemType.User;
            }
        }

        /// <summary>
        /// Each item's devices are sorted by identifier before the item is added. Items are added
        /// with absolute positions and without per-item monitoring. Afterwards, one StartBLFMonitor
        /// call covers all PCX, PVX and SpearFish devices across the batch. For example, three
        /// items holding two PCX devices and one other device lead to a single call with two
        /// devices. If there are none, no call is made.
        /// </summary>
        private void AddBlfItems(List<BLFItem<List<StatusData>>> items)
        {
            var devices = new List<StatusData>();

            foreach (var item in items)
            {
                item.Devices.Sort(Helpers.Helpers.OrderByIdentifier);
                AddBlfItem(item, false, true);
                devices.AddRange(item.Devices.Where(x => x.Status.DeviceType == StatusType.PCX || x.Status.DeviceType == StatusType.PVX || x.Status.DeviceType == StatusType.SpearFish));
            }

            if (devices.Any())
            {
                _operatorEngine.StartBLFMonitor(devices.ToArray());
            }
        }

        private void AddBlfItems(List<StatusBLFData> devices)
        {
            // The tabs the devices name are created first, titled as given.
            foreach (var device in devices.Where(x => !string.IsNullOrEmpty(x.TabIdentifier) && !_blfControl.ContainsTab(x.TabIdentifier)))
            {
                // An empty tab title falls back to the tab identifier as the visible name.
                _blfControl.AddNewTab(string.IsNullOrEmpty(device.TabTitle) ? device.TabIdentifier : device.TabTitle, device.TabIdentifier, false);
            }

            foreach (var device in devices)
            {
                AddBLFItem(device, false, device.Location, device.UseDefaultColor, device.DeviceColor, device.TextColor,
                    device.Locked, device.TabIdentifier, true);
            }

            // Collects every monitored device type in the batch into one monitor call, skipped
            // when the batch has none.
            var pcxDevices = devices.Where(x => x.Status.DeviceType == StatusType.PCX || x.Status.DeviceType == StatusType.PVX || x.Status.DeviceType == StatusType.SpearFish).ToArray();

            if (pcxDevices.Any())
            {
                _operatorEngine.StartBLFMonitor(pcxDevices);
            }
        }

        /// <summary>
        /// Tries the requested spot and, if it overlaps any item on the same tab, retries
        /// recursively from a point 20 pixels to the right and one item height plus 5 pixels lower.
        /// For example, a 100x40 item requested at (0,0) next tries (20,45), then (40,90), and
        /// returns the first spot with no overlap. Items on other tabs never block a spot.
        /// </summary>
        private Point GetFreeItemLocation(Point itemLocation, Size itemSize, string tabIdentifier)
        {
            const int itemHorizontalOffset = 20;
            const int itemVerticalOffset = 5;

            var tabItems = _blfControl.BlfItems.Where(x => x.TabIdentifier == tabIdentifier);
            var area = new Rectangle(itemLocation, itemSize);

            if (tabItems.Any(itm => area.IntersectsWith(new Rectangle(itm.Location, itm.Size))))
            {
                return GetFreeItemLocation(new Point(itemLocation.X + itemHorizontalOffset, itemLocation.Y + itemSize.Height + itemVerticalOffset), itemSize, tabIdentifier);
            }
            else return itemLocation;
        }

        /// <summary>
        /// With preserveCache false, it stops monitoring the item's PCX, PVX and SpearFish devices,
        /// drops their cache entries and writes an alarm audit entry with the item description.
        /// With preserveCache true, all three steps are skipped and only the control entry goes.
        /// Exceptions are swallowed, so a failure partway through leaves the earlier steps done.
        /// </summary>
        private void RemoveBLFItem(BLFItem<List<StatusData>> item, bool preserveCache = false)
        {
            try
            {
                if (!preserveCache)
                {
                    if (HasPcxDevice(item.Devices))
                    {
                        var devices =
                            item.Devices.Where(
                                x =>
                                    x.Status.DeviceType == StatusType.PCX ||
                                    x.Status.DeviceType == StatusType.PVX ||
                                    x.Status.DeviceType == StatusType.SpearFish)
                                .ToArray();

                        _operatorEngine.StopBLFMonitor(devices);
                    }

                    RemoveStatusDataFromCache(item.Devices);

                    _operatorEngine.Audit(new AuditInfo
                    {
                        Context = AuditContext,
                        Type = AuditType.Alarm,
                        Info = $"Item removed",
                        Details = item.Description
                    });
                }

                // The tracker is updated only when the control reports that it actually removed
                // the item, which keeps the tracker consistent with what is on screen.
                if (_blfControl.RemoveDevice(item))
                {
                    RemoveItemFromTracker(item);
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns true at the first PCX, PVX or SpearFish device. An empty list gives false.
        /// </summary>
        private bool HasPcxDevice(List<StatusData> devices)
        {
            foreach (var device in devices)
            {
                if (device.Status.DeviceType == StatusType.PCX || device.Status.DeviceType == StatusType.PVX ||
                    device.Status.DeviceType == StatusType.SpearFish)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a new list with the PCX, PVX and SpearFish devices in their original order. The
        /// input list is left unchanged.
        /// </summary>
        private List<StatusData> GetPcxDevices(List<StatusData> devices)
        {
            var results = new List<StatusData>();
            foreach (var device in devices)
            {
                if (device.Status.DeviceType == StatusType.PCX || device.Status.DeviceType == StatusType.PVX ||
                    device.Status.DeviceType == StatusType.SpearFish)
                {
                    results.Add(device);
                }
            }

            return results;
        }

        #endregion
        #endregion
    }
}

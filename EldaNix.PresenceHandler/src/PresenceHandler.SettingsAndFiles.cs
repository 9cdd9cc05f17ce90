using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using EldaNix.Operator.ContactCard;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.PresenceHandler.Dialogs;
using EldaNix.PresenceHandler.Extensions;
using EldaNix.Windows.Forms.BLF;
using EldaNix.Windows.Forms.Dialogs;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.PresenceHandler
{
    /// <summary>
    /// Settings, the item layout and its .blf files, theme images and the item dialogs.
    /// </summary>
    public partial class PresenceHandler : IPresenceHandler
    {
        /// <summary>
        /// Device kinds of the older presence model: one device per tile, its state given as
        /// Tel_*, Data_* and Fwd_* values.
        /// </summary>
        private static readonly StatusType[] LegacyDeviceTypes =
        {
            StatusType.Device, StatusType.IpPhone, StatusType.Mobile, StatusType.User,
            StatusType.Queue, StatusType.Trunk, StatusType.TrunkGroup
        };

        #region Settings

        private AppSettings LoadSettings()
        {
            var settings = new AppSettings();

            // Without a received document the defaults stand.
            if (_settingsDoc == null)
                return settings;

            settings.MCastEnabled = ReadSetting(SettingsMcastEnabled, settings.MCastEnabled, bool.Parse);
            settings.MCastAddress = ReadSetting(SettingsMcastAddress, settings.MCastAddress, x => x);
            settings.MCastPort = ReadSetting(SettingsMcastPort, settings.MCastPort, ParseInt);
            settings.MCastTTL = ReadSetting(SettingsMcastTtl, settings.MCastTTL, ParseInt);
            settings.GridSize = ReadSetting(SettingsBlfGridSize, settings.GridSize, ParseInt);
            settings.AutoAlignItems = ReadSetting(SettingsBlfAutoAlignItems, settings.AutoAlignItems, bool.Parse);
            settings.SingleLineTabs = ReadSetting(SettingsBlfSingleLineTbs, settings.SingleLineTabs, bool.Parse);
            settings.TabAlignment = ReadSetting(SettingsBlfTabAlignment, settings.TabAlignment, x => (BLFControlData.TabAlignments)Enum.Parse(typeof(BLFControlData.TabAlignments), x));
            settings.DetachedWindow = ReadSetting(SettingsBlfDetached, settings.DetachedWindow, bool.Parse);
            settings.DetachedWindowState = ReadSetting(SettingsBlfDetachedState, settings.DetachedWindowState, x => (FormWindowState)Enum.Parse(typeof(FormWindowState), x));
            settings.DetachedWindowSize = ReadSetting(SettingsBlfDetachedSize, settings.DetachedWindowSize, x => new Size(ParsePair(x)));
            settings.DetachedWindowLocation = ReadSetting(SettingsBlfDetachedLocation, settings.DetachedWindowLocation, ParsePair);
            settings.TabBackgroundImages = ReadSetting(SettingsBlfTabImages, settings.TabBackgroundImages, TabBackgroundImageInfo.ParseItems);
            settings.CustomColors = ReadSetting(SettingsBlfCustomColors, settings.CustomColors, x => x.Split(',').Select(ParseInt).ToList());

            return settings;
        }

        /// <summary>
        /// A missing or empty entry keeps the default.
        /// </summary>
        private T ReadSetting<T>(string name, T defaultValue, Func<string, T> parse)
        {
            var value = _settingsDoc.Contains(name) ? _settingsDoc[name].Value : null;
            return string.IsNullOrEmpty(value) ? defaultValue : parse(value);
        }

        private static int ParseInt(string value)
        {
            return int.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads "x:y", the form FormatPair writes.
        /// </summary>
        private static Point ParsePair(string value)
        {
            var parts = value.Split(':');
            return new Point(ParseInt(parts[0]), ParseInt(parts[1]));
        }

        private static string FormatPair(int x, int y)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1}", x, y);
        }

        /// <summary>
        /// Writes the settings, the tabs and the items into the user settings document. The items
        /// carry their tabs only when includeTabs is set; the document keeps the tabs apart.
        /// </summary>
        private void SaveSettings(bool includeTabs)
        {
            if (_settingsDoc == null)
            {
                _settingsDoc = new SettingsDocument(SettingsDocumentName);
            }

            if (_blfControl != null)
            {
                // The tab alignment menu changes the control only, so its value is taken from there.
                _settings.TabAlignment = (BLFControlData.TabAlignments)Enum.Parse(typeof(BLFControlData.TabAlignments), _blfControl.TabAlignment.ToString());
                _settingsDoc[SettingsBlfItems].Value = SaveBLFDevices(includeTabs);
                _settingsDoc[SettingsBlfTabs].Value = new XElement("Tabs", GetTabElements()).ToString(SaveOptions.DisableFormatting);
            }

            _settingsDoc[SettingsMcastEnabled].Value = _settings.MCastEnabled.ToString();
            _settingsDoc[SettingsMcastAddress].Value = _settings.MCastAddress;
            _settingsDoc[SettingsMcastPort].Value = _settings.MCastPort.ToString(CultureInfo.InvariantCulture);
            _settingsDoc[SettingsMcastTtl].Value = _settings.MCastTTL.ToString(CultureInfo.InvariantCulture);
            _settingsDoc[SettingsBlfGridSize].Value = _settings.GridSize.ToString(CultureInfo.InvariantCulture);
            _settingsDoc[SettingsBlfAutoAlignItems].Value = _settings.AutoAlignItems.ToString();
            _settingsDoc[SettingsBlfSingleLineTbs].Value = _settings.SingleLineTabs.ToString();
            _settingsDoc[SettingsBlfTabAlignment].Value = _settings.TabAlignment.ToString();
            _settingsDoc[SettingsBlfDetached].Value = _settings.DetachedWindow.ToString();
            _settingsDoc[SettingsBlfDetachedState].Value = _settings.DetachedWindowState.ToString();
            _settingsDoc[SettingsBlfDetachedSize].Value = FormatPair(_settings.DetachedWindowSize.Width, _settings.DetachedWindowSize.Height);
            _settingsDoc[SettingsBlfDetachedLocation].Value = FormatPair(_settings.DetachedWindowLocation.X, _settings.DetachedWindowLocation.Y);
            _settingsDoc[SettingsBlfTabImages].Value = TabBackgroundImageInfo.ToXml(_settings.TabBackgroundImages);
            _settingsDoc[SettingsBlfCustomColors].Value = string.Join(",", _settings.CustomColors.Select(x => x.ToString(CultureInfo.InvariantCulture)));
        }

        private void DumpSettings()
        {
            DebugOutput("DumpSettings()::{0}, TabImages:{1}, CustomColors:{2}", _settings, _settings.TabBackgroundImages.Count, _settings.CustomColors.Count);
        }

        /// <summary>
        /// Puts the settings to work: grid and tabs, the stored layout (only into an empty panel,
        /// so tiles added since the last save stay), tab images, the attached or detached window
        /// and the multicast presence listener, which needs the presence server licence.
        /// </summary>
        private void ApplySettings()
        {
            DebugOutput("ApplySettings()");
            if (_blfControl == null)
                return;

            _blfControl.GridSize = _settings.GridSize;
            _blfControl.AutoAlign = _settings.AutoAlignItems;
            _blfControl.TabAlignment = (BLFTabAlignment)Enum.Parse(typeof(BLFTabAlignment), _settings.TabAlignment.ToString());
            _blfControl.SetSingleLineTab(_settings.SingleLineTabs);
            _mnuCtxAutoAlignItems.Checked = _settings.AutoAlignItems;
            _mnuCtxSingleLineTabs.Checked = _settings.SingleLineTabs;

            if (_blfControl.BlfItems.Count == 0 && _settingsDoc != null)
            {
                if (_settingsDoc.Contains(SettingsBlfTabs) && !string.IsNullOrEmpty(_settingsDoc[SettingsBlfTabs].Value))
                {
                    LoadTabs(XDocument.Parse(_settingsDoc[SettingsBlfTabs].Value).Root);
                }

                if (_settingsDoc.Contains(SettingsBlfItems) && !string.IsNullOrEmpty(_settingsDoc[SettingsBlfItems].Value))
                {
                    LoadBlfItemsFromFile(_settingsDoc[SettingsBlfItems].Value);
                }
            }

            foreach (var tabImage in _settings.TabBackgroundImages)
            {
                ApplyBackgroundImage(File.Exists(tabImage.ImagePath) ? Image.FromFile(tabImage.ImagePath) : null, tabImage.TabIdentifier);
            }

            if (_settings.DetachedWindow)
            {
                DetachBlfWindow();
            }
            else
            {
                AttachBlfWindow();
            }

            if (_settings.MCastEnabled && _isPresenceServerLicensed)
            {
                StartPresenceDaemon();
            }
            else
            {
                StopPresenceDaemon();
            }
        }

        /// <summary>
        /// A cleared image is stored too, as a record without a path.
        /// </summary>
        private void SaveTabBackgroundImage(TabBackgroundImageInfo info)
        {
            _settings.TabBackgroundImages.RemoveAll(x => x.TabIdentifier == info.TabIdentifier);
            _settings.TabBackgroundImages.Add(info);
        }

        /// <summary>
        /// The page in the settings dialog: grid size, and the multicast listener on the presence
        /// service page, shown when that service is licensed. Edits go straight into the settings
        /// that the next save writes.
        /// </summary>
        private IEnumerable<SettingsControlInfo> SetupSettingsControl()
        {
            var control = new Controls.SettingsControl
            {
                CaptionTabGeneral = _generalResources.GetString("SettingsDlg.TabGeneral"),
                CaptionTabPresenceService = _generalResources.GetString("SettingsDlg.TabPresenceServer"),
                LabelGridSize = _generalResources.GetString("SettingsDlg.GridSize"),
                LabelMultiCastAddress = _generalResources.GetString("SettingsDlg.MCastAddress"),
                LabelMultiCastEnabled = _generalResources.GetString("SettingsDlg.MCastEnabled"),
                LabelMultiCastPort = _generalResources.GetString("SettingsDlg.MCastPort"),
                ShowPresenceServiceTab = _isPresenceServerLicensed
            };
            control.UpDownGridSize.Value = Math.Max(control.UpDownGridSize.Minimum, Math.Min(control.UpDownGridSize.Maximum, _settings.GridSize));
            control.MultiCastEnabled.Checked = _settings.MCastEnabled;
            control.MultiCastHost.Text = _settings.MCastAddress;
            control.MultiCastPort.Value = _settings.MCastPort;

            void OnChanged(object sender, EventArgs e)
            {
                _settings.GridSize = (int)control.UpDownGridSize.Value;
                _settings.MCastEnabled = control.MultiCastEnabled.Checked;
                _settings.MCastAddress = control.MultiCastHost.Text;
                _settings.MCastPort = control.MultiCastPort.Value;
                control.HasChanges = true;
            }

            control.UpDownGridSize.ValueChanged += OnChanged;
            control.MultiCastEnabled.CheckedChanged += OnChanged;
            control.MultiCastHost.TextChanged += OnChanged;
            control.MultiCastPort.Leave += OnChanged;

            return new List<SettingsControlInfo>
            {
                new SettingsControlInfo
                {
                    Control = control,
                    Scope = SettingsScope.User,
                    Title = _generalResources.GetString("MenuItem.PresenceHandler"),
                    Uid = UniqueUUID
                }
            };
        }

        #endregion

        #region Items

        /// <summary>
        /// Places the tile on its tab (the active tab when its own is unknown), at a free spot
        /// unless its position is absolute. Switch devices are marked for monitoring, and monitored
        /// at once when asked. A status still cached for its devices, e.g. across an edit, shows at
        /// once.
        /// </summary>
        private void AddBlfItem(BLFItem<List<StatusData>> item, bool startMonitor, bool absolutePosition)
        {
            var tabId = !string.IsNullOrEmpty(item.TabIdentifier) && _blfControl.ContainsTab(item.TabIdentifier)
                ? item.TabIdentifier
                : _blfControl.ActiveTabId;

            item.ImageFont = _imageFont;
            if (!absolutePosition)
            {
                item.Location = GetFreeItemLocation(_blfControl.ItemDefaultLocation, item.Size, tabId);
            }
            item.DisplaysContextMenu = true;
            item.ContextMenuStrip = CreateBLFItemContextMenu(item);

            _blfControl.AddDeviceToTab(item, tabId);
            AddItemToTracker(item);
            _toolTip.SetToolTip(item, item.Description);

            var pcxDevices = GetPcxDevices(item.Devices);
            pcxDevices.ForEach(x => x.Action = DeviceActions.StartMonitor);
            if (startMonitor && pcxDevices.Any())
            {
                _operatorEngine.StartBLFMonitor(pcxDevices.ToArray());
            }

            var cached = item.Devices.Select(GetCachedStatusData).Where(x => x != null).ToArray();
            if (cached.Any())
            {
                OnPresenceData(cached);
            }
            // Presence posted before the tile existed is asked for again from the providers.
            _operatorEngine.SnapshotDevice(item.Devices.ToArray());
        }

        /// <summary>
        /// Empties the panel: monitoring of switch devices stops, and the tracker and the status
        /// cache are cleared. Tabs stay.
        /// </summary>
        private void RemoveAllBLFItems()
        {
            if (_blfControl == null)
                return;

            var pcxDevices = _blfControl.BlfItems.SelectMany(x => GetPcxDevices(x.Devices)).ToArray();
            if (pcxDevices.Any())
            {
                _operatorEngine.StopBLFMonitor(pcxDevices);
            }

            _blfControl.ClearBLFItems();
            ClearItemIdTracker();
            ClearStatusDataCache();
        }

        private bool IsLegacyDevice(BLFItem<List<StatusData>> blfItem)
        {
            return blfItem.Devices.Count == 1 && LegacyDeviceTypes.Contains(blfItem.Devices[0].Status.DeviceType);
        }

        /// <summary>
        /// The tile's status line: the telephone and data state of a legacy device, otherwise the
        /// custom status (e.g. a note) of the first device that has one.
        /// </summary>
        private void TranslateItemStatus(BLFItem<List<StatusData>> blfItem)
        {
            blfItem.StatusDescription = IsLegacyDevice(blfItem)
                ? GetPresenceDescription(blfItem.Devices[0])
                : blfItem.Devices.Select(x => x.Status?.CustomStatus).FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? string.Empty;
        }

        #endregion

        #region .blf files

        /// <summary>
        /// The items as XML: &lt;BLFItems&gt; holding a &lt;Tab&gt; per tab when includeTabs is
        /// set (files carry their tabs), then a &lt;BLFItem&gt; with its &lt;Device&gt;s per tile.
        /// </summary>
        private string SaveBLFDevices(bool includeTabs)
        {
            var root = new XElement("BLFItems");

            if (includeTabs)
            {
                root.Add(GetTabElements());
            }

            foreach (var item in _blfControl.BlfItems)
            {
                root.Add(new XElement("BLFItem",
                    new XAttribute("description", item.Description ?? string.Empty),
                    new XAttribute("type", item.ItemType),
                    new XAttribute("location", FormatPair(item.Location.X, item.Location.Y)),
                    new XAttribute("locked", item.IsLockedToPosition),
                    new XAttribute("defcolor", item.UseDefaultColor),
                    new XAttribute("devcolor", item.DeviceColor.ToArgb()),
                    new XAttribute("txtcolor", item.TextColor.ToArgb()),
                    new XAttribute("tabId", item.TabIdentifier ?? string.Empty),
                    item.Devices.Select(x => new XElement("Device",
                        new XAttribute("identifier", x.Identifier),
                        new XAttribute("isDefault", x.IsDefault),
                        new XAttribute("dt", x.Status.DeviceType)))));
            }

            return new XDocument(root).ToString();
        }

        private IEnumerable<XElement> GetTabElements()
        {
            var activeTabId = _blfControl.ActiveTabId;

            return _blfControl.GetTabsData().Select(x => new XElement("Tab",
                new XAttribute("id", x.TabID),
                new XAttribute("name", x.TabText),
                new XAttribute("selected", x.TabID == activeTabId)));
        }

        /// <summary>
        /// Creates the tabs not there yet and names those that are.
        /// </summary>
        private void LoadTabs(XElement root)
        {
            foreach (var tab in root.Elements("Tab").Select(x => new TabInfo
                     {
                         Id = (string)x.Attribute("id"),
                         Name = (string)x.Attribute("name"),
                         Selected = (bool?)x.Attribute("selected") ?? false
                     }))
            {
                if (_blfControl.ContainsTab(tab.Id))
                {
                    _blfControl.SetTabText(tab.Id, tab.Name);
                }
                else
                {
                    _blfControl.AddNewTab(tab.Name, tab.Id, tab.Selected);
                }
            }
        }

        /// <summary>
        /// Adds the tabs and tiles of a file in the current format (see SaveBLFDevices).
        /// </summary>
        private void LoadBlfItemsFromFile(string xml)
        {
            var root = XDocument.Parse(xml).Root;

            LoadTabs(root);

            var items = root.Elements("BLFItem").Select(x =>
            {
                var itemType = (BLFItem<List<StatusData>>.BlfItemType)Enum.Parse(typeof(BLFItem<List<StatusData>>.BlfItemType), (string)x.Attribute("type"));
                var devices = x.Elements("Device").Select(d => new StatusData(
                        (string)d.Attribute("identifier"),
                        new StatusInfo { DeviceType = (StatusType)Enum.Parse(typeof(StatusType), (string)d.Attribute("dt")) })
                    {
                        IsDefault = (bool)d.Attribute("isDefault")
                    }).ToList();

                // UseDefaultColor goes last: setting it to true resets the colours.
                return new BLFItem<List<StatusData>>(devices)
                {
                    Description = (string)x.Attribute("description"),
                    ItemType = itemType,
                    DeviceImage = Helpers.Helpers.GetItemImage(itemType),
                    Location = ParsePair((string)x.Attribute("location")),
                    IsLockedToPosition = (bool)x.Attribute("locked"),
                    DeviceColor = Color.FromArgb((int)x.Attribute("devcolor")),
                    TextColor = Color.FromArgb((int)x.Attribute("txtcolor")),
                    TabIdentifier = (string)x.Attribute("tabId"),
                    UseDefaultColor = (bool)x.Attribute("defcolor")
                };
            }).ToList();

            AddBlfItems(items);
        }

        /// <summary>
        /// Adds the tiles of a file in the older &lt;StatusDataArray&gt; format, one device per
        /// tile.
        /// </summary>
        private void LoadLegacyDevicesFromFile(string xml)
        {
            var devices = StatusBLFData.ParseXML(xml);
            if (devices == null)
                return;

            AddBlfItems(devices.ToList());
        }

        #endregion

        #region Theme images

        /// <summary>
        /// The Light and Rainbow profiles take the light artwork, the other profiles the dark one.
        /// </summary>
        private void SetupThemeImages()
        {
            var light = new Dictionary<string, Image>
            {
                { "Devices.Extension.Primary", Themes.Light.Phone_32 },
                { "Devices.Extension.Secondary", Themes.Light.Grey_Phone_32 },
                { "Devices.Mobile.Primary", Themes.Light.Mobile_32 },
                { "Devices.Mobile.Secondary", Themes.Light.Grey_Mobile_32 },
                { "Devices.Mobile.Offline.Primary", Themes.Light.Mobile_Offline_32 },
                { "Devices.Mobile.Offline.Secondary", Themes.Light.Mobile_Offline_32 },
                { "Devices.User.Primary", Themes.Light.SIPUser_32 },
                { "Devices.User.Secondary", Themes.Light.Grey_SIPUser_32 },
                { "Devices.TrunkGroup.Primary", Themes.Light.Trunk_Group_32 },
                { "Devices.TrunkGroup.Secondary", Themes.Light.Grey_Trunk_Group_32 },
                { "Devices.TrunkLine.Primary", Themes.Light.Trunk_32 },
                { "Devices.TrunkLine.Secondary", Themes.Light.Grey_Trunk_32 },
                { "Information64", Themes.Light.Information_64 }
            };
            var dark = new Dictionary<string, Image>
            {
                { "Devices.Extension.Primary", Themes.Dark.Phone_32 },
                { "Devices.Extension.Secondary", Themes.Dark.Grey_Phone_32 },
                { "Devices.Mobile.Primary", Themes.Dark.Mobile_32 },
                { "Devices.Mobile.Secondary", Themes.Dark.Grey_Mobile_32 },
                { "Devices.Mobile.Offline.Primary", Themes.Dark.Mobile_Offline_32 },
                { "Devices.Mobile.Offline.Secondary", Themes.Dark.Mobile_Offline_32 },
                { "Devices.User.Primary", Themes.Dark.SIPUser_32 },
                { "Devices.User.Secondary", Themes.Dark.Grey_SIPUser_32 },
                { "Devices.TrunkGroup.Primary", Themes.Dark.Trunk_Group_32 },
                { "Devices.TrunkGroup.Secondary", Themes.Dark.Grey_Trunk_Group_32 },
                { "Devices.TrunkLine.Primary", Themes.Dark.Trunk_32 },
                { "Devices.TrunkLine.Secondary", Themes.Dark.Grey_Trunk_32 },
                { "Information64", Themes.Dark.Information_64 }
            };

            _themeImages[ColorProfile.ColorProfileLight] = light;
            _themeImages[ColorProfile.ColorProfileRainbow] = light;
            _themeImages[ColorProfile.ColorProfileDark] = dark;
            _themeImages[ColorProfile.ColorProfileRainbowDark] = dark;
            _themeImages[ColorProfile.ColorProfileHighContrast] = dark;
        }

        private Image GetThemeImage(string key)
        {
            return GetThemeImage(key, string.Empty);
        }

        /// <summary>
        /// With no theme named, the active colour profile's; an unknown profile takes the dark
        /// artwork of the default profile. Null for an unknown key.
        /// </summary>
        private Image GetThemeImage(string key, string theme)
        {
            if (string.IsNullOrEmpty(theme))
            {
                theme = ColorProfile.ActiveProfile.Name;
            }

            if (!_themeImages.TryGetValue(theme, out var images))
            {
                images = _themeImages[ColorProfile.ColorProfileDark];
            }

            return images.TryGetValue(key, out var image) ? image : null;
        }

        /// <summary>
        /// Draws every tile again in the new theme from its cached status, which also rebuilds the
        /// tile menus with the new colours.
        /// </summary>
        private void ApplyThemeImages()
        {
            var cached = _blfControl?.BlfItems.SelectMany(x => x.Devices).Select(GetCachedStatusData).Where(x => x != null).ToArray();
            if (cached?.Length > 0)
            {
                OnPresenceData(cached);
            }
        }

        #endregion

        #region Dialogs

        /// <summary>
        /// Adds the tile made in the dialog to the active tab at a free spot and monitors it.
        /// </summary>
        private void ShowItemDialog()
        {
            using (var dialog = new ItemDialog(_generalResources, _imageFont, ItemDialog.EditMode.Add) { StartPosition = FormStartPosition.CenterParent })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                var item = dialog.GetItem();
                item.TabIdentifier = _blfControl.ActiveTabId;
                item.Devices.Sort(Helpers.Helpers.OrderByIdentifier);
                AddBlfItem(item, true, false);

                _operatorEngine.Audit(new AuditInfo
                {
                    Context = AuditContext,
                    Type = AuditType.AdministrativeEvent,
                    Info = "Item added",
                    Details = item.Description
                });
            }
        }

        /// <summary>
        /// Replaces the tile by the edited one in the same place; monitoring and cached status are
        /// kept across the swap.
        /// </summary>
        private void ShowItemDialog(BLFItem<List<StatusData>> blfItem)
        {
            using (var dialog = new ItemDialog(_generalResources, _imageFont, ItemDialog.EditMode.Edit) { StartPosition = FormStartPosition.CenterParent })
            {
                dialog.SetItem(blfItem);
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                var item = dialog.GetItem();
                item.Location = blfItem.Location;
                RemoveBLFItem(blfItem, true);
                AddBlfItem(item, true, true);

                _operatorEngine.Audit(new AuditInfo
                {
                    Context = AuditContext,
                    Type = AuditType.ApplicationConfigurationChange,
                    Info = "Item changed",
                    Details = item.Description
                });
            }
        }

        /// <summary>
        /// Writes a Rainbow message to the item's first contact in the roster, starting from the
        /// user's default template; the dialog closes once the message is sent.
        /// </summary>
        private void ShowSendMessageDialog(BLFItem<List<StatusData>> blfItem)
        {
            var email = blfItem.Devices.Select(x => x.Identifier).FirstOrDefault(x => x.IsEmail() && _operatorEngine.HasContactInRainbowRoster(x));
            if (string.IsNullOrEmpty(email))
                return;

            var userSettings = _operatorEngine.ReadUserSettings();
            string TemplateText(string name) => ContactCardFactory.Instance.MessageManager.GetMessage(_operatorEngine.GetActiveCall(),
                userSettings.MessageTemplates.FirstOrDefault(x => x.Name == name)?.Body ?? string.Empty);

            var dialog = new SendMessageDialog(_generalResources, userSettings.MessageTemplates.Select(x => x.Name), userSettings.DefaultTemplate)
            {
                StartPosition = FormStartPosition.Manual,
                Location = _blfControl.PointToScreen(blfItem.Location),
                Text = email,
                Message = string.IsNullOrEmpty(userSettings.DefaultTemplate) ? string.Empty : TemplateText(userSettings.DefaultTemplate),
                Templates = _generalResources.GetString("Templates"),
                Send = _generalResources.GetString("Button.Send"),
                Cancel = _generalResources.GetString("Button.Cancel"),
                PrioStandard = _generalResources.GetString("MessagePriority.Standard"),
                PrioInformation = _generalResources.GetString("MessagePriority.Information"),
                PrioImportant = _generalResources.GetString("MessagePriority.Important"),
                PrioHigh = _generalResources.GetString("MessagePriority.Urgent"),
                SupportsUrgentPriority = _operatorEngine.CanSendUrgentMessageToContact(email)
            };
            _sendMessageDialog = dialog;

            dialog.Template += (sender, args) => dialog.Message = string.IsNullOrEmpty(args.Template) ? string.Empty : TemplateText(args.Template);
            dialog.SendMessage += (sender, args) =>
            {
                // An empty message is not sent and the dialog stays open.
                if (string.IsNullOrEmpty(dialog.Message))
                    return;

                _operatorEngine.SendRainbowMessage(email, dialog.Message, (RainbowMessagePriority)dialog.Priority, callBack =>
                {
                    if (callBack.Success)
                        dialog.Close();
                    else
                        dialog.ShowErrorMessage(callBack.Message);
                });
            };
            dialog.CancelOperation += (sender, args) => dialog.Close();
            dialog.Show();
        }

        #endregion
    }
}

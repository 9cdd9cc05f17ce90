/*
 * Implements the host-facing settings, culture and lifetime members of the presence handler, and
 * builds the right-click menus of the BLF panel. Most settings members return fixed values. Unload
 * and Dispose stop the timers the handler runs. The panel-wide menu is built once, on first use.
 * Each BLF item gets its own menu, which keeps the item in its Tag so the Opening handler can
 * rebuild the Move submenu and show or hide the Rainbow entries every time the menu appears. The
 * capability checks scan the item's devices by device type and then ask CallHandlerSupportsAction
 * whether any known device supports the action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.PresenceHandler.Graphics;
using EldaNix.PresenceHandler.Extensions;
using EldaNix.Presence.Base;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;
using EldaNix.Windows.Forms.BLF;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace EldaNix.PresenceHandler
{
    /// <summary>
    /// Instance of the Lync Presence Handler
    /// </summary>
    public partial class PresenceHandler : IPresenceHandler, IDisposable
    {
        #region Property Block.

        /// <inheritdoc/>
        public SettingsDocument OnRequestMachineSettings(bool isClosing)
        {
            // No machine settings document is supplied, whatever the value of isClosing.
            return null;
        }

        /// <inheritdoc/>
        public bool OnShortcutActionTriggered(object sender, string callbackID)
        {
            // Every callbackID is reported as not handled.
            return false;
        }

        /// <inheritdoc/>
        public bool GetSettingsControls(out IEnumerable<SettingsControlInfo> settingsControls)
        {
            // This always reports success; the list is whatever SetupSettingsControl returns.
            settingsControls = SetupSettingsControl();
            return true;
        }

        /// <inheritdoc/>
        public bool RegisterSettingsContainer(out string title, out Control settingsContainerControl)
        {
            // No container is registered: the title is empty and the control is null, yet the call
            // still returns true.
            title = String.Empty;
            settingsContainerControl = null;
            return true;
        }

        /// <inheritdoc/>
        public bool RestoreDefaultKeyboardSchema()
        {
            // Keyboard schemas are not supported, so this reports failure.
            return false;
        }

        /// <inheritdoc/>
        public bool SaveKeyboardSchemaToFile(string targetPath)
        {
            // Reports failure without using targetPath.
            return false;
        }

        /// <inheritdoc/>
        public bool SettingsContainerClosing(Control settingsContainerControl)
        {
            // Closing the container is never blocked.
            return true;
        }
        /// <inheritdoc/>
        public string SettingsDocumentName
        {
            get { return SETTINGS_DOCNAME; }
        }

        /// <inheritdoc/>
        public string[] SupportedCultures
        {
            get
            {
                // A new array is built on each get, so a caller that changes the returned array
                // does not affect later calls.
                return new[]
                {
                    "zh-CN", //Chinese
                    "da-DK", //Danish
                    "nl-NL", //Dutch
                    "en-US", //English
                    "fi-FI", //Finnish
                    "fr-FR", //French
                    "de-AT", //German (AT)
                    "de-DE", //German
                    "hu-HU", //Hungarian
                    "it-IT", //Italian
                    "ja-JP", //Japanese
                    "ko-KR", //Korean
                    "nb-NO", //Norwegian
                    "pl-PL", //Polish
                    "pt-BR", //Portuguese (BR)
                    "pt-PT", //Portuguese PT
                    "ru-RU", //Russian
                    "es-ES", //Spanish
                    "sv-SE", //Swedish
                    "vi-VN" //Vietnamise
                };
            }
        }

        /// <inheritdoc/>
        public bool Unload()
        {
            // The appointment timer and the BLF cache timer are stopped first, then the presence
            // daemon; of the shown teardown paths, only Unload stops the daemon.
            StopAppointmentTimer();
            StopBlfCacheClearingTimer();
            StopPresenceDaemon();
            return true;
        }

        /// <inheritdoc/>
        public bool ValidateSettings()
        {
            return true;
        }

        /// <summary>
        /// Dispose worker, called from the public Dispose with isDisposing set to true.
        /// </summary>
        private void Dispose(bool isDisposing)
        {
            // Repeated Dispose calls return here, so the timers are stopped only once.
            if (_isDisposed)
                return;

            // The flag takes the value of isDisposing; a call with false would leave it unset, and
            // a later call would run the cleanup again.
            _isDisposed = isDisposing;

            // Errors while stopping the timers are swallowed so that Dispose never throws.
            try
            {
                StopAppointmentTimer();
                StopBlfCacheClearingTimer();
            }
            catch { }
        }

        /// <summary>
        /// Closes the Display and unloads the call handler.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The finalizer call is suppressed because the cleanup has already run.
            GC.SuppressFinalize(this);
        }

        private void OnWidthChanged(int value)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot cause a null invocation.
            EventHandler<Int32EventArgs> handler = WidthChanged;
            if (handler != null)
                handler(this, new Int32EventArgs(value));
        }

        #endregion

        #region Public methods.

        /// <summary>
        /// Load priority for the Presence Handle (instance of this class)
        /// </summary>
        public int LoadPriority
        {
            // A fixed priority of 10.
            get { return 10; }
        }

        /// <summary>
        /// Create a new ContextMenu for the Presence Handler
        /// </summary>
        private void CreateContextMenu()
        {
            // The menu is built once; later calls keep the existing menu, so the checked states
            // taken from _settings here are not re-read.
            if (_mnuContextBlf != null)
                return;

            _mnuContextBlf = new ContextMenuStripEx()
            {
                Renderer = new CustomMenuStripRenderer(ColorProfile.ActiveProfile)
            };
            _mnuContextBlf.ItemClicked += mnuContextBLF_ItemClicked;
            // Remove Tab is enabled or disabled on every opening, based on whether the tab that is
            // active at that moment can be deleted.
            _mnuContextBlf.Opening += (sender, e) => _mnuCtxRemoveTab.Enabled = _blfControl.IsTabDeletable(_blfControl.ActiveTab);
            _mnuCtxAddItem = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Add };
            _mnuCtxAlignItems = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Align };
            _mnuCtxSortAndAlignItems = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Align_Sort };
            // With no settings, Auto Align starts checked, whereas Single Line Tabs below starts
            // unchecked.
            _mnuCtxAutoAlignItems = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Align, CheckOnClick = true, Checked = _settings == null || _settings.AutoAlignItems };
            _mnuCtxAlignTop = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Up_blue };
            _mnuCtxAlignLeft = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Left_Blue };
            _mnuCtxAlignRight = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Right_Blue };
            _mnuCtxAlignBottom = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Down_blue };
            _mnuCtxAddTab = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Add };
            _mnuCtxRenameTab = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Edit };
            _mnuCtxRemoveTab = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Remove };
            _mnuCtxDetachAttachWindow = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Detach };
            _mnuCtxExportItems = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Export };
            _mnuCtxImportItems = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Import };
            _mnuCtxAddBackgroundImage = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Add };
            _mnuCtxClearBackgroundImage = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_Remove };
            _mnuCtxSingleLineTabs = new ToolStripMenuItem() { Image = Graphics.Graphics.BLF_16_LeftRight, CheckOnClick = true, Checked = _settings?.SingleLineTabs ?? false };

            // Separators split the menu into groups: adding items, aligning, moving by direction,
            // tabs, detaching the window, import and export, and the background image.
            _mnuContextBlf.Items.AddRange(new ToolStripItem[]
            {
                _mnuCtxAddItem,
                new ToolStripSeparator(),
                _mnuCtxAlignItems,
                _mnuCtxSortAndAlignItems,
                _mnuCtxAutoAlignItems,
                new ToolStripSeparator(),
                _mnuCtxAlignTop,
                _mnuCtxAlignLeft,
                _mnuCtxAlignRight,
                _mnuCtxAlignBottom,
                new ToolStripSeparator(),
                _mnuCtxAddTab,
                _mnuCtxRenameTab,
                _mnuCtxRemoveTab,
                _mnuCtxSingleLineTabs,
                new ToolStripSeparator(),
                _mnuCtxDetachAttachWindow,
                new ToolStripSeparator(),
                _mnuCtxImportItems,
                _mnuCtxExportItems,
                new ToolStripSeparator(),
                _mnuCtxAddBackgroundImage,
                _mnuCtxClearBackgroundImage
            });
        }


        /// <summary>
        /// Delegates to the device-list overload.
        /// </summary>
        private bool BlfItemCanDial(BLFItem<List<StatusData>> blfItem)
        {
            return BlfItemCanDial(blfItem.Devices);
        }

        /// <summary>
        /// Returns true at the first LyncPhone or TaskPhone device; an empty list gives false.
        /// </summary>
        private bool BlfItemCanDial(List<StatusData> status)
        {
            foreach (var data in status)
            {
                if (data.Status.DeviceType == StatusType.LyncPhone ||
                     data.Status.DeviceType == StatusType.TaskPhone)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the first LyncPhone device found decides the result, and only through call-handler
        /// support. For example, devices [TaskPhone, LyncPhone] lead to a check of
        /// DeviceActions.Forward; a list with no LyncPhone gives false.
        /// </summary>
        private bool BlfItemCanFwd(BLFItem<List<StatusData>> blfItem)
        {
            foreach (var data in blfItem.Devices)
            {
                if (data.Status.DeviceType == StatusType.LyncPhone)
                {
                    return CallHandlerSupportsAction(DeviceActions.Forward);
                }
            }
            return false;
        }

        /// <summary>
        /// True when Rainbow integration is present and any device identifier is an email address
        /// that is already in the Rainbow roster. Null Devices gives false.
        /// </summary>
        bool BlfItemCanSendRainbowMessage(BLFItem<List<StatusData>> blfItem)
        {
            if (_operatorEngine.HasRainbowIntegration())
            {
                if (blfItem.Devices != null)
                    foreach (var s in blfItem.Devices)
                        if (s.Identifier.IsEmail())
                            if (_operatorEngine.HasContactInRainbowRoster(s.Identifier))
                                return true;
            }
            return false;
        }

        /// <summary>
        /// True for the first email identifier that is neither in the roster nor already invited,
        /// so the menu offers an invite only when one can still be sent.
        /// </summary>
        bool BlfItemCanSendRainbowInvite(BLFItem<List<StatusData>> blfItem)
        {
            if (_operatorEngine.HasRainbowIntegration())
            {
                if (blfItem.Devices != null)
                    foreach (var s in blfItem.Devices)
                        if (s.Identifier.IsEmail())
                            if (!_operatorEngine.HasContactInRainbowRoster(s.Identifier))
                                if (!_operatorEngine.HasRainbowPendingInvite(s.Identifier))
                                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same rule as BlfItemCanFwd, but checks DeviceActions.ForwardToText.
        /// </summary>
        private bool BlfItemCanFwdToText(BLFItem<List<StatusData>> blfItem)
        {
            foreach (var data in blfItem.Devices)
            {
                if (data.Status.DeviceType == StatusType.LyncPhone)
                {
                    return CallHandlerSupportsAction(DeviceActions.ForwardToText);
                }
            }
            return false;
        }

        /// <summary>
        /// Same rule, but checks DeviceActions.DoNotDisturb.
        /// </summary>
        private bool BlfItemCanDnd(BLFItem<List<StatusData>> blfItem)
        {
            foreach (var data in blfItem.Devices)
            {
                if (data.Status.DeviceType == StatusType.LyncPhone)
                {
                    return CallHandlerSupportsAction(DeviceActions.DoNotDisturb);
                }
            }
            return false;
        }

        /// <summary>
        /// A null or empty device list means no action is supported.
        /// </summary>
        private bool CallHandlerSupportsAction(DeviceActions action)
        {
            if (_deviceInformation == null || _deviceInformation.Count <= 0)
                return false;
            // The action is treated as a flag: a device with Forward|DoNotDisturb matches a query
            // for DoNotDisturb because the AND is nonzero.
            return _deviceInformation.Any(d => (d.DeviceActions & action) > 0);
        }

        /// <summary>
        /// The menu is built for one item: Tag holds the item for the Opening handler, and the
        /// lambdas below capture it directly.
        /// </summary>
        private ContextMenuStrip CreateBLFItemContextMenu(BLFItem<List<StatusData>> blfItem)
        {
            var contextMenu = new ContextMenuStripEx()
            {
                RenderMode = ToolStripRenderMode.Professional,
                Renderer = new CustomMenuStripRenderer(ColorProfile.ActiveProfile),
                Name = blfItem.Name,
                Tag = blfItem
            };
            contextMenu.ItemClicked += mnuBLFItemContextMenu_ItemClicked;
            contextMenu.Opening += mnuBLFItemContextMenu_Opening;

            var mEdit = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.Edit"))
            {
                Name = MNU_BLFITEM_EDIT,
                Image = Graphics.Graphics.BLF_16_Edit
            };

            var mRemove = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.Remove"))
            {
                Name = MNU_BLFITEM_REMOVE,
                Image = Graphics.Graphics.BLF_16_Remove
            };

            var mDial = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.Dial"))
            {
                Name = MNU_BLFITEM_CALL,
                Image = Graphics.Graphics.BLF_16_Headset
            };
            // Message and Invite start hidden; only the Opening handler can show them, and only
            // when Rainbow integration is present.
            var mMessage = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.SendMessage"))
            {
                Name = MNU_BLFITEM_MSG,
                Image = Graphics.Graphics.BLF_16_Edit,
                Visible = false
            };
            var mInvite = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.Invite"))
            {
                Name = MNU_BLFITEM_INVITE,
                Image = Graphics.Graphics.BLF_16_Add,
                Visible = false
            };
            var mFwd = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.Fwd"))
            {
                Name = MNU_BLFITEM_FWD
            };
            var mFwdText = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.FwdToText"))
            {
                Name = MNU_BLFITEM_FWDTT,
            };
            var mDnd = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.Dnd"))
            {
                Name = MNU_BLFITEM_DND,
                Image = Graphics.Graphics.BLF_16_DND
            };

            var mMove = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.Move"))
            {
                Name = MNU_BLFITEM_MOVE,
                Image = Graphics.Graphics.BLF_16_Right_Blue
            };

            var defColor = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.DefaultColor"))
            {
                Name = MNU_BLFITEM_DEFCOLOR,
                CheckOnClick = true,
                Checked = blfItem.UseDefaultColor,
                Image = Graphics.Graphics.RevertToOriginalSettings_16x16
            };

            var mDeviceColor = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.DeviceColor"))
            {
                Name = MNU_BLFITEM_DEVCOLOR,
                Image = null,
            };
            var mTextColor = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.TextColor"))
            {
                Name = MNU_BLFITEM_TEXTCOLOR,
                Image = null,
            };
            var mColor = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.Color"))
            {
                Name = MNU_BLFITEM_COLOR,
                Image = Graphics.Graphics.ChangeIconColor2_16x16
            };
            // The menu is hidden before the color dialog opens. A chosen color is applied, the
            // default color is switched off, and the Default Color entry is unchecked so it
            // matches the item. A cancelled dialog changes nothing.
            mColor.DropDownItemClicked += (sender, args) =>
            {
                contextMenu.Hide();
                // This searches the top level only, which is where the Default Color item is
                // added.
                var item = contextMenu.Items.Find(MNU_BLFITEM_DEFCOLOR, false);
                var menuItem = item.FirstOrDefault() as ToolStripMenuItem;
                switch (args.ClickedItem.Name)
                {
                    case MNU_BLFITEM_DEVCOLOR:
                        // The variable declared in this case is also used by the text-color case,
                        // because C# gives all switch sections one shared scope.
                        Color color;
                        if (SelectColor(blfItem.DeviceColor, out color))
                        {
                            blfItem.DeviceColor = color;
                            blfItem.UseDefaultColor = false;
                            if (menuItem != null)
                                menuItem.Checked = false;
                        }

                        break;
                    case MNU_BLFITEM_TEXTCOLOR:
                        if (SelectColor(blfItem.TextColor, out color))
                        {
                            blfItem.TextColor = color;
                            blfItem.UseDefaultColor = false;
                            if (menuItem != null)
                                menuItem.Checked = false;
                        }

                        break;
                }
            };
            // The Lock text and icon are fixed from IsLockedToPosition when the menu is built, so
            // they stay as built until the menu is created again.
            var mLock = new ToolStripMenuItem(_generalResources.GetString("ContextMenu.BLFItem.Lock"))
            {
                Name = MNU_BLFITEM_LOCKED,
                Image = blfItem.IsLockedToPosition ? Graphics.Graphics.BLF_16_Locked : Graphics.Graphics.BLF_16_Unlocked,
                Text = blfItem.IsLockedToPosition ? _generalResources.GetString("ContextMenu.BLFItem.Unlock") : _generalResources.GetString("ContextMenu.BLFItem.Lock")
            };
            // This flag records whether the last group added any entry, so a separator follows
            // only groups that are not empty.
            var separator = false;
            contextMenu.Items.AddRange(new ToolStripItem[]
            {
                mEdit,
                mRemove,
                new ToolStripSeparator(),
                
            });

            contextMenu.Items.AddRange(new ToolStripItem[] { mMove });
            // Each Move submenu entry carries its target tab id in Tag, which the Opening handler
            // sets.
            mMove.DropDownItemClicked += (sender, args) => Move(blfItem, args.ClickedItem.Tag.ToString());

            if (BlfItemCanDial(blfItem))
            {
                contextMenu.Items.AddRange(new ToolStripItem[]
                {
                    mDial,
                    new ToolStripSeparator(),
                });

                // Endpoints appear as submenu entries only when the item has more than one phone
                // device. The default endpoint is shown checked; with a single phone device the
                // Dial entry has no submenu.
                var phoneEndpoints = blfItem.Devices.Where(x => IsPhoneDevice(x.Status.DeviceType)).ToList();
                if (phoneEndpoints.Count > 1)
                {
                    foreach (var endpoint in phoneEndpoints)
                    {
                        var endpointMenuItem = new ToolStripMenuItem(endpoint.Identifier);
                        if (endpoint.IsDefault)
                            endpointMenuItem.CheckState = CheckState.Checked;
                        mDial.DropDownItems.Add(endpointMenuItem);
                    }
                }

                // Dials the identifier shown on the clicked endpoint entry. A click on Dial itself
                // goes through the menu's ItemClicked handler instead.
                mDial.DropDownItemClicked += (sender, args) => Dial(args.ClickedItem.Text);
            }

            // These are always added; their visibility is decided in the Opening handler.
            contextMenu.Items.Add(mMessage);
            contextMenu.Items.Add(mInvite);
            if (BlfItemCanFwd(blfItem))
            {
                contextMenu.Items.Add(mFwd);
                separator = true;
            }
            if (BlfItemCanFwdToText(blfItem))
            {
                contextMenu.Items.Add(mFwdText);
                separator = true;
            }
            // For example, if Forward is supported but Forward To Text is not, the order is Fwd,
            // then a separator, then the DND check.
            if (separator)
            {
                contextMenu.Items.Add(new ToolStripSeparator());
                separator = false;
            }
            if (BlfItemCanDnd(blfItem))
            {
                contextMenu.Items.Add(mDnd);
                separator = true;
            }
            // A separator after DND is added only if DND was added, because the flag was reset
            // above.
            if (separator)
            {
                contextMenu.Items.Add(new ToolStripSeparator());
            }

            mColor.DropDownItems.AddRange(new ToolStripItem[]
            {
                mDeviceColor,
                mTextColor
            });

            contextMenu.Items.AddRange(new ToolStripItem[]
            {
                defColor,
                mColor
            });

            contextMenu.Items.Add(new ToolStripSeparator());
            contextMenu.Items.Add(mLock);

            return contextMenu;
        }

        /// <summary>
        /// Runs on every opening, so the Move targets and the Rainbow entries reflect the current
        /// tabs and roster rather than their state when the menu was built.
        /// </summary>
        private void mnuBLFItemContextMenu_Opening(object sender, CancelEventArgs e)
        {
            var contextMenu = (ContextMenuStripEx)sender;
            var blfItem = (BLFItem<List<StatusData>>)contextMenu.Tag;
            var tabMapping = _blfControl.GetTabsData();
            // The active tab is treated as the item's source tab and is left out of the Move
            // targets.
            string sourceTab = _blfControl.ActiveTabId;

            var toolStripDev = contextMenu.Items.Find(MNU_BLFITEM_MOVE, true).FirstOrDefault();

            var toolStripMsg = contextMenu.Items.Find(MNU_BLFITEM_MSG, true).FirstOrDefault();
            var toolStripInv = contextMenu.Items.Find(MNU_BLFITEM_INVITE, true).FirstOrDefault();
            // Without Rainbow integration the entries are not touched, so they stay hidden.
            if (_operatorEngine.HasRainbowIntegration())
            {
                if (toolStripMsg is ToolStripMenuItem)
                    toolStripMsg.Visible = BlfItemCanSendRainbowMessage(blfItem);
                if (toolStripInv is ToolStripMenuItem)
                    toolStripInv.Visible = BlfItemCanSendRainbowInvite(blfItem);
            }
            if (toolStripDev is ToolStripMenuItem)
            {
                var menuItem = (ToolStripMenuItem)toolStripDev;
                // Create the menu items on the opening event to ensure that the Move option is always up to date.
                menuItem.DropDownItems.Clear();
                // For example, with tabs A, B and C and B active, the submenu lists A and C. With
                // a single tab, the Move entry is hidden.
                if (tabMapping.Length > 1)
                {
                    foreach (var tab in tabMapping)
                    {
                        if (tab.TabID == sourceTab)
                            continue;
                        var tabMenu = new ToolStripMenuItem(tab.TabText)
                        {
                            Tag = tab.TabID,
                        };
                        menuItem.DropDownItems.Add(tabMenu);
                    }
                }
                toolStripDev.Visible = tabMapping.Length > 1;
            }
        }

        /// <summary>
        /// The item is removed before its tab id changes. Its menu is rebuilt so the new menu's
        /// lambdas refer to the moved item. It is marked as moved and placed at a free spot in the
        /// target tab, searched from its current location and size. Only then is it added to that
        /// tab.
        /// </summary>
        private void Move(BLFItem<List<StatusData>> blfItem, string tabId)
        {
            _blfControl.RemoveDevice(blfItem);
            blfItem.TabIdentifier = tabId;
            blfItem.ContextMenuStrip = CreateBLFItemContextMenu(blfItem);
            blfItem.IsMoved = true;
            blfItem.Location = GetFreeItemLocation(blfItem.Location, blfItem.Size, tabId);
            _blfControl.AddDeviceToTab(blfItem, tabId);
        }

        private bool IsPhoneDevice(StatusType deviceType)
        {
            // This is the same phone-type test that BlfItemCanDial applies to each device.
            return deviceType == StatusType.LyncPhone || deviceType == StatusType.TaskPhone;
        }

        #endregion
    }
}

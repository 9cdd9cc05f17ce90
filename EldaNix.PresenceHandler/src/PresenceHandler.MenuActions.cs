/*
 * Handles the clicks on the presence (BLF) panel's two context menus and runs the dialogs and
 * window moves they start. The panel menu acts on the whole control: it aligns items, moves tabs,
 * adds, renames and removes tabs, sets tab background images, imports and exports items, and
 * detaches or attaches the panel. The item menu finds the clicked BLFItem in the menu strip's Tag
 * and sends it to a call, edit, lock, invite, remove, state or colour action. Detach and attach
 * share _settings.DetachedWindow, the one _detachedDialog instance and the menu text that switches
 * between the two. The detached window's size, state and location are written back to _settings as
 * the user moves it, and read again the next time it opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Windows.Forms.BLF;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using EldaNix.Windows.Forms.Dialogs;
using EldaNix.PresenceHandler.Dialogs;
using EldaNix.PresenceHandler.Extensions;
using System.Xml.Linq;

namespace EldaNix.PresenceHandler
{
    // ReSharper disable once IdentifierTypo
    public partial class PresenceHandler : IPresenceHandler
    {
        #region Private Event Handlers

        /// <summary>
        /// Runs the panel context menu entry that was clicked, matching it by reference against the
        /// menu item fields. An exception from any entry is written to the operator log, so a
        /// failing entry never escapes the event.
        /// </summary>
        private void mnuContextBLF_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                var menuItem = e.ClickedItem;

                DebugOutput("mnuContextBLF_ItemClicked()::Menu is {0}", menuItem);
                // Closed before the entry acts, as a menu is: a dialog the entry opens would
                // otherwise keep it on screen (the menu closes itself only after the handler).
                _mnuContextBlf.Close();

                // Only one branch runs per click; an item that matches no field does nothing.
                if (menuItem == _mnuCtxAddItem)
                {
                    ShowItemDialog();

                }
                else if (menuItem == _mnuCtxAlignItems)
                {
                    _blfControl.AlignDevicesToGrid();

                }
                else if (menuItem == _mnuCtxSortAndAlignItems)
                {
                    _blfControl.SortAndAlignDevicesToGrid();

                }
                else if (menuItem == _mnuCtxAutoAlignItems)
                {
                    // The new value is the inverse of the item's current check mark, and it is
                    // written to both the control and settings so the two agree.
                    _blfControl.AutoAlign = !_mnuCtxAutoAlignItems.Checked;
                    _settings.AutoAlignItems = _blfControl.AutoAlign;

                }
                else if (menuItem == _mnuCtxAlignTop)
                {
                    // Each alignment branch re-applies the active colour profile after the tab
                    // alignment changes, so the tabs are drawn again in the current colours.
                    _blfControl.TabAlignment = BLFTabAlignment.Top;
                    _blfControl.ColorProfileChanged(EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile);

                }
                else if (menuItem == _mnuCtxAlignLeft)
                {
                    _blfControl.TabAlignment = BLFTabAlignment.Left;
                    _blfControl.ColorProfileChanged(EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile);

                }
                else if (menuItem == _mnuCtxAlignRight)
                {
                    _blfControl.TabAlignment = BLFTabAlignment.Right;
                    _blfControl.ColorProfileChanged(EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile);

                }
                else if (menuItem == _mnuCtxAlignBottom)
                {
                    _blfControl.TabAlignment = BLFTabAlignment.Bottom;
                    _blfControl.ColorProfileChanged(EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile);

                }
                else if (menuItem == _mnuCtxAddTab)
                {
                    ShowAddTabDialog();

                }
                else if (menuItem == _mnuCtxRenameTab)
                {
                    ShowRenameTabDialog();

                }
                else if (menuItem == _mnuCtxRemoveTab)
                {
                    // A tab the control reports as not deletable is left alone, with no prompt
                    // shown.
                    if (!_blfControl.IsTabDeletable(_blfControl.ActiveTab))
                    {
                        return;
                    }
                    if (PromptRemovalOfTab(_blfControl.ActiveTab))
                    {
                        // The audit entry is written before RemoveTab, while ActiveTab still
                        // refers to the tab being removed, so its Text is the removed tab's name.
                        _operatorEngine.Audit(new AuditInfo
                        {
                            Context = AuditContext,
                            Type = AuditType.EventLog,
                            Info = "Tab removed",
                            Details = _blfControl.ActiveTab.Text
                        });

                        _blfControl.RemoveTab(_blfControl.ActiveTab);
                    }

                }
                else if (menuItem == _mnuCtxDetachAttachWindow)
                {
                    // The settings flag decides the direction: attached panels detach, detached
                    // panels attach again with their tooltips rebuilt.
                    if (_settings.DetachedWindow)
                    {
                        AttachBlfWindow(true);
                    }
                    else
                    {
                        DetachBlfWindow();
                    }


                }
                else if (menuItem == _mnuCtxImportItems)
                {
                    ShowImportItemsDialog();

                }
                else if (menuItem == _mnuCtxExportItems)
                {
                    // The export XML is built before the dialog opens; ShowExportItemsDialog
                    // returns at once when the control has no items.
                    ShowExportItemsDialog(SaveBLFDevices(true));

                }
                else if (menuItem == _mnuCtxAddBackgroundImage)
                {
                    var image = ShowSelectImageDialog(out var imagePath);

                    // A cancelled or unreadable image gives null, and then neither the tab nor the
                    // stored settings change.
                    if (image != null)
                    {
                        var tabId = _blfControl.ActiveTabId;

                        ApplyBackgroundImage(image, tabId);

                        // The chosen file path is stored with the tab id, so the image is kept by
                        // path and not by its pixels.
                        SaveTabBackgroundImage(new TabBackgroundImageInfo
                        {
                            ImagePath = imagePath,
                            TabIdentifier = tabId
                        });
                    }
                }
                else if (menuItem == _mnuCtxClearBackgroundImage)
                {
                    var tabId = _blfControl.ActiveTabId;

                    // Clearing passes a null image and saves the tab's entry with no image path
                    // set.
                    ApplyBackgroundImage(null, tabId);

                    SaveTabBackgroundImage(new TabBackgroundImageInfo
                    {
                        TabIdentifier = tabId
                    });
                }
                else if (menuItem == _mnuCtxSingleLineTabs)
                {
                    // As with auto-align, the new value is the inverse of the current check mark,
                    // kept in settings and pushed to the control.
                    _settings.SingleLineTabs = !_mnuCtxSingleLineTabs.Checked;
                    _blfControl.SetSingleLineTab(_settings.SingleLineTabs);
                }
            }
            catch (Exception ex)
            {
                _operatorEngine.WriteToLog(ex.ToString());
            }
        }

        /// <summary>
        /// Sets or clears a tab's background image. An empty tab id, a tab the control does not
        /// find, or a tab whose attached control is not a TabControlPanel are all ignored. Passing
        /// null removes the image, and any image is centred on the panel.
        /// </summary>
        private void ApplyBackgroundImage(Image image, string tabId)
        {
            if (!string.IsNullOrEmpty(tabId))
            {
                var item = _blfControl.GetTab(tabId);

                if (item?.AttachedControl is TabControlPanel panel)
                {
                    panel.Style.BackgroundImage = image;
                    panel.Style.BackgroundImagePosition = eBackgroundImagePosition.Center;
                }
            }
        }

        // ReSharper disable once InconsistentNaming
        private void mnuBLFItemContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only ToolStripMenuItem entries carry an action name; any other kind of item is
            // ignored.
            if (!(e.ClickedItem is ToolStripMenuItem clickedMenuItem))
            {
                // Shouldn't happen, usually..........
                return;
            }

            // The item menu is shared by every BLF item, so the item it was opened for is read
            // from the strip's Tag.
            var menuStrip = sender as ContextMenuStrip;

            if (!(menuStrip?.Tag is BLFItem<List<StatusData>> blfItem) || blfItem.Devices == null)
            {
                // All our BLF context menu handlers require a BLFItem and an associated IContactDetail for it to do anything
                return;
            }

            // Every other entry hides the strip before acting, so a dialog it opens is not drawn
            // under the menu.
            if (clickedMenuItem.Name != MNU_BLFITEM_DEFCOLOR)
            {
                // Only the default color menu can stay open when clicked, all others make like a menu and close after use
                menuStrip.Hide();
            }

            // Entries are matched by Name against the MNU_BLFITEM constants; a name that matches
            // none does nothing.
            switch (clickedMenuItem.Name)
            {
                case MNU_BLFITEM_CALL:
                {
                    HandleBlfItemAction(blfItem);
                    break;
                }
                case MNU_BLFITEM_EDIT:
                {
                    ShowItemDialog(blfItem);
                    break;
                }
                case MNU_BLFITEM_LOCKED:
                {
                    SwapItemLockedState(blfItem, clickedMenuItem);
                    break;
                }
                case MNU_BLFITEM_INVITE:
                {
                    ShowInviteDialog(blfItem);
                    break;
                }
                case MNU_BLFITEM_REMOVE:
                {
                    ShowRemoveItemDialog(blfItem);
                    break;
                }
                case MNU_BLFITEM_DND:
                {
                    // DND, forward and forward-to-text all go through ShowSetItemStateDialog, told
                    // apart only by the DeviceActions value.
                    ShowSetItemStateDialog(blfItem, DeviceActions.SetDnd);
                    break;
                }
                case MNU_BLFITEM_MSG:
                {
                    ShowSendMessageDialog(blfItem);
                    break;
                }
                case MNU_BLFITEM_FWD:
                {
                    ShowSetItemStateDialog(blfItem, DeviceActions.SetCallForward);
                    break;
                }
                case MNU_BLFITEM_DEFCOLOR:
                {
                    // This menu item remains open after click, it is an apply/remove style menu
                    SwapItemDefaultColorState(blfItem, clickedMenuItem);
                    break;
                }
                case MNU_BLFITEM_FWDTT:
                {
                    ShowSetItemStateDialog(blfItem, DeviceActions.SetCallForwardTellUser);
                    break;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Opens the standard colour dialog on currentColor, with the user's saved custom colours.
        /// On OK it returns true, gives the picked colour and saves the custom colours again, so
        /// colours added in the dialog are offered next time. On cancel it returns false and
        /// selectedColor is just currentColor.
        /// </summary>
        private bool SelectColor(Color currentColor, out Color selectedColor)
        {
            var dialog = new ColorDialog
            {
                AnyColor = true,
                AllowFullOpen = true,
                FullOpen = false,
                SolidColorOnly = false,
                ShowHelp = false,
                Color = currentColor,
                CustomColors = _settings.CustomColors.ToArray()
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                selectedColor = dialog.Color;
                _settings.CustomColors = dialog.CustomColors.ToList();

                return true;
            }

            selectedColor = currentColor;

            return false;
        }

        /// <summary>
        /// Order matters: the flag and menu text change first, then the control is unregistered
        /// from the main window, and only then is it shown in the detached dialog.
        /// </summary>
        private void DetachBlfWindow()
        {
            DebugOutput("DetachBlfWindow()");
            _settings.DetachedWindow = true;
            _mnuCtxDetachAttachWindow.Text = _generalResources.GetString("ContextMenu.BLF.AttachWindow");
            UnRegisterBLFControlWindow(false);
            ShowDetachedDialog();
        }

        /// <summary>
        /// Undoes DetachBlfWindow: it clears the flag, puts back the detach text, registers the
        /// control with the main window again and closes the detached dialog. Tooltips are rebuilt
        /// only when asked; both the menu and the dialog's Attach event ask.
        /// </summary>
        private void AttachBlfWindow(bool rebuildTooltips = false)
        {
            DebugOutput("AttachBlfWindow()");
            _settings.DetachedWindow = false;
            _mnuCtxDetachAttachWindow.Text = _generalResources.GetString("ContextMenu.BLF.DetachWindow");

            RegisterBLFControlWindow(true);
            CloseDetachedDialog();

            if (rebuildTooltips)
            {
                RebuildToolTips();
            }
        }

        /// <summary>
        /// Calls SetupToolTip first, then gives every BLF item its Description as tooltip text
        /// again.
        /// </summary>
        private void RebuildToolTips()
        {
            SetupToolTip();

            foreach (var blfItem in _blfControl.BlfItems)
            {
                _toolTip.SetToolTip(blfItem, blfItem.Description);
            }
        }

        /// <summary>
        /// Creates the detached dialog once and reuses it while it exists; the size, state, event
        /// handlers and tooltips are set up only on creation, and later calls just show it again.
        /// </summary>
        private void ShowDetachedDialog()
        {
            _settings.DetachedWindow = true;

            if (_detachedDialog == null)
            {
                DebugOutput("ShowDetachedDialog: Setting up new dialog...");

                _detachedDialog = new DetachedDialog
                {
                    StartPosition = FormStartPosition.Manual,
                    Text = _generalResources.GetString("BLFDialog.Caption"),
                    BlfControl = _blfControl
                };

                // Location is worked out before Size is set below, so GetDetachedLocation sees the
                // dialog's size as it was constructed.
                _detachedDialog.Location = GetDetachedLocation();

                // No stored size gives half the main form's width at its full height, so a
                // 1200x800 main form gives 600x800. A stored size that does not pass
                // IsBiggerOrEqualTo against the dialog's minimum is replaced by that minimum.
                _detachedDialog.Size = _settings.DetachedWindowSize == Size.Empty
                    ? new Size(_owningForm.Width / 2, _owningForm.Height)
                    : _settings.DetachedWindowSize.IsBiggerOrEqualTo(_detachedDialog.MinimumSize)
                        ? _settings.DetachedWindowSize
                        : _detachedDialog.MinimumSize;

                // A window saved as minimized opens in Normal state, so the dialog does not start
                // hidden in the taskbar.
                _detachedDialog.WindowState = _settings.DetachedWindowState == FormWindowState.Minimized
                    ? FormWindowState.Normal
                    : _settings.DetachedWindowState;

                DebugOutput("ShowDetachedDialog: Size:{0}", _detachedDialog.Size);
                DebugOutput("ShowDetachedDialog: Location:{0}", _detachedDialog.Location);
                DebugOutput("ShowDetachedDialog: State:{0}", _detachedDialog.WindowState);

                // Only Normal and Maximized states are written back. Maximizing stores the state
                // but not the size, so the last normal size is kept for restoring. Minimized
                // changes are not saved.
                _detachedDialog.SizeChanged += (sender, args) =>
                {
                    DebugOutput("ShowDetachedDialog: SizeChanged: {0}, state is {1}", _detachedDialog.Size, _detachedDialog.WindowState);

                    switch (_detachedDialog.WindowState)
                    {
                        case FormWindowState.Normal:
                            _settings.DetachedWindowSize = _detachedDialog.Size;
                            _settings.DetachedWindowState = _detachedDialog.WindowState;
                            break;

                        case FormWindowState.Maximized:
                            _settings.DetachedWindowState = _detachedDialog.WindowState;
                            break;
                    }
                };

                // Location is saved only in Normal state, and only when it falls on a screen's
                // working area, so a window moved off every screen does not overwrite the stored
                // position.
                _detachedDialog.LocationChanged += (sender, args) =>
                {
                    switch (_detachedDialog.WindowState)
                    {
                        case FormWindowState.Normal:
                            if (LocationIsValid(_detachedDialog.Location))
                            {
                                _settings.DetachedWindowLocation = _detachedDialog.Location;
                            }

                            break;
                    }
                };

                // The dialog's own Attach request goes through the same path as the menu, with
                // tooltips rebuilt.
                _detachedDialog.Attach += (sender, args) => AttachBlfWindow(true);

                RebuildToolTips();
            }

            _detachedDialog.Show();
        }

        /// <summary>
        /// Uses the stored location when there is one and it lies on a screen's working area. With
        /// no stored location it places the dialog beside the main form through GetStartUpLocation;
        /// a stored location that no longer lies on any screen gives a fixed offset on the main
        /// form's screen.
        /// </summary>
        private Point GetDetachedLocation()
        {
            if (_settings.DetachedWindowLocation == Point.Empty)
            {
                DebugOutput("GetDetachedLocation()::No location in store, defaulting...");

                return GetStartUpLocation(_detachedDialog.Size);
            }

            if (LocationIsValid(_settings.DetachedWindowLocation))
            {
                DebugOutput("GetDetachedLocation()::{0} is a valid location...", _settings.DetachedWindowLocation);

                return _settings.DetachedWindowLocation;
            }

            DebugOutput("GetDetachedLocation()::Setting default location");

            return GetStartUpLocation(Size.Empty, true);
        }

        /// <summary>
        /// Only a visible dialog is closed and dropped; a dialog that is not visible is kept, and
        /// ShowDetachedDialog shows that same one again.
        /// </summary>
        private void CloseDetachedDialog()
        {
            if (_detachedDialog != null && _detachedDialog.Visible)
            {
                DebugOutput("CloseDetachedDialog: Closing dialog...");
                _detachedDialog.CloseDialog();
                _detachedDialog = null;
            }
        }

        /// <summary>
        /// A location counts as valid when a zero-size rectangle at that point intersects the
        /// working area of any connected screen.
        /// </summary>
        private bool LocationIsValid(Point location)
        {
            return Screen.AllScreens.Any(screen => screen.WorkingArea.IntersectsWith(new Rectangle(location, Size.Empty)));
        }

        /// <summary>
        /// Picks where the detached dialog first opens. With setDefault it is 100 pixels right and
        /// down from the working area origin of the main form's screen: a working area at (1920,0)
        /// gives (2020,100). When the main form and dialog widths together exceed that working area
        /// (1200 + 800 = 2000 &gt; 1920), it uses the top-left of another screen if one exists, or
        /// else the absolute point (100,100). Otherwise the dialog goes against the main form's
        /// right edge at the same top: a form at (50,40) with width 1000 gives (1050,40).
        /// </summary>
        private Point GetStartUpLocation(Size wndSize, bool setDefault = false)
        {
            var allScreens = Screen.AllScreens;
            var activeScreen = Screen.FromControl(_owningForm);
            var defaultLocation = new Point(100, 100);

            DebugOutput("DetachedDialog::GetStartUpLocation, got {0} screen(s)", allScreens.Length);

            if (setDefault)
            {
                return new Point(activeScreen.WorkingArea.X + 100, activeScreen.WorkingArea.Y + 100);

            }
            if (_owningForm.Width + wndSize.Width > activeScreen.WorkingArea.Width)
            {
                // No space, is there more than one monitor, if so return the first that is not the one EE is on
                if (allScreens.Length > 1)
                {
                    // Screen order decides which other monitor is used when more than two are
                    // connected: the first one that is not the active screen.
                    var screen = allScreens.FirstOrDefault(x => !x.Equals(activeScreen));

                    if (screen != null)
                    {
                        return new Point(screen.WorkingArea.X, screen.WorkingArea.Y);
                    }
                }

                // Otherwise fall back to a fixed default location
                DebugOutput("DetachedDialog::GetStartUpLocation, setting default:: {0}", defaultLocation);

                return defaultLocation;
            }

            // Start location alongside EE
            DebugOutput("DetachedDialog::GetStartUpLocation, aligning with EE...");

            return new Point(_owningForm.Location.X + _owningForm.Width, _owningForm.Location.Y);
        }

        private void Dial(string number)
        {
            // The out result of the call is discarded, so this overload gives no feedback.
            _operatorEngine.ExternalMakeCall(number, true, out _);
        }

        /// <summary>
        /// Calls the item's default voice or mobile device: only the first device that is both of a
        /// voice type and marked IsDefault is dialled. An item with no such device places no call.
        /// </summary>
        private void Dial(BLFItem<List<StatusData>> blfItem)
        {
            foreach (var device in blfItem.Devices)
            {
                if ((device.Status.DeviceType == StatusType.Voice || device.Status.DeviceType == StatusType.VoiceMobile) && device.IsDefault)
                {
                    _operatorEngine.ExternalMakeCall(device.Identifier, true, out _);

                    break;
                }
            }
        }

        #region Item Lock/Favourite/Color setters

        /// <summary>
        /// Flips the item's lock and updates the menu entry to show the action the next click will
        /// do: a locked item shows the locked image with the Unlock text, and an unlocked one the
        /// reverse.
        /// </summary>
        private void SwapItemLockedState(BLFItem<List<StatusData>> blfItem, ToolStripMenuItem menuItem)
        {
            blfItem.IsLockedToPosition = !blfItem.IsLockedToPosition;

            menuItem.Image = blfItem.IsLockedToPosition
                ? Graphics.Graphics.BLF_16_Locked
                : Graphics.Graphics.BLF_16_Unlocked;

            menuItem.Text = blfItem.IsLockedToPosition
                ? _generalResources.GetString("ContextMenu.BLFItem.Unlock")
                : _generalResources.GetString("ContextMenu.BLFItem.Lock");
        }

        /// <summary>
        /// Flips whether the item uses the default colour; this entry keeps the item menu open, so
        /// it can be clicked on and off again.
        /// </summary>
        private void SwapItemDefaultColorState(BLFItem<List<StatusData>> blfItem, ToolStripMenuItem menuItem)
        {
            blfItem.UseDefaultColor = !blfItem.UseDefaultColor;
        }

        #endregion
        #region BLF Tab/Item dialogs

        /// <summary>
        /// Shows the add tab dialog.
        /// </summary>
        private void ShowAddTabDialog()
        {
            try
            {
                var icon = GetThemeImage("Information64", string.Empty);

                using (var dialog = new InputDialog(_generalResources.GetString("BLFAddTabDialog.Message"), string.Empty, string.Empty, icon))
                {
                    dialog.Text = _generalResources.GetString("BLFAddTabDialog.Caption");
                    dialog.OKButtonText = _generalResources.GetString("Button.OK");
                    dialog.CancelButtonText = _generalResources.GetString("Button.Cancel");
                    dialog.StartPosition = FormStartPosition.CenterParent;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        var tabName = dialog.ToString();

                        if (string.IsNullOrWhiteSpace(tabName))
                        {
                            return;
                        }

                        _operatorEngine.Audit(new AuditInfo
                        {
                            Context = AuditContext,
                            Type = AuditType.AdministrativeEvent,
                            Info = "Tab added",
                            Details = tabName
                        });

                        _blfControl.AddNewTab(tabName);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugOutput(ex.ToString());
            }
        }

        /// <summary>
        /// Writes the given XML as UTF-8 to a file the user picks, with BLFItems.blf as the
        /// suggested name in the Personal folder. When the control has no items nothing is shown.
        /// Errors during saving appear in a message box, and the stream is closed in finally
        /// whether the write worked or not.
        /// </summary>
        private void ShowExportItemsDialog(string xml)
        {
            if (_blfControl.BlfItems.Count <= 0)
            {
                return;
            }

            Stream stream = null;

            try
            {
                using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
                {
                    saveFileDialog.RestoreDirectory = true;
                    saveFileDialog.FileName = "BLFItems.blf";
                    saveFileDialog.Filter = "Blf files(*.blf)|*blf";
                    saveFileDialog.FilterIndex = 1;
                    saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        stream = saveFileDialog.OpenFile();

                        if (stream != null)
                        {
                            var bytes = Encoding.UTF8.GetBytes(xml);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MsgBox.Show(e.Message, "!!Error!!", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                stream?.Close();
            }
        }

        /// <summary>
        /// Returns the picked image, or null when the user cancels, the extension is not one of the
        /// five listed (checked in lower case), or reading fails, since any exception is swallowed.
        /// imagePath may already be set when null comes back, so callers should go by the returned
        /// image.
        /// </summary>
        private Image ShowSelectImageDialog(out string imagePath)
        {
            imagePath = string.Empty;

            using (var saveFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.Filter = "Image files(*.png;*.jpg;*.jpeg;*.bmp;*.gif)|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                saveFileDialog.CheckFileExists = true;
                saveFileDialog.Multiselect = false;
                saveFileDialog.ShowHelp = false;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        using (var stream = saveFileDialog.OpenFile())
                        {
                            imagePath = saveFileDialog.FileName;

                            if (!string.IsNullOrEmpty(imagePath))
                            {
                                var extn = Path.GetExtension(imagePath);

                                if (!string.IsNullOrEmpty(extn))
                                {
                                    switch (extn.ToLower())
                                    {
                                        case ".png":
                                        case ".jpg":
                                        case ".jpeg":
                                        case ".bmp":
                                        case ".gif":
                                            // The file is copied into memory before
                                            // Image.FromStream because a GDI+ image needs its
                                            // source stream open for as long as it lives, and the
                                            // file stream is disposed when the using block ends.
                                            // The copy also leaves the file itself free.
                                            var memory = new MemoryStream();
                                            stream.CopyTo(memory);
                                            memory.Position = 0;
                                            return Image.FromStream(memory);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the whole chosen file into memory, decodes it as UTF-8 and sends it to one of two
        /// loaders. An empty file does nothing. Errors appear in a message box, and the stream is
        /// always closed in finally.
        /// </summary>
        private void ShowImportItemsDialog()
        {
            Stream stream = null;

            try
            {
                using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    openFileDialog.RestoreDirectory = true;
                    openFileDialog.FileName = "BLFItems.blf";
                    openFileDialog.Filter = "Blf files(*.blf)|*blf";
                    openFileDialog.FilterIndex = 1;
                    openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        stream = openFileDialog.OpenFile();

                        if (stream.Length > 0)
                        {
                            var bytes = new byte[stream.Length];
                            var totalBytes = bytes.Length;
                            const int chunkSize = 4096;
                            var bytesToRead = chunkSize > totalBytes ? totalBytes : chunkSize;
                            var totalBytesRead = 0;

                            // Reads at most 4096 bytes at a time until the file length is covered:
                            // a 10000-byte file takes reads of 4096, 4096 and 1808. A read that
                            // returns no bytes ends the loop early and leaves the rest of the
                            // buffer zero.
                            while (totalBytes > 0)
                            {
                                var bytesRead = stream.Read(bytes, totalBytesRead, bytesToRead < totalBytes ? bytesToRead : totalBytes);

                                if (bytesRead <= 0)
                                {
                                    break;
                                }

                                totalBytesRead += bytesRead;
                                totalBytes -= bytesRead;
                            }

                            var xmlStr = Encoding.UTF8.GetString(bytes);

                            // Content with a StatusDataArray element is taken as the legacy device
                            // format; anything else goes to the current BLF item loader.
                            if (xmlStr.Contains("<StatusDataArray"))
                            {
                                LoadLegacyDevicesFromFile(xmlStr);
                            }
                            else
                            {
                                LoadBlfItemsFromFile(xmlStr);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MsgBox.Show(e.Message, "!!Error!!", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                stream?.Close();
            }
        }

        /// <summary>
        /// Shows the rename tab dialog.
        /// </summary>
        private void ShowRenameTabDialog()
        {
            // Any exception in renaming is swallowed, so a failed rename leaves the tab as it was
            // with no message.
            try
            {
                using (var dialog = new InputDialog(_generalResources.GetString("BLFRenameTabDialog.Message"), string.Empty, string.Empty, GetThemeImage("Information64", string.Empty)))
                {
                    // The active tab's Tag holds its id as a string; the same id is used to read
                    // the current name as the default value and to write the new one.
                    var tabId = _blfControl.ActiveTab.Tag as string;

                    dialog.DefaultValue = _blfControl.GetTabText(tabId);
                    dialog.Text = _generalResources.GetString("BLFRenameTabDialog.Caption");
                    dialog.OKButtonText = _generalResources.GetString("Button.OK");
                    dialog.CancelButtonText = _generalResources.GetString("Button.Cancel");
                    dialog.StartPosition = FormStartPosition.CenterParent;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        var tabName = dialog.ToString();

                        // A blank or whitespace-only name leaves the tab unchanged; a valid one is
                        // audited as a configuration change before SetTabText.
                        if (string.IsNullOrWhiteSpace(tabName))
                        {
                            return;
                        }
                        _operatorEngine.Audit(new AuditInfo
                        {
                            Context = AuditContext,
                            Type = AuditType.ApplicationConfigurationChange,
                            Info = "Tab renamed",
                            Details = tabName
                        });

                        _blfControl.SetTabText(tabId, tabName);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the remove BLF item dialog.
        /// </summary>
        private void ShowRemoveItemDialog(BLFItem<List<StatusData>> blfItem)
        {
            // Asks for confirmation with the item's Description in the message. The default button
            // is Cancel (Button2), so pressing Enter keeps the item, and only OK calls
            // RemoveBLFItem.
            try
            {
                var text = string.Format(_generalResources.GetString("BLFRemoveItemDialog.Message"), blfItem.Description);

                if (MsgBox.Show(text,
                        _generalResources.GetString("BLFRemoveItemDialog.Caption"),
                        _generalResources.GetString("Button.OK"),
                        _generalResources.GetString("Button.Cancel"),
                        string.Empty,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    RemoveBLFItem(blfItem);
                }
            }
            catch
            {
            }
        }

        private void ShowSetItemStateDialog(BLFItem<List<StatusData>> blfItem, DeviceActions action)
        {
            try
            {
                var title = string.Empty;
                var message = string.Empty;
                var state = string.Empty;
                var image = Graphics.Graphics.PendingTransparent_32;

                // Each supported action picks its own title and message resources and the grey
                // phone image; any other action returns at once.
                switch (action)
                {
                    case DeviceActions.SetCallForward:
                        title = _generalResources.GetString("BLFSetFwdDialog.Title");
                        message = _generalResources.GetString("BLFSetFwdDialog.Message");
                        image = Graphics.Graphics.Grey_Phone_32;
                        break;

                    case DeviceActions.SetCallForwardTellUser:
                        title = _generalResources.GetString("BLFSetFwdToTextDialog.Title");
                        message = _generalResources.GetString("BLFSetFwdToTextDialog.Message");
                        image = Graphics.Graphics.Grey_Phone_32;
                        break;

                    case DeviceActions.SetDnd:
                        title = _generalResources.GetString("BLFSetDNDDialog.Title");
                        message = _generalResources.GetString("BLFSetDNDDialog.Message");
                        image = Graphics.Graphics.Grey_Phone_32;
                        break;

                    default:
                        return;
                }
            }
            catch (Exception ex)
            {
                DebugOutput(ex.ToString());
            }
        }

        /// <summary>
        /// Only device identifiers that are email addresses are offered for a Rainbow invite; an
        /// item with none returns without showing a dialog. The available invitees are fetched from
        /// the operator engine for those addresses.
        /// </summary>
        private void ShowInviteDialog(BLFItem<List<StatusData>> blfItem)
        {
            try
            {
                var checkList = blfItem.Devices.Where(x => x.Identifier.IsEmail()).Select(y => y.Identifier).ToList();

                if (!checkList.Any())
                {
                    return;
                }

                var invitees = _operatorEngine.GetAvailableRainbowInvitees(checkList);
                var caption = _generalResources.GetString("InviteDlg.Caption");

                using (var dialog = new InviteDialog())
                {
                    // The dialog opens two item heights below the item's top-left in screen
                    // coordinates. If it would run past the right edge of the screen's working
                    // area it is moved left to touch that edge: an item at x 1700 with a 400-wide
                    // dialog and right edge 1920 gives x 1520.
                    var dlgLocation = _blfControl.PointToScreen(blfItem.Location);
                    dlgLocation.Y += blfItem.Height * 2;

                    var screenRight = Screen.GetWorkingArea(_blfControl).Right;

                    if ((dlgLocation.X + dialog.Width) > screenRight)
                    {
                        dlgLocation.X = screenRight - dialog.Width;
                        dialog.Location = dlgLocation;
                    }

                    dialog.StartPosition = FormStartPosition.Manual;
                    dialog.Location = dlgLocation;
                    dialog.Caption = caption;
                    dialog.ButtonOkText = _generalResources.GetString("Button.OK");
                    dialog.ButtonCancelText = _generalResources.GetString("Button.Cancel");
                    dialog.Invitees = invitees;
                    dialog.Logo = Properties.Resources.Rainbow_70x70;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        var invitee = dialog.Invitee;

                        // The chosen invitee is checked again as an email address, and only a
                        // valid one is sent to InviteRainbowUser; any other value is only logged.
                        if (invitee.IsEmail())
                        {
                            DebugOutput("Rainbow user invitation, sending '{0}' to Rainbow handler...", invitee);
                            _operatorEngine.InviteRainbowUser(invitee);
                        }
                        else
                        {
                            DebugOutput("Rainbow user invitation, '{0}' is not a valid email", invitee);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugOutput(ex.ToString());
            }
        }

        #endregion
        #endregion
    }
}

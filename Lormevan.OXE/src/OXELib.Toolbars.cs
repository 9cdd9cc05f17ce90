/*
 * Builds the operator console's status bar, F-key toolbar and soft-key toolbar, and handles their
 * clicks, resizes and F-key edits. BuildStatusBar turns a fixed definition table into image
 * buttons and registers each one with operatorEngine, keeping the accepted ones in statusBarItems
 * under their names. The two Build…ToolBar methods create hidden, bottom-docked strips of disabled
 * buttons and register those strips with operatorEngine; F-buttons carry an FKeyInfo tag whose
 * KeyIndex the click and edit handlers read before calling abcaClient. The resize handlers spread
 * the strip width across the buttons, and FitFButtonLabels shortens each F-key's KeyText to fit
 * its button.
 */
namespace Lormevan.OXE
{
    using EldaNix.Operator.Interfaces;
    using EldaNix.Operator.Interfaces.Enums;
    using EldaNix.Operator.Interfaces.Features;
    using EldaNix.Operator.Interfaces.ThirdParty;
    using EldaNix.Operator.UnifiedDirectory;
    using EldaNix.Windows.Forms;
    using EldaNix.Windows.Forms.Dialogs;
    using EldaNix.Windows.Forms.Rendering;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        /// <summary>
        /// Creates one ToolStripButton per definition and registers it with operatorEngine at a
        /// position taken from a running index, so table order is registration order.
        /// </summary>
        private void BuildStatusBar()
        {
            int index = 0;
            bool autoSize = true;
            Size itemSize = new Size(22, 22);
            Padding itemMargin = new Padding(2, 2, 2, 2);
            ToolStripItemImageScaling imageScaling = ToolStripItemImageScaling.None;
            ContentAlignment imageAlign = ContentAlignment.MiddleCenter;

            // Each entry gives the button name, its starting image key, its accessible name and
            // its display style. Only the keyboard entry varies, picking its image from
            // bravotecKeyboard.
            var definitions = new[]
            {
                new { Name = "IMG_PLUGIN", ImageKey = "StatusBar.Play", AccessibleName = "PluggedIn", DisplayStyle = ToolStripItemDisplayStyle.Image },
                new { Name = "IMG_DAY", ImageKey = "StatusBar.ModeNight", AccessibleName = "DayMode", DisplayStyle = ToolStripItemDisplayStyle.Image },
                new { Name = "IMG_HF", ImageKey = "StatusBar.HeadPhones", AccessibleName = "Handsfree", DisplayStyle = ToolStripItemDisplayStyle.Image },
                new { Name = "IMG_MUTE", ImageKey = "StatusBar.Mic", AccessibleName = "Mute", DisplayStyle = ToolStripItemDisplayStyle.Image },
                new { Name = "IMG_LSPK", ImageKey = "StatusBar.SpeakerMuted", AccessibleName = "Speaker", DisplayStyle = ToolStripItemDisplayStyle.Image },
                new { Name = "IMG_VOLUME", ImageKey = "StatusBar.Volume1", AccessibleName = "Volume", DisplayStyle = ToolStripItemDisplayStyle.Image },
                new { Name = "IMG_VOLDN", ImageKey = "StatusBar.VolumeDown", AccessibleName = "VolumeDown", DisplayStyle = ToolStripItemDisplayStyle.ImageAndText },
                new { Name = "IMG_VOLUP", ImageKey = "StatusBar.VolumeUp", AccessibleName = "VolumeUp", DisplayStyle = ToolStripItemDisplayStyle.ImageAndText },
                new { Name = "IMG_AA", ImageKey = "StatusBar.AutoAnswerDisabled", AccessibleName = "AutoAnswer", DisplayStyle = ToolStripItemDisplayStyle.Image },
                new { Name = "IMG_AT", ImageKey = "StatusBar.AutoTransferDisabled", AccessibleName = "AutoTransfer", DisplayStyle = ToolStripItemDisplayStyle.Image },
                new { Name = "IMG_GDE", ImageKey = "StatusBar.GuideMode", AccessibleName = "GuideMode", DisplayStyle = ToolStripItemDisplayStyle.ImageAndText },
                new { Name = "IMG_SRV", ImageKey = "StatusBar.ServiceMode", AccessibleName = "ServiceMode", DisplayStyle = ToolStripItemDisplayStyle.ImageAndText },
                new { Name = "IMG_USRMAIL", ImageKey = "StatusBar.Message", AccessibleName = "Message", DisplayStyle = ToolStripItemDisplayStyle.Image },
                new { Name = "IMG_TRKRES", ImageKey = "StatusBar.TrunkReservation", AccessibleName = "TrunkReservation", DisplayStyle = ToolStripItemDisplayStyle.ImageAndText },
                new { Name = "IMG_KB", ImageKey = bravotecKeyboard ? "StatusBar.KeyboardBRAVOTEC" : "StatusBar.KeyboardStd", AccessibleName = "KeyboardType", DisplayStyle = ToolStripItemDisplayStyle.Image },
                new { Name = "IMG_CNX", ImageKey = "StatusBar.AbcaDisconnected", AccessibleName = "AbcaState", DisplayStyle = ToolStripItemDisplayStyle.Image }
            };

            foreach (var definition in definitions)
            {
                // The keyboard and connection items are the two special cases below: neither gets
                // a click handler, and only the connection item starts enabled.
                bool isKeyboard = definition.Name == "IMG_KB";
                bool isConnection = definition.Name == "IMG_CNX";

                StatusBarItemInfo itemInfo = new StatusBarItemInfo();
                // Only the keyboard item starts with Active set, and only from bravotecKeyboard. All
                // others keep the default StatusBarItemInfo.
                if (isKeyboard)
                    itemInfo.Active = bravotecKeyboard;

                // Every button except IMG_CNX starts disabled. Each button's Tag holds its own
                // StatusBarItemInfo.
                ToolStripButton button = new ToolStripButton
                {
                    AutoSize = autoSize,
                    Size = itemSize,
                    Margin = itemMargin,
                    Enabled = isConnection,
                    DisplayStyle = definition.DisplayStyle,
                    Name = definition.Name,
                    Image = FindImage(definition.ImageKey, ""),
                    ImageScaling = imageScaling,
                    ImageAlign = imageAlign,
                    Tag = itemInfo,
                    AccessibleRole = AccessibleRole.PushButton,
                    AccessibleName = definition.AccessibleName
                };

                // Every item other than the keyboard and connection items shares
                // HandleStatusBarClick.
                if (!isKeyboard && !isConnection)
                    button.Click += HandleStatusBarClick;

                // The post-increment passes the current position and then advances it even when
                // registration fails. A rejected button still uses up its slot and is left out of
                // statusBarItems.
                if (operatorEngine.RegisterStatusbarItem(button, index++))
                    statusBarItems.Add(definition.Name, button);
            }

            // After the loop index equals the number of definitions (16), whether or not each
            // registration succeeded.
            retryCount = index;
            // Runs after the loop, once statusBarItems holds every accepted button.
            UpdateStatusTooltips();
        }

        /// <summary>
        /// Builds twelve F-key buttons on a hidden strip and registers the strip. CanOverflow is
        /// off, so every button stays on the strip, and FitFButtonLabels sets their widths on
        /// resize.
        /// </summary>
        private void BuildFButtonToolBar()
        {
            fButtonToolBar = new ToolStripEx();
            fButtonToolBar.Visible = false;
            fButtonToolBar.Name = "FButtonToolBar";
            fButtonToolBar.AccessibleRole = AccessibleRole.ToolBar;
            fButtonToolBar.AccessibleName = "FButtonToolbar";
            fButtonToolBar.Dock = DockStyle.Bottom;
            fButtonToolBar.AutoSize = true;
            fButtonToolBar.Stretch = true;
            fButtonToolBar.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            fButtonToolBar.CanOverflow = false;
            fButtonToolBar.BackColor = ColorProfile.ActiveProfile.ToolStripBgColor;
            fButtonToolBar.ForeColor = ColorProfile.ActiveProfile.ToolStripForeColor;
            fButtonToolBar.Renderer = new CustomToolStripRenderer(ColorProfile.ActiveProfile);
            fButtonToolBar.GripStyle = ToolStripGripStyle.Hidden;
            fButtonToolBar.RightToLeft = RightToLeft.No;
            fButtonToolBar.Resize += OnFButtonToolBarResize;

            Padding itemMargin = new Padding(1, 4, 1, 4);
            // Uses a font 4 points larger than the profile default. Button height is the measured
            // height of "X" plus 6, so a 20-pixel glyph gives 26-pixel buttons.
            Font font = new Font(ColorProfile.ActiveProfile.DefaultFont.FontFamily, ColorProfile.ActiveProfile.DefaultFont.Size + 4f);
            int textHeight = TextRenderer.MeasureText("X", font).Height;

            // 0x0c is 12, so the loop makes F1 to F12, and KeyIndex matches the number in the
            // name.
            for (int keyIndex = 1; keyIndex <= 0x0c; keyIndex++)
            {
                FKeyInfo itemKey = new FKeyInfo { KeyIndex = keyIndex };
                // AutoSize is off so that widths set later by FitFButtonLabels are kept.
                ToolStripButtonEx button = new ToolStripButtonEx
                {
                    AutoSize = false,
                    Enabled = false,
                    Font = font,
                    Tag = itemKey,
                    Height = textHeight + 6,
                    Margin = itemMargin,
                    AutoToolTip = false,
                    TextAlign = ContentAlignment.MiddleLeft,
                    AccessibleRole = AccessibleRole.PushButton
                };
                button.Click += OnFButtonClick;

                string keyName = "F" + keyIndex;
                button.Name = keyName;
                button.Text = keyName;
                button.AccessibleName = keyName;

                SetKeyTooltip(button, button.Text);
                fButtonToolBar.Items.Add(button);
                // Passes the same FKeyInfo instance that the button's Tag holds.
                AttachEditMenu(button, itemKey);
            }

            // A failed registration is only logged, and the strip stays assigned to
            // fButtonToolBar.
            if (!operatorEngine.RegisterToolbar(fButtonToolBar, null))
                DebugOutput(LogLevels.Error, "!!ERROR!! -  Failed to register F-Button Toolbar!!");
        }

        /// <summary>
        /// Handles the edit menu item for an F-key. The sender must be a ToolStripMenuItem tagged
        /// with an FKeyInfo whose KeyIndex is 1 to 12, or nothing happens. Any exception inside is
        /// caught and dropped without a log entry.
        /// </summary>
        private void OnFKeyContextMenuEdit(object sender, EventArgs e)
        {
            try
            {
                if (!(sender is ToolStripMenuItem))
                    return;

                ToolStripMenuItem item = (ToolStripMenuItem) sender;
                if ((item.Tag == null) || !(item.Tag is FKeyInfo))
                    return;

                FKeyInfo itemKey = (FKeyInfo) item.Tag;
                int keyIndex = itemKey.KeyIndex;
                if ((keyIndex <= 0) || (keyIndex > 0x0c))
                    return;

                // The caption is formatted with the key index. The message resource goes through
                // string.Format with no arguments.
                using (InputDialog dialog = new InputDialog(string.Format(
                    resources2.GetString("FKeyEditDialog.Caption"), keyIndex),
                    string.Format(resources2.GetString("FKeyEditDialog.Message")), string.Empty, null))
                {
                    dialog.OKButtonText = resources2.GetString("Button.OK");
                    dialog.CancelButtonText = resources2.GetString("Button.Cancel");

                    DialogResult dialogResult = dialog.ShowDialog();
                    if (dialogResult != DialogResult.OK)
                        return;

                    // The code reads the entered text from dialog.ToString(). Trimming turns input
                    // that is only whitespace into an empty string.
                    string textValue = dialog.ToString().Trim();
                    // Only non-empty text is checked. Empty text skips IsValidKeySequence and is
                    // still sent below, while invalid text is logged and nothing is sent.
                    if (!string.IsNullOrEmpty(textValue))
                    {
                        bool isValidMcdu = IsValidKeySequence(textValue);
                        if (!isValidMcdu)
                        {
                            LogInfo("OnFKeyContextMenuEdit_Click()::Bad mcdu entered for FKey >{0}<", textValue);
                            return;
                        }
                    }

                    // Sends only after the user pressed OK and the text is either empty or a valid
                    // key sequence.
                    abcaClient.SendAbcaProgKeyUpdate(keyIndex, textValue);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds an eight-button soft-key strip and registers it. The buttons have no Tag, so
        /// HandleSoftKeyClick gets only the button itself, and item tooltips are turned off for the
        /// whole strip.
        /// </summary>
        private void BuildSButtonToolBar()
        {
            softKeyStrip = new ToolStripEx();
            softKeyStrip.Visible = false;
            softKeyStrip.Name = "SButtonToolBar";
            softKeyStrip.Dock = DockStyle.Bottom;
            softKeyStrip.AutoSize = true;
            softKeyStrip.Stretch = true;
            softKeyStrip.ShowItemToolTips = false;
            softKeyStrip.BackColor = ColorProfile.ActiveProfile.ToolStripBgColor;
            softKeyStrip.ForeColor = ColorProfile.ActiveProfile.ToolStripForeColor;
            softKeyStrip.Renderer = new CustomToolStripRenderer(ColorProfile.ActiveProfile);
            softKeyStrip.GripStyle = ToolStripGripStyle.Hidden;
            softKeyStrip.RightToLeft = RightToLeft.No;
            softKeyStrip.AccessibleRole = AccessibleRole.ToolBar;
            softKeyStrip.AccessibleName = "SButtonToolbar";
            softKeyStrip.Resize += OnSButtonToolBarResize;

            Padding itemMargin = new Padding(1, 4, 1, 4);
            Font font = new Font(ColorProfile.ActiveProfile.DefaultFont.FontFamily, ColorProfile.ActiveProfile.DefaultFont.Size + 4f);
            int textHeight = TextRenderer.MeasureText("X", font).Height;

            // Index 0 to 5 become S1 to S6, index 6 becomes SL ("<") and index 7 becomes SR (">").
            for (int index = 0; index < 8; index++)
            {
                ToolStripButton button = new ToolStripButton
                {
                    AutoSize = false,
                    Visible = true,
                    Enabled = false,
                    Margin = itemMargin,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Font = font,
                    Height = textHeight + 6,
                    AccessibleRole = AccessibleRole.PushButton
                };
                button.Click += HandleSoftKeyClick;

                if (index < 6)
                {
                    string keyName = "S" + (index + 1);
                    button.Name = keyName;
                    button.Text = keyName;
                    button.AccessibleName = keyName;
                }
                else if (index == 6)
                {
                    button.Name = "SL";
                    button.Text = "<";
                    button.AccessibleName = "SL";
                }
                else
                {
                    button.Name = "SR";
                    button.Text = ">";
                    button.AccessibleName = "SR";
                }

                softKeyStrip.Items.Add(button);
            }

            if (!operatorEngine.RegisterToolbar(softKeyStrip, null))
                DebugOutput(LogLevels.Error, "!!ERROR!! - Failed to register S-Button Toolbar!!");
        }

        /// <summary>
        /// Gives every soft key the width of the strip divided by the item count plus one, using
        /// integer division. With 8 items on a 900-pixel strip each button gets 100 pixels, leaving
        /// one button-width free. SuspendLayout and ResumeLayout group the changes into one layout
        /// pass.
        /// </summary>
        private void OnSButtonToolBarResize(object sender, EventArgs e)
        {
            softKeyStrip.SuspendLayout();
            int index = 0;
            while (index < softKeyStrip.Items.Count)
            {
                ToolStripItem item = softKeyStrip.Items[index];
                item.Width = softKeyStrip.Width / (softKeyStrip.Items.Count + 1);
                index++;
            }
            softKeyStrip.ResumeLayout();
        }

        /// <summary>
        /// Sends a hard-key input for the clicked F-button only when KeyIndex is 1 to 12 and
        /// IsSelectedKey accepts it.
        /// </summary>
        private void OnFButtonClick(object sender, EventArgs e)
        {
            DebugOutput(LogLevels.Verbose, "OnFButton_Click()");
            // This is a direct cast, so a null sender gets through it and returns at the null
            // check just below.
            ToolStripButtonEx button = (ToolStripButtonEx) sender;
            if ((button == null) || (button.Tag == null))
                return;

            FKeyInfo itemKey = (FKeyInfo) button.Tag;
            int keyIndex = itemKey.KeyIndex;
            if ((keyIndex > 0) && (keyIndex <= 0x0c))
            {
                bool success = IsSelectedKey(keyIndex);
                if (success)
                    abcaClient.SendAbcaHardKeyInput(keyIndex);
            }
        }

        private void OnFButtonToolBarResize(object sender, EventArgs e)
        {
            FitFButtonLabels();
        }

        /// <summary>
        /// Sets each F-button to the strip width divided by the item count minus 3. For example, 12
        /// items on a 1200-pixel strip gives 97 pixels each. The button text is then fitted to that
        /// width from FKeyInfo.KeyText.
        /// </summary>
        private void FitFButtonLabels()
        {
            fButtonToolBar.SuspendLayout();
            for (int index = 0; index < fButtonToolBar.Items.Count; index++)
            {
                ToolStripItem item = fButtonToolBar.Items[index];
                item.Width = fButtonToolBar.Width / fButtonToolBar.Items.Count - 3;
                // Items without a Tag, or whose KeyText is empty, still get the new width but keep
                // their current text, such as "F3".
                if ((item.Tag == null))
                    continue;

                FKeyInfo itemKey = (FKeyInfo) item.Tag;
                string keyText = itemKey.KeyText;
                if (string.IsNullOrEmpty(keyText))
                    continue;
                Size size = TextRenderer.MeasureText(keyText, item.Font);
                // The limit is 3 pixels under the item width.
                if (size.Width > (item.Width - 3))
                {
                    try
                    {
                        while (size.Width > (item.Width - 3))
                        {
                            // Each pass keeps all but the last four characters and adds "...".
                            // "ABCDEFGH" becomes "ABCD..." and then "ABC...", so after the first
                            // pass each pass is one character shorter. Once the text is shorter
                            // than four characters, Substring throws, the catch ends the loop, and
                            // the last value is used even if it is still too wide.
                            keyText = (keyText.Substring(0, keyText.Length - 4) + "...");
                            size = TextRenderer.MeasureText(keyText, item.Font);
                        }
                    }
                    catch
                    {
                    }
                }
                // Only the display text changes, and FKeyInfo.KeyText keeps the full string, so
                // each resize fits the label again from the complete text.
                item.Text = keyText;
            }
            fButtonToolBar.ResumeLayout();
        }
    }
}

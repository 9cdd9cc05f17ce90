/*
 * Keeps the status bar items and both call windows in step with current state and the active color
 * profile. UpdateStatusTooltips sets each known item's tooltip text from menuResources.
 * RefreshStatusBar reads the profile name once, refreshes the left and right call windows, then
 * passes the name to ApplyStatusImages, which picks each item's image with FindImage from the
 * item's StatusBarItemInfo tag. Both paths read the shared statusBarItems dictionary, keyed by
 * fixed strings such as "IMG_CNX". Keys they do not recognise are left untouched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Windows.Forms.CallWindow;
using EldaNix.Windows.Forms.Rendering;
using Lormevan.OXE.Abca;
using static Lormevan.OXE.Abca.Abca;
namespace Lormevan.OXE
{
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        #region private
        /// <summary>
        /// Sets the super tooltip body text for each recognised status bar key, one block per key,
        /// all following one pattern. A key missing from statusBarItems is skipped. An item that
        /// already has a SuperTooltipInfo gets only its BodyText replaced. Otherwise a new tooltip
        /// is attached that carries the resource text and the default color, with the other text
        /// and image fields empty or null. Every string is read from menuResources on each call, so
        /// calling this again refreshes all texts with whatever the resources return at that time.
        /// </summary>
        private void UpdateStatusTooltips()
        {
            // With no dictionary there are no items to attach tooltips to, so the method returns
            // instead of failing on ContainsKey.
            if (statusBarItems == null)
                return;
            // Reused for every key. It holds the tooltip already registered for the current item,
            // or null when none is attached yet.
            SuperTooltipInfo tooltipInfo;
            // One color is used for every tooltip created here. Existing tooltips keep their own
            // color, because only their BodyText is changed.
            eTooltipColor eToolTipColor = eTooltipColor.Default;
            // The ContainsKey check guards the indexer below, which would throw for a key that was
            // never added to statusBarItems.
            if (statusBarItems.ContainsKey("IMG_AA"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_AA"]);
                // Updating the existing object in place keeps its other settings, so a new
                // SuperTooltipInfo is only needed the first time an item gets a tooltip.
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageAutoAnswer");
                }
                else
                {
                    // The two empty strings and the two nulls leave every field except the body
                    // text and the color unset.
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_AA"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageAutoAnswer"),
                            null, null, eToolTipColor));
                }
            }
            // Auto transfer uses the same get-or-create pattern. The blocks differ only in the
            // dictionary key and the resource name.
            if (statusBarItems.ContainsKey("IMG_AT"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_AT"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageAutoTransfer");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_AT"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageAutoTransfer"),
                            null, null, eToolTipColor));
                }
            }
            // The connection item always gets the same text. Whether the connection is up is shown
            // by the image ApplyStatusImages picks from the tag's Active flag.
            if (statusBarItems.ContainsKey("IMG_CNX"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_CNX"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageAbcaConnectionState");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_CNX"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageAbcaConnectionState"),
                            null, null, eToolTipColor));
                }
            }
            // The day item has one text shared by all four images that ApplyStatusImages can
            // choose from tag.Value.
            if (statusBarItems.ContainsKey("IMG_DAY"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_DAY"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageDayMode");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_DAY"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageDayMode"),
                            null, null, eToolTipColor));
                }
            }
            // Guide mode tooltip. Its image changes with Active in ApplyStatusImages, but its text
            // does not.
            if (statusBarItems.ContainsKey("IMG_GDE"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_GDE"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageGuideMode");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_GDE"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageGuideMode"),
                            null, null, eToolTipColor));
                }
            }
            if (statusBarItems.ContainsKey("IMG_HF"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_HF"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageHandsFree");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_HF"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageHandsFree"),
                            null, null, eToolTipColor));
                }
            }
            // The keyboard item has one text for both of the keyboard images chosen in
            // ApplyStatusImages.
            if (statusBarItems.ContainsKey("IMG_KB"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_KB"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageKeyboardState");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_KB"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageKeyboardState"),
                            null, null, eToolTipColor));
                }
            }
            if (statusBarItems.ContainsKey("IMG_LSPK"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_LSPK"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageLoudSpeakerMode");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_LSPK"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageLoudSpeakerMode"),
                            null, null, eToolTipColor));
                }
            }
            if (statusBarItems.ContainsKey("IMG_MUTE"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_MUTE"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageMute");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_MUTE"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageMute"),
                            null, null, eToolTipColor));
                }
            }
            // The plug-in item's text stays the same whether ApplyStatusImages shows the Stop or
            // the Play image.
            if (statusBarItems.ContainsKey("IMG_PLUGIN"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_PLUGIN"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImagePlugIn");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_PLUGIN"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImagePlugIn"),
                            null, null, eToolTipColor));
                }
            }
            if (statusBarItems.ContainsKey("IMG_SRV"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_SRV"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageServiceMode");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_SRV"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageServiceMode"),
                            null, null, eToolTipColor));
                }
            }
            if (statusBarItems.ContainsKey("IMG_TRKRES"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_TRKRES"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageTrunkReservation");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_TRKRES"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageTrunkReservation"),
                            null, null, eToolTipColor));
                }
            }
            if (statusBarItems.ContainsKey("IMG_USRMAIL"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_USRMAIL"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageUserMessage");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_USRMAIL"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageUserMessage"),
                            null, null, eToolTipColor));
                }
            }
            // Like the day item, the volume item keeps one text for all of its level images.
            if (statusBarItems.ContainsKey("IMG_VOLUME"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_VOLUME"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageVolume");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_VOLUME"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageVolume"),
                            null, null, eToolTipColor));
                }
            }
            // The volume down and volume up items each get their own text, although their images
            // never depend on the tag.
            if (statusBarItems.ContainsKey("IMG_VOLDN"))
            {
                tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_VOLDN"]);
                if (tooltipInfo != null)
                {
                    tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageVolumeDown");
                }
                else
                {
                    superTooltip.SetSuperTooltip(statusBarItems["IMG_VOLDN"],
                        new SuperTooltipInfo(string.Empty, string.Empty,
                            menuResources.GetString("StatusImages.ImageVolumeDown"),
                            null, null, eToolTipColor));
                }
            }
            // The last key is tested the other way round. Returning when it is absent is the same
            // as falling off the end, because nothing follows it.
            if (!statusBarItems.ContainsKey("IMG_VOLUP"))
                return;
            // Reached only when "IMG_VOLUP" exists, so the indexer cannot throw here.
            tooltipInfo = superTooltip.GetSuperTooltip(statusBarItems["IMG_VOLUP"]);
            if (tooltipInfo != null)
            {
                tooltipInfo.BodyText = menuResources.GetString("StatusImages.ImageVolumeUp");
            }
            else
            {
                superTooltip.SetSuperTooltip(statusBarItems["IMG_VOLUP"],
                    new SuperTooltipInfo(string.Empty, string.Empty,
                        menuResources.GetString("StatusImages.ImageVolumeUp"),
                        null, null, eToolTipColor));
            }
        }
        /// <summary>
        /// Redraws the status images for the active color profile. The profile name is read once
        /// and handed down, so every status bar item in the same pass is looked up with the same
        /// profile.
        /// </summary>
        private void RefreshStatusBar()
        {
            string name = ColorProfile.ActiveProfile.Name;
            // Both call window slots are visited whether or not they hold a call. UpdateCallWindow
            // decides what, if anything, changes.
            UpdateCallWindows();
            ApplyStatusImages(name);
        }
        /// <summary>
        /// Applies UpdateCallWindow to the left window and then the right window of
        /// callWindowContainer. UpdateCallWindow reads properties of its argument, so both windows
        /// must be set.
        /// </summary>
        private void UpdateCallWindows()
        {
            CallWindowEx<AbcaCallHandlingMessage> leftCallWindow = callWindowContainer.CallWindowLeft;
            UpdateCallWindow(leftCallWindow);
            UpdateCallWindow(callWindowContainer.CallWindowRight);
        }
        /// <summary>
        /// Sets each status bar item's Image from its key, its StatusBarItemInfo tag and
        /// profileName. Keys are matched in three stages: first by length, then by one character at
        /// a position where keys of that length differ, and last by full string comparison. A key
        /// that passes the first two tests but is spelled differently is still ignored. Items whose
        /// key matches no branch keep their current image.
        /// </summary>
        private void ApplyStatusImages(string profileName)
        {
            // Unlike UpdateStatusTooltips, this loop has no null check, so statusBarItems must
            // already be set when RefreshStatusBar runs.
            foreach (KeyValuePair<string, ToolStripItem> keyValuePair in statusBarItems)
            {
                string str = keyValuePair.Key;
                ToolStripItem toolStripItem = keyValuePair.Value;
                // Items without a StatusBarItemInfo tag have no Active or Value to choose an image
                // from, so they are skipped.
                if (!(toolStripItem.Tag is StatusBarItemInfo))
                    continue;
                StatusBarItemInfo tag = (StatusBarItemInfo)toolStripItem.Tag;
                string key = str;
                if (key != null)
                {
                    // Example: "IMG_CNX" has length 7, so it goes to case 7. There key[4] is 'C',
                    // and the equality test then confirms the full key.
                    switch (key.Length)
                    {
                        // Six-character keys are "IMG_" plus two letters, and the last character
                        // tells them apart: 'A' for "IMG_AA", 'B' for "IMG_KB", 'F' for "IMG_HF"
                        // and 'T' for "IMG_AT".
                        case 6:
                            switch (key[5])
                            {
                                case 'A':
                                    if (key == "IMG_AA")
                                    {
                                        ToolStripItem toolStripItem1 = toolStripItem;
                                        // Active selects the auto answer image and inactive the
                                        // disabled one. Most keys below use the same two-image
                                        // choice on Active.
                                        Image image = tag.Active ? FindImage("StatusBar.AutoAnswer", profileName) : FindImage("StatusBar.AutoAnswerDisabled", profileName);
                                        toolStripItem1.Image = image;
                                        continue;
                                    }
                                    continue;
                                case 'B':
                                    if (key == "IMG_KB")
                                    {
                                        ToolStripItem toolStripItem1 = toolStripItem;
                                        // When active, the item shows the BRAVOTEC keyboard image;
                                        // otherwise it shows the standard keyboard image.
                                        Image image = tag.Active ? FindImage("StatusBar.KeyboardBRAVOTEC", profileName) : FindImage("StatusBar.KeyboardStd", profileName);
                                        toolStripItem1.Image = image;
                                        continue;
                                    }
                                    continue;
                                case 'F':
                                    if (key == "IMG_HF")
                                    {
                                        ToolStripItem toolStripItem1 = toolStripItem;
                                        // Active shows the headphones image and inactive the
                                        // disabled headphones image.
                                        Image image = tag.Active ? FindImage("StatusBar.HeadPhones", profileName) : FindImage("StatusBar.HeadPhonesDisabled", profileName);
                                        toolStripItem1.Image = image;
                                        continue;
                                    }
                                    continue;
                                case 'T':
                                    if (key == "IMG_AT")
                                    {
                                        ToolStripItem toolStripItem1 = toolStripItem;
                                        Image image = tag.Active ? FindImage("StatusBar.AutoTransfer", profileName) : FindImage("StatusBar.AutoTransferDisabled", profileName);
                                        toolStripItem1.Image = image;
                                        continue;
                                    }
                                    continue;
                                default:
                                    continue;
                            }
                        // Seven-character keys first differ at key[4], the character right after
                        // "IMG_": 'C', 'D', 'G' or 'S'.
                        case 7:
                            switch (key[4])
                            {
                                case 'C':
                                    if (key == "IMG_CNX")
                                    {
                                        ToolStripItem toolStripItem1 = toolStripItem;
                                        // Active maps to the connected image and inactive to the
                                        // disconnected image, looked up for the current profile.
                                        Image image = tag.Active ? FindImage("StatusBar.AbcaConnected", profileName) : FindImage("StatusBar.AbcaDisconnected", profileName);
                                        toolStripItem1.Image = image;
                                        continue;
                                    }
                                    continue;
                                case 'D':
                                    if (key == "IMG_DAY")
                                    {
                                        // The day item uses the integer Value instead of Active. 0
                                        // gives ModeNight, 1 gives Modefwd1, 2 gives ModeFwd2 and
                                        // 3 gives ModeDay. Any other value matches no case, and
                                        // the item keeps its previous image.
                                        switch (tag.Value)
                                        {
                                            case 0:
                                                toolStripItem.Image = FindImage("StatusBar.ModeNight", profileName);
                                                break;
                                            case 1:
                                                toolStripItem.Image = FindImage("StatusBar.Modefwd1", profileName);
                                                break;
                                            case 2:
                                                toolStripItem.Image = FindImage("StatusBar.ModeFwd2", profileName);
                                                break;
                                            case 3:
                                                toolStripItem.Image = FindImage("StatusBar.ModeDay", profileName);
                                                break;
                                        }
                                        continue;
                                    }
                                    continue;
                                case 'G':
                                    if (key == "IMG_GDE")
                                    {
                                        ToolStripItem toolStripItem1 = toolStripItem;
                                        // Active maps to the image whose name ends in Active, and
                                        // inactive to the plain image. Service mode and trunk
                                        // reservation below follow the same rule.
                                        Image image = tag.Active ? FindImage("StatusBar.GuideModeActive", profileName) : FindImage("StatusBar.GuideMode", profileName);
                                        toolStripItem1.Image = image;
                                        continue;
                                    }
                                    continue;
                                case 'S':
                                    if (key == "IMG_SRV")
                                    {
                                        ToolStripItem toolStripItem1 = toolStripItem;
                                        Image image = tag.Active ? FindImage("StatusBar.ServiceModeActive", profileName) : FindImage("StatusBar.ServiceMode", profileName);
                                        toolStripItem1.Image = image;
                                        continue;
                                    }
                                    continue;
                                default:
                                    continue;
                            }
                        // Eight-character keys differ at key[4]: 'L' for "IMG_LSPK" and 'M' for
                        // "IMG_MUTE".
                        case 8:
                            switch (key[4])
                            {
                                case 'L':
                                    if (key == "IMG_LSPK")
                                    {
                                        ToolStripItem toolStripItem1 = toolStripItem;
                                        // Active shows the speaker image and inactive the muted
                                        // speaker image.
                                        Image image = tag.Active ? FindImage("StatusBar.Speaker", profileName) : FindImage("StatusBar.SpeakerMuted", profileName);
                                        toolStripItem1.Image = image;
                                        continue;
                                    }
                                    continue;
                                case 'M':
                                    if (key == "IMG_MUTE")
                                    {
                                        ToolStripItem toolStripItem1 = toolStripItem;
                                        // This mapping runs the other way from the speaker: Active
                                        // shows the muted microphone image and inactive the plain
                                        // microphone image.
                                        Image image = tag.Active ? FindImage("StatusBar.MicMute", profileName) : FindImage("StatusBar.Mic", profileName);
                                        toolStripItem1.Image = image;
                                        continue;
                                    }
                                    continue;
                                default:
                                    continue;
                            }
                        // Both nine-character keys start with "IMG_VOL", so key[7] ('D' or 'U') is
                        // the first position where they differ.
                        case 9:
                            switch (key[7])
                            {
                                case 'D':
                                    if (key == "IMG_VOLDN")
                                    {
                                        // The volume step images ignore the tag. They are set
                                        // again on each refresh so that they follow profileName.
                                        toolStripItem.Image = FindImage("StatusBar.VolumeDown", profileName);
                                        continue;
                                    }
                                    continue;
                                case 'U':
                                    if (key == "IMG_VOLUP")
                                    {
                                        toolStripItem.Image = FindImage("StatusBar.VolumeUp", profileName);
                                        continue;
                                    }
                                    continue;
                                default:
                                    continue;
                            }
                        // Ten-character keys differ at key[4]: 'P' for "IMG_PLUGIN", 'T' for
                        // "IMG_TRKRES" and 'V' for "IMG_VOLUME".
                        case 10:
                            switch (key[4])
                            {
                                case 'P':
                                    if (key == "IMG_PLUGIN")
                                    {
                                        ToolStripItem toolStripItem1 = toolStripItem;
                                        // Active shows the image named Stop and inactive the image
                                        // named Play.
                                        Image image = tag.Active ? FindImage("StatusBar.Stop", profileName) : FindImage("StatusBar.Play", profileName);
                                        toolStripItem1.Image = image;
                                        continue;
                                    }
                                    continue;
                                case 'T':
                                    if (key == "IMG_TRKRES")
                                    {
                                        ToolStripItem toolStripItem1 = toolStripItem;
                                        Image image = tag.Active ? FindImage("StatusBar.TrunkReservationActive", profileName) : FindImage("StatusBar.TrunkReservation", profileName);
                                        toolStripItem1.Image = image;
                                        continue;
                                    }
                                    continue;
                                case 'V':
                                    if (key == "IMG_VOLUME")
                                    {
                                        // Values 0 and 1 both give Volume1, and 2 through 6 give
                                        // Volume2 through Volume6. For example, Value 4 shows
                                        // Volume4. Values outside 0 to 6 match no case, and the
                                        // item keeps its previous image.
                                        switch (tag.Value)
                                        {
                                            case 0:
                                                toolStripItem.Image = FindImage("StatusBar.Volume1", profileName);
                                                break;
                                            case 1:
                                                toolStripItem.Image = FindImage("StatusBar.Volume1", profileName);
                                                break;
                                            case 2:
                                                toolStripItem.Image = FindImage("StatusBar.Volume2", profileName);
                                                break;
                                            case 3:
                                                toolStripItem.Image = FindImage("StatusBar.Volume3", profileName);
                                                break;
                                            case 4:
                                                toolStripItem.Image = FindImage("StatusBar.Volume4", profileName);
                                                break;
                                            case 5:
                                                toolStripItem.Image = FindImage("StatusBar.Volume5", profileName);
                                                break;
                                            case 6:
                                                toolStripItem.Image = FindImage("StatusBar.Volume6", profileName);
                                                break;
                                        }
                                        continue;
                                    }
                                    continue;
                                default:
                                    continue;
                            }
                        // Eleven-character keys differ at key[4]: 'S' for "IMG_SYSMAIL" and 'U'
                        // for "IMG_USRMAIL".
                        case 11:
                            switch (key[4])
                            {
                                case 'S':
                                    if (key == "IMG_SYSMAIL")
                                    {
                                        ToolStripItem toolStripItem1 = toolStripItem;
                                        // Both mail keys use the same two images, so each item
                                        // differs from the other only through its own Active
                                        // state.
                                        Image image = tag.Active ? FindImage("StatusBar.MessageActive", profileName) : FindImage("StatusBar.Message", profileName);
                                        toolStripItem1.Image = image;
                                        continue;
                                    }
                                    continue;
                                case 'U':
                                    if (key == "IMG_USRMAIL")
                                    {
                                        ToolStripItem toolStripItem1 = toolStripItem;
                                        Image image = tag.Active ? FindImage("StatusBar.MessageActive", profileName) : FindImage("StatusBar.Message", profileName);
                                        toolStripItem1.Image = image;
                                        continue;
                                    }
                                    continue;
                                default:
                                    continue;
                            }
                    }
                }
            }
        }
        /// <summary>
        /// Refreshes one call window's status image. In information mode it shows an image that
        /// depends only on isConnected, then returns. Otherwise, if the window holds a call,
        /// ComposeCallImages builds close and settings images from that call, and they are applied
        /// to the window. A window with no call, or one for which no close image is produced, keeps
        /// its current images.
        /// </summary>
        private void UpdateCallWindow(CallWindowEx<AbcaCallHandlingMessage> callWindow)
        {
            // Information mode takes priority over any call the window holds, so CallObject is not
            // read in this case.
            if (callWindow.InformationMode)
            {
                // Disconnected gives the NoCnx image and connected gives the Timeout image. The
                // lookup does not pass the active profile name.
                callWindow.InformationImage = FindImage(!isConnected ? "CallWindow.NoCnx" : "CallWindow.Timeout", "");
                return;
            }
            if (callWindow.CallObject == null)
                return;
            // Copied to a local because ComposeCallImages takes it by ref. Anything it assigns
            // back lands in this local, not in callWindow.CallObject.
            AbcaCallHandlingMessage callObject = callWindow.CallObject;
            Image closeImage;
            Image settingsImage;
            // The second argument is passed as null. The two out values are the images that
            // SetStatusImage receives below.
            ComposeCallImages(ref callObject, null, out closeImage, out settingsImage);
            // A null close image means nothing was composed, so the window keeps its images.
            // settingsImage is never applied on its own.
            if (closeImage == null)
                return;
            // Only the close and settings images are set. The third slot is passed null.
            callWindow.SetStatusImage(closeImage, settingsImage, null);
        }
        #endregion
    }
}

/*
 * Provides the plug-in identity, the BLF enable and licence switches, and the logic that turns
 * presence data into localized text and composed status icons. It also reacts to BLF control
 * events and feeds presence updates from a UDP daemon to the operator engine. GetPresenceImage
 * chooses base images by device type, then overlays a telephone or forward icon at the top right
 * and a coloured dot for the overall state. Received UDP payloads are decoded as UTF-8, parsed by
 * StatusData.ParseXML, and each result is passed to _operatorEngine.PostPresenceData. The
 * BLFEnabled setter and DebugOutput share the fields _operatorEngine, _isInitialized, _settings
 * and _isPresenceServerLicensed, so enabling only initializes once an engine has been assigned.
 */
using DevComponents.DotNetBar;
using EldaNix.Operator.ContactCard;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.PresenceHandler.Graphics;
using EldaNix.PresenceHandler.Properties;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.Sockets;
using EldaNix.Windows.Forms.BLF;
using EldaNix.Windows.Forms.Dialogs;
using EldaNix.Windows.Forms.Imaging;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace EldaNix.PresenceHandler
{
    public partial class PresenceHandler : IPresenceHandler
    {
        #region Public Events

        public event EventHandler<Int32EventArgs> WidthChanged;

        #endregion Public Events

        #region Public Properties

        public Dependency[] Dependencies => null;

        public string Description => "Implements Presence Handling, i.e. BLF";

        public Uri ExternalURL => new Uri("https://www.vendor.example/");

        public LoadedFeatures Feature => LoadedFeatures.PresenceHandler;

        public Image ImageLarge => Graphics.Graphics.BLFUser_32;

        public Image ImageSmall => Graphics.Graphics.BLFUser_32;

        public string Name => "4059EE.PresenceHandler";

        public bool RequireLicenseFromLicenseEngine => false;

        public string UniqueUUID => "156E81A9-B391-4290-A21B-A89BE41F35B2";

        /// <summary>
        /// Read at every access from the executing assembly's version, so it always matches the
        /// built binary rather than a stored string.
        /// </summary>
        public string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// Set-only switch. Enabling builds the handler only when it is not yet initialized and an
        /// operator engine exists, so repeated true assignments do nothing. Disabling tears it down
        /// only if it was initialized.
        /// </summary>
        public bool BLFEnabled
        {
            set
            {
                _isBlfEnabled = value;

                DebugOutput("BLFEnabled set to " + value.ToString());

                if (_isBlfEnabled)
                {
                    if (_isInitialized == false && _operatorEngine != null)
                    {
                        InitializePresenceHandler();

                        // The settings received while disabled (or the defaults) are loaded and
                        // applied, so the stored layout shows on this enable.
                        if (_settings != null)
                        {
                            _settings = LoadSettings();
                            ApplySettings();
                        }
                    }
                }
                else
                {
                    if (_isInitialized == true && _operatorEngine != null)
                    {
                        try
                        {
                            // The flag is cleared before teardown starts, so if a later step
                            // throws, the next enable still runs InitializePresenceHandler again.
                            _isInitialized = false;

                            RemoveAllBLFItems();

                            UnRegisterBLFControlWindow(true);

                            CloseDetachedDialog();

                            // The presence daemon is stopped only when settings exist and the
                            // presence server was licensed, which are the same conditions under
                            // which it is expected to be running.
                            if (_settings != null && _isPresenceServerLicensed == true)
                            {
                                StopPresenceDaemon();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set-only licence flag. The BLFEnabled disable path reads it to decide whether
        /// StopPresenceDaemon is called. It is logged through the formatting path of DebugOutput.
        /// </summary>
        public bool PresenceServerLicensed
        {
            set
            {
                _isPresenceServerLicensed = value;

                DebugOutput("PresenceServerLicensed:{0} ", value);
            }
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Builds a localized description from the telephone and data states. A state left at its
        /// Unknown value contributes an empty string. Both present gives "&lt;tel text&gt; /
        /// &lt;data text&gt;", for example Tel_Busy with Data_Away. Only one present gives that
        /// text alone. Both unknown gives an empty string.
        /// </summary>
        private string GetPresenceDescription(StatusData device)
        {
            string telStatus = string.Empty;
            string dataStatus = string.Empty;

            if (device.Status.TelStatus != TelStatus.Tel_Unknown)
            {
                // Each known value maps to the resource key of the same name. Values without a
                // case fall to the generic Tel_Unknown text.
                switch (device.Status.TelStatus)
                {
                    case TelStatus.Tel_Busy:
                        telStatus = _generalResources.GetString("TelStatus.Tel_Busy");
                        break;

                    case TelStatus.Tel_BusyExternal:
                        telStatus = _generalResources.GetString("TelStatus.Tel_BusyExternal");
                        break;

                    case TelStatus.Tel_BusyInternal:
                        telStatus = _generalResources.GetString("TelStatus.Tel_BusyInternal");
                        break;

                    case TelStatus.Tel_Custom:
                        telStatus = _generalResources.GetString("TelStatus.Tel_Custom");
                        break;

                    case TelStatus.Tel_Dialing:
                        telStatus = _generalResources.GetString("TelStatus.Tel_Dialing");
                        break;

                    case TelStatus.Tel_Dnd:
                        telStatus = _generalResources.GetString("TelStatus.Tel_Dnd");
                        break;

                    // Plain and unconditional forwarding share one text, although
                    // GetStatusImage(TelStatus) gives them different icons.
                    case TelStatus.Tel_Fwd:
                    case TelStatus.Tel_FwdUnconditional:
                        telStatus = _generalResources.GetString("TelStatus.Tel_Fwd");
                        break;

                    case TelStatus.Tel_FwdExternal:
                        telStatus = _generalResources.GetString("TelStatus.Tel_FwdExternal");
                        break;

                    case TelStatus.Tel_FwdToText:
                        telStatus = _generalResources.GetString("TelStatus.Tel_FwdToText");
                        break;

                    case TelStatus.Tel_Idle:
                        telStatus = _generalResources.GetString("TelStatus.Tel_Idle");
                        break;

                    case TelStatus.Tel_Offline:
                        telStatus = _generalResources.GetString("TelStatus.Tel_Offline");
                        break;

                    case TelStatus.Tel_OutOfService:
                        telStatus = _generalResources.GetString("TelStatus.Tel_OutOfService");
                        break;

                    case TelStatus.Tel_Unobtainable:
                        telStatus = _generalResources.GetString("TelStatus.Tel_Unobtainable");
                        break;

                    case TelStatus.Tel_Ringing:
                        telStatus = _generalResources.GetString("TelStatus.Tel_Ringing");
                        break;

                    case TelStatus.Tel_PartiallyBusy:
                        telStatus = _generalResources.GetString("TelStatus.Tel_PartiallyBusy");
                        break;

                    case TelStatus.Tel_PartiallyBusyExt:
                        telStatus = _generalResources.GetString("TelStatus.Tel_PartiallyBusyExt");
                        break;

                    case TelStatus.Tel_PartiallyBusyInt:
                        telStatus = _generalResources.GetString("TelStatus.Tel_PartiallyBusyInt");
                        break;

                    default:
                        telStatus = _generalResources.GetString("TelStatus.Tel_Unknown");
                        break;
                }
            }

            // Mirrors the telephone switch. Data values without a case fall to the Data_Unknown
            // resource text.
            if (device.Status.DataStatus != DataStatus.Data_Unknown)
            {
                switch (device.Status.DataStatus)
                {
                    case DataStatus.Data_Away:
                        dataStatus = _generalResources.GetString("DataStatus.Data_Away");
                        break;

                    case DataStatus.Data_BeRightBack:
                        dataStatus = _generalResources.GetString("DataStatus.Data_BeRightBack");
                        break;

                    case DataStatus.Data_Busy:
                        dataStatus = _generalResources.GetString("DataStatus.Data_Busy");
                        break;

                    case DataStatus.Data_Custom:
                        dataStatus = _generalResources.GetString("DataStatus.Data_Custom");
                        break;

                    case DataStatus.Data_Dnd:
                        dataStatus = _generalResources.GetString("DataStatus.Data_Dnd");
                        break;

                    case DataStatus.Data_Idle:
                        dataStatus = _generalResources.GetString("DataStatus.Data_Idle");
                        break;

                    case DataStatus.Data_Invisible:
                        dataStatus = _generalResources.GetString("DataStatus.Data_Invisible");
                        break;

                    case DataStatus.Data_Lunch:
                        dataStatus = _generalResources.GetString("DataStatus.Data_Lunch");
                        break;

                    case DataStatus.Data_Offline:
                        dataStatus = _generalResources.GetString("DataStatus.Data_Offline");
                        break;

                    case DataStatus.Data_OnLine:
                        dataStatus = _generalResources.GetString("DataStatus.Data_OnLine");
                        break;

                    default:
                        dataStatus = _generalResources.GetString("DataStatus.Data_Unknown");
                        break;
                }
            }

            return string.IsNullOrEmpty(telStatus) ? dataStatus : string.IsNullOrEmpty(dataStatus) ? telStatus : $"{telStatus} / {dataStatus}";
        }

        /// <summary>
        /// Returns a two-element array of theme images for the device type, with the primary at
        /// index 0 and the secondary at index 1. GetPresenceImage decorates both with the same
        /// overlays.
        /// </summary>
        private Image[] GetStatusTypeImage(StatusData status)
        {
            Image[] statusImages = new Image[2];

            switch (status.Status.DeviceType)
            {
                case StatusType.Device:
                case StatusType.IpPhone:
                    statusImages[0] = GetThemeImage("Devices.Extension.Primary");
                    statusImages[1] = GetThemeImage("Devices.Extension.Secondary");
                    break;

                // Mobiles are the only type with a separate offline picture, chosen when the
                // telephone state is exactly Tel_Offline.
                case StatusType.Mobile:
                    if (status.Status.TelStatus != TelStatus.Tel_Offline)
                    {
                        statusImages[0] = GetThemeImage("Devices.Mobile.Primary");
                        statusImages[1] = GetThemeImage("Devices.Mobile.Secondary");
                    }
                    else
                    {
                        statusImages[0] = GetThemeImage("Devices.Mobile.Offline.Primary");
                        statusImages[1] = GetThemeImage("Devices.Mobile.Offline.Secondary");
                    }
                    break;

                case StatusType.User:
                case StatusType.Queue:
                    statusImages[0] = GetThemeImage("Devices.User.Primary");
                    statusImages[1] = GetThemeImage("Devices.User.Secondary");
                    break;

                case StatusType.TrunkGroup:
                    statusImages[0] = GetThemeImage("Devices.TrunkGroup.Primary");
                    statusImages[1] = GetThemeImage("Devices.TrunkGroup.Secondary");
                    break;

                case StatusType.Trunk:
                    statusImages[0] = GetThemeImage("Devices.TrunkLine.Primary");
                    statusImages[1] = GetThemeImage("Devices.TrunkLine.Secondary");
                    break;

                // Device types without a case fall back to the extension images, so both slots are
                // always requested from the theme.
                default:
                    statusImages[0] = GetThemeImage("Devices.Extension.Primary");
                    statusImages[1] = GetThemeImage("Devices.Extension.Secondary");
                    break;
            }

            return statusImages;
        }

        /// <summary>
        /// Maps a telephone state to an 18-pixel overlay icon. Idle, unknown and offline return
        /// null. GetPresenceImage relies on that null for idle and unknown, where it substitutes
        /// the forward-status icon instead.
        /// </summary>
        private Image GetStatusImage(TelStatus telStatus)
        {
            switch (telStatus)
            {
                case TelStatus.Tel_Busy:
                case TelStatus.Tel_PartiallyBusy:
                case TelStatus.Tel_Dialing:
                    return Graphics.Graphics.BLF_BusyNoConversation_18;

                case TelStatus.Tel_BusyExternal:
                case TelStatus.Tel_PartiallyBusyExt:
                    return Graphics.Graphics.BLF_BusyExternal_18;

                case TelStatus.Tel_BusyInternal:
                    return Graphics.Graphics.BLF_BusyInternal_18;

                case TelStatus.Tel_Dnd:
                    return Graphics.Graphics.BLF_DoNotDisturb_18;

                case TelStatus.Tel_Fwd:
                case TelStatus.Tel_FwdExternal:
                    return Graphics.Graphics.BLF_Forwarded_18;

                case TelStatus.Tel_FwdToText:
                    return Graphics.Graphics.BLF_ForwardedToText_18;

                case TelStatus.Tel_FwdUnconditional:
                    return Graphics.Graphics.BLF_ForwardedToVoicemail_18;

                case TelStatus.Tel_OutOfService:
                    return Graphics.Graphics.BLF_OutOfService_18;

                case TelStatus.Tel_PartiallyBusyInt:
                    return Graphics.Graphics.BLF_PartiallyFree_18;

                case TelStatus.Tel_Ringing:
                    return Graphics.Graphics.BLF_Ringing_18;

                case TelStatus.Tel_Custom:
                    return Graphics.Graphics.BLF_Custom_18;

                case TelStatus.Tel_Unobtainable:
                    return Graphics.Graphics.BLF_Unobtainable_18;

                case TelStatus.Tel_Unknown:
                case TelStatus.Tel_Idle:
                case TelStatus.Tel_Offline:
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps a data state to a 10x10 coloured dot. Legacy devices use the Data_ values, where
        /// away-like states are yellow, busy, DND and custom are red, and online or idle is green.
        /// Other devices use only Idle, Away and Busy. Anything else gives null.
        /// </summary>
        private Image GetStatusImage(DataStatus status, bool isLegacyDevice = false)
        {
            if (isLegacyDevice)
            {
                switch (status)
                {
                    case DataStatus.Data_Away:
                    case DataStatus.Data_Lunch:
                    case DataStatus.Data_BeRightBack:
                        return Graphics.Graphics.Yellow_10x10;

                    case DataStatus.Data_Busy:
                    case DataStatus.Data_Dnd:
                    case DataStatus.Data_Custom:
                        return Graphics.Graphics.Red_10x10;

                    case DataStatus.Data_OnLine:
                    case DataStatus.Data_Idle:
                        return Graphics.Graphics.Green_10x10;

                    default:
                        return null;
                }
            }
            else
            {
                switch (status)
                {
                    case DataStatus.Idle:
                        return Graphics.Graphics.Green_10x10;

                    case DataStatus.Away:
                        return Graphics.Graphics.Yellow_10x10;

                    case DataStatus.Busy:
                        return Graphics.Graphics.Red_10x10;

                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Gives the forward icon for the forward state: all, extension only, or endpoint. Any
        /// other value gives null, which means no overlay.
        /// </summary>
        private Image GetStatusImage(ForwardStatus fwdStatus)
        {
            switch (fwdStatus)
            {
                case ForwardStatus.Fwd_All:
                    return Graphics.Graphics.BLF_Forwarded_18;

                case ForwardStatus.Fwd_ExtenstionOnly:
                    return Graphics.Graphics.BLF_ForwardedToText_18;

                case ForwardStatus.Fwd_Endpoint:
                    return Graphics.Graphics.BLF_ForwardedToVoicemail_18;

                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Produces the single coloured dot shown for a device. A busy-like, DND, dialing or
        /// ringing telephone state forces red, whatever the data state. Otherwise the data state
        /// decides, and null is returned when neither matches. For example, Tel_Idle with
        /// Data_Lunch gives yellow.
        /// </summary>
        private Image GetStatusImage(StatusInfo status)
        {
            Image statusImg = null;

            // Telephone status availbable
            //
            switch (status.TelStatus)
            {
                case TelStatus.Tel_BusyExternal:
                case TelStatus.Tel_BusyInternal:
                case TelStatus.Tel_Busy:
                case TelStatus.Tel_Dnd:
                case TelStatus.Tel_Dialing:
                case TelStatus.Tel_Ringing:
                case TelStatus.Tel_PartiallyBusy:
                case TelStatus.Tel_PartiallyBusyExt:
                case TelStatus.Tel_PartiallyBusyInt:
                    statusImg = Graphics.Graphics.Red_10x10;
                    break;
            }

            // Telephone status = idle or data status
            //
            if (statusImg == null)
            {
                switch (status.DataStatus)
                {
                    case DataStatus.Data_Away:
                    case DataStatus.Data_Lunch:
                    case DataStatus.Data_BeRightBack:
                        statusImg = Graphics.Graphics.Yellow_10x10;
                        break;

                    case DataStatus.Data_Busy:
                    case DataStatus.Data_Dnd:
                    case DataStatus.Data_Custom:
                        statusImg = Graphics.Graphics.Red_10x10;
                        break;

                    case DataStatus.Data_OnLine:
                    case DataStatus.Data_Idle:
                        statusImg = Graphics.Graphics.Green_10x10;
                        break;
                }
            }

            return statusImg;
        }

        /// <summary>
        /// Overlays up to two status images on a copy produced by ImageUtilities.CombineImages. The
        /// telephone image is placed in an 18x18 box at the top-right corner. For a 32-pixel-wide
        /// base that box starts at (14,0). The data image is placed in an 18x18 box at (18,18).
        /// </summary>
        private Image CombineImages(Image baseImage, Image teleStatusImage, Image dataStatusImage)
        {
            // Nothing to overlay, so the base image itself is returned unchanged.
            if (teleStatusImage == null && dataStatusImage == null)
                return baseImage;

            try
            {
                Image combinedImg = null;
                Size statusSize = new Size(18, 18);

                // Draw the teleStatusImage
                //
                if (teleStatusImage != null)
                {
                    Rectangle rc = new Rectangle(new Point(baseImage.Width - statusSize.Width, 0), statusSize);
                    combinedImg = ImageUtilities.CombineImages(baseImage, teleStatusImage, rc);
                }

                // Draw the dataStatusImage
                //
                if (dataStatusImage != null)
                {
                    Rectangle rc = new Rectangle(new Point(statusSize), statusSize);
                    // When a telephone overlay was drawn, the data dot is added to that result, so
                    // both overlays end up on one image.
                    combinedImg = ImageUtilities.CombineImages(combinedImg ?? baseImage, dataStatusImage, rc);
                }

                return combinedImg ?? baseImage;
            }
            catch
            {
                return baseImage;
            }
        }

        /// <summary>
        /// Combines device-type artwork with presence overlays for both the primary and the
        /// secondary slot. The telephone icon is used when the phone is active. Otherwise the
        /// forward icon is used, and it may be null.
        /// </summary>
        private Image[] GetPresenceImage(StatusData device)
        {
            Image[] combinedImages = new Image[2];
            Image[] baseImages = GetStatusTypeImage(device);
            Image telStatusImage = GetStatusImage(device.Status.TelStatus);

            // Tel_Offline is not included here, so an offline device shows no forward icon even
            // when forwarding is set.
            if (device.Status.TelStatus == TelStatus.Tel_Idle || device.Status.TelStatus == TelStatus.Tel_Unknown)
            {
                telStatusImage = GetStatusImage(device.Status.ForwardStatus);
            }

            // This resolves to the StatusInfo overload, so the dot reflects telephone busyness
            // before the data state.
            Image dataStatusImage = GetStatusImage(device.Status);

            combinedImages[0] = CombineImages(baseImages[0], telStatusImage, dataStatusImage);
            combinedImages[1] = CombineImages(baseImages[1], telStatusImage, dataStatusImage);

            // CombineImages returns at least its base image, so a null here means the theme
            // supplied no primary image, and the raw base array is returned.
            if (combinedImages[0] == null)
            {
                combinedImages = baseImages;
            }

            return combinedImages;
        }

        /// <summary>
        ///     Method gets called every time the blf is about to close a tab. This gives us the
        ///     opportunity to decide what to do with the tab.
        /// </summary>
        private void blfControl_OnTabClosing(object sender, FormClosingEventArgs e)
        {
            // Only TabItem senders are handled. For any other sender e.Cancel is left as it was,
            // so the close proceeds unless another handler cancels it.
            if (sender is TabItem tab)
            {
                bool cancel = !PromptRemovalOfTab(tab);
                e.Cancel = cancel;
            }
        }

        /// <summary>
        /// Asks for confirmation and returns true only when OK is chosen. Cancel is the default
        /// button, so pressing Enter keeps the tab.
        /// </summary>
        private bool PromptRemovalOfTab(TabItem tab)
        {
            string msgCaption = _generalResources.GetString("BLFCloseTabDialog.Caption");
            string msg = _generalResources.GetString("BLFRemoveItemDialog.Message");

            try
            {
                // The resource text is expected to contain a {0} placeholder for the quoted tab
                // title. A malformed format string throws FormatException, which is logged, and
                // the message is then shown unformatted.
                msg = string.Format(msg, $"\"{tab.Text}\"");
            }
            catch (Exception ex)
            {
                DebugOutput("Unable to format dialog message string: {0}", ex);
            }

            if (MsgBox.Show(
                msg,
                msgCaption,
                _generalResources.GetString("Button.OK"),
                _generalResources.GetString("Button.Cancel"),
                string.Empty,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2
                ) == DialogResult.OK)
            {
                return true;
            }

            return false;
        }

        private void blfControl_OnBLFItemDoubleClicked(object sender, BLFItem<System.Collections.Generic.List<StatusData>> item)
        {
            HandleBlfItemAction(item);
        }

        /// <summary>
        /// A dialable item is dialled. Otherwise the Identifier of its first device is treated as a
        /// link and opened with the shell, and missing devices or an empty identifier do nothing.
        /// </summary>
        private void HandleBlfItemAction(BLFItem<System.Collections.Generic.List<StatusData>> blfItem)
        {
            if (BlfItemCanDial(blfItem) == true)
            {
                Dial(blfItem);
            }
            else
            {
                // Launch item external action if is set
                //
                try
                {
                    string url = blfItem.Devices?.FirstOrDefault()?.Identifier;

                    if (!string.IsNullOrEmpty(url))
                    {
                        // Only absolute URIs that are neither file paths nor UNC shares are
                        // launched. A relative string fails TryCreate, and a local path or share
                        // is rejected by IsFile or IsUnc. Both cases are only logged.
                        if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && !uri.IsFile && !uri.IsUnc)
                        {
                            Process.Start(uri.AbsoluteUri);
                        }
                        else
                        {
                            DebugOutput("BLF item external action is not a link: {0}", url);
                        }
                    }
                }
                catch (Exception ex)
                {
                    DebugOutput("Unable to lauch BLF item external action: {0}", ex);
                }
            }
        }

        private void blfControl_OnBLFItemClicked(object sender, BLFItem<System.Collections.Generic.List<StatusData>> item)
        {
        }

        /// <summary>
        /// Reports whether two device lists refer to the same item. It is true as soon as any
        /// identifier of t1 appears in t2, compared case-insensitively. For example, ["A100"]
        /// against ["a100","B2"] gives true, and an empty t1 gives false.
        /// </summary>
        private bool blfControl_OnBLFCompare(System.Collections.Generic.List<StatusData> t1, System.Collections.Generic.List<StatusData> t2)
        {
            foreach (var i in t1)
            {
                if (t2.Any(x => x.Identifier.Equals(i.Identifier, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Merges an update into the existing list in place. Each device of t1 whose identifier
        /// exactly equals one in t2 takes that entry's Status. Entries of t2 with no match are
        /// dropped. The same t1 instance is returned, with its elements modified.
        /// </summary>
        private System.Collections.Generic.List<StatusData> blfControl_OnBLFItemDeviceUpdate(object sender, System.Collections.Generic.List<StatusData> t1, System.Collections.Generic.List<StatusData> t2)
        {
            var mergedList = t1;

            foreach (var i in t2)
            {
                // This match is an ordinal, case-sensitive equality, unlike the case-insensitive
                // test in blfControl_OnBLFCompare. "A100" in t1 is therefore not updated from
                // "a100" in t2.
                var device = mergedList.FirstOrDefault(x => x.Identifier == i.Identifier);
                if (device != null) device.Status = i.Status;
            }

            return mergedList;
        }

        /// <summary>
        /// Socket errors from the daemon are only logged. The daemon itself is not stopped or
        /// restarted here.
        /// </summary>
        private void presenceDaemon_OnException(object sender, SocketException e)
        {
            DebugOutput($"presenceDaemon_OnException::{e.ToString()}");
        }

        private void presenceDaemon_OnDataReceived(object sender, UDPData e)
        {
            try
            {
                // Ignore if nothing came in
                //
                if (e.Data == null || e.Data.Length == 0)
                {
                    return;
                }

                // The payload is decoded once for the trace line and again for parsing, and both
                // decodings yield the same text.
                DebugOutput("presenceDaemon_OnDataReceived()::[{0}]::{1}", e.UDPEndPoint.Address.ToString(), Encoding.UTF8.GetString(e.Data));

                StatusData[] statuses = StatusData.ParseXML(Encoding.UTF8.GetString(e.Data));

                if (statuses != null && statuses.Length > 0)
                {
                    // Each parsed status is posted on its own, so a datagram that carries several
                    // devices produces several engine updates.
                    foreach (StatusData status in statuses)
                    {
                        _operatorEngine.PostPresenceData(status);
                    }
                }
            }
            catch (Exception ex)
            {
                _operatorEngine.WriteToLog(ex.ToString());
            }
        }

        /// <summary>
        /// Writes a multi-line trace block for one status. The telephone, data and forward states
        /// are always included. The identifier, calendar and custom fields appear only when
        /// present.
        /// </summary>
        private void DumpStatusData(StatusData sData)
        {
            StringBuilder sb = new StringBuilder($"{Environment.NewLine}---- Begin StatusData----{Environment.NewLine}");

            if (!string.IsNullOrEmpty(sData.Identifier))
            {
                sb.AppendFormat("Id:{0}{1}", sData.Identifier, Environment.NewLine);
            }

            sb.AppendFormat("TelStatus:{0}{1}", sData.Status.TelStatus, Environment.NewLine);
            sb.AppendFormat("DataStatus:{0}{1}", sData.Status.DataStatus, Environment.NewLine);
            sb.AppendFormat("FwdStatus:{0}{1}", sData.Status.ForwardStatus, Environment.NewLine);

            if (sData.Status.CalendarStatus != null)
            {
                sb.AppendFormat("CalStatus:{0}{1}", sData.Status.CalendarStatus, Environment.NewLine);
            }

            if (!string.IsNullOrEmpty(sData.Status.CustomStatus))
            {
                sb.AppendFormat("CustomStatus:{0}{1}", sData.Status.CustomStatus, Environment.NewLine);
            }

            sb.AppendLine("-------End StatusData------");
            DebugOutput(sb.ToString());
        }

        /// <summary>
        /// Formats only when arguments are given, so a message containing braces, such as an
        /// exception text, is passed through untouched when no arguments follow. Output goes to the
        /// engine log at Trace level once an engine is set, and to System.Diagnostics.Trace before
        /// that.
        /// </summary>
        private void DebugOutput(string format, params object[] args)
        {
            try
            {
                string message = (args.Length > 0) ? string.Format(format, args) : format;

                if (_operatorEngine != null)
                    _operatorEngine.WriteToLog(LogLevels.Trace, $"PresenceHandler::{message}");
                else
                    Trace.WriteLine($"PresenceHandler::{message}");
            }
            catch { }
        }

        #endregion Private Methods
    }
}

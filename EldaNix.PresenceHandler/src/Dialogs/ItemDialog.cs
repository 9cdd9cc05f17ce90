/*
 * Edits one BLF panel entry in a Windows Forms dialog. The entry is a user with a list of devices,
 * a single extension, a trunk line or a trunk group. The caller builds the dialog with a mode and
 * may call SetItem to load a copy of an existing entry; GetItem hands back that copy with the
 * edits. The working entry lives in _item. CreateItem rebuilds it when the item type radio changes
 * while adding, and the text box, combo box and button handlers write into its device list. Almost
 * every handler ends in SetControlState, which recomputes the Add, Remove, Default and OK states.
 * Trunk identifiers are stored as "network_node_id": SerializeTrunkInput writes that form from the
 * three number boxes, and TryParseTrunkInfo splits it back into them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using EldaNix.PresenceHandler.Helpers;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.PresenceHandler.Properties;
using EldaNix.Windows.Forms.BLF;
using EldaNix.Windows.Forms.Rendering;
using BLFItemType = EldaNix.Windows.Forms.BLF.BLFItem<System.Collections.Generic.List<EldaNix.Presence.Base.Model.StatusData>>.BlfItemType;

namespace EldaNix.PresenceHandler.Dialogs
{
    public partial class ItemDialog : Form
    {
        /// <summary>
        /// Wraps a device so the combo box shows its identifier through ToString.
        /// </summary>
        private class DeviceWrapper
        {
            /// <summary>
            /// Read by OnSelectedDeviceChanged, OnRemoveDevice and OnDefaultDeviceChanged to reach
            /// the device behind the chosen combo entry.
            /// </summary>
            public StatusData Device { get; }

            public DeviceWrapper(StatusData device)
            {
                Device = device;
            }

            public override string ToString()
            {
                return Device.Identifier;
            }
        }

        /// <summary>
        /// Add lets the user pick the item type. Edit locks it, both through the disabled radios in
        /// ApplyEditMode and through the guard in OnItemTypeChanged. None disables the radios like
        /// Edit, but does not block type changes made from code.
        /// </summary>
        public enum EditMode
        {
            None,
            Add,
            Edit
        }

        /// <summary>
        /// Add stays disabled once a user holds this many devices: with 5 devices, Count &lt; 5 is
        /// false in SetControlState. A list loaded through SetItem is not trimmed to this size.
        /// </summary>
        private const int MaxItems = 5;

        /// <summary>
        /// Supplies every caption, button text and watermark, looked up by key.
        /// </summary>
        private readonly ComponentResourceManager _generalResources;
        /// <summary>
        /// Used for the icon label and set as ImageFont on every item CreateItem builds.
        /// </summary>
        private readonly Font _imageFont;
        /// <summary>
        /// The working entry. The constructor's CreateItem call sets it, SetItem replaces it with a
        /// clone, and each item type change while adding replaces it again.
        /// </summary>
        private BLFItem<List<StatusData>> _item;
        /// <summary>
        /// Set only in OnSelectedDeviceChanged; null while the combo box has no selection.
        /// </summary>
        private DeviceWrapper _selectedDevice;

        /// <summary>
        /// InitializeComponent runs first so the controls exist. The user layout is the starting
        /// state, matching radioItemTypeUser being checked in the designer. Mode is set before
        /// ApplyEditMode and SetupUserLayout, because both read it.
        /// </summary>
        public ItemDialog(ComponentResourceManager generalResources, Font imageFont, EditMode mode)
        {
            InitializeComponent();
            _generalResources = generalResources;
            _imageFont = imageFont;
            // The label shows item icons as glyph text from ApplyItemImage, so it needs this font
            // to draw them.
            labelFontImage.Font = imageFont;
            Mode = mode;
            // The item must exist before SetupUserLayout, which reads its device count.
            CreateItem(BLFItemType.User);
            ApplyEditMode();
            TranslateUi();
            ApplyColors();
            // Runs on the new user item with no devices, so OK and Remove start disabled. Add
            // starts disabled too, because the identifier box is empty.
            SetControlState();
            SetupUserLayout();
        }

        /// <summary>
        /// Passes the form to ColorProfile.ApplyProfile, then uses the profile values it hands back
        /// for the dialog's own back and fore colors.
        /// </summary>
        private void ApplyColors()
        {
            var themeInformation = ColorProfile.ActiveProfile;

            comboBoxDevices.UseCustomBackColor = true;
            // ApplyProfile takes the profile by ref, so the colors are read only after the call.
            ColorProfile.ApplyProfile(this, ref themeInformation);
            BackColor = themeInformation.DialogBackColor;
            ForeColor = themeInformation.DialogForeColor;
        }

        /// <summary>
        ///     Changes the item to be edited.
        /// </summary>
        /// <param name="item">The entry to be modified.</param>
        public void SetItem(BLFItem<List<StatusData>> item)
        {
            // The list and its StatusData elements are copied, so add, remove, IsDefault and
            // Identifier changes stay local to the dialog.
            _item = CloneItem(item);
            // The combo box lists devices in this order, and PopulateDeviceList selects index 0,
            // so the first identifier in sort order is selected on open.
            _item.Devices.Sort(Helpers.Helpers.OrderByIdentifier);
            // Runs after sorting, so the combo order and the first device, which feeds the
            // extension and trunk fields, both come from the sorted list.
            ApplyItem();
        }

        /// <summary>
        ///     Returns the item prepared for save.
        /// </summary>
        /// <returns>Prepared edited entry item.</returns>
        public BLFItem<List<StatusData>> GetItem()
        {
            // Returns the working copy itself. For a new entry this is the object that CreateItem
            // or OnAddDevice last built, with the edits made since.
            return _item;
        }

        /// <summary>
        ///     The mode in which the dialog will operate.
        /// </summary>
        public EditMode Mode { get; set; }

        /// <summary>
        ///     Creates a clone of the provided BLF entry.
        /// </summary>
        /// <param name="item">The entry to clone.</param>
        /// <returns>The clone of the entry.</returns>
        private BLFItem<List<StatusData>> CloneItem(BLFItem<List<StatusData>> item)
        {
            var result = item.Clone();
            // A null Devices list is left as item.Clone() produced it. Only a non-null list is
            // replaced by element clones.
            if (item.Devices != null)
            {
                result.Devices = item.Devices.Select(x => x.Clone()).ToList();
            }
            return result;
        }

        /// <summary>
        ///     Clears the list of extensions.
        /// </summary>
        private void ClearDeviceList()
        {
            comboBoxDevices.Text = string.Empty;
            comboBoxDevices.Items.Clear();
            // The box stays disabled until PopulateDeviceList finds at least one device to show.
            comboBoxDevices.Enabled = false;
        }

        /// <summary>
        ///     Fills the extension list with the provided values.
        /// </summary>
        /// <param name="devices">The list of extensions.</param>
        private void PopulateDeviceList(List<StatusData> devices)
        {
            ClearDeviceList();
            // devices must not be null. The combo box is re-enabled only when there is something
            // to pick.
            if (devices.Any())
            {
                comboBoxDevices.Enabled = true;
                foreach (var device in devices)
                {
                    // Each wrapper holds the StatusData object from the list passed in, usually
                    // _item.Devices. Default changes made through _selectedDevice therefore land
                    // in _item.
                    comboBoxDevices.Items.Add(new DeviceWrapper(device));
                }
            }
            if (comboBoxDevices.Items.Count > 0)
            {
                // Selecting index 0 raises SelectedIndexChanged, which refreshes _selectedDevice
                // and the default checkbox.
                comboBoxDevices.SelectedIndex = 0;
            }
        }

        private void ApplyEditMode()
        {
            // The item type can only be chosen when adding.
            radioItemTypeUser.Enabled = Mode == EditMode.Add;
            radioItemTypeDevice.Enabled = Mode == EditMode.Add;
            radioItemTypeTrunk.Enabled = Mode == EditMode.Add;
            radioItemTypeTrunkGroup.Enabled = Mode == EditMode.Add;
        }

        /// <summary>
        /// Replaces the designer's English texts with localized strings. The layout methods may
        /// later swap the identifier watermark for a per-type one.
        /// </summary>
        private void TranslateUi()
        {
            Text = _generalResources.GetString("BLFDialog.Caption");
            buttonCancel.Text = _generalResources.GetString("Button.Cancel");
            buttonOk.Text = _generalResources.GetString("Button.OK");
            radioItemTypeUser.Text = _generalResources.GetString("BLFDialog.ItemTypeUser");
            radioItemTypeDevice.Text = _generalResources.GetString("BLFDialog.ItemTypeExtension");
            radioItemTypeTrunk.Text = _generalResources.GetString("BLFDialog.ItemTypeTrunkLine");
            radioItemTypeTrunkGroup.Text = _generalResources.GetString("BLFDialog.ItemTypeTrunkGroup");
            checkBoxIsDefaultDevice.Text = _generalResources.GetString("BLFDialog.DefaultDialledNumber");
            textBoxIdentifier.WatermarkText = _generalResources.GetString("BLFDialog.WaterMarkIdentifier");
            textBoxDescription.WatermarkText = _generalResources.GetString("BLFDialog.WaterMarkDescription");
            textBoxNodeNumber.WatermarkText = _generalResources.GetString("BLFDialog.WaterMarkNode");
            textBoxNetworkNumber.WatermarkText = _generalResources.GetString("BLFDialog.WaterMarkNetwork");
        }

        /// <summary>
        /// The glyph string comes from Helpers.GetDeviceImage and is drawn in the image font the
        /// constructor set.
        /// </summary>
        private void ApplyItemImage(StatusType statusType)
        {
            labelFontImage.Text = Helpers.Helpers.GetDeviceImage(statusType);
        }

        /// <summary>
        /// Each click raises CheckedChanged twice, once for the radio that loses the check and once
        /// for the one that gains it. Only the checked radio matches a branch below, so the other
        /// call reaches only SetControlState.
        /// </summary>
        private void OnItemTypeChanged(object sender, EventArgs e)
        {
            // CheckedChanged still fires when Checked is set from code, even on a disabled radio,
            // so this guard keeps the item type fixed while editing.
            if (Mode == EditMode.Edit)
            {
                // Stop item type change in edit mode.
                return;
            }

            if (radioItemTypeUser.Checked)
            {
                // CreateItem replaces _item, so devices already added and any trunk identifier are
                // dropped; only the description text carries over.
                CreateItem(BLFItemType.User);
                _item.ItemType = BLFItemType.User;
                _item.DeviceImage = Helpers.Helpers.GetItemImage(BLFItemType.User);
                // In Add mode this also empties the combo box, which matches the empty device list
                // just created.
                SetupUserLayout();
            }

            if (radioItemTypeDevice.Checked)
            {
                CreateItem(BLFItemType.Device);
                _item.ItemType = BLFItemType.Device;
                _item.DeviceImage = Helpers.Helpers.GetItemImage(BLFItemType.Device);
                SetupDeviceLayout();
            }

            if (radioItemTypeTrunk.Checked)
            {
                CreateItem(BLFItemType.TrunkLine);
                _item.ItemType = BLFItemType.TrunkLine;
                _item.DeviceImage = Helpers.Helpers.GetItemImage(BLFItemType.TrunkLine);
                SetupTrunkLayout();
            }

            if (radioItemTypeTrunkGroup.Checked)
            {
                CreateItem(BLFItemType.TrunkGroup);
                _item.ItemType = BLFItemType.TrunkGroup;
                _item.DeviceImage = Helpers.Helpers.GetItemImage(BLFItemType.TrunkGroup);
                // true selects the trunk group watermark and icon instead of the trunk line ones.
                SetupTrunkLayout(true);
            }
            // Runs for both CheckedChanged calls of a click, so the button states follow the newly
            // created item.
            SetControlState();
        }

        /// <summary>
        /// Shows only the description and identifier boxes. The identifier box takes the combo
        /// box's 195 px width, because no add button sits beside it here.
        /// </summary>
        private void SetupDeviceLayout()
        {
            textBoxIdentifier.Width = comboBoxDevices.Width;
            textBoxDescription.Visible = true;
            textBoxIdentifier.Visible = true;
            comboBoxDevices.Visible = false;
            buttonAdd.Visible = false;
            buttonRemove.Visible = false;
            textBoxNetworkNumber.Visible = false;
            textBoxNodeNumber.Visible = false;
            checkBoxIsDefaultDevice.Visible = false;
            // This restores the generic watermark after a trunk layout has replaced it. In Edit
            // mode the type cannot change, so no trunk watermark can be left over.
            if (Mode == EditMode.Add)
            {
                textBoxIdentifier.WatermarkText = _generalResources.GetString("BLFDialog.WaterMarkIdentifier");
            }
            ApplyItemImage(StatusType.DiDevice);
        }

        private void SetupUserLayout()
        {
            // This narrows the identifier box back to 195 px, undoing the trunk layout's 222 px.
            // The box then ends at x 377 and the add button at x 381 fits beside it.
            textBoxIdentifier.Width = comboBoxDevices.Width;
            textBoxDescription.Visible = true;
            textBoxIdentifier.Visible = true;
            comboBoxDevices.Visible = true;
            buttonAdd.Visible = true;
            buttonRemove.Visible = true;
            textBoxNetworkNumber.Visible = false;
            textBoxNodeNumber.Visible = false;
            // This puts the checkbox one row below the combo box: (182,63) becomes (182,90), the
            // slot the node box uses in the trunk layout.
            checkBoxIsDefaultDevice.Location = new Point(comboBoxDevices.Location.X, comboBoxDevices.Location.Y + 27);
            // A null item or device list makes the lifted comparison false, so the checkbox stays
            // hidden until at least two devices exist.
            checkBoxIsDefaultDevice.Visible = _item?.Devices?.Count > 1;
            if (Mode == EditMode.Add)
            {
                textBoxIdentifier.WatermarkText = _generalResources.GetString("BLFDialog.WaterMarkIdentifier");
                // In Add mode the new user item has no devices, so the combo box is emptied here.
                // In Edit mode ApplyItem fills it right after this call.
                ClearDeviceList();
            }
            ApplyItemImage(StatusType.DiUser);
        }

        /// <summary>
        /// Serves both trunk kinds; isTrunkGroup changes only the watermark and the icon.
        /// </summary>
        private void SetupTrunkLayout(bool isTrunkGroup = false)
        {
            textBoxIdentifier.Size = textBoxDescription.Size;
            // The node box takes the combo box's slot (182,63) and the network box goes 27 px
            // lower. The identifier box widens to the description's 222 px because the add and
            // remove buttons are hidden.
            textBoxNodeNumber.Location = comboBoxDevices.Location;
            textBoxNetworkNumber.Location = new Point(textBoxNodeNumber.Location.X, textBoxNodeNumber.Location.Y + 27);
            textBoxDescription.Visible = true;
            textBoxIdentifier.Visible = true;
            comboBoxDevices.Visible = false;
            textBoxNetworkNumber.Visible = true;
            textBoxNodeNumber.Visible = true;
            checkBoxIsDefaultDevice.Visible = false;
            buttonAdd.Visible = false;
            buttonRemove.Visible = false;
            textBoxIdentifier.WatermarkText = isTrunkGroup ? _generalResources.GetString("BLFDialog.WaterMarkTrunkGroup") : _generalResources.GetString("BLFDialog.WaterMarkTrunkLine");
            ApplyItemImage(isTrunkGroup ? StatusType.DiTrunkGroup : StatusType.DiTrunkLine);
        }

        /// <summary>
        /// A user starts with no device; an extension or trunk holds one default device whose
        /// identifier the text boxes fill in. The description typed so far is kept. An extension is
        /// a switch device, PCX as the panel monitors it.
        /// </summary>
        private void CreateItem(BLFItemType itemType)
        {
            var devices = new List<StatusData>();
            // BLFItemType.User has no case and keeps the empty list.
            switch (itemType)
            {
                case BLFItemType.Device:
                    // Each identifier starts empty, so OK stays disabled until the text boxes fill
                    // it in.
                    devices.Add(new StatusBLFData(string.Empty, new StatusInfo {DeviceType = StatusType.PCX}) {IsDefault = true});
                    break;
                case BLFItemType.TrunkLine:
                    devices.Add(new StatusBLFData(string.Empty, new StatusInfo {DeviceType = StatusType.DiTrunkLine}) {IsDefault = true});
                    break;
                case BLFItemType.TrunkGroup:
                    devices.Add(new StatusBLFData(string.Empty, new StatusInfo {DeviceType = StatusType.DiTrunkGroup}) {IsDefault = true});
                    break;
            }

            _item = new BLFItem<List<StatusData>>(devices)
            {
                ItemType = itemType,
                DeviceImage = Helpers.Helpers.GetItemImage(itemType),
                ImageFont = _imageFont,
                Description = textBoxDescription.Text
            };
        }

        /// <summary>
        /// Shows the item being edited: its type, description and devices.
        /// </summary>
        private void ApplyItem()
        {
            // Taken from the sorted list; for an extension or a trunk, only this first device is
            // shown.
            var device = _item.Devices.FirstOrDefault();
            textBoxDescription.Text = _item.Description;
            switch (_item.ItemType)
            {
                case BLFItemType.Device:
                    // Setting Checked raises CheckedChanged. In Edit mode the guard in
                    // OnItemTypeChanged returns at once, so CreateItem does not replace the loaded
                    // item.
                    radioItemTypeDevice.Checked = true;
                    SetupDeviceLayout();
                    // Setting Text raises OnIdentifierChanged, which writes the trimmed text back
                    // into this device's identifier.
                    textBoxIdentifier.Text = device?.Identifier ?? string.Empty;
                    break;
                case BLFItemType.TrunkLine:
                case BLFItemType.TrunkGroup:
                    radioItemTypeTrunk.Checked = _item.ItemType == BLFItemType.TrunkLine;
                    radioItemTypeTrunkGroup.Checked = _item.ItemType == BLFItemType.TrunkGroup;
                    SetupTrunkLayout(_item.ItemType == BLFItemType.TrunkGroup);
                    // For example, "12_3_45" fills network 12, node 3 and identifier 45. If
                    // parsing fails, the three boxes keep their current text. These writes leave
                    // the identifier alone, since the trunk handlers act only on a focused box.
                    if (TryParseTrunkInfo(device?.Identifier, out var network, out var node, out var id))
                    {
                        textBoxNetworkNumber.Text = network.ToString();
                        textBoxNodeNumber.Text = node.ToString();
                        textBoxIdentifier.Text = id.ToString();
                    }
                    break;
                // Covers User and any type without a case of its own.
                default:
                    radioItemTypeUser.Checked = true;
                    SetupUserLayout();
                    PopulateDeviceList(_item.Devices);
                    break;
            }
            SetControlState();
        }

        /// <summary>
        /// Add needs an identifier and room for one more device; OK needs a description and
        /// devices that all have an identifier.
        /// </summary>
        private void SetControlState()
        {
            // A null item counts as an empty list, so OK stays disabled.
            var devices = _item?.Devices ?? new List<StatusData>();
            buttonAdd.Enabled = radioItemTypeUser.Checked && !string.IsNullOrWhiteSpace(textBoxIdentifier.Text) && devices.Count < MaxItems;
            buttonRemove.Enabled = radioItemTypeUser.Checked && _selectedDevice != null;
            // Same rule as SetupUserLayout, applied again after every add or remove. With one
            // device its default is fixed, so the checkbox is hidden.
            checkBoxIsDefaultDevice.Visible = radioItemTypeUser.Checked && devices.Count > 1;
            // For example, a trunk whose boxes are not all whole numbers has the identifier "", so
            // OK stays off even with a description.
            buttonOk.Enabled = !string.IsNullOrWhiteSpace(_item?.Description) && devices.Any() && devices.All(x => !string.IsNullOrEmpty(x.Identifier));
        }

        /// <summary>
        /// For a user the text is the next device to add; an extension takes it as its identifier,
        /// a trunk, as typed like the node and network numbers, as the id part of "network_node_id".
        /// </summary>
        private void OnIdentifierChanged(object sender, EventArgs e)
        {
            var device = _item?.Devices.FirstOrDefault();
            // For a user the text only gates Add through SetControlState; no device changes until
            // Add is clicked.
            if (device != null && radioItemTypeDevice.Checked)
            {
                device.Identifier = textBoxIdentifier.Text.Trim();
            }
            else if (device != null && textBoxIdentifier.Focused && (radioItemTypeTrunk.Checked || radioItemTypeTrunkGroup.Checked))
            {
                // While typing, the node and network boxes are re-read on each keystroke, so the
                // stored identifier always reflects all three boxes.
                device.Identifier = SerializeTrunkInput();
            }
            SetControlState();
        }

        /// <summary>
        /// Expects "network_node_id", e.g. "12_3_45" gives network 12, node 3, id 45. Empty tokens
        /// are dropped, so "12__3_45" also parses, while "12_3" fails. On failure the out values
        /// may already be partly set.
        /// </summary>
        private bool TryParseTrunkInfo(string value, out int network, out int node, out int id)
        {
            node = 0;
            network = 0;
            id = 0;

            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            // RemoveEmptyEntries also drops leading and trailing underscores, so "_12_3_45_"
            // parses the same as "12_3_45".
            var tokens = value.Split("_".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length == 3)
            {
                // int.TryParse with default styles accepts a leading sign and surrounding spaces,
                // so "-1" gives -1 and " 12" gives 12.
                if (!int.TryParse(tokens[0], out network))
                {
                    return false;
                }
                if (!int.TryParse(tokens[1], out node))
                {
                    return false;
                }
                return int.TryParse(tokens[2], out id);
            }
            return false;
        }

        /// <summary>
        /// Keeps _selectedDevice and the default checkbox in step with the combo box. It runs when
        /// PopulateDeviceList selects index 0 and when the user picks another entry.
        /// </summary>
        private void OnSelectedDeviceChanged(object sender, EventArgs e)
        {
            _selectedDevice = comboBoxDevices.SelectedItem as DeviceWrapper;
            if (_selectedDevice != null)
            {
                buttonRemove.Enabled = _selectedDevice != null;
                checkBoxIsDefaultDevice.Checked = _selectedDevice.Device.IsDefault;
                // The checkbox can be ticked only on a device that is not already the default and
                // whose type is DiDevice or DiExternal.
                checkBoxIsDefaultDevice.Enabled = !_selectedDevice.Device.IsDefault &&
                                                  (_selectedDevice.Device.Status.DeviceType == EldaNix.Presence.Base.Enums.StatusType.DiDevice ||
                                                   _selectedDevice.Device.Status.DeviceType == EldaNix.Presence.Base.Enums.StatusType.DiExternal);
            }
            else
            {
                // With no selection the checkbox is cleared and locked.
                checkBoxIsDefaultDevice.Checked = false;
                checkBoxIsDefaultDevice.Enabled = false;
            }
        }

        private void OnRemoveDevice(object sender, EventArgs e)
        {
            if (_selectedDevice != null)
            {
                // SetControlState at the end decides the button state again from _selectedDevice.
                buttonRemove.Enabled = false;
                // Every device whose identifier matches, ignoring case, is removed.
                _item.Devices.RemoveAll(x => x.Identifier.Equals(_selectedDevice.Device.Identifier, StringComparison.InvariantCultureIgnoreCase));
                // If the default was removed, the first remaining device in sort order takes over.
                // An empty list ends with no default.
                if (!_item.Devices.Any(x => x.IsDefault))
                {
                    var nextInLine = _item.Devices.FirstOrDefault();
                    if (nextInLine != null)
                    {
                        nextInLine.IsDefault = true;
                    }
                }
                // Rebuilding the list selects its new first entry, which refreshes the default
                // checkbox for that device.
                PopulateDeviceList(_item.Devices);
            }
            SetControlState();
        }

        private void OnAddDevice(object sender, EventArgs e)
        {
            // The button is disabled before any check, so the early returns below leave it
            // disabled.
            buttonAdd.Enabled = false;
            var identifier = textBoxIdentifier.Text.Trim();
            if (string.IsNullOrEmpty(identifier))
            {
                return;
            }

            //
            // Create new entry or add device.
            //
            if (_item == null)
            {
                // Builds a one-device item. Unlike the branch below, it sets no device type, no
                // default flag and no description.
                _item = new BLFItem<List<StatusData>>(new List<StatusData>
                {
                    new StatusBLFData(identifier, StatusInfo.Empty)
                });
            }
            else
            {
                // The duplicate check ignores case, so "Desk" and "desk" count as the same device.
                if (_item.Devices.Any(x => x.Identifier.Equals(identifier, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return;
                }
                // The parsed type later decides whether this device may be made the default
                // through the checkbox.
                var newDevice = new StatusBLFData(identifier, new StatusInfo {DeviceType = ParseDeviceType(identifier)});
                // The first device added to a list without a default becomes the default.
                if (!_item.Devices.Any(x => x.IsDefault))
                {
                    newDevice.IsDefault = true;
                }
                _item.Devices.Add(newDevice);
                // The sort keeps the combo box in OrderByIdentifier order, so the new device need
                // not land at index 0; PopulateDeviceList selects whichever device sorts first.
                _item.Devices.Sort(Helpers.Helpers.OrderByIdentifier);
            }
            PopulateDeviceList(_item.Devices);
            // Clearing the box raises OnIdentifierChanged, which for a user only refreshes the
            // control state.
            textBoxIdentifier.Clear();
            SetControlState();
        }

        /// <summary>
        /// Order matters. Up to 8 digits counts as an extension before the public-number test runs.
        /// "1234" gives DiDevice, "123456789" and "+4412" give DiExternal, "desk" gives DiUser.
        /// </summary>
        private EldaNix.Presence.Base.Enums.StatusType ParseDeviceType(string identifier)
        {
            if (IsExtension(identifier))
            {
                return EldaNix.Presence.Base.Enums.StatusType.DiDevice;
            }
            if (IsPublicNumber(identifier))
            {
                return EldaNix.Presence.Base.Enums.StatusType.DiExternal;
            }
            return EldaNix.Presence.Base.Enums.StatusType.DiUser;
        }

        /// <summary>
        /// Accepts 1 to 8 digits: "12345678" passes, "123456789" fails on length, and "12a" fails
        /// at 'a'.
        /// </summary>
        private bool IsExtension(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                return false;
            }
            if (identifier.Length > 8)
            {
                return false;
            }
            // char.IsDigit accepts any Unicode decimal digit, not only 0-9.
            foreach (var ch in identifier)
            {
                if (!char.IsDigit(ch))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Accepts digits of any length with an optional leading '+'. A lone "+" also returns true,
        /// because the loop skips it and finds nothing else to reject.
        /// </summary>
        private bool IsPublicNumber(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                return false;
            }
            // A '+' is accepted only as the first character.
            for (var i = 0; i < identifier.Length; i++)
            {
                if (i == 0)
                {
                    if (identifier[i] == '+')
                    {
                        continue;
                    }
                    if (!char.IsDigit(identifier[i]))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!char.IsDigit(identifier[i]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes every keystroke into the item, so OK follows the current text and a later
        /// CreateItem carries it over. It expects _item to be set, which the constructor's
        /// CreateItem call does before any input.
        /// </summary>
        private void OnDescriptionChanged(object sender, EventArgs e)
        {
            _item.Description = textBoxDescription.Text;
            SetControlState();
        }

        /// <summary>
        /// Runs on every activation of the form, not only the first, and each time returns focus to
        /// the description box.
        /// </summary>
        private void OnActivated(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textBoxDescription.Text))
            {
                // Puts the caret after the last character of a loaded description.
                textBoxDescription.SelectionStart = textBoxDescription.TextLength;
            }
            // Moving the caret to the end stops the whole combo text from showing as selected.
            if (comboBoxDevices.Items.Count > 0)
            {
                comboBoxDevices.SelectionStart = comboBoxDevices.Text.Length;
            }
            textBoxDescription.Focus();
        }

        private void OnDevicesKeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallows typed keys so the list changes only through the add and remove buttons.
            e.Handled = true;
        }

        /// <summary>
        /// The Focused guard ignores Checked changes made from code in OnSelectedDeviceChanged.
        /// Only a user click moves the default.
        /// </summary>
        private void OnDefaultDeviceChanged(object sender, EventArgs e)
        {
            if (checkBoxIsDefaultDevice.Focused && checkBoxIsDefaultDevice.Checked)
            {
                // The type test matches the one in OnSelectedDeviceChanged, so a device typed
                // DiUser can never become the default by click.
                if (_selectedDevice != null && (_selectedDevice.Device.Status.DeviceType == EldaNix.Presence.Base.Enums.StatusType.DiDevice ||
                                                _selectedDevice.Device.Status.DeviceType == EldaNix.Presence.Base.Enums.StatusType.DiExternal))
                {
                    // Clearing every flag before setting the selected one keeps exactly one
                    // default. The checkbox is then disabled, so a default can only be moved by
                    // checking another device, never cleared.
                    _item?.Devices?.ForEach(x => x.IsDefault = false);
                    _selectedDevice.Device.IsDefault = true;
                    checkBoxIsDefaultDevice.Enabled = false;
                }
            }
        }

        private void OnNetworkNumberChanged(object sender, EventArgs e)
        {
            // Only typing updates the identifier; Text set from code while the box has no focus
            // leaves the device untouched. A trunk entry keeps its identifier on its first device.
            if (textBoxNetworkNumber.Focused)
            {
                if (_item != null)
                {
                    var device = _item.Devices.FirstOrDefault();
                    if (device != null)
                    {
                        device.Identifier = SerializeTrunkInput();
                    }
                }
                SetControlState();
            }
        }

        /// <summary>
        /// Works like OnNetworkNumberChanged for the node box. Typing in any of the three trunk
        /// boxes rebuilds the whole identifier.
        /// </summary>
        private void OnNodeNumberChanged(object sender, EventArgs e)
        {
            if (textBoxNodeNumber.Focused)
            {
                if (_item != null)
                {
                    var device = _item.Devices.FirstOrDefault();
                    if (device != null)
                    {
                        device.Identifier = SerializeTrunkInput();
                    }
                }
                SetControlState();
            }
        }

        /// <summary>
        /// Builds the same "network_node_id" form that TryParseTrunkInfo reads, e.g. network 12,
        /// node 3, id 45 gives "12_3_45". If any field is not an int, it returns an empty string,
        /// and that empty string is stored as the identifier.
        /// </summary>
        private string SerializeTrunkInput()
        {
            // Parses in the order id, node, network, but writes network, node, id. Parsing also
            // normalizes the text, so an id typed as "045" is stored as 45.
            if (int.TryParse(textBoxIdentifier.Text, out int id))
            {
                if (int.TryParse(textBoxNodeNumber.Text, out int node))
                {
                    if (int.TryParse(textBoxNetworkNumber.Text, out int network))
                    {
                        return $"{network}_{node}_{id}";
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Disposes the designer's component container when disposing is true, then lets the base
        /// Form dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelFontImage = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.textBoxIdentifier = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.radioItemTypeUser = new System.Windows.Forms.RadioButton();
            this.radioItemTypeTrunk = new System.Windows.Forms.RadioButton();
            this.radioItemTypeTrunkGroup = new System.Windows.Forms.RadioButton();
            this.textBoxDescription = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.textBoxNetworkNumber = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.textBoxNodeNumber = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.comboBoxDevices = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.checkBoxIsDefaultDevice = new System.Windows.Forms.CheckBox();
            this.radioItemTypeDevice = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // labelFontImage
            // 
            this.labelFontImage.Location = new System.Drawing.Point(8, 7);
            this.labelFontImage.Margin = new System.Windows.Forms.Padding(0);
            this.labelFontImage.Name = "labelFontImage";
            this.labelFontImage.Size = new System.Drawing.Size(37, 37);
            this.labelFontImage.TabIndex = 13;
            this.labelFontImage.Text = "X";
            this.labelFontImage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelFontImage.UseCompatibleTextRendering = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(221, 150);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 27);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Location = new System.Drawing.Point(316, 150);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(87, 27);
            this.buttonOk.TabIndex = 11;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // textBoxIdentifier
            // 
            this.textBoxIdentifier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.textBoxIdentifier.Border.Class = "TextBoxBorder";
            this.textBoxIdentifier.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.textBoxIdentifier.Location = new System.Drawing.Point(182, 36);
            this.textBoxIdentifier.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxIdentifier.MaxLength = 50;
            this.textBoxIdentifier.Name = "textBoxIdentifier";
            this.textBoxIdentifier.Size = new System.Drawing.Size(195, 23);
            this.textBoxIdentifier.TabIndex = 1;
            this.textBoxIdentifier.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.textBoxIdentifier.WatermarkText = "Enter identifier";
            this.textBoxIdentifier.TextChanged += new System.EventHandler(this.OnIdentifierChanged);
            // 
            // radioItemTypeUser
            // 
            this.radioItemTypeUser.AutoSize = true;
            this.radioItemTypeUser.Checked = true;
            this.radioItemTypeUser.Location = new System.Drawing.Point(69, 12);
            this.radioItemTypeUser.Margin = new System.Windows.Forms.Padding(2);
            this.radioItemTypeUser.Name = "radioItemTypeUser";
            this.radioItemTypeUser.Size = new System.Drawing.Size(48, 19);
            this.radioItemTypeUser.TabIndex = 7;
            this.radioItemTypeUser.TabStop = true;
            this.radioItemTypeUser.Text = "User";
            this.radioItemTypeUser.UseVisualStyleBackColor = true;
            this.radioItemTypeUser.CheckedChanged += new System.EventHandler(this.OnItemTypeChanged);
            // 
            // radioItemTypeTrunk
            // 
            this.radioItemTypeTrunk.AutoSize = true;
            this.radioItemTypeTrunk.Location = new System.Drawing.Point(69, 58);
            this.radioItemTypeTrunk.Margin = new System.Windows.Forms.Padding(2);
            this.radioItemTypeTrunk.Name = "radioItemTypeTrunk";
            this.radioItemTypeTrunk.Size = new System.Drawing.Size(54, 19);
            this.radioItemTypeTrunk.TabIndex = 9;
            this.radioItemTypeTrunk.Text = "Trunk";
            this.radioItemTypeTrunk.UseVisualStyleBackColor = true;
            this.radioItemTypeTrunk.CheckedChanged += new System.EventHandler(this.OnItemTypeChanged);
            // 
            // radioItemTypeTrunkGroup
            // 
            this.radioItemTypeTrunkGroup.AutoSize = true;
            this.radioItemTypeTrunkGroup.Location = new System.Drawing.Point(69, 81);
            this.radioItemTypeTrunkGroup.Margin = new System.Windows.Forms.Padding(2);
            this.radioItemTypeTrunkGroup.Name = "radioItemTypeTrunkGroup";
            this.radioItemTypeTrunkGroup.Size = new System.Drawing.Size(89, 19);
            this.radioItemTypeTrunkGroup.TabIndex = 10;
            this.radioItemTypeTrunkGroup.Text = "Trunk group";
            this.radioItemTypeTrunkGroup.UseVisualStyleBackColor = true;
            this.radioItemTypeTrunkGroup.CheckedChanged += new System.EventHandler(this.OnItemTypeChanged);
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.textBoxDescription.Border.Class = "TextBoxBorder";
            this.textBoxDescription.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.textBoxDescription.Location = new System.Drawing.Point(182, 9);
            this.textBoxDescription.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxDescription.MaxLength = 50;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(222, 23);
            this.textBoxDescription.TabIndex = 0;
            this.textBoxDescription.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.textBoxDescription.WatermarkText = "Enter description";
            this.textBoxDescription.TextChanged += new System.EventHandler(this.OnDescriptionChanged);
            // 
            // textBoxNetworkNumber
            // 
            this.textBoxNetworkNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.textBoxNetworkNumber.Border.Class = "TextBoxBorder";
            this.textBoxNetworkNumber.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.textBoxNetworkNumber.Location = new System.Drawing.Point(181, 117);
            this.textBoxNetworkNumber.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxNetworkNumber.MaxLength = 8;
            this.textBoxNetworkNumber.Name = "textBoxNetworkNumber";
            this.textBoxNetworkNumber.Size = new System.Drawing.Size(222, 23);
            this.textBoxNetworkNumber.TabIndex = 6;
            this.textBoxNetworkNumber.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.textBoxNetworkNumber.WatermarkText = "Enter network number";
            this.textBoxNetworkNumber.TextChanged += new System.EventHandler(this.OnNetworkNumberChanged);
            // 
            // textBoxNodeNumber
            // 
            this.textBoxNodeNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.textBoxNodeNumber.Border.Class = "TextBoxBorder";
            this.textBoxNodeNumber.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.textBoxNodeNumber.Location = new System.Drawing.Point(182, 90);
            this.textBoxNodeNumber.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxNodeNumber.MaxLength = 8;
            this.textBoxNodeNumber.Name = "textBoxNodeNumber";
            this.textBoxNodeNumber.Size = new System.Drawing.Size(222, 23);
            this.textBoxNodeNumber.TabIndex = 5;
            this.textBoxNodeNumber.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.textBoxNodeNumber.WatermarkText = "Enter node number";
            this.textBoxNodeNumber.TextChanged += new System.EventHandler(this.OnNodeNumberChanged);
            // 
            // comboBoxDevices
            // 
            this.comboBoxDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDevices.DisplayMember = "Text";
            this.comboBoxDevices.Enabled = false;
            this.comboBoxDevices.FormattingEnabled = true;
            this.comboBoxDevices.ItemHeight = 15;
            this.comboBoxDevices.Location = new System.Drawing.Point(182, 63);
            this.comboBoxDevices.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxDevices.Name = "comboBoxDevices";
            this.comboBoxDevices.Size = new System.Drawing.Size(195, 23);
            this.comboBoxDevices.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.comboBoxDevices.TabIndex = 3;
            this.comboBoxDevices.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.comboBoxDevices.WatermarkEnabled = false;
            this.comboBoxDevices.SelectedIndexChanged += new System.EventHandler(this.OnSelectedDeviceChanged);
            this.comboBoxDevices.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnDevicesKeyPress);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAdd.Enabled = false;
            this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAdd.Image = global::EldaNix.PresenceHandler.Properties.Resources.Add_Gray_16x16;
            this.buttonAdd.Location = new System.Drawing.Point(381, 36);
            this.buttonAdd.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(21, 23);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.OnAddDevice);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemove.Enabled = false;
            this.buttonRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemove.Image = global::EldaNix.PresenceHandler.Properties.Resources.Remove_Gray_16x16;
            this.buttonRemove.Location = new System.Drawing.Point(381, 63);
            this.buttonRemove.Margin = new System.Windows.Forms.Padding(2);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(21, 23);
            this.buttonRemove.TabIndex = 4;
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.OnRemoveDevice);
            // 
            // checkBoxIsDefaultDevice
            // 
            this.checkBoxIsDefaultDevice.AutoSize = true;
            this.checkBoxIsDefaultDevice.Location = new System.Drawing.Point(8, 150);
            this.checkBoxIsDefaultDevice.Name = "checkBoxIsDefaultDevice";
            this.checkBoxIsDefaultDevice.Size = new System.Drawing.Size(64, 19);
            this.checkBoxIsDefaultDevice.TabIndex = 14;
            this.checkBoxIsDefaultDevice.Text = "Default";
            this.checkBoxIsDefaultDevice.UseVisualStyleBackColor = true;
            this.checkBoxIsDefaultDevice.CheckedChanged += new System.EventHandler(this.OnDefaultDeviceChanged);
            // 
            // radioItemTypeDevice
            // 
            this.radioItemTypeDevice.AutoSize = true;
            this.radioItemTypeDevice.Location = new System.Drawing.Point(69, 35);
            this.radioItemTypeDevice.Margin = new System.Windows.Forms.Padding(2);
            this.radioItemTypeDevice.Name = "radioItemTypeDevice";
            this.radioItemTypeDevice.Size = new System.Drawing.Size(60, 19);
            this.radioItemTypeDevice.TabIndex = 8;
            this.radioItemTypeDevice.Text = "Device";
            this.radioItemTypeDevice.UseVisualStyleBackColor = true;
            this.radioItemTypeDevice.CheckedChanged += new System.EventHandler(this.OnItemTypeChanged);
            // 
            // ItemDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 180);
            this.Controls.Add(this.radioItemTypeDevice);
            this.Controls.Add(this.checkBoxIsDefaultDevice);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.comboBoxDevices);
            this.Controls.Add(this.textBoxNodeNumber);
            this.Controls.Add(this.textBoxNetworkNumber);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.radioItemTypeTrunkGroup);
            this.Controls.Add(this.radioItemTypeTrunk);
            this.Controls.Add(this.radioItemTypeUser);
            this.Controls.Add(this.textBoxIdentifier);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelFontImage);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ItemDialog";
            this.ShowInTaskbar = false;
            this.Text = "ItemDialog";
            this.Activated += new System.EventHandler(this.OnActivated);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Label labelFontImage;
        /// <summary>
        /// InitializeComponent never creates a container, so this stays null and Dispose skips it.
        /// </summary>
        private IContainer components = null;
        private Button buttonCancel;
        private Button buttonOk;
        private TextBoxX textBoxIdentifier;
        private RadioButton radioItemTypeUser;
        private RadioButton radioItemTypeTrunk;
        private RadioButton radioItemTypeTrunkGroup;
        private TextBoxX textBoxDescription;
        /// <summary>
        /// SetupTrunkLayout moves this box from its designer spot (181,117) to (182,90).
        /// </summary>
        private TextBoxX textBoxNetworkNumber;
        /// <summary>
        /// SetupTrunkLayout moves this box into the combo box's spot at (182,63).
        /// </summary>
        private TextBoxX textBoxNodeNumber;
        private ComboBoxEx comboBoxDevices;
        private Button buttonAdd;
        private Button buttonRemove;
        /// <summary>
        /// SetupUserLayout moves this checkbox from its designer spot (8,150) to (182,90), below
        /// the combo box.
        /// </summary>
        private CheckBox checkBoxIsDefaultDevice;
        private RadioButton radioItemTypeDevice;

        #endregion
    }
}

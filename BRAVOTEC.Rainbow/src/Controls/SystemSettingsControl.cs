/*
 * Edits a clone of an ISystemSettings object: the chosen system, the custom system's host and
 * application credentials, proxy details, and a mapping from two attribute names onto search types
 * built by drag and drop. Assigning Settings clones the value and fills every control through
 * ApplySettings; after that, each change handler writes straight into the clone and sets
 * HasChanges. Handlers ignore events from controls that lack focus, so filling controls from code
 * never counts as a user edit. The custom system is the first entry whose IsSystem is false, and
 * its fields are shown only while it is selected. Mappings are held in the clone's
 * AttributeMappings dictionary and shown twice: as the second column of the assigned list and as
 * bold text in the available list.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Common;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Windows.Forms.Rendering;
using Settings = BRAVOTEC.Rainbow.Translations.Settings;

namespace BRAVOTEC.Rainbow.Controls
{
    public partial class SystemSettingsControl : SettingsControl
    {
        /// <summary>
        /// The clone made in the Settings setter; handlers change it in place, so the getter
        /// returns the edited object.
        /// </summary>
        private ISystemSettings _settings;
        private readonly ComponentResourceManager _settingsResources;
        /// <summary>
        /// Attribute names offered for dragging; each one may be mapped to at most one search type
        /// at a time.
        /// </summary>
        private readonly List<string> _rainbowAttributes = new List<string> { "Title", "NickName" };
        /// <summary>
        /// Pointer area set on mouse down in the available list; dragging begins only once the
        /// pointer leaves it. Rectangle.Empty means no drag is pending.
        /// </summary>
        private Rectangle _dragBox;
        /// <summary>
        /// Index of the item pressed in the available list, or -1 when no drag is pending.
        /// </summary>
        private int _draggedItemIndex;

        #region Construction


        public SystemSettingsControl()
        {
            // Must come first, because the steps below set properties on the controls it creates.
            InitializeComponent();
            // Must be created before TranslateUi, which reads every label and column text from it.
            _settingsResources = new ComponentResourceManager(typeof(Settings));
            _dragBox = Rectangle.Empty;
            _draggedItemIndex = -1;
            Font = SystemFonts.MessageBoxFont;
            ApplyColors();
            TranslateUi();
        }

        #endregion

        #region Methods

        public override bool ReadOnly
        {
            // Only true has an effect; setting false does not re-enable controls already locked.
            set
            {
                if (value)
                {
                    SetReadOnly();
                }
            }
        }

        private void SetReadOnly()
        {
            if (InvokeRequired)
            {
                // Re-runs the method on the UI thread, because controls may only be changed from
                // the thread that created them.
                Invoke(new Action(SetReadOnly));
                return;
            }
            comboBoxSystems.Enabled = false;
            textBoxApplicationId.ReadOnly = true;
            textBoxApplicationKey.ReadOnly = true;
            textBoxHost.ReadOnly = true;
            textBoxProxyUrl.ReadOnly = true;
            textBoxProxyUser.ReadOnly = true;
            textBoxProxyPassword.ReadOnly = true;
            comboBoxSystems.SelectedText = " ";
            listViewAvailableAttributes.Enabled = false;
            listViewAssignedAttributes.Enabled = false;
            buttonClearSelected.Enabled = false;
        }

        private void TranslateUi()
        {
            tabItemGeneral.Text = _settingsResources.GetString("General");
            tabItemMappings.Text = _settingsResources.GetString("Mappings");
            labelSystem.Text = _settingsResources.GetString("System");
            labelHost.Text = _settingsResources.GetString("Host");
            labelAppId.Text = _settingsResources.GetString("AppId");
            labelAppKey.Text = _settingsResources.GetString("AppKey");
            labelProxyUrl.Text = _settingsResources.GetString("ProxyUrl");
            labelProxyUser.Text = _settingsResources.GetString("ProxyUser");
            labelProxyPassword.Text = _settingsResources.GetString("ProxyPassword");
            labelMappings.Text = _settingsResources.GetString("AttributeMappings");
            columnAttributes.Text = _settingsResources.GetString("ColumnAttributes");
            columnFields.Text = _settingsResources.GetString("ColumnFieldNames");
            columnAssignedAttribute.Text = _settingsResources.GetString("ColumnAssignedAttribute");
            buttonClearSelected.Text = _settingsResources.GetString("ButtonClearSelected");
        }
        #endregion

        #region ControlBase Implementation

        public ISystemSettings Settings
        {
            get { return _settings; }
            set
            {
                // Works on a clone, so edits stay out of the caller's object until it reads
                // Settings back. A null value throws here, before any control is touched.
                _settings = (ISystemSettings)value.Clone();
                ApplySettings();
            }
        }

        /// <summary>
        /// Fills the combo box, the custom system's text boxes, the proxy fields and both lists,
        /// then lays out the rows. Every programmatic change here raises Changed events, but their
        /// handlers return early because the controls are not focused.
        /// </summary>
        private void ApplySettings()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ApplySettings));
                return;
            }
            var selectedIndex = 0;
            var itemIndex = 0;
            // Ids 1, 2 and 99 get translated descriptions; other ids keep the description they
            // arrived with.
            foreach (var item in _settings.Systems)
            {
                switch (item.Id)
                {
                    case 1:
                        item.Description = _settingsResources.GetString("System.Default");
                        break;

                    case 2:
                        item.Description = _settingsResources.GetString("System.China");
                        break;

                    case 99:
                        item.Description = _settingsResources.GetString("System.Custom");
                        break;
                }
                comboBoxSystems.Items.Add(item);
                // Records the position of the system whose Id matches SelectedSystem. If none
                // matches, the first item stays selected.
                if (_settings.SelectedSystem.Id == item.Id)
                {
                    selectedIndex = itemIndex;
                }
                itemIndex++;
            }
            comboBoxSystems.SelectedIndex = selectedIndex;
            // Throws InvalidOperationException when the list has no entry whose IsSystem is false.
            var info = GetCustomSystemInfo();
            textBoxHost.Text = info.Host;
            textBoxApplicationId.Text = info.ApplicationId;
            textBoxApplicationKey.Text = info.ApplicationKey;
            textBoxProxyUrl.Text = _settings.ProxyUrl;
            textBoxProxyUser.Text = _settings.ProxyUser;
            textBoxProxyPassword.Text = _settings.ProxyPassword;
            PopulateAvailableAttributes(_settings.AttributeMappings);
            PopulateMappedAttributes(_settings.AttributeMappings);
            SetControlState();
        }

        /// <summary>
        /// Lists every name in _rainbowAttributes and bolds those already used as a mapping value.
        /// ContainsValue compares with case, so "title" would not bold "Title".
        /// </summary>
        private void PopulateAvailableAttributes(Dictionary<WellKnownSearchType, string> mappings)
        {
            listViewAvailableAttributes.Items.Clear();
            foreach (var attribute in _rainbowAttributes)
            {
                var item = new ListViewItem
                {
                    Tag = WellKnownSearchType.Nothing, 
                    Text = attribute
                };
                if (mappings.ContainsValue(attribute))
                {
                    item.Font = new Font(item.Font, FontStyle.Bold);
                }
                listViewAvailableAttributes.Items.Add(item);
            }
        }

        /// <summary>
        /// Builds one row per supported search type in a fixed order; the second column holds the
        /// mapped attribute or stays empty. Keys outside SupportedAttributes remain in the
        /// dictionary but are not shown.
        /// </summary>
        private void PopulateMappedAttributes(Dictionary<WellKnownSearchType, string> mappings)
        {
            listViewAssignedAttributes.Items.Clear();
            foreach (var searchType in SupportedAttributes())
            {
                var item = CreateListViewItem(searchType);
                if (mappings.ContainsKey(searchType))
                {
                    // SubItems[1] exists because CreateListViewItem always builds two columns.
                    item.SubItems[1].Text = mappings[searchType];
                }
                listViewAssignedAttributes.Items.Add(item);
            }
        }

        private ListViewItem CreateListViewItem(WellKnownSearchType searchType)
        {
            // The Tag carries the search type, which AssignMappedAttribute and
            // ClearSelectedAttribute read back to update the dictionary.
            var item = new ListViewItem(new[] { searchType.ToString(), string.Empty }) { Tag = searchType };
            return item;
        }

        private ListViewItem CreateListViewItem(KeyValuePair<WellKnownSearchType, string> mapping)
        {
            var item = new ListViewItem(new[] { mapping.Key.ToString(), mapping.Value }) { Tag = mapping.Key };
            return item;
        }

        /// <summary>
        /// Returns 52 search types in row order: Email, Name, BRAVOTECDefinedAttributes, then
        /// attributes 1 through 49.
        /// </summary>
        private List<WellKnownSearchType> SupportedAttributes()
        {
            return new List<WellKnownSearchType>
            {
                WellKnownSearchType.Email,
                WellKnownSearchType.Name,
                WellKnownSearchType.BRAVOTECDefinedAttributes,
                WellKnownSearchType.BRAVOTECAttributes1,
                WellKnownSearchType.BRAVOTECAttributes2,
                WellKnownSearchType.BRAVOTECAttributes3,
                WellKnownSearchType.BRAVOTECAttributes4,
                WellKnownSearchType.BRAVOTECAttributes5,
                WellKnownSearchType.BRAVOTECAttributes6,
                WellKnownSearchType.BRAVOTECAttributes7,
                WellKnownSearchType.BRAVOTECAttributes8,
                WellKnownSearchType.BRAVOTECAttributes9,
                WellKnownSearchType.BRAVOTECAttributes10,
                WellKnownSearchType.BRAVOTECAttributes11,
                WellKnownSearchType.BRAVOTECAttributes12,
                WellKnownSearchType.BRAVOTECAttributes13,
                WellKnownSearchType.BRAVOTECAttributes14,
                WellKnownSearchType.BRAVOTECAttributes15,
                WellKnownSearchType.BRAVOTECAttributes16,
                WellKnownSearchType.BRAVOTECAttributes17,
                WellKnownSearchType.BRAVOTECAttributes18,
                WellKnownSearchType.BRAVOTECAttributes19,
                WellKnownSearchType.BRAVOTECAttributes20,
                WellKnownSearchType.BRAVOTECAttributes21,
                WellKnownSearchType.BRAVOTECAttributes22,
                WellKnownSearchType.BRAVOTECAttributes23,
                WellKnownSearchType.BRAVOTECAttributes24,
                WellKnownSearchType.BRAVOTECAttributes25,
                WellKnownSearchType.BRAVOTECAttributes26,
                WellKnownSearchType.BRAVOTECAttributes27,
                WellKnownSearchType.BRAVOTECAttributes28,
                WellKnownSearchType.BRAVOTECAttributes29,
                WellKnownSearchType.BRAVOTECAttributes30,
                WellKnownSearchType.BRAVOTECAttributes31,
                WellKnownSearchType.BRAVOTECAttributes32,
                WellKnownSearchType.BRAVOTECAttributes33,
                WellKnownSearchType.BRAVOTECAttributes34,
                WellKnownSearchType.BRAVOTECAttributes35,
                WellKnownSearchType.BRAVOTECAttributes36,
                WellKnownSearchType.BRAVOTECAttributes37,
                WellKnownSearchType.BRAVOTECAttributes38,
                WellKnownSearchType.BRAVOTECAttributes39,
                WellKnownSearchType.BRAVOTECAttributes40,
                WellKnownSearchType.BRAVOTECAttributes41,
                WellKnownSearchType.BRAVOTECAttributes42,
                WellKnownSearchType.BRAVOTECAttributes43,
                WellKnownSearchType.BRAVOTECAttributes44,
                WellKnownSearchType.BRAVOTECAttributes45,
                WellKnownSearchType.BRAVOTECAttributes46,
                WellKnownSearchType.BRAVOTECAttributes47,
                WellKnownSearchType.BRAVOTECAttributes48,
                WellKnownSearchType.BRAVOTECAttributes49
            };
        }

        private void ApplyColors()
        {
            var profile = ColorProfile.ActiveProfile;
            ColorProfile.ApplyProfile(this, ref profile);
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Swallows every key press, so combo text cannot be typed and a system can only be chosen
        /// from the list.
        /// </summary>
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void OnSystemChanged(object sender, EventArgs e)
        {
            // Skips changes made from code, such as setting SelectedIndex in ApplySettings, so
            // that only user choices mark the settings changed.
            if (comboBoxSystems.Focused == false)
            {
                return;
            }
            var info = comboBoxSystems.SelectedItem as SystemInfo;
            if (info == null)
            {
                return;
            }
            _settings.SelectedSystem = info;
            // When the custom system is chosen, its stored values are copied into the text boxes.
            // Their Changed handlers do nothing then, because the combo box holds the focus.
            if (_settings.SelectedSystem.IsSystem == false)
            {
                textBoxHost.Text = _settings.SelectedSystem.Host;
                textBoxApplicationId.Text  = _settings.SelectedSystem.ApplicationId;
                textBoxApplicationKey.Text = _settings.SelectedSystem.ApplicationKey;
            }
            SetControlState();
            HasChanges = true;
        }

        private void OnHostChanged(object sender, EventArgs e)
        {
            if (textBoxHost.Focused == false)
            {
                return;
            }
            // Writes into the custom system entry itself, so its value is kept even after another
            // system is selected.
            var info = GetCustomSystemInfo();
            info.Host = textBoxHost.Text;
            HasChanges = true;
        }


        private void OnApplicationIdChanged(object sender, EventArgs e)
        {
            if (textBoxApplicationId.Focused == false)
            {
                return;
            }
            var info = GetCustomSystemInfo();
            info.ApplicationId = textBoxApplicationId.Text;
            HasChanges = true;
        }

        private void OnApplicationKeyChanged(object sender, EventArgs e)
        {
            if (textBoxApplicationKey.Focused == false)
            {
                return;
            }
            var info = GetCustomSystemInfo();
            info.ApplicationKey = textBoxApplicationKey.Text;
            HasChanges = true;
        }

        private void OnProxyUrlChanged(object sender, EventArgs e)
        {
            if (textBoxProxyUrl.Focused == false)
            {
                return;
            }
            if (!string.IsNullOrEmpty(textBoxProxyUrl.Text) &&
                textBoxProxyUrl.Text.StartsWith("http", StringComparison.InvariantCultureIgnoreCase) &&
                Uri.IsWellFormedUriString(textBoxProxyUrl.Text, UriKind.Absolute))
            {
                _settings.ProxyUrl = textBoxProxyUrl.Text;
                HasChanges = true;
            }
            else
            {
                _settings.ProxyUrl = string.Empty;
                HasChanges = true;
            }
        }

        private void OnProxyUserChanged(object sender, EventArgs e)
        {
            if (textBoxProxyUser.Focused == false)
            {
                return;
            }
            _settings.ProxyUser = textBoxProxyUser.Text;
            HasChanges = true;
        }

        private void OnProxyPasswordChanged(object sender, EventArgs e)
        {
            if (textBoxProxyPassword.Focused == false)
            {
                return;
            }
            _settings.ProxyPassword = textBoxProxyPassword.Text;
            HasChanges = true;
        }

        private SystemInfo GetCustomSystemInfo()
        {
            return _settings.Systems.First(x => x.IsSystem == false);
        }

        /// <summary>
        /// Shows the three custom fields only for the custom system and stacks the proxy rows
        /// directly beneath the last visible row.
        /// </summary>
        private void SetControlState()
        {
            var system = _settings.SelectedSystem;
            labelHost.Visible = labelAppId.Visible = labelAppKey.Visible = !system.IsSystem;
            textBoxHost.Visible = textBoxApplicationId.Visible = textBoxApplicationKey.Visible = !system.IsSystem;
            // With the designer's 23-pixel height and 2-pixel bottom margin, this offset is 25.
            // For a built-in system the proxy rows land at Y 34, 59 and 84, in place of the hidden
            // fields. For the custom system, the application key at 84 puts them at 109, 134 and
            // 159.
            var offset = textBoxHost.Height + textBoxHost.Margin.Bottom;
            var positionControl = system.IsSystem ? textBoxHost.Location : new Point(textBoxApplicationKey.Location.X, textBoxApplicationKey.Location.Y + offset);
            // The label takes the text box's Y so that both controls in a row stay aligned.
            var positionLabel = system.IsSystem ? labelHost.Location : new Point(labelAppKey.Location.X, positionControl.Y);
            textBoxProxyUrl.Location = positionControl;
            labelProxyUrl.Location = positionLabel;
            positionControl.Y += offset;
            positionLabel.Y += offset;
            textBoxProxyUser.Location = positionControl;
            labelProxyUser.Location = positionLabel;
            positionControl.Y += offset;
            positionLabel.Y += offset;
            textBoxProxyPassword.Location = positionControl;
            labelProxyPassword.Location = positionLabel;
        }

        #endregion

        #region Listview Events

        private void OnAttributeMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Hit-tests the current cursor position, converted to list coordinates, to find
                // the pressed item. A press on empty space clears any pending drag.
                var position = listViewAvailableAttributes.PointToClient(Control.MousePosition);
                var item = listViewAvailableAttributes.GetItemAt(position.X, position.Y);
                if (!string.IsNullOrEmpty(item?.Text))
                {
                    var dragSize = SystemInformation.DragSize;
                    // Centres a box the size of SystemInformation.DragSize on the press point, so
                    // a small jitter of the pointer does not start a drag.
                    _dragBox = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
                    _draggedItemIndex = item.Index;
                }
                else
                {
                    _dragBox = Rectangle.Empty;
                    _draggedItemIndex = -1;
                }
            }
            catch
            {
                // Any failure leaves no drag pending.
                _dragBox = Rectangle.Empty;
                _draggedItemIndex = -1;
            }
        }

        private void OnAttributeMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // A drag starts only when the left button is held, an item was recorded, and the
                // pointer has left the drag box.
                if ((e.Button == MouseButtons.Left) &&
                    _draggedItemIndex >= 0 &&
                    _dragBox != Rectangle.Empty && 
                    !_dragBox.Contains(e.X, e.Y))
                {
                    var item = listViewAvailableAttributes.Items[_draggedItemIndex];
                    if (item != null)
                    {
                        // Drags the attribute name as text; the drop handler reads it back with
                        // DataFormats.Text.
                        listViewAvailableAttributes.DoDragDrop(item.Text, DragDropEffects.Copy);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Releasing the button cancels the pending drag, so the next move does not start one.
        /// </summary>
        private void OnAttributeMouseUp(object sender, MouseEventArgs e)
        {
            _dragBox = Rectangle.Empty;
            _draggedItemIndex = -1;
        }

        private void OnAssignedAttributesDragEnter(object sender, DragEventArgs e)
        {
            // Accepts every drag as a copy; the drop handler then checks the data and ignores
            // anything that is not usable text.
            e.Effect = DragDropEffects.Copy;
        }

        private void OnAssignedAttributesDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                var attribute = (string)e.Data.GetData(DataFormats.Text);
                if (string.IsNullOrEmpty(attribute))
                {
                    return;
                }
                var position = listViewAssignedAttributes.PointToClient(Control.MousePosition);
                var item = listViewAssignedAttributes.GetItemAt(position.X, position.Y);
                // Dropping outside any row assigns nothing.
                if (item != null)
                {
                    // Clearing first keeps an attribute on a single row. For example, dropping
                    // "Title" on Name after it was on Email empties Email, then fills Name.
                    ClearMappedAttribute(attribute);
                    AssignMappedAttribute(item, attribute);
                }
                // Repaints both lists so that font and text changes show immediately.
                listViewAvailableAttributes.Invalidate();
                listViewAssignedAttributes.Invalidate();
                HasChanges = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Empties every row showing this attribute, ignoring case. From the dictionary it removes
        /// only the first matching entry, and only if that entry's key is not
        /// WellKnownSearchType.Nothing.
        /// </summary>
        private void ClearMappedAttribute(string attribute)
        {
            foreach (ListViewItem item in listViewAssignedAttributes.Items)
            {
                if (item.SubItems[1].Text.Equals(attribute, StringComparison.CurrentCultureIgnoreCase))
                {
                    item.SubItems[1].Text = string.Empty;
                }
            }
            var defaultMapping = _settings.AttributeMappings.FirstOrDefault(x => x.Value.Equals(attribute, StringComparison.CurrentCultureIgnoreCase));
            if (defaultMapping.Key != WellKnownSearchType.Nothing)
            {
                _settings.AttributeMappings.Remove(defaultMapping.Key);
            }
        }

        /// <summary>
        /// Writes the attribute into the row and into the dictionary, replacing any earlier value
        /// for that search type, then bolds the attribute in the available list. Rows whose Tag is
        /// not a search type are left unchanged.
        /// </summary>
        private void AssignMappedAttribute(ListViewItem item, string attribute)
        {
            if (item == null || !(item.Tag is WellKnownSearchType))
            {
                return;
            }
            var searchType = (WellKnownSearchType)item.Tag;
            item.SubItems[1].Text = attribute;
            if (_settings.AttributeMappings.ContainsKey(searchType))
            {
                _settings.AttributeMappings[searchType] = attribute;
            }
            else
            {
                _settings.AttributeMappings.Add(searchType, attribute);
            }
            // FindItemWithText matches items whose text starts with the given string.
            var available = listViewAvailableAttributes.FindItemWithText(attribute);
            if (available != null)
            {
                available.Font = new Font(available.Font, FontStyle.Bold);
            }
        }

        /// <summary>
        /// For each selected row that holds a mapping, sets the attribute back to regular font in
        /// the available list, then empties the row and removes its dictionary entry. HasChanges is
        /// set only when at least one row is selected.
        /// </summary>
        private void OnClearSelectedAttributes(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewAssignedAttributes.SelectedItems)
            {
                if (!string.IsNullOrEmpty(item.SubItems[1].Text))
                {
                    var availableItem = listViewAvailableAttributes.FindItemWithText(item.SubItems[1].Text);
                    if (availableItem != null)
                    {
                        availableItem.Font = new Font(availableItem.Font, FontStyle.Regular);
                    }
                }
                ClearSelectedAttribute(item);
                HasChanges = true;
            }
        }

        /// <summary>
        /// The row text is emptied even when its Tag is not a search type; the dictionary changes
        /// only when it is.
        /// </summary>
        private void ClearSelectedAttribute(ListViewItem item)
        {
            item.SubItems[1].Text = string.Empty;
            if (!(item.Tag is WellKnownSearchType))
            {
                return;
            }
            var searchType = (WellKnownSearchType)item.Tag;
            if (_settings.AttributeMappings.ContainsKey(searchType))
            {
                _settings.AttributeMappings.Remove(searchType);
            }
        }

        private void OnAssignedAttributeIndexChanged(object sender, EventArgs e)
        {
            // Keeps Clear disabled until at least one assigned row is selected.
            buttonClearSelected.Enabled = listViewAssignedAttributes.SelectedItems.Count > 0;
        }

        #endregion
    }
}

/*
 * Lets the user choose an LDAP object class and map its attributes onto well-known search fields
 * by dragging attribute names from one list onto rows of another. The dialog works on a separate
 * LdapSettings object taken from the Settings setter, and each mapping is kept in two places at
 * once: an LdapSearchable in _newSettings.Searchables and the second column of its row in
 * lvMappedAttributes. Selecting a class rebuilds the attribute list from that class and its
 * superior chain, then replays stored mappings onto the rows, bolding each attribute in use. The
 * OK button is enabled only while ObjectId, FirstName, LastName and DisplayName each have an
 * attribute. Load selects the class named in LdapObjectClassFilter, so Settings should be assigned
 * before the dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory.LDAP.Interfaces;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.UnifiedDirectory.LDAP.Dialogs
{
    /// <summary>
    /// A form for configuring the LDAP mappings.
    /// </summary>
    public class LdapSettingsMappingsDialog : Form
    {
        #region Public Class

        /// <summary>
        /// A list view that suppresses background erasing to reduce flicker.
        /// </summary>
        public class FlickerFreeListView : ListView
        {
            #region Constructors and Destructors

            /// <summary>
            /// Constructor.
            /// </summary>
            public FlickerFreeListView()
            {
                // Double buffering, with all painting done in WM_PAINT, keeps rows from flashing
                // while the lists are rebuilt or invalidated.
                SetStyle(ControlStyles.OptimizedDoubleBuffer |
                 ControlStyles.AllPaintingInWmPaint, true);
                // Without this style the control does not route messages through OnNotifyMessage,
                // and the override below would never run.
                SetStyle(ControlStyles.EnableNotifyMessage, true);
            }

            #endregion





            #region Protected Methods

            /// <summary>
            /// Filter some messages.
            /// </summary>
            /// <param name="m">The notification message.</param>
            protected override void OnNotifyMessage(Message m)
            {
                const int wmEraseBkGnd = 0x0014;

                // Every message except the erase-background one is passed on to the base handler.
                if (m.Msg != wmEraseBkGnd)
                {
                    base.OnNotifyMessage(m);
                }
            }

            #endregion
        }

        #endregion





        #region Private Members

        /// <summary>
        /// Padding X coordinate for ObjectClass ignored list
        /// </summary>
        private const int PaddingX = 1;


        /// <summary>
        /// Padding Y coordinate for ObjectClass ignored list
        /// </summary>
        private const int PaddingY = 1;


        /// <summary>
        /// The LDAP settings.
        /// </summary>
        private LdapSettings _settings;

        /// <summary>
        /// The new settings
        /// </summary>
        private LdapSettings _newSettings;

        /// <summary>
        /// The designer components.
        /// </summary>
        private System.ComponentModel.IContainer _components = null;

        /// <summary>
        /// The selected rectangle
        /// </summary>
        private Rectangle _selectedRectangle;

        /// <summary>
        /// The currect item index
        /// </summary>
        private int _currectItemIndex;

        /// <summary>
        /// Whether the mappings were modified.
        /// </summary>
        private bool _modified;

        /// <summary>
        /// All ldap classes.
        /// </summary>
        private readonly Dictionary<string, LdapObjectClass> _objectClasses;

        /// <summary>
        /// Designer-created controls; InitializeComponent assigns all of them before any other
        /// member uses them.
        /// </summary>
        private GroupPanel groupMapper;
        private FlickerFreeListView lvObjectClasses;
        private ColumnHeader columnObjectClass;
        private ColumnHeader columnDescription;
        private LabelX lblObjectClasses;
        private LabelX lblMappingDescr;
        /// <summary>
        /// Drag source: it holds one row per attribute name of the selected class, and rows for
        /// mapped attributes are shown in bold.
        /// </summary>
        private FlickerFreeListView lvObjectClassAttributes;
        private ColumnHeader columnAttribute;
        /// <summary>
        /// Drop target: each row's Tag is a WellKnownSearchType, column 0 shows the field name and
        /// column 1 the assigned attribute, which is empty when unmapped.
        /// </summary>
        private FlickerFreeListView lvMappedAttributes;
        private ColumnHeader columnFieldName;
        private ColumnHeader columnAssignedAttribute;
        private Button buttonClearSelected;
        private Button buttonClearAll;
        private Button buttonCancel;
        private Button buttonOk;
        private Button buttonSetDefault;

        #endregion


        #region Constructors and Destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="objectClasses">All object classes aka indexed children.</param>
        /// <param name="settingsResources">The resources holding the dialog texts.</param>
        /// <param name="contactCardResources">The resources holding the search field names.</param>
        public LdapSettingsMappingsDialog(Dictionary<string, LdapObjectClass> objectClasses,
            ref ComponentResourceManager settingsResources, ref ComponentResourceManager contactCardResources)
        {
            // The form is double buffered as well, to match the flicker-free lists it contains.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.DoubleBuffer |
                 ControlStyles.AllPaintingInWmPaint, true);
            // Must come first, because every init method below reads the controls that it creates.
            InitializeComponent();
            // The dictionary is kept as passed; both the class list and the recursive attribute
            // lookup read from it.
            _objectClasses = objectClasses;
            // Empty settings keep the dialog usable until the Settings property supplies the real
            // ones.
            _settings = new LdapSettings();
            _newSettings = new LdapSettings();
            _selectedRectangle = Rectangle.Empty;
            // -1 means no attribute row is currently a drag candidate; the mouse handlers test for
            // values of 0 or more.
            _currectItemIndex = -1;
            _modified = false;

            // The lists are filled before initLabels so that its column-header texts overwrite the
            // designer defaults, and rendering is applied last so the colour profile covers the
            // finished form.
            initObjectClassList();
            initMappedAttributesList(ref contactCardResources);
            initLabels(ref settingsResources);
            initRendering();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Runs only on an explicit Dispose and only when a designer container exists; the base
            // call follows in every case.
            if (disposing && _components != null)
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion





        #region Private Methods

        /// <summary>
        /// Inits the rendering.
        /// </summary>
        private void initRendering()
        {
            // The profile is read into a local because ApplyProfile takes it by ref.
            var activeProfile = ColorProfile.ActiveProfile;
            ColorProfile.ApplyProfile(this, ref activeProfile);
        }

        /// <summary>
        /// Inits the labels.
        /// </summary>
        /// <param name="resources">The component resource manager.</param>
        private void initLabels(ref ComponentResourceManager resources)
        {
            // Every visible text is replaced from the settings resources; the designer's English
            // strings are only defaults.
            Text = resources.GetString("AttributeMappingDlg.Text");
            groupMapper.Text = resources.GetString("AttributeMappingDlg.MappingGroup.Text");
            lblObjectClasses.Text = resources.GetString("AttributeMappingDlg.ObjectClassesInfo.Text");
            lblMappingDescr.Text = resources.GetString("AttributeMappingDlg.AttributeSelection.Text");

            // Column indexes 0 and 1 follow the order in which InitializeComponent adds the column
            // headers.
            lvObjectClasses.Columns[0].Text = resources.GetString("AttributeMappingDlg.ColObjectClass");
            lvObjectClasses.Columns[1].Text = resources.GetString("AttributeMappingDlg.ColDescription");

            lvObjectClassAttributes.Columns[0].Text = resources.GetString("AttributeMappingDlg.ColAttribute");

            lvMappedAttributes.Columns[0].Text = resources.GetString("AttributeMappingDlg.ColFieldName");
            lvMappedAttributes.Columns[1].Text = resources.GetString("AttributeMappingDlg.ColAssignedAttribute");

            buttonCancel.Text = resources.GetString("ButtonCancel.Text");
            buttonOk.Text = resources.GetString("ButtonOK.Text");
            buttonClearAll.Text = resources.GetString("ButtonClearAll.Text");
            buttonClearSelected.Text = resources.GetString("ButtonClearSelected.Text");
            buttonSetDefault.Text = resources.GetString("ButtonSetDefault.Text");
        }

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public LdapSettings Settings
        {
            // Returns the working object that the dialog edits, not the one that was originally
            // assigned.
            get { return _newSettings; }
            set
            {
                // The assigned object is kept in _settings while every edit goes to the object
                // returned by Clone.
                _settings = value;
                _newSettings = _settings.Clone();
            }
        }

        /// <summary>
        /// Inits the list of object classes.
        /// </summary>
        private void initObjectClassList()
        {

            // A null or empty dictionary leaves the class list blank, so there is nothing to
            // select and no attributes can be loaded.
            if (_objectClasses == null || _objectClasses.Count <= 0)
            {
                return;
            }
            lvObjectClasses.Items.AddRange(makeListView(_objectClasses).ToArray());
        }

        /// <summary>
        /// Selects the object class with the matching class name.
        /// </summary>
        /// <param name="selectedClassName">The selected class name.</param>
        private void setSelectedItem(string selectedClassName)
        {
            // An empty name, such as an unset filter, selects nothing and leaves the current
            // selection unchanged.
            if (string.IsNullOrEmpty(selectedClassName))
            {
                return;
            }
            var itemIndex = -1;
            var currentIndex = 0;
            // Every item added by makeListView carries an LdapObjectClass tag, so currentIndex
            // stays equal to the item's position in the list.
            foreach (ListViewItem viewItem in lvObjectClasses.Items)
            {
                if (!(viewItem.Tag is LdapObjectClass))
                {
                    continue;
                }
                var @class = (LdapObjectClass)viewItem.Tag;
                // Matching is exact and case-sensitive: a row named "InetOrgPerson" would not
                // match the name "inetOrgPerson".
                if (@class.Name != selectedClassName)
                {
                    currentIndex++;
                    continue;
                }
                itemIndex = currentIndex;
                break;
            }
            if (itemIndex < 0)
            {
                return;
            }
            // Setting Selected raises SelectedIndexChanged, so onObjectClassSelection runs from
            // here, loads the class attributes and replays the mappings.
            lvObjectClasses.Items[itemIndex].Selected = true;
            lvObjectClasses.Items[itemIndex].EnsureVisible();
            lvObjectClasses.Invalidate();
        }

        /// <summary>
        /// Makes the list view.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns>A list view.</returns>
        private List<ListViewItem> makeListView(Dictionary<string, LdapObjectClass> container)
        {
            // Only structural, abstract and untyped classes get a row; classes of any other
            // ObjectClassType never appear.
            var displayList = new List<ListViewItem>(container.Count);
            // Column 0 shows the class name and column 1 its description, and the Tag holds the
            // class object that the selection handler casts back.
            displayList.AddRange(container.Where(keyValuePair => keyValuePair.Value.ObjectClassType == ObjectClassType.Structural || keyValuePair.Value.ObjectClassType == ObjectClassType.Abstract || keyValuePair.Value.ObjectClassType == ObjectClassType.None).Select(keyValuePair => new ListViewItem(new[] { keyValuePair.Value.Name, keyValuePair.Value.Description }) { Tag = keyValuePair.Value }));
            // Item Text is the first column, so rows are ordered by class name regardless of case,
            // using the current culture.
            displayList.Sort((itemA, itemB) => String.Compare(itemA.Text, itemB.Text, StringComparison.CurrentCultureIgnoreCase));
            return displayList;
        }

        /// <summary>
        /// Makes the items of the attribute mapping list.
        /// </summary>
        /// <param name="resources">The component resource manager.</param>
        /// <returns>The sorted mapping items.</returns>
        private List<ListViewItem> makeMappedAttributeItems(ref ComponentResourceManager resources)
        {
            var displayList = new List<ListViewItem>();
            // Enum.GetNames returns every name, including several names that share one value; the
            // duplicate check below reduces those to a single row.
            var searchables = Enum.GetNames(typeof(WellKnownSearchType));
            foreach (var searchable in searchables)
            {
                // These four search types are never offered as rows, so they can neither be mapped
                // nor cleared in this dialog.
                if (searchable == WellKnownSearchType.Internal.ToString() || searchable == WellKnownSearchType.DistinguishedName.ToString() || searchable == WellKnownSearchType.Nickname.ToString() || searchable == WellKnownSearchType.Title.ToString())
                {
                    continue;
                }
                // Only fields with a name are offered, each search type once: the enum also holds other parts' types,
                // which have no field name, and several names for one type.
                var type = (WellKnownSearchType)Enum.Parse(typeof(WellKnownSearchType), searchable);
                if (string.IsNullOrEmpty(resources.GetString("WellKnownSearchType." + searchable)) || displayList.Any(i => (WellKnownSearchType)i.Tag == type))
                {
                    continue;
                }

                // Column 1 starts empty, which is what isAllMappingsCompleted treats as unmapped.
                var item = new ListViewItem(new[] { resources.GetString("WellKnownSearchType." + searchable), String.Empty })
                {
                    Tag = (WellKnownSearchType)Enum.Parse(typeof(WellKnownSearchType), searchable)
                };
                displayList.Add(item);
            }
            // Rows are sorted by the localized field name, so their order depends on the resource
            // texts rather than on enum values.
            displayList.Sort(compareDisplayItems);
            return displayList;
        }

        /// <summary>
        /// Compares the display items.
        /// </summary>
        /// <param name="item1">The item1.</param>
        /// <param name="item2">The item2.</param>
        /// <returns>An integer.</returns>
        private int compareDisplayItems(ListViewItem item1, ListViewItem item2)
        {
            // Any exception during the comparison makes the two items compare equal instead of
            // aborting the sort.
            try
            {
                return String.Compare(item1.Text, item2.Text, StringComparison.InvariantCultureIgnoreCase);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Inits the attribute mapping list.
        /// </summary>
        /// <param name="resources">The component resource manager.</param>
        private void initMappedAttributesList(ref ComponentResourceManager resources)
        {
            // Clearing first means a repeated call rebuilds the rows instead of appending
            // duplicates.
            lvMappedAttributes.Items.Clear();
            lvMappedAttributes.Items.AddRange(makeMappedAttributeItems(ref resources).ToArray());
        }

        /// <summary>
        /// Fills the list of object class attributes.
        /// </summary>
        /// <param name="attributeNames">The attribute names.</param>
        private void buildAttributeMappingListAndPopulate(List<string> attributeNames)
        {
            // Layout is suspended while rows are replaced; the rebuilt rows all use the regular
            // font until getSelection bolds the mapped ones.
            lvObjectClassAttributes.SuspendLayout();
            lvObjectClassAttributes.Items.Clear();
            foreach (var itemName in attributeNames)
            {
                lvObjectClassAttributes.Items.Add(new ListViewItem(new[] { itemName }));
            }
            lvObjectClassAttributes.ResumeLayout();
            lvObjectClassAttributes.Invalidate();
        }

        /// <summary>
        /// Enables the list of mapped attributes.
        /// </summary>
        private void enableObjectClassAttributesTarget()
        {
            // Turns the drop target on after any selection or clearing.
            lvMappedAttributes.Enabled = true;
        }

        /// <summary>
        /// Applies the selected mapping.
        /// </summary>
        /// <param name="source">The source.</param>
        private void applySelection(ListViewItem source)
        {
            // Shorthand for clearing a single row completely, including the follow-up checks.
            applySelection(source, true);
        }

        /// <summary>
        /// Applies the selection.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="cleanupSearchable">if set to <c>true</c> [cleanup searchable].</param>
        private void applySelection(ListViewItem source, bool cleanupSearchable)
        {
            // Clears one row's mapping: it removes its searchable from the working settings,
            // empties column 1, un-bolds the old attribute and marks required rows red.
            var oldAttribute = string.Empty;
            var isInternal = false;
            if (source.Tag is WellKnownSearchType)
            {
                // The required state is computed before removal so the row colour can show that it
                // is now missing, for example red for a cleared ObjectId.
                isInternal = isSearchableInternal((WellKnownSearchType)source.Tag);
                var item = _newSettings.Searchables.FirstOrDefault(s => s.SearchType == (WellKnownSearchType)source.Tag);
                if (item != null)
                {
                    oldAttribute = item.LdapAttributeName;
                    _newSettings.Searchables.Remove(item);
                }
            }
            source.SubItems[1].Text = string.Empty;
            source.ForeColor = isInternal ? Color.Red : SystemColors.ControlText;
            // An empty oldAttribute, when no searchable existed, makes resetItemStyle return
            // without doing anything.
            resetItemStyle(oldAttribute, false);
            // With false, as used by clearMappedAttributesList, the enabling, OK check and
            // _modified update are left to the caller, which does them once after its loop.
            if (!cleanupSearchable)
            {
                return;
            }
            enableObjectClassAttributesTarget();
            buttonOk.Enabled = isAllMappingsCompleted();
            // Once no searchable remains, the dialog counts as unmodified again.
            if (_newSettings.Searchables.Count == 0)
            {
                _modified = false;
            }
        }

        /// <summary>
        /// Clears the mapped attributes list.
        /// </summary>
        private void clearMappedAttributesList()
        {
            foreach (ListViewItem item in lvMappedAttributes.Items)
            {
                // Each row is cleared of text, colour and bolding without the per-row follow-up.
                applySelection(item, false);
            }
            // This also removes searchables for types that have no row, such as the four excluded
            // ones, which applySelection never reaches.
            _newSettings.Searchables.Clear();
            _modified = false;
            buttonOk.Enabled = isAllMappingsCompleted();
            enableObjectClassAttributesTarget();
        }

        /// <summary>
        /// Determines whether the search type must be mapped.
        /// </summary>
        /// <param name="searchableType">The search type.</param>
        private bool isSearchableInternal(WellKnownSearchType searchableType)
        {
            // These four types are required: they turn a cleared row red and, while unmapped, keep
            // OK disabled.
            switch (searchableType)
            {
                case WellKnownSearchType.ObjectId:
                case WellKnownSearchType.FirstName:
                case WellKnownSearchType.LastName:
                case WellKnownSearchType.DisplayName:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Checks for completed mappings
        /// </summary>
        /// <returns>false if missing mapping/s or a true if okay</returns>
        private bool isAllMappingsCompleted()
        {
            // Returns false at the first required row with an empty column 1. Optional rows and
            // rows without a search-type tag are skipped, and an empty list gives true.
            foreach (ListViewItem item in lvMappedAttributes.Items)
            {
                // An exception while reading a row is swallowed, so that row counts as complete.
                try
                {
                    if (!(item.Tag is WellKnownSearchType))
                    {
                        continue;
                    }
                    if (!isSearchableInternal((WellKnownSearchType)item.Tag))
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(item.SubItems[1].Text))
                    {
                        return false;
                    }
                }
                catch
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Updates the mapping list.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="selectedAttribute">an LDAP attribute</param>
        /// <param name="isSelected">a boolean indicating if the attribute is selected</param>
        private void updateMappingList(ListViewItem source, string selectedAttribute, bool isSelected)
        {
            // Rows not tagged with a search type are ignored.
            var isWellKnownAttribute = source.Tag is WellKnownSearchType;
            if (!isWellKnownAttribute)
            {
                return;
            }
            var searchType = (WellKnownSearchType)source.Tag;
            // One searchable per search type: an existing entry is updated in place, and a new one
            // is created with Filter set to Ignore.
            var item = _newSettings.Searchables.FirstOrDefault(s => s.SearchType == searchType);
            if (item == null)
            {
                item = new LdapSearchable
                {
                    SearchType = searchType,
                    Filter = SearchFilter.Ignore
                };
                _newSettings.Searchables.Add(item);
            }
            item.LdapAttributeName = selectedAttribute;
            item.IsSearchable = isSelected;

            // The previous attribute is read before column 1 is overwritten, so its bolding can be
            // removed first.
            var oldAttribute = source.SubItems[1].Text;
            if (!string.IsNullOrEmpty(oldAttribute))
            {
                resetItemStyle(oldAttribute, false);
            }
            source.SubItems[1].Text = selectedAttribute;
            source.ForeColor = SystemColors.ControlText;
            // Bolding the new attribute comes after un-bolding the old one, so dropping the same
            // attribute again leaves it bold.
            resetItemStyle(selectedAttribute, true);
            // The OK state is recomputed on every assignment, and the dialog is marked modified.
            buttonOk.Enabled = isAllMappingsCompleted();
            _modified = true;
        }

        /// <summary>
        /// Gets the selection.
        /// </summary>
        private void getSelection()
        {
            // Replays the stored searchables onto the rows after the attribute list is rebuilt, so
            // every mapped attribute present in the new list is bolded again.
            foreach (ListViewItem item in lvMappedAttributes.Items)
            {
                if (!(item.Tag is WellKnownSearchType))
                {
                    continue;
                }
                // A local copy of the loop variable is used inside the lambda.
                var item1 = item;
                var searchLdap = _newSettings.Searchables.FirstOrDefault(s => s.SearchType == (WellKnownSearchType)item1.Tag);
                // Rows with no stored searchable keep their current column text.
                if (searchLdap == null)
                {
                    continue;
                }
                // Going through updateMappingList also refreshes the OK state and sets _modified.
                updateMappingList(item, searchLdap.LdapAttributeName, searchLdap.IsSearchable);
            }
        }

        /// <summary>
        /// Fetches the ldap attributes.
        /// </summary>
        /// <param name="objectClassName">The name of the current LDAP object class.</param>
        /// <param name="attributeCollection">the attribute collection.</param>
        /// <returns>A sorted collection containing the attribute names to display in the attribute selection box.</returns>
        private List<string> fetchLdapAttributes(string objectClassName, List<string> attributeCollection)
        {
            // Collects attribute names from a class and, recursively, from each superior class,
            // sharing one list through the recursion and skipping names already present.
            if (attributeCollection == null)
            {
                attributeCollection = new List<string>();
            }
            // An unknown class name ends the recursion, and so does a class with no superior name.
            if (_objectClasses.ContainsKey(objectClassName))
            {
                Trace.WriteLine("Fetching attributes from: " + objectClassName);
                var currentClass = _objectClasses[objectClassName];
                // The names in MandatoryClasses are added first, then those in OptionalClasses;
                // Contains is case-sensitive, so names that differ only in case are both kept.
                foreach (var newAttribute in currentClass.MandatoryClasses)
                {
                    if (!attributeCollection.Contains(newAttribute))
                        attributeCollection.Add(newAttribute);
                }
                foreach (var newAttribute in currentClass.OptionalClasses)
                {
                    if (!attributeCollection.Contains(newAttribute))
                        attributeCollection.Add(newAttribute);
                }
                if (!string.IsNullOrEmpty(currentClass.SuperiorClassName))
                {
                    // Example: a class with superior "top" adds its own names, then recurses with
                    // "top", whose call adds the rest, sorts the list and returns it up through
                    // the chain.
                    return fetchLdapAttributes(currentClass.SuperiorClassName, attributeCollection);
                }
            }
            // The list is sorted only once, in the call that ends the chain, and the same list
            // object is returned to every caller.
            attributeCollection.Sort();
            return attributeCollection;
        }

        /// <summary>
        /// Resets the item font.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="isAssigned">The is assigned.</param>
        private void resetItemFont(ListViewItem item, bool isAssigned)
        {
            // A null item is skipped, and font errors are swallowed so a styling failure never
            // interrupts mapping.
            try
            {
                if (item != null)
                {
                    // A new Font is derived from the current one so only the style changes: bold
                    // for mapped attributes and regular otherwise.
                    item.Font = isAssigned ? new Font(item.Font, FontStyle.Bold) : new Font(item.Font, FontStyle.Regular);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resets the style of the matching attribute item.
        /// </summary>
        /// <param name="searchTerm">The searchterm.</param>
        /// <param name="isAssigned">The is assigned.</param>
        private void resetItemStyle(string searchTerm, bool isAssigned)
        {
            // An empty name means there is no attribute to restyle.
            if (String.IsNullOrEmpty(searchTerm))
                return;

            foreach (ListViewItem item in lvObjectClassAttributes.Items)
            {
                // The comparison ignores case, and only the first matching row is restyled.
                if (item.Text.ToLower() == searchTerm.ToLower())
                {
                    resetItemFont(item, isAssigned);
                    break;
                }
            }
        }

        #endregion





        #region Event Handlers

        /// <summary>
        /// Handles the SelectedIndexChanged event of the lvObjectClasses control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">THe <see cref="EventArgs" /> instance containing the event data.</param>
        private void onObjectClassSelection(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the selection is removed; with nothing selected
            // the current lists stay as they are.
            if (lvObjectClasses.SelectedItems.Count <= 0)
            {
                return;
            }
            try
            {
                // The busy cursor is reset in finally, even when loading fails.
                Cursor = Cursors.AppStarting;
                var selection = lvObjectClasses.SelectedItems[0];
                var @class = (LdapObjectClass)selection.Tag;
                var attributes = fetchLdapAttributes(@class.Name, null);
                // The chosen class becomes the object-class filter of the working settings.
                _newSettings.LdapObjectClassFilter = @class.Name;
                // A class without attributes leaves the previous attribute rows in place.
                if (attributes.Count > 0)
                {
                    buildAttributeMappingListAndPopulate(attributes);
                    // Mappings are replayed after the rebuild, because the new rows all start in
                    // the regular font.
                    getSelection();
                }
                enableObjectClassAttributesTarget();
            }
            catch
            {
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="evt">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void onOkClick(object sender, EventArgs evt)
        {
            // _settings takes the working object only when the OK button holds focus; closing the
            // dialog is left to the button's DialogResult.
            if (buttonOk.Focused)
            {
                _settings = _newSettings;
            }
        }

        /// <summary>
        /// Handles the MouseDown event of the lvObjectClassAttributes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">THe <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void lvObjectClassAttributes_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // The item is found from the current cursor position, converted to client
                // coordinates, rather than from the event's point.
                var clientPoint = lvObjectClassAttributes.PointToClient(Control.MousePosition);
                var itemUnderMouse = lvObjectClassAttributes.GetItemAt(clientPoint.X, clientPoint.Y);
                string text;
                if (itemUnderMouse != null)
                {
                    text = itemUnderMouse.Text;
                }
                else
                {
                    text = null;
                }
                if (!string.IsNullOrEmpty(text))
                {
                    var dragSize = SystemInformation.DragSize;
                    // A rectangle of the system drag size is centred on the press point: a 4 by 4
                    // size at (50, 20) gives the rectangle from (48, 18) to (52, 22).
                    _selectedRectangle = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
                    // The item index is kept so MouseMove knows what to drag; a press on empty
                    // space or on an item without text clears it.
                    _currectItemIndex = itemUnderMouse.Index;
                }
                else
                {
                    _selectedRectangle = Rectangle.Empty;
                    _currectItemIndex = -1;
                }
            }
            catch
            {
                // Any failure leaves no drag candidate.
                _selectedRectangle = Rectangle.Empty;
                _currectItemIndex = -1;
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the lvObjectClassAttributes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">THe <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void lvObjectClassAttributes_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // A drag starts only with the left button held, after a press on an item, and once
                // the pointer leaves the drag rectangle.
                if (e.Button == MouseButtons.Left)
                {
                    if (_currectItemIndex >= 0)
                    {
                        var current = _selectedRectangle != Rectangle.Empty && !_selectedRectangle.Contains(e.X, e.Y);
                        if (current)
                        {
                            var item = lvObjectClassAttributes.Items[_currectItemIndex];
                            // Only the attribute name travels, as text, which
                            // lvMappedAttributes_DragDrop reads back; DoDragDrop returns when the
                            // drop ends.
                            lvObjectClassAttributes.DoDragDrop(item.Text, DragDropEffects.Copy);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("OnObjectClassAttributeListMouseMove()::Exc: " + ex);
            }
        }

        /// <summary>
        /// Handles the MouseUp event of the lvObjectClassAttributes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="evt">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void lvObjectClassAttributes_MouseUp(object sender, MouseEventArgs evt)
        {
            // Releasing the button ends the drag candidacy, so the next move cannot start a drag
            // without a new press.
            _selectedRectangle = Rectangle.Empty;
            _currectItemIndex = -1;
        }

        /// <summary>
        /// Handles the DragEnter event of the lvMappedAttributes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="evt">The <see cref="DragEventArgs" /> instance containing the event data.</param>
        private void lvMappedAttributes_DragEnter(object sender, DragEventArgs evt)
        {
            // Any data is accepted as a copy here; the drop handler checks that it is text.
            evt.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Handles the DragDrop event of the lvMappedAttributes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="evt">The <see cref="DragEventArgs" /> instance containing the event data.</param>
        private void lvMappedAttributes_DragDrop(object sender, DragEventArgs evt)
        {
            try
            {
                // Data that is not text, or an empty name, leaves the mappings unchanged; a cast
                // failure is swallowed by the catch below.
                var name = (string)evt.Data.GetData(DataFormats.Text);
                if (string.IsNullOrEmpty(name))
                {
                    return;
                }
                var point = lvMappedAttributes.PointToClient(Control.MousePosition);
                // The target row is the one under the pointer, and a drop on empty space changes
                // nothing.
                var itemUnderMouse = lvMappedAttributes.GetItemAt(point.X, point.Y);
                if (itemUnderMouse != null)
                {
                    updateMappingList(itemUnderMouse, name, true);
                }
                // Repaints the attribute list so the bolding change becomes visible.
                lvObjectClassAttributes.Invalidate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles the DragOver event of the lvMappedAttributes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="evt">The <see cref="DragEventArgs" /> instance containing the event data.</param>
        private void lvMappedAttributes_DragOver(object sender, DragEventArgs evt)
        {
            evt.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Handles the Click event of the buttonClearSelected control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">THe <see cref="EventArgs" /> instance containing the event data.</param>
        private void buttonClearSelected_Click(object sender, EventArgs e)
        {
            // Clears each selected mapping row, one by one, with the full follow-up.
            if (buttonClearSelected.Focused)
            {
                foreach (ListViewItem item in lvMappedAttributes.SelectedItems)
                {
                    applySelection(item);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonClearAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">THe <see cref="EventArgs" /> instance containing the event data.</param>
        private void buttonClearAll_Click(object sender, EventArgs e)
        {
            // Clears every mapping, then repaints the attribute list to remove the bolding.
            if (buttonClearAll.Focused)
            {
                clearMappedAttributesList();
                lvObjectClassAttributes.Invalidate();
            }
        }

        /// <summary>
        /// Handles the ItemCheck event of the lvMappedAttributes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">THe <see cref="ItemCheckEventArgs" /> instance containing the event data.</param>
        private void lvMappedAttributes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            var key = Control.ModifierKeys;
            // If Shift or Control is held, the check change is undone by keeping the current
            // value; otherwise it goes through.
            var shiftControlPressed = (key & (Keys.Shift | Keys.Control)) != 0;
            if (!shiftControlPressed)
            {
                return;
            }
            e.NewValue = e.CurrentValue;
        }

        /// <summary>
        /// Handles the Click event of the buttonSetDefault control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">THe <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonSetDefault_Click(object sender, EventArgs e)
        {
            // Selecting the default class first triggers the selection handler, which loads its
            // attributes and replays the current mappings.
            _newSettings.LdapObjectClassFilter = "inetOrgPerson";
            setSelectedItem(_newSettings.LdapObjectClassFilter);
            // The clearing has to come before the defaults are assigned, because it empties
            // Searchables.
            clearMappedAttributesList();
            _newSettings.Searchables = LdapSettings.GetDefaultSearchables();
            // If no class ended up selected, the default searchables are stored but no row shows
            // them.
            if (!(lvObjectClasses.SelectedItems.Count > 0 && lvObjectClasses.SelectedItems[0].Index >= 0))
            {
                return;
            }
            // Writes the defaults into the rows and recomputes the OK state.
            getSelection();
        }

        /// <summary>
        /// Handles the Load event of the Dialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">THe <see cref="EventArgs"/> instance containing the event data.</param>
        private void MappingDialog_Load(object sender, EventArgs e)
        {
            // Selecting the stored class triggers the selection handler, which loads the
            // attributes and shows the saved mappings; an empty filter selects nothing.
            setSelectedItem(_newSettings.LdapObjectClassFilter);
        }

        #endregion





        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(LdapSettingsMappingsDialog));
            this.groupMapper = new GroupPanel();
            this.buttonSetDefault = new Button();
            this.buttonClearSelected = new Button();
            this.buttonClearAll = new Button();
            this.buttonCancel = new Button();
            this.buttonOk = new Button();
            this.lvObjectClasses = new FlickerFreeListView();
            this.columnObjectClass = new ColumnHeader();
            this.columnDescription = new ColumnHeader();
            this.lblObjectClasses = new LabelX();
            this.lblMappingDescr = new LabelX();
            this.lvObjectClassAttributes = new FlickerFreeListView();
            this.columnAttribute = new ColumnHeader();
            this.lvMappedAttributes = new FlickerFreeListView();
            this.columnFieldName = new ColumnHeader();
            this.columnAssignedAttribute = new ColumnHeader();
            this.groupMapper.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupMapper
            // 
            this.groupMapper.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupMapper.CanvasColor = SystemColors.Control;
            this.groupMapper.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            this.groupMapper.Controls.Add(this.buttonSetDefault);
            this.groupMapper.Controls.Add(this.buttonClearSelected);
            this.groupMapper.Controls.Add(this.buttonClearAll);
            this.groupMapper.Controls.Add(this.buttonCancel);
            this.groupMapper.Controls.Add(this.buttonOk);
            this.groupMapper.Controls.Add(this.lvObjectClasses);
            this.groupMapper.Controls.Add(this.lblObjectClasses);
            this.groupMapper.Controls.Add(this.lblMappingDescr);
            this.groupMapper.Controls.Add(this.lvObjectClassAttributes);
            this.groupMapper.Controls.Add(this.lvMappedAttributes);
            this.groupMapper.DisabledBackColor = Color.Empty;
            this.groupMapper.Location = new Point(12, 12);
            this.groupMapper.Name = "groupMapper";
            this.groupMapper.Size = new Size(588, 576);
            this.groupMapper.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
            this.groupMapper.Style.BackColorGradientAngle = 90;
            this.groupMapper.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
            this.groupMapper.Style.BorderBottom = eStyleBorderType.Solid;
            this.groupMapper.Style.BorderBottomWidth = 1;
            this.groupMapper.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
            this.groupMapper.Style.BorderLeft = eStyleBorderType.Solid;
            this.groupMapper.Style.BorderLeftWidth = 1;
            this.groupMapper.Style.BorderRight = eStyleBorderType.Solid;
            this.groupMapper.Style.BorderRightWidth = 1;
            this.groupMapper.Style.BorderTop = eStyleBorderType.Solid;
            this.groupMapper.Style.BorderTopWidth = 1;
            this.groupMapper.Style.CornerDiameter = 4;
            this.groupMapper.Style.CornerType = eCornerType.Rounded;
            this.groupMapper.Style.TextAlignment = eStyleTextAlignment.Center;
            this.groupMapper.Style.TextColorSchemePart = eColorSchemePart.PanelText;
            this.groupMapper.Style.TextLineAlignment = eStyleTextAlignment.Near;
            this.groupMapper.StyleMouseDown.CornerType = eCornerType.Square;
            this.groupMapper.StyleMouseOver.CornerType = eCornerType.Square;
            this.groupMapper.TabIndex = 19;
            this.groupMapper.Text = "Attribute Mapper";
            // 
            // buttonSetDefault
            // 
            this.buttonSetDefault.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonSetDefault.FlatStyle = FlatStyle.Flat;
            this.buttonSetDefault.Location = new Point(3, 529);
            this.buttonSetDefault.Margin = new Padding(2);
            this.buttonSetDefault.Name = "buttonSetDefault";
            this.buttonSetDefault.Size = new Size(74, 23);
            this.buttonSetDefault.TabIndex = 70;
            this.buttonSetDefault.Text = "Set default";
            this.buttonSetDefault.UseVisualStyleBackColor = true;
            this.buttonSetDefault.Click += new EventHandler(this.buttonSetDefault_Click);
            // 
            // buttonClearSelected
            // 
            this.buttonClearSelected.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonClearSelected.FlatStyle = FlatStyle.Flat;
            this.buttonClearSelected.Location = new Point(233, 460);
            this.buttonClearSelected.Margin = new Padding(2);
            this.buttonClearSelected.Name = "buttonClearSelected";
            this.buttonClearSelected.Size = new Size(104, 23);
            this.buttonClearSelected.TabIndex = 69;
            this.buttonClearSelected.Text = "Clear all";
            this.buttonClearSelected.UseVisualStyleBackColor = true;
            this.buttonClearSelected.Click += new EventHandler(this.buttonClearSelected_Click);
            // 
            // buttonClearAll
            // 
            this.buttonClearAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClearAll.FlatStyle = FlatStyle.Flat;
            this.buttonClearAll.Location = new Point(474, 460);
            this.buttonClearAll.Margin = new Padding(2);
            this.buttonClearAll.Name = "buttonClearAll";
            this.buttonClearAll.Size = new Size(104, 23);
            this.buttonClearAll.TabIndex = 68;
            this.buttonClearAll.Text = "Clear all";
            this.buttonClearAll.UseVisualStyleBackColor = true;
            this.buttonClearAll.Click += new EventHandler(this.buttonClearAll_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.FlatStyle = FlatStyle.Flat;
            this.buttonCancel.Location = new Point(433, 529);
            this.buttonCancel.Margin = new Padding(2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(71, 23);
            this.buttonCancel.TabIndex = 67;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.FlatStyle = FlatStyle.Flat;
            this.buttonOk.Location = new Point(508, 529);
            this.buttonOk.Margin = new Padding(2);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(71, 23);
            this.buttonOk.TabIndex = 66;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.onOkClick);
            // 
            // lvObjectClasses
            // 
            this.lvObjectClasses.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lvObjectClasses.AutoArrange = false;
            this.lvObjectClasses.Columns.AddRange(new ColumnHeader[] { this.columnObjectClass, this.columnDescription });
            this.lvObjectClasses.FullRowSelect = true;
            this.lvObjectClasses.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvObjectClasses.HideSelection = false;
            this.lvObjectClasses.Location = new Point(3, 69);
            this.lvObjectClasses.MultiSelect = false;
            this.lvObjectClasses.Name = "lvObjectClasses";
            this.lvObjectClasses.Size = new Size(575, 118);
            this.lvObjectClasses.TabIndex = 10;
            this.lvObjectClasses.UseCompatibleStateImageBehavior = false;
            this.lvObjectClasses.View = View.Details;
            this.lvObjectClasses.SelectedIndexChanged += new EventHandler(this.onObjectClassSelection);
            // 
            // columnObjectClass
            // 
            this.columnObjectClass.Text = "Object class";
            this.columnObjectClass.Width = 177;
            // 
            // columnDescription
            // 
            this.columnDescription.Text = "Description";
            this.columnDescription.Width = 300;
            // 
            // lblObjectClasses
            // 
            this.lblObjectClasses.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblObjectClasses.BackColor = Color.Transparent;
            this.lblObjectClasses.BackgroundStyle.CornerType = eCornerType.Square;
            this.lblObjectClasses.Location = new Point(7, 3);
            this.lblObjectClasses.Name = "lblObjectClasses";
            this.lblObjectClasses.Size = new Size(572, 60);
            this.lblObjectClasses.TabIndex = 8;
            this.lblObjectClasses.Text = "<b>Object class selection</b><br />\r\n\r\nThis list contains the available LDAP Object Classes. Select a class containing mappable attributes and a unique identifier attribute for the user.";
            // 
            // lblMappingDescr
            // 
            this.lblMappingDescr.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMappingDescr.BackColor = Color.Transparent;
            this.lblMappingDescr.BackgroundStyle.CornerType = eCornerType.Square;
            this.lblMappingDescr.Location = new Point(7, 193);
            this.lblMappingDescr.Name = "lblMappingDescr";
            this.lblMappingDescr.Size = new Size(572, 46);
            this.lblMappingDescr.TabIndex = 7;
            this.lblMappingDescr.Text = "<b>Attribute selection</b><br />\r\n\r\nSelect attributes by simply drag and drop an attribute from the left to the right.";
            // 
            // lvObjectClassAttributes
            // 
            this.lvObjectClassAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lvObjectClassAttributes.AutoArrange = false;
            this.lvObjectClassAttributes.Columns.AddRange(new ColumnHeader[] { this.columnAttribute });
            this.lvObjectClassAttributes.FullRowSelect = true;
            this.lvObjectClassAttributes.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvObjectClassAttributes.HideSelection = false;
            this.lvObjectClassAttributes.Location = new Point(3, 245);
            this.lvObjectClassAttributes.MultiSelect = false;
            this.lvObjectClassAttributes.Name = "lvObjectClassAttributes";
            this.lvObjectClassAttributes.Size = new Size(224, 210);
            this.lvObjectClassAttributes.TabIndex = 6;
            this.lvObjectClassAttributes.UseCompatibleStateImageBehavior = false;
            this.lvObjectClassAttributes.View = View.Details;
            this.lvObjectClassAttributes.MouseDown += new MouseEventHandler(this.lvObjectClassAttributes_MouseDown);
            this.lvObjectClassAttributes.MouseMove += new MouseEventHandler(this.lvObjectClassAttributes_MouseMove);
            this.lvObjectClassAttributes.MouseUp += new MouseEventHandler(this.lvObjectClassAttributes_MouseUp);
            // 
            // columnAttribute
            // 
            this.columnAttribute.Text = "Attribute";
            this.columnAttribute.Width = 205;
            // 
            // lvMappedAttributes
            // 
            this.lvMappedAttributes.AllowDrop = true;
            this.lvMappedAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvMappedAttributes.AutoArrange = false;
            this.lvMappedAttributes.Columns.AddRange(new ColumnHeader[] { this.columnFieldName, this.columnAssignedAttribute });
            this.lvMappedAttributes.FullRowSelect = true;
            this.lvMappedAttributes.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvMappedAttributes.Location = new Point(233, 245);
            this.lvMappedAttributes.Name = "lvMappedAttributes";
            this.lvMappedAttributes.Size = new Size(345, 210);
            this.lvMappedAttributes.TabIndex = 5;
            this.lvMappedAttributes.UseCompatibleStateImageBehavior = false;
            this.lvMappedAttributes.View = View.Details;
            this.lvMappedAttributes.ItemCheck += new ItemCheckEventHandler(this.lvMappedAttributes_ItemCheck);
            this.lvMappedAttributes.DragDrop += new DragEventHandler(this.lvMappedAttributes_DragDrop);
            this.lvMappedAttributes.DragEnter += new DragEventHandler(this.lvMappedAttributes_DragEnter);
            this.lvMappedAttributes.DragOver += new DragEventHandler(this.lvMappedAttributes_DragOver);
            // 
            // columnFieldName
            // 
            this.columnFieldName.Text = "Fieldname";
            this.columnFieldName.Width = 92;
            // 
            // columnAssignedAttribute
            // 
            this.columnAssignedAttribute.Text = "Assigned attribute";
            this.columnAssignedAttribute.Width = 237;
            // 
            // LdapSettingsMappingsDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(614, 594);
            this.Controls.Add(this.groupMapper);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LdapSettingsMappingsDialog";
            this.Text = "LdapSettingsMappingsDialog";
            this.Load += new EventHandler(this.MappingDialog_Load);
            this.groupMapper.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

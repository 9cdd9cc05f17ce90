/*
 * Builds control windows from stored OxeWindowDefinition entries and applies E_WIN_WINDOW commands
 * to them. CreateOxeWindow turns one definition into a ControlContainer of WinForms and custom
 * controls. Each child carries its ControlProperties in Tag and is wired to this form's event
 * handlers. CreateOxeWindow also reports whether the window is a dialog, along with starting
 * list-box values. PrepareWindow decides whether an entry in windowInfos is reused or deleted and
 * recreated through CreateAndAddOxeWindow. It then matches each command element to a control by
 * ControlId and sets its text, check state, selection or value; a dialog window is then shown
 * modally and deleted once closed. The calls share state through windowDefinitions, windowInfos,
 * modalDialogs and oxeTextTable.
 */
namespace Lormevan.OXE.Dialogs
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;
	using static Lormevan.OXE.Abca.Abca;
	using Lormevan.OXE.Controls;
	using Lormevan.OXE.Controls.OxeWindow;

    public partial class frmOxeWindow
    {
        /// <summary>
        /// Both out values are assigned before any lookup, so callers can read them on every path.
        /// An unknown windowId or a null definition returns null with showDialog false and an empty
        /// actionControlValues. Otherwise the new container is returned without being added to any
        /// form, so hosting and placing it is the caller's job. A child whose definition is null,
        /// or whose type CreateControl turns into null, is skipped and leaves no trace in the
        /// container.
        /// </summary>
        public ControlContainer CreateOxeWindow(int windowId, out bool showDialog, out Dictionary<int, ActionInformation.ControlValue> actionControlValues)
        {
            TraceLog("CreateOxeWindow():{0}", new object[] { windowId });
            showDialog = false;
            actionControlValues = new Dictionary<int, ActionInformation.ControlValue>();
            // ContainsKey is checked before the indexer because the Dictionary indexer throws
            // KeyNotFoundException for a missing key.
            if (this.windowDefinitions.ContainsKey(windowId))
            {
                OxeWindowDefinition definition = this.windowDefinitions[windowId];

                if (definition != null)
                {
                    ClearActionControlValues(windowId);
                    // Create the window itself
                    ControlContainer container = new ControlContainer();
                    container.Location = definition.WindowLocation;
                    container.Size = definition.WindowSize;
                    container.Name = definition.WindowName;
                    container.Text = definition.WindowText;
                    // WindowId and WindowActions are copied from the definition onto the
                    // container, so code holding only the container can still read the window id
                    // and its action list.
                    container.WindowId = definition.WindowId;
                    container.WindowActions = definition.WindowActions;
                    container.Visible = definition.WindowProps.WS_Visible;
                    // Enabled is the inverse of WS_Disabled. The next statement derives showDialog
                    // from WS_Child in the same inverted way: a definition with WS_Child false is
                    // reported to the caller with showDialog true, and one with WS_Child true is
                    // not.
                    container.Enabled = !definition.WindowProps.WS_Disabled;

                    // Fill in the showDialog argument
                    showDialog = !definition.WindowProps.WS_Child;


                    TraceLog("CreateOxeWindow(): Container size is {0}", new object[] { container.Size });
                    // Writes every window style flag on one trace line; placeholders 0 to 11
                    // follow the order of the array items, so adding a flag means adding both a
                    // placeholder and an item at the same position.
                    TraceLog("WinProps:DsNTop:{0},HNTop:{1},WRz:{2},HRz:{3},Brdr:{4},Cpt:{5},Chld:{6},ClpS:{7},Vsbl:{8},DlgF:{9},Dsbl:{10},ThFr:{11}",
                        new object[] {
                        definition.WindowProps.DisableIfNotOnTop,
                        definition.WindowProps.HideIfNotOnTop,
                        definition.WindowProps.NoWidthResize,
                        definition.WindowProps.NoHeigthResize,
                        definition.WindowProps.WS_Border,
                        definition.WindowProps.WS_Caption,
                        definition.WindowProps.WS_Child,
                        definition.WindowProps.WS_ClipSiblings,
                        definition.WindowProps.WS_Visible,
                        definition.WindowProps.WS_DlgFrame,
                        definition.WindowProps.WS_Disabled,
                        definition.WindowProps.WS_ThickFrame });

                    // Create each children
                    for (int i = 0; i < definition.ChildControls.Count; i++)
                    {
                        // Children are built in definition order, and that order matters. Each
                        // child is appended to the container and most are then brought to front.
                        // Where two such controls overlap, the later one ends up on top.
                        OxeWindowDefinition.OxeWindowsControlDefinition control = definition.ChildControls[i];
                        if (control != null)
                        {
                            // Check the control type and create the appropriate base control
                            Control refControl = CreateControl(control.ControlType);
                            // A null from CreateControl skips the whole entry: no properties are
                            // copied, no handler is wired and nothing is added to the container.
                            if (refControl != null)
                            {
                                // First of all, we have to store the propertiesm, to retreat it from every control we will create
                                control.ControlProps.WindowId = windowId;

                                // Then, we can affect the component positionning, size etc...
                                refControl.Location = control.ControlLocation;
                                // Location and size come straight from the definition; only the
                                // NiceLine branch below moves the control afterwards. The Name set
                                // a few lines down is just the control type text, so several
                                // controls in one window can share a Name. Lookups therefore go
                                // through the ControlId inside Tag, as PrepareWindow does.
                                refControl.Size = control.ControlSize;

                                // Save the properties
                                refControl.Tag = control.ControlProps;

                                // Save the type information
                                refControl.Name = control.ControlType.ToString();

                                // Auto customizations based on properties
                                refControl.Enabled = control.ControlProps.CtrlCommonProperties.ControlEnabled;
                                refControl.Visible = control.ControlProps.CtrlCommonProperties.ControlVisible;
                                // These common flags are applied before the type-specific setup,
                                // so a branch below could still change them; the controls are not
                                // yet in the container at this point.
                                refControl.TabStop = control.ControlProps.CtrlCommonProperties.ControlTabStop;

                                // Customize each control type
                                TraceLog("Creating child control {0}/{1}", new object[] { refControl,
                                    ((OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)refControl.Tag).CtrlCommonProperties });
                                // The type tests form an else-if chain, so only the first matching
                                // branch runs. A class matching two of the tested types gets the
                                // setup of the earlier branch only.
                                if (refControl is Label)
                                {
                                    Label refLabel = (Label)refControl;
                                    // AutoSize is off so the label keeps its defined size. With
                                    // AutoEllipsis on, text too long for that size is cut off with
                                    // an ellipsis instead of growing the label.
                                    refLabel.AutoSize = false;
                                    refLabel.Text = control.ControlText;
                                    refLabel.AutoEllipsis = true;
                                    refLabel.BorderStyle = BorderStyle.None;

                                    // When the label property set is null, the label keeps its
                                    // inherited font and the default TextAlign.
                                    if (control.ControlProps.CtrlLabelProperties != null)
                                    {
                                        bool changeFont = false;
                                        int fontSizeModifier = 0;
                                        // Maps the size step to a point delta added to the current
                                        // font size. A TextSize value not listed in the switch
                                        // keeps the delta at 0, the same as Current.
                                        switch (control.ControlProps.CtrlLabelProperties.TextSize)
                                        {
                                            case OxeWindowDefinition.OxeWindowsControlDefinition.LabelControlInfo.LabelTextSize.Current:
                                                fontSizeModifier = 0;
                                                break;
                                            case OxeWindowDefinition.OxeWindowsControlDefinition.LabelControlInfo.LabelTextSize.FourPointBigger:
                                                fontSizeModifier = 4;
                                                break;
                                            case OxeWindowDefinition.OxeWindowsControlDefinition.LabelControlInfo.LabelTextSize.TwoPointBigger:
                                                fontSizeModifier = 2;
                                                break;
                                            case OxeWindowDefinition.OxeWindowsControlDefinition.LabelControlInfo.LabelTextSize.TwoPointLower:
                                                fontSizeModifier = -2;
                                                break;
                                        }

                                        // The font is replaced only when the size changes or at
                                        // least one style flag is set. A Current-size label with
                                        // no bold, italic or underline keeps its inherited Font
                                        // object untouched.
                                        changeFont = fontSizeModifier != 0;
                                        changeFont = changeFont || control.ControlProps.CtrlLabelProperties.TextBold;
                                        changeFont = changeFont || control.ControlProps.CtrlLabelProperties.TextItalic;
                                        changeFont = changeFont || control.ControlProps.CtrlLabelProperties.TextUnderlined;

                                        if (changeFont)
                                        {
                                            // Styles are OR-ed onto Regular, so the new font
                                            // carries only the requested flags and drops any style
                                            // the old font had. Example: TwoPointBigger with
                                            // TextBold on an 8.25 pt label gives a 10.25 pt bold
                                            // font.
                                            FontStyle resFs = FontStyle.Regular;
                                            if (control.ControlProps.CtrlLabelProperties.TextBold)
                                                resFs |= FontStyle.Bold;

                                            if (control.ControlProps.CtrlLabelProperties.TextItalic)
                                                resFs |= FontStyle.Italic;

                                            if (control.ControlProps.CtrlLabelProperties.TextUnderlined)
                                                resFs |= FontStyle.Underline;

                                            // The new Font keeps the family of the label's current
                                            // font, applies the size step to its size and sets the
                                            // style flags.
                                            refLabel.Font = new Font(refLabel.Font.FontFamily, refLabel.Font.Size + fontSizeModifier, resFs);
                                        }

                                        // Every listed alignment centres the text vertically and
                                        // only changes the horizontal position. Any other value
                                        // leaves the Label's default TextAlign in place.
                                        switch (control.ControlProps.CtrlLabelProperties.TextAlignment)
                                        {
                                            case OxeWindowDefinition.OxeWindowsControlDefinition.LabelControlInfo.LabelTextAlignment.Center:
                                                refLabel.TextAlign = ContentAlignment.MiddleCenter;
                                                break;
                                            case OxeWindowDefinition.OxeWindowsControlDefinition.LabelControlInfo.LabelTextAlignment.Left:
                                                refLabel.TextAlign = ContentAlignment.MiddleLeft;
                                                break;
                                            case OxeWindowDefinition.OxeWindowsControlDefinition.LabelControlInfo.LabelTextAlignment.Right:
                                                refLabel.TextAlign = ContentAlignment.MiddleRight;
                                                break;
                                            default:
                                                break;
                                        }

                                    }
                                }
                                else if (refControl is ButtonOxe)
                                {
                                    ButtonOxe refButton = (ButtonOxe)refControl;
                                    refButton.Texts = control.ControlTexts;
                                    // Click is wired before any text is set. All buttons in all
                                    // windows share the single ButtonClick handler, which can tell
                                    // them apart only through the sender, for example by the
                                    // ControlProperties in its Tag.
                                    refButton.Click += new EventHandler(this.ButtonClick);
                                    refButton.SetButtonText(0);
                                    if (control.ControlProps.CtrlCommonProperties.ControlSetFocus)
                                    {
                                        if (refButton.Parent is Form)
                                        {
                                            TraceLog("Setting Acceptbutton to id {0} ", new object[] { control.ControlProps.CtrlCommonProperties.ControlId });
                                            ((Form)refButton.Parent).AcceptButton = refButton;
                                        }
                                    }
                                }
                                else if (refControl is CheckOxe)
                                {
                                    CheckOxe refCheck = (CheckOxe)refControl;
                                    refCheck.Texts = control.ControlTexts;
                                    // CheckedChanged is wired at creation, so any later change of
                                    // Checked reaches HandleCheckBoxCheckedChanged, including
                                    // changes PrepareWindow makes from command elements.
                                    refCheck.CheckedChanged += new EventHandler(this.HandleCheckBoxCheckedChanged);
                                    refCheck.SetCheckText(0);
                                }
                                else if (refControl is RadioOxe)
                                {
                                    RadioOxe refRadio = (RadioOxe)refControl;
                                    refRadio.Texts = control.ControlTexts;
                                    // Wired the same way as the check boxes, so check states that
                                    // PrepareWindow sets later also raise
                                    // RadioButtonCheckedChanged.
                                    refRadio.CheckedChanged += new EventHandler(this.RadioButtonCheckedChanged);
                                    refRadio.SetRadioText(0);
                                }
                                else if (refControl is GroupOxe)
                                {
                                    GroupOxe refGroup = (GroupOxe)refControl;
                                    refGroup.Texts = control.ControlTexts;
                                    // Group boxes get only their text list; no event is wired for
                                    // them.
                                    refGroup.SetGroupText(0);
                                }
                                else if (refControl is TextBoxOxe)
                                {
                                    TextBoxOxe refTextBox = (TextBoxOxe)refControl;
                                    // Definition is assigned first and TextChanged is wired before
                                    // Text is set. A non-empty ControlText therefore already
                                    // raises HandleTextBoxChanged during creation, with the box
                                    // not yet in the container.
                                    refTextBox.Definition = control.ControlProps.CtrlTextboxProperties;
                                    refTextBox.TextChanged += new EventHandler(this.HandleTextBoxChanged);
                                    refTextBox.Text = control.ControlText;
                                    // When the textbox property set is null, the password flag,
                                    // numeric range and length limits are all skipped and only the
                                    // initial text is applied.
                                    if (control.ControlProps.CtrlTextboxProperties != null)
                                    {
                                        // A password box shows the system password character
                                        // instead of its text, while its Text still holds the real
                                        // value.
                                        refTextBox.UseSystemPasswordChar = control.ControlProps.CtrlTextboxProperties.IsPassword;
                                        switch (control.ControlProps.CtrlTextboxProperties.TextBoxType)
                                        {
                                            case OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Int:
                                                {
                                                    // For Int boxes the definition's min and max are
                                                    // treated as a numeric range, e.g. ControlMinValue 0
                                                    // and ControlMaxValue 99 become MinValue 0 and
                                                    // MaxValue 99.
                                                    refTextBox.MinValue = control.ControlMinValue;

                                                    refTextBox.MaxValue = control.ControlMaxValue;
                                                    break;
                                                }
                                            case OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.String:
                                            case OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Mcdu:
                                            case OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Abpqmcdu:
                                                {
                                                    // For the three text kinds the same two definition
                                                    // numbers are used as length limits instead, e.g.
                                                    // ControlMinValue 4 and ControlMaxValue 8 become
                                                    // MinLength 4 and MaxLength 8.
                                                    refTextBox.MinLength = control.ControlMinValue;
                                                    refTextBox.MaxLength = control.ControlMaxValue;
                                                    break;
                                                }
                                            case OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Date:
                                                {
                                                    // Date and Time boxes get no limits here. Their text
                                                    // comes later, from day/month/year or
                                                    // hour/minute/second values in PrepareWindow.
                                                    break;
                                                }
                                            case OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Time:
                                                {
                                                    break;
                                                }
                                            default:
                                                break;
                                        }
                                    }
                                }
                                else if (refControl is TrackBar)
                                {
                                    TrackBar refTrack = (TrackBar)refControl;
                                    refTrack.ValueChanged += new EventHandler(HandleTrackBarValueChanged);
                                    // With AutoSize off the horizontal track bar keeps its defined
                                    // height. The definition's min and max bound the Value that
                                    // PrepareWindow sets later, and ticks are hidden.
                                    refTrack.AutoSize = false;
                                    refTrack.Minimum = control.ControlMinValue;
                                    refTrack.Maximum = control.ControlMaxValue;
                                    refTrack.TickStyle = TickStyle.None;
                                    refTrack.Orientation = Orientation.Horizontal;
                                }
                                else if (refControl is ComboBox)
                                {
                                    ComboBox refCombo = (ComboBox)refControl;
                                    // The handler is attached before the items are added and
                                    // before SelectedIndex is set to 0. A combo box with items
                                    // therefore raises HandleComboBoxSelectionChanged once during
                                    // creation.
                                    refCombo.SelectedIndexChanged += new EventHandler(this.HandleComboBoxSelectionChanged);
                                    // And add the items
                                    if (control.ControlItems.Count > 0)
                                    {
                                        // Items are copied in order, so a position in ControlItems
                                        // is the same as the selection index that PrepareWindow
                                        // receives in command elements.
                                        for (int itmInd = 0; itmInd < control.ControlItems.Count; itmInd++)
                                            refCombo.Items.Add(control.ControlItems[itmInd]);
                                    }

                                    // An empty item list leaves SelectedIndex at -1, and no
                                    // selection event is raised.
                                    if (refCombo.Items.Count > 0)
                                        refCombo.SelectedIndex = 0;
                                }
                                else if (refControl is ListBox)
                                {
                                    ListBox refList = (ListBox)refControl;
                                    refList.SelectedIndexChanged += new EventHandler(this.HandleListBoxSelectionChanged);
                                    // A double-click on the list box goes to HandleClick.
                                    // MultiColumn off keeps the items in one vertical column.
                                    refList.DoubleClick += new EventHandler(this.HandleClick);
                                    refList.MultiColumn = false;
                                    // And add the items
                                    if (control.ControlItems.Count > 0)
                                    {
                                        for (int itmInd = 0; itmInd < control.ControlItems.Count; itmInd++)
                                            refList.Items.Add(control.ControlItems[itmInd]);

                                        // Only list boxes with at least one item get an entry in
                                        // actionControlValues, keyed by ControlId. No item has
                                        // been selected yet, so the stored index is the ListBox's
                                        // starting -1. Dictionary.Add throws if two such list
                                        // boxes in one definition share a ControlId.
                                        ActionInformation.ControlValue ctlVal = new ActionInformation.ControlValue();
                                        ctlVal.ValueInt = new int[] { refList.SelectedIndex };
                                        actionControlValues.Add(control.ControlProps.CtrlCommonProperties.ControlId, ctlVal);
                                    }
                                }
                                else if (refControl is ListViewOxe)
                                {
                                    ListViewOxe refList = (ListViewOxe)refControl;

                                    // Assign events
                                    refList.OnSelectedIndexChangedEx += new EventHandler(this.HandleListViewSelectionChanged);
                                    refList.DoubleClick += new EventHandler(this.HandleLeave);
                                    refList.KeyUp += new KeyEventHandler(this.HandleKeyUp);
                                    refList.KeyDown += new KeyEventHandler(this.HandleKeyDown);
                                    refList.MouseUp += new MouseEventHandler(this.HandleMouseMove);
                                    refList.MouseDown += new MouseEventHandler(this.HandleMouseUp);

                                    // Set the appariance
                                    refList.View = View.Details;
                                    refList.MultiSelect = control.ControlProps.CtrlListViewProperties.MultiSelect;
                                    // FullRowSelect is the inverse of SelectFirstRowItem. With
                                    // that flag set, only the first column of a selected row is
                                    // highlighted in the Details view.
                                    refList.FullRowSelect = !control.ControlProps.CtrlListViewProperties.SelectFirstRowItem;
                                    refList.AllowColumnReorder = false;
                                    refList.GridLines = false;
                                    // NoHeaders hides the header row entirely; otherwise headers
                                    // are shown but clicking them does nothing.
                                    refList.HeaderStyle = control.ControlProps.CtrlListViewProperties.NoHeaders ? ColumnHeaderStyle.None : ColumnHeaderStyle.Nonclickable;
                                    refList.LabelEdit = false;
                                    refList.Scrollable = true;
                                    // HideSelection off keeps the selected rows highlighted after
                                    // the list loses focus.
                                    refList.HideSelection = false;

                                    // Assign images
                                    if (control.ControlProps.CtrlListViewProperties.HasIcon)
                                    {
                                        // An item's ImageIndex refers to a position in this list:
                                        // 0 is blank, 1 Operator_Record, 2 Operator_Play, 3
                                        // Operator_Stop, and 4 to 7 are blank. Any index from 0 to
                                        // 7 therefore resolves to an image.
                                        ImageList imgList = new ImageList();
                                        imgList.Images.AddRange(new Image[]{
                                                this.blankBitmap,
                                                 Lormevan.OXE.Properties.Resources.Operator_Record,
                                                 Lormevan.OXE.Properties.Resources.Operator_Play,
                                                 Lormevan.OXE.Properties.Resources.Operator_Stop,
												// Spare some
                                                this.blankBitmap,
                                                this.blankBitmap,
                                                this.blankBitmap,
                                                this.blankBitmap});

                                        refList.SmallImageList = imgList;
                                    }
                                    // Add columns
                                    if (control.ControlColumns.Count > 0)
                                    {
                                        // Columns are added in definition order with their defined
                                        // width and caption, all left-aligned. A sub-item's
                                        // position in an item lines up with the column at that
                                        // same position.
                                        for (int i2 = 0; i2 < control.ControlColumns.Count; i2++)
                                        {
                                            ColumnHeader refLstHeader = new ColumnHeader();
                                            refLstHeader.Width = control.ControlColumns[i2].Width;
                                            refLstHeader.Text = control.ControlColumns[i2].Caption;
                                            refLstHeader.TextAlign = HorizontalAlignment.Left;
                                            // Add it to the list
                                            refList.Columns.Add(refLstHeader);
                                        }
                                    }

                                }
                                else if (refControl is TreeView)
                                {
                                    TreeView refTree = (TreeView)refControl;
                                    // Only double-clicks on a node are handled; single clicks and
                                    // key presses do not reach HandleTreeNodeClick.
                                    refTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.HandleTreeNodeClick);

                                    // Add images
                                    ImageList imgList = new ImageList();
                                    // Node image indexes follow this order: 0 Access, 1 NoAccess,
                                    // 2 PasswordRequested, 3 Cancel. Unlike the list view, the
                                    // tree always gets an image list, whatever its properties say.
                                    imgList.Images.AddRange(new Image[]{
                                                Lormevan.OXE.Properties.Resources.Access,
                                                Lormevan.OXE.Properties.Resources.NoAccess,
                                                Lormevan.OXE.Properties.Resources.PasswordRequested,
                                                Lormevan.OXE.Properties.Resources.Cancel});
                                    refTree.ImageList = imgList;
                                }
                                else if (refControl is NiceLine.NiceLine)
                                {
                                    // Overrides the location set above and lifts the control 5
                                    // pixels. A NiceLine defined at (10, 40) is placed at (10,
                                    // 35), with its size unchanged.
                                    refControl.Location = new Point(control.ControlLocation.X, control.ControlLocation.Y - 5);
                                }
                                else if (refControl is TabControl)
                                {
                                    TabControl refTabControl = (TabControl)refControl;
                                    refTabControl.HotTrack = false;
                                    refTabControl.ShowToolTips = false;
                                    refTabControl.Multiline = false;
                                    refTabControl.SelectedIndexChanged += new EventHandler(HandleEnter);
                                    // Selecting can be cancelled, so HandleTabSelecting can veto a
                                    // tab change before it happens. Deselected fires after the old
                                    // page has been left, and SelectedIndexChanged once the new
                                    // one is current.
                                    refTabControl.Selecting += new TabControlCancelEventHandler(HandleTabSelecting);
                                    refTabControl.Deselected += new TabControlEventHandler(HandleTabPageChanged);
                                    refTabControl.MouseClick += new MouseEventHandler(HandleMouseDown);
                                }
                                else if (refControl is PictureBox)
                                {
                                    PictureBox refPictureBox = (PictureBox)refControl;
                                    refPictureBox.BorderStyle = BorderStyle.None;
                                    refPictureBox.BackColor = Color.Transparent;
                                    // StretchImage scales the icon to the control's defined size,
                                    // and the transparent background lets the container show
                                    // through around it.
                                    refPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;

                                    // Only icon images are set here. A null image property set, or
                                    // IsIcon false, leaves the PictureBox without an image.
                                    if (control.ControlProps.CtrlImageProperties != null && control.ControlProps.CtrlImageProperties.IsIcon)
                                    {
                                        int imgIndex = control.ControlProps.CtrlImageProperties.ImageIndex;
                                        // Enum.IsDefined rejects an ImageIndex that matches no
                                        // Icon member. Such an index falls back to the
                                        // IDI_QUESTION icon instead of casting to an undefined
                                        // value.
                                        if (Enum.IsDefined(typeof(OxeWindowDefinition.OxeWindowsControlDefinition.ImageControlInfo.Icon), imgIndex))
                                            refPictureBox.Image = MapIconToImage((OxeWindowDefinition.OxeWindowsControlDefinition.ImageControlInfo.Icon)imgIndex);
                                        else
                                            refPictureBox.Image = MapIconToImage(OxeWindowDefinition.OxeWindowsControlDefinition.ImageControlInfo.Icon.IDI_QUESTION);
                                    }
                                    
                                }
                                else if (refControl is System.Windows.Forms.NumericUpDown)
                                {
                                    System.Windows.Forms.NumericUpDown refNumeric = (System.Windows.Forms.NumericUpDown)refControl;
                                    refNumeric.ValueChanged += new EventHandler(this.HandleFormShown);
                                }

                                // Add the control to the container
                                container.Controls.Add(refControl);

                                // Controls.Add puts the new child at the back of the z-order and
                                // BringToFront moves it to the front. Group boxes and tab controls
                                // skip that step, so they stay behind every control that is
                                // brought to front, whatever their place in the definition order.
                                if (!(refControl is GroupBox) && !(refControl is TabControl))
                                    refControl.BringToFront();
                            }
                        }
                    }

                    // The container holds every child built from the definition. Nothing here
                    // shows it or attaches it to a form.
                    return container;

                }
            }

            // An empty control is created.
            return null;

        }

        public void CheckControlFlags(E_WIN_WINDOW command)
        {
            try
            {
                // This loop always runs once, over the single window id command.Function.
                foreach (int controlWindowId in new int[] { command.Function })
                {
                    // The key check and the null checks on the container and its Controls keep an
                    // unknown window, or one whose container was never built, from throwing.
                    if (this.windowInfos.ContainsKey(controlWindowId))
                    {
                        if (this.windowInfos[controlWindowId].ControlContainer != null &&
                            this.windowInfos[controlWindowId].ControlContainer.Controls != null)
                        {
                            for (int i = 0; i < this.windowInfos[controlWindowId].ControlContainer.Controls.Count; i++)
                            {
                                Control refControl = this.windowInfos[controlWindowId].ControlContainer.Controls[i];
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception raised during the lookup is written to the trace output instead of
                // propagating to the caller.
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Same as passing bringToFront false. An existing window entry is kept and only its
        /// controls are updated, and other windows are not flagged for disposal.
        /// </summary>
        public void PrepareWindow(E_WIN_WINDOW command)
        {
            PrepareWindow(command, false);
        }
        /// <summary>
        /// The flow is: set disposal flags, delete a flagged target, create the target if it is
        /// missing, then update each tagged control from the command elements. Finally, a dialog is
        /// shown modally, or the window is raised when bringToFront is set. Exceptions for a single
        /// control are traced and skipped; any other exception ends the call and is traced.
        /// </summary>
        public void PrepareWindow(E_WIN_WINDOW command, bool bringToFront)
        {
            try
            {
                TraceLog("PrepareWindow()::WinId:{0}, bringToFront:{1}", new object[] { command.Function, bringToFront });

                // The loop body runs exactly once, for the window id in command.Function.
                foreach (int controlWindowId in new int[] { command.Function })
                {
                    if (bringToFront)
                    {
                        // Bringing a window forward flags every other entry as safe for disposal,
                        // but leaves the target's own flag as it is. Example: windows 3 and 5
                        // exist and PrepareWindow(5, true) flags 3. A later PrepareWindow(3, true)
                        // then finds 3 flagged, deletes and recreates it, and flags 5.
                        foreach (KeyValuePair<int, OxeWindowInfo> refWin in this.windowInfos)
                        {
                            if (refWin.Value.WindowId != controlWindowId)
                            {
                                TraceLog("PrepareWindow()::Raising disposal flag for win id {0}", new object[] { refWin.Value.WindowId });
                                refWin.Value.IsSafeForDisposal = true;
                            }
                        }
                    }
                    else
                    {
                        // Without bring-to-front the target's flag is cleared, so an existing
                        // window is reused as it is rather than deleted and rebuilt.
                        if (this.windowInfos.ContainsKey(controlWindowId))
                        {
                            this.windowInfos[controlWindowId].IsSafeForDisposal = false;
                        }
                    }


                    if (this.windowInfos.ContainsKey(controlWindowId))
                    {
                        if (this.windowInfos[controlWindowId].IsSafeForDisposal)
                        {
                            TraceLog("PrepareWindow()::Disposal flag is raised for win id {0}, deleting it...", new object[] { controlWindowId });
                            // A flagged target is deleted here. If DeleteWindow removes its entry,
                            // the check below recreates the window from its definition, so its
                            // controls start over from their defined state.
                            DeleteWindow(controlWindowId);
                        }
                    }

                    // Add it if required
                    if (!this.windowInfos.ContainsKey(controlWindowId))
                    {
                        // Windows not yet in windowInfos, including one just deleted, are created
                        // through CreateAndAddOxeWindow.
                        CreateAndAddOxeWindow(controlWindowId);
                    }

                    // If the entry is still missing after creation, this indexer throws and the
                    // outer catch traces the exception, ending the call.
                    this.windowInfos[controlWindowId].IsDirty = false;

                    // Customize it for every element this window have
                    if (this.windowInfos[controlWindowId].ControlContainer != null)
                    {
                        // Controls are matched to command elements through the ControlProperties
                        // in their Tag. Controls without a Tag are skipped.
                        for (int k = 0; k < this.windowInfos[controlWindowId].ControlContainer.Controls.Count; k++)
                        {
                            Control refControl = this.windowInfos[controlWindowId].ControlContainer.Controls[k];
                            if (refControl != null && refControl.Tag != null)
                            {
                                // Each control has its own try block, so an exception for one
                                // control is traced and the loop carries on with the next control.
                                try
                                {
                                    OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties control = (OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)refControl.Tag;

                                    // A negative ControlId means the control takes no command
                                    // updates.
                                    int id = control.CtrlCommonProperties.ControlId;

                                    // Accept only valid items
                                    if (id >= 0)
                                    {
                                        // refText lives across the element loop and is written to
                                        // the control after every matching element. When several
                                        // elements target one control, the control ends with the
                                        // last non-empty text that any of them produced.
                                        string refText = string.Empty;

                                        // Check every element of the update button flags
                                        for (int i = 0; i < command.Elts.Count; i++)
                                        {
                                            // Elements without short values are ignored.
                                            // ShortValues[0] names the target control, and the
                                            // array length decides how the remaining values are
                                            // read.
                                            if (command.Elts[i].ShortValues != null && command.Elts[i].ShortValues.Length > 0)
                                            {
                                                int p1 = command.Elts[i].ShortValues[0];

                                                if (p1 == id)
                                                {
                                                    int eltCount = command.Elts[i].ShortValues.Length;
                                                    string eltStrValue = command.Elts[i].Value;
                                                    string refTextKey = string.Empty;

                                                    // Labels, buttons and group boxes accept either a
                                                    // literal string or a text-table key.
                                                    bool isTextedControl = refControl is Label || refControl is ButtonOxe || refControl is GroupOxe;

                                                    if (isTextedControl)
                                                    {
                                                        // One value means the text is the element's Value.
                                                        // Three values build a key, e.g. {7, 12, 3} gives
                                                        // "12.3", which is looked up in oxeTextTable; an
                                                        // unknown key leaves refText as it was.
                                                        if (eltCount == 1)
                                                        {
                                                            // This is a string
                                                            refText = eltStrValue;
                                                        }
                                                        else if (eltCount == 3)
                                                        {
                                                            // This is a text id
                                                            refTextKey = string.Format("{0}.{1}", command.Elts[i].ShortValues[1], command.Elts[i].ShortValues[2]);

                                                            if (this.oxeTextTable.ContainsKey(refTextKey))
                                                                refText = this.oxeTextTable[refTextKey];
                                                        }
                                                    }
                                                    else if (refControl is TextBox)
                                                    {
                                                        // What kind of value is targeted ?
                                                        if (control.CtrlTextboxProperties != null)
                                                        {
                                                            // Date boxes expect four values: {id, day, month,
                                                            // year}. Any other count leaves the text as it is.
                                                            if (control.CtrlTextboxProperties.TextBoxType == OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Date)
                                                            {
                                                                if (eltCount == 4)
                                                                {
                                                                    int day = command.Elts[i].ShortValues[1];
                                                                    int month = command.Elts[i].ShortValues[2];
                                                                    int year = command.Elts[i].ShortValues[3];

                                                                    // A month outside 1 to 12, a day outside 1 to 31 or
                                                                    // a year of 0 or less leaves the text unchanged.
                                                                    // Otherwise the date is written in the current
                                                                    // culture's short date format.
                                                                    if (month >= 1 && month <= 12 && day >= 1 && day <= 31 && year > 0)
                                                                    {
                                                                        DateTime newDate = new DateTime(year, month, day);

                                                                        refText = newDate.ToShortDateString();
                                                                    }
                                                                }
                                                            }
                                                            else if (control.CtrlTextboxProperties.TextBoxType == OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Time)
                                                            {
                                                                if (eltCount == 4)
                                                                {
                                                                    int hour = command.Elts[i].ShortValues[1];
                                                                    int minute = command.Elts[i].ShortValues[2];
                                                                    int second = command.Elts[i].ShortValues[3];

                                                                    // Today's date is used only to build a DateTime;
                                                                    // only the formatted time is kept. Example: {id, 9,
                                                                    // 5, 0} gives 09:05 in the current culture's short
                                                                    // time format.
                                                                    if (hour >= 0 && hour <= 24 && minute >= 0 && minute <= 59 && second >= 0 && second <= 59)
                                                                    {
                                                                        DateTime newTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);

                                                                        refText = newTime.ToShortTimeString();
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Text boxes of the other types read one or three
                                                                // values in the same way as labels: a literal string
                                                                // or a text-table key.
                                                                if (eltCount == 1)
                                                                {
                                                                    // This is a string
                                                                    refText = eltStrValue;
                                                                }
                                                                else if (eltCount == 3)
                                                                {
                                                                    // This is a text id
                                                                    refTextKey = string.Format("{0}.{1}", command.Elts[i].ShortValues[1], command.Elts[i].ShortValues[2]);

                                                                    if (this.oxeTextTable.ContainsKey(refTextKey))
                                                                        refText = this.oxeTextTable[refTextKey];
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (refControl is RadioOxe || refControl is CheckOxe)
                                                    {
                                                        // One value sets the text. Two values are {id,
                                                        // state}, where state 1 checks the control and any
                                                        // other value unchecks it. Four values add two parts
                                                        // of a text-table key.
                                                        if (eltCount == 1)
                                                        {
                                                            // This is a string
                                                            refText = eltStrValue;
                                                        }
                                                        else if (eltCount == 2 || eltCount == 4)
                                                        {
                                                            if (refControl is RadioOxe)
                                                                ((RadioOxe)refControl).Checked = command.Elts[i].ShortValues[1] == 1;
                                                            else if (refControl is CheckBox)
                                                                ((CheckOxe)refControl).Checked = command.Elts[i].ShortValues[1] == 1;

                                                            // Example: {id, 1, 12, 3} checks the control and
                                                            // sets its text from key "12.3", while {id, 0}
                                                            // unchecks it and leaves its text alone. Changing
                                                            // Checked raises the CheckedChanged handler wired at
                                                            // creation.
                                                            if (eltCount == 4)
                                                            {
                                                                refTextKey = string.Format("{0}.{1}", command.Elts[i].ShortValues[2], command.Elts[i].ShortValues[3]);

                                                                if (this.oxeTextTable.ContainsKey(refTextKey))
                                                                    refText = this.oxeTextTable[refTextKey];
                                                            }
                                                        }
                                                    }
                                                    else if (refControl is ComboBox || refControl is ListBox || refControl is TabControl)
                                                    {
                                                        // Two values are {id, index}. SendActionsToControls
                                                        // receives the raw index before any range check, and
                                                        // the selection is set only when the index is below
                                                        // the item or tab count. Example: index 3 in a
                                                        // 3-item combo box is passed on but not selected.
                                                        if (eltCount == 2)
                                                        {
                                                            int val = command.Elts[i].ShortValues[1];

                                                            SendActionsToControls(controlWindowId, id, val);

                                                            if (refControl is ComboBox)
                                                            {
                                                                // Check if the value is legit
                                                                ComboBox refCombo = (ComboBox)refControl;

                                                                // Setting SelectedIndex to a new value raises the
                                                                // selection handler wired at creation, so updates
                                                                // from a command look like user selections to that
                                                                // handler.
                                                                if (refCombo.Items.Count > val)
                                                                    refCombo.SelectedIndex = val;
                                                            }
                                                            else if (refControl is ListBox)
                                                            {
                                                                // Check if the value is legit
                                                                ListBox refList = (ListBox)refControl;

                                                                if (refList.Items.Count > val)
                                                                    refList.SelectedIndex = val;
                                                            }
                                                            else if (refControl is TabControl)
                                                            {
                                                                // Check if the value is legit
                                                                TabControl refTab = (TabControl)refControl;

                                                                // For tab controls the bound is TabCount. Changing
                                                                // the page also raises the tab events wired at
                                                                // creation.
                                                                if (refTab.TabCount > val)
                                                                    refTab.SelectedIndex = val;
                                                            }


                                                        }
                                                    }
                                                    else if (refControl is ListViewOxe)
                                                    {
                                                        if (eltCount == 2)
                                                        {


                                                            // Check if the value is legit
                                                            ListViewOxe refList = (ListViewOxe)refControl;

                                                            // The index is applied only when it lies between 1
                                                            // and Items.Count; 0 and larger values leave the
                                                            // current selection untouched.
                                                            if (refList.Items.Count >= command.Elts[i].ShortValues[1] &&
                                                                command.Elts[i].ShortValues[1] > 0)
                                                                refList.SelectedIndex = command.Elts[i].ShortValues[1];
                                                        }
                                                    }
                                                    else if (refControl is TrackBar)
                                                    {
                                                        if (eltCount == 2)
                                                        {
                                                            TrackBar refTrack = (TrackBar)refControl;
                                                            int newValue = command.Elts[i].ShortValues[1];

                                                            refTrack.Value = newValue;

                                                            // Setting Value to a different number raises
                                                            // ValueChanged, which reaches
                                                            // HandleTrackBarValueChanged. For 0 and 1 the
                                                            // handler is also called directly, so it can run
                                                            // twice when the value actually changed.
                                                            if (newValue < 2)
                                                            {
                                                                // Send the value, because of a bug when 0 or 1 is set
                                                                HandleTrackBarValueChanged(refTrack, EventArgs.Empty);
                                                            }

                                                        }
                                                    }
                                                    else if (refControl is TreeView)
                                                    {
                                                        if (eltCount == 2)
                                                        {
                                                            TreeView refTree = (TreeView)refControl;
                                                            // Only top-level nodes are searched. The first node
                                                            // whose TVNode tag Id equals the value becomes
                                                            // selected, and no match leaves the selection as it
                                                            // was.
                                                            for (int indNode = 0; indNode < refTree.Nodes.Count; indNode++)
                                                            {
                                                                TVNode refTag = (TVNode)refTree.Nodes[indNode].Tag;
                                                                if (refTag.Id == command.Elts[i].ShortValues[1])
                                                                {
                                                                    refTree.SelectedNode = refTree.Nodes[indNode];
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }



                                                    // Only non-empty text is written, so an empty Value
                                                    // or an unknown text key keeps the control's current
                                                    // text.
                                                    if (!string.IsNullOrEmpty(refText))
                                                        refControl.Text = refText;
                                                }
                                            }
                                        }



                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The exception is traced and the loop moves on to the next
                                    // control, so one failing control does not block updates to
                                    // the rest.
                                    Trace.WriteLine(ex);
                                }
                            }
                        }
                    }

                    // Prepared it. Is it a modal ? Is it to pop-in ?
                    if (this.windowInfos[controlWindowId].IsDialog)
                    {
                        // Use a rescaled size
                        Size refSizeFactor = this.windowInfos[controlWindowId].ControlContainer.Size;
                        // Set a fixed factor of 1.4 on height
                        refSizeFactor.Height = (int)(refSizeFactor.Height * 1.4);
                        // Height is scaled by 1.4 and width is kept, e.g. a 300 x 200 container
                        // gives a 300 x 280 dialog.
                        Size refSize = refSizeFactor;

                        // Prompt the user with a modal dialog
                        using (frmOxeWindowModalDialog refDialog = new frmOxeWindowModalDialog(controlWindowId, refSize))
                        {
                            // And add the control
                            if (!this.modalDialogs.ContainsKey(controlWindowId))
                                this.modalDialogs.Add(controlWindowId, refDialog);
                            // The container is moved into the dialog's Controls. While ShowDialog
                            // blocks, modalDialogs maps this window id to the open dialog, and the
                            // entry is removed once the dialog closes.
                            refDialog.Controls.Add(this.windowInfos[controlWindowId].ControlContainer);

                            // Start position ? Else, we need to use coordinates
                            refDialog.StartPosition = FormStartPosition.CenterParent;

                            // Show it in modal
                            refDialog.ShowDialog();

                            if (this.modalDialogs.ContainsKey(controlWindowId))
                                this.modalDialogs.Remove(controlWindowId);

                            // command.Function is the same id as controlWindowId. Deleting the
                            // window after the dialog closes means the next PrepareWindow for this
                            // id builds it again, and the using block then disposes the dialog.
                            DeleteWindow(command.Function);
                        }
                    }
                    else
                    {
                        if (bringToFront)
                        {
                            // Non-dialog windows are raised and focused only on bring-to-front;
                            // otherwise their z-order and focus stay as they were.
                            this.windowInfos[controlWindowId].ControlContainer.BringToFront();
                            this.windowInfos[controlWindowId].ControlContainer.Focus();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure outside the per-control blocks ends the call; its message and stack
                // trace are written to the trace output instead of reaching the caller.
                Trace.WriteLine(ex.Message + ex.StackTrace);
            }
        }
    }
}

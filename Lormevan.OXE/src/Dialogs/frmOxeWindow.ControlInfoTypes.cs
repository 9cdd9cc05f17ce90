/*
 * Turns integer flag words and short text records from window definitions into typed settings
 * objects, all nested inside frmOxeWindow. Each control info class has a Parse method that tests
 * fixed bit masks of one int and overwrites its boolean fields. Values outside the word are set
 * only through property setters, and parsing leaves them alone: the text box type, button state,
 * combo state and image index. ListViewControlInfo runs the list parse first and then reads bit 6
 * differently. Action strings are split into a type and integer values, WindowProperties is built
 * by a static factory, and TVNode fills itself from an element's short values in its constructor.
 */
namespace Lormevan.OXE.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class frmOxeWindow : Form
    {
        public partial class OxeWindowDefinition
        {
            public partial class OxeWindowsControlDefinition
            {
                public partial class LabelControlInfo
                {
                    /// <summary>
                    /// With no explicit values the members are numbered 0 to 3 in declaration
                    /// order, so Black is the value an unassigned field of this type holds.
                    /// </summary>
                    public enum LabelTextColor
                    {
                        Black,
                        White,
                        Gray,
                        BlackWhite3D
                    }

                    /// <summary>
                    /// Current is the zero member and so the default of any unassigned field of
                    /// this type; the others follow as 1 to 3.
                    /// </summary>
                    public enum LabelTextSize
                    {
                        Current,
                        TwoPointLower,
                        TwoPointBigger,
                        FourPointBigger
                    }
                }

                /// <summary>
                /// The password flag and alignment come only from ParseTextBoxProperties, while the
                /// input type comes only from the TextBoxType setter, so the two sources never
                /// overwrite each other.
                /// </summary>
                public class TextBoxControlInfo
                {
                    /// <summary>
                    /// Left is the zero member, so a fresh instance reports Left until a flag word
                    /// is parsed.
                    /// </summary>
                    public enum Alignment
                    {
                        Left,
                        Right,
                        Center
                    }

                    /// <summary>
                    /// Date is the zero member, so textBoxType reads Date until TextBoxType is
                    /// assigned; nothing in this class parses it from a flag word.
                    /// </summary>
                    public enum TextBoxControlType
                    {
                        Date,
                        Time,
                        String,
                        Mcdu,
                        Abpqmcdu,
                        Int
                    }

                    private frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType textBoxType;

                    private frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.Alignment alignment;

                    private bool isPassword;

                    public TextBoxControlInfo()
                    {
                    }

                    /// <summary>
                    /// Formats the three settings on one line; the enums print by member name and
                    /// the password flag as True or False.
                    /// </summary>
                    public override string ToString()
                    {
                        return string.Format("TextBoxControlInfo::Type:{0}, Pwd:{1}, Align:{2}", this.textBoxType, this.isPassword, this.alignment);
                    }

                    /// <summary>
                    /// Bit 0 (mask 1) gives the password flag and bits 1 and 2 (masks 2 and 4) give
                    /// the alignment; higher bits are ignored. Both fields are overwritten on every
                    /// call and textBoxType is untouched. For value 5, 5 &amp; 1 = 1 makes it a
                    /// password box and DecodeAlignment(5) yields Right.
                    /// </summary>
                    public void ParseTextBoxProperties(int value)
                    {
                        this.isPassword = ((value & 1) > 0);
                        this.alignment = this.DecodeAlignment(value);
                    }

                    /// <summary>
                    /// Mask 6 covers bits 1 and 2. Neither set gives Left; bit 1 set gives Center
                    /// whether or not bit 2 is also set, so 2 and 6 both map to Center; only bit 2
                    /// set, as in 4 or 5, gives Right.
                    /// </summary>
                    private frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.Alignment DecodeAlignment(int value)
                    {
                        if ((value & 6) == 0)
                        {
                            return Alignment.Left;
                        }
                        if ((value & 2) > 0)
                        {
                            return Alignment.Center;
                        }
                        return Alignment.Right;
                    }

                    /// <summary>
                    /// The only writer of textBoxType. Because parsing never touches it, it can be
                    /// assigned before or after ParseTextBoxProperties with the same result.
                    /// </summary>
                    public frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType TextBoxType
                    {
                        get
                        {
                            return this.textBoxType;
                        }
                        set
                        {
                            this.textBoxType = value;
                        }
                    }

                    /// <summary>
                    /// Read-only; it changes only when ParseTextBoxProperties runs again.
                    /// </summary>
                    public frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.Alignment TextAlignment
                    {
                        get
                        {
                            return this.alignment;
                        }
                    }

                    public bool IsPassword
                    {
                        get
                        {
                            return this.isPassword;
                        }
                    }
                }

                /// <summary>
                /// Five button flags come from the low five bits of one word; HasState is kept
                /// apart from that word and is set directly by callers.
                /// </summary>
                public class ButtonControlInfo
                {
                    private bool actionSentToPbx;

                    private bool waitForPbxAnswer;

                    private bool extButtAttrCancel;

                    private bool extButtAttrReply;

                    private bool extButtAttrWithStates;

                    private bool hasState2;

                    /// <summary>
                    /// Every flag is cleared explicitly; the assignments match the bool default, so
                    /// a button that is never parsed reports all six as false.
                    /// </summary>
                    public ButtonControlInfo()
                    {
                        this.actionSentToPbx = false;
                        this.waitForPbxAnswer = false;
                        this.extButtAttrCancel = false;
                        this.extButtAttrReply = false;
                        this.extButtAttrWithStates = false;
                        this.hasState2 = false;
                    }

                    /// <summary>
                    /// Masks 1, 2, 4, 8 and 16 map in order to the five flags, and bits from 32 up
                    /// are ignored. hasState2 is not part of the word and survives repeated calls.
                    /// For value 9 (8 + 1), ActionSentToPbx and ExtButtAttrReply become true and
                    /// the other three false.
                    /// </summary>
                    public void ParseButtonProperties(int value)
                    {
                        this.actionSentToPbx = ((value & 1) > 0);
                        this.waitForPbxAnswer = ((value & 2) > 0);
                        this.extButtAttrCancel = ((value & 4) > 0);
                        this.extButtAttrReply = ((value & 8) > 0);
                        this.extButtAttrWithStates = ((value & 16) > 0);
                    }

                    /// <summary>
                    /// Prints the five parsed flags followed by hasState2, labelled HasState, so
                    /// the output shows values from both sources.
                    /// </summary>
                    public override string ToString()
                    {
                        return string.Format("ButtonControlInfo()ActionSentToPbx:{0}, WaitForPbxAnswer:{1},ExtButtAttrCancel:{2},ExtButtAttrReply:{3}, ExtButtAttrWithStates:{4}, HasState:{5}", new object[]
			{
				this.actionSentToPbx,
				this.waitForPbxAnswer,
				this.extButtAttrCancel,
				this.extButtAttrReply,
				this.extButtAttrWithStates,
				this.hasState2
			});
                    }

                    /// <summary>
                    /// The only member that writes hasState2; it reads false until a caller sets
                    /// it.
                    /// </summary>
                    [Description("Gets or sets a value indicating whether this instance has state.")]
                    public bool HasState
                    {
                        get
                        {
                            return this.hasState2;
                        }
                        set
                        {
                            this.hasState2 = value;
                        }
                    }

                    /// <summary>
                    /// This getter and the four that follow have no setters, so
                    /// ParseButtonProperties is the only source of their values.
                    /// </summary>
                    [Description("A message is sent to pbx if button is clicked")]
                    public bool ActionSentToPbx
                    {
                        get
                        {
                            return this.actionSentToPbx;
                        }
                    }

                    [Description("Disable the extension until the pbx has answered ( not implemented )")]
                    public bool WaitForPbxAnswer
                    {
                        get
                        {
                            return this.waitForPbxAnswer;
                        }
                    }

                    [Description("Close window if parent is popup or close extension if parent is child")]
                    public bool ExtButtAttrCancel
                    {
                        get
                        {
                            return this.extButtAttrCancel;
                        }
                    }

                    [Description("Button is grayed if user action is applied in oxe")]
                    public bool ExtButtAttrReply
                    {
                        get
                        {
                            return this.extButtAttrReply;
                        }
                    }

                    [Description("Checkbox: 0 = unchecked, 1 = checked; Radio: 0 = checked")]
                    public bool ExtButtAttrWithStates
                    {
                        get
                        {
                            return this.extButtAttrWithStates;
                        }
                    }
                }

                /// <summary>
                /// Six combo flags come from the low six bits of one word, and an integer State is
                /// kept separately and changed only through its setter.
                /// </summary>
                public class ComboControlInfo
                {
                    private bool actionSentToPbx;

                    private bool hasState3;

                    private bool isPredefined2;

                    private bool sendStringWithSelection2;

                    private bool isSorted2;

                    private bool comboTypeH;

                    private int state;

                    public ComboControlInfo()
                    {
                        this.actionSentToPbx = false;
                        this.hasState3 = false;
                        this.isPredefined2 = false;
                        this.sendStringWithSelection2 = false;
                        this.isSorted2 = false;
                        this.comboTypeH = false;
                        // State starts at -1 and no parse changes it, so it stays -1 until a
                        // caller assigns another value.
                        this.state = -1;
                    }

                    /// <summary>
                    /// Masks 1 through 32 map to the six flags in declaration order, and higher
                    /// bits are ignored. For value 20 (16 + 4), IsPredefined and IsSorted become
                    /// true and the other four false; State is left as it was.
                    /// </summary>
                    public void ParseComboProperties(int value)
                    {
                        this.actionSentToPbx = ((value & 1) > 0);
                        this.hasState3 = ((value & 2) > 0);
                        this.isPredefined2 = ((value & 4) > 0);
                        this.sendStringWithSelection2 = ((value & 8) > 0);
                        this.isSorted2 = ((value & 16) > 0);
                        this.comboTypeH = ((value & 32) > 0);
                    }

                    /// <summary>
                    /// Lists the six parsed flags only; State does not appear in the text.
                    /// </summary>
                    public override string ToString()
                    {
                        return string.Format("ComboControlInfo()::ActionSentToPbx:{0}, HasState:{1}, IsPredefined:{2}, SendStringWithSelection:{3}, IsSorted:{4}, ComboTypeH:{5} ", new object[]
			{
				this.actionSentToPbx,
				this.hasState3,
				this.isPredefined2,
				this.sendStringWithSelection2,
				this.isSorted2,
				this.comboTypeH
			});
                    }

                    /// <summary>
                    /// Read and write with no range check, so any int, including the initial -1,
                    /// can be stored.
                    /// </summary>
                    [Description("State of the item")]
                    public int State
                    {
                        get
                        {
                            return this.state;
                        }
                        set
                        {
                            this.state = value;
                        }
                    }

                    [Description("Sends message to pbx if selection changes")]
                    public bool ActionSentToPbx
                    {
                        get
                        {
                            return this.actionSentToPbx;
                        }
                    }

                    [Description("A _state is given to each item and the text is the _state")]
                    public bool HasState
                    {
                        get
                        {
                            return this.hasState3;
                        }
                    }

                    [Description("The list is predefined in definition file")]
                    public bool IsPredefined
                    {
                        get
                        {
                            return this.isPredefined2;
                        }
                    }

                    [Description("The selected items string is also sent to pbx along with the index")]
                    public bool SendStringWithSelection
                    {
                        get
                        {
                            return this.sendStringWithSelection2;
                        }
                    }

                    [Description("The list is sorted alphabetically")]
                    public bool IsSorted
                    {
                        get
                        {
                            return this.isSorted2;
                        }
                    }

                    /// <summary>
                    /// Reflects mask 32 of the parsed word.
                    /// </summary>
                    [Description("Unknown")]
                    public bool ComboTypeH
                    {
                        get
                        {
                            return this.comboTypeH;
                        }
                    }
                }

                /// <summary>
                /// Nine list flags come from the low nine bits. The fields are protected so
                /// ListViewControlInfo can reuse this parse and then overwrite or reinterpret
                /// individual fields.
                /// </summary>
                public class ListControlInfo
                {
                    protected bool actionSentToPbxOnSelChange;

                    protected bool actionSentToPbxOnDblClick;

                    protected bool hasState;
                    protected bool isPredefined;

                    protected bool sendStringWithSelection;

                    protected bool isSorted;
                    protected bool tabStop;
                    protected bool eltUnique;
                    protected bool multiSelect;

                    public ListControlInfo()
                    {
                        this.actionSentToPbxOnSelChange = false;
                        this.actionSentToPbxOnDblClick = false;
                        this.hasState = false;
                        this.isPredefined = false;
                        this.sendStringWithSelection = false;
                        this.isSorted = false;
                        this.tabStop = false;
                        this.eltUnique = false;
                        this.multiSelect = false;
                    }

                    /// <summary>
                    /// Masks 1 through 256 map in declaration order. For value 320 (256 + 64),
                    /// TabStop and MultiSelect are true and the rest false. Each call overwrites
                    /// all nine fields, including any a caller set earlier through the TabStop,
                    /// EltUnique or MultiSelect setters.
                    /// </summary>
                    public void ParseListControlProperties(int value)
                    {
                        this.actionSentToPbxOnSelChange = ((value & 1) > 0);
                        this.actionSentToPbxOnDblClick = ((value & 2) > 0);
                        this.hasState = ((value & 4) > 0);
                        this.isPredefined = ((value & 8) > 0);
                        this.sendStringWithSelection = ((value & 16) > 0);
                        this.isSorted = ((value & 32) > 0);
                        this.tabStop = ((value & 64) > 0);
                        this.eltUnique = ((value & 128) > 0);
                        this.multiSelect = ((value & 256) > 0);
                    }

                    /// <summary>
                    /// Prints all nine fields in the same order as the masks in
                    /// ParseListControlProperties.
                    /// </summary>
                    public override string ToString()
                    {
                        return string.Format("ListControlInfo()::ActionSentToPbxOnSelChange:{0}, ActionSentToPbxOnDblClick:{1}, HasState:{2}, IsPredefined:{3}, SendStringWithSelection:{4}, IsSorted:{5}, TabStop:{6}, EltUnique:{7}, MultiSelect:{8}", new object[]
			{
				this.actionSentToPbxOnSelChange,
				this.actionSentToPbxOnDblClick,
				this.hasState,
				this.isPredefined,
				this.sendStringWithSelection,
				this.isSorted,
				this.tabStop,
				this.eltUnique,
				this.multiSelect
			});
                    }

                    [Description("A message is send to pbx is selection is changed")]
                    public bool ActionSentToPbxOnSelChange
                    {
                        get
                        {
                            return this.actionSentToPbxOnSelChange;
                        }
                    }

                    [Description("A message is sent to pbx when double clicked")]
                    public bool ActionSentToPbxOnDblClick
                    {
                        get
                        {
                            return this.actionSentToPbxOnDblClick;
                        }
                    }

                    [Description("A state is given and the text is the state")]
                    public bool HasState
                    {
                        get
                        {
                            return this.hasState;
                        }
                    }

                    [Description("The list is predefined in pbx")]
                    public bool IsPredefined
                    {
                        get
                        {
                            return this.isPredefined;
                        }
                    }

                    [Description("The items text will be sent to pbx along with the index")]
                    public bool SendStringWithSelection
                    {
                        get
                        {
                            return this.sendStringWithSelection;
                        }
                    }

                    [Description("The list is sorted alphabetically")]
                    public bool IsSorted
                    {
                        get
                        {
                            return this.isSorted;
                        }
                    }

                    /// <summary>
                    /// TabStop, EltUnique and MultiSelect have setters, unlike the getters above.
                    /// Their values can therefore differ from the last parsed word until the next
                    /// parse replaces them.
                    /// </summary>
                    [Description("Uses Tabstop")]
                    public bool TabStop
                    {
                        get
                        {
                            return this.tabStop;
                        }
                        set
                        {
                            this.tabStop = value;
                        }
                    }

                    [Description("Each item must be unique")]
                    public bool EltUnique
                    {
                        get
                        {
                            return this.eltUnique;
                        }
                        set
                        {
                            this.eltUnique = value;
                        }
                    }

                    [Description("Allow multiselect")]
                    public bool MultiSelect
                    {
                        get
                        {
                            return this.multiSelect;
                        }
                        set
                        {
                            this.multiSelect = value;
                        }
                    }
                }

                /// <summary>
                /// Adds column, icon, header and first-row options to the list flags. Bits 0 to 8
                /// keep their list meaning except bit 6, which is read here as HasColumns instead
                /// of TabStop.
                /// </summary>
                public class ListViewControlInfo : frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ListControlInfo
                {
                    private bool hasColumns;

                    private bool hasIcon;

                    private bool noHeaders;

                    private bool selectFirstRowItem;

                    /// <summary>
                    /// Only hasColumns is assigned explicitly; the other own fields start false by
                    /// default, and the base constructor clears the inherited ones.
                    /// </summary>
                    public ListViewControlInfo()
                    {
                        this.hasColumns = false;
                    }

                    /// <summary>
                    /// The base parse runs first so the shared bits are decoded, then tabStop is
                    /// forced false because mask 64 is read again as hasColumns; reversed, the base
                    /// parse would restore tabStop from bit 6. For value 1088 (1024 + 64), the base
                    /// sets TabStop, this method clears it and sets HasColumns and NoHeaders.
                    /// Calling ParseListControlProperties directly skips these steps.
                    /// </summary>
                    public void ParseListViewControlInfoProperties(int value)
                    {
                        base.ParseListControlProperties(value);
                        this.tabStop = false;
                        this.hasColumns = ((value & 64) > 0);
                        this.hasIcon = ((value & 512) > 0);
                        this.noHeaders = ((value & 1024) > 0);
                        this.selectFirstRowItem = ((value & 2048) > 0);
                    }

                    /// <summary>
                    /// HasColumns takes the slot the base format uses for TabStop, so TabStop is
                    /// not printed; HasIcon, NoHeaders and SelectFirstRowItem follow MultiSelect.
                    /// </summary>
                    public override string ToString()
                    {
                        return string.Format("ListViewControlInfo()::ActionSentToPbxOnSelChange:{0}, ActionSentToPbxOnDblClick:{1}, HasState:{2}, IsPredefined:{3}, SendStringWithSelection:{4}, IsSorted:{5}, HasColumns:{6}, EltUnique:{7}, MultiSelect:{8}, HasIcon:{9}, NoHeaders:{10}, SelectFirstRowItem:{11} ", new object[]
			{
				this.actionSentToPbxOnSelChange,
				this.actionSentToPbxOnDblClick,
				this.hasState,
				this.isPredefined,
				this.sendStringWithSelection,
				this.isSorted,
				this.hasColumns,
				this.eltUnique,
				this.multiSelect,
				this.hasIcon,
				this.noHeaders,
				this.selectFirstRowItem
			});
                    }

                    [Description("The list displays the strings separated by TAB")]
                    public bool HasColumns
                    {
                        get
                        {
                            return this.hasColumns;
                        }
                    }

                    [Description("An icon is displayed for each item in the list")]
                    public bool HasIcon
                    {
                        get
                        {
                            return this.hasIcon;
                        }
                    }

                    [Description("Column headers are not shown")]
                    public bool NoHeaders
                    {
                        get
                        {
                            return this.noHeaders;
                        }
                    }

                    /// <summary>
                    /// Set from mask 2048 (bit 11) in ParseListViewControlInfoProperties.
                    /// </summary>
                    [Description("No full row select")]
                    public bool SelectFirstRowItem
                    {
                        get
                        {
                            return this.selectFirstRowItem;
                        }
                    }
                }

                /// <summary>
                /// Four tab control flags come from masks 1, 2, 4 and 8, taken in declaration
                /// order.
                /// </summary>
                public class TabControlInfo
                {
                    private bool actionSentToPbx;

                    private bool hasState4;

                    private bool isPredefined3;

                    private bool sendStringWithSelection3;

                    public TabControlInfo()
                    {
                        this.actionSentToPbx = false;
                        this.hasState4 = false;
                        this.isPredefined3 = false;
                        this.sendStringWithSelection3 = false;
                    }

                    /// <summary>
                    /// Bits from 16 up are ignored. For value 3 (2 + 1), ActionSentToPbx and
                    /// HasState become true, while IsPredefined and SendStringWithSelection become
                    /// false.
                    /// </summary>
                    public void ParseTabControlProperties(int value)
                    {
                        this.actionSentToPbx = ((value & 1) > 0);
                        this.hasState4 = ((value & 2) > 0);
                        this.isPredefined3 = ((value & 4) > 0);
                        this.sendStringWithSelection3 = ((value & 8) > 0);
                    }

                    public override string ToString()
                    {
                        return string.Format("TabControlInfo()::ActionSentToPbx:{0}, HasState:{1}, IsPredefined:{2}, SendStringWithSelection:{3}", new object[]
			{
				this.actionSentToPbx,
				this.hasState4,
				this.isPredefined3,
				this.sendStringWithSelection3
			});
                    }

                    [Description("A message is sent to pbx if selected tab item has changed")]
                    public bool ActionSentToPbx
                    {
                        get
                        {
                            return this.actionSentToPbx;
                        }
                    }

                    [Description("A state is given to each tab item and the state of the control is the text ")]
                    public bool HasState
                    {
                        get
                        {
                            return this.hasState4;
                        }
                    }

                    [Description("The tab string are predefined in definition file")]
                    public bool IsPredefined
                    {
                        get
                        {
                            return this.isPredefined3;
                        }
                    }

                    [Description("The string of the tab is sent to pbx along with its index")]
                    public bool SendStringWithSelection
                    {
                        get
                        {
                            return this.sendStringWithSelection3;
                        }
                    }
                }

                /// <summary>
                /// Six tree view flags come from the low six bits, taken in declaration order; all
                /// start false.
                /// </summary>
                public class TreeViewControlInfo
                {
                    private bool actionSentToPbxOnSelChange2;

                    private bool actionSentToPbxOnDblClick2;

                    private bool hasState5;

                    private bool isPredefined4;

                    private bool sendStringWithSelection4;

                    private bool hasImageList;

                    public TreeViewControlInfo()
                    {
                        this.actionSentToPbxOnSelChange2 = false;
                        this.actionSentToPbxOnDblClick2 = false;
                        this.hasState5 = false;
                        this.isPredefined4 = false;
                        this.sendStringWithSelection4 = false;
                        this.hasImageList = false;
                    }

                    /// <summary>
                    /// Masks 1 through 32 map in field order, and bits from 64 up are ignored. For
                    /// value 40 (32 + 8), IsPredefined and HasImageList become true and the other
                    /// four false.
                    /// </summary>
                    public void ParseTreeViewControlProperties(int value)
                    {
                        this.actionSentToPbxOnSelChange2 = ((value & 1) > 0);
                        this.actionSentToPbxOnDblClick2 = ((value & 2) > 0);
                        this.hasState5 = ((value & 4) > 0);
                        this.isPredefined4 = ((value & 8) > 0);
                        this.sendStringWithSelection4 = ((value & 16) > 0);
                        this.hasImageList = ((value & 32) > 0);
                    }

                    public override string ToString()
                    {
                        return string.Format("TreeViewControlInfo()::ActionSentToPbxOnSelChange:{0}, ActionSentToPbxOnDblClick:{1}, HasState:{2}, IsPredefined:{3}, SendStringWithSelection:{4}, HasImageList:{5}", new object[]
			{
				this.actionSentToPbxOnSelChange2,
				this.actionSentToPbxOnDblClick2,
				this.hasState5,
				this.isPredefined4,
				this.sendStringWithSelection4,
				this.hasImageList
			});
                    }

                    [Description("A message is sent to pbx if selected node changes")]
                    public bool ActionSentToPbxOnSelChange
                    {
                        get
                        {
                            return this.actionSentToPbxOnSelChange2;
                        }
                    }

                    [Description("A message is sent to pbx if node is double clicked")]
                    public bool ActionSentToPbxOnDblClick
                    {
                        get
                        {
                            return this.actionSentToPbxOnDblClick2;
                        }
                    }

                    [Description("A state is given to the tree nodes and the state is the text")]
                    public bool HasState
                    {
                        get
                        {
                            return this.hasState5;
                        }
                    }

                    [Description("The list of item string are predefined in definition file")]
                    public bool IsPredefined
                    {
                        get
                        {
                            return this.isPredefined4;
                        }
                    }

                    [Description("Send the node text along with the index")]
                    public bool SendStringWithSelection
                    {
                        get
                        {
                            return this.sendStringWithSelection4;
                        }
                    }

                    [Description("The treeview has images for the nodes")]
                    public bool HasImageList
                    {
                        get
                        {
                            return this.hasImageList;
                        }
                    }
                }

                /// <summary>
                /// A single flag, taken from bit 0 of the word.
                /// </summary>
                public class SliderControlInfo
                {
                    private bool actionSentToPbx;

                    public SliderControlInfo()
                    {
                        this.actionSentToPbx = false;
                    }

                    /// <summary>
                    /// Only mask 1 is tested, so value 2 leaves ActionSentToPbx false while value 3
                    /// sets it.
                    /// </summary>
                    public void ParseSliderProperties(int value)
                    {
                        this.actionSentToPbx = ((value & 1) > 0);
                    }

                    public override string ToString()
                    {
                        return string.Format("SliderControlInfo()::ActionSentToPbx:{0}", this.actionSentToPbx);
                    }

                    [Description("A message is sent to pbx when selection changes")]
                    public bool ActionSentToPbx
                    {
                        get
                        {
                            return this.actionSentToPbx;
                        }
                    }
                }

                /// <summary>
                /// Three spin control flags come from masks 1, 2 and 4; all start false.
                /// </summary>
                public class SpinControlInfo
                {
                    private bool actionSentToPbx;

                    private bool waitForPbxAnswer;

                    private bool isHorisontal;

                    public SpinControlInfo()
                    {
                        this.actionSentToPbx = false;
                        this.waitForPbxAnswer = false;
                        this.isHorisontal = false;
                    }

                    /// <summary>
                    /// Bits from 8 up are ignored. For value 5 (4 + 1), ActionSentToPbx and
                    /// IsHorisontal become true and WaitForPbxAnswer false.
                    /// </summary>
                    public void ParseSpinControlProperties(int value)
                    {
                        this.actionSentToPbx = ((value & 1) > 0);
                        this.waitForPbxAnswer = ((value & 2) > 0);
                        this.isHorisontal = ((value & 4) > 0);
                    }

                    public override string ToString()
                    {
                        return string.Format("SpinControlInfo()::ActionSentToPbx:{0}, WaitForPbxAnswer:{1}, IsHorisontal:{2}", this.actionSentToPbx, this.waitForPbxAnswer, this.isHorisontal);
                    }

                    [Description("A message is sent to Pbx if user clicks the spin control ( up / down )")]
                    public bool ActionSentToPbx
                    {
                        get
                        {
                            return this.actionSentToPbx;
                        }
                    }

                    [Description("Not implemented")]
                    public bool WaitForPbxAnswer
                    {
                        get
                        {
                            return this.waitForPbxAnswer;
                        }
                    }

                    [Description("Orientation is horisontal ( default = vertical )")]
                    public bool IsHorisontal
                    {
                        get
                        {
                            return this.isHorisontal;
                        }
                    }
                }

                /// <summary>
                /// The icon flag comes from bit 0 of a word, and ImageIndex is kept separately.
                /// ImageIndex starts at -1 and changes only through its setter.
                /// </summary>
                public class ImageControlInfo
                {
                    public enum Icon
                    {
                        IDI_APPLICATION,
                        IDI_HAND,
                        IDI_QUESTION,
                        IDI_EXCLAMATION,
                        IDI_WARNING
                    }

                    private bool isIcon;

                    private int imageIndex;

                    public ImageControlInfo()
                    {
                        this.isIcon = false;
                        this.imageIndex = -1;
                    }

                    /// <summary>
                    /// Only mask 1 is read; imageIndex is left as it was.
                    /// </summary>
                    public void ParseImageControlProperties(int value)
                    {
                        this.isIcon = ((value & 1) > 0);
                    }

                    public override string ToString()
                    {
                        return string.Format("ImageControlInfo()::IsIcon:{0}, ImageIndex:{1}", this.isIcon, this.imageIndex);
                    }

                    [Description("Image is an icon")]
                    public bool IsIcon
                    {
                        get
                        {
                            return this.isIcon;
                        }
                    }

                    /// <summary>
                    /// No range check, so -1 or any other int can be stored and is returned as
                    /// given.
                    /// </summary>
                    public int ImageIndex
                    {
                        get
                        {
                            return this.imageIndex;
                        }
                        set
                        {
                            this.imageIndex = value;
                        }
                    }
                }

                /// <summary>
                /// None is 0, so an unassigned ControlTypes value reads None; the rest follow in
                /// declaration order from Label = 1 to Spinner = 15.
                /// </summary>
                public enum ControlTypes
                {
                    None,
                    Label,
                    TextBox,
                    GroupBox,
                    Slider,
                    RadioButton,
                    Checkbox,
                    ComboBox,
                    Button,
                    Line,
                    ListBox,
                    ListView,
                    TreeView,
                    TabControl,
                    Image,
                    Spinner
                }
            }

            /// <summary>
            /// Splits an action string into tokens. The first token is skipped, the second becomes
            /// the action type and any further tokens become integer values.
            /// </summary>
            public class OxeWindowActionDefinition
            {
                /// <summary>
                /// Assigned on every constructor path, so ActionValues never returns null; it is
                /// empty when there is nothing to read or a token fails to parse.
                /// </summary>
                private int[] actionValues;

                /// <summary>
                /// Set from the second token, or to EXT_ACTION_NOT_DEFINED when a token fails to
                /// parse. For null, empty or one-token input it keeps the zero value of the enum.
                /// </summary>
                private Lormevan.OXE.Abca.Abca.T_EXT_ACTION actionType;

                /// <summary>
                /// A null or empty string returns at once with no values, and actionType keeps the
                /// zero value of its enum.
                /// </summary>
                public OxeWindowActionDefinition(string actionDefinition)
                {
                    if (string.IsNullOrEmpty(actionDefinition))
                    {
                        this.actionValues = new int[0];
                        return;
                    }
                    // Runs of separators yield no empty tokens, so "A||3  4" splits into A, 3 and
                    // 4.
                    string[] array = actionDefinition.Split(new char[]
					{
						' ',
						'|'
					}, StringSplitOptions.RemoveEmptyEntries);
                    // With fewer than two tokens there is no action type. The values array is
                    // then set to an empty array, and the action type keeps its default enum value.
                    if (array.Length < 2)
                    {
                        this.actionValues = new int[0];
                        return;
                    }
                    // Sized for the tokens after the first two, so exactly two tokens give an
                    // empty array with only the type read. For "X|7 10 20", the array has length
                    // 2, the type is cast from 7 and the values are 10 and 20.
                    this.actionValues = new int[array.Length - 2];
                    // Starts at 1, so the first token is never parsed and may be any text.
                    for (int i = 1; i < array.Length; i++)
                    {
                        int num;
                        // A token that is not an int, including one outside the int range, throws
                        // away values already stored and marks the action as not defined.
                        // int.TryParse accepts a leading sign, so negative numbers pass.
                        if (!int.TryParse(array[i], out num))
                        {
                            this.actionValues = new int[0];
                            this.actionType = Lormevan.OXE.Abca.Abca.T_EXT_ACTION.EXT_ACTION_NOT_DEFINED;
                            return;
                        }
                        if (i == 1)
                        {
                            // The cast does not check that num is a declared member of
                            // T_EXT_ACTION, so any integer is stored as given.
                            this.actionType = (Lormevan.OXE.Abca.Abca.T_EXT_ACTION)num;
                        }
                        else
                        {
                            // Subtracting 2 maps token 2 to index 0, which matches the array sized
                            // as length minus 2.
                            this.actionValues[i - 2] = num;
                        }
                    }
                }

                /// <summary>
                /// Returns the stored array itself, so changes a caller makes to its elements are
                /// visible through this instance.
                /// </summary>
                public int[] ActionValues
                {
                    get
                    {
                        return this.actionValues;
                    }
                }

                public Lormevan.OXE.Abca.Abca.T_EXT_ACTION ActionType
                {
                    get
                    {
                        return this.actionType;
                    }
                }
            }

            /// <summary>
            /// Window style flags are held as public fields, and any caller may change them after
            /// parsing. An instance created with new has every field false.
            /// </summary>
            public class WindowProperties
            {
                public bool DisableIfNotOnTop;

                public bool HideIfNotOnTop;

                public bool NoWidthResize;

                public bool NoHeigthResize;

                public bool WS_Border;

                public bool WS_Caption;

                public bool WS_Tabstop;

                public bool WS_Child;

                public bool WS_ClipSiblings;

                public bool WS_Visible;

                public bool WS_DlgFrame;

                public bool WS_Disabled;

                public bool WS_ThickFrame;

                /// <summary>
                /// Builds a new instance on each call. Masks 1 through 4096 map in field order and
                /// bits from 8192 up are ignored. For value 48 (32 + 16), only WS_Border and
                /// WS_Caption are true.
                /// </summary>
                public static frmOxeWindow.OxeWindowDefinition.WindowProperties ParseWindowProperties(int value)
                {
                    frmOxeWindow.OxeWindowDefinition.WindowProperties windowProperties = new frmOxeWindow.OxeWindowDefinition.WindowProperties();
                    windowProperties.DisableIfNotOnTop = ((value & 1) > 0);
                    windowProperties.HideIfNotOnTop = ((value & 2) > 0);
                    windowProperties.NoWidthResize = ((value & 4) > 0);
                    windowProperties.NoHeigthResize = ((value & 8) > 0);
                    windowProperties.WS_Border = ((value & 16) > 0);
                    windowProperties.WS_Caption = ((value & 32) > 0);
                    windowProperties.WS_Tabstop = ((value & 64) > 0);
                    windowProperties.WS_Child = ((value & 128) > 0);
                    windowProperties.WS_ClipSiblings = ((value & 256) > 0);
                    windowProperties.WS_Visible = ((value & 512) > 0);
                    windowProperties.WS_DlgFrame = ((value & 1024) > 0);
                    windowProperties.WS_Disabled = ((value & 2048) > 0);
                    windowProperties.WS_ThickFrame = ((value & 4096) > 0);
                    return windowProperties;
                }

                /// <summary>
                /// Prints all thirteen fields in the same order as the masks in
                /// ParseWindowProperties.
                /// </summary>
                public override string ToString()
                {
                    return string.Format("WindowProperties::DisableIfNotOnTop:{0},HideIfNotOnTop:{1},NoWidthResize:{2},NoHeigthResize:{3},WS_Border:{4},WS_Caption:{5},WS_Tabstop:{6},WS_Child:{7},WS_ClipSiblings:{8},WS_Visible:{9},WS_DlgFrame:{10},WS_Disabled:{11},WS_ThickFrame:{12}", new object[]
					{
						this.DisableIfNotOnTop,
						this.HideIfNotOnTop,
						this.NoWidthResize,
						this.NoHeigthResize,
						this.WS_Border,
						this.WS_Caption,
						this.WS_Tabstop,
						this.WS_Child,
						this.WS_ClipSiblings,
						this.WS_Visible,
						this.WS_DlgFrame,
						this.WS_Disabled,
						this.WS_ThickFrame
					});
                }
            }
        }

        /// <summary>
        /// Pairs a TVNode with a password string. Both are stored as given, without checks, and
        /// either can be replaced through its setter.
        /// </summary>
        public class OxeWindowTreeNodeInfo
        {
            private frmOxeWindow.TVNode nodeInfo;

            private string password;

            /// <summary>
            /// Nothing is copied or validated, so the instance holds the same TVNode object the
            /// caller passed in.
            /// </summary>
            public OxeWindowTreeNodeInfo(frmOxeWindow.TVNode nodeInfo, string password)
            {
                this.nodeInfo = nodeInfo;
                this.password = password;
            }

            public frmOxeWindow.TVNode NodeInfo
            {
                get
                {
                    return this.nodeInfo;
                }
                set
                {
                    this.nodeInfo = value;
                }
            }

            public string Password
            {
                get
                {
                    return this.password;
                }
                set
                {
                    this.password = value;
                }
            }
        }

        public partial class TVNode
        {
            /// <summary>
            /// Stays -1 when LoadElement rejects the element.
            /// </summary>
            private int nodeId;

            private int id;

            private int nodeOrder;

            /// <summary>
            /// Empty unless the element supplies a path, which needs five values without a state or
            /// six values in either case.
            /// </summary>
            private string numberPath;

            private bool isEnabled;

            private string text;

            private frmOxeWindow.TVNode.AuthorizationLevel authorization;

            /// <summary>
            /// Not assigned by the constructor, so it holds the zero value of its enum type until
            /// SetNodeProperties runs.
            /// </summary>
            private frmOxeWindow.TVNode.TreeNodeExpandedState expandedState;

            /// <summary>
            /// The defaults are set before LoadElement so that a rejected element still leaves a
            /// node with -1 ids, an empty path and text, and Undefined authorization.
            /// </summary>
            public TVNode(Lormevan.OXE.Abca.Abca.E_WIN_WINDOW.WIN_ELT element, bool hasState)
            {
                this.nodeId = -1;
                this.id = -1;
                this.nodeOrder = -1;
                this.numberPath = string.Empty;
                this.authorization = TVNode.AuthorizationLevel.Undefined;
                this.text = string.Empty;
                this.LoadElement(element, hasState);
            }

            /// <summary>
            /// Accepts 3 to 6 short values. The first three are always node id, id and order, and
            /// the element's Value becomes the text. Any other count returns at once and leaves
            /// every default, including the empty text. How values 4 to 6 are read depends on
            /// hasState and the count.
            /// </summary>
            private void LoadElement(Lormevan.OXE.Abca.Abca.E_WIN_WINDOW.WIN_ELT element, bool hasState)
            {
                int length = element.ShortValues.Length;
                if (length < 3 || length > 6)
                {
                    return;
                }
                this.nodeId = element.ShortValues[0];
                this.id = element.ShortValues[1];
                this.nodeOrder = element.ShortValues[2];
                this.text = element.Value;
                // With hasState, four values mean the fourth is the property word, and six mean a
                // path from values 4 and 5 plus the property word in the sixth. Three or five
                // values set nothing more, so with five the extra two are ignored.
                if (hasState)
                {
                    if (length == 4)
                    {
                        this.SetNodeProperties(element.ShortValues[3]);
                    }
                    else if (length == 6)
                    {
                        // For short values 7, 12, 0, 3, 1, 5, the node id is 7, the id 12, the
                        // order 0 and the path "3.1", and 5 goes to SetNodeProperties.
                        this.numberPath = string.Format("{0}.{1}", element.ShortValues[3], element.ShortValues[4]);
                        this.SetNodeProperties(element.ShortValues[5]);
                    }
                }
                else if (length == 5)
                {
                    // Without hasState, five values give only the path; with four values the
                    // fourth is ignored and no properties are set.
                    this.numberPath = string.Format("{0}.{1}", element.ShortValues[3], element.ShortValues[4]);
                }
                else if (length == 6)
                {
                    // Six values are read the same way with or without hasState.
                    this.numberPath = string.Format("{0}.{1}", element.ShortValues[3], element.ShortValues[4]);
                    this.SetNodeProperties(element.ShortValues[5]);
                }
            }

            /// <summary>
            /// Passes the same integer to both setters, so authorization and expanded state are
            /// drawn from one word. Authorization is set first.
            /// </summary>
            private void SetNodeProperties(int value)
            {
                this.SetAuthorization(value);
                this.SetExpandedState(value);
            }
        }
    }
}

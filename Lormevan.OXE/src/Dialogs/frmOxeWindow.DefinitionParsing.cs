/*
 * Turns one text line that defines a dialog control into the fields of a control definition: a
 * type keyword, an id, position and size, two 16-character bit strings, then tokens specific to
 * the type. ParseControlDefinition splits the line and fills in the id and geometry. It decodes
 * the first bit string into the common properties and keeps the second as commonFlags. For the
 * parsed type it then builds that type's property holder from commonFlags and reads the remaining
 * tokens as texts, items, columns or numbers, looking each text token up in the caller's text
 * table. The nested classes hold the results, and LabelControlInfo decodes label style, size,
 * alignment and colour from the same flag bits.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;
namespace Lormevan.OXE.Dialogs
{
	public partial class frmOxeWindow : Form
	{
		public partial class OxeWindowDefinition
		{
			public partial class OxeWindowsControlDefinition
			{
				/// <summary>
				/// Returns true only when the whole line parses. A false return can leave fields
				/// set by earlier steps holding their new values, because nothing is rolled back.
				/// </summary>
				public bool ParseControlDefinition(string controlDefinition, ref Dictionary<string, string> oxeTexts)
				{
					try
					{
						// A null or empty definition fails at once, before any field is touched.
						if (string.IsNullOrEmpty(controlDefinition))
						{
							return false;
						}
						// Spaces and '|' both separate tokens, and empty entries are dropped. Runs
						// of separators therefore collapse, and original spacing inside texts is
						// lost.
						string[] array = controlDefinition.Split(new char[]
						{
							' ',
							'|'
						}, StringSplitOptions.RemoveEmptyEntries);
						// Tokens 0 to 9 are mandatory: keyword, id, X, Y, width, height and two
						// pairs of bit-string halves. Tokens from index 10 on are read by the type
						// cases below.
						if (array.Length < 10)
						{
							return false;
						}
						// An unrecognised keyword maps to None and ends the parse before any
						// geometry is read.
						this.controlType = this.ParseControlType(array[0]);
						if (this.controlType == OxeWindowsControlDefinition.ControlTypes.None)
						{
							return false;
						}
						int num = 0;
						if (!int.TryParse(array[1], out this._controlProps.CtrlCommonProperties.ControlId))
						{
							return false;
						}
						// Tokens 2 to 5 are X, Y, width and height in that order. Each one must
						// parse as an int, or the method returns false.
						if (!int.TryParse(array[2], out num))
						{
							return false;
						}
						this.controlLocation.X = num;
						if (!int.TryParse(array[3], out num))
						{
							return false;
						}
						this.controlLocation.Y = num;
						if (!int.TryParse(array[4], out num))
						{
							return false;
						}
						this.controlSize.Width = num;
						if (!int.TryParse(array[5], out num))
						{
							return false;
						}
						this.controlSize.Height = num;
						if (array.Length >= 10)
						{
							// The two tokens are joined before decoding, so only their combined
							// length has to be 16. For example, "11000000" and "00000000" give
							// "1100000000000000", which decodes to 3, meaning visible and enabled.
							if (!this.TryParseBitString(array[6] + array[7], out num))
							{
								return false;
							}
							this.ParseCommonProperties(ref this._controlProps.CtrlCommonProperties, num);
							// The second bit string is not decoded here. It is kept as commonFlags
							// and handed to whichever type-specific property parser the switch
							// below picks.
							if (!this.TryParseBitString(array[8] + array[9], out num))
							{
								return false;
							}
							this.commonFlags = num;
						}
						// Only controlText is reset before the cases run. buttonTexts,
						// controlItems and columns are appended to, so a second call on the same
						// object adds to what the first call left.
						this.controlText = string.Empty;
						switch (this.controlType)
						{
						case OxeWindowsControlDefinition.ControlTypes.Button:
						case OxeWindowsControlDefinition.ControlTypes.Checkbox:
						case OxeWindowsControlDefinition.ControlTypes.GroupBox:
						case OxeWindowsControlDefinition.ControlTypes.RadioButton:
							// Buttons, check boxes, group boxes and radio buttons get their
							// property holder only when at least one text token follows the ten
							// fixed tokens.
							if (array.Length > 10)
							{
								this._controlProps.CtrlButtonProperties = new OxeWindowsControlDefinition.ButtonControlInfo();
								// A second text token marks the control as having a state. That
								// state starts at 0 instead of the ControlProperties default of
								// -1.
								this._controlProps.CtrlButtonProperties.HasState = (array.Length > 11);
								if (this._controlProps.CtrlButtonProperties.HasState)
								{
									this._controlProps.State = 0;
								}
								this._controlProps.CtrlButtonProperties.ParseButtonProperties(this.commonFlags);
								for (int i = 10; i < array.Length; i++)
								{
									this.buttonTexts.Add(this.ResolveText(array[i], ref oxeTexts));
								}
							}
							break;
						case OxeWindowsControlDefinition.ControlTypes.ComboBox:
						{
							// Tokens from index 10 alternate freely between texts and numbers. A
							// text token starts a new item, and a number sets the state of the
							// most recent item. For example, "Red 1 Green" yields Red with state 1
							// and Green with state -1. A number that comes before any text is
							// dropped.
							if (array.Length > 0)
							{
								this._controlProps.CtrlComboboxProperties = new OxeWindowsControlDefinition.ComboControlInfo();
								this._controlProps.CtrlComboboxProperties.ParseComboProperties(this.commonFlags);
								int num2 = 0;
								OxeWindowsControlDefinition.ItemInfo itemInfo = null;
								for (int j = 10; j < array.Length; j++)
								{
									if (int.TryParse(array[j], out num2))
									{
										if (itemInfo != null)
										{
											itemInfo.State = num2;
										}
									}
									else
									{
										string text = this.ResolveText(array[j], ref oxeTexts);
										itemInfo = new OxeWindowsControlDefinition.ItemInfo(text);
										this.controlItems.Add(itemInfo);
									}
								}
							}
							break;
						}
						// Every token after the fixed ten is resolved and joined with single
						// spaces into controlText. For example, "Hello world" becomes "Hello
						// world" even if the line had several spaces between the words.
						case OxeWindowsControlDefinition.ControlTypes.Label:
							if (array.Length > 10)
							{
								this._controlProps.CtrlLabelProperties = new OxeWindowsControlDefinition.LabelControlInfo();
								this._controlProps.CtrlLabelProperties.ParseLabelProperties(this.commonFlags);
								for (int k = 10; k < array.Length; k++)
								{
									this.controlText += this.ResolveText(array[k], ref oxeTexts);
									if (k < array.Length - 1)
									{
										this.controlText += " ";
									}
								}
							}
							break;
						case OxeWindowsControlDefinition.ControlTypes.Line:
							break;
						case OxeWindowsControlDefinition.ControlTypes.ListBox:
							if (array.Length > 10)
							{
								this._controlProps.CtrlListboxProperties = new OxeWindowsControlDefinition.ListControlInfo();
								this._controlProps.CtrlListboxProperties.ParseListControlProperties(this.commonFlags);
								// Each token becomes one list item after lookup. A token whose
								// table entry is an empty string adds no item.
								for (int l = 10; l < array.Length; l++)
								{
									string text2 = this.ResolveText(array[l], ref oxeTexts);
									if (!string.IsNullOrEmpty(text2))
									{
										this.controlItems.Add(new OxeWindowsControlDefinition.ItemInfo(text2));
									}
								}
							}
							break;
						case OxeWindowsControlDefinition.ControlTypes.ListView:
						{
							if (array.Length > 10)
							{
								this._controlProps.CtrlListViewProperties = new OxeWindowsControlDefinition.ListViewControlInfo();
								this._controlProps.CtrlListViewProperties.ParseListViewControlInfoProperties(this.commonFlags);
								int num3 = 0;
								// Token 10 is the column count n, followed by n caption and width
								// pairs. For example, "2 Name 100 Size 50" gives two columns. A
								// non-numeric count or width fails the parse, while too few tokens
								// simply leaves the columns empty and still returns true.
								if (!int.TryParse(array[10], out num3))
								{
									return false;
								}
								if (array.Length > 11 + num3)
								{
									for (int m = 11; m < 11 + num3 * 2; m += 2)
									{
										OxeWindowsControlDefinition.ColumnInfo columnInfo = new OxeWindowsControlDefinition.ColumnInfo();
										columnInfo.Caption = this.ResolveText(array[m], ref oxeTexts);
										if (!int.TryParse(array[m + 1], out columnInfo.Width))
										{
											return false;
										}
										this.columns.Add(columnInfo);
									}
								}
							}
							break;
						}
						case OxeWindowsControlDefinition.ControlTypes.Slider:
							// Slider limits are read only when exactly two tokens follow the fixed
							// ten. Any other count leaves the slider properties unset but still
							// succeeds.
							if (array.Length == 12)
							{
								this._controlProps.CtrlSliderProperties = new OxeWindowsControlDefinition.SliderControlInfo();
								this._controlProps.CtrlSliderProperties.ParseSliderProperties(this.commonFlags);
								if (!int.TryParse(array[10], out this.controlMinValue))
								{
									return false;
								}
								if (!int.TryParse(array[11], out this.controlMaxValue))
								{
									return false;
								}
							}
							break;
						// Tab controls, tree views and spinners take everything from commonFlags.
						// Any extra tokens on their lines are ignored.
						case OxeWindowsControlDefinition.ControlTypes.TabControl:
							this._controlProps.CtrlTabProperties = new OxeWindowsControlDefinition.TabControlInfo();
							this._controlProps.CtrlTabProperties.ParseTabControlProperties(this.commonFlags);
							break;
						case OxeWindowsControlDefinition.ControlTypes.TextBox:
							if (array.Length > 10)
							{
								this._controlProps.CtrlTextboxProperties = new OxeWindowsControlDefinition.TextBoxControlInfo();
								this._controlProps.CtrlTextboxProperties.ParseTextBoxProperties(this.commonFlags);
								// In a text box line, numeric tokens at positions 10, 11 and 12
								// set the box type, minimum and maximum. Numbers at later
								// positions are dropped, and non-numeric tokens are resolved into
								// controlText. For example, "1 0 100 Hello" gives type 1, range 0
								// to 100 and text "Hello".
								for (int n = 10; n < array.Length; n++)
								{
									int num4 = -1;
									if (int.TryParse(array[n], out num4))
									{
										switch (n)
										{
										case 10:
											this._controlProps.CtrlTextboxProperties.TextBoxType = (OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType)num4;
											break;
										case 11:
											this.controlMinValue = num4;
											break;
										case 12:
											this.controlMaxValue = num4;
											break;
										}
									}
									else
									{
										this.controlText += this.ResolveText(array[n], ref oxeTexts);
										if (n < array.Length - 1)
										{
											this.controlText += " ";
										}
									}
								}
							}
							break;
						case OxeWindowsControlDefinition.ControlTypes.TreeView:
							this._controlProps.CtrlTreeViewProperties = new OxeWindowsControlDefinition.TreeViewControlInfo();
							this._controlProps.CtrlTreeViewProperties.ParseTreeViewControlProperties(this.commonFlags);
							break;
						case OxeWindowsControlDefinition.ControlTypes.Image:
							// An image reads its index only when exactly one token follows the
							// fixed ten. A non-numeric index fails the parse.
							if (array.Length == 11)
							{
								int imageIndex = -1;
								this._controlProps.CtrlImageProperties = new OxeWindowsControlDefinition.ImageControlInfo();
								this._controlProps.CtrlImageProperties.ParseImageControlProperties(this.commonFlags);
								if (!int.TryParse(array[10], out imageIndex))
								{
									return false;
								}
								this._controlProps.CtrlImageProperties.ImageIndex = imageIndex;
							}
							break;
						case OxeWindowsControlDefinition.ControlTypes.Spinner:
							this._controlProps.CtrlSpinProperties = new OxeWindowsControlDefinition.SpinControlInfo();
							this._controlProps.CtrlSpinProperties.ParseSpinControlProperties(this.commonFlags);
							break;
						// Any control type without a case here makes the whole definition fail.
						default:
							return false;
						}
						return true;
					}
					catch (Exception exception)
					{
                        // Any exception thrown while parsing is written to the trace with its
                        // stack and reported to the caller as a failed parse.
                        System.Diagnostics.Trace.WriteLine(exception.Message + exception.StackTrace);
						return false;
					}
				}
				/// <summary>
				/// The keyword must match exactly, including case. Any other keyword returns None,
				/// which ParseControlDefinition treats as failure.
				/// </summary>
				private OxeWindowsControlDefinition.ControlTypes ParseControlType(string keyword)
				{
					switch (keyword)
					{
					case "EDIT":
						return OxeWindowsControlDefinition.ControlTypes.TextBox;
					case "LIST":
						return OxeWindowsControlDefinition.ControlTypes.ListBox;
					case "PUSH":
						return OxeWindowsControlDefinition.ControlTypes.Button;
					case "RECT":
						return OxeWindowsControlDefinition.ControlTypes.Line;
					case "TEXT":
						return OxeWindowsControlDefinition.ControlTypes.Label;
					case "RADIO":
						return OxeWindowsControlDefinition.ControlTypes.RadioButton;
					case "CHECK":
						return OxeWindowsControlDefinition.ControlTypes.Checkbox;
					case "GROUP":
						return OxeWindowsControlDefinition.ControlTypes.GroupBox;
					case "COMBO":
						return OxeWindowsControlDefinition.ControlTypes.ComboBox;
					case "IMAGE":
						return OxeWindowsControlDefinition.ControlTypes.Image;
					case "SLIDER":
						return OxeWindowsControlDefinition.ControlTypes.Slider;
					case "TABCTRL":
						return OxeWindowsControlDefinition.ControlTypes.TabControl;
					case "SPINNER":
						return OxeWindowsControlDefinition.ControlTypes.Spinner;
					case "TREECTRL":
						return OxeWindowsControlDefinition.ControlTypes.TreeView;
					case "VIEWLIST":
						return OxeWindowsControlDefinition.ControlTypes.ListView;
					}
					return OxeWindowsControlDefinition.ControlTypes.None;
				}
				/// <summary>
				/// If the token is a key in the table, its mapped text is returned; otherwise the
				/// token itself is returned. A null table therefore leaves every token as literal
				/// text.
				/// </summary>
				private string ResolveText(string token, ref Dictionary<string, string> textTable)
				{
					if (textTable != null && !string.IsNullOrEmpty(token) && textTable.ContainsKey(token))
					{
						return textTable[token];
					}
					return token;
				}
				/// <summary>
				/// Bits 1, 2, 4, 8, 16, 32 and 64 set visible, enabled, focus, send-mod-on-delete,
				/// width-on-resize, height-on-resize and tab stop. Higher bits are ignored here.
				/// </summary>
				private void ParseCommonProperties(ref OxeWindowsControlDefinition.CommonProperties cProps, int value)
				{
					cProps.ControlVisible = ((value & 1) > 0);
					cProps.ControlEnabled = ((value & 2) > 0);
					cProps.ControlSetFocus = ((value & 4) > 0);
					cProps.ControlSendModOnDelete = ((value & 8) > 0);
					cProps.ControlSetWidthOnResize = ((value & 16) > 0);
					cProps.ControlSetHigthOnResize = ((value & 32) > 0);
					cProps.ControlTabStop = ((value & 64) > 0);
				}
				/// <summary>
				/// The string must be exactly 16 characters, each one '0' or '1'. The character at
				/// index i adds 2 to the power i, so the leftmost character is the least
				/// significant bit.
				/// </summary>
				public bool TryParseBitString(string bits, out int value)
				{
					value = 0;
					if (string.IsNullOrEmpty(bits) || bits.Length != 16)
					{
						return false;
					}
					for (int i = 15; i >= 0; i--)
					{
						int num = 0;
						// Each character is parsed on its own. Signs, letters and digits above 1
						// all fail, and value is left holding the partial sum.
						if (!int.TryParse(bits[i].ToString(), out num) || num > 1)
						{
							return false;
						}
						// For example, "0010000000000001" sets index 2 and index 15, giving 4 +
						// 32768 = 32772.
						if (num != 0)
						{
							switch (i)
							{
							case 15:
								value += 32768;
								break;
							case 14:
								value += 16384;
								break;
							case 13:
								value += 8192;
								break;
							case 12:
								value += 4096;
								break;
							case 11:
								value += 2048;
								break;
							case 10:
								value += 1024;
								break;
							case 9:
								value += 512;
								break;
							case 8:
								value += 256;
								break;
							case 7:
								value += 128;
								break;
							case 6:
								value += 64;
								break;
							case 5:
								value += 32;
								break;
							case 4:
								value += 16;
								break;
							case 3:
								value += 8;
								break;
							case 2:
								value += 4;
								break;
							case 1:
								value += 2;
								break;
							case 0:
								value += 1;
								break;
							}
						}
					}
					return true;
				}
				/// <summary>
				/// Holds one list view column as read from a caption token and a width token. Width
				/// stays -1 until it is parsed.
				/// </summary>
				public class ColumnInfo
				{
					public int Width = -1;
					public string Caption = string.Empty;
				}
				/// <summary>
				/// A text entry for combo and list controls, with an optional numeric state.
				/// </summary>
				public class ItemInfo
				{
					private string itemText;
					/// <summary>
					/// Starts at -1. In combo lines it is replaced only when a number token follows
					/// the item's text.
					/// </summary>
					private int itemState;
					public ItemInfo() : this(string.Empty)
					{
					}
					public ItemInfo(string text)
					{
						this.itemText = text;
						this.itemState = -1;
					}
					/// <summary>
					/// Returns the text alone, so anything that formats an item through ToString
					/// shows just its text.
					/// </summary>
					public override string ToString()
					{
						return this.itemText;
					}
					public string Text
					{
						get
						{
							return this.itemText;
						}
						set
						{
							this.itemText = value;
						}
					}
					public int State
					{
						get
						{
							return this.itemState;
						}
						set
						{
							this.itemState = value;
						}
					}
				}
				/// <summary>
				/// Holds the property objects for one control. Each type-specific holder stays null
				/// until ParseControlDefinition creates the one matching the parsed type, so
				/// callers must check the holder for their type before using it.
				/// </summary>
				public class ControlProperties
				{
					public int WindowId = -1;
					/// <summary>
					/// Stays -1 unless a button-type line carries a second text token, in which
					/// case the parser sets it to 0.
					/// </summary>
					public int State = -1;
					public OxeWindowsControlDefinition.CommonProperties CtrlCommonProperties = null;
					public OxeWindowsControlDefinition.LabelControlInfo CtrlLabelProperties = null;
					public OxeWindowsControlDefinition.TextBoxControlInfo CtrlTextboxProperties = null;
					public OxeWindowsControlDefinition.ButtonControlInfo CtrlButtonProperties = null;
					public OxeWindowsControlDefinition.ComboControlInfo CtrlComboboxProperties = null;
					public OxeWindowsControlDefinition.ListControlInfo CtrlListboxProperties = null;
					public OxeWindowsControlDefinition.ListViewControlInfo CtrlListViewProperties = null;
					public OxeWindowsControlDefinition.TabControlInfo CtrlTabProperties = null;
					public OxeWindowsControlDefinition.TreeViewControlInfo CtrlTreeViewProperties = null;
					public OxeWindowsControlDefinition.SliderControlInfo CtrlSliderProperties = null;
					public OxeWindowsControlDefinition.SpinControlInfo CtrlSpinProperties = null;
					public OxeWindowsControlDefinition.ImageControlInfo CtrlImageProperties = null;
					/// <summary>
					/// The common properties exist from construction, so the parser can write
					/// ControlId directly before the control type is known to be valid.
					/// </summary>
					public ControlProperties()
					{
						this.CtrlCommonProperties = new OxeWindowsControlDefinition.CommonProperties();
					}
				}
				/// <summary>
				/// The decoded common attributes of a control. ControlId is -1 and every flag is
				/// false until ParseControlDefinition fills them in.
				/// </summary>
				public class CommonProperties
				{
					[Flags]
					public enum ControlAttributes
					{
						Enabled = 1,
						Visible = 2,
						Focused = 4,
						SendModOnDelete = 8,
						SetWidthOnResize = 16,
						SetHightOnResize = 32,
						TabStop = 64
					}
					public int ControlId = -1;
					public bool ControlEnabled = false;
					public bool ControlVisible = false;
					public bool ControlSetFocus = false;
					public bool ControlSendModOnDelete = false;
					public bool ControlSetWidthOnResize = false;
					public bool ControlSetHigthOnResize = false;
					public bool ControlTabStop = false;
					public override string ToString()
					{
						return string.Format("CommonProperties: Id:{0}, Enabled:{1}, Visible:{2}, Focus:{3}, SendModOnDel:{4}, SetWOnRez:{5}, SetHOnRez:{6}, TabStop:{7}", new object[]
						{
							this.ControlId,
							this.ControlEnabled,
							this.ControlVisible,
							this.ControlSetFocus,
							this.ControlSendModOnDelete,
							this.ControlSetWidthOnResize,
							this.ControlSetHigthOnResize,
							this.ControlTabStop
						});
					}
				}
				public partial class LabelControlInfo
				{
					public enum LabelTextAlignment
					{
						Left,
						Right,
						Center
					}
					/// <summary>
					/// These fields are written only by the constructor and ParseLabelProperties.
					/// The read-only properties below expose them.
					/// </summary>
					private bool boldFlag;
					private bool italicFlag;
					private bool underlineFlag;
					private bool multilineFlag;
					private OxeWindowsControlDefinition.LabelControlInfo.LabelTextAlignment alignmentValue;
					private OxeWindowsControlDefinition.LabelControlInfo.LabelTextSize sizeValue;
					private OxeWindowsControlDefinition.LabelControlInfo.LabelTextColor colorValue;
					/// <summary>
					/// These defaults apply until parsing runs. Note that a flag value of 0 decodes
					/// to Center alignment, not the Left set here.
					/// </summary>
					public LabelControlInfo()
					{
						this.boldFlag = false;
						this.italicFlag = false;
						this.underlineFlag = false;
						this.multilineFlag = false;
						this.alignmentValue = OxeWindowsControlDefinition.LabelControlInfo.LabelTextAlignment.Left;
						this.sizeValue = OxeWindowsControlDefinition.LabelControlInfo.LabelTextSize.Current;
						this.colorValue = OxeWindowsControlDefinition.LabelControlInfo.LabelTextColor.Black;
					}
					/// <summary>
					/// The low bits 1, 2 and 4 give bold, italic and underline. Bits 8 and 16 pick
					/// the size, 32 and 64 the alignment, and 128 and 256 the colour, each decoded
					/// by the helpers below.
					/// </summary>
					public void ParseLabelProperties(int value)
					{
						this.boldFlag = ((value & 1) > 0);
						this.italicFlag = ((value & 2) > 0);
						this.underlineFlag = ((value & 4) > 0);
						this.sizeValue = this.GetTextSize(value);
						this.alignmentValue = this.GetTextAlignment(value);
						this.colorValue = this.GetTextColor(value);
					}
					public override string ToString()
					{
						return string.Format("LabelControlInfo::_textBold:{0}, _textItalic:{1}, _textUnderlined:{2}, _textMultiline:{3}, _textAlignment:{4}, _textSize:{5}, _textColor:{6}", new object[]
						{
							this.boldFlag,
							this.italicFlag,
							this.underlineFlag,
							this.multilineFlag,
							this.alignmentValue,
							this.sizeValue,
							this.colorValue
						});
					}
					/// <summary>
					/// Bits 8 and 16 choose the size. With neither set the result is Current, with
					/// only 16 it is TwoPointLower, with only 8 it is TwoPointBigger, and with both
					/// set, for example flags 24, it is FourPointBigger.
					/// </summary>
					private OxeWindowsControlDefinition.LabelControlInfo.LabelTextSize GetTextSize(int flags)
					{
						if ((flags & 8) == 0 && (flags & 16) == 0)
						{
							return OxeWindowsControlDefinition.LabelControlInfo.LabelTextSize.Current;
						}
						if ((flags & 8) == 0 && (flags & 16) > 0)
						{
							return OxeWindowsControlDefinition.LabelControlInfo.LabelTextSize.TwoPointLower;
						}
						if ((flags & 8) > 0 && (flags & 16) == 0)
						{
							return OxeWindowsControlDefinition.LabelControlInfo.LabelTextSize.TwoPointBigger;
						}
						return OxeWindowsControlDefinition.LabelControlInfo.LabelTextSize.FourPointBigger;
					}
					/// <summary>
					/// With neither bit 32 nor bit 64 set the text is centred, and with only 64 set
					/// it is right-aligned. Whenever bit 32 is set the text is left-aligned, for
					/// example flags 96.
					/// </summary>
					private OxeWindowsControlDefinition.LabelControlInfo.LabelTextAlignment GetTextAlignment(int flags)
					{
						if ((flags & 32) == 0 && (flags & 64) == 0)
						{
							return OxeWindowsControlDefinition.LabelControlInfo.LabelTextAlignment.Center;
						}
						if ((flags & 32) == 0 && (flags & 64) > 0)
						{
							return OxeWindowsControlDefinition.LabelControlInfo.LabelTextAlignment.Right;
						}
						return OxeWindowsControlDefinition.LabelControlInfo.LabelTextAlignment.Left;
					}
					/// <summary>
					/// Bits 128 and 256 choose the colour. With neither set it is Black, with only
					/// 256 it is White, with only 128 it is Gray, and with both set, for example
					/// flags 384, it is BlackWhite3D.
					/// </summary>
					private OxeWindowsControlDefinition.LabelControlInfo.LabelTextColor GetTextColor(int flags)
					{
						if ((flags & 128) == 0 && (flags & 256) == 0)
						{
							return OxeWindowsControlDefinition.LabelControlInfo.LabelTextColor.Black;
						}
						if ((flags & 128) == 0 && (flags & 256) > 0)
						{
							return OxeWindowsControlDefinition.LabelControlInfo.LabelTextColor.White;
						}
						if ((flags & 128) > 0 && (flags & 256) == 0)
						{
							return OxeWindowsControlDefinition.LabelControlInfo.LabelTextColor.Gray;
						}
						return OxeWindowsControlDefinition.LabelControlInfo.LabelTextColor.BlackWhite3D;
					}
					/// <summary>
					/// The label properties below are read-only. Their values change only through
					/// ParseLabelProperties.
					/// </summary>
					public bool TextBold
					{
						get
						{
							return this.boldFlag;
						}
					}
					public bool TextItalic
					{
						get
						{
							return this.italicFlag;
						}
					}
					public bool TextUnderlined
					{
						get
						{
							return this.underlineFlag;
						}
					}
					public bool TextMultiline
					{
						get
						{
							return this.multilineFlag;
						}
					}
					public OxeWindowsControlDefinition.LabelControlInfo.LabelTextAlignment TextAlignment
					{
						get
						{
							return this.alignmentValue;
						}
					}
					public OxeWindowsControlDefinition.LabelControlInfo.LabelTextSize TextSize
					{
						get
						{
							return this.sizeValue;
						}
					}
					public OxeWindowsControlDefinition.LabelControlInfo.LabelTextColor TextColor
					{
						get
						{
							return this.colorValue;
						}
					}
				}
			}
		}
	}
}

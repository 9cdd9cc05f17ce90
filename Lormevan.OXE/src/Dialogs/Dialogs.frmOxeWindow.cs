using Lormevan.OXE.Abca;
using Lormevan.OXE.Controls.OxeWindow;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Lormevan.OXE.Dialogs
{
	/// <summary>
	/// CMS OXE Window instances class
	/// </summary>
	public partial class frmOxeWindow : Form
	{
		/// <summary>
		/// Represents meta information for an <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow" />.
		/// </summary>
		public partial class OxeWindowDefinition
		{
			private string windowName;

			private int windowId;

			private Point windowLocation;

			private Size windowSize;

			private string windowText;

			private List<OxeWindowsControlDefinition> childControls;

			private List<OxeWindowActionDefinition> windowActions;

			private int defaultButtonId;

			private WindowProperties _windowProps;

			/// <summary>
			/// Contains definition for a child controls
			/// of an <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow" />.
			/// </summary>
			public partial class OxeWindowsControlDefinition
			{
				private ControlProperties _controlProps;

				private ControlTypes controlType;

				private Point controlLocation;

				private Size controlSize;

				private int commonFlags;

				private string controlText;

				private List<string> buttonTexts;

				private int controlMinValue;

				private int controlMaxValue;

				private List<ItemInfo> controlItems;

				private List<ColumnInfo> columns;

				private int controlSelectedIndex;

				/// <summary>
				/// Create a new <see cref="T:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition" /> instance.
				/// </summary>
				public OxeWindowsControlDefinition()
				{
					this._controlProps = new ControlProperties();
					this.controlLocation = default(Point);
					this.controlSize = default(Size);
					this.commonFlags = -1;
					this.controlText = string.Empty;
					this.columns = new List<ColumnInfo>();
					this.controlItems = new List<ItemInfo>();
					this.controlSelectedIndex = -1;
					this.buttonTexts = new List<string>();
				}

				/// <summary>
				/// Contains properties of a child control of an
				/// <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow" />.
				/// </summary>
				public ControlProperties ControlProps
				{
					get
					{
						return this._controlProps;
					}
				}

				/// <summary>
				/// Type of the child control, see also
				/// <see cref="P:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties.CtrlType" />.
				/// Note: this is the internal control type, not the control type stored in PBX.
				/// </summary>
				public OxeWindowsControlDefinition.ControlTypes ControlType
				{
					get
					{
						return this.controlType;
					}
				}

				/// <summary>
				/// Gets the location of the child control of an <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow" />.
				/// </summary>
				public Point ControlLocation
				{
					get
					{
						return this.controlLocation;
					}
				}

				/// <summary>
				/// Gets the size of the child control of an <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow" />.
				/// </summary>
				public Size ControlSize
				{
					get
					{
						return this.controlSize;
					}
				}

				/// <summary>
				/// Gets or sets a minimum value for controls <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeUpDown" />
				/// and <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeTextBox" />.
				/// </summary>
				public int ControlMinValue
				{
					get
					{
						return this.controlMinValue;
					}
					set
					{
						this.controlMinValue = value;
					}
				}

				/// <summary>
				/// Gets or sets a maximum value for controls <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeUpDown" />
				/// and <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeTextBox" />.
				/// </summary>
				public int ControlMaxValue
				{
					get
					{
						return this.controlMaxValue;
					}
					set
					{
						this.controlMaxValue = value;
					}
				}

				/// <summary>
				/// Gets the controls default text value for controls
				/// <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.Label" />, <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.RadioButton" />,
				/// <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.Button" /> and <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeTextBox" />.
				/// </summary>
				public string ControlText
				{
					get
					{
						return this.controlText;
					}
				}

				/// <summary>
				/// Gets the controls text values for controls <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeComboBox" />
				/// and <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.ListView" />.
				/// </summary>
				public List<string> ControlTexts
				{
					get
					{
						return this.buttonTexts;
					}
				}

				/// <summary>
				/// Gets the columns of control <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.ListView" />.
				/// </summary>
				public List<OxeWindowsControlDefinition.ColumnInfo> ControlColumns
				{
					get
					{
						return this.columns;
					}
				}

				/// <summary>
				/// Gets the items of control <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.ListView" />.
				/// </summary>
				public List<OxeWindowsControlDefinition.ItemInfo> ControlItems
				{
					get
					{
						return this.controlItems;
					}
				}

				/// <summary>
				/// Gets the selected item index of control
				/// <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.ListView" />.
				/// </summary>
				public int ControlSelectedIndex
				{
					get
					{
						return this.controlSelectedIndex;
					}
				}
			}

			/// <summary>
			/// Create a new <see cref="T:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition" /> instance.
			/// </summary>
			public OxeWindowDefinition()
			{
				this.windowName = string.Empty;
				this.windowId = -1;
				this.windowLocation = default(Point);
				this.windowSize = default(Size);
				this.windowText = string.Empty;
				this.windowActions = new List<OxeWindowActionDefinition>();
				this.childControls = new List<OxeWindowsControlDefinition>();
				this.defaultButtonId = -1;
			}

			/// <summary>
			/// Gets the <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow" /> name.
			/// </summary>
			public string WindowName
			{
				get
				{
					return this.windowName;
				}
			}

			/// <summary>
			/// Gets the <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow" /> Id.
			/// </summary>
			public int WindowId
			{
				get
				{
					return this.windowId;
				}
			}

			/// <summary>
			/// Gets the <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow" /> location.
			/// </summary>
			public Point WindowLocation
			{
				get
				{
					return this.windowLocation;
				}
			}

			/// <summary>
			/// Gets the <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow" /> size.
			/// </summary>
			public Size WindowSize
			{
				get
				{
					return this.windowSize;
				}
			}

			/// <summary>
			/// Gets the <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow" /> default text value.
			/// </summary>
			public string WindowText
			{
				get
				{
					return this.windowText;
				}
			}

			/// <summary>
			/// Gets the <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow" /> properties.
			/// </summary>
			public WindowProperties WindowProps
			{
				get
				{
					return this._windowProps;
				}
			}

			/// <summary>
			/// Gets the <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow" /> actions as they are defined in the window definition file.
			/// </summary>
			public List<OxeWindowActionDefinition> WindowActions
			{
				get
				{
					return this.windowActions;
				}
			}

			/// <summary>
			/// Gets the <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.LegacyCtrlTypeTextButton" /> control id as defined
			/// in <i>&lt;Definition directory&gt;/Communicator/Windows/Window.Id.txt</i>.
			/// This is the "default" button that is activated if the user presses the [Enter]-key.
			/// </summary>
			public int DefaultButtonId
			{
				get
				{
					return this.defaultButtonId;
				}
			}

			/// <summary>
			/// Gets the <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow" /> child controls as they are defined in the window definition file.
			/// </summary>
			public List<OxeWindowsControlDefinition> ChildControls
			{
				get
				{
					return this.childControls;
				}
			}

			/// <summary>
			/// Create a <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow.OxeWindowDefinition" /> from window definition lines as read from
			/// <i>&lt;Definition data directory&gt;/Communicator/Windows/Window.DB.T_6701_1_CTL_WorkstationWIN.txt.</i>
			/// </summary>
			/// <param name="windowDefinitions">The <i>&lt;Definition data directory&gt;/Communicator/Windows/Window.DB.T_6701_1_CTL_WorkstationWIN.txt</i>
			/// file as an array of strings.</param>
			/// <param name="oxeTexts"><i>&lt;Definition data directory&gt;/Communicator/Texts/EnglishWindowUI.txt</i>.</param>
			/// <returns><see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow.OxeWindowDefinition" /> for the window.</returns>
			public static OxeWindowDefinition FromFileLines(List<string> windowDefinitions, ref Dictionary<string, string> oxeTexts)
			{
				OxeWindowDefinition oxeWindowDefinition = new OxeWindowDefinition();
				// The first line must be the window header; if it fails to parse the whole
				// definition is rejected and null is returned, so callers must handle a null
				// result.
				if (!oxeWindowDefinition.ParseWindowDefinition(windowDefinitions[0], ref oxeTexts))
				{
					return null;
				}
				// Remaining lines are either ACTION lines or control lines; a control line that
				// fails to parse is silently dropped rather than failing the window.
				for (int i = 1; i < windowDefinitions.Count; i++)
				{
					if (!windowDefinitions[i].StartsWith("ACTION"))
					{
						OxeWindowDefinition.OxeWindowsControlDefinition oxeWindowsControlDefinition = new OxeWindowDefinition.OxeWindowsControlDefinition();
						if (oxeWindowsControlDefinition.ParseControlDefinition(windowDefinitions[i], ref oxeTexts))
						{
							oxeWindowDefinition.ChildControls.Add(oxeWindowsControlDefinition);
						}
					}
					else
					{
						oxeWindowDefinition.WindowActions.Add(new OxeWindowActionDefinition(windowDefinitions[i]));
					}
				}
				return oxeWindowDefinition;
			}

			/// <summary>
			/// Parse <i>&lt;Definition data directory&gt;/Communicator/Windows/Window.DB.T_6701_1_CTL_WorkstationWIN.txt</i>.
			/// </summary>
			/// <param name="windowDefinition">The line to parse.</param>
			/// <param name="oxeTexts"><i>&lt;Definition data directory&gt;/Communicator/Texts/EnglishWindowUI.txt</i>.</param>
			/// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
			public bool ParseWindowDefinition(string windowDefinition, ref Dictionary<string, string> oxeTexts)
			{
				if (string.IsNullOrEmpty(windowDefinition))
				{
					return false;
				}
				string[] array = windowDefinition.Split(new char[] { ' ', '|' }, StringSplitOptions.RemoveEmptyEntries);
				// A header needs at least 11 space- or pipe-separated fields; the split drops
				// empty entries, so repeated separators do not shift field positions.
				if (array.Length < 11) return false;
				this.windowName = array[1];
				if (!int.TryParse(array[2], out this.windowId)) return false;
				int num = 0;
				if (!int.TryParse(array[3], out num)) return false;
				this.windowLocation.X = num;
				if (!int.TryParse(array[4], out num)) return false;
				this.windowLocation.Y = num;
				if (!int.TryParse(array[5], out num)) return false;
				this.windowSize.Width = num;
				if (!int.TryParse(array[6], out num)) return false;
				this.windowSize.Height = num;
				// Fields 7 and 8 are joined into one 16-character bit string, so each must carry 8
				// bits; any other combined length makes the header invalid.
				int value = -1;
				if (!this.TryParseBitString(array[7] + array[8], out value)) return false;
				this._windowProps = OxeWindowDefinition.WindowProperties.ParseWindowProperties(value);
				// A window that is not a child window is positioned at 0,0 regardless of the
				// coordinates given in the file.
				if (!this._windowProps.WS_Child)
				{
					this.windowLocation.X = this.windowLocation.Y = 0;
				}
				// Field 9 is the default button id; the constructor's -1 is overwritten here, so a
				// successful parse always supplies a value from the file.
				if (!int.TryParse(array[9], out this.defaultButtonId))
				{
					return false;
				}
				// Field 10 is a text key; if no translation exists the key itself is used as the
				// window text.
				this.windowText = this.ResolveText(array[10], ref oxeTexts);
				return true;
			}

			/// <summary>
			/// Returns the text unchanged when there is no text table, the text is empty, or no
			/// entry matches, so a missing translation never produces an empty caption.
			/// </summary>
			private string ResolveText(string text, ref Dictionary<string, string> texts)
			{
				if (texts == null)
				{
					return text;
				}
				if (string.IsNullOrEmpty(text))
				{
					return text;
				}
				if (texts.ContainsKey(text))
				{
					return texts[text];
				}
				return text;
			}

			/// <summary>
			/// Try to parse a bit string into an int value.
			/// </summary>
			/// <param name="bits">The bit string to parse.</param>
			/// <param name="value">The parsed value.</param>
			/// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
			public bool TryParseBitString(string bits, out int value)
			{
				// value stays 0 on every failure path, so callers must check the return value
				// rather than the output.
				value = 0;
				// Exactly 16 characters are required; the result therefore ranges from 0 to 65535
				// and cannot overflow an int.
				if (string.IsNullOrEmpty(bits) || bits.Length != 16)
				{
					return false;
				}
				// Character index n adds 2^n, so the leftmost character is the least significant
				// bit. Example: "1000000000000001" gives 1 + 32768 = 32769.
				int num = 15;
				while (num >= 0)
				{
					int num2 = 0;
					// Any character other than '0' or '1' rejects the whole string.
					if (!int.TryParse(bits[num].ToString(), out num2) || num2 > 1)
					{
						return false;
					}
					if (num2 != 0)
					{
						switch (num)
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
					num--;
				}
				return true;
			}
		}

		/// <summary>
		/// Action information used by <i>frmOxeWindow</i> to handle MCDU notifications from CMS.
		/// </summary>
		public class ActionInformation
		{
			private int windowId;

			private int pushedControlId;

			private Dictionary<int, ActionInformation.ControlValue> controlValues;

			private Abca.Abca.T_WIN_WINDOW_ACTION_ID actionId;

			private bool buttonCancelAttribute;

			private bool windowIsDialog;

			/// <summary>
			/// Create a new <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow.ActionInformation" /> instance.
			/// </summary>
			public ActionInformation()
			{
				this.windowId = -1;
				this.pushedControlId = -1;
				this.controlValues = new Dictionary<int, ActionInformation.ControlValue>();
				this.actionId = Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_NOT_DEFINED;
				this.buttonCancelAttribute = false;
				this.windowIsDialog = false;
			}

			/// <summary>
			/// Returns a readable description of this action information.
			/// </summary>
			public override string ToString()
			{
				StringBuilder stringBuilder = new StringBuilder("ActionInformation:" + Environment.NewLine);
				stringBuilder.AppendFormat("WindowId: {0}{1}", this.windowId, Environment.NewLine);
				stringBuilder.AppendFormat("PushedControlId: {0}{1}", this.pushedControlId, Environment.NewLine);
				stringBuilder.AppendFormat("ActionId: {0}{1}", this.actionId, Environment.NewLine);
				stringBuilder.AppendFormat("ButtonCancelAttrib: {0}{1}", this.buttonCancelAttribute, Environment.NewLine);
				stringBuilder.AppendFormat("WindowIsDialog: {0}{1}", this.windowIsDialog, Environment.NewLine);
				// Only values flagged for sending are listed; exceptions per entry are swallowed
				// so that logging never fails because of one entry.
				foreach (KeyValuePair<int, ActionInformation.ControlValue> pair in this.controlValues)
				{
					try
					{
						if (pair.Value.SendToPbx)
						{
							stringBuilder.AppendFormat("ControlValue: Key: {0}{1}", pair.Key, Environment.NewLine);
							stringBuilder.AppendFormat("ControlValue: String: {0}{1}", pair.Value.ValueString, Environment.NewLine);
							foreach (int value in pair.Value.ValueInt)
							{
								stringBuilder.AppendFormat("ControlValue: Val: {0}{1}", value, Environment.NewLine);
							}
						}
					}
					catch
					{
					}
				}
				return stringBuilder.ToString();
			}

			/// <summary>
			/// Create a new <see cref="T:Lormevan.OXE.Dialogs.frmOxeWindow.ActionInformation" /> from the given values.
			/// </summary>
			public static ActionInformation GetActionInfo(int windowId, int controlId, Abca.Abca.T_WIN_WINDOW_ACTION_ID actionId, Dictionary<int, ActionInformation.ControlValue> controlValues)
			{
				ActionInformation actionInformation = new ActionInformation();
				actionInformation.WindowId = windowId;
				actionInformation.PushedControlId = controlId;
				actionInformation.ActionId = actionId;
				// A null dictionary keeps the empty dictionary from the constructor, so
				// ControlValues is never null after this call.
				if (controlValues != null)
				{
					actionInformation.ControlValues = controlValues;
				}
				return actionInformation;
			}

			/// <summary>
			/// Flag indicating whether the window carrying this information is flagged as a dialog window.
			/// </summary>
			public bool WindowIsDialog
			{
				get
				{
					return this.windowIsDialog;
				}
				set
				{
					this.windowIsDialog = value;
				}
			}

			/// <summary>
			/// Flag indicating whether the notification action carrying this information is a close dialog notification.
			/// </summary>
			public bool ButtonCancelAttribute
			{
				get
				{
					return this.buttonCancelAttribute;
				}
				set
				{
					this.buttonCancelAttribute = value;
				}
			}

			/// <summary>
			/// Action id of the notification action carrying this information.
			/// <para>
			/// Notification types that carry ActionInformation are:
			/// E_WIN_SHOW_WINDOW, E_WIN_UPDATE_ELT_WINDOW, E_WIN_UPDATE_CTRL_WINDOW, E_WIN_BUTTON_CLICKED.
			/// </para>
			/// </summary>
			public Abca.Abca.T_WIN_WINDOW_ACTION_ID ActionId
			{
				get
				{
					return this.actionId;
				}
				set
				{
					this.actionId = value;
				}
			}

			/// <summary>
			/// Window id of the notification action carrying this information.
			/// Can be used to identify the sending MCDU window.
			/// </summary>
			public int WindowId
			{
				get
				{
					return this.windowId;
				}
				set
				{
					this.windowId = value;
				}
			}

			/// <summary>
			/// <para>
			/// Control id of the notification action carrying this information.
			/// </para>
			/// <para>
			/// For <i>E_WIN_SHOW_WINDOW</i>, <i>E_WIN_UPDATE_ELT_WINDOW</i> and <i>E_WIN_UPDATE_CTRL_WINDOW</i>
			/// this indicates the state of the control that triggered the notification.
			/// </para>
			/// <para>
			/// For <i>E_WIN_BUTTON_CLICKED</i> this identifies the control that was pressed.
			/// </para>
			/// </summary>
			public int PushedControlId
			{
				get
				{
					return this.pushedControlId;
				}
				set
				{
					this.pushedControlId = value;
				}
			}

			/// <summary>
			/// Control values of the notification action carrying this information, or
			/// the control values the user set / entered in <i>frmOxeWindow</i>.
			/// </summary>
			public Dictionary<int, ActionInformation.ControlValue> ControlValues
			{
				get
				{
					return this.controlValues;
				}
				set
				{
					this.controlValues = value;
				}
			}

			/// <summary>
			/// Control value representing control types <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.MkOlmOxe" />,
			/// <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeTextBox" />, <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeComboBox" />, <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeUpDown" />,
			/// <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.ListView" /> and <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.CheckedListView" />.
			/// </summary>
			public class ControlValue
			{
				/// <summary>
				/// For types <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.MkOlmOxe" />, <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeTextBox" />,
				/// <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeComboBox" />, <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeUpDown" /> and <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.CheckedListView" />
				/// this holds the control values to send to PBX or to filter
				/// out, i.e. values the control should not send to PBX.
				/// For <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.ListView" />
				/// this holds the selected item index.
				/// </summary>
				public int[] ValueInt = new int[0];

				/// <summary>
				/// For types <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.MkOlmOxe" />, <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeTextBox" /> and
				/// <see cref="F:OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.OxeComboBox" /> this holds the control value as a string.
				/// </summary>
				public string ValueString = string.Empty;

				/// <summary>
				/// Flag indicating whether the value should be sent to PBX
				/// or treated as ignorable.
				/// </summary>
				public bool SendToPbx = true;
			}
		}
		private Dictionary<int, frmOxeWindow.OxeWindowInfo> windowInfos;

		private Dictionary<int, Dictionary<int, frmOxeWindow.ActionInformation.ControlValue>> controlValues;

		private IContainer componentContainer;

		private Dictionary<int, OxeWindowDefinition> windowDefinitions;

		private Dictionary<string, string> oxeTextTable;

		private Size initialSize;

		private Size minimumSize;

		private Size maximumSize;

		private string windowPath;

		private Bitmap blankBitmap = new Bitmap(16, 16);

		private OxeWindowActionDelegate actionDelegate;

		private OxeWindowTreeViewActionDelegate actionHandler;

		private EldaNix.Operator.Interfaces.IOperatorEngine operatorEngine;

		/// <summary>
		/// Loads the window definitions of <paramref name="definitionFile" /> (read through the
		/// engine's file store) with the PBX text table; the windows are built later, on request.
		/// </summary>
		public frmOxeWindow(ref Dictionary<string, string> texts, Abca.Abca.E_WIN_EXTENSION extension, string definitionFile, EldaNix.Operator.Interfaces.IOperatorEngine engine)
		{
			this.InitializeComponent();
			this.windowInfos = new Dictionary<int, OxeWindowInfo>();
			this.controlValues = new Dictionary<int, Dictionary<int, ActionInformation.ControlValue>>();
			this.modalDialogs = new Dictionary<int, frmOxeWindowModalDialog>();
			this.oxeTextTable = texts;
			this.operatorEngine = engine;
			if (!this.TryLoadWindow(extension, definitionFile))
			{
				this.TraceLog("Can't load window definitions from {0}", new object[] { definitionFile });
				return;
			}
			this.MinimumSize = this.minimumSize;
			this.MaximumSize = this.maximumSize;
			this.ClientSize = this.initialSize;
		}

		/// <summary>
		/// Raised when a window action is to be sent to the PBX.
		/// </summary>
		public event OxeWindowActionDelegate OnOxeWindowAction
		{
			add { this.actionDelegate += value; }
			remove { this.actionDelegate -= value; }
		}

		/// <summary>
		/// Raised when a tree view node is double-clicked.
		/// </summary>
		public event OxeWindowTreeViewActionDelegate OnOxeWindowTreeViewAction
		{
			add { this.actionHandler += value; }
			remove { this.actionHandler -= value; }
		}

		/// <summary>
		/// Handle window child control checked changed events of children
		/// of type <see cref="T:Lormevan.OXE.Controls.OxeWindow.RadioOxe" />.
		/// </summary>
		private void RadioButtonCheckedChanged(object sender, EventArgs e)
		{
			// The loop runs at most once; it exists so that break can leave early when the tag or
			// control id is missing.
			RadioOxe radioOxe = (RadioOxe)sender;
			while (radioOxe != null)
			{
				bool flag = radioOxe.Tag != null;
				if (!flag)
				{
					break;
				}
				OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties controlProperties = (OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)radioOxe.Tag;
				int windowId = controlProperties.WindowId;
				// Any change, checked or unchecked, marks the window modified, which drives the
				// send-if-modified action rule.
				if (this.windowInfos.ContainsKey(windowId))
				{
					this.windowInfos[windowId].IsDirty = true;
				}
				int controlId = controlProperties.CtrlCommonProperties.ControlId;
				// Controls with a non-positive id or without button properties change the dirty
				// state only and store no value.
				if (controlId <= 0 || controlProperties.CtrlButtonProperties == null)
				{
					break;
				}
				OxeWindowDefinition.OxeWindowsControlDefinition.ButtonControlInfo ctrlButtonProperties = controlProperties.CtrlButtonProperties;
				this.TraceLog("RadioButton_CheckedChanged()::{0}/{1}", new object[] { controlId, radioOxe.Checked });
				if (radioOxe.Checked)
				{
					// A checked radio stores value 1 for its control, and an unchecked one removes
					// its entry, so only the selected button of a group is reported.
					this.StoreActionIntValue(windowId, controlId, 1);
					if (ctrlButtonProperties.ActionSentToPbx)
					{
						frmOxeWindow.ActionInformation actionInformation = new frmOxeWindow.ActionInformation();
						actionInformation.WindowId = windowId;
						actionInformation.ActionId = Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_BUTTON_CLICKED;
						actionInformation.PushedControlId = controlProperties.CtrlCommonProperties.ControlId;
						bool flag2 = this.controlValues.ContainsKey(windowId);
						if (flag2)
						{
							// The window's stored values are passed by reference rather than
							// copied, so later changes are visible to the sent action.
							actionInformation.ControlValues = this.controlValues[windowId];
						}
						this.SendActions(actionInformation);
					}
				}
				else
				{
					this.RemoveActionControlValue(windowId, controlId);
				}
				// Enabled states are recomputed after every change because other controls may
				// depend on this selection.
				this.EnableWindowControls(windowId);
				break;
			}
		}

		/// <summary>
		/// Returns true when an action whose first value names this control is send-always, or
		/// send-if-modified and the window is dirty; otherwise false, including for unknown
		/// windows.
		/// </summary>
		private bool WillSendElementActionsToPbx(int windowId, int controlId)
		{
			this.TraceLog("WillSendElementActionsToPbx()::{0}/{1}", new object[] { windowId, controlId });
			bool flag = !this.windowInfos.ContainsKey(windowId);
			if (flag)
			{
				return false;
			}
			bool flag2 = this.windowInfos[windowId].ControlContainer.WindowActions == null || !(this.windowInfos[windowId].ControlContainer.WindowActions.Count > 0);
			if (flag2)
			{
				return false;
			}
			int num = 0;
			while (num < this.windowInfos[windowId].ControlContainer.WindowActions.Count)
			{
				// Actions without values cannot name a control and are skipped.
				bool flag3 = this.windowInfos[windowId].ControlContainer.WindowActions[num].ActionValues.Length != 0;
				if (flag3)
				{
					int num2 = this.windowInfos[windowId].ControlContainer.WindowActions[num].ActionValues[0];
					bool flag4 = num2 == controlId;
					if (flag4)
					{
						bool flag5 = this.windowInfos[windowId].ControlContainer.WindowActions[num].ActionType == Abca.Abca.T_EXT_ACTION.EXT_ACTION_SEND_ELT_ALWAYS;
						if (flag5)
						{
							return true;
						}
						bool flag6 = this.windowInfos[windowId].ControlContainer.WindowActions[num].ActionType == Abca.Abca.T_EXT_ACTION.EXT_ACTION_SEND_ELT_IF_MODIF && this.windowInfos[windowId].IsDirty;
						if (flag6)
						{
							return true;
						}
					}
				}
				num++;
			}
			return false;
		}

		/// <summary>
		/// Handle Button.Click events.
		/// </summary>
		private void ButtonClick(object sender, EventArgs e)
		{
			try
			{
				this.TraceLog("Button_Click()", new object[0]);
				ButtonOxe buttonOxe = (ButtonOxe)sender;
				if (buttonOxe == null || buttonOxe.Tag == null)
				{
					return;
				}
				OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties controlProperties = (OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)buttonOxe.Tag;
				int windowId = controlProperties.WindowId;
				this.TraceLog("Button_Click()::CommonProps:{0}", new object[] { controlProperties.CtrlCommonProperties });
				this.TraceLog("Button_Click()::BtnProps:{0}", new object[] { controlProperties.CtrlButtonProperties });
				// This indexes windowInfos before the ContainsKey check further down; an unknown
				// window id throws here and ends in the catch block.
				this.TraceLog("Button_Click()::ActionCount:{0}", new object[] { this.windowInfos[windowId].ControlContainer.WindowActions.Count });
				// A button sends only when it is marked to send its action, or when a window
				// action names it.
				if (controlProperties != null && controlProperties.CtrlButtonProperties != null && (controlProperties.CtrlButtonProperties.ActionSentToPbx || this.WillSendElementActionsToPbx(windowId, controlProperties.CtrlCommonProperties.ControlId)))
				{
					frmOxeWindow.ActionInformation actionInformation = new frmOxeWindow.ActionInformation();
					actionInformation.WindowId = windowId;
					actionInformation.ActionId = Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_BUTTON_CLICKED;
					actionInformation.PushedControlId = controlProperties.CtrlCommonProperties.ControlId;
					actionInformation.ButtonCancelAttribute = controlProperties.CtrlButtonProperties.ExtButtAttrCancel;
					actionInformation.ControlValues = this.GetControlValues(windowId, controlProperties.CtrlCommonProperties.ControlId);
					bool flag = this.windowInfos.ContainsKey(windowId);
					if (flag)
					{
						actionInformation.WindowIsDialog = this.windowInfos[windowId].IsDialog;
						// Validation is skipped for cancel buttons so that a dialog can always be
						// dismissed with incomplete input.
						bool flag2 = !actionInformation.ButtonCancelAttribute;
						if (flag2)
						{
							foreach (object obj in this.windowInfos[windowId].ControlContainer.Controls)
							{
								bool flag3 = obj is TextBoxOxe;
								if (flag3)
								{
									TextBoxOxe textBoxOxe = (TextBoxOxe)obj;
									// Disabled or hidden text boxes are not validated.
									bool flag4 = !textBoxOxe.Enabled || !textBoxOxe.Visible;
									if (flag4)
									{
										continue;
									}
									// For text types, input shorter than the minimum length
									// cancels the click silently, without sending anything.
									bool flag5 = (textBoxOxe.Definition.TextBoxType == OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Abpqmcdu || textBoxOxe.Definition.TextBoxType == OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Mcdu || textBoxOxe.Definition.TextBoxType == OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.String) && textBoxOxe.TextLength < textBoxOxe.MinLength;
									if (flag5)
									{
										return;
									}
									// Integer boxes must parse and reach the minimum value; an
									// unparsable value also cancels the click. Only the lower
									// bound is checked here.
									bool flag6 = textBoxOxe.Definition.TextBoxType == OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Int;
									if (flag6)
									{
										int num;
										bool flag7 = int.TryParse(textBoxOxe.Text, out num);
										if (flag7)
										{
											bool flag8 = num < textBoxOxe.MinValue;
											if (flag8)
											{
												return;
											}
										}
										else
										{
											return;
										}
									}
								}
							}
						}
					}
					this.SendActions(actionInformation);
					// A reply button is disabled after sending so that it cannot be sent twice
					// while the answer is pending.
					bool extButtAttrReply = controlProperties.CtrlButtonProperties.ExtButtAttrReply;
					if (extButtAttrReply)
					{
						buttonOxe.Enabled = false;
					}
					// The window is removed only when it is a dialog and the button is a cancel
					// button; this happens after the action is sent so the cancel still reaches
					// the phone system.
					bool flag10 = actionInformation.WindowIsDialog && actionInformation.ButtonCancelAttribute;
					if (flag10)
					{
						this.DeleteWindow(windowId);
					}
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message + ex.StackTrace);
			}
		}

		/// <summary>
		/// Process key down events.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			Keys keyCode = e.KeyCode;
			if (keyCode != Keys.F4)
			{
				if (keyCode == Keys.Return)
				{
					this.TraceLog("OnKeyDown()::(UNHANDLED) [Enter] pressed, checking actions...", new object[0]);
				}
			}
			else
			{
				// Alt+F4 is suppressed so the user cannot close the window outside the phone
				// system's control; Enter is only logged.
				bool flag = e.Modifiers == Keys.Alt;
				if (flag)
				{
					this.TraceLog("OnKeyDown()::Suppressing {0}", new object[] { e.KeyCode });
					e.SuppressKeyPress = true;
					e.Handled = true;
				}
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Release managed resources (Dispose).
		/// </summary>
		/// <param name="disposing">Disposing wanted or not</param>
		protected override void Dispose(bool disposing)
		{
			bool flag = disposing;
			if (flag)
			{
				// componentContainer may never have been created, so it is checked before
				// disposing.
				bool flag2 = this.componentContainer != null;
				if (flag2)
				{
					this.componentContainer.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		///	Windows Forms UI initializer
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmOxeWindow));
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			ClientSize = new Size(324, 199);
			ControlBox = false;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Icon = (Icon)resources.GetObject("$Icon");
			KeyPreview = true;
			Name = "frmOxeWindow";
			Text = "frmOxeWindow";
			this.ResumeLayout(false);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using NiceLine;
using Lormevan.OXE.Graphics.OxeWindow;
using Lormevan.OXE.Controls.OxeWindow;
using Lormevan.OXE.Abca;

namespace Lormevan.OXE.Dialogs
{
    /// <summary>
    /// Winform dialog box generator based on xml definition file (OxeWnd)
    /// </summary>
    public partial class frmOxeWindow : Form
    {
        #region OxeWindowUtils

        /// <summary>
        /// Switch on the disabled controls of a window
        /// </summary>
        /// <param name="windowFormId">Window id</param>
        private void EnableWindowControls(int windowFormId)
        {
            // An unknown window id is ignored and nothing is changed.
            if (!windowInfos.ContainsKey(windowFormId)) return;

            // Reset as enabled
            for (var nu = 0; nu < windowInfos[windowFormId].ControlContainer.Controls.Count; ++nu)
            {
                // Only direct children of the container are changed. Controls nested in group
                // boxes or tab pages are not visited here.
                if (!windowInfos[windowFormId].ControlContainer.Controls[nu].Enabled)
                {
                    windowInfos[windowFormId].ControlContainer.Controls[nu].Enabled = true;
                }
            }

            // Invalidate forces a repaint so that re-enabled controls no longer appear greyed out.
            windowInfos[windowFormId].ControlContainer.Invalidate();
        }

        /// <summary>
        /// Create a new control based on predefined types
        /// </summary>
        /// <param name="ctlType">Control type</param>
        /// <returns>A new control</returns>
        private Control CreateControl(OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes ctlType)
        {
            switch (ctlType)
            {
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.Button: return new ButtonOxe();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.Checkbox: return new CheckOxe();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.ComboBox: return new ComboBox();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.GroupBox: return new GroupOxe();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.Label: return new Label();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.Line: return new NiceLine.NiceLine();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.ListBox: return new ListBox();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.ListView: return new ListViewOxe();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.RadioButton: return new RadioOxe();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.Slider: return new TrackBar();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.TabControl: return new TabControl();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.TextBox: return new TextBoxOxe();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.TreeView: return new TreeView();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.Spinner: return new NumericUpDown();
                case OxeWindowDefinition.OxeWindowsControlDefinition.ControlTypes.Image: return new PictureBox();
                // Unknown control types give null, so callers must check for it before use.
                default: return null;
            }
        }

        /// <summary>
        /// Initialize the form based on the specified window definition
        /// </summary>
        /// <param name="wndExt">Window extension code</param>
        /// <param name="wndDef">Window definition</param>
        /// <returns>True if succeed, otherwise False</returns>
        private bool TryLoadWindow(Abca.Abca.E_WIN_EXTENSION wndExt, string wndDef)
        {
            try
            {
                // Any exception while reading the definition is reported as false, in the same way
                // as a null result.
                windowDefinitions = LoadWindowDefinitions(wndDef, ref oxeTextTable, out initialSize, out minimumSize, out maximumSize, out windowPath);
                return (windowDefinitions != null);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Get the child control that has the input focus
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Child control that has the input focus</returns>
        private Control FindFocusedChild(Control parent)
        {
            // Only direct children are searched, so focus held inside a nested container returns
            // null.
            for (int n = 0; n < parent.Controls.Count; n++)
            {
                if (parent.Controls[n].Focused)
                {
                    return parent.Controls[n];
                }
            }

            return null;
        }

        /// <summary>
        /// Retrieve an image based on the icon type passed in parameter
        /// </summary>
        /// <param name="icon">Icon type</param>
        /// <returns>Image</returns>
        private Image MapIconToImage(OxeWindowDefinition.OxeWindowsControlDefinition.ImageControlInfo.Icon icon)
        {
            switch (icon)
            {
                case OxeWindowDefinition.OxeWindowsControlDefinition.ImageControlInfo.Icon.IDI_APPLICATION: return OxeWindow.ApplicationIcon32;
                // IDI_HAND shares the warning image, and IDI_EXCLAMATION uses the info image.
                case OxeWindowDefinition.OxeWindowsControlDefinition.ImageControlInfo.Icon.IDI_HAND: return OxeWindow.WarningIcon32;
                case OxeWindowDefinition.OxeWindowsControlDefinition.ImageControlInfo.Icon.IDI_QUESTION: return OxeWindow.QuestionIcon32;
                case OxeWindowDefinition.OxeWindowsControlDefinition.ImageControlInfo.Icon.IDI_WARNING: return OxeWindow.WarningIcon32;
                case OxeWindowDefinition.OxeWindowsControlDefinition.ImageControlInfo.Icon.IDI_EXCLAMATION: return OxeWindow.InfoIcon32;
                // Any icon not listed falls back to the application image.
                default: return OxeWindow.ApplicationIcon32;
            }
        }

        /// <summary>
        /// Log utility
        /// </summary>
        /// <param name="message">Message to log</param>
        /// <param name="par">Message parameters</param>
        private void TraceLog(string message, params object[] par)
        {
            try
            {
                // The message is joined into the format string, so any braces in message act as
                // format placeholders. A formatting error is swallowed, and the line is then not
                // logged.
                string appname = String.Format("OXELib:OxeWnd:" + message, par);
                Trace.WriteLine(appname);
            }
            catch { }
        }

        #endregion

        #region OxeWindowEvent

        /// <summary>
        /// Called when the form is shown
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleFormShown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Remember the tab page that has just been selected in a TabControl
        /// </summary>
        /// <param name="sender">TabControl: sender object</param>
        /// <param name="e">TabControlEventArgs: Event args</param>
        private void HandleTabPageChanged(object sender, TabControlEventArgs e)
        {
            var tab_control = (TabControl)sender;
            try
            {
                // The Tag of every generated control is expected to hold its ControlProperties,
                // which include the id of the owning window.
                var control_w_window_id = (OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)tab_control.Tag;
                var window_id = control_w_window_id.WindowId;
                // The catch also covers a window id that is not in windowInfos and a Tag that is
                // not ControlProperties.
                windowInfos[window_id].PreviousTabIndex = e.TabPageIndex;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// Catch all the mouse event sent from own formOxeWindow
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleMouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Called when a control gets the focus
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called when a tabpage in a TabControl is being selected
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleTabSelecting(object sender, TabControlCancelEventArgs e)
        {
            TraceLog("TabControl_Selecting()");
            var tab_control = (TabControl)sender;
            try
            {
                // Selecting also fires when the tab is changed from code, so only a change made
                // while the control has focus sends anything to the phone system.
                if (!tab_control.Focused) return;                   // Only TAB if control has the focus

                var window_id = ((OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)tab_control.Tag).WindowId;
                var ctl_id = ((OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)tab_control.Tag).CtrlCommonProperties.ControlId;
                var tab_info = ((OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)tab_control.Tag).CtrlTabProperties;
                TraceLog("TabControl_Selecting()::Props:{0}", tab_info.ToString());
                if (tab_info != null)
                {
                    var ctl_value = new ActionInformation.ControlValue();
                    // The pair is {new index, previous index}. PreviousTabIndex is updated by
                    // HandleTabPageChanged on the Selected event, which runs after Selecting, so
                    // here it still holds the page being left. Example: moving from page 0 to page
                    // 2 sends {2, 0}.
                    ctl_value.ValueInt = new int[] { tab_control.SelectedIndex, windowInfos[window_id].PreviousTabIndex };
                    // The text comes from the page now being selected, not from the page being
                    // left.
                    if (tab_info.SendStringWithSelection) ctl_value.ValueString = tab_control.TabPages[tab_control.SelectedIndex].Text;
                    if (tab_info.ActionSentToPbx)
                    {
                        var action_data = new ActionInformation();
                        action_data.WindowId = window_id;
                        action_data.PushedControlId = ctl_id;
                        action_data.ActionId = Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_LIST_SEL_CHANGE;
                        action_data.ControlValues.Add(ctl_id, ctl_value);
                        SendActions(action_data);
                    }

                    // List selection did changed
                    SendActionsToControls(window_id, ctl_id, tab_control.SelectedIndex);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// Called when the text changeds
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleTextBoxChanged(object sender, EventArgs e)
        {
            TextBoxOxe txt = (TextBoxOxe)sender;
            // The cast above throws for any other control type, so this check only catches a null
            // sender.
            if (txt == null) return;
            if ((txt.Parent == null)) return;

            var abc = (OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)txt.Tag;

            var window_id = abc.WindowId;
            // The window is marked dirty only when the box has focus. Text filled in from code
            // while the window is built does not count as a user edit.
            if (windowInfos.ContainsKey(window_id) && txt.Focused) windowInfos[window_id].IsDirty = true;

            var control_id = abc.CtrlCommonProperties.ControlId;
            // Controls with no positive id, or without textbox properties, only affect the dirty
            // flag and keep no value.
            if (control_id <= 0 || abc.CtrlTextboxProperties == null) return;

            TraceLog("TextBox_TextChanged()::CommonProps:{0}", abc.CtrlCommonProperties);
            TraceLog("TextBox_TextChanged()::TextProps:{0}", abc.CtrlTextboxProperties);
            TraceLog("TextBox_TextChanged()::{0}", txt);

            switch (abc.CtrlTextboxProperties.TextBoxType)
            {
                case OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Abpqmcdu:
                    {
                        StoreActionStringValue(window_id, control_id, txt.Text);
                        break;
                    }
                case OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Mcdu:
                    {
                        StoreActionStringValue(window_id, control_id, txt.Text);
                        break;
                    }
                case OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Date:
                    {
                        /// Specific processing required for DATE
                        /// As we might want to set no date at all (empty textbox), we need to send an empty string instead of the formatted date
                        var user_input = txt.Text.Trim();
                        // An empty or blank box removes the stored value, so no date is sent
                        // rather than an old or default one.
                        if (string.IsNullOrEmpty(user_input))
                        {
                            RemoveActionControlValue(window_id, control_id);
                        }
                        else
                        {
                            // The textbox type is passed so that the parser can accept compact
                            // time input.
                            var parsed_date = ParseDateTimeInput(user_input, abc.CtrlTextboxProperties.TextBoxType);
                            TraceLog("TextBox_TextChanged()::DateTime parsed as {0}", parsed_date);
                            // When the text does not parse, nothing is stored or removed. The
                            // value already stored for this control stays in place until the text
                            // parses or is cleared.
                            if (parsed_date != DateTime.MinValue)
                            {
                                var ctl_value_date = new ActionInformation.ControlValue();
                                ctl_value_date.ValueInt = new int[] { parsed_date.Day, parsed_date.Month, parsed_date.Year };
                                // The value is sent as day, month, year with fixed widths.
                                // Example: day 5, month 3, year 987 gives {5, 3, 987} and
                                // "05030987".
                                ctl_value_date.ValueString = string.Format("{0}{1}{2}", parsed_date.Day.ToString("D2"), parsed_date.Month.ToString("D2"), parsed_date.Year.ToString("D4"));
                                StoreActionControlValue(window_id, control_id, ctl_value_date);
                            }
                        }
                        break;
                    }
                case OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Time:
                    {
                        /// Specific processing required for TIME
                        /// As we might want to set no time at all (empty textbox), we need to send an empty string instead of the formatted time
                        var user_input = txt.Text.Trim();
                        // An empty or blank box removes the stored value, so no time is sent
                        // rather than an old or default one.
                        if (string.IsNullOrEmpty(user_input))
                        {
                            RemoveActionControlValue(window_id, control_id);
                        }
                        else
                        {
                            var parsed_date = ParseDateTimeInput(user_input, abc.CtrlTextboxProperties.TextBoxType);
                            TraceLog("TextBox_TextChanged()::DateTime parsed as {0}", parsed_date);
                            if (parsed_date != DateTime.MinValue)
                            {
                                var ctl_value_time = new ActionInformation.ControlValue();
                                ctl_value_time.ValueInt = new int[] { parsed_date.Hour, parsed_date.Minute, parsed_date.Second };
                                // The value is sent as hour, minute, second, each two digits.
                                // Example: 9:05:07 gives {9, 5, 7} and "090507".
                                ctl_value_time.ValueString = string.Format("{0}{1}{2}", parsed_date.Hour.ToString("D2"), parsed_date.Minute.ToString("D2"), parsed_date.Second.ToString("D2"));
                                StoreActionControlValue(window_id, control_id, ctl_value_time);
                            }
                        }
                        break;
                    }
                case OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Int:
                    {
                        // The range is applied only when MinValue >= 0 or MaxValue > 0. Text that
                        // is not a number counts as -1. Example with range 0..10: "abc" becomes
                        // "0", "15" becomes "10", and "7" is kept.
                        if ((txt.MinValue >= 0) || (txt.MaxValue > 0))
                        {
                            /// Limit the user input based on the passed range
                            int val = -1;
                            if (!int.TryParse(txt.Text, out val)) val = -1;
                            // Assigning Text raises TextChanged again inside this handler. On that
                            // pass the text is in range, so it is stored without a further change,
                            // and the outer call then stores the same text.
                            // While the user types, a value shorter than the minimum is kept so that it can still grow into range.
                            if (val < txt.MinValue && (!txt.Focused || txt.Text.Length >= txt.MinValue.ToString().Length)) txt.Text = txt.MinValue.ToString();
                            // Until then the minimum is what gets sent, as it was before.
                            else if (val < txt.MinValue) { StoreActionStringValue(window_id, control_id, txt.MinValue.ToString()); break; }
                            else if (val > txt.MaxValue) txt.Text = txt.MaxValue.ToString();
                        }

                        StoreActionStringValue(window_id, control_id, txt.Text);
                        break;
                    }
                case OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.String:
                    {
                        StoreActionStringValue(window_id, control_id, txt.Text);
                        break;
                    }
            }

            // Controls are re-enabled only after typing by the user, not after text set from code.
            if (txt.Focused)
            {
                EnableWindowControls(window_id);
            }
        }

        /// <summary>
        /// Parse the input value as a date
        /// </summary>
        /// <param name="user_input">User input value</param>
        /// <param name="format">Expected format ("yyyy-mm-dd" for this method. Other date formats might be supported</param>
        private DateTime ParseDateTimeInput(string user_input, OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType format)
        {
            try
            {
                TraceLog("ParseDateTimeInput()::Trying to parse {0} as date or time", user_input);
                DateTime tmp_ret;
                // DateTime.TryParse uses the current culture, so the accepted date order follows
                // the machine's settings.
                if (DateTime.TryParse(user_input, out tmp_ret)) return tmp_ret;
                if (format == OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo.TextBoxControlType.Time)
                {
                    // A four-digit entry such as "1335" is rewritten as "13:35" and parsed again.
                    // The rewritten string is five characters long, so the retry never takes this
                    // branch again. Only the hours part is bounded by the 2400 check: "1299"
                    // becomes "12:99", which fails to parse and ends as DateTime.MinValue.
                    if (user_input.Length == 4) // Maybe user input a time like 1335 instead of 13:35
                    {
                        int time_val;
                        if (int.TryParse(user_input, out time_val) && time_val < 2400)
                        {
                            return ParseDateTimeInput(string.Format("{0}:{1}", user_input.Substring(0, 2), user_input.Substring(2, 2)), format);
                        }
                    }
                }

                TraceLog("ParseDateTimeInput()::Failed to parse {0} as date or time", user_input);
            }
            catch
            {
                TraceLog("ParseDateTimeInput()::Failed to parse {0} as date or time", user_input);
            }

            // DateTime.MinValue is the failure marker that callers compare against. Every parse
            // failure, including an exception, ends here.
            return DateTime.MinValue;
        }

        /// <summary>
        /// Called when MouseClick occurs on a node in the treeview, to handle selection and notify registered client
        /// </summary>
        /// <param name="sender">The sender of event</param>
        /// <param name="e">TreeNode mouse event arguments</param>
        private void HandleTreeNodeClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null && e.Node.Tag != null)
            {
                var treenode_definition = (frmOxeWindow.TVNode)e.Node.Tag;
                if (treenode_definition == null) return;
                // Forbidden nodes are ignored and never reach the action handler.
                if (treenode_definition.Authorization == TVNode.AuthorizationLevel.Forbidden) return;

                // Without a registered handler, clicks on tree nodes have no effect.
                if (actionHandler == null) return;
                actionHandler(this, new OxeWindowTreeNodeInfo(treenode_definition, string.Empty));
            }
        }

        /// <summary>
        /// Catch all the mouse event sent from own formOxeWindow
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleMouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Called when a mouse move is done
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleMouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Called when the key is down
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Called when the key is up
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Called when the selection of a listview changes
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleListViewSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Invalid casts or missing properties from a bad definition are caught below and
                // only traced, so the form stays responsive.
                var list_view = (ListViewOxe)sender;
                if (list_view == null) return;
                if (list_view.Tag == null) return;
                var abc = (OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)list_view.Tag;

                var window_id = abc.WindowId;
                var item_id = -1;

                if (windowInfos.ContainsKey(window_id)) windowInfos[window_id].IsDirty = true;

                var control_id = abc.CtrlCommonProperties.ControlId;
                var idxs = list_view.SelectedIndices;
                ListViewItem itempressed = null;
                // Only the first selected item is reported, even when several items are selected.
                if (list_view.SelectedItems.Count > 0) itempressed = list_view.SelectedItems[0];
                if (itempressed == null) return;
                // The item Tag must hold a boxed int. An untagged item leaves item_id at -1, and
                // then no other controls are updated.
                if (itempressed.Tag != null) item_id = (int)itempressed.Tag;
                var listview_props = abc.CtrlListViewProperties;
                TraceLog("ListView_SelectedIndexChanged()::{0}/{1}:{2}", control_id, item_id, listview_props.ToString());

                // Send the index (and eventually the string) as action/data
                if (idxs.Count > 0)
                {
                    var ctl_value = new ActionInformation.ControlValue();
                    ctl_value.ValueInt = new int[] { itempressed.Index };
                    if (listview_props.SendStringWithSelection)
                    {
                        var title = string.Empty;
                        if (list_view.SelectedItems[0].SubItems.Count > 0)
                        {
                            for (int n = 0; n < list_view.SelectedItems[0].SubItems.Count; ++n)
                            {
                                title += list_view.SelectedItems[0].SubItems[n].Text;
                                // Sub-item texts are joined with tabs and no tab at the end.
                                // Example: "A", "B", "C" gives "A\tB\tC".
                                if (n < (list_view.SelectedItems[0].SubItems.Count - 1)) title += "\t";
                            }
                        }

                        ctl_value.ValueString = title;
                    }

                    // This runs before the store below, so the list view's own value is kept even
                    // if the call clears the window's stored values.
                    ClearActionControlValues(window_id);

                    StoreActionControlValue(window_id, control_id, ctl_value);
                    if (listview_props.ActionSentToPbxOnSelChange)
                    {
                        var action_data = new ActionInformation();
                        action_data.WindowId = window_id;
                        action_data.ActionId = Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_LIST_SEL_CHANGE;
                        action_data.PushedControlId = control_id;
                        // The action carries every value stored for the window, not only this
                        // control's value.
                        if (controlValues.ContainsKey(window_id)) action_data.ControlValues = controlValues[window_id];
                        SendActions(action_data);
                    }

                    // List selection did changed
                    if (item_id >= 0)
                    {
                        SendActionsToControls(window_id, control_id, item_id);
                    }
                }
            }
            catch (Exception ex)
            {
                // Error checking for invalid values - don't want form unresponsive if definition is incorrect.
                Trace.WriteLine(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Called when a control loses the focus
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Callback handling a selection change in a listbox
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void HandleListBoxSelectionChanged(object sender, EventArgs e)
        {
            ListBox lstbox = (ListBox)sender;
            if (lstbox == null) return;
            if ((lstbox.Tag == null)) return;

            var abc = ((OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)lstbox.Tag);

            var window_id = abc.WindowId;
            if (windowInfos.ContainsKey(window_id)) windowInfos[window_id].IsDirty = true;
            var listbox_props = abc.CtrlListboxProperties;
            var control_id = abc.CtrlCommonProperties.ControlId;
            TraceLog("ListBox_SelectedIndexChanged()::{0}/{1}:{2}", control_id, lstbox.SelectedIndex, listbox_props.ToString());

            StoreActionIntValue(window_id, control_id, lstbox.SelectedIndex);
            // The value is always stored, but the action is sent only for a change made while the
            // list box has focus, not for a selection made from code.
            if (listbox_props.ActionSentToPbxOnSelChange && lstbox.Focused)
            {
                /// Send the index (and eventually the string) as action/data
                var action_data = new ActionInformation();
                action_data.WindowId = window_id;
                action_data.ActionId = Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_LIST_SEL_CHANGE;
                action_data.PushedControlId = abc.CtrlCommonProperties.ControlId;
                if (controlValues.ContainsKey(window_id)) action_data.ControlValues = controlValues[window_id];
                SendActions(action_data);
            }
        }

        /// <summary>
        /// Called when a control is clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called when the selected index changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleComboBoxSelectionChanged(object sender, EventArgs e)
        {
            var combobox = (ComboBox)sender;
            if (combobox == null) return;
            if ((combobox.Tag == null)) return;

            var abc = ((OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)combobox.Tag);

            var window_id = abc.WindowId;
            if (windowInfos.ContainsKey(window_id)) windowInfos[window_id].IsDirty = true;

            var combo_props = abc.CtrlComboboxProperties;
            if (combo_props != null)
            {
                TraceLog("ComboBox_SelectedIndexChanged()::Props:{0}", combo_props.ToString());
                var combo_ctl_id = abc.CtrlCommonProperties.ControlId;
                // The state stays -1 when nothing is selected, and that -1 is what the dependent
                // controls receive.
                var combobox_state = -1;
                TraceLog("ComboBox_SelectedIndexChanged()::Id:{0}, SelectedIndex:{1}", combo_ctl_id, combobox.SelectedIndex);
                if (combobox.SelectedItem != null)
                {
                    var sel_item = (OxeWindowDefinition.OxeWindowsControlDefinition.ItemInfo)combobox.SelectedItem;
                    combobox_state = sel_item.State;
                    TraceLog("ComboBox_SelectedItem()::Text:>>{0}<<, state:{1}", sel_item.Text, combobox_state);
                }

                var ctl_value = new ActionInformation.ControlValue();
                ctl_value.ValueInt = new int[] { combobox.SelectedIndex };
                // The text is added only when asked for and when an item is selected. Otherwise
                // only the index is sent, and it is -1 when nothing is selected.
                if (combo_props.SendStringWithSelection && combobox.SelectedItem != null) ctl_value.ValueString = combobox.SelectedItem.ToString();

                StoreActionControlValue(window_id, combo_ctl_id, ctl_value);
                // As with the list box, only a change made while the combo box has focus is sent
                // to the phone system.
                if (combo_props.ActionSentToPbx && combobox.Focused)
                {
                    var action_data = new ActionInformation();
                    action_data.WindowId = window_id;
                    action_data.ActionId = Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_LIST_SEL_CHANGE;
                    action_data.PushedControlId = abc.CtrlCommonProperties.ControlId;
                    if (controlValues.ContainsKey(window_id)) action_data.ControlValues = controlValues[window_id];
                    SendActions(action_data);
                }

                // Combo selection did changed
                SendActionsToControls(window_id, combo_ctl_id, combobox_state);
            }
        }

        /// <summary>
        /// Called when the slider is set by the user
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleTrackBarValueChanged(object sender, EventArgs e)
        {
            TrackBar trkbar = (TrackBar)sender;
            if (trkbar == null) return;
            if ((trkbar.Tag == null)) return;

            var abc = ((OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)trkbar.Tag);

            var window_id = abc.WindowId;
            if (windowInfos.ContainsKey(window_id)) windowInfos[window_id].IsDirty = true;

            if (abc.CtrlSliderProperties != null)
            {
                var slider_props = abc.CtrlSliderProperties;

                var slider_ctl_id = abc.CtrlCommonProperties.ControlId;
                TraceLog("TrackBar_ValueChanged()::{0}/{1}", slider_ctl_id, trkbar.Value);
                StoreActionIntValue(window_id, slider_ctl_id, trkbar.Value);
                if (slider_props.ActionSentToPbx)
                {
                /// Send the index (and eventually the string) as action/data
                    var action_data = new ActionInformation();
                    action_data.WindowId = window_id;
                    // A slider change is reported with the button-clicked action id, not the
                    // selection-change id used by the list controls.
                    action_data.ActionId = Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_BUTTON_CLICKED;
                    action_data.PushedControlId = abc.CtrlCommonProperties.ControlId;
                    if (controlValues.ContainsKey(window_id)) action_data.ControlValues = controlValues[window_id];
                    SendActions(action_data);
                }

                EnableWindowControls(window_id);
            }
        }

        /// <summary>
        /// Called when button pressed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void HandleCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            var checkbox = (CheckOxe)sender;
            if (checkbox == null) return;
            if ((checkbox.Tag == null)) return;

            var abc = (OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)checkbox.Tag;

            var window_id = abc.WindowId;
            if (windowInfos.ContainsKey(window_id)) windowInfos[window_id].IsDirty = true;

            var control_id = abc.CtrlCommonProperties.ControlId;
            // Checkboxes with no positive id, or without button properties, only set the dirty
            // flag.
            if (control_id <= 0 || abc.CtrlButtonProperties == null) return;

            var checkbox_props = abc.CtrlButtonProperties;
            TraceLog("CheckBox_CheckedChanged()::{0}/{1}", control_id, checkbox.Checked);
            // The checked state is stored and sent as 1 for checked and 0 for unchecked.
            StoreActionIntValue(window_id, control_id, checkbox.Checked == true ? 1 : 0);
            if (checkbox_props.ActionSentToPbx)
            {
            /// Send the corresponding action ABCA
                var action_data = new ActionInformation();
                action_data.WindowId = window_id;
                action_data.ActionId = Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_BUTTON_CLICKED;
                action_data.PushedControlId = abc.CtrlCommonProperties.ControlId;
                if (controlValues.ContainsKey(window_id)) action_data.ControlValues = controlValues[window_id];
                SendActions(action_data);
            }

            // Dependent controls receive the same 1 or 0 that was stored.
            SendActionsToControls(window_id, control_id, checkbox.Checked == true ? 1 : 0);
            EnableWindowControls(window_id);
        }

        #endregion
    }
}

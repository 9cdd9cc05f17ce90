/*
 * Applies updates to the OXE windows this form hosts. It creates, scales and registers window
 * containers, deletes them along with any modal dialog, and changes a child control's
 * default-button status, button text, text-box limits and visible, enabled, focus and tab-stop
 * attributes. Each child lookup goes through FindChild, which matches the ControlId in the
 * ControlProperties stored in a control's Tag, so a window must already be in windowInfos before
 * any of its children can be updated. GetControlValues reads the shared controlValues store to
 * decide which control values an action sends when a control is pushed.
 */
namespace Lormevan.OXE.Dialogs
{
    using System;
    using EldaNix.Sockets;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;

    using EldaNix.Operator.Interfaces;
    using Lormevan.OXE.Controls;
    using static Lormevan.OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition;
    using static Lormevan.OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo;
    using static Lormevan.OXE.Dialogs.frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.CommonProperties;
    using Lormevan.OXE.Controls.OxeWindow;

    public partial class frmOxeWindow : Form
    {
        /// <summary>
        /// Modal dialog forms keyed by window id; DeleteWindow closes, disposes and removes the
        /// entry when a dialog window is deleted.
        /// </summary>
        private Dictionary<int, frmOxeWindowModalDialog> modalDialogs;
        /// <summary>
        /// Builds a map from control id to value for the controls whose values go out when
        /// pushedCtrl is pushed in window wndId. Each action from GetWindowActions names its
        /// affected control in ActionValues[1]. SEND_ELT_ALWAYS always selects it;
        /// SEND_ELT_IF_MODIF selects it only when controlValues already holds an entry for that
        /// window and control. The result has one key per distinct selected control and is empty
        /// when there are no actions or none select a control.
        /// </summary>
        private Dictionary<int, frmOxeWindow.ActionInformation.ControlValue> GetControlValues(int wndId, int pushedCtrl)
        {
            var actionDefinitions = GetWindowActions(wndId, pushedCtrl);
            var controlsToSend = new List<int>();
            if (actionDefinitions != null)
            {
                foreach (var ad in actionDefinitions)
                {
                    try
                    {
                        // An action with fewer than two ActionValues throws here; the catch below
                        // only logs it, so that action is skipped and the remaining actions are
                        // still processed.
                        int affectedControl = ad.ActionValues[1];
                        TraceLog("GetControlValues()::ActionsDefinitions: Wind:{0}, PushedCtrl:{1}, AffectedCtrl:{2}, ActionType:{2}", wndId, pushedCtrl, affectedControl, ad.ActionType);
                        foreach (var aav in ad.ActionValues)
                        {
                            TraceLog("GetControlValues()::ActionsDefinitions:ActionValue:{0}", aav);
                        }
                        // Action types other than the two send kinds select nothing.
                        switch (ad.ActionType)
                        {
                            case Lormevan.OXE.Abca.Abca.T_EXT_ACTION.EXT_ACTION_SEND_ELT_ALWAYS:
                                controlsToSend.Add(affectedControl);
                                break;
                            case Lormevan.OXE.Abca.Abca.T_EXT_ACTION.EXT_ACTION_SEND_ELT_IF_MODIF:
                                //Send information only if first control has been modified
                                if (controlValues.ContainsKey(wndId) && controlValues[wndId].ContainsKey(affectedControl))
                                    controlsToSend.Add(affectedControl);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceLog(ex.ToString());
                    }
                }
            }

            Dictionary<int, frmOxeWindow.ActionInformation.ControlValue> result = new Dictionary<int, ActionInformation.ControlValue>();

            if (controlsToSend.Count > 0)
            {
                // The same control can appear several times when more than one action names it;
                // the dictionary keeps one entry per control.
                foreach (var c in controlsToSend)
                {

                    if (controlValues.ContainsKey(wndId))
                    {
                        if (controlValues[wndId].ContainsKey(c))
                        {
                            // A duplicate control is written again with the same stored value, so
                            // the outcome does not depend on how many actions listed it.
                            if (result.ContainsKey(c))
                                result[c] = controlValues[wndId][c];
                            else
                                result.Add(c, controlValues[wndId][c]);
                        }
                        else
                        {
                            // A selected control with no stored value still gets an entry, e.g. an
                            // ALWAYS action for control 5 with nothing in controlValues yields
                            // result[5] = new ControlValue().
                            result[c] = new ActionInformation.ControlValue();
                        }
                    }
                    else
                    {
                        result[c] = new ActionInformation.ControlValue();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds and registers the container for a window id that is not yet in windowInfos; a
        /// known id is left untouched, so repeated create calls do not rebuild the window.
        /// CreateOxeWindow returns the container together with whether it is a dialog and the
        /// window's initial action control values. When it returns a null container, nothing is
        /// stored or registered. Exceptions are written to the trace output and not rethrown.
        /// </summary>
        private void CreateAndAddOxeWindow(int windowId)
        {
            TraceLog("CreateAndAddOxeWindow()::{0}", windowId);
            try
            {
                if (!windowInfos.ContainsKey(windowId))
                {
                    var oxeWindowInfo = new OxeWindowInfo();
                    oxeWindowInfo.WindowId = windowId;
                    bool isDialog = false;
                    Dictionary<int, ActionInformation.ControlValue> dcv = null;
                    oxeWindowInfo.ControlContainer = CreateOxeWindow(windowId, out isDialog, out dcv);
                    oxeWindowInfo.IsDialog = isDialog;
                    if (oxeWindowInfo.ControlContainer != null)
                    {
                        // Initial values are stored before registration, so GetControlValues can
                        // find them as soon as the window exists.
                        StoreActionControlValues(windowId, dcv);

                        if (windowInfos.ContainsKey(windowId))
                            windowInfos.Remove(windowId);
                        windowInfos.Add(windowId, oxeWindowInfo);
                        // Scaling happens before the container is added to this form, so it first
                        // appears at its scaled size.
                        ScaleControl(oxeWindowInfo.ControlContainer);
                        // A dialog container is registered but not placed in this form's Controls;
                        // only non-dialog windows are hosted directly on the form.
                        if (!isDialog) this.Controls.Add(oxeWindowInfo.ControlContainer);
                        oxeWindowInfo.ControlContainer.BringToFront();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
        }
        /// <summary>
        /// Removes a window id and everything tied to it. For a dialog, the modal form is closed,
        /// disposed and dropped from modalDialogs. The container is then removed from this form's
        /// Controls, disposed, and its windowInfos entry deleted. An unknown id does nothing, and
        /// exceptions only go to the trace output.
        /// </summary>
        public void DeleteWindow(int windowId)
        {
            TraceLog("DeleteAndRemoveOxeWindow()::{0}", windowId);
            try
            {
                if (windowInfos.ContainsKey(windowId))
                {
                    if (windowInfos[windowId].IsDialog)
                    {
                        if (modalDialogs.ContainsKey(windowId))
                        {
                            Lormevan.OXE.Dialogs.frmOxeWindowModalDialog dlg = modalDialogs[windowId];
                            // A null entry for a dialog window is still removed from modalDialogs,
                            // only the Close and Dispose are skipped.
                            if (dlg != null)
                            {
                                TraceLog("DeleteAndRemoveOxeWindow()::Closing dialog {0}", windowId);
                                dlg.Close();
                                dlg.Dispose();
                            }
                            modalDialogs.Remove(windowId);
                        }
                    }
                    if (windowInfos[windowId].ControlContainer != null)
                    {
                        // The container is found by its Name; RemoveByKey removes the first
                        // control with that name. Dialog containers were never added to Controls,
                        // so they skip this step but are still disposed.
                        if (this.Controls.ContainsKey(windowInfos[windowId].ControlContainer.Name))
                        {
                            TraceLog("Removing {0} ({1}) from control collection", windowInfos[windowId].ControlContainer.Name, windowId);
                            this.Controls.RemoveByKey(windowInfos[windowId].ControlContainer.Name);
                        }
                        windowInfos[windowId].ControlContainer.Dispose();
                    }
                    // Removing the entry last keeps windowInfos[windowId] readable for every step
                    // above.
                    windowInfos.Remove(windowId);
                    TraceLog("DeleteAndRemoveOxeWindow()::WndId {0} removed...", windowId);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
        }
        /// <summary>
        /// Makes a child button the form's AcceptButton, the button triggered by Enter. data[1] is
        /// the child id, so data with fewer than two elements does nothing, e.g. data {0, 7}
        /// selects child 7. Only a ButtonOxe that is both visible and enabled becomes the default;
        /// any other control, or a hidden or disabled button, leaves AcceptButton unchanged. An
        /// unknown window id is ignored.
        /// </summary>
        private void ChangeDefaultButton(int windowId, int[] data)
        {
            TraceLog("ChangeDefaultButton():: Window:{0}", windowId);
            if (windowInfos.ContainsKey(windowId))
            {
                bool dataOk = false;
                if (data.Length > 1)
                {
                    dataOk = true;
                }
                else
                {
                    dataOk = false;
                }
                if (!dataOk)
                {
                    return;
                }
                int childId = data[1];
                OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties controlProperties = null;
                Control newButton = FindChild(childId, windowId, out controlProperties);
                if (newButton is ButtonOxe)
                {
                    ButtonOxe b = (ButtonOxe)newButton;
                    if (b.Visible && b.Enabled)
                    {
                        this.AcceptButton = b;
                    }
                }
            }
        }

        /// <summary>
        /// Sets a button's caption from its Texts list, using controlState as the index. data must
        /// have exactly two elements, with data[1] the child id. With Texts {"On", "Off"},
        /// controlState 1 gives "Off"; a state equal to or above Texts.Count leaves the caption
        /// unchanged. Controls that are not ButtonOxe are left alone.
        /// </summary>
        private void ChangeText(int windowId, int controlState, int[] data)
        {
            TraceLog("ChangeText():: Window:{0}, ControlState:{1}", windowId, controlState);
            if (windowInfos.ContainsKey(windowId))
            {
                bool dataOk = false;
                if (data.Length == 2)
                {
                    dataOk = true;
                }
                else
                {
                    dataOk = false;
                }
                if (!dataOk)
                {
                    return;
                }
                int childId = data[1];
                OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties controlProperties = null;
                Control newButton = FindChild(childId, windowId, out controlProperties);
                if (newButton != null)
                {
                    if (newButton is ButtonOxe)
                    {
                        ButtonOxe b = (ButtonOxe)newButton;
                        if (b.Texts != null && b.Texts.Count > controlState)
                        {
                            b.Text = b.Texts[controlState];
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies length or value limits to a TextBoxOxe child. data holds the child id at index 1
        /// and, from index 2, one triple of type, min and max per control state; controlState picks
        /// the triple to apply. Exceptions only go to the trace output.
        /// </summary>
        private void ChangeFormat(int windowId, int controlState, int[] data)
        {
            TraceLog("ChangeFormat():: Window:{0}, ControlState:{1}", windowId, controlState);
            try
            {
                int len = data.Length;
                if (len > 3)
                {
                    if (windowInfos.ContainsKey(windowId))
                    {
                        int childId = data[1];
                        // Integer division counts complete triples, e.g. a length of 8 gives (8 -
                        // 2) / 3 = 2 triples at indices 2 to 4 and 5 to 7.
                        int subItems = (data.Length - 2) / 3;
                        List<int[]> textControlInfo = new List<int[]>(subItems);
                        OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties controlProperties = null;
                        Control c = FindChild(childId, windowId, out controlProperties);
                        if (c is TextBoxOxe)
                        {
                            TextBoxOxe comboBox = (TextBoxOxe)c;
                            if (subItems > 0)
                            {
                                //Clear old definition
                                comboBox.Text = string.Empty;
                                // Each pass copies one triple starting at data[i] into
                                // textControlInfo, in state order.
                                for (int i = 2; i < data.Length; i += 3)
                                {
                                    var subLine = new int[3];
                                    subLine[0] = data[i];
                                    subLine[1] = data[i + 1];
                                    subLine[2] = data[i + 2];
                                    textControlInfo.Add(subLine);
                                }

                                // The text was already cleared above, so a controlState past the
                                // last triple leaves an empty text box with its old limits.
                                if (textControlInfo.Count > controlState)
                                {
                                    if (comboBox.Definition != null)
                                    {
                                        int[] ControlDefinition = textControlInfo[controlState];
                                        // Int sets the numeric range, the string-like types set
                                        // the length range, and Date and Time change no limit but
                                        // still reach the trace below.
                                        TextBoxControlType tbType = (TextBoxControlType)ControlDefinition[0];
                                        switch (tbType)
                                        {
                                            case TextBoxControlType.Int:
                                                comboBox.MinValue = ControlDefinition[1];
                                                comboBox.MaxValue = ControlDefinition[2];
                                                break;
                                            case TextBoxControlType.Abpqmcdu:
                                            case TextBoxControlType.Mcdu:
                                            case TextBoxControlType.String:
                                                comboBox.MinLength = ControlDefinition[1];
                                                comboBox.MaxLength = ControlDefinition[2];
                                                break;
                                            case TextBoxControlType.Date:
                                                break;

                                            case TextBoxControlType.Time:
                                                break;
                                        }

                                        TraceLog("Changing Textbox to type {0}; min:{1}, max:{2}", tbType,
                                            ControlDefinition[1], ControlDefinition[2]);
                                    }

                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// Applies visible, enabled, focus and tab-stop changes to one control. data holds the
        /// acting control id, the affected control id, a mask, then from index 3 one attribute word
        /// per control state. Mask bits choose the attributes to change (1 visible, 2 enabled, 4
        /// focus, 64 tab stop), and the word for controlState supplies their values using the same
        /// bits. Both controls must be found, but only the affected one is changed.
        /// </summary>
        private void UpdateControlAttributes(int windowId, int controlState, int[] data)
        {
            try
            {
                int len = data.Length;
                if (len > 3 && windowInfos.ContainsKey(windowId))
                {
                    int actingCtrIdentifier = data[0];
                    int affectedCrlIdentifier = data[1];
                    int mask = data[2];
                    TraceLog("ChangeAttributes()::First(Acting):{0}, Second(Affected):{1}, Mask:{2}, State:{3}", actingCtrIdentifier, affectedCrlIdentifier, mask, controlState);
                    OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties actingCtrProperties = null;
                    Control actingControl = FindChild(actingCtrIdentifier, windowId, out actingCtrProperties);
                    if (actingControl != null && actingCtrProperties != null)
                    {
                        TraceLog("ChangeAttributes()::First(Acting) control:{0}", actingControl.ToString());

                        OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties affectedCtrProperties = null;
                        Control affectedControl = FindChild(affectedCrlIdentifier, windowId, out affectedCtrProperties);
                        if (affectedControl != null && affectedCtrProperties != null)
                        {
                            TraceLog("ChangeAttributes()::SecondControl:{0}", affectedControl.ToString());

                            bool visibleMask = (mask & 1) > 0;
                            bool enabledMask = (mask & 2) > 0;
                            bool focusedMask = (mask & 4) > 0;
                            bool tabStopMask = (mask & 64) > 0;

                            StringBuilder sb = new StringBuilder("ChangeAttributes()::Updating properties:");
                            // i walks the attribute words while j counts states, so only data[3 +
                            // controlState] is used. For mask 3 and data {a, b, 3, 0, 2} with
                            // controlState 1, data[4] = 2 gives Visible false and Enabled true.
                            for (int i = 3, j = 0; i < data.Length; i++, j++)
                            {
                                if (j == controlState)
                                {
                                    bool value;
                                    if (visibleMask)
                                    {
                                        value = (data[i] & 1) > 0;
                                        affectedControl.Visible = value;

                                        sb.AppendFormat("Visible={0}", value);
                                    }
                                    if (enabledMask)
                                    {
                                        value = (data[i] & 2) > 0;
                                        affectedControl.Enabled = value;

                                        sb.AppendFormat(" Enabled={0}", value);
                                    }
                                    if (focusedMask)
                                    {
                                        value = (data[i] & 4) > 0;
                                        sb.AppendFormat(" Focused={0}", value);
                                        // Focus is only ever given; a cleared focus bit does not
                                        // move focus away from the control.
                                        if (value)
                                        {
                                            affectedControl.Focus();
                                        }
                                    }
                                    if (tabStopMask)
                                    {
                                        value = (data[i] & 64) > 0;
                                        affectedControl.TabStop = value;

                                        sb.AppendFormat(" TabStop={0}", value);
                                    }
                                }
                            }
                            TraceLog(sb.ToString());

                            // A control that ends up hidden or disabled is passed to
                            // SetControlSendToPbx with false for this window and control id.
                            if (!affectedControl.Enabled || !affectedControl.Visible)
                                SetControlSendToPbx(windowId, affectedCrlIdentifier, false);
                        }
                    }
                }
                // The whole container is repainted after the change, even when nothing was found
                // to update.
                windowInfos[windowId].ControlContainer.Invalidate();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
        }
        /// <summary>
        /// Variant that receives the attribute mask and the attribute values as two separate words
        /// for one control id. Its bit layout differs from UpdateControlAttributes: 1 enabled, 2
        /// visible, 4 focus, 64 tab stop, while 8, 16 and 32 are only traced. Only direct children
        /// of the window's container are searched, and the loop stops at the first match. An
        /// unknown window id is logged and ignored.
        /// </summary>
        private void ApplyAttributesToControls(int windowId, int controlIndex, int controlAttribute, int controlAttributeValue)
        {
            if (!windowInfos.ContainsKey(windowId))
            {
                TraceLog("ChangeAttributes()::Can't find windowId {0} in list!", windowId);
                return;
            }
            TraceLog("ChangeAttributes()::Wnd:{0}, CtrlId:{1}, AttrMask:{2}, AttrVal:{3} ", windowId, controlIndex, controlAttribute, controlAttributeValue);
            foreach (Control control in windowInfos[windowId].ControlContainer.Controls)
            {
                if (control.Tag != null)
                {
                    // Children with a Tag are cast to ControlProperties to read their ControlId.
                    OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties ctrlProps = (OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)control.Tag;
                    {
                        int controlId = ctrlProps.CtrlCommonProperties.ControlId;
                        if (controlIndex == controlId)
                        {
                            OxeWindowDefinition.OxeWindowsControlDefinition.CommonProperties.ControlAttributes ctrlAttributes = (OxeWindowDefinition.OxeWindowsControlDefinition.CommonProperties.ControlAttributes)controlAttribute;
                            OxeWindowDefinition.OxeWindowsControlDefinition.CommonProperties.ControlAttributes ctrlAttributeValues = (OxeWindowDefinition.OxeWindowsControlDefinition.CommonProperties.ControlAttributes)controlAttributeValue;
                            bool visibleMask = ((int)ctrlAttributes & 2) > 0;
                            bool enabledMask = ((int)ctrlAttributes & 1) > 0;
                            bool focusedMask = ((int)ctrlAttributes & 4) > 0;
                            bool tabStopMask = ((int)ctrlAttributes & 64) > 0;
                            bool sendModOnDeleteMask = ((int)ctrlAttributes & 8) > 0;
                            bool setHightOnResize = ((int)ctrlAttributes & 32) > 0;
                            bool setWidthOnResize = ((int)ctrlAttributes & 16) > 0;

                            // The same bit positions are read from the value word. For example,
                            // mask 3 with value 1 sets Enabled true and Visible false.
                            bool visibleMaskValues = ((int)ctrlAttributeValues & 2) > 0;
                            bool enabledMaskValues = ((int)ctrlAttributeValues & 1) > 0;
                            bool focusedMaskValues = ((int)ctrlAttributeValues & 4) > 0;
                            bool tabStopMaskValues = ((int)ctrlAttributeValues & 64) > 0;
                            bool sendModOnDeleteMaskValues = ((int)ctrlAttributeValues & 8) > 0;
                            bool setHightOnResizeValues = ((int)ctrlAttributeValues & 32) > 0;
                            bool setWidthOnResizeValues = ((int)ctrlAttributeValues & 16) > 0;

                            TraceLog("ChangeAttributes():Control:{0}", control);
                            if (enabledMask)
                            {
                                TraceLog("ChangeAttributes()::Enabled set to {0}", enabledMaskValues);
                                control.Enabled = enabledMaskValues;
                            }

                            // Focus is set only when both the mask bit and the value bit are 4; a
                            // cleared value bit does not move focus away.
                            if (focusedMask && focusedMaskValues)
                            {
                                TraceLog("ChangeAttributes()::Setting focus");
                                control.Focus();
                            }

                            if (sendModOnDeleteMask)
                            {
                                TraceLog("ChangeAttributes()::SendModOnDelete not handled ({0})", sendModOnDeleteMaskValues);
                            }
                            if (setHightOnResize)
                            {
                                TraceLog("ChangeAttributes()::SetHightOnResize not handled ({0})", setHightOnResizeValues);
                            }
                            if (setWidthOnResize)
                            {
                                TraceLog("ChangeAttributes()::SetWidthOnResize not handled ({0})", setWidthOnResizeValues);
                            }
                            if (tabStopMask)
                            {
                                TraceLog("ChangeAttributes()::TabStop set to {0}", tabStopMaskValues);
                                control.TabStop = tabStopMaskValues;
                            }
                            // Visible is applied last, after Enabled, focus and TabStop have been
                            // handled.
                            if (visibleMask)
                            {
                                TraceLog("ChangeAttributes()::Visible set to {0}", visibleMaskValues);
                                control.Visible = visibleMaskValues;
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Control.Scale multiplies location and size by 1.5 in both directions and scales child
        /// controls too, e.g. a 100 by 20 child at (10, 10) becomes 150 by 30 at (15, 15).
        /// </summary>
        private void ScaleControl(Control ctrl)
        {
            ctrl.Scale(new SizeF(1.5f, 1.5f));
        }

        /// <summary>
        /// Searches the direct children of a window's container in order for the first one whose
        /// Tag ControlProperties has ControlId equal to childId, and returns it along with those
        /// properties. windowId must already be in windowInfos, as the callers check. Tags that
        /// cannot be read as ControlProperties are skipped by the empty catch. With no match the
        /// method returns null, while controlProperties still holds the last Tag it read, so
        /// callers test the returned control.
        /// </summary>
        private Control FindChild(int childId, int windowId, out OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties controlProperties)
        {
            controlProperties = null;

            for (int i = 0; i < windowInfos[windowId].ControlContainer.Controls.Count; i++)
            {
                if (windowInfos[windowId].ControlContainer.Controls[i].Tag != null)
                {
                    try
                    {
                        controlProperties = (OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties)windowInfos[windowId].ControlContainer.Controls[i].Tag;
                        int controlId = controlProperties.CtrlCommonProperties.ControlId;
                        if (controlId == childId) return windowInfos[windowId].ControlContainer.Controls[i];
                    }
                    catch { }
                }
            }
            return null;
        }
    }
}

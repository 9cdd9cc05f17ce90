using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using static Lormevan.OXE.Abca.Abca;
using Lormevan.OXE.Controls.OxeWindow;
using EldaNix.Extensions;

namespace Lormevan.OXE.Dialogs
{
    public partial class frmOxeWindow
    {
        #region // // // // // // // // // // // // // // // // // // Protected/Internal Methods // // // // // // // // // // // // // // // // // //

        /// <summary>
        /// Method which is invoked to handle the ABCA command adding items to the lists of a window.
        /// </summary>
        /// <param name="command">The Data decoded from the ABCA command.</param>
        public void AddLists(E_WIN_WINDOW command)
        {
            try
            {
                TraceLog("AddLists()::{0}", command.Function);

                int windowId = command.Function;
                // The window is marked as not safe for disposal before its controls are filled.
                // Nothing in this method sets the flag back.
                if (windowInfos.ContainsKey(windowId))
                    this.windowInfos[windowId].IsSafeForDisposal = false;

                Control child = null;
                OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties controlProps = null;

                // When the window or its first control cannot be resolved, the whole command is
                // dropped and no element is applied.
                if (!ValidateWindowAndControl(command, out child, out controlProps))
                    return;
                AddLists(windowId, child, controlProps, command.Elts);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc);
            }
        }

        /// <summary>
        /// Method which is invoked to handle the ABCA command changing the attributes of controls.
        /// Each element is {control id, attribute mask, attribute values}, as ApplyAttributesToControls reads them.
        /// </summary>
        /// <param name="command">The Data decoded from the ABCA command.</param>
        public void UpdateData(E_WIN_WINDOW command)
        {
            try
            {
                TraceLog("UpdateData()::{0}", command.Function);
                foreach (E_WIN_WINDOW.WIN_ELT elt in command.Elts)
                {
                    if (elt.ShortValues != null && elt.ShortValues.Length >= 3)
                        ApplyAttributesToControls(command.Function, elt.ShortValues[0], elt.ShortValues[1], elt.ShortValues[2]);
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc);
            }
        }

        /// <summary>
        /// Method which is invoked to handle the ABCA commands emptying the lists named by the elements
        /// (one per distinct control id) and, when addLists is set, filling them again from the elements.
        /// </summary>
        /// <param name="command">The Data decoded from the ABCA command.</param>
        /// <param name="addLists">Whether the elements are added once the lists are emptied.</param>
        public void ReplaceLists(E_WIN_WINDOW command, bool addLists = true)
        {
            try
            {
                TraceLog("ReplaceLists()::{0}, Add:{1}", command.Function, addLists);
                Control child = null;
                OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties controlProps = null;
                if (!ValidateWindowAndControl(command, out child, out controlProps))
                    return;
                OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties props;
                foreach (int controlId in command.Elts.Select(elt => elt.ShortValues[0]).Distinct())
                    ClearListControl(FindChild(controlId, command.Function, out props));
                if (addLists)
                    AddLists(command.Function, child, controlProps, command.Elts);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc);
            }
        }

        /// <summary>
        /// Method which is invoked to handle the ABCA command emptying every list of a window.
        /// </summary>
        /// <param name="command">The Data decoded from the ABCA command.</param>
        public void DeleteAllData(E_WIN_WINDOW command)
        {
            TraceLog("DeleteAllData()::{0}", command.Function);
            if (!this.windowInfos.ContainsKey(command.Function) || this.windowInfos[command.Function].ControlContainer == null)
                return;
            foreach (Control control in this.windowInfos[command.Function].ControlContainer.Controls)
                ClearListControl(control);
        }

        /// <summary>
        /// Method which is used to empty a list control (combo box, list box, list view, tree view or tab control).
        /// Any other control, or null, is left alone.
        /// </summary>
        private void ClearListControl(Control control)
        {
            if (control is ComboBox)
                ((ComboBox)control).Items.Clear();
            else if (control is ListBox)
                ((ListBox)control).Items.Clear();
            else if (control is ListView)
                ((ListView)control).Items.Clear();
            else if (control is TreeView)
                ((TreeView)control).Nodes.Clear();
            else if (control is TabControl)
                ((TabControl)control).TabPages.Clear();
        }

        /// <summary>
        /// Method which is used to resolve the window of a command (its Function) and the control
        /// named by the first short value of its first element.
        /// </summary>
        /// <returns>True when both exist.</returns>
        private bool ValidateWindowAndControl(E_WIN_WINDOW command, out Control child, out OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties controlProps)
        {
            child = null;
            controlProps = null;
            if (!this.windowInfos.ContainsKey(command.Function) || command.Elts == null || command.Elts.Count == 0
                || command.Elts[0].ShortValues == null || command.Elts[0].ShortValues.Length == 0)
                return false;
            child = FindChild(command.Elts[0].ShortValues[0], command.Function, out controlProps);
            return child != null && controlProps != null;
        }

        /// <summary>
        /// Method which is used to read a window definition file from the file store: each window starts
        /// at a BEGIN_WINDOW header line, followed by its control and ACTION lines. The size returned
        /// covers every window once scaled as ScaleControl does; it is also the minimum, and there is no maximum.
        /// </summary>
        /// <returns>The definitions by window id, or null when the file can't be read.</returns>
        private Dictionary<int, OxeWindowDefinition> LoadWindowDefinitions(string fileName, ref Dictionary<string, string> texts,
            out Size initial, out Size minimum, out Size maximum, out string path)
        {
            initial = minimum = maximum = Size.Empty;
            path = fileName;
            string data = this.operatorEngine.ReadFileFromDisk(fileName, true);
            if (string.IsNullOrEmpty(data))
                return null;

            List<List<string>> blocks = new List<List<string>>();
            foreach (string line in data.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (line.StartsWith("BEGIN_WINDOW"))
                    blocks.Add(new List<string>());
                if (blocks.Count > 0)
                    blocks[blocks.Count - 1].Add(line);
            }

            Dictionary<int, OxeWindowDefinition> definitions = new Dictionary<int, OxeWindowDefinition>();
            foreach (List<string> block in blocks)
            {
                OxeWindowDefinition definition = OxeWindowDefinition.FromFileLines(block, ref texts);
                if (definition == null)
                    continue;
                definitions[definition.WindowId] = definition;
                initial.Width = Math.Max(initial.Width, (int)((definition.WindowLocation.X + definition.WindowSize.Width) * 1.5f));
                initial.Height = Math.Max(initial.Height, (int)((definition.WindowLocation.Y + definition.WindowSize.Height) * 1.5f));
            }
            minimum = initial;
            TraceLog("LoadWindowDefinitions()::{0} windows from {1}, size {2}", definitions.Count, fileName, initial);
            return definitions;
        }

        /// <summary>
        /// Method which is invoked to fill the controls of a window with the decoded elements.
        /// </summary>
        /// <param name="windowId">The Window Id.</param>
        /// <param name="child">The control which receives the first elements.</param>
        /// <param name="controlProps">The properties of the control.</param>
        /// <param name="elts">The elements decoded from the ABCA command.</param>
        private void AddLists(int windowId, Control child, OxeWindowDefinition.OxeWindowsControlDefinition.ControlProperties controlProps, List<E_WIN_WINDOW.WIN_ELT> elts)
        {
            // The first short value of the first element is the index of the control the batch
            // starts on. It is read before any check, so an empty element list throws here, and
            // the catch in the public AddLists only logs it.
            int index = elts[0].ShortValues[0];
            int currentIndex = index;
            bool isTreeView = child is TreeView;

            if (isTreeView)
            {
                TreeView tvw = (TreeView)child;
                OxeWindowDefinition.OxeWindowsControlDefinition.TreeViewControlInfo tviews = controlProps.CtrlTreeViewProperties;
                TraceLog("AddLists()::TreeView:{0}", tviews.ToString());
                // Tree view elements never switch to another control, even when their first short
                // value differs from the starting index.
                for(int x = 0; x < elts.Count ; x++)
                {
                    TVNode node = new TVNode(elts[x], tviews.HasState);
                    // When the node's text identity is not in the text table, the node is still
                    // added, with an empty caption.
                    string nodeTextCaption = string.Empty;
                    if (this.oxeTextTable.ContainsKey(node.TextIdentity))
                        nodeTextCaption = this.oxeTextTable[node.TextIdentity];

                    int imageIndex = -1;

                    // This maps the authorization level to the tree's image list: OK is 0,
                    // Forbidden is 1, NeedPassword is 2, and anything else is 3. The image list
                    // order must match this mapping.
                    switch (node.Authorization)
                    {
                        case TVNode.AuthorizationLevel.OK:
                            imageIndex = 0;
                            break;
                        case TVNode.AuthorizationLevel.NeedPassword:
                            imageIndex = 2;
                            break;
                        case TVNode.AuthorizationLevel.Forbidden:
                            imageIndex = 1;
                            break;
                        default:
                            imageIndex = 3;
                            break;
                    }

                    // A ParentId of zero or below marks a root node.
                    if (node.ParentId > 0)
                    {
                        // A parent is found by node Name, which AddTreeNode sets to the node Id as
                        // a string, and the search covers the whole tree. A parent must therefore
                        // arrive in an earlier element or an earlier command. Otherwise the child
                        // is dropped without notice.
                        TreeNode[] nodes = tvw.Nodes.Find(node.ParentId.ToString(), true);    
                        if (nodes.Length > 0)
                            AddTreeNode(nodes[0].Nodes, ref node, nodeTextCaption, imageIndex);
                    }
                    else
                    {
                        AddTreeNode(tvw.Nodes, ref node, nodeTextCaption, imageIndex);
                    }
                }
            }
            else
            {
                bool addToExiStingList = false;
                // index1 keeps the position of the last item added to a combo box or list box,
                // whether it was appended or inserted.
                int index1 = 0;
                TraceLog("AddLists()::Control:{0}", child.ToString());
                for (int x = 0; x < elts.Count; x++)
                {
                    //
                    // if the previous call to FindChild set the currentIndex to -1, meaning that we didn't found the child
                    // and all next calls inside the control named 'child' will fail, we need to reenter the function FindChild
                    // if the value index of two elements aren't the same
                    if (elts[x].ShortValues[0] != currentIndex)
                    {
                        currentIndex = elts[x].ShortValues[0];
                        child = FindChild(currentIndex, windowId, out controlProps);
                        if (child == null)
                        {
                            currentIndex = -1;
                            continue;
                        }
                    }
                    // The number of short values selects the layout of an element. The first short
                    // value is always the control index. For the other values, the rule differs
                    // with the control's HasState flag. With state, the last short value is the
                    // state. Without state, the second short value is an insert position, and a
                    // trailing pair names a text table entry.
                    int size = elts[x].ShortValues.Length;
                    string tmp = elts[x].Value;
                    string textKey = string.Empty;

                    // On labels, buttons and group boxes, the first element replaces the text and
                    // every later element appends to it. Element sizes other than 1 or 3 still
                    // switch this control to append mode.
                    if (child is Label || child is ButtonOxe || child is GroupBox)
                    {
                        if (size == 1)
                        {
                            if(addToExiStingList)
                                child.Text += tmp;
                            else
                                child.Text = tmp;
                        }
                        else if (size == 3)
                        {
                            // A text table key is built from two short values as "major.minor".
                            // For example, values 12 and 3 give the key "12.3". A key that is
                            // missing leaves the text unchanged.
                            textKey = string.Format("{0}.{1}", elts[x].ShortValues[1], elts[x].ShortValues[2]);
                            if (this.oxeTextTable.ContainsKey(textKey))
                            {
                                if (addToExiStingList)
                                    child.Text += this.oxeTextTable[textKey];
                                else
                                    child.Text = this.oxeTextTable[textKey];
                            }
                        }
                        addToExiStingList = true;
                    }
                    else if (child is ComboBox)
                    {
                        ComboBox cb = (ComboBox)child;
                        // The state flag comes from the control definition, not from the element.
                        // The same element size therefore means different layouts on different
                        // controls.
                        bool hasState = controlProps.CtrlComboboxProperties.HasState;
                        if (size == 1)
                        {
                            // With a single short value, the element's string is appended.
                            index1 = cb.Items.Add(tmp);
                        }
                        else if (size == 2)
                        {
                            if (hasState)
                            {
                                // controlProps.State is held once per control, so each element
                                // overwrites the state stored by the one before it.
                                controlProps.State = elts[x].ShortValues[1];
                                index1 = cb.Items.Add(tmp);
                            }
                            else
                            {
                                // Items.Insert throws when the position is greater than the item
                                // count. The exception ends the whole loop, because it is only
                                // caught in the public AddLists. Positions must therefore arrive
                                // in an order that keeps them within range.
                                cb.Items.Insert(elts[x].ShortValues[1], tmp);
                                index1 = elts[x].ShortValues[1];
                            }
                        }
                        else if (size == 3)
                        {
                            if (hasState)
                            {
                                if(hasState)
                                    controlProps.State = elts[x].ShortValues[2];
                                // With state and three values, the layout is control, position,
                                // state, and the element's own string is inserted.
                                cb.Items.Insert(elts[x].ShortValues[1], tmp);
                                index1 = elts[x].ShortValues[1];
                            }
                            else
                            {
                                // Without state and three values, the layout is control, text
                                // major, text minor, and the text from the table is appended.
                                textKey = string.Format("{0}.{1}", elts[x].ShortValues[1], elts[x].ShortValues[2]);
                                if (this.oxeTextTable.ContainsKey(textKey))
                                {
                                    index1 = cb.Items.Add(this.oxeTextTable[textKey]);
                                }
                            }
                        }
                        else if (size == 4)
                        {
                            if (hasState)
                            {
                                // With state and four values, the layout is control, text major,
                                // text minor, state. The text is appended, not inserted.
                                controlProps.State = elts[x].ShortValues[3];
                                textKey = string.Format("{0}.{1}", elts[x].ShortValues[1], elts[x].ShortValues[2]);
                                if (this.oxeTextTable.ContainsKey(textKey))
                                    index1 = cb.Items.Add(this.oxeTextTable[textKey]);
                            }
                            else
                            {
                                // Without state and four values, the layout is control, position,
                                // text major, text minor.
                                textKey = string.Format("{0}.{1}", elts[x].ShortValues[2], elts[x].ShortValues[3]);
                                if (this.oxeTextTable.ContainsKey(textKey))
                                {
                                    cb.Items.Insert(elts[x].ShortValues[1], this.oxeTextTable[textKey]);
                                    index1 = elts[x].ShortValues[1];
                                }
                            }
                        }
                        else if (size == 5)
                        {
                            if (hasState)
                            {
                                // Five values are handled only when the control has state. The
                                // layout is control, position, text major, text minor, state.
                                // Without state, the element is ignored.
                                controlProps.State = elts[x].ShortValues[4];
                                textKey = string.Format("{0}.{1}", elts[x].ShortValues[2], elts[x].ShortValues[3]);
                                if (this.oxeTextTable.ContainsKey(textKey))
                                {
                                    cb.Items.Insert(elts[x].ShortValues[1], this.oxeTextTable[textKey]);
                                    index1 = elts[x].ShortValues[1];
                                }
                            }
                        }
                    }
                    else if (child is ListBox)
                    {
                        // List boxes use the same element layouts as combo boxes, with their own
                        // HasState flag.
                        ListBox cb = (ListBox)child;
                        bool hasState = controlProps.CtrlListboxProperties.HasState;
                        if (size == 1)
                        {
                            index1 = cb.Items.Add(tmp);
                        }
                        else if (size == 2)
                        {
                            if (hasState)
                            {
                                controlProps.State = elts[x].ShortValues[1];
                                index1 = cb.Items.Add(tmp);
                            }
                            else
                            {
                                cb.Items.Insert(elts[x].ShortValues[1], tmp);
                                index1 = elts[x].ShortValues[1];
                            }
                        }
                        else if (size == 3)
                        {
                            if (hasState)
                            {
                                if (hasState)
                                    controlProps.State = elts[x].ShortValues[2];
                                cb.Items.Insert(elts[x].ShortValues[1], tmp);
                                index1 = elts[x].ShortValues[1];
                            }
                            else
                            {
                                // When the text key is missing, nothing is added and index1 keeps
                                // its previous value.
                                textKey = string.Format("{0}.{1}", elts[x].ShortValues[1], elts[x].ShortValues[2]);
                                if (this.oxeTextTable.ContainsKey(textKey))
                                    index1 = cb.Items.Add(this.oxeTextTable[textKey]);
                            }
                        }
                        else if (size == 4)
                        {
                            if (hasState)
                            {
                                controlProps.State = elts[x].ShortValues[3];
                                textKey = string.Format("{0}.{1}", elts[x].ShortValues[1], elts[x].ShortValues[2]);
                                if (this.oxeTextTable.ContainsKey(textKey))
                                    index1 = cb.Items.Add(this.oxeTextTable[textKey]);
                            }
                            else
                            {
                                textKey = string.Format("{0}.{1}", elts[x].ShortValues[2], elts[x].ShortValues[3]);
                                if (this.oxeTextTable.ContainsKey(textKey))
                                {
                                    cb.Items.Insert(elts[x].ShortValues[1], this.oxeTextTable[textKey]);
                                    index1 = elts[x].ShortValues[1];
                                }
                            }
                        }
                        else if (size == 5)
                        {
                            if (hasState)
                            {
                                controlProps.State = elts[x].ShortValues[4];
                                textKey = string.Format("{0}.{1}", elts[x].ShortValues[2], elts[x].ShortValues[3]);
                                if (this.oxeTextTable.ContainsKey(textKey))
                                {
                                    cb.Items.Insert(elts[x].ShortValues[1], this.oxeTextTable[textKey]);
                                    index1 = elts[x].ShortValues[1];
                                }
                            }
                        }
                    }
                    else if (child is TabControl)
                    {
                        TabControl tc = (TabControl)child;
                        // Every element creates a new tab page, so repeating an element duplicates
                        // the tab instead of renaming an existing one.
                        TabPage page = new TabPage();
                        // The page background is set to the system window color.
                        page.BackColor = SystemColors.Window;

                        bool hasState = controlProps.CtrlTabProperties.HasState;
                        if (size == 1)
                        {
                            page.Text = tmp;
                            tc.TabPages.Add(page);
                        }
                        else if (size == 2)
                        {
                            page.Text = tmp;
                            if (hasState)
                            {
                                controlProps.State = elts[x].ShortValues[1];
                                tc.TabPages.Add(page);
                            }
                            else
                            {
                                // TabPages.Insert has the same range rule as the list inserts. A
                                // position beyond the page count throws and stops the batch.
                                tc.TabPages.Insert(elts[x].ShortValues[1], page);
                            }
                        }
                        else if (size == 3)
                        {
                            if (hasState)
                            {
                                page.Text = tmp;
                                if(hasState)
                                    controlProps.State = elts[x].ShortValues[2];
                                tc.TabPages.Insert(elts[x].ShortValues[1], page);
                            }
                            else
                            {
                                // When the text key is missing, the page is still added, with an
                                // empty caption.
                                textKey = string.Format("{0}.{1}", elts[x].ShortValues[1], elts[x].ShortValues[2]);
                                if (this.oxeTextTable.ContainsKey(textKey))
                                    page.Text = this.oxeTextTable[textKey];
                                tc.TabPages.Add(page);
                            }
                        }
                        else if (size == 4)
                        {
                            if (hasState)
                            {
                                controlProps.State = elts[x].ShortValues[3];
                                textKey = string.Format("{0}.{1}", elts[x].ShortValues[1], elts[x].ShortValues[2]);
                                if (this.oxeTextTable.ContainsKey(textKey))
                                    page.Text = this.oxeTextTable[textKey];
                                tc.TabPages.Add(page);
                            }
                            else
                            {
                                textKey = string.Format("{0}.{1}", elts[x].ShortValues[2], elts[x].ShortValues[3]);
                                if (this.oxeTextTable.ContainsKey(textKey))
                                    page.Text = this.oxeTextTable[textKey];
                                tc.TabPages.Insert(elts[x].ShortValues[1], page);
                            }
                        }
                        else if (size == 5)
                        {
                            if (hasState)
                            {
                                controlProps.State = elts[x].ShortValues[4];
                                textKey = string.Format("{0}.{1}", elts[x].ShortValues[2], elts[x].ShortValues[3]);
                                if (this.oxeTextTable.ContainsKey(textKey))
                                    page.Text = this.oxeTextTable[textKey];
                                tc.TabPages.Insert(elts[x].ShortValues[1], page);
                            }
                        }
                    }
                    else if (child is ListViewOxe)
                    {
                        ListViewOxe luv = (ListViewOxe)child;
                        ListViewItem item = null;

                        bool hasState = controlProps.CtrlListViewProperties.HasState;
                        bool hasIcon = controlProps.CtrlListViewProperties.HasIcon;
                        bool hasCols = controlProps.CtrlListViewProperties.HasColumns;

                        // For list views, the layout depends on three definition flags: state,
                        // icon and columns. With an icon, the last short value is the image index.
                        if (hasState)
                        {
                            if (hasIcon)
                            {
                                switch (size)
                                {
                                    // With state and an icon, three values mean control, state,
                                    // image. The item is appended.
                                    case 3:
                                        item = AddListViewItem(ref luv, tmp, hasCols, -1, elts[x].ShortValues[1]);
                                        if (item != null)
                                            item.ImageIndex = elts[x].ShortValues[2];
                                        break;
                                    case 4:
                                        item = AddListViewItem(ref luv, tmp, hasCols, elts[x].ShortValues[1], elts[x].ShortValues[2]);
                                        if (item != null)
                                            item.ImageIndex = elts[x].ShortValues[3];
                                        break;
                                    // With five values, the fifth short value is never read. The
                                    // layout is control, position, state, image, as with four
                                    // values.
                                    case 5:
                                        item = AddListViewItem(ref luv, tmp, hasCols, elts[x].ShortValues[1], elts[x].ShortValues[2]);
                                        if (item != null)
                                            item.ImageIndex = elts[x].ShortValues[3];
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                switch (size)
                                {
                                    case 1:
                                        AddListViewItem(ref luv, tmp, hasCols, -1);
                                        break;
                                    case 2:
                                        // AddListViewItem takes its arguments as position first
                                        // and state last. Here -1 appends the item and the second
                                        // short value becomes its tag.
                                        AddListViewItem(ref luv, tmp, hasCols, -1, elts[x].ShortValues[1]);
                                        break;
                                    case 3:
                                        AddListViewItem(ref luv, tmp, hasCols, elts[x].ShortValues[1], elts[x].ShortValues[2]);
                                        break;
                                    case 4:
                                        // With state and no icon, four values are control, text
                                        // major, text minor, state. Five values add a position in
                                        // second place.
                                        textKey = string.Format("{0}.{1}", elts[x].ShortValues[1], elts[x].ShortValues[2]);
                                        if (this.oxeTextTable.ContainsKey(textKey))
                                            AddListViewItem(ref luv, this.oxeTextTable[textKey], hasCols, -1, elts[x].ShortValues[3]);
                                        break;
                                    case 5:
                                        textKey = string.Format("{0}.{1}", elts[x].ShortValues[2], elts[x].ShortValues[3]);
                                        if (this.oxeTextTable.ContainsKey(textKey))
                                            AddListViewItem(ref luv, this.oxeTextTable[textKey], hasCols, elts[x].ShortValues[1], elts[x].ShortValues[4]);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            if (hasIcon)
                            {
                                switch (size)
                                {
                                    case 1:
                                        AddListViewItem(ref luv, tmp, hasCols, -1);
                                        break;
                                    case 2:
                                        // Without state, an item that gets an icon has no tag,
                                        // because the shorter overload passes -1 as the state.
                                        item = AddListViewItem(ref luv, tmp, hasCols, -1);
                                        if (item != null)
                                            item.ImageIndex = elts[x].ShortValues[1];
                                        break;
                                    case 3:
                                        item = AddListViewItem(ref luv, tmp, hasCols, elts[x].ShortValues[1]);
                                        if (item != null)
                                            item.ImageIndex = elts[x].ShortValues[2];
                                        break;
                                    case 4:
                                        textKey = string.Format("{0}.{1}", elts[x].ShortValues[1], elts[x].ShortValues[2]);
                                        if (this.oxeTextTable.ContainsKey(textKey))
                                        {
                                            item = AddListViewItem(ref luv, this.oxeTextTable[textKey], hasCols, -1);
                                            if (item != null)
                                                item.ImageIndex = elts[x].ShortValues[3];
                                        }
                                        break;
                                    case 5:
                                        textKey = string.Format("{0}.{1}", elts[x].ShortValues[2], elts[x].ShortValues[3]);
                                        if (this.oxeTextTable.ContainsKey(textKey))
                                        {
                                            item = AddListViewItem(ref luv, this.oxeTextTable[textKey], hasCols, elts[x].ShortValues[1]);
                                            if (item != null)
                                                item.ImageIndex = elts[x].ShortValues[4];
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                switch (size)
                                {
                                    case 1:
                                        AddListViewItem(ref luv, tmp, hasCols, -1);
                                        break;
                                    case 2:
                                        // Without state and without an icon, a second short value
                                        // is an insert position.
                                        AddListViewItem(ref luv, tmp, hasCols, elts[x].ShortValues[1]);
                                        break;
                                    case 3:
                                        textKey = string.Format("{0}.{1}", elts[x].ShortValues[1], elts[x].ShortValues[2]);
                                        if (this.oxeTextTable.ContainsKey(textKey))
                                            AddListViewItem(ref luv, this.oxeTextTable[textKey], hasCols, -1);
                                        break;
                                    case 4:
                                        textKey = string.Format("{0}.{1}", elts[x].ShortValues[2], elts[x].ShortValues[3]);
                                        if (this.oxeTextTable.ContainsKey(textKey))
                                            AddListViewItem(ref luv, this.oxeTextTable[textKey], hasCols, elts[x].ShortValues[1]);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        // Columns are resized to their headers after every element, not once per
                        // batch. The cost grows with the batch length.
                        luv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                        
                    }
                }
            }
        }
        
        /// <summary>
        /// Method which is invoked to convert a textual value to a ListViewItem object into the ListViewOxe object.
        /// </summary>
        /// <param name="listView">The list view receiving the item.</param>
        /// <param name="text">The textual value, tab separated when the list view has columns.</param>
        /// <param name="hasColumns">Whether the list view has columns.</param>
        /// <param name="position">The position to insert the item at, or a negative value to append it.</param>
        /// <returns>The added item.</returns>
        private ListViewItem AddListViewItem(ref ListViewOxe listView, string text, bool hasColumns, int position)
        {
            // Passing -1 as the state leaves the item's Tag unset.
            return AddListViewItem(ref listView, text, hasColumns, position, -1);
        }

        /// <summary>
        /// Method which is invoked to convert a textual value to a ListViewItem object into the ListViewOxe object.
        /// </summary>
        /// <param name="listView">The list view receiving the item.</param>
        /// <param name="text">The textual value, tab separated when the list view has columns.</param>
        /// <param name="hasColumns">Whether the list view has columns.</param>
        /// <param name="position">The position to insert the item at, or a negative value to append it.</param>
        /// <param name="state">The state stored in the item's tag when not negative.</param>
        /// <returns>The added item.</returns>
        private ListViewItem AddListViewItem(ref ListViewOxe listView, string text, bool hasColumns, int position, int state)
        {
            try
            {
                TraceLog("AddStringValueToListView()::{0}:HasCols:{1}, Pos:{2}, State:{3}", text, hasColumns, position, state);
                ListViewItem item = null;
                if (!hasColumns)
                {
                    // A negative position appends the item. Any other value is used as an insert
                    // index and must not exceed the current item count.
                    item = position < 0 ? listView.Items.Add(text) : listView.Items.Insert(position, text);
                }
                else
                {
                    // Empty fields are removed from the split. An empty column therefore shifts
                    // the later values one column to the left, and a text made only of tabs adds
                    // no item at all.
                    string[] values = text.Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (values.Length > 0)
                    {
                        // The first field becomes the item text and the others become its sub
                        // items. For example, "A\tB\tC" gives item "A" with sub items "B" and "C".
                        item = position < 0 ? listView.Items.Add(values[0]) : listView.Items.Insert(position, values[0]);
                        if (values.Length > 1)
                        {
                            for (int x1 = 1; x1 < values.Length; x1++)
                                item.SubItems.Add(values[x1]);
                        }
                    }
                }

                // A negative state leaves the Tag untouched, so a state of zero is still stored.
                if (item != null && state >= 0)
                {
                    item.Tag = state;
                }

                // After each add, the inserted item is selected, or the first item when the new
                // one was appended. MultiSelect decides whether earlier selections stay.
                if (listView.Items.Count > 0)
                {
                    listView.Items[position >= 0 ? position : 0].Selected = true;
                }

                return item;
            }
            catch(Exception exc)
            {
                Trace.WriteLine(exc.ToString());
                return null;
            }
        }

        /// <summary>
        /// Method which is invoked to add a TreeNode object into the TreeView object.
        /// </summary>
        /// <param name="nodes">The node collection receiving the new node.</param>
        /// <param name="tvNode">The decoded node information.</param>
        /// <param name="text">The text of the node.</param>
        /// <param name="imageIndex">The image index of the node, ignored when negative.</param>
        private TreeNode AddTreeNode(TreeNodeCollection nodes, ref TVNode tvNode, string text, int imageIndex)
        {
            TreeNode node = nodes.Add(text);
            // The node Name must be the node Id as a string, because child nodes find their parent
            // by this key.
            node.Name = tvNode.Id.ToString();
            // The decoded node is kept in the Tag so later handlers can read its Id, state and
            // authorization.
            node.Tag = tvNode;
            // A negative image index keeps the tree view's default image.
            if (imageIndex >= 0)
            {
                node.ImageIndex = imageIndex;
                node.SelectedImageIndex = imageIndex;
            }
            // Every state other than Expanded collapses the node. A node added under a collapsed
            // parent stays hidden until that parent is expanded.
            if (tvNode.ExpandedState == TVNode.TreeNodeExpandedState.Expanded)
                node.Expand();
            else
                node.Collapse();

            return node;
        }

        /// <summary>
        /// Method which is used to find an existing control within the window. 
        /// The search is limited to the current forms' control and doesn't go any further.
        /// </summary>
        /// <param name="windowId">The window Id to look for.</param>
        /// <returns>The control with the specified Id.</returns>
        private ControlContainer FindControlContainer(int windowId)
        {
            // Only direct children of the form are searched. A container nested in another control
            // is never found, and the result is null.
            for (int x = 0; x < this.Controls.Count; x++)
            {
                Control c = this.Controls[x];
                if (c is ControlContainer)
                {
                    ControlContainer cc = (ControlContainer)c;
                    if (cc.WindowId == windowId)
                        return cc;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Method which is used to update the input parameters list before sending information back to the PBX.
        /// The list is organized as a dictionary with multiple sub-dictionary but using the same two keys.
        /// </summary>
        /// <param name="windowId">The Window Id which is used as a key for the Action dictionary.</param>
        /// <param name="controlId">The Control Id which is used as a key for the second dictionary included.</param>
        /// <param name="value">The value to set next to the key and to be sent to the PBX later on.</param>
        private void StoreActionIntValue(int windowId, int controlId, int value)
        {
            // The stored value always holds exactly one integer. Any earlier values of the control
            // are replaced, not added to.
            ActionInformation.ControlValue cv = new ActionInformation.ControlValue
            {
                ValueInt = new int[] { value }
            };
            StoreActionControlValue(windowId, controlId, cv);
        }
        
        /// <summary>
        /// Method which is used to update the input parameters list before sending information back to the PBX.
        /// The list is organized as a dictionary with multiple sub-dictionary but using the same two keys.
        /// </summary>
        /// <param name="windowId">The Window Id which is used as a key for the Action dictionary.</param>
        /// <param name="controlId">The Control Id which is used as a key for the second dictionary included.</param>
        /// <param name="value">The value to set next to the key and to be sent to the PBX later on.</param>
        private void StoreActionStringValue(int windowId, int controlId, string value)
        {
            ActionInformation.ControlValue cv = new ActionInformation.ControlValue
            {
                ValueString = value
            };
            StoreActionControlValue(windowId, controlId, cv);
        }

        /// <summary>
        /// Method which is used to mark whether a stored control value is to be sent to the PBX.
        /// The list is organized as a dictionary with multiple sub-dictionary but using the same two keys.
        /// Nothing is done when no value is stored for the control.
        /// </summary>
        /// <param name="windowId">The Window Id which is used as a key for the Action dictionary.</param>
        /// <param name="controlId">The Control Id which is used as a key for the second dictionary included.</param>
        /// <param name="sendToPbx">Whether the value is to be sent to the PBX later on.</param>
        private void SetControlSendToPbx(int windowId, int controlId, bool sendToPbx)
        {
            // An unknown window or control is a no-op. A value must be stored before it can be
            // flagged for sending.
            if (this.controlValues.ContainsKey(windowId))
            {
                bool isValid = this.controlValues[windowId].ContainsKey(controlId);
                if (!isValid)
                    return;
                this.controlValues[windowId][controlId].SendToPbx = sendToPbx;
            }
        }
        
        /// <summary>
        /// Method which is used to update the input parameters list before sending information back to the PBX.
        /// The list is organized as a dictionary with multiple sub-dictionary but using the same two keys.
        /// </summary>
        /// <param name="windowId">The Window Id which is used as a key for the Action dictionary.</param>
        /// <param name="values">The values to store, by Control Id.</param>
        private void StoreActionControlValues(int windowId, Dictionary<int, ActionInformation.ControlValue> values)
        {
            // Values are stored one at a time, so controls already stored for the window but
            // absent from the dictionary keep their values.
            foreach (KeyValuePair<int, ActionInformation.ControlValue> keyValue in values)
                StoreActionControlValue(windowId, keyValue.Key, keyValue.Value);
        }

        /// <summary>
        /// Method which is used to update the input parameters list before sending information back to the PBX.
        /// The list is organized as a dictionary with multiple sub-dictionary but using the same two keys.
        /// </summary>
        /// <param name="windowId">The Window Id which is used as a key for the Action dictionary.</param>
        /// <param name="controlId">The Control Id which is used as a key for the second dictionary included.</param>
        /// <param name="value">The structure key with both values (int and string) to set next to the key and to be sent to the PBX later on.</param>
        private void StoreActionControlValue(int windowId, int controlId, ActionInformation.ControlValue value)
        {
            TraceLog("UpdateActionControlValues():Window:{0}, ControlId:{1}, Count:{2}, ValueString:>{3}<", windowId, controlId, value.ValueInt.Length, value.ValueString);
            if (this.controlValues.ContainsKey(windowId))
            {
                // The whole ControlValue object is replaced, so flags set earlier on the old
                // value, such as SendToPbx, are not carried over.
                if (this.controlValues[windowId].ContainsKey(controlId))
                    this.controlValues[windowId][controlId] = value;
                else
                    this.controlValues[windowId].Add(controlId, value);
            }
            else
            {
                // The window entry is created on the first stored value of the window.
                Dictionary<int, ActionInformation.ControlValue>
                    newDictionary = new Dictionary<int, ActionInformation.ControlValue>();
                newDictionary.Add(controlId, value);
                this.controlValues.Add(windowId, newDictionary);
            }
        }

        /// <summary>
        /// Method which is used to get a specific script to execute.
        /// The control and Window Id are also used to Lookup each action to ensure the proper one is chosen.
        /// </summary>
        /// <param name="windowId">The Window Id to validate.</param>
        /// <param name="controlId">The Control Id to validate.</param>
        private List<OxeWindowDefinition.OxeWindowActionDefinition> GetWindowActions(int windowId, int controlId)
        {
            try
            {

            // This returns null, not an empty list, when the window is unknown, when it has no
            // actions, or when the lookup fails. Callers must check for null.
            if (this.windowInfos.ContainsKey(windowId))
            {
                List<OxeWindowDefinition.OxeWindowActionDefinition> actions = this.windowInfos[windowId].ControlContainer.WindowActions;
                if (actions != null && actions.Count > 0)
                {
                    // The first action value is the Id of the control that triggers the action.
                    // Actions keep their definition order.
                    return (from action in actions where action.ActionValues.Length > 0 && action.ActionValues[0] == controlId select action)
                        .ToList();
                }
            }

            }
            catch (Exception exception)
            {
                // Exceptions are logged, and the method then returns null.
                TraceLog(exception.ToString());
            }
            
            return null;
        }
        
        /// <summary>
        /// Method which is used to clean up some stuff, better do that before sending anything to the PBX.
        /// </summary>
        private void RemoveActionControlValues(int windowId)
        {
            TraceLog("RemoveActionControlValues()::{0}", windowId);
            // Removing an unknown window is a no-op.
            if (!this.controlValues.ContainsKey(windowId))
                return;
            // The whole window entry is dropped, unlike ClearActionControlValues, which keeps an
            // empty dictionary for the window.
            this.controlValues.Remove(windowId);
        }
        
        /// <summary>
        /// Method which is used to cleanup the control lists if the user decide to escape.
        /// </summary>
        private void RemoveActionControlValue(int windowId, int controlId)
        {
            TraceLog("RemoveActionControlValues()::{0}/{1}", windowId, controlId);
            // Removing a control that is not stored is a no-op.
            if (this.controlValues.ContainsKey(windowId) && this.controlValues[windowId].ContainsKey(controlId))
                this.controlValues[windowId].Remove(controlId);
        }
        
        /// <summary>
        /// Method which is used to clean up some stuff, better do that before closing, but it's not mendatory.
        /// </summary>
        private void ClearActionControlValues(int windowId)
        {
            TraceLog("ClearActionControlValues()::{0}", windowId);
            if (!this.controlValues.ContainsKey(windowId))
                return;
            
            // The window key stays with an empty dictionary, so later values are added to the
            // existing entry.
            this.controlValues[windowId].Clear();
        }
        
        /// <summary>
        /// Method to send the input controls information back to the PBX.
        /// </summary>
        /// <param name="action">The validated data part of the ABCA Command to get the Window Id.</param>
        private void SendActions(ActionInformation action)
        {
            TraceLog("SendActionsToPBX()::{0}", action);
            // Without a registered delegate, the action is dropped without notice.
            if (this.actionDelegate == null)
                return;
            // The delegate is called synchronously on the calling thread, with this dialog as the
            // sender.
            this.actionDelegate(this, action);
        }

        /// <summary>
        /// Method which is used to apply the window actions bound to a control.
        /// </summary>
        /// <param name="windowId">The Window Id.</param>
        /// <param name="controlId">The Id of the control the actions are bound to.</param>
        /// <param name="value">The value handed to the actions.</param>
        private void SendActionsToControls(int windowId, int controlId, int value)
        {
            if (!this.windowInfos.ContainsKey(windowId))
                return;
            // A window without a definition, or without actions, ignores the value.
            if (this.windowInfos[windowId].ControlContainer.WindowActions == null || this.windowInfos[windowId].ControlContainer.WindowActions.Count <= 0 )
                return;
            for (int y = 0; y < windowInfos[windowId].ControlContainer.WindowActions.Count; y++)
            {
                // Only actions whose first value is the changed control run. Several actions may
                // match, and they run in definition order. Actions without values name no control.
                if (windowInfos[windowId].ControlContainer.WindowActions[y].ActionValues.Length == 0)
                    continue;
                int firstControlId = windowInfos[windowId].ControlContainer.WindowActions[y].ActionValues[0];
                if (firstControlId != controlId)
                    continue;

                string t = string.Format("SendActionsToControls()::WndId:{0}, FirstControlId:{1}, Action:{2}, ActionValues:", windowId, firstControlId,
                    windowInfos[windowId].ControlContainer.WindowActions[y].ActionType);
                foreach (int i in windowInfos[windowId].ControlContainer.WindowActions[y].ActionValues)
                {
                    t += string.Format(" [{0}]", i);
                }
                TraceLog(t);

                // Every matching action receives the whole value array, including the triggering
                // control Id at index 0.
                switch (windowInfos[windowId].ControlContainer.WindowActions[y].ActionType)
                {
                    case T_EXT_ACTION.EXT_ACTION_CHANGE_ATTRIB:
                        UpdateControlAttributes(windowId, value, windowInfos[windowId].ControlContainer.WindowActions[y].ActionValues);
                        break;
                    case T_EXT_ACTION.EXT_ACTION_CHANGE_FORMAT:
                        ChangeFormat(windowId, value, windowInfos[windowId].ControlContainer.WindowActions[y].ActionValues);
                        break;
                    case T_EXT_ACTION.EXT_ACTION_CHANGE_TEXT:
                        ChangeText(windowId, value, windowInfos[windowId].ControlContainer.WindowActions[y].ActionValues);
                        break;
                    // Format checks, send rules and spin updates have no effect on the controls
                    // here.
                    case T_EXT_ACTION.EXT_ACTION_CHECK_EDIT_FORMAT:
                        break;
                    // The default button action does not use the value.
                    case T_EXT_ACTION.EXT_ACTION_DEFAULT_PUSHBUTTON:
                        ChangeDefaultButton(windowId, windowInfos[windowId].ControlContainer.WindowActions[y].ActionValues);
                        break;
                    case T_EXT_ACTION.EXT_ACTION_SEND_ELT_ALWAYS:
                        break;
                    case T_EXT_ACTION.EXT_ACTION_SEND_ELT_IF_MODIF:
                        break;
                    case T_EXT_ACTION.EXT_ACTION_SPIN_UPDATE:
                        break;
                }
            }
        }

        #endregion
    }
}

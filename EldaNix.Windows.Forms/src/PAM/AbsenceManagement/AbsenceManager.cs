/*
 * Provides a panel for recording one absence for a set of users. The host fills the absence-type
 * combo, the out and return action combos and the user list, and the panel reports selections and
 * the final request back through four events. The private lists are the source of what is shown:
 * each combo and the user panel is rebuilt from its list after every change. Set Absence gathers
 * all fields into CreateAbsenceEventArgs and raises OnCreateAbsence, then clears the fields or
 * closes the hosting Form as the handler asks. Checking Continues hides the return date, time and
 * action, while the return destination follows its own flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Interfaces;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace EldaNix.Windows.Forms.PAM.AbsenceManagement
{
    public class AbsenceManager : UserControl, IPage
    {
        /// <summary>
        /// Users added through AddUsers; each one becomes a CheckBoxItem in ipUsers with the
        /// ListInfoBase in its Tag, and the remove button uses that Tag to find the entry here.
        /// </summary>
        private List<ListInfoBase> users = null;
        /// <summary>
        /// Backing lists for the three combos; each combo is refilled from its whole list, so it
        /// shows everything added since the last Clear call.
        /// </summary>
        private List<DropDownItem> absenceListItems = null;
        private List<DropDownItem> outActions = null;
        private List<DropDownItem> returnActions = null;


        /// <summary>
        /// Default caption reported through IPage.Title; the host may replace it.
        /// </summary>
        private string title = "Absence Management";
        private bool isActive = false;
        private IPageContainer pageContainer = null;

        /// <summary>
        /// Set only through ReturnDestinationVisible and reapplied whenever Continues changes, so
        /// the return destination box keeps the host's choice.
        /// </summary>
        private bool returningDestinationActivated = false;
        private bool isEditMode = false;

        #region Events
        /// <summary>
        /// Each event is checked for a handler before it is raised, so none of them fires when
        /// nothing is attached.
        /// </summary>
        public event AbsenceTypeChanged OnAbsenceTypeChanged = null;
        public event CreateAbsence OnCreateAbsence = null;
        public event SearchForUsers OnSearchForUsers = null;
        public event AbsenceActionChanged OnAbsenceActionChanged = null;
        #endregion

        public AbsenceManager()
        {
            // Creates every child control; all other members work on these controls, so it must
            // run before anything else touches them.
            InitializeComponent();

            users = new List<ListInfoBase>(5);
            absenceListItems = new List<DropDownItem>(10);
            outActions = new List<DropDownItem>(5);
            returnActions = new List<DropDownItem>(5);

        }

        /// <summary>
        /// Items accumulate across calls. The combo is cleared and refilled from the whole list, so
        /// it always mirrors absenceListItems without duplicates.
        /// </summary>
        public void AddAbsenceListItems(DropDownItem[] items)
        {
            absenceListItems.AddRange(items);

            drpAbsenceTypes.Items.Clear();

            // Layout is suspended only around the refill; ResumeLayout(true) then runs one layout
            // pass for all added items.
            drpAbsenceTypes.SuspendLayout();
            drpAbsenceTypes.Items.AddRange(absenceListItems.ToArray());
            drpAbsenceTypes.ResumeLayout(true);
        }

        /// <summary>
        /// Empties both the backing list and the combo, so a later AddAbsenceListItems starts from
        /// nothing.
        /// </summary>
        public void ClearAbsenceListItems()
        {
            absenceListItems.Clear();
            drpAbsenceTypes.Items.Clear();
        }

        /// <summary>
        /// Any target other than OutContainer goes to the return combo. As with absence types,
        /// items accumulate and the combo is refilled from the whole list.
        /// </summary>
        public void AddActionItems(DropDownItem[] items, ActionContainers target)
        {
            if (target == ActionContainers.OutContainer)
            {
                outActions.AddRange(items);
                drpOutAction.Items.Clear();
                drpOutAction.Items.AddRange(outActions.ToArray());
            }
            else
            {
                returnActions.AddRange(items);
                drpReturnAction.Items.Clear();
                drpReturnAction.Items.AddRange(returnActions.ToArray());
            }
        }

        /// <summary>
        /// Same routing as AddActionItems: OutContainer clears the out list and combo, and any
        /// other value clears the return ones.
        /// </summary>
        public void ClearActionItems(ActionContainers target)
        {
            if (target == ActionContainers.OutContainer)
            {
                outActions.Clear();
                drpOutAction.Items.Clear();
            }
            else
            {
                returnActions.Clear();
                drpReturnAction.Items.Clear();
            }
        }

        /// <summary>
        /// Appends rather than replaces; call ClearUsersList first to start over.
        /// </summary>
        public void AddUsers(ListInfoBase[] usersInfo)
        {
            users.AddRange(usersInfo);

            // The panel is rebuilt from the whole list, so adding 3 users to 2 existing ones
            // redraws all 5 items.
            UpdateUsersList();
        }

        public void ClearUsersList()
        {
            users.Clear();

            ipUsers.Items.Clear();
        }

        /// <summary>
        /// Rebuilds every item from users, so all checks are reset to unchecked whenever users are
        /// added.
        /// </summary>
        private void UpdateUsersList()
        {
            ipUsers.SuspendLayout();
            ipUsers.Items.Clear();

            // Items are added in list order, so the panel shows users top to bottom in the order
            // they were added.
            for (int i = 0; i < users.Count; i++)
            {
                CheckBoxItem checkBoxItem = new CheckBoxItem(users[i].Text, users[i].Text);

                // Store current user item to easily remove later
                // if so desired. Using tag is more straight
                // forward for this case.
                checkBoxItem.Tag = users[i];

                // Apply style
                checkBoxItem.Stretch = true;
                checkBoxItem.Orientation = eOrientation.Horizontal;
                checkBoxItem.Checked = false;
                checkBoxItem.CheckBoxStyle = eCheckBoxStyle.CheckBox;
                checkBoxItem.CheckBoxPosition = eCheckBoxPosition.Left;

                ipUsers.Items.Add(checkBoxItem);
            }

            // RecalcLayout after ResumeLayout makes the item panel measure the new items; the
            // remove path and OnClearFields also call it after changing Items.
            ipUsers.ResumeLayout(true);
            ipUsers.RecalcLayout();
        }

        #region IPage Interface.
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        /// <summary>
        /// Always null; assignments are ignored.
        /// </summary>
        public Image Icon
        {
            get { return null; }
            set {  }
        }

        public IPageContainer PageContainer
        {
            get { return pageContainer; }
            set { pageContainer = value; }
        }

        /// <summary>
        /// Read-only; only Activated and DeActivated change it.
        /// </summary>
        public bool IsActive
        {
            get { return this.isActive; }
        }

        public void Activated()
        {
            // The flag is set whether or not the host called BeginActivate and EndActivate first.
            this.isActive = true;

            this.Focus();
        }

        /// <summary>
        /// The host must pair each Begin call with its End call, or layout stays suspended.
        /// </summary>
        public void BeginActivate()
        {
            this.SuspendLayout();
        }

        public void EndActivate()
        {
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Same pairing rule as BeginActivate: EndDeActivate must follow, or layout stays
        /// suspended.
        /// </summary>
        public void BeginDeActivate()
        {
            this.SuspendLayout();
        }

        public void EndDeActivate()
        {
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Only clears the flag; focus and visibility are left as they are.
        /// </summary>
        public void DeActivated()
        {
            this.isActive = false;
        }
        #endregion

        #region Control Event For Returning results.
        /// <summary>
        /// Only acts when hosted directly in a Form. DialogResult is set before Close so a
        /// ShowDialog caller sees Cancel.
        /// </summary>
        private void OnCancelDialog(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                if (this.Parent is Form)
                {
                    ((Form)this.Parent).DialogResult = DialogResult.Cancel;
                    ((Form)this.Parent).Close();
                }
            }
        }

        /// <summary>
        /// Wired to both action combos. The item is null when the selection is cleared to -1, and
        /// any combo other than drpReturnAction is reported as OutContainer.
        /// </summary>
        private void OnAbsenceActionIndexChanged(object sender, EventArgs e)
        {
            // Without a handler nothing is read or cast, so selection changes have no other effect
            // here.
            if (sender == null || this.OnAbsenceActionChanged == null)
                return;

            ComboBoxEx send = (ComboBoxEx)sender;
            // The cast works because these combos are filled only with DropDownItem arrays through
            // AddActionItems.
            DropDownItem item = (DropDownItem)send.SelectedItem;

            ActionContainers containerType = ActionContainers.OutContainer;
            if (send == drpReturnAction)
                containerType = ActionContainers.ReturnContainer;

            this.OnAbsenceActionChanged(this, new AbsenceActionChangedEventArgs(item, containerType));
        }

        private void OnContinuesChanged(object sender, EventArgs e)
        {
            // Checked means the absence has no set return, so the four return controls are hidden;
            // unchecking shows them again.
            bool show = !chkContinues.Checked;
            txtReturnTime.Visible = drpReturnAction.Visible = imgReturnIcon.Visible = dtpReturnDate.Visible = show;

            // The return destination ignores the checkbox and follows only the flag set through
            // ReturnDestinationVisible.
            txtReturnDestination.Visible = returningDestinationActivated;
        }

        private void OnAbsenceIndexChanged(object sender, EventArgs e)
        {
            // A null selection means the list was cleared to -1, so no event is raised.
            if (this.OnAbsenceTypeChanged == null || this.drpAbsenceTypes.SelectedItem == null)
                return;

            // The cast works because drpAbsenceTypes is filled only through AddAbsenceListItems.
            DropDownItem item = (DropDownItem)this.drpAbsenceTypes.SelectedItem;
            AbsenceItemChangeEventArgs args = new AbsenceItemChangeEventArgs(item);

            OnAbsenceTypeChanged(this, args);
            // The host sets Cancel to keep focus from moving on to the out date.
            if (args.Cancel)
                return;

            dtpOutDate.Focus();
        }

        /// <summary>
        /// Does nothing when no handler is attached. Dates go out as date-only values and times as
        /// the raw trimmed text, unparsed, and the return fields are read even while Continues
        /// hides them.
        /// </summary>
        private void OnAddAbsence(object sender, EventArgs e)
        {
            if (this.OnCreateAbsence == null)
                return;

            CreateAbsenceEventArgs args = new CreateAbsenceEventArgs();

            // Selections that are empty go to the handler as null; no field is checked before the
            // event is raised.
            args.AbsenceItem = (DropDownItem)drpAbsenceTypes.SelectedItem;
            args.Continues = chkContinues.Checked;
            args.ExtraInfo = txtExtraInfo.Text.Trim();
            args.OutAction = (DropDownItem)drpOutAction.SelectedItem;
            args.OutDate = OutDate;
            args.OutTime = txtOutTime.Text.Trim();
            args.OutDestination = txtOutDestination.Text.Trim();
            args.ReturnAction = (DropDownItem)drpReturnAction.SelectedItem;
            args.ReturnDate = ReturnDate;
            args.ReturnTime = txtReturnTime.Text.Trim();
            args.ReturnDestination = txtReturnDestination.Text.Trim();
            // ToArray copies the list, so a handler that changes args.Users does not change the
            // panel's users.
            args.Users = users.ToArray();


            // The handler runs synchronously; ClearFields and CloseControl are read after it
            // returns, so it must set them before it returns.
            this.OnCreateAbsence(this, args);


            // Clearing runs before the close check, so a handler may ask for both.
            if (args.ClearFields)
                OnClearFields(this, EventArgs.Empty);

            // Closes only a direct Form parent and does not set DialogResult, unlike
            // OnCancelDialog.
            if (args.CloseControl)
            {
                if (this.Parent != null)
                {
                    if (this.Parent is Form)
                    {
                        ((Form)this.Parent).Close();
                    }
                }
            }

        }

        private void OnAddRemoveUsers(object sender, EventArgs e)
        {
            // Shared by both user buttons; any sender other than btnAddUser is treated as remove.
            // Adding is left to the host, which is expected to answer OnSearchForUsers by calling
            // AddUsers.
            if (sender == btnAddUser)
            {
                if (this.OnSearchForUsers != null)
                    this.OnSearchForUsers(this, EventArgs.Empty);
            }
            else
            {
                // Checked items are collected first and removed after the loop, because the item
                // collection cannot change while it is being enumerated.
                List<BaseItem> removeList = new List<BaseItem>(5);
                
                foreach (BaseItem item in ipUsers.Items)
                {
                    // Only CheckBoxItem entries carry a check; any other item type in the panel is
                    // skipped.
                    if (!(item is CheckBoxItem)) continue;

                    CheckBoxItem cbItem = (CheckBoxItem)item;
                    if (cbItem.Checked)
                    {
                        // Remove from users list
                        if (item.Tag != null)
                            users.Remove((ListInfoBase)item.Tag);

                        removeList.Add(cbItem);
                    }
                }

                // RemoveRange is skipped when nothing is checked, but the layout is still
                // recalculated.
                if (removeList.Count > 0)
                    ipUsers.Items.RemoveRange(removeList.ToArray());

                ipUsers.RecalcLayout();

            }
        }

        private void OnClearFields(object sender, EventArgs e)
        {
            // One timestamp feeds all four date and time fields, so out and return start at the
            // same moment.
            DateTime now = DateTime.Now;
            dtpOutDate.Value = now;
            // Uses the current culture's short time format, for example "14:05" or "2:05 PM".
            txtOutTime.Text = now.ToShortTimeString();
            dtpReturnDate.Value = now;
            txtReturnTime.Text = now.ToShortTimeString();
            // Setting SelectedIndex to -1 raises SelectedIndexChanged. The absence handler stops
            // on the null item, but the action handler still raises OnAbsenceActionChanged with a
            // null item.
            drpAbsenceTypes.SelectedIndex = -1;
            drpOutAction.SelectedIndex = drpReturnAction.SelectedIndex = -1;
            txtExtraInfo.Text = txtOutDestination.Text = txtReturnDestination.Text = "";
            // Goes through the Continues setter, so clearing the checkbox also shows the return
            // controls again.
            Continues = false;
            // Users are dropped too, so a cleared panel has no users until the host adds them
            // again.
            users.Clear();
            ipUsers.Items.Clear();
            ipUsers.RecalcLayout();

            drpAbsenceTypes.Focus();
        }
        #endregion

        /// <summary>
        /// Redirects focus to the absence type combo, so Activated lands there.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
 	         base.OnGotFocus(e);

            drpAbsenceTypes.Focus();
        }

        /// <summary>
        /// Makes Escape trigger btnCancel when the parent is a Form.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
 	        // Runs on every reparenting; only a direct Form parent gets btnCancel as its
 	        // CancelButton, and inside any other container Escape is not wired here.
 	        base.OnParentChanged(e);

            if (this.Parent != null)
            {
                if (this.Parent is Form)
                {
                    ((Form)this.Parent).CancelButton = this.btnCancel;
                }
            }
        }
        
        #region Properties
        public bool Continues
        {
            get { return chkContinues.Checked; }
            // Setting Checked can also raise CheckedChanged, which repeats the same visibility
            // logic, so both paths must stay identical.
            set 
            { 
                chkContinues.Checked = value;

                bool show = !value;
                txtReturnTime.Visible = drpReturnAction.Visible = imgReturnIcon.Visible = dtpReturnDate.Visible = show;

                txtReturnDestination.Visible = returningDestinationActivated;
            }
        }

        /// <summary>
        /// Setting a different item changes the selection, which raises OnAbsenceTypeChanged
        /// through OnAbsenceIndexChanged and may move focus to the out date.
        /// </summary>
        public DropDownItem SelectedAbsenceItem
        {
            get { return (DropDownItem)drpAbsenceTypes.SelectedItem; }
            set { drpAbsenceTypes.SelectedItem = value; }
        }

        /// <summary>
        /// A change raises OnAbsenceActionChanged with OutContainer through the shared combo
        /// handler.
        /// </summary>
        public DropDownItem SelectedOutAction
        {
            get { return (DropDownItem)drpOutAction.SelectedItem; }
            set { drpOutAction.SelectedItem = value; }
        }

        /// <summary>
        /// A change raises OnAbsenceActionChanged with ReturnContainer through the shared combo
        /// handler.
        /// </summary>
        public DropDownItem SelectedReturnAction
        {
            get { return (DropDownItem)drpReturnAction.SelectedItem; }
            set { drpReturnAction.SelectedItem = value; }
        }

        /// <summary>
        /// Stores and returns only the date part; a value at 14:30 comes back as midnight of that
        /// day.
        /// </summary>
        public DateTime OutDate
        {
            get { return this.dtpOutDate.Value.Date; }
            set { dtpOutDate.Value = value.Date; }
        }

        /// <summary>
        /// Free text with no parsing; the getter trims but the setter stores the value as given, so
        /// " 9:00 " reads back as "9:00".
        /// </summary>
        public string OutTime
        {
            get { return this.txtOutTime.Text.Trim(); }
            set { txtOutTime.Text = value; }
        }

        /// <summary>
        /// Same date-only rule as OutDate: the time part is dropped on both get and set.
        /// </summary>
        public DateTime ReturnDate
        {
            get { return dtpReturnDate.Value.Date; }
            set { dtpReturnDate.Value = value.Date; }
        }

        public string ReturnTime
        {
            get { return txtReturnTime.Text.Trim(); }
            set { txtReturnTime.Text = value; }
        }

        /// <summary>
        /// The setter trims the value, so it must not be null.
        /// </summary>
        public string OutDestination
        {
            get { return txtOutDestination.Text.Trim(); }
            set { txtOutDestination.Text = value.Trim(); }
        }

        /// <summary>
        /// The setter trims the value, so it must not be null.
        /// </summary>
        public string ReturnDestination
        {
            get { return this.txtReturnDestination.Text.Trim(); }
            set { this.txtReturnDestination.Text = value.Trim(); }
        }

        /// <summary>
        /// No flag is kept here because Continues never changes the out destination box.
        /// </summary>
        public bool OutDestinationVisible
        {
            get { return txtOutDestination.Visible; }
            set { txtOutDestination.Visible = value; }
        }

        public bool ReturnDestinationVisible
        {
            get { return txtReturnDestination.Visible; }
            set 
            { 
                txtReturnDestination.Visible = value;
                // Remembered so that toggling Continues does not override this choice.
                returningDestinationActivated = value;
            }
        }

        /// <summary>
        /// Multiline free text; the getter trims it, so trailing blank lines are not returned.
        /// </summary>
        public string ExtraInfo
        {
            get { return txtExtraInfo.Text.Trim(); }
            set { txtExtraInfo.Text = value; }
        }

        /// <summary>
        /// Returns the live list. Changes made through it are not shown in ipUsers until
        /// UpdateUsersList runs, so use AddUsers and ClearUsersList instead.
        /// </summary>
        public List<ListInfoBase> Users
        {
            get { return this.users; }
        }

        /// <summary>
        /// Edit mode hides the add and remove user buttons.
        /// </summary>
        public bool EditModeActive
        {
            get { return isEditMode; }
            set 
            { 
                isEditMode = value;
                pUserActions.Visible = !isEditMode;
            }
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // components stays null in the code shown, so the child controls are released by
            // base.Dispose through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the user panel with its button strip docks right behind a splitter,
        /// and pMain fills the rest with the form fields. It also wires the handlers: both action
        /// combos share one handler, and both user buttons share another.
        /// </summary>
        private void InitializeComponent()
        {
            this.pRight = new System.Windows.Forms.Panel();
            this.ipUsers = new DevComponents.DotNetBar.ItemPanel();
            this.pUserActions = new PanelEx();
            this.btnRemoveUser = new System.Windows.Forms.Button();
            this.btnAddUser = new System.Windows.Forms.Button();
            this.spRight = new System.Windows.Forms.Splitter();
            this.pMain = new System.Windows.Forms.Panel();
            this.txtReturnDestination = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtOutDestination = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.drpReturnAction = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.drpOutAction = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.txtExtraInfo = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.chkContinues = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.imgReturnIcon = new System.Windows.Forms.PictureBox();
            this.imgOutIcon = new System.Windows.Forms.PictureBox();
            this.dtpReturnDate = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.dtpOutDate = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.lblAbsenceTypeTitle = new DevComponents.DotNetBar.LabelX();
            this.drpAbsenceTypes = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.btnClear = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnSetAbsence = new DevComponents.DotNetBar.ButtonX();
            this.txtOutTime = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtReturnTime = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.pRight.SuspendLayout();
            this.pUserActions.SuspendLayout();
            this.pMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgReturnIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgOutIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpReturnDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpOutDate)).BeginInit();
            this.SuspendLayout();
            // 
            // pRight
            // 
            this.pRight.Controls.Add(this.ipUsers);
            this.pRight.Controls.Add(this.pUserActions);
            this.pRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pRight.Location = new System.Drawing.Point(445, 0);
            this.pRight.Name = "pRight";
            this.pRight.Size = new System.Drawing.Size(159, 250);
            this.pRight.TabIndex = 1;
            // 
            // ipUsers
            // 
            this.ipUsers.AutoScroll = true;
            this.ipUsers.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.ipUsers.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipUsers.BackgroundStyle.BorderBottomWidth = 1;
            this.ipUsers.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.ipUsers.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipUsers.BackgroundStyle.BorderLeftWidth = 1;
            this.ipUsers.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipUsers.BackgroundStyle.BorderRightWidth = 1;
            this.ipUsers.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipUsers.BackgroundStyle.BorderTopWidth = 1;
            this.ipUsers.BackgroundStyle.PaddingBottom = 1;
            this.ipUsers.BackgroundStyle.PaddingLeft = 1;
            this.ipUsers.BackgroundStyle.PaddingRight = 1;
            this.ipUsers.BackgroundStyle.PaddingTop = 1;
            this.ipUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ipUsers.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ipUsers.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ipUsers.Location = new System.Drawing.Point(0, 0);
            this.ipUsers.Name = "ipUsers";
            this.ipUsers.Size = new System.Drawing.Size(159, 220);
            this.ipUsers.TabIndex = 0;
            this.ipUsers.Text = "itemPanel1";
            // 
            // pUserActions
            // 
            this.pUserActions.BackColor = System.Drawing.Color.White;
            this.pUserActions.Controls.Add(this.btnRemoveUser);
            this.pUserActions.Controls.Add(this.btnAddUser);
            this.pUserActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pUserActions.ForeColor = System.Drawing.Color.Black;
            this.pUserActions.Location = new System.Drawing.Point(0, 220);
            this.pUserActions.Name = "pUserActions";
            this.pUserActions.Padding = new System.Windows.Forms.Padding(10);
            this.pUserActions.Size = new System.Drawing.Size(159, 30);
            this.pUserActions.SupportsTransparency = true;
            this.pUserActions.TabIndex = 1;
            // 
            // btnRemoveUser
            // 
            this.btnRemoveUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveUser.BackColor = System.Drawing.Color.Transparent;
            this.btnRemoveUser.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRemoveUser.FlatAppearance.BorderSize = 0;
            this.btnRemoveUser.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightSteelBlue;
            this.btnRemoveUser.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRemoveUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveUser.Image = CallControls.edit_remove;
            this.btnRemoveUser.Location = new System.Drawing.Point(103, 3);
            this.btnRemoveUser.Name = "btnRemoveUser";
            this.btnRemoveUser.Size = new System.Drawing.Size(22, 22);
            this.btnRemoveUser.TabIndex = 1;
            this.btnRemoveUser.UseVisualStyleBackColor = false;
            this.btnRemoveUser.Click += new System.EventHandler(this.OnAddRemoveUsers);
            // 
            // btnAddUser
            // 
            this.btnAddUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddUser.BackColor = System.Drawing.Color.Transparent;
            this.btnAddUser.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddUser.FlatAppearance.BorderSize = 0;
            this.btnAddUser.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightSteelBlue;
            this.btnAddUser.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddUser.Image = CallControls.edit_add;
            this.btnAddUser.Location = new System.Drawing.Point(131, 3);
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Size = new System.Drawing.Size(22, 22);
            this.btnAddUser.TabIndex = 0;
            this.btnAddUser.UseVisualStyleBackColor = false;
            this.btnAddUser.Click += new System.EventHandler(this.OnAddRemoveUsers);
            // 
            // spRight
            // 
            this.spRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.spRight.Location = new System.Drawing.Point(441, 0);
            this.spRight.Name = "spRight";
            this.spRight.Size = new System.Drawing.Size(4, 250);
            this.spRight.TabIndex = 2;
            this.spRight.TabStop = false;
            // 
            // pMain
            // 
            this.pMain.Controls.Add(this.txtReturnTime);
            this.pMain.Controls.Add(this.txtOutTime);
            this.pMain.Controls.Add(this.txtReturnDestination);
            this.pMain.Controls.Add(this.txtOutDestination);
            this.pMain.Controls.Add(this.drpReturnAction);
            this.pMain.Controls.Add(this.drpOutAction);
            this.pMain.Controls.Add(this.txtExtraInfo);
            this.pMain.Controls.Add(this.chkContinues);
            this.pMain.Controls.Add(this.imgReturnIcon);
            this.pMain.Controls.Add(this.imgOutIcon);
            this.pMain.Controls.Add(this.dtpReturnDate);
            this.pMain.Controls.Add(this.dtpOutDate);
            this.pMain.Controls.Add(this.lblAbsenceTypeTitle);
            this.pMain.Controls.Add(this.drpAbsenceTypes);
            this.pMain.Controls.Add(this.btnClear);
            this.pMain.Controls.Add(this.btnCancel);
            this.pMain.Controls.Add(this.btnSetAbsence);
            this.pMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pMain.Location = new System.Drawing.Point(0, 0);
            this.pMain.Name = "pMain";
            this.pMain.Size = new System.Drawing.Size(441, 250);
            this.pMain.TabIndex = 3;
            // 
            // txtReturnDestination
            // 
            this.txtReturnDestination.Border.Class = "TextBoxBorder";
            this.txtReturnDestination.Location = new System.Drawing.Point(347, 88);
            this.txtReturnDestination.Name = "txtReturnDestination";
            this.txtReturnDestination.Size = new System.Drawing.Size(88, 20);
            this.txtReturnDestination.TabIndex = 8;
            this.txtReturnDestination.Visible = false;
            // 
            // txtOutDestination
            // 
            this.txtOutDestination.Border.Class = "TextBoxBorder";
            this.txtOutDestination.Location = new System.Drawing.Point(347, 62);
            this.txtOutDestination.Name = "txtOutDestination";
            this.txtOutDestination.Size = new System.Drawing.Size(88, 20);
            this.txtOutDestination.TabIndex = 4;
            this.txtOutDestination.Visible = false;
            // 
            // drpReturnAction
            // 
            this.drpReturnAction.DisplayMember = "Text";
            this.drpReturnAction.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.drpReturnAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpReturnAction.FormattingEnabled = true;
            this.drpReturnAction.ItemHeight = 14;
            this.drpReturnAction.Location = new System.Drawing.Point(213, 88);
            this.drpReturnAction.Name = "drpReturnAction";
            this.drpReturnAction.Size = new System.Drawing.Size(130, 20);
            this.drpReturnAction.TabIndex = 7;
            this.drpReturnAction.SelectedIndexChanged += new System.EventHandler(this.OnAbsenceActionIndexChanged);
            // 
            // drpOutAction
            // 
            this.drpOutAction.DisplayMember = "Text";
            this.drpOutAction.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.drpOutAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpOutAction.FormattingEnabled = true;
            this.drpOutAction.ItemHeight = 14;
            this.drpOutAction.Location = new System.Drawing.Point(213, 62);
            this.drpOutAction.Name = "drpOutAction";
            this.drpOutAction.Size = new System.Drawing.Size(130, 20);
            this.drpOutAction.TabIndex = 3;
            this.drpOutAction.SelectedIndexChanged += new System.EventHandler(this.OnAbsenceActionIndexChanged);
            // 
            // txtExtraInfo
            // 
            this.txtExtraInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExtraInfo.Border.Class = "TextBoxBorder";
            this.txtExtraInfo.Location = new System.Drawing.Point(7, 142);
            this.txtExtraInfo.Multiline = true;
            this.txtExtraInfo.Name = "txtExtraInfo";
            this.txtExtraInfo.Size = new System.Drawing.Size(428, 71);
            this.txtExtraInfo.TabIndex = 10;
            // 
            // chkContinues
            // 
            this.chkContinues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chkContinues.Location = new System.Drawing.Point(7, 114);
            this.chkContinues.Name = "chkContinues";
            this.chkContinues.Size = new System.Drawing.Size(428, 23);
            this.chkContinues.TabIndex = 9;
            this.chkContinues.Text = "&Continues";
            this.chkContinues.CheckedChanged += new System.EventHandler(this.OnContinuesChanged);
            // 
            // imgReturnIcon
            // 
            this.imgReturnIcon.Image = CallControls.greenled;
            this.imgReturnIcon.Location = new System.Drawing.Point(7, 90);
            this.imgReturnIcon.Name = "imgReturnIcon";
            this.imgReturnIcon.Size = new System.Drawing.Size(16, 15);
            this.imgReturnIcon.TabIndex = 7;
            this.imgReturnIcon.TabStop = false;
            // 
            // imgOutIcon
            // 
            this.imgOutIcon.Image = CallControls.VIP_call_Red;
            this.imgOutIcon.Location = new System.Drawing.Point(7, 65);
            this.imgOutIcon.Name = "imgOutIcon";
            this.imgOutIcon.Size = new System.Drawing.Size(16, 15);
            this.imgOutIcon.TabIndex = 7;
            this.imgOutIcon.TabStop = false;
            // 
            // dtpReturnDate
            // 
            this.dtpReturnDate.BackgroundStyle.Class = "DateTimeInputBackground";
            this.dtpReturnDate.ButtonDropDown.Visible = true;
            this.dtpReturnDate.CustomFormat = "f";
            this.dtpReturnDate.Location = new System.Drawing.Point(28, 88);
            this.dtpReturnDate.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.dtpReturnDate.MonthCalendar.ClearButtonVisible = true;
            this.dtpReturnDate.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.dtpReturnDate.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.dtpReturnDate.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.dtpReturnDate.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.dtpReturnDate.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.dtpReturnDate.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.dtpReturnDate.MonthCalendar.DisplayMonth = new System.DateTime(2008, 4, 1, 0, 0, 0, 0);
            this.dtpReturnDate.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.dtpReturnDate.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.dtpReturnDate.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.dtpReturnDate.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.dtpReturnDate.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.dtpReturnDate.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.dtpReturnDate.MonthCalendar.TodayButtonVisible = true;
            this.dtpReturnDate.Name = "dtpReturnDate";
            this.dtpReturnDate.Size = new System.Drawing.Size(93, 20);
            this.dtpReturnDate.TabIndex = 5;
            this.dtpReturnDate.Value = new System.DateTime(2008, 4, 15, 14, 41, 30, 0);
            // 
            // dtpOutDate
            // 
            this.dtpOutDate.BackgroundStyle.Class = "DateTimeInputBackground";
            this.dtpOutDate.ButtonDropDown.Visible = true;
            this.dtpOutDate.CustomFormat = "d t";
            this.dtpOutDate.Location = new System.Drawing.Point(28, 62);
            this.dtpOutDate.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.dtpOutDate.MonthCalendar.ClearButtonVisible = true;
            this.dtpOutDate.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.dtpOutDate.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.dtpOutDate.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.dtpOutDate.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.dtpOutDate.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.dtpOutDate.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.dtpOutDate.MonthCalendar.DisplayMonth = new System.DateTime(2008, 4, 1, 0, 0, 0, 0);
            this.dtpOutDate.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.dtpOutDate.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.dtpOutDate.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.dtpOutDate.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.dtpOutDate.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.dtpOutDate.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.dtpOutDate.MonthCalendar.TodayButtonVisible = true;
            this.dtpOutDate.Name = "dtpOutDate";
            this.dtpOutDate.Size = new System.Drawing.Size(93, 20);
            this.dtpOutDate.TabIndex = 1;
            this.dtpOutDate.Value = new System.DateTime(2008, 4, 15, 14, 41, 30, 0);
            // 
            // lblAbsenceTypeTitle
            // 
            this.lblAbsenceTypeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAbsenceTypeTitle.Location = new System.Drawing.Point(7, 6);
            this.lblAbsenceTypeTitle.Name = "lblAbsenceTypeTitle";
            this.lblAbsenceTypeTitle.Size = new System.Drawing.Size(428, 20);
            this.lblAbsenceTypeTitle.TabIndex = 5;
            this.lblAbsenceTypeTitle.Text = "Select Absence";
            // 
            // drpAbsenceTypes
            // 
            this.drpAbsenceTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.drpAbsenceTypes.DisplayMember = "Text";
            this.drpAbsenceTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.drpAbsenceTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpAbsenceTypes.FormattingEnabled = true;
            this.drpAbsenceTypes.ItemHeight = 14;
            this.drpAbsenceTypes.Location = new System.Drawing.Point(7, 32);
            this.drpAbsenceTypes.Name = "drpAbsenceTypes";
            this.drpAbsenceTypes.Size = new System.Drawing.Size(428, 20);
            this.drpAbsenceTypes.TabIndex = 0;
            this.drpAbsenceTypes.SelectedIndexChanged += new System.EventHandler(this.OnAbsenceIndexChanged);
            // 
            // btnClear
            // 
            this.btnClear.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnClear.Image = CallControls.clear_left;
            this.btnClear.Location = new System.Drawing.Point(7, 220);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(87, 23);
            this.btnClear.TabIndex = 12;
            this.btnClear.Text = "&Clear";
            this.btnClear.Click += new System.EventHandler(this.OnClearFields);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 220);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.OnCancelDialog);
            // 
            // btnSetAbsence
            // 
            this.btnSetAbsence.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSetAbsence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetAbsence.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnSetAbsence.Location = new System.Drawing.Point(321, 220);
            this.btnSetAbsence.Name = "btnSetAbsence";
            this.btnSetAbsence.Size = new System.Drawing.Size(110, 23);
            this.btnSetAbsence.TabIndex = 11;
            this.btnSetAbsence.Text = "&Set Absence";
            this.btnSetAbsence.Click += new System.EventHandler(this.OnAddAbsence);
            // 
            // txtOutTime
            // 
            this.txtOutTime.Border.Class = "TextBoxBorder";
            this.txtOutTime.Location = new System.Drawing.Point(127, 62);
            this.txtOutTime.Name = "txtOutTime";
            this.txtOutTime.Size = new System.Drawing.Size(80, 20);
            this.txtOutTime.TabIndex = 13;
            // 
            // txtReturnTime
            // 
            this.txtReturnTime.Border.Class = "TextBoxBorder";
            this.txtReturnTime.Location = new System.Drawing.Point(127, 88);
            this.txtReturnTime.Name = "txtReturnTime";
            this.txtReturnTime.Size = new System.Drawing.Size(80, 20);
            this.txtReturnTime.TabIndex = 13;
            // 
            // AbsenceManager
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pMain);
            this.Controls.Add(this.spRight);
            this.Controls.Add(this.pRight);
            this.Name = "AbsenceManager";
            this.Size = new System.Drawing.Size(604, 250);
            this.pRight.ResumeLayout(false);
            this.pUserActions.ResumeLayout(false);
            this.pMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgReturnIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgOutIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpReturnDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpOutDate)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pRight;
        private DevComponents.DotNetBar.ItemPanel ipUsers;
        /// <summary>
        /// Holds the add and remove user buttons; EditModeActive hides it.
        /// </summary>
        private PanelEx pUserActions;
        private System.Windows.Forms.Button btnRemoveUser;
        private System.Windows.Forms.Button btnAddUser;
        private System.Windows.Forms.Splitter spRight;
        private System.Windows.Forms.Panel pMain;
        private DevComponents.DotNetBar.ButtonX btnClear;
        private DevComponents.DotNetBar.ButtonX btnSetAbsence;
        private DevComponents.DotNetBar.LabelX lblAbsenceTypeTitle;
        /// <summary>
        /// Its SelectedIndexChanged runs OnAbsenceIndexChanged; it receives focus on GotFocus and
        /// after clearing.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ComboBoxEx drpAbsenceTypes;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dtpReturnDate;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dtpOutDate;
        private System.Windows.Forms.PictureBox imgReturnIcon;
        private System.Windows.Forms.PictureBox imgOutIcon;
        /// <summary>
        /// Its CheckedChanged runs OnContinuesChanged, which applies the same visibility rules as
        /// the Continues setter.
        /// </summary>
        private DevComponents.DotNetBar.Controls.CheckBoxX chkContinues;
        private DevComponents.DotNetBar.Controls.TextBoxX txtExtraInfo;
        private DevComponents.DotNetBar.Controls.ComboBoxEx drpOutAction;
        /// <summary>
        /// Shares OnAbsenceActionIndexChanged with drpOutAction; the handler tells them apart by
        /// comparing the sender with this field.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ComboBoxEx drpReturnAction;
        private DevComponents.DotNetBar.Controls.TextBoxX txtReturnDestination;
        private DevComponents.DotNetBar.Controls.TextBoxX txtOutDestination;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.Controls.TextBoxX txtReturnTime;
        private DevComponents.DotNetBar.Controls.TextBoxX txtOutTime;
        #endregion
    }
}

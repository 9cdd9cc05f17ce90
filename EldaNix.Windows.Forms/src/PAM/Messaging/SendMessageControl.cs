/*
 * Collects recipients, subject, body, severity and delivery options for a message and hands them
 * to the host through events. The recipients list holds the state, and UpdateRecipientControls
 * rebuilds the ipUsers check-box panel from it after each change; removing or clearing first
 * raises a cancellable event. Choosing a type in drpMessageType runs OnUpdateMessageTypeDisplay,
 * which clears the form and switches between the recipient panel and a free-text box for external
 * destinations. Sending packs the current state into a SendMessageArg, then closes the hosting
 * form or clears the controls according to flags the handler sets. Keyboard shortcuts are read
 * from the top-level form's KeyUp once the control has a parent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using EldaNix.Windows.Forms.Interfaces;

namespace EldaNix.Windows.Forms.PAM.Messaging
{
    public class SendMessageControl : UserControl, IPage
    {
        #region Controls
        /// <summary>
        /// Built in the constructor rather than in InitializeComponent, and placed in tlpControls
        /// only while the Email or SMS layout is shown.
        /// </summary>
        private DevComponents.DotNetBar.Controls.TextBoxX externalRecipientTargets;
        private DevComponents.DotNetBar.Controls.TextBoxX txtSubject;
        private DevComponents.DotNetBar.ButtonX btnClear;
        private PanelEx pUserActions;
        private System.Windows.Forms.Button btnAddUser;
        private System.Windows.Forms.Button btnRemoveUser;
        /// <summary>
        /// Holds one check-box item per recipient, each tagged with its ListInfoBase.
        /// UpdateRecipientControls rebuilds it from scratch, so check states do not survive a
        /// change to the list.
        /// </summary>
        private DevComponents.DotNetBar.ItemPanel ipUsers;
        private System.Windows.Forms.TableLayoutPanel tlpControls;
        private DevComponents.DotNetBar.LabelX labelX1;
        /// <summary>
        /// Its entries are DropDownItem objects whose value is a MessageType name. Each selection
        /// change relays the form and clears it.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ComboBoxEx drpMessageType;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.ItemPanel itemPanel1;
        private DevComponents.DotNetBar.CheckBoxItem chkWebClient;
        private DevComponents.DotNetBar.CheckBoxItem chkEmail;
        private DevComponents.DotNetBar.CheckBoxItem chkSMS;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.LabelX labelX6;
        private DevComponents.DotNetBar.LabelX labelX5;
        private DevComponents.DotNetBar.LabelX labelX4;
        /// <summary>
        /// Hidden in the Email and SMS layouts, together with the row that holds the severity
        /// options.
        /// </summary>
        private DevComponents.DotNetBar.LabelX lblSeverityLabel;
        private DevComponents.DotNetBar.ItemPanel itemPanel2;
        /// <summary>
        /// The three severity radio items; the MessageSeverity property maps Normal to
        /// MessageSeverity.Medium.
        /// </summary>
        private DevComponents.DotNetBar.CheckBoxItem rbSeverityLow;
        private DevComponents.DotNetBar.CheckBoxItem rbSeverityNormal;
        private DevComponents.DotNetBar.CheckBoxItem rbSeverityHigh;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonX btnSend;
        private PanelEx panelEx1;
        private System.Windows.Forms.RichTextBox txtMessage;
        private PanelEx panelEx2;
        private DevComponents.DotNetBar.ButtonX btnClearInput;
        #endregion

        #region Events
        /// <summary>
        /// Raised before a recipient is dropped. A handler that sets Cancel on the arg keeps the
        /// recipient.
        /// </summary>
        public event RemoveRecipient OnRemoveRecipient = null;
        /// <summary>
        /// The handler supplies the new recipient through the arg's Recipient; a null Recipient or
        /// Cancel adds nothing.
        /// </summary>
        public event AddRecipient OnAddRecipient = null;
        public event SendMessage OnSendMessage = null;
        public event ClearMessage OnClearMessage = null;
        #endregion

        #region Private Members
        private string title = "Message Management";
        private bool isActive = false;
        /// <summary>
        /// Holds the recipients and decides what ipUsers shows. Duplicates are kept, so adding the
        /// same object twice lists it twice.
        /// </summary>
        private List<ListInfoBase> recipients = null;
        /// <summary>
        /// Chooses whether OnGotFocus moves focus to the subject box or to the message box in the
        /// recipient layout.
        /// </summary>
        private bool subjectGetsFirstFocus = true;
        private MessageType allowedMessageTypes = MessageType.All;
        private IPageContainer pageContainer = null;
        #endregion

        #region Object required by the Component Designer
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors

        /// <summary>
        /// The order matters: the list must exist before anything can add recipients, and the
        /// designer controls must exist before the extra text box and the event hook can be set up.
        /// </summary>
        public SendMessageControl()
        {
            //Initialise the recipients collection
            recipients = new List<ListInfoBase>(5);

            //Initialise the components
            InitializeComponent();

            //Initialise the new external recipient control
            this.externalRecipientTargets = new DevComponents.DotNetBar.Controls.TextBoxX();
            // This box is not a child of tlpControls yet; OnUpdateMessageTypeDisplay adds it when
            // an Email or SMS type is chosen.
            this.externalRecipientTargets.Name = "externalRecipientTargets";
            this.externalRecipientTargets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.externalRecipientTargets.Multiline = true;
            this.externalRecipientTargets.Height = 30;
            this.externalRecipientTargets.Visible = false;
            this.externalRecipientTargets.Border.Class = "TextBoxBorder";
            this.externalRecipientTargets.TabIndex = 5;



            // From here on, every selection in the drop-down relays the form and clears it.
            this.drpMessageType.SelectedIndexChanged += new System.EventHandler(OnMessageTypeSelectionChanged);
            // TellusMessage takes the default branch of OnUpdateMessageTypeDisplay, so the control
            // starts with the recipient panel and the severity row visible.
            MessageType t = MessageType.TellusMessage;
            this.OnUpdateMessageTypeDisplay(ref t);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Puts the caret at the first occurrence of targetData in the message, removing it when
        /// removeTarget is set. For example, text "Hi {x}!" with target "{x}" becomes "Hi !" with
        /// the caret at 3. When the target is absent, nothing happens, not even focus.
        /// </summary>
        public void SetFocusToMessageInputAt(string targetData, bool removeTarget)
        {
            // A null or empty target only focuses the message box and leaves the text and caret as
            // they are.
            if(string.IsNullOrEmpty(targetData))
                this.txtMessage.Focus();
            else
            {
                // The match is case-sensitive, and only the first occurrence counts.
                int index = this.txtMessage.Text.IndexOf(targetData);
                if(index >= 0)
                {
                    this.txtMessage.Focus();
                    // When removeTarget is false the selection is empty, so the next line inserts
                    // nothing and only the caret moves.
                    this.txtMessage.Select(index, removeTarget ? targetData.Length : 0);
                    this.txtMessage.SelectedText = "";
                    // Setting SelectionStart clears the selection so the caret sits where the
                    // target began.
                    this.txtMessage.SelectionStart = index;
                }
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // KeyPreview lets the form see keys before the focused child sees them, so the
            // shortcuts work from any field in this control.
            if (this.TopLevelControl != null && this.TopLevelControl is Form)
            {
                ((Form)TopLevelControl).KeyPreview = true;
                ((Form)TopLevelControl).KeyUp += new KeyEventHandler(OnPreviewKeyCommand);
            }

        }

        private void OnPreviewKeyCommand(object sender, KeyEventArgs e)
        {
            // The branches are tested in order: Ctrl+Plus adds, Ctrl+Minus removes the checked
            // users, Ctrl+Alt+Backspace clears, Ctrl+Enter sends. Alt+S cycles the severity,
            // Ctrl+Alt+S toggles SMS and Ctrl+Alt+E toggles Email.
            if (e.Control && e.KeyCode == Keys.Add)
                OnAddRecipientClicked(this.btnAddUser, System.EventArgs.Empty);
            else if (e.Control && e.KeyCode == Keys.Subtract)
                this.OnRemoveCheckedUsers(this.btnRemoveUser, EventArgs.Empty);
            else if (e.Control && e.Alt && e.KeyCode == Keys.Back)
                ClearControls();
            else if (e.Control && e.KeyCode == Keys.Return)
                this.OnSendMessageClicked(this.btnSend, EventArgs.Empty);
            else if (e.Alt && !e.Control && e.KeyCode == Keys.S)//Change the severity selection
            {
                // The cycle runs High, then Low, then Normal, then High again. If no radio item is
                // checked, nothing changes.
                if (this.rbSeverityHigh.Checked)
                    this.rbSeverityLow.Checked = true;
                else if (this.rbSeverityLow.Checked)
                    this.rbSeverityNormal.Checked = true;
                else if (this.rbSeverityNormal.Checked)
                    this.rbSeverityHigh.Checked = true;
            }
            else if (e.Control && e.Alt && e.KeyCode == Keys.S)//Toggle the SMS sending option
                this.chkSMS.Checked = !this.chkSMS.Checked;
            else if (e.Control && e.Alt && e.KeyCode == Keys.E)//Toggle the Email sending option
                this.chkEmail.Checked = !this.chkEmail.Checked;
        }

        /// <summary>
        /// Rebuilds the drop-down from every MessageType name except None and All, in the order
        /// Enum.GetNames returns them.
        /// </summary>
        private void OnAllowedMessageTypesChanged()
        {
            //Clear the list
            this.drpMessageType.Items.Clear();

            //Fetch the correct types to add
            string[] allowedTypes = Enum.GetNames(typeof(MessageType));

            // Each entry uses the name as both its text and its value, so Enum.Parse can turn the
            // selection back into a MessageType.
            foreach (string name in allowedTypes)
            {
                //Don't add the none and all
                if (name == MessageType.None.ToString() || name == MessageType.All.ToString())
                    continue;

                // Selecting index 0 after Clear changes the selection, which raises
                // SelectedIndexChanged and therefore relays and clears the form.
                this.drpMessageType.Items.Add(new DropDownItem(name, name));
            }

            //Set the selected index
            this.drpMessageType.SelectedIndex = 0;
        }

        /// <summary>
        /// Sets the recipients, subject and text of a new message
        /// </summary>
        /// <param name="recipients"></param>
        /// <param name="subject"></param>
        /// <param name="message"></param>
        public void NewMessage(ListInfoBase[] recipients, string subject, string message)
        {
            // Both subject and message must be non-null, because they are trimmed. The recipients
            // are appended to the current list, not put in its place.
            this.txtSubject.Text = subject.Trim();
            // Passing false for every recipient except the last means the panel is rebuilt only
            // once, after the final add.
            this.txtMessage.Text = message.Trim();

            //First ensure we have recipients
            if (recipients != null && recipients.Length > 0)
            {
                //Add each one
                for (int i = 0; i < recipients.Length - 1; i++)
                    this.AddRecipient(recipients[i], false);

                //Add the last one
                this.AddRecipient(recipients[recipients.Length - 1], true);
            }

            //Place the focus to the control
            this.Focus();
        }

        /// <summary>
        /// Adds a user to the recipients list
        /// </summary>
        /// <param name="r">User to add</param>
        public void AddRecipient(ListInfoBase r)
        {
            // Rebuilds the panel straight away. Batch callers can use the two-argument overload
            // and rebuild once at the end.
            AddRecipient(r, true);
        }

        /// <summary>
        /// Adds a user to the recipients list
        /// </summary>
        /// <param name="r">User to add</param>
        /// <param name="updateControls">Determines if the control should be updates after the update</param>
        public void AddRecipient(ListInfoBase r, bool updateControls)
        {
            // A null recipient is ignored, and the panel is not rebuilt.
            if (r == null)
                return;

            recipients.Add(r);

            if (updateControls)
                UpdateRecipientControls();
        }

        /// <summary>
        /// Adds users to the recipients list
        /// </summary>
        /// <param name="recipientsArray">Users to add</param>
        public void AddRecipient(ListInfoBase[] recipientsArray)
        {
            // A null or empty array is ignored. The panel is rebuilt once for the whole range.
            if (recipientsArray == null || recipientsArray.Length == 0)
                return;

            this.recipients.AddRange(recipientsArray);
            UpdateRecipientControls();
        }

        public void RemoveRecipient(ListInfoBase r)
        {
            this.RemoveRecipient(r, true);
        }

        /// <summary>
        /// The cancellable event is raised even when r is not in the list. The panel is rebuilt
        /// only if the removal actually succeeded and updateControl is set.
        /// </summary>
        public void RemoveRecipient(ListInfoBase r, bool updateControl)
        {
            if (r == null)
                return;

            //Create the event arg
            RemoveRecipientArg arg = new RemoveRecipientArg(r);

            //Invoke
            if (this.OnRemoveRecipient != null)
                this.OnRemoveRecipient(this, arg);

            //Housekepping
            if (arg.Cancel)
                return;

            if (recipients.Remove(r))
                if (updateControl)
                    UpdateRecipientControls();
        }

        /// <summary>
        /// Synchronises the Controls with the current state of the recipients
        /// </summary>
        private void UpdateRecipientControls()
        {
            //First empty the control
            this.ipUsers.SuspendLayout();
            // Layout is suspended while the items are cleared and re-created, then resumed and
            // recalculated once, so the panel redraws one time instead of once per item.
            this.ipUsers.Items.Clear();

            for (int i = 0; i < recipients.Count; ++i)
            {
                //Create a new toggle item
                DevComponents.DotNetBar.CheckBoxItem cbi = new DevComponents.DotNetBar.CheckBoxItem(recipients[i].Text, recipients[i].Text);
                // OnRemoveCheckedUsers reads this Tag to find which recipient a checked item
                // stands for.
                cbi.Tag = recipients[i];
                cbi.Stretch = true;
                cbi.Orientation = DevComponents.DotNetBar.eOrientation.Horizontal;
                // Every rebuilt item starts unchecked, so a rebuild clears any marks the user made
                // for removal.
                cbi.Checked = false;
                cbi.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.CheckBox;
                cbi.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Left;

                //Add this checkboxitem to the control
                this.ipUsers.Items.Add(cbi);
            }

            //Update the layout
            this.ipUsers.ResumeLayout(true);
            this.ipUsers.RecalcLayout();
        }
        /// <summary>
        /// Clears the form controls values
        /// </summary>
        private void ClearControls()
        {
            //Empty the recipient collection
            recipients.Clear();

            //Clear the message box and subject
            this.txtMessage.Text = this.txtSubject.Text = "";

            //Clear the externalrecipient control
            this.externalRecipientTargets.Text = "";

            //Set the severity to normal
            this.rbSeverityNormal.Checked = true;

            //Clear the recipients panel
            this.ipUsers.Items.Clear();
            // Items are cleared directly instead of through UpdateRecipientControls, because the
            // list is already empty.
            this.ipUsers.RecalcLayout();

            //Set the focus to the first input
            this.OnGotFocus(EventArgs.Empty);
        }

        #endregion Public Methods

        #region On___ Methods
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // In the Email and SMS layouts the external destination box takes the focus, and
            // subjectGetsFirstFocus is not consulted.
            if (this.ActiveMessageTypeView != MessageType.TellusMessage)
            {
                this.externalRecipientTargets.Focus();
                return;
            }

            if (subjectGetsFirstFocus)
                this.txtSubject.Focus();
            else
                this.txtMessage.Focus();
        }

        /// <summary>
        /// Triggered when the user clicks on the clear message input text
        /// Clears the textbox for message writing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClearInputClicked(object sender, EventArgs e)
        {
            // Only the body is cleared; recipients, subject and severity stay as they are.
            this.txtMessage.Text = "";
            this.txtMessage.Focus();
        }

        /// <summary>
        /// Removes the checked users from the recipients
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRemoveCheckedUsers(object sender, EventArgs e)
        {
            // Recipients are removed from the list only, so ipUsers.Items stays
            // unchanged for the whole loop and the indexes remain valid. The panel is rebuilt once
            // at the end.
            for (int i = 0; i < this.ipUsers.Items.Count; ++i)
            {
                DevComponents.DotNetBar.CheckBoxItem cb = ipUsers.Items[i] as DevComponents.DotNetBar.CheckBoxItem;

                // Entries that are not check-box items, or are not checked, are skipped.
                if (cb == null || !cb.Checked)
                    continue;

                // Each checked item raises OnRemoveRecipient once here, and a cancel keeps the
                // recipient.
                ListInfoBase li = cb.Tag as ListInfoBase;
                if (li == null)
                    continue;

                //Create the event arg
                RemoveRecipientArg arg = new RemoveRecipientArg(li);

                //Invoke
                if (this.OnRemoveRecipient != null)
                    this.OnRemoveRecipient(this, arg);

                //Housekepping
                if (arg.Cancel)
                    continue;

                //Remove the element
                this.recipients.Remove(li);
            }

            // After the rebuild, only the recipients that were not removed (including any kept by
            // a cancel) are shown, all unchecked.
            UpdateRecipientControls();
        }

        /// <summary>
        /// Add user button pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddRecipientClicked(object sender, System.EventArgs e)
        {
            //Fire the add user event
            if (this.OnAddRecipient != null)
            {
                // The arg starts with no recipient; the handler must fill it in. With no handler
                // attached, the button does nothing.
                AddRecipientArg arg = new AddRecipientArg(null);
                this.OnAddRecipient(this, arg);

                //If the arg wasn't cancelled - add the recipient
                if (arg.Cancel || arg.Recipient == null)
                    return;

                //Add the recipient
                this.AddRecipient(arg.Recipient);
            }
        }

        /// <summary>
        /// Send message button pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSendMessageClicked(object sender, System.EventArgs e)
        {
            //Fire the OnSendMessage event
            if (this.OnSendMessage != null)
            {
                // Nothing happens without a handler. The recipients are passed as an array copy,
                // so later changes to the list do not alter this arg.
                SendMessageArg arg = new SendMessageArg(this.txtSubject.Text, txtMessage.Text, recipients.ToArray(), false);

                //Get the composition type
                MessageType type = MessageType.TellusMessage;

                // If the selection is missing or its value does not parse, the exception is
                // swallowed and the type stays TellusMessage. This parse ignores case.
                try
                {
                    type = (MessageType)Enum.Parse(typeof(MessageType),
                       ((DropDownItem)this.drpMessageType.SelectedItem).Value.ToString(), true);
                }
                catch
                {
                }

                arg.MessageType = type;
                // Surrounding whitespace is trimmed from the external destinations; the text is
                // passed even in the recipient layout.
                arg.ExternalDestination = this.externalRecipientTargets.Text.Trim();
                arg.MessageSeverity = this.MessageSeverity;

                //determine the check box that is selected
                arg.TellusMessageTargets = MessageType.TellusMessage;
                // TellusMessage is always set, and SMS and Email are ORed in. For example, with
                // both boxes checked the targets are TellusMessage | SMS | Email.
                if ((this.chkSMS.Checked))
                    arg.TellusMessageTargets |= MessageType.SMS;
                if ((this.chkEmail.Checked))
                    arg.TellusMessageTargets |= MessageType.Email;

                //Invoke the callback
                this.OnSendMessage(this, arg);

                //Check if we should close the hosting form
                if (arg.CloseHostingForm)
                {
                    // Only a Form that is the direct parent is closed. A control nested in panels
                    // closes nothing here.
                    if (this.Parent != null && this.Parent is System.Windows.Forms.Form)
                        ((System.Windows.Forms.Form)this.Parent).Close();
                }

                //Clear us - if required
                if (arg.AutoClearSender)
                    ClearControls();
            }
        }

        /// <summary>
        /// Triggered when the clear button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClearMessageClicked(object sender, System.EventArgs e)
        {
            //Fire the OnClearMessage event
            if (this.OnClearMessage != null)
            {
                // The clear can be cancelled only when a handler is attached. With no handler, the
                // form is cleared at once.
                ClearMessageArg arg = new ClearMessageArg();

                this.OnClearMessage(this, arg);
                if (arg.Cancel)
                    return;
            }

            //Perform the clear action
            ClearControls();
        }

        private void OnMessageTypeSelectionChanged(object sender, EventArgs e)
        {
            //Check to make sure we have a message type selected
            if (this.drpMessageType.SelectedItem == null)
                return;

            DropDownItem di = (DropDownItem)this.drpMessageType.SelectedItem;

            // An entry with a null value leaves the layout unchanged.
            if (di.Value == null)
                return;

            // This parse is case-sensitive, unlike the one in OnSendMessageClicked.
            MessageType type = (MessageType)Enum.Parse(typeof(MessageType), di.Value.ToString());
            this.OnUpdateMessageTypeDisplay(ref type);
        }
        #endregion On___ Methods

        #region Private Methods
        private void OnUpdateMessageTypeDisplay(ref MessageType type)
        {
            // The form is cleared before it is relaid, so switching types drops recipients,
            // subject, message and external destinations.
            this.ClearControls();

            switch (type)
            {
                // Email and SMS share one layout: the free-text destination box replaces the
                // recipient panel, and the Send As and severity rows collapse to zero height.
                case MessageType.Email:
                case MessageType.SMS:
                    {
                        //Change the interface to show for sms
                        this.tlpControls.Controls.Remove(this.ipUsers);
                        this.tlpControls.Controls.Add(this.externalRecipientTargets);
                        // With RowCount 8, RowCount - 2 is 6, the row that holds the severity
                        // label and options.
                        this.tlpControls.RowStyles[this.tlpControls.RowCount - 2].Height = 0f;
                        this.lblSeverityLabel.Visible = false;
                        this.externalRecipientTargets.Visible = true;
                        this.tlpControls.RowStyles[1].Height = 0f;

                        this.externalRecipientTargets.Margin = new Padding(2);
                        break;
                    }
                // Every other type, TellusMessage included, puts back the recipient panel and
                // gives the two collapsed rows a height again.
                default:
                    {
                        // Removing a control that is not in the collection has no effect, so this
                        // branch works on the first call too.
                        this.tlpControls.Controls.Remove(this.externalRecipientTargets);
                        this.tlpControls.Controls.Add(this.ipUsers);
                        this.tlpControls.RowStyles[1].Height = 25f;
                        this.tlpControls.RowStyles[this.tlpControls.RowCount - 2].Height = 30f;
                        this.lblSeverityLabel.Visible = true;
                        break;
                    }
            }

        }
        #endregion

        #region Accessors

        public bool SubjectGetsFirstFocus
        {
            get { return subjectGetsFirstFocus; }
            set { subjectGetsFirstFocus = value; }
        }

        /// <summary>
        /// Gets / sets the subject text in the subject box
        /// </summary>
        public string Subject
        {
            get { return this.txtSubject.Text; }
            set { this.txtSubject.Text = value; }
        }

        /// <summary>
        /// Gets / sets the message text in the message box
        /// </summary>
        public string Message
        {
            get { return this.txtMessage.Text; }
            set { this.txtMessage.Text = value; }
        }

        /// <summary>
        /// Gets / sets the text for the send button
        /// </summary>
        public string SendButtonText
        {
            get { return this.btnSend.Text; }
            set { this.btnSend.Text = value; }
        }

        /// <summary>
        /// Gets / sets the icon for the send button
        /// </summary>
        public Image SendButtonIcon
        {
            get { return this.btnSend.Image; }
            set { this.btnSend.Image = value; }
        }

        /// <summary>
        /// Gets / sets the text for the clear button
        /// </summary>
        public string ClearButtonText
        {
            get { return this.btnClear.Text; }
            set { this.btnClear.Text = value; }
        }

        /// <summary>
        /// Gets / sets the icon for the clear button
        /// </summary>
        public Image ClearButtonIcon
        {
            get { return this.btnClear.Image; }
            set { this.btnClear.Image = value; }
        }

        /// <summary>
        /// Gets / sets the icon for the add user button
        /// </summary>
        public Image AddUserIcon
        {
            get { return btnAddUser.Image; }
            set { btnAddUser.Image = value; }
        }

        /// <summary>
        /// Gets / sets the icon for the remove user button
        /// </summary>
        public Image RemoveUserIcon
        {
            get { return this.btnRemoveUser.Image; }
            set { this.btnRemoveUser.Image = value; }
        }

        /// <summary>
        /// Gets / sets the list of users that have been added as
        /// recipients for the message
        /// </summary>
        public List<ListInfoBase> Recipients
        {
            // The list is returned by reference, so changes made through it do not reach ipUsers
            // until something triggers a rebuild.
            get { return this.recipients; }
            set
            {
                // The panel is rebuilt from the new list straight away.
                this.recipients = value;
                UpdateRecipientControls();
            }
        }
        
        /// <summary>
        /// Gets / sets if the Email checkbox should be shown
        /// </summary>
        public bool ShowEmailCheckbox
        {
            get { return this.chkEmail.Visible; }
            set { this.chkEmail.Visible = value; }
        }

        /// <summary>
        /// Gets / sets sending as email
        /// </summary>
        public bool SendAsEmail
        {
            get { return this.chkEmail.Checked; }
            set { this.chkEmail.Checked = value; }
        }

        /// <summary>
        /// Gets / sets if the SMS checkbox should be shown
        /// </summary>
        public bool ShowSMSCheckbox
        {
            get { return this.chkSMS.Visible; }
            set { this.chkSMS.Visible = value; }
        }

        /// <summary>
        /// Gets / sets sending as SMS
        /// </summary>
        public bool SendAsSMS
        {
            get { return this.chkSMS.Checked; }
            set { this.chkSMS.Checked = value; }
        }

        public MessageType AllowedMessageTypes
        {
            get { return allowedMessageTypes; }
            set
            {
                //This might change the message type view if the new value does not contain a message type that is current
                allowedMessageTypes = value;
                // The drop-down is refilled, and its first entry is selected, which relays and
                // clears the form.
                OnAllowedMessageTypesChanged();
            }
        }

        public MessageType ActiveMessageTypeView
        {
            get
            {
                // Returns None when nothing is selected, as happens before the drop-down has been
                // filled.
                if (this.drpMessageType.SelectedItem == null || !(this.drpMessageType.SelectedItem is DropDownItem))
                    return MessageType.None;

                DropDownItem di = (DropDownItem)this.drpMessageType.SelectedItem;
                return (MessageType)Enum.Parse(typeof(MessageType), di.Value.ToString());
            }
            set
            {
                // The match is by name. If no entry matches, the selection and layout stay as they
                // are; a match relays and clears the form.
                foreach (object o in this.drpMessageType.Items)
                {
                    if (!(o is DropDownItem))
                        continue;

                    DropDownItem di = (DropDownItem)o;
                    if (di.Value.ToString() == value.ToString())
                    {
                        this.drpMessageType.SelectedItem = o;
                        break;
                    }
                }
            }
        }

        public MessageSeverity MessageSeverity
        {
            get
            {
                // High wins, then Low, and anything else, including no checked item, reads as
                // Medium.
                if (this.rbSeverityHigh.Checked)
                    return MessageSeverity.High;
                else if (this.rbSeverityLow.Checked)
                    return MessageSeverity.Low;
                else
                    return MessageSeverity.Medium;
            }
            set
            {
                // Any value other than Low or High selects the Normal item.
                if (value == MessageSeverity.Low)
                    this.rbSeverityLow.Checked = true;
                else if (value == MessageSeverity.High)
                    this.rbSeverityHigh.Checked = true;
                else
                    this.rbSeverityNormal.Checked = true;
            }
        }
        #endregion

        #region IPage Members
        /// <summary>
        /// The free-text destinations used in the Email and SMS layouts.
        /// </summary>
        public string ExternalRecipients
        {
            get { return this.externalRecipientTargets.Text; }
            set { this.externalRecipientTargets.Text = value; }
        }

        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        public Image Icon
        {
            // There is no icon: the getter returns null and the setter ignores its value.
            get { return null; }
            set { }
        }

        public EldaNix.Windows.Forms.Interfaces.IPageContainer PageContainer
        {
            get
            {
                return this.pageContainer;
            }
            set
            {
                this.pageContainer = value;
            }
        }

        public bool IsActive
        {
            get
            {
                return this.isActive;
            }
        }

        /// <summary>
        /// isActive is changed only by Activated and DeActivated, not by the Begin and End calls.
        /// </summary>
        public void Activated()
        {
            isActive = true;
        }

        /// <summary>
        /// Layout stays suspended until the matching EndActivate resumes it, so the two calls must
        /// be paired.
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
        /// Must be paired with EndDeActivate, which resumes layout.
        /// </summary>
        public void BeginDeActivate()
        {
            this.SuspendLayout();
        }

        public void EndDeActivate()
        {
            this.ResumeLayout(true);
        }

        public void DeActivated()
        {
            isActive = false;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; child controls are released by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ipUsers = new DevComponents.DotNetBar.ItemPanel();
            this.txtSubject = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.tlpControls = new System.Windows.Forms.TableLayoutPanel();
            this.labelX6 = new DevComponents.DotNetBar.LabelX();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.pUserActions = new PanelEx();
            this.btnRemoveUser = new System.Windows.Forms.Button();
            this.btnAddUser = new System.Windows.Forms.Button();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.drpMessageType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.itemPanel1 = new DevComponents.DotNetBar.ItemPanel();
            this.chkWebClient = new DevComponents.DotNetBar.CheckBoxItem();
            this.chkEmail = new DevComponents.DotNetBar.CheckBoxItem();
            this.chkSMS = new DevComponents.DotNetBar.CheckBoxItem();
            this.lblSeverityLabel = new DevComponents.DotNetBar.LabelX();
            this.itemPanel2 = new DevComponents.DotNetBar.ItemPanel();
            this.rbSeverityLow = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbSeverityNormal = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbSeverityHigh = new DevComponents.DotNetBar.CheckBoxItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnClear = new DevComponents.DotNetBar.ButtonX();
            this.btnSend = new DevComponents.DotNetBar.ButtonX();
            this.panelEx1 = new PanelEx();
            this.txtMessage = new System.Windows.Forms.RichTextBox();
            this.panelEx2 = new PanelEx();
            this.btnClearInput = new DevComponents.DotNetBar.ButtonX();
            this.tlpControls.SuspendLayout();
            this.pUserActions.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ipUsers
            // 
            this.ipUsers.AutoScroll = true;
            this.ipUsers.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.ipUsers.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipUsers.BackgroundStyle.BorderBottomWidth = 1;
            this.ipUsers.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(127, 157, 185);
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
            this.ipUsers.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.ipUsers.Location = new System.Drawing.Point(93, 58);
            this.ipUsers.Name = "ipUsers";
            this.ipUsers.Size = new System.Drawing.Size(323, 33);
            this.ipUsers.TabIndex = 7;
            this.ipUsers.Text = "itemPanel1";
            // 
            // txtSubject
            // 
            this.txtSubject.Border.Class = "TextBoxBorder";
            this.txtSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSubject.Location = new System.Drawing.Point(93, 129);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(323, 20);
            this.txtSubject.TabIndex = 11;
            // 
            // tlpControls
            // 
            this.tlpControls.ColumnCount = 2;
            this.tlpControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.65821F));
            this.tlpControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78.34179F));
            this.tlpControls.Controls.Add(this.labelX6, 0, 5);
            this.tlpControls.Controls.Add(this.labelX5, 0, 4);
            this.tlpControls.Controls.Add(this.labelX4, 0, 3);
            this.tlpControls.Controls.Add(this.pUserActions, 1, 3);
            this.tlpControls.Controls.Add(this.ipUsers, 1, 2);
            this.tlpControls.Controls.Add(this.labelX3, 0, 2);
            this.tlpControls.Controls.Add(this.labelX2, 0, 1);
            this.tlpControls.Controls.Add(this.labelX1, 0, 0);
            this.tlpControls.Controls.Add(this.txtSubject, 1, 4);
            this.tlpControls.Controls.Add(this.drpMessageType, 1, 0);
            this.tlpControls.Controls.Add(this.itemPanel1, 1, 1);
            this.tlpControls.Controls.Add(this.lblSeverityLabel, 0, 6);
            this.tlpControls.Controls.Add(this.itemPanel2, 1, 6);
            this.tlpControls.Controls.Add(this.panel1, 1, 7);
            this.tlpControls.Controls.Add(this.panelEx1, 1, 5);
            this.tlpControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpControls.Location = new System.Drawing.Point(0, 0);
            this.tlpControls.Name = "tlpControls";
            this.tlpControls.RowCount = 8;
            this.tlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28.57143F));
            this.tlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 71.42857F));
            this.tlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpControls.Size = new System.Drawing.Size(419, 304);
            this.tlpControls.TabIndex = 0;
            // 
            // labelX6
            // 
            this.labelX6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelX6.Location = new System.Drawing.Point(3, 154);
            this.labelX6.Name = "labelX6";
            this.labelX6.Size = new System.Drawing.Size(84, 92);
            this.labelX6.TabIndex = 12;
            this.labelX6.Text = "Message";
            this.labelX6.TextAlignment = System.Drawing.StringAlignment.Far;
            this.labelX6.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelX5
            // 
            this.labelX5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelX5.Location = new System.Drawing.Point(3, 129);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new System.Drawing.Size(84, 19);
            this.labelX5.TabIndex = 10;
            this.labelX5.Text = "Subject";
            this.labelX5.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // labelX4
            // 
            this.labelX4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelX4.Location = new System.Drawing.Point(3, 97);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(84, 26);
            this.labelX4.TabIndex = 8;
            this.labelX4.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // pUserActions
            // 
            this.pUserActions.BackColor = System.Drawing.Color.Transparent;
            this.pUserActions.Controls.Add(this.btnRemoveUser);
            this.pUserActions.Controls.Add(this.btnAddUser);
            this.pUserActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pUserActions.Location = new System.Drawing.Point(93, 97);
            this.pUserActions.Name = "pUserActions";
            this.pUserActions.Padding = new System.Windows.Forms.Padding(10);
            this.pUserActions.Size = new System.Drawing.Size(323, 26);
            this.pUserActions.SupportsTransparency = true;
            this.pUserActions.TabIndex = 9;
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
            this.btnRemoveUser.Location = new System.Drawing.Point(301, -1);
            this.btnRemoveUser.Name = "btnRemoveUser";
            this.btnRemoveUser.Size = new System.Drawing.Size(22, 22);
            this.btnRemoveUser.TabIndex = 1;
            this.btnRemoveUser.TabStop = false;
            this.btnRemoveUser.UseVisualStyleBackColor = false;
            this.btnRemoveUser.Click += new System.EventHandler(this.OnRemoveCheckedUsers);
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
            this.btnAddUser.Location = new System.Drawing.Point(273, -1);
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Size = new System.Drawing.Size(22, 22);
            this.btnAddUser.TabIndex = 0;
            this.btnAddUser.TabStop = false;
            this.btnAddUser.UseVisualStyleBackColor = false;
            this.btnAddUser.Click += new System.EventHandler(this.OnAddRecipientClicked);
            // 
            // labelX3
            // 
            this.labelX3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelX3.Location = new System.Drawing.Point(3, 58);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(84, 33);
            this.labelX3.TabIndex = 6;
            this.labelX3.Text = "To";
            this.labelX3.TextAlignment = System.Drawing.StringAlignment.Far;
            this.labelX3.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelX2
            // 
            this.labelX2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelX2.Location = new System.Drawing.Point(3, 28);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(84, 24);
            this.labelX2.TabIndex = 2;
            this.labelX2.Text = "Send As";
            this.labelX2.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // labelX1
            // 
            this.labelX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelX1.Location = new System.Drawing.Point(3, 3);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(84, 19);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "Message Type";
            this.labelX1.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // drpMessageType
            // 
            this.drpMessageType.DisplayMember = "Text";
            this.drpMessageType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.drpMessageType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.drpMessageType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpMessageType.FormattingEnabled = true;
            this.drpMessageType.ItemHeight = 14;
            this.drpMessageType.Location = new System.Drawing.Point(93, 3);
            this.drpMessageType.Name = "drpMessageType";
            this.drpMessageType.Size = new System.Drawing.Size(323, 20);
            this.drpMessageType.TabIndex = 1;
            // 
            // itemPanel1
            // 
            this.itemPanel1.BackColor = System.Drawing.Color.Transparent;
            this.itemPanel1.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.itemPanel1.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.itemPanel1.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.PaddingBottom = 1;
            this.itemPanel1.BackgroundStyle.PaddingLeft = 1;
            this.itemPanel1.BackgroundStyle.PaddingRight = 1;
            this.itemPanel1.BackgroundStyle.PaddingTop = 1;
            this.itemPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemPanel1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.chkWebClient,
            this.chkEmail,
            this.chkSMS});
            this.itemPanel1.ItemSpacing = 5;
            this.itemPanel1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.itemPanel1.Location = new System.Drawing.Point(93, 28);
            this.itemPanel1.Name = "itemPanel1";
            this.itemPanel1.Size = new System.Drawing.Size(323, 24);
            this.itemPanel1.TabIndex = 5;
            this.itemPanel1.Text = "itemPanel1";
            // 
            // chkWebClient
            // 
            this.chkWebClient.Checked = true;
            this.chkWebClient.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkWebClient.Enabled = false;
            this.chkWebClient.Name = "chkWebClient";
            this.chkWebClient.Text = "Web Client";
            // 
            // chkEmail
            // 
            this.chkEmail.Name = "chkEmail";
            this.chkEmail.Text = "Email";
            // 
            // chkSMS
            // 
            this.chkSMS.Name = "chkSMS";
            this.chkSMS.Text = "SMS";
            // 
            // lblSeverityLabel
            // 
            this.lblSeverityLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSeverityLabel.Location = new System.Drawing.Point(3, 252);
            this.lblSeverityLabel.Name = "lblSeverityLabel";
            this.lblSeverityLabel.Size = new System.Drawing.Size(84, 19);
            this.lblSeverityLabel.TabIndex = 13;
            this.lblSeverityLabel.Text = "Severity";
            this.lblSeverityLabel.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // itemPanel2
            // 
            this.itemPanel2.BackColor = System.Drawing.Color.Transparent;
            this.itemPanel2.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.itemPanel2.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel2.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.itemPanel2.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel2.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel2.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel2.BackgroundStyle.PaddingBottom = 1;
            this.itemPanel2.BackgroundStyle.PaddingLeft = 1;
            this.itemPanel2.BackgroundStyle.PaddingRight = 1;
            this.itemPanel2.BackgroundStyle.PaddingTop = 1;
            this.itemPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemPanel2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.rbSeverityLow,
            this.rbSeverityNormal,
            this.rbSeverityHigh});
            this.itemPanel2.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.itemPanel2.Location = new System.Drawing.Point(93, 252);
            this.itemPanel2.Name = "itemPanel2";
            this.itemPanel2.Size = new System.Drawing.Size(323, 19);
            this.itemPanel2.TabIndex = 14;
            // 
            // rbSeverityLow
            // 
            this.rbSeverityLow.BeginGroup = true;
            this.rbSeverityLow.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbSeverityLow.Name = "rbSeverityLow";
            this.rbSeverityLow.Stretch = true;
            this.rbSeverityLow.Text = "Low";
            this.rbSeverityLow.TextColor = System.Drawing.Color.RoyalBlue;
            // 
            // rbSeverityNormal
            // 
            this.rbSeverityNormal.BeginGroup = true;
            this.rbSeverityNormal.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbSeverityNormal.Name = "rbSeverityNormal";
            this.rbSeverityNormal.Stretch = true;
            this.rbSeverityNormal.Text = "Normal";
            // 
            // rbSeverityHigh
            // 
            this.rbSeverityHigh.BeginGroup = true;
            this.rbSeverityHigh.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbSeverityHigh.Name = "rbSeverityHigh";
            this.rbSeverityHigh.Stretch = true;
            this.rbSeverityHigh.Text = "High";
            this.rbSeverityHigh.TextColor = System.Drawing.Color.Red;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClear);
            this.panel1.Controls.Add(this.btnSend);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(93, 277);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(323, 24);
            this.panel1.TabIndex = 0;
            // 
            // btnClear
            // 
            this.btnClear.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClear.Image = CallControls.clear_left;
            this.btnClear.Location = new System.Drawing.Point(134, 1);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(84, 23);
            this.btnClear.TabIndex = 1;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.OnClearMessageClicked);
            // 
            // btnSend
            // 
            this.btnSend.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSend.Image = CallControls.mail_send;
            this.btnSend.Location = new System.Drawing.Point(224, 1);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(96, 23);
            this.btnSend.TabIndex = 0;
            this.btnSend.Text = "Send";
            this.btnSend.Click += new System.EventHandler(this.OnSendMessageClicked);
            // 
            // panelEx1
            // 
            this.panelEx1.Controls.Add(this.txtMessage);
            this.panelEx1.Controls.Add(this.panelEx2);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(93, 154);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(323, 92);
            this.panelEx1.SupportsTransparency = true;
            this.panelEx1.TabIndex = 17;
            // 
            // txtMessage
            // 
            this.txtMessage.AcceptsTab = true;
            this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMessage.Location = new System.Drawing.Point(0, 0);
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(323, 72);
            this.txtMessage.TabIndex = 0;
            this.txtMessage.Text = "";
            // 
            // panelEx2
            // 
            this.panelEx2.Controls.Add(this.btnClearInput);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelEx2.Location = new System.Drawing.Point(0, 72);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(323, 20);
            this.panelEx2.SupportsTransparency = true;
            this.panelEx2.TabIndex = 1;
            // 
            // btnClearInput
            // 
            this.btnClearInput.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClearInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearInput.BackColor = System.Drawing.Color.Transparent;
            this.btnClearInput.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClearInput.Image = CallControls.cell_edit;
            this.btnClearInput.Location = new System.Drawing.Point(300, 2);
            this.btnClearInput.Name = "btnClearInput";
            this.btnClearInput.Shape = new DevComponents.DotNetBar.EllipticalShapeDescriptor();
            this.btnClearInput.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.ShiftDel);
            this.btnClearInput.Size = new System.Drawing.Size(20, 18);
            this.btnClearInput.TabIndex = 0;
            this.btnClearInput.Click += new System.EventHandler(this.OnClearInputClicked);
            // 
            // SendMessageControl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tlpControls);
            this.DoubleBuffered = true;
            this.Name = "SendMessageControl";
            this.Size = new System.Drawing.Size(419, 304);
            this.tlpControls.ResumeLayout(false);
            this.pUserActions.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.panelEx2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

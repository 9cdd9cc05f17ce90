/*
 * A small reply dialog that takes a short message either as free text in a text box or by picking
 * a canned entry from a combo box. Setting ReplyLabelText to null or empty switches it to combo
 * mode: the combo box takes the text box's place, and OK gets DialogResult.OK. Picking an entry
 * that contains "___" starts a one-shot 50 ms timer whose handler selects that placeholder,
 * marshalling back to the UI thread. OK raises OnOK with the text box contents; Message and
 * ToString read whichever input is visible.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing;

using System.Timers;

using System.Windows.Forms;

using DevComponents.DotNetBar;

using DevComponents.DotNetBar.Controls;

using EldaNix.Windows.Forms.Rendering;

namespace Lormevan.OXE.Dialogs
{
    public class frmMiniMessage : Form
    {
        public delegate void ButtonClickedDelegate(
            object     sender,
            string     miniMessage,
            EventArgs       e
            );

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why
        /// SelectPlaceholder checks InvokeRequired.
        /// </summary>
        private readonly System.Timers.Timer selectionTimer;

        private readonly System.ComponentModel.ComponentResourceManager resources;

        private LabelX lblReplyLabel;
        private LabelX lblReply;
        private TextBoxX txtMiniMessage;
        private ComboBoxEx cboMiniMessages;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;

        public event ButtonClickedDelegate OnOK;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run before ApplyResources and the color profile, because both
        /// touch controls that it creates.
        /// </summary>
        public frmMiniMessage(ref ComponentResourceManager generalResources)
        {
            Control.CheckForIllegalCrossThreadCalls = false;
            this.resources = generalResources;
            this.InitializeComponent();

            this.selectionTimer = new System.Timers.Timer(50);
            this.selectionTimer.Elapsed += new ElapsedEventHandler(OnSelectionTimerElapsed);

            ApplyResources();

            ApplyColorProfile(ColorProfile.ActiveProfile);
        }

        #region Private Methods
        private void ApplyColorProfile(ColorProfile profile)
        {
            ColorProfile.ApplyProfile(this, ref profile);
        }

        /// <summary>
        /// Stopping first makes the timer fire once per Start. Example: for "Back at ___ pm"
        /// IndexOf returns 8, so characters 8 to 10 are selected; text without the marker leaves
        /// the selection as it is.
        /// </summary>
        private void OnSelectionTimerElapsed(object sender, ElapsedEventArgs e)
        {
            this.selectionTimer.Stop();

            int  newSelectionStart;  newSelectionStart    = this.cboMiniMessages.Text.IndexOf("___");

            if (newSelectionStart < 0)
            {
                return;
            }

            SelectPlaceholder(newSelectionStart);
        }

        /// <summary>
        /// When called from the timer thread it re-enters itself through Invoke on the UI thread
        /// and returns. Any exception, such as one from a control already disposed, is swallowed,
        /// so a failed selection just leaves the text unselected.
        /// </summary>
        private void SelectPlaceholder(int selectionStart)
        {
            try
            {
                if (this.cboMiniMessages.InvokeRequired)
                {
                    this.cboMiniMessages.Invoke(new Action<int>(SelectPlaceholder), new object[] { selectionStart });
                    return;
                }

                int length = "___".Length;
                this.cboMiniMessages.Select(selectionStart, length);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Overwrites the designer defaults ("OK", "Cancel", the watermark) with localized strings;
        /// a missing key makes GetString return null.
        /// </summary>
        private void ApplyResources()
        {
            this.buttonOk.Text = this.resources.GetString("Button.OK");
            this.buttonCancel.Text = this.resources.GetString("Button.Cancel");
            this.Text = this.resources.GetString("MiniMessageDialog.Caption");
            this.txtMiniMessage.WatermarkText = this.resources.GetString("MiniMessageDialog.WatermarkText");
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The list is rebuilt with an empty item at index 0 and selected, so the combo opens blank
        /// instead of on the first message. An empty list leaves only that blank item; a null list
        /// throws at ToArray.
        /// </summary>
        public void AddMiniMessages(
            List<string> messages
            )
        {
            ComboBox.ObjectCollection items;
            items = this.cboMiniMessages.Items;

            items.Clear();
            int blankItemIndex = this.cboMiniMessages.Items.Add(string.Empty);

            items.AddRange(messages.ToArray());

            this.cboMiniMessages.SelectedIndex = blankItemIndex;
        }

        #endregion > Public Methods <

        /// <summary>
        /// Unlike Message, returns the text untrimmed.
        /// </summary>
        public override string ToString()
        {
            if ( this.txtMiniMessage.Visible )
            {
                return this.txtMiniMessage.Text;
            }

            return this.cboMiniMessages.Text;
        }


        /// <summary>
        /// Only an empty or null value changes the layout; a non-empty value just sets the caption
        /// and keeps text-box mode. In that mode OK has no DialogResult, so clicking it does not
        /// close the form.
        /// </summary>
        public string ReplyLabelText
        {
            set
            {
                this.lblReplyLabel.Text = value;

                if ( string.IsNullOrEmpty(value) )
                {
                    this.lblReplyLabel.Visible = false;
                    this.lblReply.Visible = false;
                    this.txtMiniMessage.Visible = false;
                    this.cboMiniMessages.Location = this.txtMiniMessage.Location;
                    this.cboMiniMessages.Size = this.txtMiniMessage.Size;
                    this.cboMiniMessages.Visible = true;

                    this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
        }

        public string ReplyText
        {
            set
            {
                this.lblReply.Text = value;
            }
        }

        /// <summary>
        /// Both branches trim, so "  hi " reads as "hi".
        /// </summary>
        public string Message
        {
            get
            {
                if ( this.txtMiniMessage.Visible )
                {
                    return this.txtMiniMessage.Text.Trim();
                }

                return this.cboMiniMessages.Text.Trim();
            }

            // The value becomes the watermark prompt, not the text; the box is cleared and OK
            // stays disabled until txtMiniMessage_TextChanged sees at least one character.
            set
            {
                this.txtMiniMessage.WatermarkText = value;

                this.txtMiniMessage.Text = string.Empty;

                this.buttonOk.Enabled = false;
            }
        }
        #region Evenements

        /// <summary>
        /// The event fires only with a subscriber and a non-empty text box, and it passes the
        /// untrimmed text-box text even in combo mode. Focus then moves to Cancel.
        /// </summary>
        private void onOK(object    sender, EventArgs    e)
        {
            ButtonClickedDelegate handler = this.OnOK;

            if (handler != null && string.IsNullOrEmpty(this.txtMiniMessage.Text) == false)
            {
                handler(this, this.txtMiniMessage.Text, e);
            }

            this.buttonCancel.Focus();
        }

        private void buttonCancel_Click(object  sender, EventArgs    e)
        {
            this.Close();
        }

        /// <summary>
        /// OK is only ever enabled here; deleting the text again does not disable it.
        /// </summary>
        private void txtMiniMessage_TextChanged(object sender, EventArgs e)
        {
            if (this.txtMiniMessage.Text.Length > 0)
            {
                this.buttonOk.Enabled = true;
            }
        }

        private void cboMiniMessages_SelectedIndexChanged(
            object sender, EventArgs e
            )
        {
            // The timer starts only for a non-empty entry containing the "___" marker.
            if (string.IsNullOrEmpty(this.cboMiniMessages.Text))
            {
                return;
            }

            if (this.cboMiniMessages.Text.Contains("___") == false)
            {
                return;
            }

            this.selectionTimer.Start();
        }

        /// <summary>
        /// Puts focus on whichever input is visible each time the form is activated.
        /// </summary>
        private void frmMiniMessage_Activated(object  sender, EventArgs    e)
        {
            if ( this.txtMiniMessage.Visible )
            {
                this.txtMiniMessage.Focus();
                return;
            }

            this.cboMiniMessages.Focus();
        }
        #endregion

        #region > Part de Visual Studio .Net Windows Form concepteur <
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// The combo box starts hidden at its own position; ReplyLabelText moves it over the text
        /// box when combo mode is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboMiniMessages = new ComboBoxEx();
            this.lblReply = new LabelX();
            this.lblReplyLabel = new LabelX();
            this.txtMiniMessage = new TextBoxX();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            //
            // cboMiniMessages Contrôle
            //
            this.cboMiniMessages.AutoCompleteMode   = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboMiniMessages.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboMiniMessages.DisplayMember = "Text";
            this.cboMiniMessages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboMiniMessages.FormattingEnabled = true;
            this.cboMiniMessages.ItemHeight = 14;
            this.cboMiniMessages.Location = new System.Drawing.Point(254, 41);
            this.cboMiniMessages.MaxDropDownItems = 10;
            this.cboMiniMessages.Name = "cboMiniMessages";
            this.cboMiniMessages.Size = new System.Drawing.Size(202, 20);
            this.cboMiniMessages.TabIndex = 5;
            this.cboMiniMessages.Visible = false;
            this.cboMiniMessages.SelectedIndexChanged += new EventHandler(cboMiniMessages_SelectedIndexChanged);

            this.lblReply.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblReply.Location = new System.Drawing.Point(64, 38);
            this.lblReply.Name = "lblReply";
            this.lblReply.Size = new System.Drawing.Size(395, 23);
            this.lblReply.TabIndex = 4;

            //
            // lblReplyLabel Contrôle
            //
            this.lblReplyLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblReplyLabel.Location = new System.Drawing.Point(12, 38);
            this.lblReplyLabel.Name = "lblReplyLabel";
            this.lblReplyLabel.Size = new System.Drawing.Size(46, 23);
            this.lblReplyLabel.TabIndex = 3;
            this.lblReplyLabel.Text = "Reply:";

            //
            // txtMiniMessage Contrôle
            //
            this.txtMiniMessage.Border.Class = "TextBoxBorder";
            this.txtMiniMessage.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtMiniMessage.Location = new System.Drawing.Point(12, 12);
            this.txtMiniMessage.Name = "txtMiniMessage";
            this.txtMiniMessage.Size = new System.Drawing.Size(444, 20);
            this.txtMiniMessage.TabIndex = 0;
            this.txtMiniMessage.WatermarkText = "Enter your message here";
            this.txtMiniMessage.TextChanged += new EventHandler(txtMiniMessage_TextChanged);

            //
            // buttonOk Contrôle
            //
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Location = new System.Drawing.Point(381, 67);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(onOK);

            //
            // buttonCancel Contrôle
            //
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(300, 67);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(buttonCancel_Click);

            //
            // frmMiniMessage
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(463, 97);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.txtMiniMessage);
            this.Controls.Add(this.cboMiniMessages);
            this.Controls.Add(this.lblReplyLabel);
            this.Controls.Add(this.lblReply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmMiniMessage";
            this.Activated += new EventHandler(frmMiniMessage_Activated);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Windows.Forms.Dialogs
{
    public class MsgBox : Form, IColorProfile
    {
        private Button button1;
        private Button button2;
        private PictureBox pictureBox;
        private Label labelMessage;
        private Button button3;
        private ImageList imageList;

        /// <summary>
        /// Builds an empty-text dialog with OK/Cancel, no icon and the first button as default.
        /// </summary>
        public MsgBox()
            : this(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1)
        {
        }

        /// <summary>
        /// Owns the image list created in InitializeComponent, so disposing the form also disposes
        /// of the icons.
        /// </summary>
        private Container components = null;

        /// <summary>
        /// InitializeComponent must run first because every Apply step writes to its controls.
        /// ApplyButtons then sets visibility and result tags on the buttons whose texts were just
        /// set.
        /// </summary>
        public MsgBox(string text, string caption, string button1, string button2, string button3, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            InitializeComponent();
            ApplyMessage(text);
            ApplyCaption(caption);
            ApplyButtonTexts(button1, button2, button3);
            ApplyButtons(buttons);
            ApplyIcon(icon);
            ApplyDefaultButton(defaultButton);
            ApplyColorProfile(ColorProfile.ActiveProfile);
        }

        /// <summary>
        /// Unlike InviteDialog, the form's own colors are left to ApplyProfile and are not copied
        /// back from the profile here.
        /// </summary>
        private void ApplyColorProfile(ColorProfile colorProfile)
        {
            var context = colorProfile;
            ColorProfile.ApplyProfile(this, ref context);
        }

        /// <summary>
        /// Defaults to a single OK button.
        /// </summary>
        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.None);
        }

        /// <summary>
        /// Defaults the first button as the default button.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// button1 sits rightmost, button2 in the middle and button3 leftmost. YesNoCancel
        /// therefore shows Yes on the right and Cancel on the left. A value not matched below
        /// leaves all three captions empty.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            string button1 = string.Empty;
            string button2 = string.Empty;
            string button3 = string.Empty;

            switch (buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    button1 = "Abort";
                    button2 = "Retry";
                    button3 = "Ignore";
                    break;

                case MessageBoxButtons.OK:
                    button1 = "OK";
                    break;

                case MessageBoxButtons.OKCancel:
                    button1 = "OK";
                    button2 = "Cancel";
                    break;

                case MessageBoxButtons.RetryCancel:
                    button1 = "Retry";
                    button2 = "Cancel";
                    break;

                case MessageBoxButtons.YesNo:
                    button1 = "Yes";
                    button2 = "No";
                    break;

                case MessageBoxButtons.YesNoCancel:
                    button1 = "Yes";
                    button2 = "No";
                    button3 = "Cancel";
                    break;
            }

            return Show(text, caption, button1, button2, button3, buttons, icon, defaultButton);
        }

        /// <summary>
        /// The using block disposes of the form as soon as ShowDialog returns, so the result has to
        /// be taken from the return value.
        /// </summary>
        public static DialogResult Show(string text, string caption, string button1, string button2, string button3, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            using (MsgBox msgBox = new MsgBox(text, caption, button1, button2, button3, buttons, icon, defaultButton))
            {
                msgBox.StartPosition = FormStartPosition.CenterParent;
                return msgBox.ShowDialog();
            }
        }

        private void ApplyMessage(string message)
        {
            labelMessage.Text = message;
        }

        private void ApplyCaption(string caption)
        {
            Text = caption;
        }

        /// <summary>
        /// Texts are set on all three buttons, including ones ApplyButtons later hides.
        /// </summary>
        private void ApplyButtonTexts(string b1, string b2, string b3)
        {
            button1.Text = b1;
            button2.Text = b2;
            button3.Text = b3;
        }

        /// <summary>
        /// Each Tag is the result OnButtonClicked hands back. Hidden buttons get DialogResult.None.
        /// A value matched by no case keeps the designer state: all three buttons visible with no
        /// Tag.
        /// </summary>
        private void ApplyButtons(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    {
                        button1.Visible = true;
                        button1.Tag = DialogResult.Abort;
                        button2.Visible = true;
                        button2.Tag = DialogResult.Retry;
                        button3.Visible = true;
                        button3.Tag = DialogResult.Ignore;
                        break;
                    }

                case MessageBoxButtons.OK:
                    {
                        button1.Visible = true;
                        button1.Tag = DialogResult.OK;
                        button2.Visible = false;
                        button2.Tag = DialogResult.None;
                        button3.Visible = false;
                        button3.Tag = DialogResult.None;
                        break;
                    }

                case MessageBoxButtons.OKCancel:
                    {
                        button1.Visible = true;
                        button1.Tag = DialogResult.OK;
                        button2.Visible = true;
                        button2.Tag = DialogResult.Cancel;
                        button3.Visible = false;
                        button3.Tag = DialogResult.None;
                        break;
                    }

                case MessageBoxButtons.RetryCancel:
                    {
                        button1.Visible = true;
                        button1.Tag = DialogResult.Retry;
                        button2.Visible = true;
                        button2.Tag = DialogResult.Cancel;
                        button3.Visible = false;
                        button3.Tag = DialogResult.None;
                        break;
                    }

                case MessageBoxButtons.YesNo:
                    {
                        button1.Visible = true;
                        button1.Tag = DialogResult.Yes;
                        button2.Visible = true;
                        button2.Tag = DialogResult.No;
                        button3.Visible = false;
                        button3.Tag = DialogResult.None;
                        break;
                    }

                case MessageBoxButtons.YesNoCancel:
                    {
                        button1.Visible = true;
                        button1.Tag = DialogResult.Yes;
                        button2.Visible = true;
                        button2.Tag = DialogResult.No;
                        button3.Visible = true;
                        button3.Tag = DialogResult.Cancel;
                        break;
                    }
            }
        }

        /// <summary>
        /// AcceptButton makes Enter click the chosen button, and OnActivated also gives it focus.
        /// </summary>
        private void ApplyDefaultButton(MessageBoxDefaultButton defaultButton)
        {
            switch (defaultButton)
            {
                case MessageBoxDefaultButton.Button1:
                    AcceptButton = button1;
                    break;

                case MessageBoxDefaultButton.Button2:
                    AcceptButton = button2;
                    break;

                case MessageBoxDefaultButton.Button3:
                    AcceptButton = button3;
                    break;
            }
        }

        /// <summary>
        /// Indexes follow the key order set in InitializeComponent: 0 information, 1 question, 2
        /// warning, 3 error. Error and Stop share Hand's value, and Information and Warning share
        /// Asterisk's and Exclamation's, so they land here too. Any other value keeps the image
        /// loaded from resources.
        /// </summary>
        private void ApplyIcon(MessageBoxIcon messageBoxIcon)
        {
            switch (messageBoxIcon)
            {
                case MessageBoxIcon.None:
                    pictureBox.Image = null;
                    break;

                case MessageBoxIcon.Hand:
                    pictureBox.Image = imageList.Images[3];
                    break;

                case MessageBoxIcon.Asterisk:
                    pictureBox.Image = imageList.Images[0];
                    break;

                case MessageBoxIcon.Question:
                    pictureBox.Image = imageList.Images[1];
                    break;

                case MessageBoxIcon.Exclamation:
                    pictureBox.Image = imageList.Images[2];
                    break;
            }
        }

        #region IColorProfile Members

        /// <summary>
        /// Called with a new profile so an open dialog recolors itself.
        /// </summary>
        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }

        /// <summary>
        /// Returns false, so this dialog accepts every profile change.
        /// </summary>
        public bool IgnoreProfileChanges
        {
            get { return false; }
        }

        #endregion

        #region Events

        /// <summary>
        /// A button without a DialogResult tag still closes the form. It just leaves DialogResult
        /// as it was.
        /// </summary>
        private void OnButtonClicked(object sender, EventArgs e)
        {
            if (sender is Button)
            {
                Button button = (Button) sender;
                if (button.Tag is DialogResult) DialogResult = (DialogResult) button.Tag;
                Close();
            }
        }

        /// <summary>
        /// Wired to Load but does nothing.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on each activation, so focus goes back to the default button whenever the dialog
        /// regains focus.
        /// </summary>
        private void OnActivated(object sender, EventArgs e)
        {
            if (AcceptButton is Button)
            {
                ((Button)AcceptButton).Focus();
            }
        }

        #endregion

        #region IDispose

        /// <summary>
        /// Builds the controls and loads the image list and the initial picture from the form's
        /// resources. TopMost keeps the box above other windows.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgBox));
            button1 = new Button();
            button2 = new Button();
            pictureBox = new PictureBox();
            labelMessage = new Label();
            button3 = new Button();
            imageList = new ImageList(components);
            ((ISupportInitialize)(pictureBox)).BeginInit();
            SuspendLayout();
            button1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            button1.FlatStyle = FlatStyle.Flat;
            button1.Location = new System.Drawing.Point(207, 72);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(87, 24);
            button1.TabIndex = 0;
            button1.Text = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new System.EventHandler(OnButtonClicked);
            button2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            button2.FlatStyle = FlatStyle.Flat;
            button2.Location = new System.Drawing.Point(114, 72);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(87, 24);
            button2.TabIndex = 1;
            button2.Text = "button2";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new System.EventHandler(OnButtonClicked);
            pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            pictureBox.Location = new System.Drawing.Point(22, 21);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new System.Drawing.Size(32, 32);
            pictureBox.TabIndex = 2;
            pictureBox.TabStop = false;
            labelMessage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            labelMessage.Location = new System.Drawing.Point(60, 9);
            labelMessage.Name = "labelMessage";
            labelMessage.Size = new System.Drawing.Size(234, 60);
            labelMessage.TabIndex = 3;
            labelMessage.Text = "The message";
            labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button3.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            button3.FlatStyle = FlatStyle.Flat;
            button3.Location = new System.Drawing.Point(21, 72);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(87, 24);
            button3.TabIndex = 2;
            button3.Text = "button3";
            button3.UseVisualStyleBackColor = true;
            button3.Click += new System.EventHandler(OnButtonClicked);
            imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            imageList.TransparentColor = System.Drawing.Color.Transparent;
            imageList.Images.SetKeyName(0, "Information_32.png");
            imageList.Images.SetKeyName(1, "Question_32.png");
            imageList.Images.SetKeyName(2, "Warning_32.png");
            imageList.Images.SetKeyName(3, "Error_32.png");
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(299, 100);
            Controls.Add(button3);
            Controls.Add(labelMessage);
            Controls.Add(pictureBox);
            Controls.Add(button2);
            Controls.Add(button1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "MsgBox";
            Text = "MsgBox";
            TopMost = true;
            Activated += new System.EventHandler(OnActivated);
            Load += new System.EventHandler(OnLoad);
            ((ISupportInitialize)(pictureBox)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Disposing of components releases the image list it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}

/*
 * Shows a fixed-size tool window with a logo, the invitee and OK/Cancel buttons, colored from the
 * active color profile when it is built. Assigning Invitees switches the layout: several names go
 * into a sorted, read-only drop-down, while zero or one name goes into a label. The picked name is
 * kept in Invitee, which ToString also returns. The buttons carry DialogResult values, so either
 * one ends a modal ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Windows.Forms.Dialogs
{
    public class InviteDialog : Form
    {
        private Button buttonOk;
        private Button buttonCancel;
        private ComboBox comboBoxInvitees;

        private Container components = null;

        private PictureBox pictureBoxLogo;
        private Label labelMessage;

        public InviteDialog()
        {
            InitializeComponent();
            // The profile is copied to a local so it can be passed by ref, and the form's colors
            // are read from that copy after ApplyProfile returns.
            ApplyColorProfile(ColorProfile.ActiveProfile);
        }

        private void ApplyColorProfile(ColorProfile activeProfile)
        {
            var colorProfile = activeProfile;
            ColorProfile.ApplyProfile(this, ref colorProfile);
            BackColor = colorProfile.DialogBackColor;
            ForeColor = colorProfile.DialogForeColor;
        }

        #region Properties

        public string ButtonOkText
        {
            get => buttonOk.Text;

            set => buttonOk.Text = value;
        }

        public string ButtonCancelText
        {
            get => buttonCancel.Text;

            set => buttonCancel.Text = value;
        }

        public string Caption
        {
            get => Text;

            set => Text = value;
        }

        public Image Logo
        {
            get => pictureBoxLogo.Image;

            set => pictureBoxLogo.Image = value;
        }

        public string Invitee { get; set; }

        /// <summary>
        /// Write-only: the list cannot be read back, only the chosen name through Invitee.
        /// </summary>
        public List<string> Invitees
        {
            set => ApplyInvitees(value);
        }

        public override string ToString()
        {
            return Invitee;
        }

        #endregion

        #region Gui Handling

        /// <summary>
        /// Re-posts itself to the UI thread when needed. With two or more names it sorts the
        /// caller's list in place and selects the first, e.g. ["Zoe","Al"] becomes ["Al","Zoe"] and
        /// Invitee is "Al". With one name it shows it in the label, and an empty list shows "NULL".
        /// </summary>
        private void ApplyInvitees(List<string> invitees)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<List<string>>(ApplyInvitees), invitees);
            }
            else
            {
                if (invitees.Count > 1)
                {
                    comboBoxInvitees.Visible = true;
                    labelMessage.Visible = false;
                    invitees.Sort();
                    comboBoxInvitees.Items.AddRange(invitees.ToArray());
                    comboBoxInvitees.SelectedIndex = 0;
                    Invitee = invitees.First();
                }
                else
                {
                    comboBoxInvitees.Visible = false;
                    labelMessage.Visible = true;
                    Invitee = invitees.FirstOrDefault() ?? "NULL";
                    labelMessage.Text = Invitee;
                }
            }
        }

        /// <summary>
        /// The focus check ignores the SelectedIndexChanged raised by setting SelectedIndex in
        /// ApplyInvitees, where Invitee is already assigned directly.
        /// </summary>
        private void OnInviteeChanged(object sender, EventArgs e)
        {
            if (comboBoxInvitees.Focused) Invitee = comboBoxInvitees.SelectedItem.ToString();
        }

        /// <summary>
        /// Marking every typed character handled stops editing of the combo box text, so a value
        /// can only come from the list.
        /// </summary>
        private void OnInviteesKeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        #endregion

        #region Component Designer

        private void InitializeComponent()
        {
            buttonOk = new Button();
            buttonCancel = new Button();
            comboBoxInvitees = new ComboBox();
            pictureBoxLogo = new PictureBox();
            labelMessage = new Label();
            ((ISupportInitialize) pictureBoxLogo).BeginInit();
            SuspendLayout();
            
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.FlatStyle = FlatStyle.Flat;
            buttonOk.Location = new Point(357, 48);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(87, 27);
            buttonOk.TabIndex = 0;
            buttonOk.Text = "OK";
            buttonOk.UseVisualStyleBackColor = true;

            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.Flat;
            buttonCancel.Location = new Point(262, 48);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(87, 27);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;

            comboBoxInvitees.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            comboBoxInvitees.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            comboBoxInvitees.FormattingEnabled = true;
            comboBoxInvitees.Location = new Point(92, 6);
            comboBoxInvitees.Name = "comboBoxInvitees";
            comboBoxInvitees.Size = new Size(352, 28);
            comboBoxInvitees.TabIndex = 3;
            comboBoxInvitees.Visible = false;
            comboBoxInvitees.SelectedIndexChanged += OnInviteeChanged;
            comboBoxInvitees.KeyPress += OnInviteesKeyPress;

            pictureBoxLogo.Location = new System.Drawing.Point(12, 6);
            pictureBoxLogo.Name = "pictureBoxLogo";
            pictureBoxLogo.Size = new System.Drawing.Size(71, 74);
            pictureBoxLogo.TabIndex = 4;
            pictureBoxLogo.TabStop = false;

            labelMessage.AutoSize = true;
            labelMessage.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            labelMessage.Location = new System.Drawing.Point(89, 9);
            labelMessage.Name = "labelMessage";
            labelMessage.Size = new System.Drawing.Size(45, 20);
            labelMessage.TabIndex = 2;
            labelMessage.Text = "Invite";
            labelMessage.UseMnemonic = false;

            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(458, 88);
            Controls.Add(pictureBoxLogo);
            Controls.Add(labelMessage);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            Controls.Add(comboBoxInvitees);
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InviteDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "InviteDialog";
            ((ISupportInitialize) pictureBoxLogo).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// components is never assigned in this class, so only the base disposal does work here.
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

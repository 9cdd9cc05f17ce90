/*
 * Dialog that collects a device address and an optional description, applying the active color
 * profile and localized texts when it is constructed. Callers preset or read both texts through
 * Device and Description, and OK is enabled only while the device text parses as a device and
 * host. KnownDevices is a list the caller can store and read back; nothing else in this dialog
 * reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;

#pragma warning disable S1226 // Method parameters, caught exceptions and foreach variables' initial values should not be ignored
namespace Lormevan.OXE.Dialogs
{
    public class frmDeviceInput : Form
    {
        /// <summary>
        /// Hidden from debugger views; it only backs KnownDevices.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<SettingsDeviceInfo> m_KnownDevices;
        private Button buttonOk;
        private Button buttonCancel;
        private Label labelDevice;
        private Label labelDescription;
        private TextBox textBoxDevice;
        private TextBox textBoxDescription;
        /// <summary>
        /// Stays null unless the designer adds components, which is why Dispose checks it before
        /// disposing.
        /// </summary>
        private IContainer components = null;

        public frmDeviceInput(ComponentResourceManager settingsResources)
        {
            // Controls must exist before colors and localized texts are applied; the localized
            // texts replace the designer defaults.
            InitializeComponent();
            InitializeColors(ColorProfile.ActiveProfile);
            InitializeLocalization(settingsResources);
        }

        /// <summary>
        /// Returns the same list reference that was assigned; no copy is made and no duplicates are
        /// checked.
        /// </summary>
        public List<SettingsDeviceInfo> KnownDevices
        {
            get => m_KnownDevices;
            set => m_KnownDevices = value;
        }

        public string Device
        {
            get => textBoxDevice.Text;
            // Assigning a different value raises TextChanged, so OK's state follows text set in
            // code too.
            set => textBoxDevice.Text = value;
        }

        public string Description
        {
            get => textBoxDescription.Text;
            // The description box has no TextChanged handler, so setting this never changes
            // whether OK is enabled.
            set => textBoxDescription.Text = value;
        }

        private void InitializeLocalization(ComponentResourceManager resources)
        {
            // The title and the device label use the same resource key.
            Text = resources.GetString("Settings.Connection.Devices");
            labelDevice.Text = resources.GetString("Settings.Connection.Devices");
            // ResourceManager.GetString returns null when a key is missing, so a missing key
            // leaves the control without the designer text.
            labelDescription.Text = resources.GetString("Settings.Connection.Description");
            buttonOk.Text = resources.GetString("Settings.Button.OK");
            buttonCancel.Text = resources.GetString("Settings.Button.Cancel");
        }

        private void InitializeColors(ColorProfile profile)
        {
            ColorProfile.ApplyProfile(this, ref profile);
        }

        private void HandleShowPasswordCheckedChanged(object sender, EventArgs e)
        {
            // Wired to the device box's TextChanged, so OK is re-evaluated on every edit; OK
            // starts disabled and stays so until the address parses.
            buttonOk.Enabled = Validate();
        }

        /// <summary>
        /// Named to match Form.Validate's signature, so it hides that inherited method inside this
        /// class.
        /// </summary>
        private bool Validate()
        {
            // Only the device text decides validity, and the parsed parts are discarded; the
            // description is never checked.
            return SettingsDeviceInfo.TryParseDeviceAndHost(textBoxDevice.Text, out _, out _);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false the call comes from the finalizer, and managed components
            // must not be touched then.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            buttonOk = new Button();
            buttonCancel = new Button();
            labelDevice = new Label();
            labelDescription = new Label();
            textBoxDevice = new TextBox();
            textBoxDescription = new TextBox();
            SuspendLayout();
            //
            // buttonOk
            //
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Enabled = false;
            buttonOk.FlatStyle = FlatStyle.Flat;
            buttonOk.Location = new Point(370, 53);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 2;
            buttonOk.Text = "OK";
            buttonOk.UseVisualStyleBackColor = true;
            //
            // buttonCancel
            //
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.Flat;
            buttonCancel.Location = new Point(289, 53);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            //
            // labelDevice
            //
            labelDevice.AutoSize = true;
            labelDevice.Location = new Point(12, 9);
            labelDevice.Name = "labelDevice";
            labelDevice.Size = new Size(41, 13);
            labelDevice.TabIndex = 2;
            labelDevice.Text = "Devices";
            //
            // labelDescription
            //
            labelDescription.AutoSize = true;
            labelDescription.Location = new Point(250, 7);
            labelDescription.Name = "labelDescription";
            labelDescription.Size = new Size(60, 13);
            labelDescription.TabIndex = 3;
            labelDescription.Text = "Description";
            //
            // textBoxDevice
            //
            textBoxDevice.Location = new Point(15, 25);
            textBoxDevice.MaxLength = 128;
            textBoxDevice.Name = "textBoxDevice";
            textBoxDevice.Size = new Size(232, 20);
            textBoxDevice.TabIndex = 0;
            textBoxDevice.TextChanged += new EventHandler(HandleShowPasswordCheckedChanged);
            //
            // textBoxDescription
            //
            textBoxDescription.Location = new Point(252, 25);
            textBoxDescription.Name = "textBoxDescription";
            textBoxDescription.Size = new Size(193, 20);
            textBoxDescription.TabIndex = 1;
            //
            // frmDeviceInput
            //
            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(457, 88);
            Controls.Add(textBoxDescription);
            Controls.Add(textBoxDevice);
            Controls.Add(labelDescription);
            Controls.Add(labelDevice);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "frmDeviceInput";
            Text = "Devices";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}

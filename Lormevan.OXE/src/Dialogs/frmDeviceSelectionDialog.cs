using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;

namespace Lormevan.OXE.Dialogs
{
    /// <summary>
    /// Lets the operator choose the device to sign in with when several are configured. At
    /// application start-up the default device (or the first one) is taken by itself once the
    /// countdown runs out.
    /// </summary>
    public class frmDeviceSelectionDialog : Form
    {
        private const int StartupTimeoutSeconds = 10;

        private ListBox listBoxDevices;
        private Button buttonOk;
        private Button buttonCancel;
        private Timer countdownTimer;
        private int secondsLeft;
        private string okText;
        private IContainer components = null;

        public event EventHandler Ok;

        public frmDeviceSelectionDialog()
        {
            InitializeComponent();
            var e = ColorProfile.ActiveProfile;
            ColorProfile.ApplyProfile(this, ref e);
            var resources = new ComponentResourceManager(typeof(Lormevan.OXE.Culture.General));
            Text = resources.GetString("DeviceSelectionDialog.Caption");
            okText = resources.GetString("Button.OK");
            buttonOk.Text = okText;
            buttonCancel.Text = resources.GetString("Button.Cancel");
        }

        /// <summary>
        /// True at application start-up: the choice is then made by itself after a countdown.
        /// </summary>
        public bool ApplicationStartupContext { get; set; }

        public SettingsDeviceInfo SelectedDevice => listBoxDevices.SelectedItem as SettingsDeviceInfo;

        public void SetDevices(List<SettingsDeviceInfo> devices, string defaultDevice)
        {
            listBoxDevices.Items.Clear();
            foreach (var device in devices)
            {
                int index = listBoxDevices.Items.Add(device);
                if (device.Device == defaultDevice)
                    listBoxDevices.SelectedIndex = index;
            }
            if (listBoxDevices.SelectedIndex < 0 && listBoxDevices.Items.Count > 0)
                listBoxDevices.SelectedIndex = 0;
            buttonOk.Enabled = listBoxDevices.SelectedIndex >= 0;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (ApplicationStartupContext && buttonOk.Enabled)
            {
                secondsLeft = StartupTimeoutSeconds;
                buttonOk.Text = string.Format("{0} ({1})", okText, secondsLeft);
                countdownTimer.Start();
            }
        }

        private void OnCountdownTick(object sender, EventArgs e)
        {
            secondsLeft--;
            buttonOk.Text = string.Format("{0} ({1})", okText, secondsLeft);
            if (secondsLeft <= 0)
                Accept();
        }

        private void StopCountdown(object sender, EventArgs e)
        {
            countdownTimer.Stop();
            buttonOk.Text = okText;
            buttonOk.Enabled = listBoxDevices.SelectedIndex >= 0;
        }

        private void Accept()
        {
            countdownTimer.Stop();
            DialogResult = DialogResult.OK;
            Ok?.Invoke(this, EventArgs.Empty);
            // A modeless dialog does not close on DialogResult.
            if (!Modal)
                Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            listBoxDevices = new ListBox();
            buttonOk = new Button();
            buttonCancel = new Button();
            countdownTimer = new Timer(components);
            SuspendLayout();
            //
            // listBoxDevices
            //
            listBoxDevices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listBoxDevices.Location = new Point(12, 12);
            listBoxDevices.Name = "listBoxDevices";
            listBoxDevices.Size = new Size(336, 134);
            listBoxDevices.TabIndex = 0;
            listBoxDevices.SelectedIndexChanged += StopCountdown;
            listBoxDevices.DoubleClick += (s, e) => { if (SelectedDevice != null) Accept(); };
            //
            // buttonOk
            //
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.FlatStyle = FlatStyle.Flat;
            buttonOk.Location = new Point(192, 156);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 1;
            buttonOk.Click += (s, e) => Accept();
            //
            // buttonCancel
            //
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.Flat;
            buttonCancel.Location = new Point(273, 156);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Click += (s, e) => { countdownTimer.Stop(); if (!Modal) Close(); };
            //
            // countdownTimer
            //
            countdownTimer.Interval = 1000;
            countdownTimer.Tick += OnCountdownTick;
            //
            // frmDeviceSelectionDialog
            //
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(360, 191);
            Controls.Add(listBoxDevices);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmDeviceSelectionDialog";
            ShowInTaskbar = false;
            ResumeLayout(false);
        }
    }
}

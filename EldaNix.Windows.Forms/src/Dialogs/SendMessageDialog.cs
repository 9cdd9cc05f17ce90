using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Windows.Forms.Dialogs
{
    /// <summary>
    /// Modeless dialog to write a message to one contact: a template picker, the text, a priority
    /// and Send/Cancel. It only raises events; the owner sends the message and closes the dialog.
    /// </summary>
    public class SendMessageDialog : Form
    {
        public class TemplateEventArgs : EventArgs
        {
            public string Template { get; set; }
        }

        public event EventHandler<TemplateEventArgs> Template;
        public event EventHandler SendMessage;
        public event EventHandler CancelOperation;

        private Label labelTemplates;
        private ComboBox comboBoxTemplates;
        private TextBox textBoxMessage;
        private RadioButton radioStandard;
        private RadioButton radioInformation;
        private RadioButton radioImportant;
        private RadioButton radioHigh;
        private Label labelError;
        private Button buttonSend;
        private Button buttonCancel;

        /// <summary>
        /// The first template entry is empty, for no template. The captions come from the owner
        /// through the properties, so the resources are not read here.
        /// </summary>
        public SendMessageDialog(ResourceManager resources, IEnumerable<string> templates, string defaultTemplate)
        {
            InitializeComponent();
            comboBoxTemplates.Items.Add(string.Empty);
            if (templates != null)
                foreach (var t in templates) comboBoxTemplates.Items.Add(t);
            // A null default, or one that is not in the list (IndexOf uses exact equality),
            // selects the empty entry at index 0.
            int index = comboBoxTemplates.Items.IndexOf(defaultTemplate ?? string.Empty);
            comboBoxTemplates.SelectedIndex = index < 0 ? 0 : index;
            // Subscribed after the preselection, so opening the dialog raises no Template event.
            comboBoxTemplates.SelectedIndexChanged += OnTemplateChanged;
            ColorProfileChanged(ColorProfile.ActiveProfile);
        }

        #region Properties

        public string Message
        {
            get => textBoxMessage.Text;
            set => textBoxMessage.Text = value;
        }

        public string Templates
        {
            get => labelTemplates.Text;
            set => labelTemplates.Text = value;
        }

        public string Send
        {
            get => buttonSend.Text;
            set => buttonSend.Text = value;
        }

        public string Cancel
        {
            get => buttonCancel.Text;
            set => buttonCancel.Text = value;
        }

        public string PrioStandard
        {
            get => radioStandard.Text;
            set => radioStandard.Text = value;
        }

        public string PrioInformation
        {
            get => radioInformation.Text;
            set => radioInformation.Text = value;
        }

        public string PrioImportant
        {
            get => radioImportant.Text;
            set => radioImportant.Text = value;
        }

        public string PrioHigh
        {
            get => radioHigh.Text;
            set => radioHigh.Text = value;
        }

        /// <summary>
        /// Without urgent support the urgent choice is disabled, and a selected one falls back to
        /// standard.
        /// </summary>
        public bool SupportsUrgentPriority
        {
            get => radioHigh.Enabled;
            set
            {
                radioHigh.Enabled = value;
                // Disabling a radio button does not uncheck it, so without this Priority would
                // still return 4.
                if (!value && radioHigh.Checked) radioStandard.Checked = true;
            }
        }

        /// <summary>
        /// Numbered as RainbowMessagePriority, which the owner casts it to: 1 standard,
        /// 2 information, 3 important, 4 urgent.
        /// </summary>
        public int Priority
        {
            get
            {
                // Urgent is tested first. Radio buttons in one container are exclusive, so
                // normally only one is checked.
                if (radioHigh.Checked) return 4;
                if (radioImportant.Checked) return 3;
                if (radioInformation.Checked) return 2;
                return 1;
            }
        }

        #endregion

        public void ShowErrorMessage(string message)
        {
            // The owner may report errors from a non-UI thread. Invoke blocks until the label is
            // updated.
            if (InvokeRequired)
            {
                Invoke(new Action<string>(ShowErrorMessage), message);
                return;
            }
            labelError.Text = message;
            // A null or empty message hides the label.
            labelError.Visible = !string.IsNullOrEmpty(message);
        }

        public void ColorProfileChanged(ColorProfile newProfile)
        {
            var profile = newProfile;
            // ApplyProfile may change profile through ref, so the colours below are read from the
            // value after the call.
            ColorProfile.ApplyProfile(this, ref profile);
            BackColor = profile.DialogBackColor;
            ForeColor = profile.DialogForeColor;
            // Set after the profile is applied, so errors stay red in every profile.
            labelError.ForeColor = Color.Red;
        }

        private void OnTemplateChanged(object sender, EventArgs e)
        {
            // The empty entry passes "" rather than null.
            Template?.Invoke(this, new TemplateEventArgs { Template = comboBoxTemplates.SelectedItem as string });
        }

        private void OnSendClicked(object sender, EventArgs e)
        {
            // The previous error is hidden before the owner checks the message again.
            labelError.Visible = false;
            SendMessage?.Invoke(this, EventArgs.Empty);
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            CancelOperation?.Invoke(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            labelTemplates = new Label();
            comboBoxTemplates = new ComboBox();
            textBoxMessage = new TextBox();
            radioStandard = new RadioButton();
            radioInformation = new RadioButton();
            radioImportant = new RadioButton();
            radioHigh = new RadioButton();
            labelError = new Label();
            buttonSend = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            labelTemplates.Location = new Point(12, 12);
            labelTemplates.Size = new Size(90, 21);
            labelTemplates.TextAlign = ContentAlignment.MiddleLeft;
            labelTemplates.Text = "Templates";

            comboBoxTemplates.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxTemplates.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxTemplates.Location = new Point(108, 12);
            comboBoxTemplates.Size = new Size(300, 21);
            comboBoxTemplates.TabIndex = 0;

            textBoxMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBoxMessage.Location = new Point(12, 42);
            textBoxMessage.Multiline = true;
            textBoxMessage.ScrollBars = ScrollBars.Vertical;
            textBoxMessage.Size = new Size(396, 120);
            textBoxMessage.TabIndex = 1;

            var priorities = new[] { radioStandard, radioInformation, radioImportant, radioHigh };
            for (int i = 0; i < priorities.Length; i++)
            {
                priorities[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                priorities[i].AutoSize = true;
                priorities[i].Location = new Point(12 + i * 100, 170);
                priorities[i].TabIndex = 2 + i;
            }
            radioStandard.Text = "Standard";
            radioInformation.Text = "Information";
            radioImportant.Text = "Important";
            radioHigh.Text = "Urgent";
            radioStandard.Checked = true;

            labelError.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            labelError.Location = new Point(12, 196);
            labelError.Size = new Size(214, 27);
            labelError.Visible = false;

            buttonSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonSend.FlatStyle = FlatStyle.Flat;
            buttonSend.Location = new Point(321, 196);
            buttonSend.Size = new Size(87, 27);
            buttonSend.TabIndex = 6;
            buttonSend.Text = "Send";
            buttonSend.Click += OnSendClicked;

            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.FlatStyle = FlatStyle.Flat;
            buttonCancel.Location = new Point(228, 196);
            buttonCancel.Size = new Size(87, 27);
            buttonCancel.TabIndex = 7;
            buttonCancel.Text = "Cancel";
            buttonCancel.Click += OnCancelClicked;

            ClientSize = new Size(420, 235);
            Controls.AddRange(new Control[] { labelTemplates, comboBoxTemplates, textBoxMessage, radioStandard, radioInformation, radioImportant, radioHigh, labelError, buttonSend, buttonCancel });
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SendMessageDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

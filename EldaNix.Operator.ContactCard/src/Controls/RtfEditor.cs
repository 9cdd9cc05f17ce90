using System;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Properties;

namespace EldaNix.Operator.ContactCard.Controls
{
    /// <summary>
    /// Rich text box that is read-only until the operator presses Edit. Save keeps the text and
    /// raises RtfTextChanged; Cancel puts the text back. EditMode reports every switch.
    /// </summary>
    [System.ComponentModel.DesignerCategory("Code")]
    public class RtfEditor : UserControl
    {
        private readonly RichTextBox _richTextBox;
        private readonly Panel _toolbar;
        private readonly Button _buttonEdit;
        private readonly Button _buttonSave;
        private readonly Button _buttonCancel;
        private bool _editingMode;
        private bool _readOnly;
        private string _savedText;

        public event EventHandler RtfTextChanged;
        public event EventHandler<BoolEventArgs> EditMode;

        public RtfEditor()
        {
            _richTextBox = new RichTextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, ReadOnly = true, Name = "richTextBox" };
            _buttonEdit = CreateButton("buttonEdit", Resources.Edit_18x18, 3);
            _buttonSave = CreateButton("buttonSave", Resources.OK_18x18, 3);
            _buttonCancel = CreateButton("buttonCancel", Resources.Cancel_18x18, 38);
            _buttonEdit.Click += (sender, args) => StartEditing();
            _buttonSave.Click += (sender, args) => SaveEditing();
            _buttonCancel.Click += (sender, args) => CancelEditing();
            _toolbar = new Panel { Dock = DockStyle.Left, Width = 37, Name = "panelToolbar" };
            _toolbar.Controls.AddRange(new Control[] { _buttonEdit, _buttonSave, _buttonCancel });
            Controls.Add(_richTextBox);
            Controls.Add(_toolbar);
            ApplyButtons();
        }

        public string RtfText
        {
            get => _richTextBox.Rtf;
            set
            {
                try
                {
                    // Anything that does not start like RTF is taken as plain text.
                    if (!string.IsNullOrEmpty(value) && value.StartsWith(@"{\rtf"))
                        _richTextBox.Rtf = value;
                    else
                        _richTextBox.Text = value ?? string.Empty;
                }
                catch (ArgumentException)
                {
                    _richTextBox.Text = value;
                }
            }
        }

        /// <summary>
        /// A read-only editor hides its toolbar and leaves edit mode.
        /// </summary>
        public bool ReadOnly
        {
            get => _readOnly;
            set
            {
                _readOnly = value;
                if (value) EditingMode = false;
                ApplyButtons();
            }
        }

        public bool EditingMode
        {
            get => _editingMode;
            set
            {
                if (value && _readOnly) return;
                var changed = _editingMode != value;
                _editingMode = value;
                _richTextBox.ReadOnly = !value;
                ApplyButtons();
                if (changed) EditMode?.Invoke(this, new BoolEventArgs(value));
            }
        }

        public Color RtfBackColor
        {
            get => _richTextBox.BackColor;
            set => _richTextBox.BackColor = value;
        }

        private void StartEditing()
        {
            _savedText = RtfText;
            EditingMode = true;
            _richTextBox.Focus();
        }

        private void SaveEditing()
        {
            EditingMode = false;
            RtfTextChanged?.Invoke(this, EventArgs.Empty);
        }

        private void CancelEditing()
        {
            RtfText = _savedText;
            EditingMode = false;
        }

        private void ApplyButtons()
        {
            _toolbar.Visible = !_readOnly;
            _buttonEdit.Visible = !_editingMode;
            _buttonSave.Visible = _editingMode;
            _buttonCancel.Visible = _editingMode;
        }

        private static Button CreateButton(string name, Image image, int top)
        {
            var button = new Button
            {
                Name = name,
                Image = image,
                Location = new Point(3, top),
                Size = new Size(28, 28),
                FlatStyle = FlatStyle.Flat,
                AccessibleName = name,
                AccessibleRole = AccessibleRole.PushButton
            };
            button.FlatAppearance.BorderSize = 0;
            return button;
        }
    }
}

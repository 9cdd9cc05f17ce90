using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Dialogs
{
    /// <summary>
    /// Lets the operator pick one of the message templates. The default template is selected
    /// first; a double click or OK confirms.
    /// </summary>
    public class MessageTemplateSelector : Form
    {
        private readonly ListBox _listTemplates;
        private readonly Button _buttonOk;
        private readonly Button _buttonCancel;

        public MessageTemplateSelector(List<IMessageTemplate> templates)
        {
            // The list shows each template's Name; the item itself is kept, so SelectedTemplate
            // can return it.
            _listTemplates = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(IMessageTemplate.Name), Name = "listTemplates", IntegralHeight = false };
            _buttonOk = new Button { Name = "buttonOk", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 90 };
            _buttonCancel = new Button { Name = "buttonCancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Width = 90 };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 32, Padding = new Padding(4) };
            buttons.Controls.Add(_buttonOk);
            buttons.Controls.Add(_buttonCancel);
            // A Fill control has to be added before the docked panel, so it takes only the space
            // the panel leaves.
            Controls.Add(_listTemplates);
            Controls.Add(buttons);

            // A null list is treated as empty.
            foreach (var template in templates ?? new List<IMessageTemplate>())
            {
                _listTemplates.Items.Add(template);
                // When several templates are marked default, the last one stays selected.
                if (template.IsDefault) _listTemplates.SelectedItem = template;
            }
            // With no default, the first template is selected. With an empty list nothing is
            // selected and SelectedTemplate is null.
            if (_listTemplates.SelectedIndex < 0 && _listTemplates.Items.Count > 0) _listTemplates.SelectedIndex = 0;
            _listTemplates.DoubleClick += (sender, args) =>
            {
                if (SelectedTemplate == null) return;
                // Setting DialogResult closes the modal form, just as OK does.
                DialogResult = DialogResult.OK;
            };

            AcceptButton = _buttonOk;
            CancelButton = _buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 240);
            var profile = ColorProfile.ActiveProfile;
            ColorProfile.ApplyProfile(this, ref profile);
        }

        public string ButtonOkText
        {
            get => _buttonOk.Text;
            set => _buttonOk.Text = value;
        }

        public string ButtonCancelText
        {
            get => _buttonCancel.Text;
            set => _buttonCancel.Text = value;
        }

        public IMessageTemplate SelectedTemplate => _listTemplates.SelectedItem as IMessageTemplate;
    }
}

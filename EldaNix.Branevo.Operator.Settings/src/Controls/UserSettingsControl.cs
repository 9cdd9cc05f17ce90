/*
 * Provides a two-tab settings panel: a General tab for start-at-logon, BLF, first-name search,
 * search timeout and font size, and a Messaging tab for editing named message templates. The
 * UserSettings setter takes a clone of the given settings, pushes it into the controls and loads
 * its templates into a name-keyed dictionary that backs the template combo box. Handlers copy user
 * edits back into that clone or dictionary only while the edited control has focus, so the
 * control's own programmatic updates do not set HasChanges. Macro buttons insert their Tag text
 * into the template body on double-click or by drag and drop. The UserSettings getter writes the
 * dictionary's templates back and returns a clone.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Branevo.Operator.Settings.Properties;
using EldaNix.Windows.Forms.Dialogs;
using EldaNix.Windows.Forms.Rendering;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Windows.Forms;
namespace EldaNix.Branevo.Operator.Settings.Controls
{
    public class UserSettingsControl : SettingsControl
    {
        public static string Uid = "81448632-2EEF-48DE-BF10-E9DB61B2404E";
        /// <summary>
        /// Upper bound on template count; SetMessageTemplateButtonState disables the add button
        /// once the dictionary holds this many.
        /// </summary>
        private const int MaxTemplates = 10;
        /// <summary>
        /// Rectangle around the point where a macro button was pressed; Rectangle.Empty means no
        /// drag is pending.
        /// </summary>
        private Rectangle _dragBox;
        /// <summary>
        /// Macro button from the last mouse-down, whose Tag becomes the dragged text.
        /// </summary>
        private ButtonX _draggedButton;
        /// <summary>
        /// Templates keyed by their Name; the key must stay equal to the template's Name, which is
        /// why a rename removes the entry and adds it back under the new name.
        /// </summary>
        private Dictionary<string, IMessageTemplate> _messageTemplates;
        /// <summary>
        /// Key of the template currently shown in the subject and body boxes; the subject and body
        /// handlers write into the entry with this key.
        /// </summary>
        private string _activeTemplate;
        private string _activeTemplateNewName;
        /// <summary>
        /// Localized strings for captions, watermarks and the remove-confirmation dialog.
        /// </summary>
        private readonly ComponentResourceManager _resources;
        /// <summary>
        /// Private clone of the settings given to the UserSettings setter; the checkbox and numeric
        /// handlers write into it, so the setter must run before the user can edit.
        /// </summary>
        private UserSettings _userSettings;
        /// <summary>
        /// Macro button that turns on standard click and double-click handling so MouseDoubleClick
        /// is raised, and paints a dotted border over the button face.
        /// </summary>
        public class DoubleClickButton : ButtonX
        {
            public DoubleClickButton()
            {
                // Set standard click and double click styles
                SetStyle(ControlStyles.StandardClick, true);
                SetStyle(ControlStyles.StandardDoubleClick, true);
                // Starts from the active color profile's button border; the designer code later
                // sets an explicit color per button.
                BorderColor = ColorProfile.ActiveProfile.ButtonBorder;
                BorderWidth = 2;
            }

            public int BorderWidth { get; set; }

            public Color BorderColor { get; set; }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                // A width of zero turns the dotted border off and leaves only the base painting.
                if (BorderWidth == 0)
                {
                    return;
                }
                using (Pen pen = new Pen(BorderColor, BorderWidth))
                {
                    pen.DashCap = System.Drawing.Drawing2D.DashCap.Flat;
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    // Draws over the clip rectangle passed to this paint call, not over the full
                    // bounds.
                    e.Graphics.DrawRectangle(pen, e.ClipRectangle);
                }
            }
        }

        /// <summary>
        /// Combo box entry wrapping a template; its ToString supplies the displayed name, which the
        /// remove and rename code also uses as the dictionary key.
        /// </summary>
        public class MessageTemplateListItem
        {
            public IMessageTemplate Template { get; set; }

            public override string ToString()
            {
                return Template != null ? Template.Name : String.Empty;
            }
        }

        /// <summary>
        /// The order of calls matters: InitializeComponent creates the controls, the default
        /// template must exist before the list is filled, and the macro tags are set after the
        /// designer code has set each Tag to an empty string.
        /// </summary>
        public UserSettingsControl(ComponentResourceManager resources)
        {
            InitializeComponent();

            _resources = resources;
            _dragBox = Rectangle.Empty;

            SetupDefaultTemplate();
            PopulateMessageTemplateList();
            ApplyMessageTemplateMacros();
            TranslateUi();
            ApplyColorProfile(ColorProfile.ActiveProfile);

            // TextChanged is subscribed here, after setup, so the designer's initial values do not
            // reach the handlers.
            numericSearchTimeout.TextChanged += OnSearchTimeoutTextChanged;
            numericUpDownFontSize.TextChanged += OnFontSizeTextChanged;
        }

        /// <summary>
        /// Forwards typed text to OnFontSizeChanged only when it parses as an integer within the
        /// control's Minimum and Maximum; for example "25" is dropped because the maximum is 18.
        /// </summary>
        private void OnFontSizeTextChanged(object sender, EventArgs e)
        {
            var value = numericUpDownFontSize.Text;

            if (int.TryParse(value, out var num))
            {
                if (num >= numericUpDownFontSize.Minimum && num <= numericUpDownFontSize.Maximum)
                {
                    OnFontSizeChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// Same check as the font-size handler, against the timeout range of 3 to 10.
        /// </summary>
        private void OnSearchTimeoutTextChanged(object sender, EventArgs e)
        {
            var value = numericSearchTimeout.Text;

            if (int.TryParse(value, out var num))
            {
                if (num >= numericSearchTimeout.Minimum && num <= numericSearchTimeout.Maximum)
                {
                    OnSearchTimeoutChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// The dark profiles keep the designer's add, edit and remove images; every other profile
        /// swaps in the gray variants before the profile is applied to the whole control tree.
        /// </summary>
        private void ApplyColorProfile(ColorProfile profile)
        {
            // Ensure control supports custom back color. Otherwise, the theme may not be applied to the button.
            cboMessageTemplates.UseCustomBackColor = true;

            switch (profile.Name)
            {
                case "Dark":
                case "RainbowDark":
                    break;

                default:
                    buttonAddMessageTemplate.Image = Resources.Add_Gray_16x16;
                    buttonEditMessageTemplate.Image = Resources.Edit_Gray_16x16;
                    buttonRemoveMessageTemplate.Image = Resources.Remove_Gray_16x16;
                    break;
            }

            // ApplyProfile takes its argument by ref, so a local copy is passed instead of the
            // parameter.
            ColorProfile p = profile;
            ColorProfile.ApplyProfile(this, ref p);
        }

        public override void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }

        /// <summary>
        /// Resets the dictionary to a single template named "Default" that is marked as the
        /// default, and makes it the active one.
        /// </summary>
        private void SetupDefaultTemplate()
        {
            _messageTemplates = new Dictionary<string, IMessageTemplate>
                                 {
                                     {
                                         "Default", new MessageTemplate { Name = "Default", IsDefault = true }
                                     }
                                 };

            _activeTemplate = "Default";
            _activeTemplateNewName = string.Empty;
        }

        /// <summary>
        /// If any lookup throws, the controls not yet set keep their designer text and the
        /// exception message goes to Trace.
        /// </summary>
        private void TranslateUi()
        {
            try
            {
                tabItemGeneral.Text = _resources.GetString("tabItemGeneral.Text");
                tabItemMessaging.Text = _resources.GetString("tabItemMessaging.Text");
                
                checkBoxStartAtLogon.Text = _resources.GetString("chkStartAtLogon.Text");
                checkBoxEnableBlf.Text = _resources.GetString("chkEnableBlf.Text");
                checkBoxSearchByFirstname.Text = _resources.GetString("chkSearchByFirstName.Text");
                labelSearchTimeout.Text = _resources.GetString("labelSearchTimeout.Text");
                labelFontSize.Text = _resources.GetString("labelFontSize.Text");

                groupMessageTemplate.Text = _resources.GetString("groupMessageTemplate.Text");
                groupPanelMsgTemplateItems.Text = _resources.GetString("groupPanelMsgTemplateItems.Text");
                checkBoxDefault.Text = _resources.GetString("chkSetDefaultTemplate.Text");
                btnTemplateFirstName.Text = _resources.GetString("btnTemplateFirstName.Text");
                btnTemplateLastName.Text = _resources.GetString("btnTemplateLastName.Text");
                btnTemplateName.Text = _resources.GetString("btnTemplateName.Text");
                btnTemplateNumber.Text = _resources.GetString("btnTemplateNumber.Text");
                btnTemplateUser.Text = _resources.GetString("btnTemplateUser.Text");
                txtTemplateBody.WatermarkText = _resources.GetString("txtTemplateBody.WatermarkText");
                txtTemplateSubject.WatermarkText = _resources.GetString("txtTemplateSubject.WatermarkText");
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Rebuilds the combo items in the dictionary's enumeration order and selects the entry
        /// whose name matches selectTemplate, or the first entry otherwise. Setting SelectedIndex
        /// raises OnMessageTemplateIndexChanged, which loads the subject, body and default flag and
        /// updates _activeTemplate.
        /// </summary>
        private void PopulateMessageTemplateList(IMessageTemplate selectTemplate = null)
        {
            cboMessageTemplates.Items.Clear();
            int selectIndex = 0;

            foreach (var element in _messageTemplates)
            {
                var item = new MessageTemplateListItem { Template = element.Value };
                var i = cboMessageTemplates.Items.Add(item);
                if (selectTemplate != null && selectTemplate.Name == element.Value.Name)
                    selectIndex = i;
            }

            if (cboMessageTemplates.Items.Count > 0)
            {
                cboMessageTemplates.SelectedIndex = selectIndex;
            }

            SetMessageTemplateButtonState();
        }

        /// <summary>
        /// These Tag strings are the exact text inserted into a template by double-click or drag
        /// and drop.
        /// </summary>
        private void ApplyMessageTemplateMacros()
        {
            btnTemplateNumber.Tag = "{NUMBER}";
            btnTemplateName.Tag = "{NAME}";
            btnTemplateUser.Tag = "{USER}";
            btnTemplateFirstName.Tag = "{RCPTFN}";
            btnTemplateLastName.Tag = "{RCPTLN}";
        }

        /// <summary>
        /// While the combo is in Simple style, which is rename mode, the add, edit and remove
        /// buttons are all disabled. Otherwise remove needs at least two templates, edit needs a
        /// selection, and add needs fewer than MaxTemplates.
        /// </summary>
        private void SetMessageTemplateButtonState()
        {
            if (cboMessageTemplates.DropDownStyle == ComboBoxStyle.Simple)
            {
                buttonEditMessageTemplate.Enabled = buttonAddMessageTemplate.Enabled = buttonRemoveMessageTemplate.Enabled = false;
            }
            else
            {
                buttonRemoveMessageTemplate.Enabled = _messageTemplates.Count > 1;
                buttonEditMessageTemplate.Enabled = cboMessageTemplates.SelectedItem != null;
                buttonAddMessageTemplate.Enabled = _messageTemplates.Count < MaxTemplates;
            }
        }

        /// <summary>
        /// Does nothing until settings have been assigned.
        /// </summary>
        private void ApplySettingsToUi()
        {
            if (_userSettings == null)
                return;

            checkBoxStartAtLogon.Checked = _userSettings.AutoStart;
            checkBoxEnableBlf.Checked = _userSettings.BlfEnabled;
            checkBoxSearchByFirstname.Checked = _userSettings.SearchByFirstName;
            // Stays disabled until a template selection enables it for templates that are not the
            // default.
            checkBoxDefault.Enabled = false;
            // NumericUpDown throws if the value falls outside its range, so SearchTimeout must be
            // between 3 and 10.
            numericSearchTimeout.Value = _userSettings.SearchTimeout;
            // The cast truncates toward zero, so 12.7 becomes 12, and the result must lie between
            // 9 and 18.
            numericUpDownFontSize.Value = (int)_userSettings.FontSize;

            // Each template is copied into a new MessageTemplate, so edits here change the copies
            // rather than the objects in the settings. Among duplicate names the first one wins,
            // and a null or empty list falls back to the single default template.
            if (_userSettings.MessageTemplates != null && _userSettings.MessageTemplates.Count > 0)
            {
                _messageTemplates.Clear();

                foreach (var element in _userSettings.MessageTemplates)
                {
                    if (_messageTemplates.ContainsKey(element.Name))
                        continue;

                    _messageTemplates.Add(element.Name, new MessageTemplate
                                                        {
                                                            Body = element.Body,
                                                            IsDefault = element.IsDefault,
                                                            Name = element.Name,
                                                            Subject = element.Subject
                                                        });
                }
            }
            else
            {
                SetupDefaultTemplate();
            }

            PopulateMessageTemplateList();
        }

        #region DragDrop

        /// <summary>
        /// Accepts only text data, using the effect the source allows, and focuses the target box
        /// so the caret can follow the pointer during DragOver.
        /// </summary>
        private void OnTemplateDragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data != null && e.Data.GetDataPresent(DataFormats.Text))
                {
                    e.Effect = e.AllowedEffect;
                    ((TextBoxX)sender).Focus();
                }
            }
            catch
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Moves the caret under the pointer so the drop lands there. When the pointer is both
        /// right of and below the last character, the caret goes to the end of the text, because
        /// GetCharIndexFromPosition would otherwise return the index of the last character.
        /// </summary>
        private void OnTemplateDragOver(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data != null && e.Data.GetDataPresent(DataFormats.Text))
                {
                    TextBoxX textBoxX = (TextBoxX)sender;
                    Point p = textBoxX.PointToClient(new Point(e.X, e.Y));
                    int position = textBoxX.GetCharIndexFromPosition(p);
                    Point end = textBoxX.GetPositionFromCharIndex(textBoxX.TextLength - 1);
                    if (p.X > end.X && p.Y > end.Y)
                        position = textBoxX.TextLength;
                    textBoxX.SelectionStart = position;
                }
            }
            catch
            {
                // noop
            }
        }

        /// <summary>
        /// Inserts the dropped string at the caret position set during DragOver, leaves any
        /// selected text in place, and places the caret after the insert. For example, dropping
        /// "{USER}" at position 3 of "Hi there" gives "Hi {USER}there" with the caret at 9.
        /// </summary>
        private void OnTemplateDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (!e.Data.GetDataPresent(DataFormats.Text)) return;
                var val = e.Data.GetData(DataFormats.Text);
                if (!(val is string)) return;

                var textBoxX = (TextBoxX)sender;
                var sb = new StringBuilder(textBoxX.Text);
                var s = val.ToString();

                var start = textBoxX.SelectionStart;
                var len = textBoxX.SelectionLength;
                sb.Insert(start, s);
                textBoxX.Text = sb.ToString();
                textBoxX.SelectionStart = start + s.Length;
                textBoxX.Focus();
                HasChanges = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces the body's current selection with the button's tag. For example, body "Hi Bob"
        /// with "Bob" selected (start 3, length 3) and "{NAME}" gives "Hi {NAME}", with the caret
        /// at 9. Only the left button counts, and any exception is swallowed.
        /// </summary>
        private void OnTemplateButtonDoubleClicked(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left)
                    return;

                var button = (DoubleClickButton)sender;
                var s = button.Tag.ToString();
                var sb = new StringBuilder(txtTemplateBody.Text);
                var start = txtTemplateBody.SelectionStart;
                var len = txtTemplateBody.SelectionLength;
                sb.Remove(start, len);
                sb.Insert(start, s);
                txtTemplateBody.Text = sb.ToString();
                txtTemplateBody.SelectionStart = start + s.Length;
                txtTemplateBody.Focus();
                HasChanges = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Centres a SystemInformation.DragSize box on the press point; with a 4x4 drag size, a
        /// press at (10,8) gives a box at (8,6) of size 4x4.
        /// </summary>
        private void OnTemplateButtonMouseDown(object sender, MouseEventArgs e)
        {
            Size dragSize = SystemInformation.DragSize;
            _dragBox = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
            _draggedButton = (ButtonX)sender;
        }

        /// <summary>
        /// Releasing the left button clears the pending drag. Any move with the left button held
        /// while a box is set starts a Move drag of the pressed button's tag text from the macro
        /// panel; the pointer is not compared with the box here.
        /// </summary>
        private void OnTemplateButtonMouseMove(object sender, MouseEventArgs e)
        {
            if (!(e.Button == MouseButtons.Left))
            {
                _dragBox = Rectangle.Empty;
            }
            else if (_dragBox != Rectangle.Empty)
            {
                groupPanelMsgTemplateItems.DoDragDrop(_draggedButton.Tag.ToString(), DragDropEffects.Move);
            }
        }

        #endregion DragDrop

        /// <summary>
        /// Acts only when the remove button has focus, a template is selected and more than one
        /// exists, and then only after the user confirms with OK. Cancel is the default button.
        /// </summary>
        private void OnRemoveMessageTemplate(object sender, EventArgs e)
        {
            if (!buttonRemoveMessageTemplate.Focused) return;
            
            if (cboMessageTemplates.SelectedItem == null) return;
            if (cboMessageTemplates.Items.Count <= 1) return;

            var item = (MessageTemplateListItem)cboMessageTemplates.SelectedItem;
            var templateName = item.ToString();
            var defaultState = item.Template.IsDefault;

            var caption = _resources.GetString("ConfirmRemoveMessageTemplateDlg.Text");
            var message = string.Format(_resources.GetString("ConfirmRemoveMessageTemplateDlg.Message"), templateName);

            if (MsgBox.Show(message, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.OK) 
                return;

            try
            {
                if (false == _messageTemplates.ContainsKey(templateName))
                    return;

                cboMessageTemplates.Items.Remove(item);
                _messageTemplates.Remove(templateName);
                // Selecting index 0 raises OnMessageTemplateIndexChanged, which loads the first
                // remaining template into the editors.
                cboMessageTemplates.SelectedIndex = 0;

                // When the removed template was the default, the newly selected first entry takes
                // over the default flag, so one template stays marked as default.
                if (defaultState)
                {
                    item = (MessageTemplateListItem)cboMessageTemplates.SelectedItem;
                    templateName = item.ToString();

                    if (item != null && _messageTemplates.ContainsKey(templateName))
                    {
                        _messageTemplates[templateName].IsDefault = true;
                        checkBoxDefault.Checked = true;
                    }
                }

                HasChanges = true;
            }
            catch
            {
            }
            finally
            {
                // Runs on every path after confirmation, including early returns and swallowed
                // exceptions, so the button state matches the new count.
                SetMessageTemplateButtonState();
            }
        }

        /// <summary>
        /// Loads the selected template into the subject, body and default checkbox and makes it the
        /// active template. The checkbox is disabled for the current default so the flag cannot be
        /// cleared directly. HasChanges is set only when the user changed the selection through the
        /// focused combo.
        /// </summary>
        private void OnMessageTemplateIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cboMessageTemplates.SelectedItem == null)
                    return;

                var item = (MessageTemplateListItem)cboMessageTemplates.SelectedItem;
                Trace.WriteLine("Changed to template " + item.Template.Name);
                txtTemplateSubject.Text = item.Template.Subject;
                txtTemplateBody.Text = item.Template.Body;
                checkBoxDefault.Checked = item.Template.IsDefault;
                checkBoxDefault.Enabled = !item.Template.IsDefault;
                _activeTemplate = item.Template.Name;

                if (cboMessageTemplates.Focused)
                {
                    HasChanges = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Acts only on a user-driven uncheck-to-check. It marks exactly the selected template as
        /// default, comparing with Equals, clears the flag on all others, and then locks the
        /// checkbox.
        /// </summary>
        private void OnDefaultTemplateChanged(object sender, EventArgs e)
        {
            if (!checkBoxDefault.Focused)
                return;

            if (!checkBoxDefault.Checked)
                return;

            if (cboMessageTemplates.SelectedItem != null)
            {
                var item = (MessageTemplateListItem)cboMessageTemplates.SelectedItem;

                foreach (var element in _messageTemplates)
                {
                    element.Value.IsDefault = element.Value.Equals(item.Template);
                }

                HasChanges = true;
                checkBoxDefault.Enabled = false;
            }
        }

        private void OnDefaultCheckedChanging(object sender, CheckBoxXChangeEventArgs e)
        {
            if (!checkBoxDefault.Focused) 
                return;

            if (e.NewChecked.Checked)
                e.Cancel = true;
        }

        /// <summary>
        /// Asks for a name and ignores an empty or whitespace-only reply. A name already in use
        /// gets underscores appended by SanitizeTemplateName before the template is added and
        /// selected.
        /// </summary>
        private void OnAddMessageTemplate(object sender, EventArgs e)
        {
            if (!buttonAddMessageTemplate.Focused)
                return;

            using (var inputDlg = new InputDialog("New Message Template", "Enter name", "New Template", null))
            {
                if (inputDlg.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(inputDlg.ToString().Trim()))
                    return;

                var newItem = new MessageTemplate { Name = inputDlg.ToString() };
                newItem.Name = SanitizeTemplateName(newItem.Name);
                _messageTemplates.Add(newItem.Name, newItem);

                var i = cboMessageTemplates.Items.Add(new MessageTemplateListItem {Template = newItem});
                if (i >= 0) cboMessageTemplates.SelectedIndex = i;

                SetMessageTemplateButtonState();
            }
        }

        /// <summary>
        /// Switches the combo to Simple style so its text can be typed as a new name;
        /// OnMessageTemplateComboKeyPress finishes the rename when Enter is pressed.
        /// </summary>
        private void OnEditMessageTemplate(object sender, EventArgs e)
        {
            if (!buttonEditMessageTemplate.Focused)
                return;

            cboMessageTemplates.DropDownStyle = ComboBoxStyle.Simple;
            cboMessageTemplates.Focus();
            SetMessageTemplateButtonState();
        }

        /// <summary>
        /// In rename mode, Enter (character 13) commits a non-blank name. In list mode, every key
        /// press is marked handled so the combo text cannot be typed.
        /// </summary>
        private void OnMessageTemplateComboKeyPress(object sender, KeyPressEventArgs e)
        {
            if (cboMessageTemplates.DropDownStyle == ComboBoxStyle.Simple)
            {
                // User finished typing new name
                if (e.KeyChar == (char) 13)
                {
                    try
                    {
                        var templ = _messageTemplates[_activeTemplate];

                        if (templ != null && !string.IsNullOrEmpty(cboMessageTemplates.Text.Trim()))
                        {
                            _activeTemplateNewName = cboMessageTemplates.Text;

                            // A changed name is made unique, then the entry is removed and added
                            // back under the new key, and the list is rebuilt with the renamed
                            // template selected. An unchanged name just leaves rename mode.
                            if (!_activeTemplate.Equals(_activeTemplateNewName))
                            {
                                // Hack around - change key name
                                templ.Name = SanitizeTemplateName(_activeTemplateNewName);
                                _messageTemplates.Remove(_activeTemplate);
                                _messageTemplates.Add(templ.Name, templ);

                                PopulateMessageTemplateList(templ);
                                HasChanges = true;
                            }

                            cboMessageTemplates.DropDownStyle = ComboBoxStyle.DropDownList;

                            // Switching back to DropDownList can leave nothing selected, so the
                            // entry is found again by its displayed name.
                            if (cboMessageTemplates.SelectedItem == null)
                            {
                                foreach (var selectItem in cboMessageTemplates.Items)
                                {
                                    if (selectItem.ToString() == templ.Name)
                                    {
                                        cboMessageTemplates.SelectedItem = selectItem;
                                        break;
                                    }
                                }
                            }

                            SetMessageTemplateButtonState();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                e.Handled = true; // Disable editing when control is not in edit mode
            }
        }

        /// <summary>
        /// Writes only while the subject box has focus, so text loaded by a selection change is not
        /// written back. A missing active key throws, and the exception is swallowed.
        /// </summary>
        private void OnTemplateSubjectChanged(object sender, EventArgs e)
        {
            try
            {
                if (!txtTemplateSubject.Focused) return;
                _messageTemplates[_activeTemplate].Subject = txtTemplateSubject.Text;
                HasChanges = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same focus rule as the subject handler, applied to the body text of the active template.
        /// </summary>
        private void OnTemplateBodyChanged(object sender, EventArgs e)
        {
            try
            {
                if (!txtTemplateBody.Focused) return;
                _messageTemplates[_activeTemplate].Body = txtTemplateBody.Text;
                Trace.WriteLine("Body for template " + _activeTemplate + " changed to " + txtTemplateBody.Text);
                HasChanges = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends underscores until the name matches no template's Name. For example, with "New
        /// Template" and "New Template_" present, the result is "New Template__".
        /// </summary>
        private string SanitizeTemplateName(string name)
        {
            return _messageTemplates.Any(messageTemplate => messageTemplate.Value.Name.Equals(name))
                ? SanitizeTemplateName($"{name}_") : name;
        }

        /// <summary>
        /// The getter first copies the dictionary's templates into the stored settings and then
        /// returns a clone of them. The setter stores a clone and refreshes every control, which
        /// replaces any template edits not yet read.
        /// </summary>
        public UserSettings UserSettings
        {
            get
            {
                _userSettings.MessageTemplates = _messageTemplates.Values.ToList();
                return _userSettings.Clone();
            }

            set
            {
                _userSettings = value.Clone();
                ApplySettingsToUi();
            }
        }

        /// <summary>
        /// Each of these settings handlers writes into the stored clone only while its control has
        /// focus, so the values set in ApplySettingsToUi do not count as changes.
        /// </summary>
        private void OnSearchByFirstNameCheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxSearchByFirstname.Focused)
                return;

            _userSettings.SearchByFirstName = checkBoxSearchByFirstname.Checked;
            HasChanges = true;
        }

        private void OnEnableBlfCheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxEnableBlf.Focused)
                return;

            _userSettings.BlfEnabled = checkBoxEnableBlf.Checked;
            HasChanges = true;
        }

        private void OnAutostartCheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxStartAtLogon.Focused)
                return;

            _userSettings.AutoStart = checkBoxStartAtLogon.Checked;
            HasChanges = true;
        }

        private void OnSearchTimeoutChanged(object sender, EventArgs e)
        {
            if (!numericSearchTimeout.Focused)
                return;

            _userSettings.SearchTimeout = (int)numericSearchTimeout.Value;

            HasChanges = true;
        }
        
        private void OnFontSizeChanged(object sender, EventArgs e)
        {
            if (!numericUpDownFontSize.Focused)
                return;

            // Truncates to a whole number before storing it as a float, so a value of 12 is stored
            // as 12f.
            _userSettings.FontSize = (float) (int) numericUpDownFontSize.Value;

            HasChanges = true;
        }

        /// <summary>
        /// Marks every key press on the numeric boxes as handled; values change through the spin
        /// buttons.
        /// </summary>
        private void OnNumericKeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private DevComponents.DotNetBar.TabControl tabControl;
        private TabControlPanel tabControlPanelMessaging;
        private TabItem tabItemMessaging;
        private TabControlPanel tabControlPanelGeneral;
        private TabItem tabItemGeneral;
        private GroupPanel groupMessageTemplate;
        private ComboBoxEx cboMessageTemplates;
        private TextBoxX txtTemplateBody;
        private TextBoxX txtTemplateSubject;
        private GroupPanel groupPanelMsgTemplateItems;
        private DoubleClickButton btnTemplateNumber;
        private DoubleClickButton btnTemplateLastName;
        private DoubleClickButton btnTemplateFirstName;
        private DoubleClickButton btnTemplateUser;
        private DoubleClickButton btnTemplateName;
        private Button buttonRemoveMessageTemplate;
        private Button buttonAddMessageTemplate;
        private Button buttonEditMessageTemplate;
        private LabelX labelSearchTimeout;
        private NumericUpDown numericSearchTimeout;
        private NumericUpDown numericUpDownFontSize;
        private LabelX labelFontSize;
        private CheckBox checkBoxSearchByFirstname;
        private CheckBox checkBoxEnableBlf;
        private CheckBox checkBoxStartAtLogon;
        private CheckBox checkBoxDefault;
        private IContainer components = null;

        /// <summary>
        /// Disposes the designer container, which owns the two tab items, before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout with layout suspended and resumes it at the end. Each decimal built
        /// from an int array has its value in the first element with a zero scale, so the font size
        /// runs from 9 to 18 and the search timeout from 3 to 10, each starting at its minimum. The
        /// ValueChanged, KeyPress, drag and mouse handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            tabControl = new DevComponents.DotNetBar.TabControl();
            tabControlPanelGeneral = new TabControlPanel();
            checkBoxSearchByFirstname = new CheckBox();
            checkBoxEnableBlf = new CheckBox();
            checkBoxStartAtLogon = new CheckBox();
            numericUpDownFontSize = new NumericUpDown();
            labelFontSize = new LabelX();
            numericSearchTimeout = new NumericUpDown();
            labelSearchTimeout = new LabelX();
            tabItemGeneral = new TabItem(components);
            tabControlPanelMessaging = new TabControlPanel();
            groupMessageTemplate = new GroupPanel();
            checkBoxDefault = new CheckBox();
            buttonRemoveMessageTemplate = new Button();
            buttonAddMessageTemplate = new Button();
            buttonEditMessageTemplate = new Button();
            cboMessageTemplates = new ComboBoxEx();
            txtTemplateBody = new TextBoxX();
            txtTemplateSubject = new TextBoxX();
            groupPanelMsgTemplateItems = new GroupPanel();
            btnTemplateLastName = new DoubleClickButton();
            btnTemplateFirstName = new DoubleClickButton();
            btnTemplateUser = new DoubleClickButton();
            btnTemplateName = new DoubleClickButton();
            btnTemplateNumber = new DoubleClickButton();
            tabItemMessaging = new TabItem(components);
            ((ISupportInitialize)tabControl).BeginInit();
            tabControl.SuspendLayout();
            tabControlPanelGeneral.SuspendLayout();
            ((ISupportInitialize)numericUpDownFontSize).BeginInit();
            ((ISupportInitialize)numericSearchTimeout).BeginInit();
            tabControlPanelMessaging.SuspendLayout();
            groupMessageTemplate.SuspendLayout();
            groupPanelMsgTemplateItems.SuspendLayout();
            SuspendLayout();

            tabControl.CanReorderTabs = false;
            tabControl.Controls.Add(tabControlPanelMessaging);
            tabControl.Controls.Add(tabControlPanelGeneral);
            tabControl.Dock = DockStyle.Fill;
            tabControl.Location = new Point(0, 0);
            tabControl.Name = "tabControl";
            tabControl.SelectedTabFont = new Font("Segoe UI", 9F, FontStyle.Bold);
            tabControl.SelectedTabIndex = 0;
            tabControl.Size = new Size(409, 326);
            tabControl.Style = eTabStripStyle.Office2010BackstageBlue;
            tabControl.TabIndex = 2;
            tabControl.TabLayoutType = eTabLayoutType.FixedWithNavigationBox;
            tabControl.Tabs.Add(tabItemGeneral);
            tabControl.Tabs.Add(tabItemMessaging);
            tabControl.Text = "tabControl";

            tabControlPanelGeneral.Controls.Add(checkBoxSearchByFirstname);
            tabControlPanelGeneral.Controls.Add(checkBoxEnableBlf);
            tabControlPanelGeneral.Controls.Add(checkBoxStartAtLogon);
            tabControlPanelGeneral.Controls.Add(numericUpDownFontSize);
            tabControlPanelGeneral.Controls.Add(labelFontSize);
            tabControlPanelGeneral.Controls.Add(numericSearchTimeout);
            tabControlPanelGeneral.Controls.Add(labelSearchTimeout);
            tabControlPanelGeneral.DisabledBackColor = Color.Empty;
            tabControlPanelGeneral.Dock = DockStyle.Fill;
            tabControlPanelGeneral.Location = new Point(0, 25);
            tabControlPanelGeneral.Name = "tabControlPanelGeneral";
            tabControlPanelGeneral.Padding = new Padding(1);
            tabControlPanelGeneral.Size = new Size(409, 301);
            tabControlPanelGeneral.Style.BackColor1.Color = Color.FromArgb(253, 253, 254);
            tabControlPanelGeneral.Style.BackColor2.Color = Color.FromArgb(157, 188, 227);
            tabControlPanelGeneral.Style.Border = eBorderType.SingleLine;
            tabControlPanelGeneral.Style.BorderColor.Color = Color.FromArgb(146, 165, 199);
            tabControlPanelGeneral.Style.BorderSide = eBorderSide.Left | eBorderSide.Right | eBorderSide.Bottom;
            tabControlPanelGeneral.Style.BorderWidth = 0;
            tabControlPanelGeneral.Style.GradientAngle = 90;
            tabControlPanelGeneral.TabIndex = 1;
            tabControlPanelGeneral.TabItem = tabItemGeneral;

            //
            // checkBoxSearchByFirstname
            // 
            checkBoxSearchByFirstname.AutoSize = true;
            checkBoxSearchByFirstname.BackColor = Color.Transparent;
            checkBoxSearchByFirstname.Location = new Point(10, 68);
            checkBoxSearchByFirstname.Name = "checkBoxSearchByFirstname";
            checkBoxSearchByFirstname.Size = new Size(117, 17);
            checkBoxSearchByFirstname.TabIndex = 9;
            checkBoxSearchByFirstname.Text = "SearchByFirstname";
            checkBoxSearchByFirstname.UseVisualStyleBackColor = false;
            checkBoxSearchByFirstname.CheckedChanged += OnSearchByFirstNameCheckedChanged;

            //
            // checkBoxEnableBlf
            // 
            checkBoxEnableBlf.AutoSize = true;
            checkBoxEnableBlf.BackColor = Color.Transparent;
            checkBoxEnableBlf.Location = new Point(10, 39);
            checkBoxEnableBlf.Name = "checkBoxEnableBlf";
            checkBoxEnableBlf.Size = new Size(71, 17);
            checkBoxEnableBlf.TabIndex = 8;
            checkBoxEnableBlf.Text = "EnableBlf";
            checkBoxEnableBlf.UseVisualStyleBackColor = false;
            checkBoxEnableBlf.CheckedChanged += OnEnableBlfCheckedChanged;

            //
            // checkBoxStartAtLogon
            // 
            checkBoxStartAtLogon.AutoSize = true;
            checkBoxStartAtLogon.BackColor = Color.Transparent;
            checkBoxStartAtLogon.Location = new Point(10, 10);
            checkBoxStartAtLogon.Name = "checkBoxStartAtLogon";
            checkBoxStartAtLogon.Size = new Size(88, 17);
            checkBoxStartAtLogon.TabIndex = 7;
            checkBoxStartAtLogon.Text = "StartAtLogon";
            checkBoxStartAtLogon.UseVisualStyleBackColor = false;
            checkBoxStartAtLogon.CheckedChanged += OnAutostartCheckedChanged;

            numericUpDownFontSize.AccessibleName = "SearchTimeout";
            numericUpDownFontSize.AccessibleRole = AccessibleRole.SpinButton;
            numericUpDownFontSize.Location = new Point(10, 127);
            int[] bits1Size = {18, 0, 0, 0};
            numericUpDownFontSize.Maximum = new decimal(bits1Size);
            int[] bits1 = {9, 0, 0, 0};
            numericUpDownFontSize.Minimum = new decimal(bits1);
            numericUpDownFontSize.Name = "numericUpDownFontSize";
            numericUpDownFontSize.Size = new Size(44, 20);
            numericUpDownFontSize.TabIndex = 5;
            numericUpDownFontSize.Value = new decimal(bits1);
            numericUpDownFontSize.ValueChanged += OnFontSizeChanged;
            numericUpDownFontSize.KeyPress += OnNumericKeyPress;
            // 
            // labelFontSize
            // 
            labelFontSize.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelFontSize.BackColor = Color.Transparent;
            labelFontSize.BackgroundStyle.CornerType = eCornerType.Square;
            labelFontSize.Location = new Point(60, 124);
            labelFontSize.Name = "labelFontSize";
            labelFontSize.Size = new Size(310, 23);
            labelFontSize.TabIndex = 6;
            labelFontSize.Text = "Font size";
            // 
            // numericSearchTimeout
            // 
            numericSearchTimeout.AccessibleName = "SearchTimeout";
            numericSearchTimeout.AccessibleRole = AccessibleRole.SpinButton;
            numericSearchTimeout.Location = new Point(10, 101);
            int[] bits2Size = {10, 0, 0, 0};
            numericSearchTimeout.Maximum = new decimal(bits2Size);
            int[] bits2 = {3, 0, 0, 0};
            numericSearchTimeout.Minimum = new decimal(bits2);
            numericSearchTimeout.Name = "numericSearchTimeout";
            numericSearchTimeout.Size = new Size(44, 20);
            numericSearchTimeout.TabIndex = 3;
            numericSearchTimeout.Value = new decimal(bits2);
            numericSearchTimeout.ValueChanged += OnSearchTimeoutChanged;
            numericSearchTimeout.KeyPress += OnNumericKeyPress;
            //  
            // labelSearchTimeout  
            //  
            labelSearchTimeout.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelSearchTimeout.BackColor = Color.Transparent;
            labelSearchTimeout.BackgroundStyle.CornerType = eCornerType.Square;
            labelSearchTimeout.Location = new Point(60, 98);
            labelSearchTimeout.Name = "labelSearchTimeout";
            labelSearchTimeout.Size = new Size(310, 23);
            labelSearchTimeout.TabIndex = 4;
            labelSearchTimeout.Text = "Search timeout";
            //
            // tabItemGeneral
            // 
            tabItemGeneral.AttachedControl = tabControlPanelGeneral;
            tabItemGeneral.Name = "tabItemGeneral";
            tabItemGeneral.Text = "General";
            // 
            // tabControlPanelMessaging
            // 
            tabControlPanelMessaging.Controls.Add(groupMessageTemplate);
            tabControlPanelMessaging.Controls.Add(groupPanelMsgTemplateItems);
            tabControlPanelMessaging.DisabledBackColor = Color.Empty;
            tabControlPanelMessaging.Dock = DockStyle.Fill;
            tabControlPanelMessaging.Location = new Point(0, 25);
            tabControlPanelMessaging.Name = "tabControlPanelMessaging";
            tabControlPanelMessaging.Padding = new Padding(1);
            tabControlPanelMessaging.Size = new Size(409, 301);
            tabControlPanelMessaging.Style.BackColor1.Color = Color.FromArgb(253, 253, 254);
            tabControlPanelMessaging.Style.BackColor2.Color = Color.FromArgb(157, 188, 227);
            tabControlPanelMessaging.Style.Border = eBorderType.SingleLine;
            tabControlPanelMessaging.Style.BorderColor.Color = Color.FromArgb(146, 165, 199);
            tabControlPanelMessaging.Style.BorderSide = eBorderSide.Left | eBorderSide.Right | eBorderSide.Bottom;
            tabControlPanelMessaging.Style.BorderWidth = 0;
            tabControlPanelMessaging.Style.GradientAngle = 90;
            tabControlPanelMessaging.TabIndex = 2;
            tabControlPanelMessaging.TabItem = tabItemMessaging;
            // 
            // groupMessageTemplate
            // 
            groupMessageTemplate.AccessibleName = "Templates";
            groupMessageTemplate.AccessibleRole = AccessibleRole.Grouping;
            groupMessageTemplate.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupMessageTemplate.BackColor = Color.Transparent;
            groupMessageTemplate.CanvasColor = Color.Transparent;
            groupMessageTemplate.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            groupMessageTemplate.Controls.Add(checkBoxDefault);
            groupMessageTemplate.Controls.Add(buttonRemoveMessageTemplate);
            groupMessageTemplate.Controls.Add(buttonAddMessageTemplate);
            groupMessageTemplate.Controls.Add(buttonEditMessageTemplate);
            groupMessageTemplate.Controls.Add(cboMessageTemplates);
            groupMessageTemplate.Controls.Add(txtTemplateBody);
            groupMessageTemplate.Controls.Add(txtTemplateSubject);
            groupMessageTemplate.DisabledBackColor = Color.Empty;
            groupMessageTemplate.Location = new Point(4, 4);
            groupMessageTemplate.Name = "groupMessageTemplate";
            groupMessageTemplate.Size = new Size(401, 201);
            groupMessageTemplate.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
            groupMessageTemplate.Style.BackColorGradientAngle = 90;
            groupMessageTemplate.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
            groupMessageTemplate.Style.BorderBottom = eStyleBorderType.Solid;
            groupMessageTemplate.Style.BorderBottomWidth = 1;
            groupMessageTemplate.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
            groupMessageTemplate.Style.BorderLeft = eStyleBorderType.Solid;
            groupMessageTemplate.Style.BorderLeftWidth = 1;
            groupMessageTemplate.Style.BorderRight = eStyleBorderType.Solid;
            groupMessageTemplate.Style.BorderRightWidth = 1;
            groupMessageTemplate.Style.BorderTop = eStyleBorderType.Solid;
            groupMessageTemplate.Style.BorderTopWidth = 1;
            groupMessageTemplate.Style.CornerDiameter = 4;
            groupMessageTemplate.Style.CornerType = eCornerType.Rounded;
            groupMessageTemplate.Style.TextAlignment = eStyleTextAlignment.Center;
            groupMessageTemplate.Style.TextColorSchemePart = eColorSchemePart.PanelText;
            groupMessageTemplate.Style.TextLineAlignment = eStyleTextAlignment.Near;
            groupMessageTemplate.StyleMouseDown.CornerType = eCornerType.Square;
            groupMessageTemplate.StyleMouseOver.CornerType = eCornerType.Square;
            groupMessageTemplate.TabIndex = 2;
            groupMessageTemplate.Text = "Message templates";
            // 
            // checkBoxDefault
            //
            checkBoxDefault.AutoSize = true;
            checkBoxDefault.BackColor = Color.Transparent;
            checkBoxDefault.Location = new Point(3, 30);
            checkBoxDefault.Name = "checkBoxDefault";
            checkBoxDefault.Size = new Size(60, 17);
            checkBoxDefault.TabIndex = 8;
            checkBoxDefault.Text = "Default";
            checkBoxDefault.UseVisualStyleBackColor = false;
            checkBoxDefault.CheckedChanged += OnDefaultTemplateChanged;
            // 
            // buttonRemoveMessageTemplate
            // 
            buttonRemoveMessageTemplate.AccessibleName = "Remove";
            buttonRemoveMessageTemplate.AccessibleRole = AccessibleRole.PushButton;
            buttonRemoveMessageTemplate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonRemoveMessageTemplate.Image = Resources.Remove_16x16;
            buttonRemoveMessageTemplate.Location = new Point(369, 3);
            buttonRemoveMessageTemplate.Name = "buttonRemoveMessageTemplate";
            buttonRemoveMessageTemplate.Size = new Size(23, 23);
            buttonRemoveMessageTemplate.TabIndex = 6;
            buttonRemoveMessageTemplate.UseVisualStyleBackColor = true;
            buttonRemoveMessageTemplate.FlatStyle = FlatStyle.Flat;
            buttonRemoveMessageTemplate.Click += OnRemoveMessageTemplate;
            // 
            // buttonAddMessageTemplate
            // 
            buttonAddMessageTemplate.AccessibleName = "Add";
            buttonAddMessageTemplate.AccessibleRole = AccessibleRole.PushButton;
            buttonAddMessageTemplate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonAddMessageTemplate.Image = Resources.Add_16x16;
            buttonAddMessageTemplate.Location = new Point(340, 3);
            buttonAddMessageTemplate.Name = "buttonAddMessageTemplate";
            buttonAddMessageTemplate.Size = new Size(23, 23);
            buttonAddMessageTemplate.TabIndex = 5;
            buttonAddMessageTemplate.UseVisualStyleBackColor = true;
            buttonAddMessageTemplate.FlatStyle = FlatStyle.Flat;
            buttonAddMessageTemplate.Click += OnAddMessageTemplate;
            // 
            // buttonEditMessageTemplate
            // 
            buttonEditMessageTemplate.AccessibleName = "Edit";
            buttonEditMessageTemplate.AccessibleRole = AccessibleRole.PushButton;
            buttonEditMessageTemplate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonEditMessageTemplate.Image = Resources.Edit_16x16;
            buttonEditMessageTemplate.Location = new Point(311, 3);
            buttonEditMessageTemplate.Name = "buttonEditMessageTemplate";
            buttonEditMessageTemplate.Size = new Size(23, 23);
            buttonEditMessageTemplate.TabIndex = 4;
            buttonEditMessageTemplate.UseVisualStyleBackColor = true;
            buttonEditMessageTemplate.FlatStyle = FlatStyle.Flat;
            buttonEditMessageTemplate.Click += OnEditMessageTemplate;
            // 
            // cboMessageTemplates
            // 
            cboMessageTemplates.AccessibleName = "Templates";
            cboMessageTemplates.AccessibleRole = AccessibleRole.ComboBox;
            cboMessageTemplates.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cboMessageTemplates.DisplayMember = "Text";
            cboMessageTemplates.DrawMode = DrawMode.OwnerDrawFixed;
            cboMessageTemplates.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMessageTemplates.FormattingEnabled = true;
            cboMessageTemplates.ItemHeight = 14;
            cboMessageTemplates.Location = new Point(3, 3);
            cboMessageTemplates.MaxLength = 50;
            cboMessageTemplates.Name = "cboMessageTemplates";
            cboMessageTemplates.Size = new Size(302, 20);
            cboMessageTemplates.Style = eDotNetBarStyle.Metro;
            cboMessageTemplates.TabIndex = 0;
            cboMessageTemplates.SelectedIndexChanged += OnMessageTemplateIndexChanged;
            cboMessageTemplates.KeyPress += OnMessageTemplateComboKeyPress;
            // 
            // txtTemplateBody
            //
            txtTemplateBody.AcceptsReturn = true;
            txtTemplateBody.AccessibleName = "Body";
            txtTemplateBody.AccessibleRole = AccessibleRole.Text;
            txtTemplateBody.AllowDrop = true;
            txtTemplateBody.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            txtTemplateBody.Border.Class = "TextBoxBorder";
            txtTemplateBody.Border.CornerType = eCornerType.Square;
            txtTemplateBody.Location = new Point(3, 79);
            txtTemplateBody.Multiline = true;
            txtTemplateBody.Name = "txtTemplateBody";
            txtTemplateBody.ScrollBars = ScrollBars.Both;
            txtTemplateBody.Size = new Size(390, 98);
            txtTemplateBody.TabIndex = 3;
            txtTemplateBody.WatermarkBehavior = eWatermarkBehavior.HideNonFocused;
            txtTemplateBody.WatermarkText = "Message body";
            txtTemplateBody.TextChanged += OnTemplateBodyChanged;
            txtTemplateBody.DragOver += OnTemplateDragOver;
            txtTemplateBody.DragDrop += OnTemplateDragDrop;
            txtTemplateBody.DragEnter += OnTemplateDragEnter;
            // 
            // txtTemplateSubject
            // 
            txtTemplateSubject.AccessibleName = "Subject";
            txtTemplateSubject.AccessibleRole = AccessibleRole.Text;
            txtTemplateSubject.AllowDrop = true;
            txtTemplateSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtTemplateSubject.Border.Class = "TextBoxBorder";
            txtTemplateSubject.Border.CornerType = eCornerType.Square;
            txtTemplateSubject.Location = new Point(3, 53);
            txtTemplateSubject.Name = "txtTemplateSubject";
            txtTemplateSubject.Size = new Size(390, 20);
            txtTemplateSubject.TabIndex = 2;
            txtTemplateSubject.WatermarkBehavior = eWatermarkBehavior.HideNonFocused;
            txtTemplateSubject.WatermarkText = "Message subject";
            txtTemplateSubject.TextChanged += OnTemplateSubjectChanged;
            txtTemplateSubject.DragEnter += OnTemplateDragEnter;
            txtTemplateSubject.DragOver += OnTemplateDragOver;
            txtTemplateSubject.DragDrop += OnTemplateDragDrop;
            // 
            // groupPanelMsgTemplateItems
            // 
            groupPanelMsgTemplateItems.AccessibleName = "TemplateItems";
            groupPanelMsgTemplateItems.AccessibleRole = AccessibleRole.Grouping;
            groupPanelMsgTemplateItems.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupPanelMsgTemplateItems.BackColor = Color.Transparent;
            groupPanelMsgTemplateItems.CanvasColor = Color.Transparent;
            groupPanelMsgTemplateItems.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            groupPanelMsgTemplateItems.Controls.Add(btnTemplateLastName);
            groupPanelMsgTemplateItems.Controls.Add(btnTemplateFirstName);
            groupPanelMsgTemplateItems.Controls.Add(btnTemplateUser);
            groupPanelMsgTemplateItems.Controls.Add(btnTemplateName);
            groupPanelMsgTemplateItems.Controls.Add(btnTemplateNumber);
            groupPanelMsgTemplateItems.DisabledBackColor = Color.Empty;
            groupPanelMsgTemplateItems.Location = new Point(4, 211);
            groupPanelMsgTemplateItems.Name = "groupPanelMsgTemplateItems";
            groupPanelMsgTemplateItems.Size = new Size(401, 86);
            groupPanelMsgTemplateItems.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
            groupPanelMsgTemplateItems.Style.BackColorGradientAngle = 90;
            groupPanelMsgTemplateItems.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
            groupPanelMsgTemplateItems.Style.BorderBottom = eStyleBorderType.Solid;
            groupPanelMsgTemplateItems.Style.BorderBottomWidth = 1;
            groupPanelMsgTemplateItems.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
            groupPanelMsgTemplateItems.Style.BorderLeft = eStyleBorderType.Solid;
            groupPanelMsgTemplateItems.Style.BorderLeftWidth = 1;
            groupPanelMsgTemplateItems.Style.BorderRight = eStyleBorderType.Solid;
            groupPanelMsgTemplateItems.Style.BorderRightWidth = 1;
            groupPanelMsgTemplateItems.Style.BorderTop = eStyleBorderType.Solid;
            groupPanelMsgTemplateItems.Style.BorderTopWidth = 1;
            groupPanelMsgTemplateItems.Style.CornerDiameter = 4;
            groupPanelMsgTemplateItems.Style.CornerType = eCornerType.Rounded;
            groupPanelMsgTemplateItems.Style.TextAlignment = eStyleTextAlignment.Center;
            groupPanelMsgTemplateItems.Style.TextColorSchemePart = eColorSchemePart.PanelText;
            groupPanelMsgTemplateItems.Style.TextLineAlignment = eStyleTextAlignment.Near;
            groupPanelMsgTemplateItems.StyleMouseDown.CornerType = eCornerType.Square;
            groupPanelMsgTemplateItems.StyleMouseOver.CornerType = eCornerType.Square;
            groupPanelMsgTemplateItems.TabIndex = 3;
            groupPanelMsgTemplateItems.Text = "Template items";
            // 
            // btnTemplateLastName
            // 
            btnTemplateLastName.AccessibleName = "LastName";
            btnTemplateLastName.AccessibleRole = AccessibleRole.PushButton;
            btnTemplateLastName.BackColor = Color.LightSteelBlue;
            btnTemplateLastName.BorderColor = Color.FromArgb(40, 40, 40);
            btnTemplateLastName.BorderWidth = 2;
            btnTemplateLastName.ColorTable = eButtonColor.BlueWithBackground;
            btnTemplateLastName.Cursor = Cursors.SizeAll;
            btnTemplateLastName.DisabledImagesGrayScale = false;
            btnTemplateLastName.EnableMarkup = false;
            btnTemplateLastName.FadeEffect = false;
            btnTemplateLastName.FocusCuesEnabled = false;
            btnTemplateLastName.HotTrackingStyle = eHotTrackingStyle.Color;
            btnTemplateLastName.Location = new Point(129, 32);
            btnTemplateLastName.Name = "btnTemplateLastName";
            btnTemplateLastName.Size = new Size(120, 23);
            btnTemplateLastName.Style = eDotNetBarStyle.StyleManagerControlled;
            btnTemplateLastName.TabIndex = 4;
            btnTemplateLastName.TabStop = false;
            btnTemplateLastName.Tag = "";
            btnTemplateLastName.Text = "Last name";
            btnTemplateLastName.MouseDoubleClick += OnTemplateButtonDoubleClicked;
            btnTemplateLastName.MouseDown += OnTemplateButtonMouseDown;
            btnTemplateLastName.MouseMove += OnTemplateButtonMouseMove;
            // 
            // btnTemplateFirstName
            // 
            btnTemplateFirstName.AccessibleName = "FirstName";
            btnTemplateFirstName.AccessibleRole = AccessibleRole.PushButton;
            btnTemplateFirstName.BackColor = Color.LightSteelBlue;
            btnTemplateFirstName.BorderColor = Color.FromArgb(40, 40, 40);
            btnTemplateFirstName.BorderWidth = 2;
            btnTemplateFirstName.ColorTable = eButtonColor.BlueWithBackground;
            btnTemplateFirstName.Cursor = Cursors.SizeAll;
            btnTemplateFirstName.DisabledImagesGrayScale = false;
            btnTemplateFirstName.EnableMarkup = false;
            btnTemplateFirstName.FadeEffect = false;
            btnTemplateFirstName.FocusCuesEnabled = false;
            btnTemplateFirstName.HotTrackingStyle = eHotTrackingStyle.Color;
            btnTemplateFirstName.Location = new Point(3, 32);
            btnTemplateFirstName.Name = "btnTemplateFirstName";
            btnTemplateFirstName.Size = new Size(120, 23);
            btnTemplateFirstName.Style = eDotNetBarStyle.StyleManagerControlled;
            btnTemplateFirstName.TabIndex = 3;
            btnTemplateFirstName.TabStop = false;
            btnTemplateFirstName.Tag = "";
            btnTemplateFirstName.Text = "First name";
            btnTemplateFirstName.MouseDoubleClick += OnTemplateButtonDoubleClicked;
            btnTemplateFirstName.MouseDown += OnTemplateButtonMouseDown;
            btnTemplateFirstName.MouseMove += OnTemplateButtonMouseMove;
            // 
            // btnTemplateUser
            // 
            btnTemplateUser.AccessibleName = "User";
            btnTemplateUser.AccessibleRole = AccessibleRole.PushButton;
            btnTemplateUser.BackColor = Color.LightSteelBlue;
            btnTemplateUser.BorderColor = Color.FromArgb(40, 40, 40);
            btnTemplateUser.BorderWidth = 2;
            btnTemplateUser.ColorTable = eButtonColor.BlueWithBackground;
            btnTemplateUser.Cursor = Cursors.SizeAll;
            btnTemplateUser.DisabledImagesGrayScale = false;
            btnTemplateUser.EnableMarkup = false;
            btnTemplateUser.FadeEffect = false;
            btnTemplateUser.FocusCuesEnabled = false;
            btnTemplateUser.HotTrackingStyle = eHotTrackingStyle.Color;
            btnTemplateUser.Location = new Point(255, 3);
            btnTemplateUser.Name = "btnTemplateUser";
            btnTemplateUser.Size = new Size(120, 23);
            btnTemplateUser.Style = eDotNetBarStyle.StyleManagerControlled;
            btnTemplateUser.TabIndex = 2;
            btnTemplateUser.TabStop = false;
            btnTemplateUser.Tag = "";
            btnTemplateUser.Text = "User";
            btnTemplateUser.MouseDoubleClick += OnTemplateButtonDoubleClicked;
            btnTemplateUser.MouseDown += OnTemplateButtonMouseDown;
            btnTemplateUser.MouseMove += OnTemplateButtonMouseMove;
            // 
            // btnTemplateName
            // 
            btnTemplateName.AccessibleName = "Name";
            btnTemplateName.AccessibleRole = AccessibleRole.PushButton;
            btnTemplateName.BackColor = Color.LightSteelBlue;
            btnTemplateName.BorderColor = Color.FromArgb(40, 40, 40);
            btnTemplateName.BorderWidth = 2;
            btnTemplateName.ColorTable = eButtonColor.BlueWithBackground;
            btnTemplateName.Cursor = Cursors.SizeAll;
            btnTemplateName.DisabledImagesGrayScale = false;
            btnTemplateName.EnableMarkup = false;
            btnTemplateName.FadeEffect = false;
            btnTemplateName.FocusCuesEnabled = false;
            btnTemplateName.HotTrackingStyle = eHotTrackingStyle.Color;
            btnTemplateName.Location = new Point(129, 3);
            btnTemplateName.Name = "btnTemplateName";
            btnTemplateName.Size = new Size(120, 23);
            btnTemplateName.Style = eDotNetBarStyle.StyleManagerControlled;
            btnTemplateName.TabIndex = 1;
            btnTemplateName.TabStop = false;
            btnTemplateName.Tag = "";
            btnTemplateName.Text = "Name";
            btnTemplateName.MouseDoubleClick += OnTemplateButtonDoubleClicked;
            btnTemplateName.MouseDown += OnTemplateButtonMouseDown;
            btnTemplateName.MouseMove += OnTemplateButtonMouseMove;
            // 
            // btnTemplateNumber
            // 
            btnTemplateNumber.AccessibleName = "Number";
            btnTemplateNumber.AccessibleRole = AccessibleRole.PushButton;
            btnTemplateNumber.BackColor = Color.LightSteelBlue;
            btnTemplateNumber.BorderColor = Color.FromArgb(40, 40, 40);
            btnTemplateNumber.BorderWidth = 2;
            btnTemplateNumber.ColorTable = eButtonColor.BlueWithBackground;
            btnTemplateNumber.Cursor = Cursors.SizeAll;
            btnTemplateNumber.DisabledImagesGrayScale = false;
            btnTemplateNumber.EnableMarkup = false;
            btnTemplateNumber.FadeEffect = false;
            btnTemplateNumber.FocusCuesEnabled = false;
            btnTemplateNumber.HotTrackingStyle = eHotTrackingStyle.Color;
            btnTemplateNumber.Location = new Point(3, 3);
            btnTemplateNumber.Name = "btnTemplateNumber";
            btnTemplateNumber.Size = new Size(120, 23);
            btnTemplateNumber.Style = eDotNetBarStyle.StyleManagerControlled;
            btnTemplateNumber.TabIndex = 0;
            btnTemplateNumber.TabStop = false;
            btnTemplateNumber.Tag = "";
            btnTemplateNumber.Text = "Caller";
            btnTemplateNumber.MouseDoubleClick += OnTemplateButtonDoubleClicked;
            btnTemplateNumber.MouseDown += OnTemplateButtonMouseDown;
            btnTemplateNumber.MouseMove += OnTemplateButtonMouseMove;
            //
            // tabItemMessaging
            // 
            tabItemMessaging.AttachedControl = tabControlPanelMessaging;
            tabItemMessaging.Name = "tabItemMessaging";
            tabItemMessaging.Text = "Messaging";
            // 
            // UserSettingsControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControl);
            Name = "UserSettingsControl";
            Size = new Size(409, 326);
            ((ISupportInitialize)tabControl).EndInit();
            tabControl.ResumeLayout(false);
            tabControlPanelGeneral.ResumeLayout(false);
            tabControlPanelGeneral.PerformLayout();
            ((ISupportInitialize)numericUpDownFontSize).EndInit();
            ((ISupportInitialize)numericSearchTimeout).EndInit();
            tabControlPanelMessaging.ResumeLayout(false);
            groupMessageTemplate.ResumeLayout(false);
            groupMessageTemplate.PerformLayout();
            groupPanelMsgTemplateItems.ResumeLayout(false);
            ResumeLayout(false);

        }
    }
}

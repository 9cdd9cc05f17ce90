/*
 * A user control that pairs a rich text box with toggle buttons for bold, italic, underline and
 * strikeout, a font-dialog button and a color picker. Button clicks and Ctrl shortcuts rebuild the
 * selection's font from the toggle states through GetFontStyle. Selection changes copy the
 * selection's style flags and color back into the buttons. Content goes in and out as RTF through
 * RtfText, which falls back to plain text for input that does not look like RTF. Ctrl+Enter closes
 * the hosting form with an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms
{
    public class RtfEditor : UserControl
    {
        /// <summary>
        /// The toolbar controls sit on this panel above the text box; the four style toggles check
        /// themselves on click, and GetFontStyle reads their Checked states.
        /// </summary>
        private DevComponents.DotNetBar.PanelEx panelBackground;
        private DevComponents.DotNetBar.ColorPickerButton btnColorPicker;
        private DevComponents.DotNetBar.ButtonX btnEditItalic;
        private DevComponents.DotNetBar.ButtonX btnEditBold;
        private RichTextBox richTextBox;
        private DevComponents.DotNetBar.ButtonX btnEditFont;
        private DevComponents.DotNetBar.ButtonX btnEditStrikeThrough;
        private DevComponents.DotNetBar.ButtonX btnEditUnderline;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public RtfEditor()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Starts the picker on the default text color so it matches unformatted text before
            // any selection change updates it.
            btnColorPicker.SelectedColor = SystemColors.ControlText;
        }

        public string RtfText
        {
            get { return richTextBox.Rtf; }
            set
            {
                try
                {
                    // For example "{\rtf1 ...}" loads as formatted content, while "hello" is shown
                    // literally; either way the caret then moves to the end of the text.
                    if(ValidateRTF(value))
                        richTextBox.Rtf = value;
                    else
                        richTextBox.Text = value;
                    richTextBox.SelectionStart = richTextBox.TextLength;
                }
                catch (Exception)
                {
                    // Setting Rtf throws for markup the control cannot parse, so that input is
                    // shown as plain text instead.
                    richTextBox.Text = value;
                }
            }
        }

        /// <summary>
        /// Hides the inherited property so only the text box background changes; the panel and
        /// toolbar keep their scheme colors.
        /// </summary>
        public new Color BackColor
        {
            get { return richTextBox.BackColor; }
            set { richTextBox.BackColor = value; }
        }

        /// <summary>
        /// This is only a prefix check: null or empty gives false, and any string starting with
        /// {\rtf gives true, whether or not the rest is well formed.
        /// </summary>
        private bool ValidateRTF(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            if (text.StartsWith(@"{\rtf"))
                return true;
            return false;
        }

        /// <summary>
        /// Starts from the selection font's style and sets or clears each of the four flags from
        /// its toggle, keeping family and size. For example, a Bold|Italic selection with only
        /// Italic and Underline checked yields Italic|Underline. When the selection mixes fonts,
        /// SelectionFont is null, the Style access throws, and the catch returns that null, which
        /// callers check before applying it.
        /// </summary>
        private Font GetFontStyle()
        {
            try
            {
                var fs = richTextBox.SelectionFont.Style;
                if(btnEditBold.Checked)
                    fs |= FontStyle.Bold;
                else
                    fs = fs & ~FontStyle.Bold;
                if(btnEditItalic.Checked)
                    fs |= FontStyle.Italic;
                else
                    fs = fs & ~FontStyle.Italic;
                if(btnEditUnderline.Checked)
                    fs |= FontStyle.Underline;
                else
                    fs = fs & ~FontStyle.Underline;
                if(btnEditStrikeThrough.Checked)
                    fs |= FontStyle.Strikeout;
                else
                    fs = fs & ~FontStyle.Strikeout;
                return new Font(richTextBox.SelectionFont, fs);
            }
            catch
            {
                return richTextBox.SelectionFont;
            }
        }

        private void ShowFontDialog()
        {
            // The dialog opens on the selection's font and applies the chosen one only on OK;
            // cancelling leaves the selection unchanged.
            using(var fd = new FontDialog())
            {
                fd.Font = richTextBox.SelectionFont;
                if(fd.ShowDialog()==DialogResult.OK)
                {
                    richTextBox.SelectionFont = fd.Font;
                }
            }
        }

        private void OnEditFontStyle(object sender, EventArgs e)
        {
            if(btnEditBold.Focused || btnEditItalic.Focused || btnEditItalic.Focused || btnEditStrikeThrough.Focused || btnEditUnderline.Focused)
            {
                var font = GetFontStyle();
                if(font != null)
                    richTextBox.SelectionFont = font;
            }
        }

        private void OnFontColorChanged(object sender, EventArgs e)
        {
            // Applies the color only while the picker has focus, so setting SelectedColor from
            // code while the text box has focus does not recolor the selection.
            if(btnColorPicker.Focused)
                richTextBox.SelectionColor = btnColorPicker.SelectedColor;
        }

        private void OnEditFont(object sender, EventArgs e)
        {
            ShowFontDialog();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // If the selection mixes fonts, SelectionFont is null, reading f.Bold throws, and
                // the buttons keep their previous states.
                Font f = richTextBox.SelectionFont;
                Color c = richTextBox.SelectionColor;
                btnEditBold.Checked = f.Bold;
                btnEditItalic.Checked = f.Italic;
                btnEditUnderline.Checked = f.Underline;
                btnEditStrikeThrough.Checked = f.Strikeout;
                btnColorPicker.SelectedColor = c;
            }
            catch
            {
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Control && e.KeyCode==Keys.Return)
            {
                // Handle CTRL-ENTER as OK
                e.Handled = true;
                // Consuming the key keeps the line break out of the text.
                e.SuppressKeyPress = true;
                if(ParentForm != null)
                {
                    ParentForm.DialogResult = DialogResult.OK;
                    ParentForm.Close();
                }
            }
            else
            {
                // Each shortcut flips its toggle's Checked state in code, and the matching font is
                // then applied directly below.
                bool handled = false;
                if(e.Control && e.KeyCode == Keys.B)
                {
                    btnEditBold.Checked = !btnEditBold.Checked;
                    handled = true;
                }
                else if(e.Control && e.KeyCode == Keys.F)
                {
                    handled = true;
                    // The font button is flipped before and after the dialog, so it shows as
                    // pressed while the dialog is open and ends as it started; OnSelectionChanged
                    // then syncs the toggles to the chosen font.
                    btnEditFont.Checked = !btnEditFont.Checked;
                    ShowFontDialog();
                    OnSelectionChanged(this, EventArgs.Empty);
                    btnEditFont.Checked = !btnEditFont.Checked;
                }
                else if(e.Control && e.KeyCode == Keys.I)
                {
                    btnEditItalic.Checked = !btnEditItalic.Checked;
                    handled = true;
                }
                else if(e.Control && e.KeyCode == Keys.S)
                {
                    btnEditStrikeThrough.Checked = !btnEditStrikeThrough.Checked;
                    handled = true;
                }
                else if(e.Control && e.KeyCode == Keys.U)
                {
                    btnEditUnderline.Checked = !btnEditUnderline.Checked;
                    handled = true;
                }
                if(handled)
                {
                    e.Handled = true;
                    // Suppressing the key press keeps the shortcut's character out of the text.
                    e.SuppressKeyPress = true;
                    var font = GetFontStyle();
                    if(font != null)
                        richTextBox.SelectionFont = font;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base call releases the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(RtfEditor));
            panelBackground = new DevComponents.DotNetBar.PanelEx();
            btnEditStrikeThrough = new DevComponents.DotNetBar.ButtonX();
            btnEditUnderline = new DevComponents.DotNetBar.ButtonX();
            btnEditFont = new DevComponents.DotNetBar.ButtonX();
            btnColorPicker = new DevComponents.DotNetBar.ColorPickerButton();
            btnEditItalic = new DevComponents.DotNetBar.ButtonX();
            btnEditBold = new DevComponents.DotNetBar.ButtonX();
            richTextBox = new RichTextBox();
            panelBackground.SuspendLayout();
            SuspendLayout();
            // 
            // panelBackground
            // 
            panelBackground.CanvasColor = SystemColors.Control;
            panelBackground.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
            panelBackground.Controls.Add(btnEditStrikeThrough);
            panelBackground.Controls.Add(btnEditUnderline);
            panelBackground.Controls.Add(btnEditFont);
            panelBackground.Controls.Add(btnColorPicker);
            panelBackground.Controls.Add(btnEditItalic);
            panelBackground.Controls.Add(btnEditBold);
            panelBackground.Controls.Add(richTextBox);
            panelBackground.Dock = DockStyle.Fill;
            panelBackground.Location = new Point(0, 0);
            panelBackground.Name = "panelBackground";
            panelBackground.Size = new Size(495, 211);
            panelBackground.Style.Alignment = StringAlignment.Center;
            panelBackground.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            panelBackground.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            panelBackground.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            panelBackground.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            panelBackground.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            panelBackground.Style.GradientAngle = 90;
            panelBackground.TabIndex = 0;
            panelBackground.Text = "panelEx1";
            // 
            // btnEditStrikeThrough
            // 
            btnEditStrikeThrough.AccessibleRole = AccessibleRole.PushButton;
            btnEditStrikeThrough.AutoCheckOnClick = true;
            btnEditStrikeThrough.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            btnEditStrikeThrough.Font = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold | FontStyle.Strikeout);
            btnEditStrikeThrough.Location = new Point(88, 7);
            btnEditStrikeThrough.Name = "btnEditStrikeThrough";
            btnEditStrikeThrough.Size = new Size(27, 23);
            btnEditStrikeThrough.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
            btnEditStrikeThrough.TabIndex = 6;
            btnEditStrikeThrough.Text = "S";
            btnEditStrikeThrough.Click += new EventHandler(OnEditFontStyle);
            // 
            // btnEditUnderline
            // 
            btnEditUnderline.AccessibleRole = AccessibleRole.PushButton;
            btnEditUnderline.AutoCheckOnClick = true;
            btnEditUnderline.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            btnEditUnderline.Font = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold | FontStyle.Underline);
            btnEditUnderline.Location = new Point(61, 7);
            btnEditUnderline.Name = "btnEditUnderline";
            btnEditUnderline.Size = new Size(27, 23);
            btnEditUnderline.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
            btnEditUnderline.TabIndex = 5;
            btnEditUnderline.Text = "U";
            btnEditUnderline.Click += new EventHandler(OnEditFontStyle);
            // 
            // btnEditFont
            // 
            btnEditFont.AccessibleRole = AccessibleRole.PushButton;
            btnEditFont.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            btnEditFont.Font = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold);
            btnEditFont.Location = new Point(115, 7);
            btnEditFont.Name = "btnEditFont";
            btnEditFont.Size = new Size(27, 23);
            btnEditFont.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
            btnEditFont.TabIndex = 4;
            btnEditFont.Text = "F";
            btnEditFont.Click += new EventHandler(OnEditFont);
            // 
            // btnColorPicker
            // 
            btnColorPicker.AccessibleRole = AccessibleRole.PushButton;
            btnColorPicker.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            btnColorPicker.Image = (Image)resources.GetObject("btnColorPicker.Image");
            btnColorPicker.Location = new Point(142, 7);
            btnColorPicker.Name = "btnColorPicker";
            btnColorPicker.SelectedColorImageRectangle = new Rectangle(2, 2, 12, 12);
            btnColorPicker.Size = new Size(37, 23);
            btnColorPicker.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
            btnColorPicker.TabIndex = 3;
            btnColorPicker.SelectedColorChanged += new EventHandler(OnFontColorChanged);
            // 
            // btnEditItalic
            // 
            btnEditItalic.AccessibleRole = AccessibleRole.PushButton;
            btnEditItalic.AutoCheckOnClick = true;
            btnEditItalic.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            btnEditItalic.Font = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold | FontStyle.Italic);
            btnEditItalic.Location = new Point(34, 7);
            btnEditItalic.Name = "btnEditItalic";
            btnEditItalic.Size = new Size(27, 23);
            btnEditItalic.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
            btnEditItalic.TabIndex = 2;
            btnEditItalic.Text = "I";
            btnEditItalic.Click += new EventHandler(OnEditFontStyle);
            // 
            // btnEditBold
            // 
            btnEditBold.AccessibleRole = AccessibleRole.PushButton;
            btnEditBold.AutoCheckOnClick = true;
            btnEditBold.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            btnEditBold.Font = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold);
            btnEditBold.Location = new Point(7, 7);
            btnEditBold.Name = "btnEditBold";
            btnEditBold.Size = new Size(27, 23);
            btnEditBold.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
            btnEditBold.TabIndex = 1;
            btnEditBold.Text = "B";
            btnEditBold.Click += new EventHandler(OnEditFontStyle);
            // 
            // richTextBox
            // 
            richTextBox.AcceptsTab = true;
            richTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            richTextBox.Font = SystemFonts.MessageBoxFont;
            richTextBox.HideSelection = false;
            richTextBox.Location = new Point(3, 36);
            richTextBox.Name = "richTextBox";
            richTextBox.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
            richTextBox.ShowSelectionMargin = true;
            richTextBox.Size = new Size(489, 172);
            richTextBox.TabIndex = 0;
            richTextBox.Text = "";
            richTextBox.SelectionChanged += new EventHandler(OnSelectionChanged);
            richTextBox.KeyDown += new KeyEventHandler(OnKeyDown);
            // 
            // RtfEditor
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelBackground);
            Name = "RtfEditor";
            Size = new Size(495, 211);
            panelBackground.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}

/*
 * Lets the user build a Font from the installed families, whole point sizes 5 to 20 and four style
 * check boxes, with a sample label showing the result. The Font property is the shared state:
 * setting it runs ApplyFont, which pushes the font's styles, family and size back into the check
 * boxes, combo boxes and preview. Each change handler acts only while its own control has focus,
 * rebuilds a font from all current selections with CreateFontFromSelection and assigns it to Font,
 * so the updates made by ApplyFont do not feed back into new fonts. The OK and Cancel buttons only
 * carry DialogResult values for the hosting form.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing;
using System.ComponentModel;
using EldaNix.TellusOperator.Culture.ContactCard;

namespace EldaNix.Branevo.Operator.Settings.Controls
{
    /// <summary>
    /// Represents the user control to select a <see cref="Font"/>
    /// </summary>
    /// <seealso cref="UserControl" />
    public class FontControl : UserControl
    {
        private Font _font;
        private ComboBox comboBoxFontfamilies;
        private ComboBox comboBoxFontSize;
        private Button buttonOk;
        private Button buttonCancel;
        private CheckBox checkBoxBold;
        private CheckBox checkBoxItalic;
        private Label labelPreview;
        private CheckBox checkBoxUnderlined;
        private CheckBox checkBoxStrikeOut;
        private IContainer components = null;
        
        /// <summary>
        /// Contains a <see cref="FontFamily"/>
        /// </summary>
        private class FontFamilyWrapper
        {
            /// <summary>
            /// Gets or sets the font family
            /// </summary>
            public FontFamily Family { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="FontFamilyWrapper"/> class
            /// </summary>
            public FontFamilyWrapper()
            {
                Family = SystemFonts.DefaultFont.FontFamily;
            }

            /// <summary>
            /// Returns a <see cref="System.String" /> that represents this instance.
            /// </summary>
            public override string ToString()
            {
                return Family.Name;
            }

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FontControl"/> class.
        /// </summary>
        public FontControl()
        {
            InitializeComponent();
            // Font hides the base property. Setting it here runs ApplyFont before any combo items
            // exist, so no family or size is selected yet. PopulateFontNames re-runs SelectFont
            // afterwards, and SelectFontSize runs once the sizes exist.
            Font = base.Font;
            PopulateFontNames();
            PopulateFontSizes();
            SelectFontSize();
            TranslateUi();
        }

        /// <summary>
        /// Translates the UI
        /// </summary>
        private void TranslateUi()
        {
            // The texts come from the resources of the ContactCard type, looked up by key.
            var resources = new ComponentResourceManager(typeof (ContactCard));
            checkBoxBold.Text = resources.GetString("FontStyle.Bold");
            checkBoxItalic.Text = resources.GetString("FontStyle.Italic");
            checkBoxUnderlined.Text = resources.GetString("FontStyle.Underlined");
            checkBoxStrikeOut.Text = resources.GetString("FontStyle.Strikeout");

            buttonCancel.Text = resources.GetString("Button.Cancel");
            buttonOk.Text = resources.GetString("Button.OK");
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        public Font Font
        {
            get
            {
                return _font;
            }
            set
            {
                _font = value;
                // Every assignment, including the one in the constructor, resynchronizes the whole
                // UI with the new font.
                ApplyFont();
            }
        }

        /// <summary>
        /// Applies the selected font
        /// </summary>
        private void ApplyFont()
        {
            // Invoke reruns ApplyFont on the thread that owns the control and waits, so the child
            // controls are only changed there.
            if (InvokeRequired)
            {
                Invoke(new Action(ApplyFont));
                return;
            }
            
            // Changing Checked here raises CheckedChanged, but a handler only rebuilds the font
            // when its own check box has focus, and the box the user just clicked already holds
            // the new value, so it raises no change here.
            checkBoxBold.Checked = Font.Bold;
            checkBoxItalic.Checked = Font.Italic;
            checkBoxUnderlined.Checked = Font.Underline;
            checkBoxStrikeOut.Checked = Font.Strikeout;
            SelectFont();
            SelectFontSize();

            labelPreview.Font = Font;
        }

        /// <summary>
        /// Populates the available font names.
        /// </summary>
        private void PopulateFontNames()
        {
            // Each installed family becomes one wrapper item, in the order the collection returns
            // them.
            var fonts = new InstalledFontCollection();
            var families = fonts.Families;

            foreach (var family in families)
            {
                comboBoxFontfamilies.Items.Add(new FontFamilyWrapper
                {
                    Family = family
                });
            }

            SelectFont();
        }

        /// <summary>
        /// Populates the font sizes
        /// </summary>
        private void PopulateFontSizes()
        {
            comboBoxFontSize.Items.Clear();

            // Sixteen items, the boxed ints 5 through 20; a size outside this range has no entry.
            for (var i = 5; i <= 20; i++)
            {
                comboBoxFontSize.Items.Add(i);
            }
        }

        /// <summary>
        /// Selects the current font family in the fonts combo box.
        /// </summary>
        private void SelectFont()
        {
            var i = 0;
            var defaultFontIndex = 0;

            // Matches by family name and stops at the first hit; with no match the index stays 0,
            // so the first listed family is shown while Font itself is left unchanged.
            foreach (FontFamilyWrapper wrapper in comboBoxFontfamilies.Items)
            {
                if (wrapper.Family.Name == Font.FontFamily.Name)
                {
                    defaultFontIndex = i;
                    break;
                }
                i++;
            }

            // An empty list is left without a selection rather than being given index 0, which it
            // does not have.
            if (comboBoxFontfamilies.Items.Count > 0)
                comboBoxFontfamilies.SelectedIndex = defaultFontIndex;
        }

        /// <summary>
        /// Selects the current font size in the font size combo box
        /// </summary>
        private void SelectFontSize()
        {
            // SizeInPoints is truncated to an int to match the boxed items: 8.25 points gives 8,
            // found at index 3; 24 points gives -1 and the current selection stays.
            var index = comboBoxFontSize.Items.IndexOf((int)Font.SizeInPoints);

            if (index >= 0)
                comboBoxFontSize.SelectedIndex = index;
        }

        /// <summary>
        /// Applies the selected font family.
        /// </summary>
        private void OnFontFamiliesIndexChanged(object sender, EventArgs e)
        {
            // Returns for selection changes made by code, such as SelectFont inside ApplyFont,
            // because the combo box is not focused then.
            if (!comboBoxFontfamilies.Focused)
                return;

            if (comboBoxFontfamilies.SelectedItem as FontFamilyWrapper == null)
                return;

            var newFont = CreateFontFromSelection();

            // When no font can be built, for example because the family lacks the checked style,
            // Font keeps its old value.
            if (newFont == null)
                return;

            Font = newFont;
            SelectFontSize();
        }

        /// <summary>
        /// Applies the selected font size
        /// </summary>
        private void OnFontSizeIndexChanged(object sender, EventArgs e)
        {
            if (!comboBoxFontSize.Focused)
                return;

            var newFont = CreateFontFromSelection();

            if (newFont != null)
                Font = newFont;
        }

        /// <summary>
        /// Gets the selected font style
        /// </summary>
        /// <returns></returns>
        private FontStyle GetFontStyle()
        {
            // The flags are combined with OR: Bold and Underline checked give 1 | 4 = 5.
            var fontStyle = checkBoxBold.Checked ? FontStyle.Bold : FontStyle.Regular;

            if (checkBoxItalic.Checked)
                fontStyle |= FontStyle.Italic;

            if (checkBoxUnderlined.Checked)
                fontStyle |= FontStyle.Underline;

            if (checkBoxStrikeOut.Checked)
                fontStyle |= FontStyle.Strikeout;

            return fontStyle;
        }

        /// <summary>
        /// Creates font from selections
        /// </summary>
        /// <returns>Font</returns>
        private Font CreateFontFromSelection()
        {
            if (comboBoxFontfamilies.SelectedItem as FontFamilyWrapper != null)
            {
                var fontFamilyWrapper = (FontFamilyWrapper) comboBoxFontfamilies.SelectedItem;

                if (fontFamilyWrapper != null)
                {
                    // A font is only built once a family and an int size are both selected; until
                    // a size is selected this returns null.
                    if (comboBoxFontSize.SelectedItem is int)
                    {
                        var fontSize = Convert.ToInt32(comboBoxFontSize.SelectedItem);
                        try
                        {
                            // The int size is taken as an em size in points, the unit this
                            // constructor uses by default.
                            return new Font(fontFamilyWrapper.Family, fontSize, GetFontStyle());
                        }
                        catch (ArgumentException)
                        {
                            // The family does not support the selected style.
                            return null;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Do not allow any key changes in the combo box
        /// </summary>
        private void OnFontFamiliesKeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking the key handled drops typed characters, so the text cannot be edited; keys
            // that raise no KeyPress, such as the arrow keys, can still move the selection.
            e.Handled = true;
        }

        /// <summary>
        /// Do not allow any key changes in the combo box
        /// </summary>
        private void OnFontSizeKeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Applies the Bold style 
        /// </summary>
        private void OnBoldChanged(object sender, EventArgs e)
        {
            // The focus check separates a user click from ApplyFont setting the box; the other
            // style handlers below use the same check.
            if (!checkBoxBold.Focused)
                return;

            var newFont = CreateFontFromSelection();

            if (newFont != null)
                Font = newFont;
        }

        /// <summary>
        /// Applies the italic style
        /// </summary>
        private void OnItalicChanged(object sender, EventArgs e)
        {
            if (!checkBoxItalic.Focused)
                return;

            var newFont = CreateFontFromSelection();

            if (newFont != null)
                Font = newFont;
        }

        /// <summary>
        /// Applies the underline style
        /// </summary>
        private void OnUnderlined(object sender, EventArgs e)
        {
            if (!checkBoxUnderlined.Focused)
                return;

            var newFont = CreateFontFromSelection();

            if (newFont != null)
                Font = newFont;
        }

        /// <summary>
        /// Applies the strikeout style
        /// </summary>
        private void OnStrikeOutChanged(object sender, EventArgs e)
        {
            if (!checkBoxStrikeOut.Focused)
                return;

            var newFont = CreateFontFromSelection();

            if (newFont != null)
                Font = newFont;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the only place the event handlers are attached, and where OK and Cancel
        /// get the DialogResult values that the hosting form takes on when they are clicked.
        /// </summary>
        private void InitializeComponent()
        {
            comboBoxFontfamilies = new ComboBox();
            comboBoxFontSize = new ComboBox();
            buttonOk = new Button();
            buttonCancel = new Button();
            checkBoxBold = new CheckBox();
            checkBoxItalic = new CheckBox();
            labelPreview = new Label();
            checkBoxUnderlined = new CheckBox();
            checkBoxStrikeOut = new CheckBox();
            SuspendLayout();
            // 
            // comboBoxFontfamilies
            // 
            comboBoxFontfamilies.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxFontfamilies.FlatStyle = FlatStyle.System;
            comboBoxFontfamilies.FormattingEnabled = true;
            comboBoxFontfamilies.Location = new Point(3, 3);
            comboBoxFontfamilies.Name = "comboBoxFontfamilies";
            comboBoxFontfamilies.Size = new Size(215, 21);
            comboBoxFontfamilies.TabIndex = 0;
            comboBoxFontfamilies.SelectedIndexChanged += OnFontFamiliesIndexChanged;
            comboBoxFontfamilies.KeyPress += OnFontFamiliesKeyPress;
            // 
            // comboBoxFontSize
            // 
            comboBoxFontSize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            comboBoxFontSize.FlatStyle = FlatStyle.System;
            comboBoxFontSize.FormattingEnabled = true;
            comboBoxFontSize.Location = new Point(224, 3);
            comboBoxFontSize.Name = "comboBoxFontSize";
            comboBoxFontSize.Size = new Size(72, 21);
            comboBoxFontSize.TabIndex = 1;
            comboBoxFontSize.SelectedIndexChanged += OnFontSizeIndexChanged;
            comboBoxFontSize.KeyPress += OnFontSizeKeyPress;
            // 
            // buttonOk
            // 
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.FlatStyle = FlatStyle.Flat;
            buttonOk.Location = new Point(221, 128);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 6;
            buttonOk.Text = "OK";
            buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.Flat;
            buttonCancel.Location = new Point(140, 128);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 7;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // checkBoxBold
            // 
            checkBoxBold.AutoSize = true;
            checkBoxBold.FlatStyle = FlatStyle.Flat;
            checkBoxBold.Location = new Point(3, 30);
            checkBoxBold.Name = "checkBoxBold";
            checkBoxBold.Size = new Size(44, 17);
            checkBoxBold.TabIndex = 2;
            checkBoxBold.Text = "Bold";
            checkBoxBold.UseVisualStyleBackColor = true;
            checkBoxBold.CheckedChanged += OnBoldChanged;
            // 
            // checkBoxItalic
            // 
            checkBoxItalic.AutoSize = true;
            checkBoxItalic.FlatStyle = FlatStyle.Flat;
            checkBoxItalic.Location = new Point(3, 53);
            checkBoxItalic.Name = "checkBoxItalic";
            checkBoxItalic.Size = new Size(45, 17);
            checkBoxItalic.TabIndex = 3;
            checkBoxItalic.Text = "Italic";
            checkBoxItalic.UseVisualStyleBackColor = true;
            checkBoxItalic.CheckedChanged += OnItalicChanged;
            // 
            // labelPreview
            // 
            labelPreview.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            labelPreview.AutoEllipsis = true;
            labelPreview.AutoSize = true;
            labelPreview.Location = new Point(137, 32);
            labelPreview.Name = "labelPreview";
            labelPreview.Size = new Size(57, 13);
            labelPreview.TabIndex = 6;
            labelPreview.Text = "AaBbYyZz";
            labelPreview.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // checkBoxUnderlined
            // 
            checkBoxUnderlined.AutoSize = true;
            checkBoxUnderlined.FlatStyle = FlatStyle.Flat;
            checkBoxUnderlined.Location = new Point(3, 76);
            checkBoxUnderlined.Name = "checkBoxUnderlined";
            checkBoxUnderlined.Size = new Size(74, 17);
            checkBoxUnderlined.TabIndex = 4;
            checkBoxUnderlined.Text = "Underlined";
            checkBoxUnderlined.UseVisualStyleBackColor = true;
            checkBoxUnderlined.CheckedChanged += OnUnderlined;
            // 
            // checkBoxStrikeOut
            // 
            checkBoxStrikeOut.AutoSize = true;
            checkBoxStrikeOut.FlatStyle = FlatStyle.Flat;
            checkBoxStrikeOut.Location = new Point(3, 99);
            checkBoxStrikeOut.Name = "checkBoxStrikeOut";
            checkBoxStrikeOut.Size = new Size(65, 17);
            checkBoxStrikeOut.TabIndex = 5;
            checkBoxStrikeOut.Text = "Strikeout";
            checkBoxStrikeOut.UseVisualStyleBackColor = true;
            checkBoxStrikeOut.CheckedChanged += OnStrikeOutChanged;
            // 
            // FontControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(checkBoxStrikeOut);
            Controls.Add(checkBoxUnderlined);
            Controls.Add(labelPreview);
            Controls.Add(checkBoxItalic);
            Controls.Add(checkBoxBold);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            Controls.Add(comboBoxFontSize);
            Controls.Add(comboBoxFontfamilies);
            Name = "FontControl";
            Size = new Size(299, 156);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

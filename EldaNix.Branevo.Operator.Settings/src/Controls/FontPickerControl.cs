/*
 * Shows a sample text in a chosen font on a bordered label that fills the control, and lets a
 * DataGridView cell edit that font. When the grid prepares the control for editing, ShowDropDown
 * opens a FontEditorDropDown through an EditorService built on this control, stores the returned
 * font, closes the drop-down and marks the grid cell dirty. The label holds the only copy of the
 * font: Font reads the label's Font, and writes go through SetFont on the UI thread.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Branevo.Operator.Settings.Controls
{
    public class FontPickerControl : Control, IDataGridViewEditingControl
    {
        #region Private Members

        private Label _cellSelectedLabel;
        private readonly EditorService _editorService;
        private IContainer components = null;

        #endregion Private Members

        #region Constructor

        public FontPickerControl()
            : this(SystemFonts.DefaultFont)
        {
        }

        public FontPickerControl(Font font)
        {
            InitializeComponent();
            SetupSelectedLabel();
            SetFont(font);

            _editorService = new EditorService(this);
        }

        private void SetupSelectedLabel()
        {
            _cellSelectedLabel = new Label
            {
                Text = "AaBbYyZz",
                Dock = DockStyle.Fill,
                BackColor = ColorProfile.ActiveProfile.ResultGridCellBackAltColor,
                BorderStyle = BorderStyle.FixedSingle
            };

            Controls.Add(_cellSelectedLabel);
        }

        #endregion  Constructor

        #region Properties

        /// <summary>
        /// Gets the font
        /// </summary>
        public Font Font
        {
            // This property hides the base control's Font, so the grid value and the sample text
            // share the label's one font.
            get => _cellSelectedLabel.Font;
            set => SetFont(value);
        }

        /// <summary>
        /// Sets the font
        /// </summary>
        /// <param name="font">The label font</param>
        private void SetFont(Font font)
        {
            // Invoke reruns SetFont on the owning thread and waits, so the label is only changed
            // there.
            if (InvokeRequired)
            {
                Invoke(new Action<Font>(SetFont), font);
                return;
            }

            _cellSelectedLabel.Font = font;
        }

        #endregion Properties

        #region Methods

        private void CloseDropDown()
        {
            _editorService.CloseDropDown();
        }

        private void ShowDropDown()
        {
            var fontPicker = new FontEditorDropDown();
            var newFont = (Font)fontPicker.EditValue(_editorService, Font);

            // A null result keeps the current font; the cell is still flagged as changed below.
            if (newFont != null)
            {
                Font = newFont;
            }

            CloseDropDown();
            NotifyDataGridViewOfValueChange();
        }

        #endregion Methods

        #region IDataGridViewEditingControl Implementation

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            return true;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // The grid receives the Font object itself as the formatted value.
            return Font;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Editing the cell means opening the drop-down right away.
            ShowDropDown();
        }


        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue { get; set; }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor => Cursor;

        public bool RepositionEditingControlOnValueChange => false;

        #endregion IDataGridViewEditingControl Implementation

        #region Protected Virtual Implementation

        protected virtual void NotifyDataGridViewOfValueChange()
        {
            EditingControlValueChanged = true;
            // Flags the current cell as holding an uncommitted change; without a grid only the
            // flag is set.
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
        }

        protected override void OnLeave(EventArgs eventargs)
        {
            base.OnLeave(eventargs);
            // Leaving the control marks the cell changed even if the font was not replaced.
            NotifyDataGridViewOfValueChange();
        }

        #endregion Protected Virtual Implementation

        #region Designer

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
        }

        #endregion Designer
    }
}

/*
 * Shows a color as the background of a bordered label that fills the control, and lets a
 * DataGridView cell edit that color. When the grid prepares the control for editing, ShowDropDown
 * opens the standard ColorEditor, writes the picked color back through Color, marks the grid cell
 * dirty and closes the drop-down. The label is the only store of the color: Color reads its
 * BackColor and every write goes through SetColor on the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace EldaNix.Branevo.Operator.Settings.Controls
{
    public class ColorPickerControl : Control, IDataGridViewEditingControl
    {
        #region Private Members

        private Label _cellSelectedLabel;
        /// <summary>
        /// Created after the label and first color are set, and handed to the color editor as its
        /// service provider; CloseDropDown also goes through it.
        /// </summary>
        private readonly EditorService _editorService;
        private IContainer components = null;

        #endregion Private Members

        #region Constructor

        public ColorPickerControl()
            : this(Color.White)
        {
        }

        public ColorPickerControl(Color color)
        {
            InitializeComponent();
            SetupSelectedLabel();
            SetColor(color);

            _editorService = new EditorService(this);
        }

        private void SetupSelectedLabel()
        {
            _cellSelectedLabel = new Label
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.FixedSingle
            };

            Controls.Add(_cellSelectedLabel);
        }

        #endregion  Constructor

        #region Properties

        /// <summary>
        /// Gets the color
        /// </summary>
        /// <value>The color</value>
        public Color Color
        {
            get => _cellSelectedLabel.BackColor;
            set => SetColor(value);
        }

        /// <summary>
        /// Sets the color
        /// </summary>
        /// <param name="color">The color</param>
        private void SetColor(Color color)
        {
            // Invoke runs SetColor again on the thread that owns the control and waits for it, so
            // the label is only touched on that thread.
            if (InvokeRequired)
            {
                Invoke(new Action<Color>(SetColor), color);
                return;
            }

            _cellSelectedLabel.BackColor = color;
            // Keeps the label text readable: Color.Black gives white text, and every other color
            // gives black text.
            _cellSelectedLabel.ForeColor = color == Color.Black ? Color.White : Color.Black;
        }

        #endregion Properties

        #region Methods

        private void CloseDropDown()
        {
            _editorService.CloseDropDown();
        }

        private void ShowDropDown()
        {
            // Show the dropdown color picker
            var picker = new System.Drawing.Design.ColorEditor();
            var newColor = (Color?)picker.EditValue(_editorService, Color);

            if (newColor != null)
            {
                Color = (Color) newColor;
            }

            // Runs whether or not a color came back, so the cell is flagged as changed after each
            // drop-down.
            NotifyDataGridViewOfValueChange();
            CloseDropDown();
        }

        #endregion Methods

        #region IDataGridViewEditingControl Implementation

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Returning true for every key keeps the grid from handling keys while this control is
            // editing.
            return true;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return Color;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Opening the picker is the whole edit: the drop-down starts as soon as the grid
            // begins editing the cell.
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
            // NotifyCurrentCellDirty(true) tells the grid the current cell holds an uncommitted
            // change; with no grid attached only the flag is set.
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
        }

        protected override void OnLeave(EventArgs eventargs)
        {
            base.OnLeave(eventargs);
            // Leaving the control also marks the cell changed, even when no new color was chosen.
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

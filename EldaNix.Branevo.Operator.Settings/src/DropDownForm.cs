/*
 * Borderless popup form, kept out of the taskbar, that hosts one control at a time and hides
 * itself on Escape or when it loses activation.
 */
using System;
using System.Windows.Forms;

namespace EldaNix.Branevo.Operator.Settings
{
    public class DropDownForm : Form
    {
        // Fields
        private Panel _panelContainer;
        private bool _closed;

        // Construtors
        public DropDownForm()
        {
            InitializeComponent();
        }

        // Methods
        public void SetControl(Control control)
        {
            // Clearing first leaves only the newly added control in the panel.
            _panelContainer.Controls.Clear();
            _panelContainer.Controls.Add(control);
        }

        // Properties
        public bool Cancelled { get; set; }

        // Public
        public void CloseDropDown()
        {
            _closed = true;
            Hide();
        }

        // Protected
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // KeyPreview lets the form see Escape even while the hosted control has focus.
            if (e.Modifiers == Keys.None && e.KeyCode == Keys.Escape)
            {
                Hide();
            }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            Owner = null;
            base.OnDeactivate(e);
            // Deactivation before any CloseDropDown call marks the popup cancelled; _closed is
            // never reset, so once set, later deactivations are not marked.
            if (!_closed)
            {
                Cancelled = true;
            }

            Hide();
        }

        // Private
        private void InitializeComponent()
        {
            _panelContainer = new Panel();
            SuspendLayout();
            // 
            // _panelContainer
            // 
            _panelContainer.BorderStyle = BorderStyle.FixedSingle;
            _panelContainer.Dock = DockStyle.Fill;
            _panelContainer.Location = new System.Drawing.Point(0, 0);
            _panelContainer.Name = "_panelContainer";
            _panelContainer.Size = new System.Drawing.Size(293, 147);
            _panelContainer.TabIndex = 0;
            // 
            // DropDownForm
            // 
            ClientSize = new System.Drawing.Size(293, 147);
            Controls.Add(_panelContainer);
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            Name = "DropDownForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ResumeLayout(false);
        }
    }
}

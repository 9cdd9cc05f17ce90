/*
 * A resizable tool-window form with a white window background that carries a window id, which
 * callers can read back or change through WindowId.
 */
using System.Drawing;

namespace Lormevan.OXE.Dialogs
{
    public class frmOxeWindowModalDialog : System.Windows.Forms.Form
    {
        private int windowId;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Size is set after InitializeComponent, so the caller's outer size, border included,
        /// replaces the 237x64 client size set there.
        /// </summary>
        public frmOxeWindowModalDialog(
            int     windowId,
            Size    size
            )
        {
            InitializeComponent();
            this.windowId = windowId;
            this.Size = size;
        }

        public int WindowId
        {
            get { return this.windowId; }
            set { this.windowId = value; }
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            // 
            // frmOxeWindowModalDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(237, 64);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmOxeWindowModalDialog";

            this.ResumeLayout(false);
        }
    }
}

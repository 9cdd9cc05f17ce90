/*
 * Hosts two generic call panels side by side in a SplitContainer whose splitter cannot be dragged,
 * the left panel in Panel1 and the right in Panel2. Each panel fills its half and gets its side's
 * WindowPos and a mirrored gradient angle, 225 for the left and 315 for the right. The constructor
 * builds this layout and then recentres the splitter on the actual width. The two properties swap
 * a panel in place. A colour profile change only recolours the background, which shows through the
 * splitter gap.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;
using EldaNix.Windows.Forms.CallWindow;

namespace EldaNix.Windows.Forms.CallWindow
{
    /// <summary>
    /// Two call panels side by side in a fixed split; the gap between them shows this control's
    /// background colour as a border.
    /// </summary>
    public class CallWindowContainer<T> : UserControl, IColorProfile
    {
        private SplitContainer splitContainer;
        private CallWindowEx<T> callWindowLeft;
        private CallWindowEx<T> callWindowRight;
        private IContainer components = null;

        public CallWindowContainer()
        {
            InitializeComponent();
            // Centres the splitter on the control's width, for example a width of 688 with a 4
            // pixel splitter gives 342; a non-positive result is skipped because SplitterDistance
            // rejects it.
            int newSplitterDistance = this.Width / 2 - this.splitContainer.SplitterWidth / 2;
            if (newSplitterDistance > 0)
                this.splitContainer.SplitterDistance = newSplitterDistance;
        }

        public CallWindowEx<T> CallWindowLeft
        {
            get { return this.callWindowLeft; }
            set
            {
                // The old panel is removed before the new one is added, and the new one is added
                // as it is, without the Dock, name or WindowPos that InitializeComponent sets on
                // the default panel.
                this.splitContainer.Panel1.Controls.Remove(this.callWindowLeft);
                this.callWindowLeft = value;
                this.splitContainer.Panel1.Controls.Add(value);
            }
        }

        public CallWindowEx<T> CallWindowRight
        {
            get { return this.callWindowRight; }
            set
            {
                this.splitContainer.Panel2.Controls.Remove(this.callWindowRight);
                this.callWindowRight = value;
                this.splitContainer.Panel2.Controls.Add(value);
            }
        }

        #region IColorProfile Members

        public void ColorProfileChanged(EldaNix.Windows.Forms.Rendering.ColorProfile newProfile)
        {
            // The border colour is used as the background because only the splitter gap and edges
            // show it.
            this.BackColor = newProfile.CallWindowBorderColor;
        }

        public bool IgnoreProfileChanges
        {
            // Returns false, so this container never opts out of profile changes.
            get { return false; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on both panels, the splitter and this control while the children are
        /// set up, then resumed without forcing a layout pass; the 688 pixel design width gives the
        /// initial split of 343.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer = new SplitContainer();
            this.splitContainer.AccessibleName = "AccSplitContainer";
            this.splitContainer.AccessibleRole = AccessibleRole.Client;
            this.callWindowLeft = new CallWindowEx<T>();
            this.callWindowLeft.AccessibleName = "AccCallWindowLeft";
            this.callWindowLeft.AccessibleRole = AccessibleRole.Client;
            this.callWindowRight = new CallWindowEx<T>();
            this.callWindowRight.AccessibleName = "AccCallWindowRight";
            this.callWindowRight.AccessibleRole = AccessibleRole.Client;
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel1.AccessibleName = "AccCallWindowPanelLeft";
            this.splitContainer.Panel1.AccessibleRole = AccessibleRole.Pane;
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.Panel2.AccessibleName = "AccCallWindowPanelRight";
            this.splitContainer.Panel2.AccessibleRole = AccessibleRole.Pane;
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();

            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.callWindowLeft);
            this.splitContainer.Panel2.Controls.Add(this.callWindowRight);
            this.splitContainer.Size = new Size(688, 202);
            this.splitContainer.SplitterDistance = 343;
            this.splitContainer.TabIndex = 0;

            this.callWindowLeft.Dock = DockStyle.Fill;
            this.callWindowLeft.GradientAngle = 225;
            this.callWindowLeft.Location = new Point(0, 0);
            this.callWindowLeft.Name = "callWindowLeft";
            this.callWindowLeft.Size = new Size(343, 202);
            this.callWindowLeft.TabIndex = 0;
            this.callWindowLeft.WindowPos = CallWindowEx<T>.WindowPosition.Left;

            this.callWindowRight.Dock = DockStyle.Fill;
            this.callWindowRight.GradientAngle = 315;
            this.callWindowRight.Location = new Point(0, 0);
            this.callWindowRight.Name = "callWindowRight";
            this.callWindowRight.Size = new Size(341, 202);
            this.callWindowRight.TabIndex = 0;
            this.callWindowRight.WindowPos = CallWindowEx<T>.WindowPosition.Right;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(26, 26, 26);
            this.Controls.Add(this.splitContainer);
            this.Name = "CallWindowContainer";
            this.Size = new Size(688, 202);

            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

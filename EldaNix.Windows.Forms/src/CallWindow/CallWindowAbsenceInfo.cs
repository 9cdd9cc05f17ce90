/*
 * Shows an absence entry as a list row: a title bar with edit and delete icons, and a body with
 * leave and return lines plus optional details text. A 150 ms timer samples the cursor on a worker
 * thread and marshals it to the UI thread, showing the two icons only while the pointer is inside
 * the row. Both icon clicks go through one handler, which raises OnEdit or OnDelete depending on
 * the sender. Setting LeaveInfo, ReturnInfo or Details recomputes the row height from the child
 * heights. The constructor builds the children before running the font handler, which reads their
 * images and sets the label heights that the first height calculation uses.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Timers;

namespace EldaNix.Windows.Forms.CallWindow
{
    public class CallWindowAbsenceInfo : CallWindowItem
    {
        private FadedPanel topPanel;
        private FadedPanel mainPanel;
        private Label title;
        private Label editButton;
        private Label deleteButton;
        private Label outInfo;
        private Label returnInfo;
        private Label details;

        private System.Timers.Timer trackingTimer = null;

        public event EventHandler OnEdit = null;
        public event EventHandler OnDelete = null;

        public CallWindowAbsenceInfo()
            : base()
        {
            this.SetStyle(ControlStyles.ContainerControl | ControlStyles.OptimizedDoubleBuffer, true);
            this.DoubleBuffered = true;

            this.BackColor = Color.White;
            this.Dock = DockStyle.Top;
            this.Padding = new System.Windows.Forms.Padding(2);

            // Starts polling before the child labels exist; CheckMousePosition returns early while
            // the buttons are still null.
            this.trackingTimer = new System.Timers.Timer(150);
            this.trackingTimer.Elapsed += new ElapsedEventHandler(OnTrackingTimerEvent);
            this.trackingTimer.Start();

            InitControls();
            
            // Init sizes
            OnFontChanged(EventArgs.Empty);
            OnDetailsChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.trackingTimer != null)
            {
                this.trackingTimer.Stop();
                // The handler is detached before disposal and the field is nulled, so later
                // disposal calls skip this block.
                this.trackingTimer.Elapsed -= new ElapsedEventHandler(OnTrackingTimerEvent);
                this.trackingTimer.Dispose();
                this.trackingTimer = null;
            }
            base.Dispose(disposing);
        }

        private void InitControls()
        {
            SuspendLayout();

            // Any existing children are dropped so the layout below starts from an empty control
            // set.
            this.Controls.Clear();

            this.topPanel = new FadedPanel();
            this.mainPanel = new FadedPanel();
            this.title = new Label();
            this.editButton = new Label();
            this.deleteButton = new Label();
            this.outInfo = new Label();
            this.returnInfo = new Label();
            this.details = new Label();

            this.topPanel.Parent = this;
            this.topPanel.Dock = DockStyle.Top;
            this.topPanel.Height = 20;
            this.topPanel.Padding = new Padding(2);
            this.topPanel.BorderSize = 1;

            this.mainPanel.Parent = this;
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.BorderSize = 1;
            this.mainPanel.BackColor = Color.White;
            this.mainPanel.BackColor2 = Color.White;
            this.mainPanel.BackColor3 = Color.White;
            this.mainPanel.TopBorderOffset = -1;
            this.mainPanel.Padding = new Padding(4,1,4,4);

            this.editButton.Parent = this.topPanel;
            this.editButton.Dock = DockStyle.Right;
            this.editButton.Width = 22;
            this.editButton.AutoSize = false;
            this.editButton.AutoEllipsis = true;
            this.editButton.BackColor = Color.Transparent;
            this.editButton.Cursor = Cursors.Hand;
            this.editButton.Image = CallControls.edit;
            this.editButton.Click += new EventHandler(OnActionEvent);

            this.deleteButton.Parent = this.topPanel;
            this.deleteButton.Dock = DockStyle.Right;
            this.deleteButton.Width = 22;
            this.deleteButton.AutoEllipsis = true;
            this.deleteButton.AutoSize = false;
            this.deleteButton.BackColor = Color.Transparent;
            this.deleteButton.Cursor = Cursors.Hand;
            this.deleteButton.Image = CallControls.cancel;
            this.deleteButton.Click += new EventHandler(OnActionEvent);

            this.title.Parent = this.topPanel;
            this.title.Dock = DockStyle.Fill;
            this.title.AutoSize = false;
            this.title.AutoEllipsis = true;
            this.title.TextAlign = ContentAlignment.MiddleLeft;
            this.title.BackColor = Color.Transparent;
            // Bringing the Fill title to the front makes it lay out after the two right-docked
            // icons and take the remaining width.
            this.title.BringToFront();

            this.details.Parent = this.mainPanel;
            this.details.Dock = DockStyle.Fill;
            this.details.AutoSize = false;
            this.details.AutoEllipsis = true;
            this.details.TextAlign = ContentAlignment.TopLeft;
            this.details.BackColor = Color.Transparent;
            this.details.Padding = new Padding(2, 5, 2, 2);
            this.details.Height = 45;

            this.returnInfo.Parent = this.mainPanel;
            this.returnInfo.Dock = DockStyle.Top;
            this.returnInfo.Height = 20;
            this.returnInfo.AutoEllipsis = true;
            this.returnInfo.AutoSize = false;
            this.returnInfo.TextAlign = ContentAlignment.MiddleLeft;
            this.returnInfo.BackColor = Color.Transparent;
            this.returnInfo.Image = CallControls.idle;
            this.returnInfo.ImageAlign = ContentAlignment.MiddleLeft;

            this.outInfo.Parent = this.mainPanel;
            this.outInfo.Dock = DockStyle.Top;
            this.outInfo.Height = 20;
            this.outInfo.AutoEllipsis = true;
            this.outInfo.AutoSize = false;
            this.outInfo.TextAlign = ContentAlignment.MiddleLeft;
            this.outInfo.BackColor = Color.Transparent;
            this.outInfo.ImageAlign = ContentAlignment.MiddleLeft;
            this.outInfo.Image = CallControls.busy;

            this.Height = 140;
            // The Fill body is brought to the front so it is laid out after the top bar and fills
            // the space below it.
            this.mainPanel.BringToFront();
            ResumeLayout(true);
        }

        private void OnTrackingTimerEvent(object sender, ElapsedEventArgs e)
        {
            // Guarded by IsHandleCreated because Invoke needs a window handle; the call blocks the
            // timer thread until the UI thread has handled it.
            if (this.IsHandleCreated && !this.Disposing)
                this.Invoke(new Action<Point> (CheckMousePosition), new object [] { Control.MousePosition });
        }

        private void CheckMousePosition(Point pt)
        {
            if (this.editButton == null || this.deleteButton == null)
                return;

            Point actionPos = this.PointToClient(pt);
            // Both icons share one visibility, true only while the cursor is inside this row's
            // client area.
            this.deleteButton.Visible = this.editButton.Visible = this.ClientRectangle.Contains(actionPos);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            Size sz = TextRenderer.MeasureText("W", this.Font);
            // Each info line is as tall as the larger of its two icons and one text line; for
            // example 16 px icons and 15 px text give 16 px.
            int height = Math.Max(Math.Max(this.outInfo.Image.Height, this.returnInfo.Image.Height), sz.Height);

            this.title.Font = new Font(this.Font, FontStyle.Bold);
            this.details.Font = new Font(this.Font, FontStyle.Italic);

            this.outInfo.Height = this.returnInfo.Height = height;
            this.outInfo.TextAlign = this.returnInfo.TextAlign = ContentAlignment.MiddleLeft | ContentAlignment.MiddleLeft;
            
            // Leaves room for two lines of text plus 4 px, for example 15 px text gives 34 px.
            this.details.Height = sz.Height * 2 + 4;
            
            sz = TextRenderer.MeasureText("W", this.title.Font);
            height = Math.Max(sz.Height, Math.Max(this.editButton.Image.Height, this.deleteButton.Image.Height));
        }

        protected virtual void OnDetailsChanged()
        {
            // Text made only of whitespace hides the details label, which also removes its height
            // from the row.
            this.details.Visible = this.details.Text.Trim().Length > 0;
            OnValuesChanged();
        }

        protected virtual void OnValuesChanged()
        {
            int height = topPanel.Height;
            // With the 20 px top bar, two 16 px info lines and 1 + 4 px of body padding, the row
            // is 57 px before any details.
            height += outInfo.Height + returnInfo.Height + mainPanel.Padding.Bottom + mainPanel.Padding.Top;
            if (this.details.Visible)
                height += this.details.Height > 0 ? this.details.Height : 45;

            this.Height = height;
        }

        /// <summary>
        /// Edit and delete share this handler and the sender picks the event; a click with no
        /// subscribers does nothing.
        /// </summary>
        private void OnActionEvent(object sender, EventArgs e)
        {
            if (sender == this.editButton)
            {
                if (this.OnEdit != null)
                    this.OnEdit(this, e);
            }
            else if (sender == this.deleteButton)
            {
                if (this.OnDelete != null)
                    this.OnDelete(this, e);
            }
        }

        public string Title
        {
            get { return this.title.Text; }
            // Unlike the other text properties this does not resize the row, since the title sits
            // in the fixed 20 px top bar.
            set { this.title.Text = value; }
        }

        public string LeaveInfo
        {
            get { return this.outInfo.Text; }
            set { this.outInfo.Text = value; OnValuesChanged(); }
        }

        public string ReturnInfo
        {
            get { return this.returnInfo.Text; }
            set { this.returnInfo.Text = value; OnValuesChanged(); }
        }

        public string Details
        {
            get { return this.details.Text; }
            set { this.details.Text = value; OnDetailsChanged(); }
        }

        public Image EditImage
        {
            get { return this.editButton.Image; }
            set { this.editButton.Image = value; }
        }

        public Image DeleteImage
        {
            get { return this.deleteButton.Image; }
            set { this.deleteButton.Image = value; }
        }
    }
}

/*
 * Shows a status image in a left column and a stack of CallWindowItem rows in a scrolling main
 * area, with an optional popup action control on top. Rows are kept in a list and parented to the
 * main panel, and UpdateLines re-sorts them by descending weight, then by text, and re-parents
 * them in that order. A 150 ms timer samples the mouse position on a worker thread and marshals it
 * to the UI thread, which shows the popup while the cursor is over this panel. Switching
 * ActionPosition to Docked stops that polling and docks the popup at the bottom of the parent.
 * Switching back to Floating restarts the polling and returns the popup to this panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Linq;
using System.Timers;

using DevComponents.DotNetBar;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Windows.Forms.CallWindow
{
    public class CallWindow : FadedPanel
    {
        private PanelEx leftPanel = null;
        private PanelEx mainPanel = null;
        /// <summary>
        /// Kept in sorted order only after UpdateLines runs; AddLine with doUpdate false appends in
        /// call order.
        /// </summary>
        private List<CallWindowItem> lines = null;
        private CombinedImage statusImage = null;
        private Control popupActionTemplate = null;
        private ActionItemPositions actionPosition = ActionItemPositions.Floating;
        /// <summary>
        /// Created lazily and reused, so restarting floating mode never attaches a second Elapsed
        /// handler.
        /// </summary>
        private System.Timers.Timer actionTimer = null;
        public event EventHandler<EventArgs> OnPopupContainerActivated = null;

        public CallWindow() : base()
        {
            this.BorderSize = 0;
            this.BorderColor = Color.SteelBlue;

            lines = new List<CallWindowItem>(6);

            this.Padding = new System.Windows.Forms.Padding(2);
            this.BorderSide = Border3DSide.Top;

            InitControls();

            // Both images are null here, so the left column starts hidden and the default image
            // set in InitControls is cleared.
            SetStatusImage(null, null);
            StartPopupTimer();
        }

        private void StartPopupTimer()
        {
            if (actionTimer == null)
            {
                actionTimer = new System.Timers.Timer(150);
                actionTimer.Elapsed += new ElapsedEventHandler(OnShowActionPane);
            }
            actionTimer.Start();
        }

        /// <summary>
        /// Passing doUpdate false lets a caller add several rows and then sort and re-parent them
        /// once with UpdateLines.
        /// </summary>
        public void AddLine(CallWindowItem item, bool doUpdate)
        {
            item.Parent = this.mainPanel;
            item.Dock = DockStyle.Top;
            item.Visible = true;
            this.lines.Add(item);
            item.ForceUpdate();

            if (doUpdate)
                UpdateLines();
        }

        public void RemoveLine(CallWindowItem item, bool doUpdate)
        {
            // Only an item actually in the list is detached and triggers a re-sort; unknown items
            // are ignored.
            if (this.lines.Remove(item))
            {
                item.Parent = null;
                
                if (doUpdate)
                    UpdateLines();
            }
        }

        public void UpdateLines()
        {
            // Clearing and re-adding every row makes the child order, and therefore the docked
            // stacking, follow the sorted list.
            this.lines.Sort(SortLines);

            this.mainPanel.Controls.Clear();
            for (int c = 0; c < lines.Count; c++)
                lines[c].Parent = this.mainPanel;
        }

        public void ClearLines()
        {
            this.mainPanel.Controls.Clear();
            this.lines.Clear();
        }

        public void SetStatusImage(Image image, Image overlayImage)
        {
            SetStatusImage(image, overlayImage, CombinedImageStyle.OverlayBottomRight);
        }

        public void SetStatusImage(Image image, Image overlayImage, CombinedImageStyle combinedPosition)
        {
            // With no image at all the left column is hidden instead of keeping an empty slot.
            if (image == null && overlayImage == null)
            {
                this.leftPanel.Visible = false;
                this.statusImage.Image = null;
                this.statusImage.Refresh();
            }
            else
            {
                this.statusImage.Combine(image, overlayImage, combinedPosition);
                this.leftPanel.Visible = true;
                this.statusImage.Refresh();
                // The column tracks the combined image width plus 5 px, for example a 64 px image
                // gives a 69 px column.
                this.leftPanel.Width = this.statusImage.Image.Width + 5;
            }
        }

        /// <summary>
        /// Higher Weight sorts first because the comparison is negated; for weights 3 and 1,
        /// CompareTo returns 1 and -1 is returned, so weight 3 comes first. Equal weights fall back
        /// to the rows' Text.
        /// </summary>
        private int SortLines(CallWindowItem x, CallWindowItem y)
        {
            if (x == null && y != null)
                return 1;
            else if (x != null && y == null)
                return -1;

            int result = x.Weight.CompareTo(y.Weight);
            if (result == 0)
                return x.Text.CompareTo(y.Text);
            else
                return -result;
        }

        private void InitControls()
        {
            this.SuspendLayout();

            this.leftPanel = new PanelEx();
            this.mainPanel = new PanelEx();

            leftPanel.Parent = this;
            leftPanel.Location = new System.Drawing.Point(0, 0);
            leftPanel.Size = new System.Drawing.Size(70, 200);
            leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            leftPanel.AutoScroll = false;
            leftPanel.BackColor = System.Drawing.Color.Transparent;
            leftPanel.Padding = new Padding(2);

            mainPanel.BackColor = System.Drawing.Color.Transparent;
            mainPanel.Parent = this;
            mainPanel.Location = new Point(leftPanel.Width, 0);
            mainPanel.Size = new System.Drawing.Size(50, 50);
            // Fill docking with BringToFront lets the main panel take whatever width the left
            // column leaves.
            mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            mainPanel.AutoScroll = true;
            mainPanel.Padding = new Padding(2);
            mainPanel.BringToFront();

            this.statusImage = new CombinedImage();
            this.statusImage.Height = 128;
            this.statusImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusImage.Image = null;
            this.statusImage.Padding = new Padding(2);
            this.statusImage.Image = CallControls.undefined_user_image;

            leftPanel.Controls.Add(this.statusImage);

            this.ResumeLayout(true);
        }

        private void OnShowActionPane(object sender, ElapsedEventArgs e)
        {
            // Elapsed fires on a thread pool thread, so the cursor position is passed through
            // Invoke to run on the UI thread, and only while a handle exists.
            if (this.IsHandleCreated && !this.Disposing)
                this.Invoke(new Action<Point> (CheckMousePosition), new object [] { Control.MousePosition });
        }

        private void CheckMousePosition(Point pt)
        {
            if (this.popupActionTemplate == null)
                return;

            Point actionPos = this.PointToClient(pt);
            bool showAction = this.ClientRectangle.Contains(actionPos);

            if (showAction)
            {
                if (this.OnPopupContainerActivated != null)
                    this.OnPopupContainerActivated(this, EventArgs.Empty);

                // Centres the popup horizontally and raises it two popup heights from the bottom:
                // in a 300x200 window a 100x30 popup lands at (100, 140).
                popupActionTemplate.Location = new Point(this.Width / 2 - popupActionTemplate.Width / 2, this.Height - popupActionTemplate.Height * 2);
                popupActionTemplate.Visible = true;
                popupActionTemplate.BringToFront();
            }
            else
                popupActionTemplate.Visible = false;
        }

        protected virtual void OnActionPositionChanged()
        {
            if (this.popupActionTemplate == null)
                return;

            if (actionPosition == ActionItemPositions.Docked)
            {
                // Without a parent, switching to Docked changes nothing and the timer keeps
                // running.
                if (this.Parent != null)
                {
                    if (actionTimer != null) 
                        this.actionTimer.Stop();
                    
                    this.popupActionTemplate.Parent = this.Parent;
                    this.popupActionTemplate.Dock = DockStyle.Bottom;
                    this.popupActionTemplate.BringToFront();
                }
            }
            else if (actionPosition == ActionItemPositions.Floating)
            {
                StartPopupTimer();
                this.popupActionTemplate.Dock = DockStyle.None;
                this.popupActionTemplate.Parent = this;
                // Screen point (0,0) normally lies outside the window, so the popup starts hidden
                // until the next timer tick checks the real cursor.
                CheckMousePosition(new Point(0,0));
            }
        }

        public override void ColorProfileChanged(Rendering.ColorProfile newProfile)
        {
            this.ForeColor = newProfile.CallWindowForeColor;
            this.BackColor = newProfile.CallWindowBgColor;
            this.backColor2 = newProfile.CallWindowBgColor2;
            this.backColor3 = newProfile.CallWindowBgColor3;
            this.backColor2Position = newProfile.CallWindowColor2Position;
            this.borderColor = newProfile.CallWindowBorderColor;
            this.leftPanel.ForeColor = this.mainPanel.ForeColor = newProfile.CallWindowForeColor;
            // Child panels stay transparent so the gradient painted by the base panel shows
            // through.
            this.leftPanel.BackColor = this.mainPanel.BackColor = Color.Transparent;

            this.Refresh();
        }

        /// <summary>
        /// This is the live list; changing it directly skips the parenting and sorting done by
        /// AddLine and UpdateLines.
        /// </summary>
        public List<CallWindowItem> Lines
        {
            get { return this.lines; }
        }

        public Control PopupActionTemplate
        {
            get { return this.popupActionTemplate; }
            set
            {
                // The new control is only parented here; its position and visibility are set by
                // the next mouse check.
                this.popupActionTemplate = value;

                if (this.popupActionTemplate != null)
                    this.popupActionTemplate.Parent = this;
            }
        }

        public Size UserStatusImageSize
        {
            get { return this.statusImage.OverlaySize; }
            set { this.statusImage.OverlaySize = value; }
        }

        public Image UserStatusImage
        {
            get { return this.statusImage.Image; }
        }

        public int UserStatusHangMargin
        {
            get { return this.statusImage.HangMargin; }
            set { this.statusImage.HangMargin = value; }
        }

        public ActionItemPositions ActionPosition
        {
            get { return this.actionPosition; }
            set 
            { 
                this.actionPosition = value;
                OnActionPositionChanged();
            }
        }
    }
}

/*
 * A WinForms panel that shows one absence entry as a card: a title bar with the title text and
 * edit and delete icons at its right, above a white body with a start-time label, an end-time
 * label and an optional details label. Assigning StartTime or EndTime stores the value and
 * rewrites the matching label as leading spaces plus the formatted date. Assigning Details changes
 * the control's height to fit. OnSizeChanged puts the two time labels side by side while
 * AutoSizeControls is true. Both icon clicks go through one handler, which raises OnDeleteAbsence
 * or OnEditAbsence with this control as sender.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Drawing;
using EldaNix.Windows.Forms.Rendering;
using EldaNix.Windows.Forms.PAM;
using DevComponents.DotNetBar;
using System.Windows.Forms.VisualStyles;

namespace EldaNix.Windows.Forms.PAM.AbsenceManagement
{
    public class AbsenceListItem : PanelEx, IColorProfile
    {
        /// <summary>
        /// DateTime.MinValue marks an unset time; both the constructor and Clear use it.
        /// </summary>
        private DateTime startTime;
        private DateTime endTime;
        private Image startTimeIcon;
        private Image endTimeIcon;
        /// <summary>
        /// Standard .NET "f" pattern: the long date plus the short time, following the current
        /// culture.
        /// </summary>
        private string dateTimeFormat;
        /// <summary>
        /// While true, OnSizeChanged repositions and resizes the time and details labels on every
        /// resize.
        /// </summary>
        private bool autoSizeControls = true;

        private FadedPanel titleBar;
        private FadedPanel mainContainer;
        private LabelX titleLabel;
        private PictureBox editIcon;
        private PictureBox deleteIcon;
        private LabelX startTimeLabel;
        private LabelX endTimeLabel;
        private LabelX detailsLabel;

        /// <summary>
        /// These are public delegate fields, not events. Assigning a delegate replaces any existing
        /// handler, and += combines handlers. Both are invoked with this control as sender and
        /// EventArgs.Empty.
        /// </summary>
        public EventHandler<EventArgs> OnEditAbsence = null;
        public EventHandler<EventArgs> OnDeleteAbsence = null;

        public AbsenceListItem()
            : base()
        {
            this.Padding = new Padding(0);
            this.Margin = new Padding(0);
            // Assigning Height here raises OnSizeChanged before InitControls has created the
            // labels; the null guard in OnSizeChanged handles that. The Details setter later
            // overwrites this height.
            this.Height = 75;
            startTime = DateTime.MinValue;
            endTime = DateTime.MinValue;
            // The icon fields must be set before InitControls runs, because the time labels copy
            // these images when they are created.
            startTimeIcon = CallControls.busy;
            endTimeIcon = CallControls.idle;
            dateTimeFormat = "f";
            InitControls();
        }

        public void Clear()
        {
            // Clear writes the fields and label texts directly and does not go through the
            // property setters. The height the Details setter chose stays until Details is set
            // again.
            startTime = endTime = DateTime.MinValue;
            titleLabel.Text = startTimeLabel.Text = endTimeLabel.Text = detailsLabel.Text = "";
        }

        private void InitControls()
        {
            // Paired with ResumeLayout(true) at the end, so the docking layout runs once after
            // every child has been added.
            SuspendLayout();
            titleBar = new FadedPanel();
            mainContainer = new FadedPanel();
            titleLabel = new LabelX();
            editIcon = new PictureBox();
            deleteIcon = new PictureBox();
            startTimeLabel = new LabelX();
            endTimeLabel = new LabelX();
            detailsLabel = new LabelX();

            this.titleBar.Height = 22;
            this.titleBar.Dock = DockStyle.Top;
            this.titleBar.Parent = this;
            this.titleBar.Padding = new Padding(2);
            this.titleBar.BorderSize = 0;
            this.titleBar.BorderSide = Border3DSide.All;
            this.titleBar.IgnoreProfileChanges = true;

            this.mainContainer = new FadedPanel();
            this.mainContainer.Dock = DockStyle.Fill;
            this.mainContainer.Parent = this;
            this.mainContainer.BackColor = Color.White;
            this.mainContainer.BackColor2 = Color.White;
            this.mainContainer.BackColor3 = Color.White;
            this.mainContainer.BorderSize = 0;
            this.mainContainer.Padding = new Padding(4);
            this.mainContainer.BorderSide = Border3DSide.All;
            this.mainContainer.IgnoreProfileChanges = true;

            // Square icons that match the 22-pixel title bar height.
            this.editIcon.Size = new Size(this.titleBar.Height, this.titleBar.Height);
            // Both icons dock Right. WinForms docks children from the highest index down, so
            // deleteIcon, added later, ends up at the far right with editIcon to its left.
            this.editIcon.Dock = DockStyle.Right;
            this.editIcon.Parent = this.titleBar;
            this.editIcon.BackColor = Color.Transparent;
            this.editIcon.Image = CallControls.edit;
            this.editIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            this.editIcon.Cursor = Cursors.Hand;
            // Both icons share OnEditDeleteItemClicked, which tells them apart by the sender.
            this.editIcon.Click += new EventHandler(OnEditDeleteItemClicked);

            this.deleteIcon.Size = new Size(this.titleBar.Height, this.titleBar.Height);
            this.deleteIcon.Dock = DockStyle.Right;
            this.deleteIcon.Parent = this.titleBar;
            this.deleteIcon.BackColor = Color.Transparent;
            this.deleteIcon.Image = CallControls.edit_remove_small;
            this.deleteIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            this.deleteIcon.Cursor = Cursors.Hand;
            this.deleteIcon.Click += new EventHandler(OnEditDeleteItemClicked);

            this.titleLabel.Dock = DockStyle.Fill;
            this.titleLabel.TextAlignment = StringAlignment.Near;
            this.titleLabel.TextLineAlignment = StringAlignment.Center;
            this.titleLabel.AutoSize = false;
            this.titleLabel.BackColor = Color.Transparent;
            // The title font is derived from the panel's font, and OnFontChanged rebuilds it when
            // that font changes.
            this.titleLabel.Font = new Font(this.Font, FontStyle.Bold);
            this.titleLabel.Parent = this.titleBar;
            this.titleLabel.Padding = new Padding(4, 1, 1, 1);

            this.startTimeLabel.Location = new Point(0, 0);
            // While AutoSizeControls is true, the OnSizeChanged call at the end of InitControls
            // replaces these sizes.
            this.startTimeLabel.Size = new Size(25, this.Width / 2);
            this.startTimeLabel.Dock = DockStyle.None;
            this.startTimeLabel.Parent = this.mainContainer;
            this.startTimeLabel.TextAlignment = StringAlignment.Near;
            this.startTimeLabel.TextLineAlignment = StringAlignment.Center;
            this.startTimeLabel.ImagePosition = eImagePosition.Left;
            this.startTimeLabel.Image = startTimeIcon;
            this.startTimeLabel.BackColor = Color.Transparent;

            this.endTimeLabel.Location = new Point(0, 0);
            this.endTimeLabel.Size = new Size(25, this.Width / 2);
            this.endTimeLabel.Dock = DockStyle.None;
            this.endTimeLabel.Parent = this.mainContainer;
            this.endTimeLabel.TextAlignment = StringAlignment.Near;
            this.endTimeLabel.TextLineAlignment = StringAlignment.Center;
            this.endTimeLabel.ImagePosition = eImagePosition.Left;
            this.endTimeLabel.Image = endTimeIcon;
            this.endTimeLabel.BackColor = Color.Transparent;
            this.endTimeLabel.Font = new Font(this.endTimeLabel.Font, FontStyle.Bold);

            this.detailsLabel.Location = new Point(0, 0);
            this.detailsLabel.Size = new Size(25, this.Width / 2);
            this.detailsLabel.Dock = DockStyle.None;
            this.detailsLabel.Parent = this.mainContainer;
            this.detailsLabel.TextAlignment = StringAlignment.Near;
            this.detailsLabel.TextLineAlignment = StringAlignment.Center;
            this.detailsLabel.ImagePosition = eImagePosition.Left;
            this.detailsLabel.BackColor = Color.Transparent;

            // Bringing a Fill-docked child to the front makes it dock last. The title label
            // therefore takes only the space the icons leave, and the body takes the space below
            // the title bar.
            titleLabel.BringToFront();
            mainContainer.BringToFront();
            ResetTitlebarColors();
            // Runs the label layout once now that all three labels exist, using the current width.
            OnSizeChanged(EventArgs.Empty);
            ResumeLayout(true);
        }

        private void OnDateTimeValueChanged(bool isStartTime)
        {
            LabelX label = isStartTime ? startTimeLabel : endTimeLabel;
            DateTime dt = isStartTime ? startTime : endTime;
            // The number of padding spaces is the pixel width of "W" in the label font modulo the
            // image width, with a minimum of 1. For example, "W" at 11 px with a 16 px image gives
            // 11 spaces, and an 8 px image gives 3. A 16 px "W" with a 16 px image gives 0, which
            // is raised to 1.
            Size s = TextRenderer.MeasureText("W", label.Font);
            // A missing image or one with a width of zero falls back to a single space below.
            int numTabChars = (label.Image == null || label.Image.Width == 0) ? 0 : s.Width % label.Image.Width;
            if(numTabChars < 1) numTabChars = 1;
            string tabbedString = "";
            for(int i =0; i < numTabChars; i++) tabbedString += " ";
            // This overwrites any text set through StartTimeCustomText or EndTimeCustomText.
            label.Text = tabbedString + dt.ToString(dateTimeFormat);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Returns when the labels do not exist yet, which happens when the constructor sets
            // Height before InitControls.
            if(startTimeLabel == null || endTimeLabel == null || detailsLabel == null) return;

            if (autoSizeControls)
            {
                startTimeLabel.Location = new Point(0,0);
                // Each time label gets half the width, so at Width 300 the end label starts at
                // x=150. At Width 301 both are 150 wide and one pixel is left over.
                startTimeLabel.Size = new Size(this.Width / 2, 25);
                endTimeLabel.Location = new Point(startTimeLabel.Width, startTimeLabel.Location.Y);
                endTimeLabel.Size = new Size(this.Width / 2, 25);

                if (detailsLabel.Text.Length > 0)
                {
                    // The details row sits directly under the 25-pixel time row and spans the full
                    // width.
                    detailsLabel.Location = new Point(0, endTimeLabel.Height);
                    detailsLabel.Size = new Size(this.Width, 25);
                    detailsLabel.Visible = true;
                }
                else
                {
                    detailsLabel.Visible = false;
                }
            }
        }

        /// <summary>
        /// Called when the font changes
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Returns when a font change arrives before the children exist.
            if (titleLabel == null || detailsLabel == null) return;
            this.titleLabel.Font = new Font(this.Font, FontStyle.Bold);
            // The details label becomes italic only here, so it keeps its default font until the
            // panel's font changes.
            this.detailsLabel.Font = new Font(this.Font, FontStyle.Italic);
        }

        public void SetTitlebarColors(Color clrTop, Color clrMiddle, Color clrBottom)
        {
            titleBar.BackColor = clrTop;
            titleBar.BackColor2 = clrMiddle;
            titleBar.BackColor3 = clrBottom;
            // The title bar border takes the middle gradient color.
            titleBar.BorderColor = titleBar.BackColor2;
        }
        public void ResetTitlebarColors()
        {
        }

        /// <summary>
        /// Replaces the white gradient that InitControls gives the body.
        /// </summary>
        public void SetBackgroundColors(Color clrTop, Color clrMiddle, Color clrBottom)
        {
            mainContainer.BackColor = clrTop;
            mainContainer.BackColor2 = clrMiddle;
            mainContainer.BackColor3 = clrBottom;
        }
        private void OnEditDeleteItemClicked(object sender, EventArgs e)
        {
            // This is a reference comparison, so any sender other than deleteIcon is treated as an
            // edit.
            bool isDelete = sender == deleteIcon;
            if (isDelete)
            {
                // The handler fields start as null, so nothing is raised until a caller assigns
                // one.
                if (OnDeleteAbsence != null) OnDeleteAbsence(this, EventArgs.Empty);
            }
            else
            {
                if (OnEditAbsence != null) OnEditAbsence(this, EventArgs.Empty);
            }
        }

        #region "Public API"
        /// <summary>
        /// Gets or Sets the Title
        /// </summary>
        public string Title
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value; }
        }
        /// <summary>
        /// Gets or sets the start time for the block
        /// </summary>
        public DateTime StartTime
        {
            get { return startTime; }
            set
            {
                // The label text is rebuilt on every assignment, even when the value has not
                // changed.
                startTime = value;
                OnDateTimeValueChanged(true);
            }
        }
        /// <summary>
        /// Gets or sets the end time for the block
        /// </summary>
        public DateTime EndTime
        {
            get { return endTime; }
            set
            {
                endTime = value;
                OnDateTimeValueChanged(false);
            }
        }
        /// <summary>
        /// Gets or sets the text in the details section
        /// </summary>
        public string Details
        {
            get { return detailsLabel.Text; }
            set 
            {
                detailsLabel.Text = value;
                // Whitespace-only text counts as empty. With the title bar at 22 and the time row
                // at 25, empty details give a height of 47 and non-empty details give 72. Changing
                // Height raises OnSizeChanged, which repositions the labels.
                if(detailsLabel.Text.Trim().Length <= 0)
                {
                    this.Height = titleBar.Height + startTimeLabel.Height;
                    detailsLabel.Visible = false;
                }
                else
                {
                    detailsLabel.Size = new Size(this.Width, startTimeLabel.Height);
                    detailsLabel.Visible = true;
                    this.Height = titleBar.Height + startTimeLabel.Height + detailsLabel.Height;
                }
            }
        }
        /// <summary>
        /// Gets or sets the start time image
        /// </summary>
        public Image StartTimeIcon
        {
            get { return startTimeIcon; }
            set
            {
                startTimeIcon = value;
                // Changing the image does not recompute the padding spaces until StartTime is
                // assigned again.
                this.startTimeLabel.Image = value;
            }
        }
        /// <summary>
        /// Gets or sets the end time image
        /// </summary>
        public Image EndTimeIcon
        {
            get { return endTimeIcon; }
            set
            {
                endTimeIcon = value;
                // As with the start icon, the end label's padding is recomputed only on the next
                // EndTime assignment.
                this.endTimeLabel.Image = value;
            }
        }
        /// <summary>
        /// Gets or sets whether or not the delete button is shown
        /// </summary>
        public bool ShowDeleteButton
        {
            get
            {
                return deleteIcon.Visible;
            }
            set
            {
                deleteIcon.Visible = value;
            }
        }
        /// <summary>
        /// Gets or sets whether or not the edit button is shown
        /// </summary>
        public bool ShowEditButton
        {
            get
            {
                return editIcon.Visible;
            }
            set
            {
                editIcon.Visible = value;
            }
        }
        /// <summary>
        /// Replaces the end time with a custom string
        /// </summary>
        public string EndTimeCustomText
        {
            set
            {
                // Write-only. The text is shown without the leading-space padding and lasts until
                // EndTime is next assigned.
                endTimeLabel.Text = value;
            }
        }
        /// <summary>
        /// Replaces the start time with a custom string
        /// </summary>
        public string StartTimeCustomText
        {
            set
            {
                // Write-only. It lasts until StartTime is next assigned, which rebuilds the label
                // from the stored time.
                startTimeLabel.Text = value;
            }
        }
        /// <summary>
        /// Gets or sets the border thickness
        /// </summary>
        public float BorderSize
        {
            // Applies to the body panel only; the title bar keeps its own border size of 0.
            get { return mainContainer.BorderSize; }
            set { mainContainer.BorderSize = value; }
        }
        /// <summary>
        /// Gets or sets whether or not the control will automatically size the internal controls
        /// </summary>
        public bool AutoSizeControls
        {
            get { return autoSizeControls; }
            // Setting this does not trigger a layout; labels stay where the last resize put them
            // until the next size change.
            set { autoSizeControls = value; }
        }
		#endregion

        #region "ColorProfile"
		public void ColorProfileChanged(ColorProfile newProfile)
		{
            ResetTitlebarColors();
		}

        public bool IgnoreProfileChanges {
            // Returns false, so the control reports that it accepts color profile changes.
            get { return false; }
        }
		#endregion

    }
}

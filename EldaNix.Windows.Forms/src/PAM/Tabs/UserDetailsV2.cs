/*
 * Defines OperatorInformationActionArgs and a user details tab that places three panels side by
 * side (details, presence and photo) under an optional information bar. CalculateSizes splits the
 * width 40/40/20 and gives each panel the height left below the bar. It runs on size, visibility,
 * Refresh and message changes, and is skipped while the tab's own SuspendLayout is in effect.
 * Edit, delete and link events from the bar, and clicks on the two button items, are raised again
 * as OnOperatorInformationAction or OnOperatorInformationLinkClicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Windows.Forms.PAM.Specific;
using EldaNix.Windows.Forms.Controls;
using EldaNix.Windows.Forms.Rendering;
using DevComponents.DotNetBar;



namespace EldaNix.Windows.Forms.PAM.Tabs
{
    #region ARGUMENTS AND ENUMERATIONS
    public class OperatorInformationActionArgs : EventArgs
    {
        public OperatorInformationActions Action;

        /// <summary>
        /// With no arguments, the action is None.
        /// </summary>
        public OperatorInformationActionArgs():this(OperatorInformationActions.None)
        {
            
        }

        public OperatorInformationActionArgs(OperatorInformationActions action)
        {
            this.Action = action;
        }
    }
    #endregion

    public class UserDetailsV2<T> : TabBase<T>
        where T:class
    {
        PAM.Specific.DetailsContainer details;
        PAM.Specific.PresenceContainer precenses;
        PAM.Specific.PhotoDetails photoDetails;

        public event EventHandler<OperatorInformationActionArgs> OnOperatorInformationAction = null;
        public event LinkClickedEventHandler OnOperatorInformationLinkClicked = null;

        private InformationBar topInfoBarEx;
        private LabelItem topInfoLabel;
        private ButtonItem topInfoEditAction;
        private ButtonItem topInfoDeleteAction;

        /// <summary>
        /// SuspendLayout sets this and ResumeLayout clears it. While it is set, CalculateSizes
        /// returns at once.
        /// </summary>
        bool ignoreSizeCalculations = false;

        public UserDetailsV2()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            SetupContainers();
        }
       
        /// <summary>
        /// Does nothing if the bar does not exist, and repaints after applying the colors.
        /// </summary>
        public void SetTopBarColors(Color backColor, Color backColor2, Color foreColor)
        {
            if (topInfoBarEx == null)
                return;

            topInfoBarEx.TextboxBackColor1 = backColor;
            topInfoBarEx.TextboxBackColor2 = backColor2;
            topInfoBarEx.ForeColor = foreColor;
            topInfoBarEx.Refresh();
        }

        #region USER METHODS

        private void SetupContainers()
        {
            // Sets a nonzero base size so the proportional sizes below have something to divide.
            this.Size = new Size(640, 320);

            // –––––––––––––––––––––––––––   TOP INFOBAR ––––––––––––––––––––––––––––––––
            topInfoBarEx = new InformationBar();

            topInfoLabel = new LabelItem();
            topInfoEditAction = new ButtonItem();
            topInfoDeleteAction = new ButtonItem();

            #region CONTAINERS
            // –––––––  DETAILS CONTAINER  –––––––
            details = new PAM.Specific.DetailsContainer();
            details.Anchor =   AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            details.Location = new Point(0, 0);
            // This first split is 10/50/40 of the width. At 640 px that gives 64, 320 and 256,
            // with presence placed at x 64 and photo at x 384. CalculateSizes replaces it once the
            // tab is visible.
            details.Size = new Size((int)(this.Width * 0.1), this.Height);
            // –––––––  PRESENCE CONTAINER –––––––
            precenses = new PAM.Specific.PresenceContainer();
            precenses.Location = new Point(details.Size.Width, 0);
            precenses.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            precenses.Size = new Size((int)(this.Width * 0.5), this.Height);
            // –––––––  PHOTO DETAILS  –––––––
            photoDetails = new PAM.Specific.PhotoDetails();
            photoDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            photoDetails.Location = new Point(precenses.Location.X + precenses.Width, 0);
            photoDetails.Size = new Size((int)(this.Width * 0.4), this.Height);
            #endregion

            #region TOP INFO BAR
            topInfoBarEx.Dock = DockStyle.Top;
            topInfoBarEx.TextboxBackColor1 = Color.LightYellow;
            topInfoBarEx.TextboxBackColor2 = Color.Khaki;
            
            topInfoBarEx.OnEdit += new EventHandler(OnTopInfoBarExEditClicked);
            topInfoBarEx.OnDelete += new EventHandler(OnTopInfoBarExDeleteClicked);
            topInfoBarEx.OnRtfLinkClicked += new LinkClickedEventHandler(OnTopInfoBarExLinkClicked);

            topInfoLabel.Stretch = true;
            topInfoLabel.Text = "NO INFO";
            topInfoLabel.PaddingLeft = 5;


            topInfoEditAction.Text = "Edit";            
            // Both buttons share one handler, which tells them apart by sender.
            topInfoEditAction.Click += new EventHandler(OnTopInfoBarButtonClicked);

            topInfoDeleteAction.Text = "Delete";
            topInfoDeleteAction.Click += new EventHandler(OnTopInfoBarButtonClicked);
            #endregion

            // Only the bar is docked; the three panels are positioned by CalculateSizes.
            this.Controls.AddRange(new Control[] {                                    
                                    topInfoBarEx,
                                    precenses,
                                    photoDetails, 
                                    details
                                    });
            CalculateSizes();
        }

        /// <summary>
        /// Returns early if any part is missing, the tab is hidden, or layout is suspended. With a
        /// 1000x600 tab and a visible 40 px bar: details is at (0,40) sized 400x560, presence at
        /// (400,40) sized 400x560, and photo at (800,40) sized 200x560. Exceptions raised while
        /// assigning are swallowed.
        /// </summary>
        private void CalculateSizes()
        {
            if (precenses == null)
                return;
            if (topInfoBarEx == null)
                return;
            if (details == null)
                return;
            if (photoDetails == null)
                return;
            if(!this.Visible)
                return;

            if (ignoreSizeCalculations)
                return;

            try
            {
                details.Location = new Point(0, (topInfoBarEx.Visible ? topInfoBarEx.Height : 0));
                details.Size = new Size((int)(this.Width * 0.4), topInfoBarEx.Visible ? this.Height - topInfoBarEx.Height : this.Height);
                precenses.Location = new Point(details.Width, details.Location.Y);
                precenses.Size = new Size((int)(this.Width * 0.4), topInfoBarEx.Visible ? this.Height - topInfoBarEx.Height : this.Height);
                photoDetails.Location = new Point(precenses.Location.X + precenses.Size.Width, details.Location.Y);
                photoDetails.Size = new Size((int)(this.Width * 0.2), topInfoBarEx.Visible ? this.Height - topInfoBarEx.Height : this.Height);
            }
            catch { }            
        }
        #endregion
       
        #region EVENTS
        /// <summary>
        /// The link event is passed on unchanged, with this tab as sender.
        /// </summary>
        void OnTopInfoBarExLinkClicked(object sender, LinkClickedEventArgs e)
        {
            if (OnOperatorInformationLinkClicked != null)
                OnOperatorInformationLinkClicked(this, e);
        }

        void OnTopInfoBarExDeleteClicked(object sender, EventArgs e)
        {
            if (OnOperatorInformationAction != null)
                OnOperatorInformationAction(this, new OperatorInformationActionArgs(OperatorInformationActions.Delete));
        }

        void OnTopInfoBarExEditClicked(object sender, EventArgs e)
        {
            if (OnOperatorInformationAction != null)
                OnOperatorInformationAction(this, new OperatorInformationActionArgs(OperatorInformationActions.Edit));
        }

        /// <summary>
        /// A sender that is neither button still raises the event, with action None.
        /// </summary>
        void OnTopInfoBarButtonClicked(object sender, EventArgs e)
        {
            if (OnOperatorInformationAction == null)
                return;

            OperatorInformationActions operatorInfoAction = OperatorInformationActions.None;

            if (sender == topInfoDeleteAction)
                operatorInfoAction = OperatorInformationActions.Delete;
            else if (sender == topInfoEditAction)
                operatorInfoAction = OperatorInformationActions.Edit;

            OnOperatorInformationAction(this, new OperatorInformationActionArgs(operatorInfoAction));
        }

        #endregion

        #region SUPRESSION
        /// <summary>
        /// Declared with new, so this runs only when called through a UserDetailsV2 reference. A
        /// call through a Control reference skips the flag.
        /// </summary>
        public new void SuspendLayout()
        {
            ignoreSizeCalculations = true; 
            base.SuspendLayout();
        }

        /// <summary>
        /// Passes false, whereas Control.ResumeLayout() with no arguments performs a pending
        /// layout.
        /// </summary>
        public new void ResumeLayout()
        {            
            ResumeLayout(false);
        }

        public new void ResumeLayout(bool forceUpdate)
        {
            ignoreSizeCalculations = false;
            base.ResumeLayout(forceUpdate);
        }
        #endregion

        /// <summary>
        /// The base repaint runs first. Only a visible tab recomputes sizes and refreshes its three
        /// panels.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            if (!this.Visible)
                return;

            CalculateSizes();
            details.Refresh();
            precenses.Refresh();
            photoDetails.Refresh();
        }

        /// <summary>
        /// The details check covers the Size assignment in SetupContainers, which raises this event
        /// before the panels exist.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (!this.Visible)
                return;
            if (details == null)
                return;
            CalculateSizes();
        }

        /// <summary>
        /// Sizes skipped while the tab was hidden are computed once it becomes visible.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!this.Visible)
                return;
            if (details == null)
                return;
            CalculateSizes();
        }

        #region PROPERTIES
        /// <summary>
        /// These setters replace the fields only. The control already in Controls stays there,
        /// while CalculateSizes positions the new object.
        /// </summary>
        public DetailsContainer Details
        {
            get { return details; }
            set { details = value; }
        }

        public PAM.Specific.PresenceContainer PrecensesContainer
        {
            get { return precenses; }
            set { precenses = value; }
        }

        public PAM.Specific.PhotoDetails PhotoDetails
        {
            get { return photoDetails; }
            set { photoDetails = value; }
        }

        /// <summary>
        /// The getter reads topInfoLabel.Text, while the setter writes the bar's RtfText. A null or
        /// empty value hides the bar; anything else shows it. Sizes are then recomputed so the
        /// panels take or give back the bar's height.
        /// </summary>
        public string OperatorMessage
        {
            get { return topInfoLabel.Text; }
            set
            {
                topInfoBarEx.RtfText = value;
                topInfoBarEx.Visible = !String.IsNullOrEmpty(value);
                CalculateSizes();
            }
        }

        public bool ShowOperatorMessageBar
        {
            get { return topInfoBarEx.Visible; }
            set
            {
                // Visibility is changed first so that CalculateSizes sees the new bar height.
                topInfoBarEx.Visible = value;
                CalculateSizes();
            }
        }

        /// <summary>
        /// This and the next three properties pass straight through to the information bar's edit
        /// and delete button settings.
        /// </summary>
        public string OperatorMessageBarEditButtonText
        {
            get { return topInfoBarEx.EditButtonText; }
            set { topInfoBarEx.EditButtonText = value; }
        }

        public bool OperatorEditButtonEnabled
        {
            get { return topInfoBarEx.EditButtonEnabled; }
            set { topInfoBarEx.EditButtonEnabled = value; }
        }

        public string OperatorMessageBarDeleteButtonText
        {
            get { return topInfoBarEx.DeleteButtonText; }
            set { topInfoBarEx.DeleteButtonText = value; }
        }

        public bool OperatorDeleteButtonEnabled
        {
            get { return topInfoBarEx.DeleteButtonEnabled; }
            set { topInfoBarEx.DeleteButtonEnabled = value; }
        }
        #endregion
    }
}

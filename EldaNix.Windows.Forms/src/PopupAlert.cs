/*
 * Shows a balloon alert with an icon, a bold title, message text and a bottom bar of action
 * buttons. InitializeComponent builds the child controls and wires clicks on the icon, title,
 * message and balloon itself to raise OnClicked. AddAction creates one button per action and
 * stores the action in its Tag, so the shared click handler can recover it and run its Callback.
 * Title, Message and PopupIcon read and write the child controls directly, which works because the
 * constructor runs InitializeComponent first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace EldaNix.Windows.Forms {
    /// <summary>
    /// Class for hnadling single or appearance of a popup balloon...
    /// </summary>
    public class PopupAlert : Balloon {
        private Bar _actionsBar;
        private LabelX _lblTitle;
        private LabelX _lblMessageText;
        private ReflectionImage _imgIcon;

        /// <summary>
        /// Define the event for this class which allows client to attach
        /// event handlers to be executed when the popup is clicked...
        /// </summary>
        public event EventHandler OnClicked = null;

        /// <summary>ctor</summary>
        public PopupAlert() : base() {
            InitializeComponent();
        }

        /// <summary>
        /// Adds custom actions to this balloon's action bar...
        /// </summary>
        /// <param name="action">The action info to show in the button</param>
        public void AddAction(PopupAlertAction action) {
            // Actions without a callback are dropped quietly, so no button is added for them.
            if (action == null || action.Callback == null) return;
            ButtonItem b = new ButtonItem() {
                Style = eDotNetBarStyle.Windows7,
                ColorTable = eButtonColor.BlueOrb,
                HotTrackingStyle = eHotTrackingStyle.Image,
                Cursor = Cursors.Hand,
                Text = action.Text,
                Image = action.Image,
                Tag = action,
                Tooltip = action.Text
            };
            b.Click += OnCustomActionClicked;
            // Links action and button both ways, so a callback receiving the action can reach its
            // button and this alert.
            action.Item = b;
            action.Owner = this;
            _actionsBar.Items.Add(b);
        }

        #region event handling
        private void OnCustomActionClicked(Object sender, EventArgs e) {
            if (sender == null || !(sender is ButtonItem)) return;
            var bi = (ButtonItem)sender;
            // Only buttons whose Tag holds an action go on; any other Tag ends the click with no
            // effect.
            if (bi.Tag == null || !(bi.Tag is PopupAlertAction)) return;
            var action = (PopupAlertAction)bi.Tag;
            if (action.Callback != null)
                action.Callback(action, e);
        }

        /// <summary>
        /// Sender is this alert, not the clicked child, so clicks on the icon or labels look the
        /// same as clicks on the balloon.
        /// </summary>
        private void OnChildControlsClicked(Object sender, EventArgs e) {
            if (OnClicked == null) return;
            OnClicked(this, EventArgs.Empty);
        }
        #endregion

        #region designer...
        private void OnPopupAlertClick(Object sender, EventArgs e) {
            if (OnClicked != null)
                OnClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Labels start at x 88, just right of the 76-pixel icon at x 6, and the 25-pixel action
        /// bar docks along the bottom of the 334 by 126 client area.
        /// </summary>
        private void InitializeComponent() {
            _imgIcon = new ReflectionImage();
            _actionsBar = new Bar();
            _lblTitle = new LabelX();
            _lblMessageText = new LabelX();
            ((ISupportInitialize)_actionsBar).BeginInit();
            SuspendLayout();

            //_imgIcon
            _imgIcon.BackColor = Color.Transparent;
            _imgIcon.BackgroundStyle.CornerType = eCornerType.Square;
            _imgIcon.BackgroundStyle.TextAlignment = eStyleTextAlignment.Center;
            _imgIcon.Location = new Point(6, 4);
            _imgIcon.Name = "_imgIcon";
            _imgIcon.ReflectionEnabled = false;
            _imgIcon.Size = new Size(76, 99);
            _imgIcon.TabIndex = 0;
            _imgIcon.Click += OnChildControlsClicked;
            //_actionsBar
            _actionsBar.AccessibleDescription = "actionsBar";
            _actionsBar.AccessibleName = "actionsBar";
            _actionsBar.AccessibleRole = AccessibleRole.ToolBar;
            _actionsBar.AutoCreateCaptionMenu = false;
            _actionsBar.BackColor = Color.Transparent;
            _actionsBar.CanAutoHide = false;
            _actionsBar.CanCustomize = false;
            _actionsBar.CanDockLeft = false;
            _actionsBar.CanDockRight = false;
            _actionsBar.CanDockTab = false;
            _actionsBar.CanDockTop = false;
            _actionsBar.CanReorderTabs = false;
            _actionsBar.CanUndock = false;
            _actionsBar.Dock = DockStyle.Bottom;
            _actionsBar.Font = SystemFonts.MessageBoxFont;
            _actionsBar.ItemSpacing = 2;
            _actionsBar.Location = new Point(0, 101);
            _actionsBar.Name = "_actionsBar";
            _actionsBar.RoundCorners = false;
            _actionsBar.Size = new Size(334, 25);
            _actionsBar.Stretch = true;
            _actionsBar.Style = eDotNetBarStyle.StyleManagerControlled;
            _actionsBar.TabIndex = 1;
            _actionsBar.TabStop = false;
            _actionsBar.Text = "bar1";

            //_lblTitle
            _lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _lblTitle.BackColor = Color.Transparent;
            _lblTitle.BackgroundStyle.CornerType = eCornerType.Square;
            _lblTitle.Font = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold);
            _lblTitle.Location = new Point(88, 12);
            _lblTitle.Name = "_lblTitle";
            _lblTitle.Size = new Size(234, 23);
            _lblTitle.TabIndex = 2;
            _lblTitle.Text = "Notification Title";
            _lblTitle.Click += OnChildControlsClicked;
            //_lblMessageText
            _lblMessageText.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)); ;
            _lblMessageText.BackColor = Color.Transparent;
            _lblMessageText.BackgroundStyle.CornerType = eCornerType.Square;
            _lblMessageText.Font = SystemFonts.MessageBoxFont;
            _lblMessageText.Location = new Point(88, 41);
            _lblMessageText.Name = "_lblMessageText";
            _lblMessageText.Size = new Size(234, 54);
            _lblMessageText.TabIndex = 2;
            _lblMessageText.Text = "Notification message text goes here...";
            _lblMessageText.TextLineAlignment = StringAlignment.Near;
            _lblMessageText.Click += OnChildControlsClicked;

            //Form
            AlertAnimationDuration = 300;
            AutoCloseTimeOut = 10;
            BackColor = Color.FromArgb(255, 255, 255);
            BackColor2 = Color.FromArgb(201, 217, 239);
            BorderColor = Color.FromArgb(101, 147, 207);
            ClientSize = new Size(334, 126);
            Controls.Add(_lblMessageText);
            Controls.Add(_lblTitle);
            Controls.Add(_actionsBar);
            Controls.Add(_imgIcon);
            ForeColor = Color.FromArgb(76, 76, 76);
            Location = new Point(0, 0);
            Name = "PopupAlert";
            ShowIcon = false;
            Style = eBallonStyle.Flat;
            TopMost = true;
            Click += OnPopupAlertClick;
            ((ISupportInitialize)_actionsBar).EndInit();
            ResumeLayout(false);
        }
        #endregion

        #region properties
        /// <summary>
        /// Sets the balloon title...
        /// </summary>
        public String Title {
            get { return _lblTitle.Text; }
            set { _lblTitle.Text = value; }
        }

        /// <summary>
        /// Gets|Sets the balloon message text...
        /// </summary>
        public String Message {
            get { return _lblMessageText.Text; }
            set { _lblMessageText.Text = value; }
        }

        /// <summary>
        /// Sets the balloon icon...
        /// </summary>
        public Image PopupIcon {
            get { return _imgIcon.Image; }
            set { _imgIcon.Image = value; }
        }
        #endregion
    }
}

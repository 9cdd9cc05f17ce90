/*
 * Shows one directory entry's details: a panel for items, a zoomed photo, an address label, and a
 * collapsible day calendar docked to the right beside them. The CalendarModel exposed through
 * Calendar drives the calendar view. Its AppointmentAdded and AppointmentsCleared events feed into
 * SetSplitterExpandedState, which decides whether the splitter and calendar are shown and
 * expanded. HasCalendar, ShowCalendar and visibility changes feed into it as well. The
 * _dateChangePending flag is set when the user moves to another date, and it holds off collapsing
 * until that date's appointments arrive. Hovering an appointment shows a balloon with its subject,
 * description and times.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Schedule;
using DevComponents.Schedule.Model;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectory.Presenters;
using static EldaNix.Windows.Forms.Controls.DateNavigator;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.UnifiedDirectoryImpl.Views
{
    public partial class DetailsView : UserControl, IDetailsView, IView
    {
        #region Private data fields

        /// <summary>
        /// The single model created in the constructor and shared by the calendar view and the
        /// Calendar property. Its appointment count decides whether the calendar may expand.
        /// </summary>
        private readonly CalendarModel _calendarModel;
        /// <summary>
        /// Built on the first hover over an appointment, and reset to null when showing it fails.
        /// </summary>
        private Balloon _calendarItemToolTip;
        private bool _dateChangePending;
        /// <summary>
        /// Whether the current entry has a calendar at all. While false, the splitter is hidden and
        /// the calendar never expands.
        /// </summary>
        private bool _hasCalendar;
        #endregion

        #region Events

        /// <summary>
        /// Raised from OnDateChanged after _dateChangePending is set, so handlers that reload
        /// appointments already run with collapsing held off.
        /// </summary>
        public event EventHandler<DateChangedEventArgs> CalendarDateChanged;

        #endregion

        #region Construction / Deconstruction

        public DetailsView()
        {
            _dateChangePending = false;
            _hasCalendar = false;
            InitializeComponent();
            Name = "UnifiedDirectoryDetailsView";
            _image.SizeMode = PictureBoxSizeMode.Zoom;
            // The model's handlers are attached before it is given to the view, so the calendar
            // always reacts to changes in the model.
            _calendarModel = new CalendarModel();
            _calendarModel.AppointmentAdded += OnCalendarItemsAdded;
            _calendarModel.AppointmentsCleared += OnCalendarItemsCleared;
            _calendar.View.CalendarModel = _calendarModel;
            _calendar.DateChanged += OnDateChanged;
            // The calendar starts collapsed; SetSplitterExpandedState decides later whether it
            // opens.
            _calendarSplitter.ExpandableControl = _calendar;
            _calendarSplitter.Expanded = false;
            // Runs after InitializeComponent, so the active color profile replaces the fixed
            // splitter colors set in the designer code.
            ApplyColors();
        }
                
        #endregion

        #region Private methods

        /// <summary>
        /// Reads the active profile once and applies it to this control, the items panel, the
        /// splitter and the calendar.
        /// </summary>
        private void ApplyColors()
        {
            var colorProfile = ColorProfile.ActiveProfile;
            BackColor = colorProfile.UnifiedDirBackground;
            ForeColor = colorProfile.UnifiedDirForeground;
            ItemsContainer.BackColor = colorProfile.UnifiedDirBackground;
            ItemsContainer.ForeColor = colorProfile.UnifiedDirForeground;

            _calendarSplitter.BackColor = colorProfile.SplitterBackColor;
            // Both gradient ends, and both hot gradient ends, get one color each, so the splitter
            // is drawn as a flat fill.
            _calendarSplitter.BackColor2 = colorProfile.SplitterBackColor;
            _calendarSplitter.GripDarkColor = colorProfile.SplitterGripColor;
            _calendarSplitter.GripLightColor = colorProfile.SplitterGripColor;
            _calendarSplitter.HotBackColor = colorProfile.SplitterHotBackColor;
            _calendarSplitter.HotBackColor2 = colorProfile.SplitterHotBackColor;
            _calendar.ColorProfileChanged(colorProfile);
        }

        private void OnDateChanged(
            object sender,
            DateChangedEventArgs e
            )
        {
            // Marks that the user moved to another date, so the collapse in HasCalendar and
            // OnCalendarItemsCleared is skipped while that date's appointments reload;
            // OnCalendarItemsAdded and ShowCalendar clear the mark.
            _dateChangePending = true;
            // Skipped when nothing is subscribed.
            if (null != CalendarDateChanged)
                CalendarDateChanged(this, e);
        }
                                  
        /// <summary>
        /// The balloon takes its colors from the profile that is active when it is built, has no
        /// close button and has an AutoCloseTimeOut of 5.
        /// </summary>
        private void SetupCalendarItemToolTip()
        {
            _calendarItemToolTip = new Balloon
                {
                    ShowCloseButton = false,
                    AutoCloseTimeOut = 5,
                    BackColor = ColorProfile.ActiveProfile.PanelBackgroundColor1,
                    ForeColor = ColorProfile.ActiveProfile.PanelForeColor
                };
            // The balloon gets an owner only when the control is already placed on a form.
            if (null != ParentForm)
                _calendarItemToolTip.Owner = ParentForm;
        }

        /// <summary>
        /// Called after the splitter expands and after it is moved, so the inner view width follows
        /// the calendar's current width.
        /// </summary>
        private void RecalcCalendarView()
        {
            try
            {
                // Leaves 75 pixels of the view for other content, and ignores results of 10 or
                // less; a view 237 wide gets a ViewWidth of 162.
                var width = _calendar.View.Width - 75;
                if (_calendar.View.ViewWidth != width
                 && width > 10)
                    _calendar.View.ViewWidth = width;
            }
            catch(Exception ex)
            {
                // Layout errors are only traced, so the view keeps its previous ViewWidth.
                Trace.WriteLine("RecalcCalendarView()::" + ex);
            }
        }

        private void ScrollCalendarToTime()
        {
            // Shows the last two hours as well: at 14:30 the view scrolls to 12:30. At 01:00 the
            // result falls on the previous day, and only its 23:00 is used.
            ScrollCalendarToTime(DateTime.Now.AddHours(-2));
        }

        private void ScrollCalendarToTime(
            DateTime time)
        {
            // Appointment events may come from another thread, so the call is marshalled to the UI
            // thread before the view is touched.
            if (InvokeRequired)
            {
                Invoke(new Action<DateTime>(ScrollCalendarToTime), new object[] { time });
                return;
            }
            // Only the hour and minute are used, so the date part of the time has no effect.
            _calendar.View.ScrollToTime(time.Hour, time.Minute);
        }

        /// <summary>
        /// Runs again after appointments are added or cleared and when the control's visibility
        /// changes.
        /// </summary>
        private void SetSplitterExpandedState()
        {
            // Expands only when this entry has a calendar and at least one appointment; with zero
            // appointments the panel stays collapsed.
            SetSplitterExpandedState(_hasCalendar && _calendarModel.Appointments.Count > 0, _hasCalendar);
        }

        /// <summary>
        /// The calendar is shown only when both flags are true, while showSplitter alone decides
        /// whether the splitter is shown. With (false, true) the calendar collapses but the
        /// splitter stays so the user can expand it. With (true, false) everything is hidden.
        /// </summary>
        private void SetSplitterExpandedState(
            bool expanded, bool showSplitter)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool, bool>(SetSplitterExpandedState), new object[]{expanded,showSplitter});
                return;
            }

            try
            {
                // always hide if there is no calendar
                var visible = expanded && showSplitter;
                // An already expanded calendar that should stay visible is left alone, so repeated
                // calls do no layout work; any other combination falls through and is applied.
                if (_calendarSplitter.Expanded && visible)
                    return;

                // Layout is suspended so the expand, enable and visibility changes below are laid
                // out together by ResumeLayout(true).
                _calendarSplitter.SuspendLayout();
                _calendarSplitter.Expanded = visible;
                // A collapsed calendar is also disabled, so OnCalendarSplitterExpandedStateChanged
                // has to re-enable it when the user expands it with the mouse.
                _calendar.Enabled = visible;
                _calendar.Visible = visible;
                _calendarSplitter.Visible = showSplitter;
                if (visible)
                    _calendar.ApplyDateNavigatorDateFormat();
                _calendarSplitter.ResumeLayout(true);
            }
            catch (Exception ex)
            {
                // Failures are only traced, and the splitter and calendar keep whatever state they
                // had reached.
                Trace.WriteLine(string.Format("Exception caught in SetSplitterExpandedState()::{0}", ex));
            }
        }
        #endregion

        #region IDetailsView Members

        /// <summary>
        /// Setting this never expands the calendar. Expansion comes later from ShowCalendar or from
        /// appointments being added.
        /// </summary>
        public bool HasCalendar
        {
            get { return _hasCalendar; }
            set
            {
                _hasCalendar = value;
                // Collapses the calendar but shows the splitter only when the entry has a
                // calendar, unless a date change is pending.
                if (!_dateChangePending)
                    SetSplitterExpandedState(false, _hasCalendar);
            }
        }
                
        /// <summary>
        /// The control itself is the view that callers place on screen.
        /// </summary>
        public Control View { get { return this; } }

        public CalendarModel Calendar
        {
            get { return _calendarModel; }
        }

        /// <summary>
        /// Does nothing for an entry without a calendar. Otherwise it clears the pending mark, so
        /// later clears may collapse the calendar again.
        /// </summary>
        public void ShowCalendar()
        {
            if (!_hasCalendar)
                return;
            _dateChangePending = false;
            // Toggles the panel: an expanded calendar is collapsed and a collapsed one expanded,
            // with the splitter always shown.
            SetSplitterExpandedState(!_calendarSplitter.Expanded, true);
        }

        /// <summary>
        /// Any time on the day already shown leaves the view untouched.
        /// </summary>
        public void SetCalendarViewDate(DateTime date)
        {
            // Only the calendar day counts, and the view is reassigned only when that day changes.
            if (date.Date != _calendar.View.DayViewDate)
                _calendar.View.DayViewDate = date.Date;
        }

        /// <summary>
        /// Reads and writes the label text directly, with no formatting applied.
        /// </summary>
        public string Address
        {
            get { return _addressLabel.Text; }
            set { _addressLabel.Text = value; }
        }

        public Image Image
        {
            get { return _image.Image; }
            set
            {
                _image.Image = value;
                // The picture box is hidden when there is no photo.
                _image.Visible = null != value;
            }
        }

        /// <summary>
        /// The auto-sized panel in the left column of the table, where item controls go.
        /// </summary>
        public Panel ItemsContainer
        {
            get { return _itemsContainer; }
        }

        #endregion

        #region Event handling

        /// <summary>
        /// After a clear with no date change pending, the count is zero, so the calendar collapses
        /// and the splitter only stays if the entry has a calendar.
        /// </summary>
        private void OnCalendarItemsCleared(object sender, EventArgs e)
        {
            if (!_dateChangePending)
                SetSplitterExpandedState();
        }

        /// <summary>
        /// Runs once for each added appointment. Every run repeats the clock format check, the
        /// scroll and the expand decision.
        /// </summary>
        private void OnCalendarItemsAdded(object sender, AppointmentEventArgs e)
        {
            _dateChangePending = false;
            // A capital H in the culture's short time pattern means a 24-hour clock; a pattern
            // with only lower-case h keeps 12-hour times.
            _calendar.View.Is24HourFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("H");
            ScrollCalendarToTime();
            SetSplitterExpandedState();
        }

        /// <summary>
        /// Collapsing needs no handling here. Expanding resizes the view and scrolls it near the
        /// current time.
        /// </summary>
        private void OnCalendarSplitterExpandedStateChanged(
            object sender, 
            ExpandedChangeEventArgs e)
        {
            if (e.NewExpandedValue)
            {
                // Only a mouse expansion re-enables the calendar here, because an expansion made
                // in code goes through SetSplitterExpandedState and is enabled there.
                if (e.EventSource == eEventSource.Mouse)
                {
                    if (!_calendar.Enabled)
                        _calendar.Enabled = true;
                }
                RecalcCalendarView();
                ScrollCalendarToTime();
            }
        }

        private void OnCalendarSplitterMoved(
            object sender,
            SplitterEventArgs e)
        {
            // Dragging the splitter changes the calendar width, so the inner view width is
            // recomputed.
            RecalcCalendarView();
        }

        private void OnVisibleChanged(
            object sender,
            EventArgs e)
        {
            // Being shown or hidden re-evaluates the calendar state, as appointments may have
            // changed in the meantime.
            SetSplitterExpandedState();
        }

        private void OnCalendarViewMouseEnter(
            object sender,
            EventArgs e)
        {
            // Hover errors are traced, and the balloon is dropped so the next hover builds a new
            // one.
            try
            {
                var appointmentView = sender as AppointmentView;
                // Returns unless the sender is an AppointmentView.
                if (null == appointmentView)
                    return;
                // No balloon is shown for an empty subject or one that is exactly "***".
                if (string.IsNullOrEmpty(appointmentView.Appointment.Subject)
                 || appointmentView.Appointment.Subject == "***")
                    return;
                // A balloon that is missing or being disposed is rebuilt; the catch below sets it
                // to null so the next hover builds a new one.
                if (null == _calendarItemToolTip
                 || _calendarItemToolTip.Disposing)
                    SetupCalendarItemToolTip();
                // Gives the description, then start and end times, each separated by a blank line.
                var text = string.Format("{0}{3}{3}{1}{3}{3}{2}",
                                         appointmentView.Appointment.Description,
                                         appointmentView.Appointment.StartTime,
                                         appointmentView.Appointment.EndTime,
                                         Environment.NewLine);
                // Checked again because building the balloon may not have produced one.
                if (null != _calendarItemToolTip)
                {
                    _calendarItemToolTip.CaptionText = FromHtml(appointmentView.Appointment.Subject);
                    _calendarItemToolTip.Text = FromHtml(text);
                    _calendarItemToolTip.AutoResize();
                    _calendarItemToolTip.Show(appointmentView, false);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                _calendarItemToolTip = null;
            }
        }

        /// <summary>
        /// For example, "A &amp;amp; B &amp;lt;x&amp;gt;" becomes "A &amp;&amp; B &lt;x&gt;".
        /// Because &amp;amp; is handled first, "&amp;amp;lt;" ends up as "&amp;&lt;". A null
        /// content throws, and the caller's catch handles that.
        /// </summary>
        private string FromHtml(string content)
        {
            // An encoded ampersand becomes a doubled ampersand, the form Windows Forms text uses
            // for a literal one. It is replaced before &gt; and &lt;.
            var retval = content.Replace("&amp;", "&&");
            retval = retval.Replace("&gt;", ">");
            retval = retval.Replace("&lt;", "<");
            return retval;
        }

        /// <summary>
        /// Only a visible balloon is hidden. Any error while hiding it is ignored.
        /// </summary>
        private void OnCalendarViewMouseLeave(
            object sender,
            EventArgs e)
        {
            try
            {
                if (null != _calendarItemToolTip
                 && _calendarItemToolTip.Visible)
                    _calendarItemToolTip.Hide();
            }
            catch { }
        }
        #endregion
    }

    #region Designer
    partial class DetailsView
    {
        /// <summary>
        /// Child controls built by InitializeComponent. The table holds the items panel and a fixed
        /// 165-pixel column with the photo and address.
        /// </summary>
        private TableLayoutPanel _tableLayoutPanel1;
        private Panel _itemsContainer;
        private FlowLayoutPanel _flowLayoutPanel1;
        private PictureBox _image;
        private LabelX _addressLabel;
        /// <summary>
        /// Docked to the right, with the calendar as its expandable control, and wired to the
        /// expand and move handlers.
        /// </summary>
        private ExpandableSplitter _calendarSplitter;
        private CalendarEx _calendar;

        /// <summary>Obligatorisk designervariabel.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Rensa alla resurser som används.</summary>
        /// <param name="disposing">sant om hanterade resurser ska avallokeras; annars falskt.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here, and only when managed resources are
            // being released.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _tableLayoutPanel1 = new TableLayoutPanel();
            _itemsContainer = new Panel();
            _flowLayoutPanel1 = new FlowLayoutPanel();
            _image = new PictureBox();
            _addressLabel = new LabelX();
            _calendarSplitter = new ExpandableSplitter();
            _calendar = new CalendarEx();
            _tableLayoutPanel1.SuspendLayout();
            _flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_image)).BeginInit();
            SuspendLayout();
            // 
            // _tableLayoutPanel1
            // 
            _tableLayoutPanel1.AccessibleRole = AccessibleRole.Grouping;
            _tableLayoutPanel1.AutoSize = true;
            _tableLayoutPanel1.ColumnCount = 2;
            _tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 165F));
            _tableLayoutPanel1.Controls.Add(_itemsContainer, 0, 0);
            _tableLayoutPanel1.Controls.Add(_flowLayoutPanel1, 1, 0);
            _tableLayoutPanel1.Dock = DockStyle.Fill;
            _tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            _tableLayoutPanel1.Name = "_tableLayoutPanel1";
            _tableLayoutPanel1.RowCount = 1;
            _tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _tableLayoutPanel1.Size = new System.Drawing.Size(709, 269);
            _tableLayoutPanel1.TabIndex = 2;
            // 
            // _itemsContainer
            // 
            _itemsContainer.AccessibleName = "UD_ItemsContainer";
            _itemsContainer.AccessibleRole = AccessibleRole.Grouping;
            _itemsContainer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _itemsContainer.AutoSize = true;
            _itemsContainer.BackColor = Color.Transparent;
            _itemsContainer.Location = new System.Drawing.Point(3, 3);
            _itemsContainer.Name = "_itemsContainer";
            _itemsContainer.Size = new System.Drawing.Size(538, 0);
            _itemsContainer.TabIndex = 2;
            _itemsContainer.TabStop = true;
            // 
            // _flowLayoutPanel1
            // 
            _flowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _flowLayoutPanel1.Controls.Add(_image);
            _flowLayoutPanel1.Controls.Add(_addressLabel);
            _flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            _flowLayoutPanel1.Location = new System.Drawing.Point(544, 0);
            _flowLayoutPanel1.Margin = new Padding(0);
            _flowLayoutPanel1.Name = "_flowLayoutPanel1";
            _flowLayoutPanel1.Size = new System.Drawing.Size(165, 267);
            _flowLayoutPanel1.TabIndex = 3;
            // 
            // _image
            // 
            _image.AccessibleName = "UD_UserImage";
            _image.AccessibleRole = AccessibleRole.Graphic;
            _image.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _image.BackColor = Color.Transparent;
            _image.Location = new System.Drawing.Point(3, 3);
            _image.Name = "_image";
            _image.Size = new System.Drawing.Size(161, 205);
            _image.TabIndex = 5;
            _image.TabStop = false;
            // 
            // _addressLabel
            // 
            _addressLabel.AccessibleRole = AccessibleRole.StaticText;
            _addressLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // 
            // 
            // 
            _addressLabel.BackgroundStyle.CornerType = eCornerType.Square;
            _addressLabel.Font = SystemFonts.MessageBoxFont;
            _addressLabel.Location = new System.Drawing.Point(19, 214);
            _addressLabel.Margin = new Padding(10, 3, 3, 3);
            _addressLabel.MaximumSize = new System.Drawing.Size(155, 50);
            _addressLabel.Name = "_addressLabel";
            _addressLabel.Size = new System.Drawing.Size(145, 50);
            _addressLabel.TabIndex = 6;
            _addressLabel.Text = "Exempelgatan 1 \r\n123 45 Exempelstad";
            _addressLabel.TextLineAlignment = StringAlignment.Near;
            _addressLabel.WordWrap = true;
            // 
            // _calendarSplitter
            // 
            _calendarSplitter.BackColor = Color.FromArgb(60, 60, 60);
            _calendarSplitter.BackColor2 = Color.FromArgb(60, 60, 60);
            _calendarSplitter.BackColor2SchemePart = eColorSchemePart.PanelEditor;
            _calendarSplitter.BackColorSchemePart = eColorSchemePart.PanelEditor;
            _calendarSplitter.Dock = DockStyle.Right;
            _calendarSplitter.ExpandableControl = _calendar;
            _calendarSplitter.ExpandFillColor = Color.FromArgb(150, 150, 150);
            _calendarSplitter.ExpandFillColorSchemePart = eColorSchemePart.PanelEditor;
            _calendarSplitter.ExpandLineColor = Color.FromArgb(0, 0, 0);
            _calendarSplitter.ExpandLineColorSchemePart = eColorSchemePart.PanelText;
            _calendarSplitter.GripDarkColor = Color.FromArgb(0, 0, 0);
            _calendarSplitter.GripDarkColorSchemePart = eColorSchemePart.PanelEditor;
            _calendarSplitter.GripLightColor = Color.FromArgb(227, 239, 255);
            _calendarSplitter.GripLightColorSchemePart = eColorSchemePart.None;
            _calendarSplitter.HotBackColor = Color.FromArgb(0, 0, 0);
            _calendarSplitter.HotBackColor2 = Color.FromArgb(0, 0, 0);
            _calendarSplitter.HotBackColor2SchemePart = eColorSchemePart.PanelEditor;
            _calendarSplitter.HotBackColorSchemePart = eColorSchemePart.PanelEditor;
            _calendarSplitter.HotExpandFillColor = Color.FromArgb(150, 150, 150);
            _calendarSplitter.HotExpandFillColorSchemePart = eColorSchemePart.PanelEditor;
            _calendarSplitter.HotExpandLineColor = Color.FromArgb(0, 0, 0);
            _calendarSplitter.HotExpandLineColorSchemePart = eColorSchemePart.PanelText;
            _calendarSplitter.HotGripDarkColor = Color.FromArgb(150, 150, 150);
            _calendarSplitter.HotGripDarkColorSchemePart = eColorSchemePart.PanelEditor;
            _calendarSplitter.HotGripLightColor = Color.FromArgb(227, 239, 255);
            _calendarSplitter.HotGripLightColorSchemePart = eColorSchemePart.None;
            _calendarSplitter.Location = new System.Drawing.Point(544, 0);
            _calendarSplitter.MaximumSize = new System.Drawing.Size(3, 0);
            _calendarSplitter.Name = "_calendarSplitter";
            _calendarSplitter.Size = new System.Drawing.Size(3, 269);
            _calendarSplitter.Style = eSplitterStyle.Office2007;
            _calendarSplitter.TabIndex = 3;
            _calendarSplitter.TabStop = false;
            _calendarSplitter.ExpandedChanged += OnCalendarSplitterExpandedStateChanged;
            _calendarSplitter.SplitterMoved += OnCalendarSplitterMoved;
            // 
            // _calendar
            // 
            _calendar.Dock = DockStyle.Right;
            // 
            // 
            // 
            _calendar.View.BackgroundStyle.CornerType = eCornerType.Square;
            _calendar.View.ContainerControlProcessDialogKey = true;
            _calendar.View.IsMonthMoreItemsIndicatorVisible = false;
            _calendar.View.IsMonthSideBarVisible = false;
            _calendar.Location = new System.Drawing.Point(547, 0);
            _calendar.Margin = new Padding(0);
            _calendar.View.MultiUserTabHeight = 19;
            _calendar.Name = "Calendar";
            _calendar.View.ShowTabs = false;
            _calendar.Size = new System.Drawing.Size(162, 269);
            _calendar.TabIndex = 4;
            // 
            // 
            // 
            _calendar.View.TimeIndicator.IndicatorArea = eTimeIndicatorArea.All;
            _calendar.View.TimeIndicator.Visibility = eTimeIndicatorVisibility.AllResources;
            _calendar.View.TimeIndicator.Tag = null;
            _calendar.View.TimeSlotDuration = 30;
            _calendar.View.YearViewAllowDateSelection = false;
            _calendar.View.MouseEnter += OnCalendarViewMouseEnter;
            _calendar.View.MouseLeave += OnCalendarViewMouseLeave;
            // 
            // DetailsView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            TabStop = true;
            BackColor = ColorProfile.ActiveProfile.UnifiedDirBackground;
            Controls.Add(_calendarSplitter);
            Controls.Add(_calendar);
            Controls.Add(_tableLayoutPanel1);
            Name = "DetailsView";
            Size = new System.Drawing.Size(709, 269);
            VisibleChanged += OnVisibleChanged;
            _tableLayoutPanel1.ResumeLayout(false);
            _tableLayoutPanel1.PerformLayout();
            _flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(_image)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        /// <summary>
        /// IView.ParentChanged forwards to the control's own ParentChanged event.
        /// </summary>
        event EventHandler IView.ParentChanged {
            // Subscriptions pass straight through to the control's own ParentChanged event, so
            // adding and removing must use the same handler.
            add { ParentChanged += value; }
            remove { ParentChanged -= value; }
        }
        #endregion
    }
    #endregion
}

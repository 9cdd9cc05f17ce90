/*
 * A month calendar control: a 7×7 table holds seven weekday headers above 42 day buttons, with two
 * date navigators above it and a Today button below. DisplayMonth works out the first weekday, the
 * month length and the previous month's last day, and ApplyDates writes previous, current and next
 * month dates into the buttons' Text and Tag. DisplayMonth then collapses or restores the weekend
 * columns. Navigator picks store the chosen date in _selectedDay and redraw through DisplayMonth.
 * Day clicks raise SelectedDate with the date stored in the button's Tag, and the Today button
 * either raises that event or redraws the current month.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Controls
{
    /// <summary>
    /// Colours come from ColorProfile in two places: ApplyColorProfile styles the headers, bars,
    /// Today button and navigators, while ApplyDates styles the day cells each time it runs.
    /// </summary>
    public class MonthlyPicker : UserControl, IColorProfile
    {
        /// <summary>
        /// The 42 day buttons in reading order, left to right and then top to bottom.
        /// SetupDayMappers fills the list and ApplyDates writes to it by index.
        /// </summary>
        private readonly List<Button> _days;
        /// <summary>
        /// The seven header labels in column order 0..6. ApplyDates rewrites their text on every
        /// redraw.
        /// </summary>
        private readonly List<Label> _weekDays;
        /// <summary>
        /// Set to today in the constructor and to each date a navigator picks. Only the navigator
        /// handlers read it, right after setting it.
        /// </summary>
        private DateTime _selectedDay;

        /// <summary>
        /// Controls created by InitializeComponent. buttonDayN sits at column (N-1) % 7 and row
        /// (N-1) / 7 + 1, and the header labels fill row 0. For example, buttonDay38 gives 37 % 7 =
        /// 2 and 37 / 7 + 1 = 6, so it sits in column 2, row 6.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel;
        private Button buttonDay3;
        private Button buttonDay2;
        private Button buttonDay1;
        private Panel panelTopBar;
        private Panel panelBottomBar;
        private EldaNix.Windows.Forms.RoundedButton buttonToday;
        private Label labelDay1;
        private Button buttonDay35;
        private Button buttonDay34;
        private Button buttonDay33;
        private Button buttonDay32;
        private Button buttonDay31;
        private Button buttonDay30;
        private Button buttonDay29;
        private Button buttonDay28;
        private Button buttonDay27;
        private Button buttonDay26;
        private Button buttonDay25;
        private Button buttonDay24;
        private Button buttonDay23;
        private Button buttonDay22;
        private Button buttonDay21;
        private Button buttonDay20;
        private Button buttonDay19;
        private Button buttonDay18;
        private Button buttonDay17;
        private Button buttonDay16;
        private Button buttonDay15;
        private Button buttonDay14;
        private Button buttonDay13;
        private Button buttonDay12;
        private Button buttonDay11;
        private Button buttonDay10;
        private Button buttonDay9;
        private Button buttonDay8;
        private Button buttonDay7;
        private Button buttonDay6;
        private Button buttonDay5;
        private Button buttonDay4;
        private Label labelDay7;
        private Label labelDay6;
        private Label labelDay5;
        private Label labelDay4;
        private Label labelDay3;
        private Label labelDay2;
        private Button buttonDay38;
        private Button buttonDay37;
        private Button buttonDay36;
        private Button buttonDay39;
        private Button buttonDay42;
        private Button buttonDay41;
        private Button buttonDay40;
        /// <summary>
        /// Docked right in the top bar. SetupToolBar switches it to year steps.
        /// </summary>
        private DateNavigatorControl dateNavigatorControlRight;
        private DateNavigatorControl dateNavigatorControlLeft;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Raised by OnDayClick with the clicked cell's date, and by OnTodayClick only when
        /// CloseOnToday is set. Navigating between months never raises it. The date it carries has
        /// no time part.
        /// </summary>
        public event EventHandler<DateTimeEventArgs> SelectedDate;

        public bool IgnoreProfileChanges => true;

        /// <summary>
        /// Defaults to false, so the first DisplayMonth collapses the two weekend columns unless
        /// this is set first.
        /// </summary>
        public bool ShowWeekend { get; set; }

        /// <summary>
        /// Defaults to false, so the Today button only redraws the grid unless this is set.
        /// </summary>
        public bool CloseOnToday { get; set; }

        public MonthlyPicker()
        {
            // The designer controls must exist before the lists are filled. SetupDayMappers must
            // run before any DisplayMonth, because ApplyDates indexes _days and _weekDays.
            InitializeComponent();
            _days = new List<Button>();
            _weekDays = new List<Label>();
            _selectedDay = DateTime.Today;
            // ApplyColorProfile reaches the header labels through their fields and not through
            // _weekDays, so it works before the lists are filled.
            ApplyColorProfile(ColorProfile.ActiveProfile);
            SetupDayMappers();
            SetupToolBar();
            TranslateUi();
        }

        private void TranslateUi()
        {
            // The resource set comes from a type in another namespace. The looked-up string
            // replaces the designer's "Today" caption.
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.ContactCard.ContactCard));
            buttonToday.Text = resources.GetString("Button.Today");
        }

        public void DisplayMonth(DateTime date)
        {
            // Only the year and month of the date are used. The previous month's length comes from
            // the day before the 1st.
            var firstOfMonth = new DateTime(date.Year, date.Month, 1);
            // For example, a date of 15 March 2024 gives a first of month of 1 March. The day
            // before is 29 February, so prevMonthLastDay is 29, the first weekday is Friday and
            // daysInMonth is 31. ApplyDates then uses an offset of 4 on a Monday-first grid.
            var prevMonthLastDay = firstOfMonth.AddDays(-1).Day;
            var firstDayOfMonth = firstOfMonth.DayOfWeek;
            var daysInMonth = DateTime.DaysInMonth(date.Year, date.Month);
            // The neighbouring months are built with AddDays(-1) and AddMonths(±1). The date must
            // lie between February of year 1 and November of year 9999, or DateTime throws.
            ApplyDates(date, prevMonthLastDay, firstDayOfMonth, daysInMonth);

            // ShowWeekend and the culture are read here only. Changing either takes effect at the
            // next DisplayMonth.
            if (!ShowWeekend)
            {
                // This uses CurrentUICulture, like the cell offsets and headers. Sunday-first
                // hides columns 0 and 6, and otherwise columns 5 and 6 are hidden.
                if (CultureInfo.CurrentUICulture.DateTimeFormat.FirstDayOfWeek != DayOfWeek.Sunday)
                {
                    // Absolute width 0 collapses the column while its controls stay in the table.
                    // The Percent columns that remain share the full width. On a Monday-first
                    // grid, columns 5 and 6 hold Saturday and Sunday.
                    tableLayoutPanel.ColumnStyles[5].SizeType = SizeType.Absolute;
                    tableLayoutPanel.ColumnStyles[5].Width = 0f;
                    tableLayoutPanel.ColumnStyles[6].SizeType = SizeType.Absolute;
                    tableLayoutPanel.ColumnStyles[6].Width = 0f;
                }
                else
                {
                    // On a Sunday-first grid, column 0 is Sunday and column 6 is Saturday.
                    tableLayoutPanel.ColumnStyles[0].SizeType = SizeType.Absolute;
                    tableLayoutPanel.ColumnStyles[0].Width = 0f;
                    tableLayoutPanel.ColumnStyles[6].SizeType = SizeType.Absolute;
                    tableLayoutPanel.ColumnStyles[6].Width = 0f;
                }
            }
            else
            {
                if (CultureInfo.CurrentUICulture.DateTimeFormat.FirstDayOfWeek != DayOfWeek.Sunday)
                {
                    // 14.28571 is 100 / 7, one equal share of the seven columns.
                    tableLayoutPanel.ColumnStyles[5].SizeType = SizeType.Percent;
                    tableLayoutPanel.ColumnStyles[5].Width = 14.28571f;
                    tableLayoutPanel.ColumnStyles[6].SizeType = SizeType.Percent;
                    tableLayoutPanel.ColumnStyles[6].Width = 14.28571f;
                }
                else
                {
                    tableLayoutPanel.ColumnStyles[0].SizeType = SizeType.Percent;
                    tableLayoutPanel.ColumnStyles[0].Width = 14.28571f;
                    tableLayoutPanel.ColumnStyles[6].SizeType = SizeType.Percent;
                    tableLayoutPanel.ColumnStyles[6].Width = 14.28571f;
                }
            }
        }

        /// <summary>
        /// Called through IColorProfile. It refreshes the chrome at once, while the day cells keep
        /// their colours until ApplyDates runs again.
        /// </summary>
        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }

        private void SetupToolBar()
        {
            // Both navigators start on today, even though the constructor leaves the grid undrawn.
            var today = DateTime.Today;
            // The left navigator steps by month and the right by year. Both redraw the grid
            // through DisplayMonth when they pick a date.
            dateNavigatorControlLeft.SelectedView = ViewSelection.Month;
            dateNavigatorControlLeft.CurrentDate = today;
            dateNavigatorControlRight.SelectedView = ViewSelection.Year;
            dateNavigatorControlRight.CurrentDate = today;

            // Both handlers do the same thing, so month steps and year steps each end in one full
            // redraw.
            dateNavigatorControlLeft.SelectedDate += (sender, args) =>
            {
                _selectedDay = args.SelectedDate;
                DisplayMonth(_selectedDay);
            };
            dateNavigatorControlRight.SelectedDate += (sender, args) =>
            {
                _selectedDay = args.SelectedDate;
                DisplayMonth(_selectedDay);
            };
        }

        private void SetupDayMappers()
        {
            // The label order must match the column order, because ApplyDates sets header i from
            // column i.
            _weekDays.AddRange(new[] { labelDay1, labelDay2, labelDay3, labelDay4, labelDay5, labelDay6, labelDay7 });
            // The list order defines which cell gets which date. Index = row * 7 + column, and
            // ApplyDates fills by index.
            _days.AddRange(new[]
            {
                buttonDay1, buttonDay2, buttonDay3, buttonDay4, buttonDay5, buttonDay6, buttonDay7,
                buttonDay8, buttonDay9, buttonDay10, buttonDay11, buttonDay12, buttonDay13, buttonDay14,
                buttonDay15, buttonDay16, buttonDay17, buttonDay18, buttonDay19, buttonDay20, buttonDay21,
                buttonDay22, buttonDay23, buttonDay24, buttonDay25, buttonDay26, buttonDay27, buttonDay28,
                buttonDay29, buttonDay30, buttonDay31, buttonDay32, buttonDay33, buttonDay34, buttonDay35,
                buttonDay36, buttonDay37, buttonDay38, buttonDay39, buttonDay40, buttonDay41, buttonDay42
            });

            for (var index = 0; index < _days.Count; index++)
            {
                var button = _days[index];
                // The buttons fill their cells, so this one-pixel margin leaves a gap through
                // which the table's background shows.
                button.Margin = new Padding(1);
                button.AccessibleRole = AccessibleRole.PushButton;
                // The 1-based number matches the buttonDayN field names.
                button.AccessibleName = "ButtonDay" + (index + 1);
            }
        }

        /// <summary>
        /// Expects prevMonthLastDay, dayOfWeek and daysInMonth to come from the month of date, as
        /// DisplayMonth supplies them. Cell indexes are computed from them with no bounds check.
        /// </summary>
        private void ApplyDates(DateTime date, int prevMonthLastDay, DayOfWeek dayOfWeek, int daysInMonth)
        {
            // Layout is suspended while the 42 cells and 7 headers change. ResumeLayout(true) then
            // lays them out once.
            SuspendLayout();
            // The switch below covers all seven DayOfWeek values, so this initial value is always
            // overwritten.
            var offset = 0;
            // Day colours come from the active profile here, not from ApplyColorProfile. A profile
            // change therefore reaches the day cells only at the next DisplayMonth.
            var profile = ColorProfile.ActiveProfile;

            // Monday maps to 0 and Sunday to 6 because the grid is laid out Monday-first unless
            // the Sunday shift below applies.
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    offset = 0;
                    break;
                case DayOfWeek.Tuesday:
                    offset = 1;
                    break;
                case DayOfWeek.Wednesday:
                    offset = 2;
                    break;
                case DayOfWeek.Thursday:
                    offset = 3;
                    break;
                case DayOfWeek.Friday:
                    offset = 4;
                    break;
                case DayOfWeek.Saturday:
                    offset = 5;
                    break;
                case DayOfWeek.Sunday:
                    offset = 6;
                    break;
            }

            // The offset counts the cells before day 1 that hold the previous month, on a
            // Monday-first grid. A Sunday-first UI culture shifts every cell one to the right. For
            // example, a month starting on Wednesday gives offset 2, or 3 when Sunday is first.
            var firstDayOfWeek = CultureInfo.CurrentUICulture.DateTimeFormat.FirstDayOfWeek;
            // The offset ranges from 0 to 7. A Monday start on a Monday-first grid gives 0, so the
            // month begins in cell 0. A Sunday start on a Sunday-first grid gives 6 + 1 = 7, so
            // the whole first row shows the previous month.
            if (firstDayOfWeek == DayOfWeek.Sunday)
            {
                offset++;
            }

            // The same culture object supplies the offset shift and the header names, so the
            // headers and the cells stay aligned.
            var dateFormat = CultureInfo.CurrentUICulture.DateTimeFormat;
            for (var column = 0; column < _weekDays.Count; column++)
            {
                // DayOfWeek numbers Sunday as 0, so a Sunday-first header is column i =
                // (DayOfWeek)i. Any other culture first day is shown Monday-first, with Sunday in
                // the last column.
                if (firstDayOfWeek == DayOfWeek.Sunday)
                {
                    _weekDays[column].Text = dateFormat.GetShortestDayName((DayOfWeek)column);
                }
                else
                {
                    // For example, column 0 gives (DayOfWeek)1, which is Monday, and column 5
                    // gives Saturday.
                    _weekDays[column].Text = column < 6
                        ? dateFormat.GetShortestDayName((DayOfWeek)(column + 1))
                        : dateFormat.GetShortestDayName(DayOfWeek.Sunday);
                }
            }

            // Today is read once, so all three loops compare against the same date even across
            // midnight.
            var today = DateTime.Today;

            // AddMonths clamps the day, for example 31 March becomes 29 February, but only Year
            // and Month are used, so the clamping does not matter.
            var previousMonth = date.AddMonths(-1);
            // This fills backwards from cell offset-1 down to 0. For example, with offset 2 and a
            // previous month of 30 days, cell 1 gets 30 and cell 0 gets 29.
            for (int index = offset - 1, day = prevMonthLastDay; index >= 0; index--, day--)
            {
                // day never drops below prevMonthLastDay - 6, so each constructed date is valid.
                var dayDate = new DateTime(previousMonth.Year, previousMonth.Month, day);
                var button = _days[index];
                button.Text = day.ToString();
                // OnDayClick reads the date only from Tag. Until DisplayMonth has run, the tags
                // are unset and clicks raise nothing.
                button.Tag = dayDate;
                button.ForeColor = profile.CalendarPickerTrailingDayForeground;
                button.BackColor = profile.CalendarPickerTrailingDayBackground;
                button.FlatAppearance.BorderColor = profile.CalendarPickerTrailingDayBorder;
                var isToday = dayDate.Date.Equals(today);
                // Buttons are reused across months, so the border and colours are reset on every
                // cell, not only set on today.
                button.FlatAppearance.BorderSize = isToday ? 1 : 0;
                if (isToday)
                {
                    button.ForeColor = profile.CalendarPickerTodayForeground;
                    button.BackColor = profile.CalendarPickerTodayBackground;
                    button.FlatAppearance.BorderColor = profile.CalendarPickerTodayBorder;
                }
            }

            // The highest index here is 7 + 31 - 1 = 37, inside the 42 cells.
            for (int index = offset, day = 1; day <= daysInMonth; index++, day++)
            {
                var dayDate = new DateTime(date.Year, date.Month, day);
                var button = _days[index];
                button.Text = day.ToString();
                button.Tag = dayDate;
                button.ForeColor = profile.CalendarPickerDayForeground;
                button.BackColor = profile.CalendarPickerDayBackground;
                button.FlatAppearance.BorderColor = profile.CalendarPickerDayBorder;
                var isToday = dayDate.Date.Equals(today);
                button.FlatAppearance.BorderSize = isToday ? 1 : 0;
                if (isToday)
                {
                    button.ForeColor = profile.CalendarPickerTodayForeground;
                    button.BackColor = profile.CalendarPickerTodayBackground;
                    button.FlatAppearance.BorderColor = profile.CalendarPickerTodayBorder;
                }
            }

            var nextMonth = date.AddMonths(1);
            // The remaining cells get the next month from day 1. For example, offset 2 and a
            // 31-day month start here at cell 33, so cells 33..41 show 1..9. At most 7 + 31 = 38
            // cells are used before this, so at least four next-month days always appear.
            for (int index = daysInMonth + offset, day = 1; index < _days.Count; index++, day++)
            {
                // At most 14 next-month days are needed: a 28-day month with offset 0 fills cells
                // 28..41 with days 1..14. Every month has at least 28 days, so the date is always
                // valid.
                var dayDate = new DateTime(nextMonth.Year, nextMonth.Month, day);
                var button = _days[index];
                button.Text = day.ToString();
                button.Tag = dayDate;
                button.ForeColor = profile.CalendarPickerTrailingDayForeground;
                button.BackColor = profile.CalendarPickerTrailingDayBackground;
                button.FlatAppearance.BorderColor = profile.CalendarPickerTrailingDayBorder;
                var isToday = dayDate.Date.Equals(today);
                button.FlatAppearance.BorderSize = isToday ? 1 : 0;
                if (isToday)
                {
                    button.ForeColor = profile.CalendarPickerTodayForeground;
                    button.BackColor = profile.CalendarPickerTodayBackground;
                    button.FlatAppearance.BorderColor = profile.CalendarPickerTodayBorder;
                }
            }

            // The navigators are kept on the displayed month so their next step starts from it.
            dateNavigatorControlLeft.CurrentDate = date;
            dateNavigatorControlRight.CurrentDate = date;
            // Passing true performs the layout that was deferred while the cells changed.
            ResumeLayout(true);
        }

        private void ApplyColorProfile(ColorProfile colorProfile)
        {
            var profile = colorProfile;
            // ApplyProfile takes the profile by ref, so the colours below use whatever it leaves
            // in profile.
            ColorProfile.ApplyProfile(this, ref profile);

            // The table's background shows in the one-pixel gaps between the day cells, so those
            // gaps take the header colour.
            tableLayoutPanel.BackColor = profile.CalendarPickerHeaderBackground;
            panelTopBar.BackColor = profile.CalendarBackground;
            panelBottomBar.BackColor = profile.CalendarBackground;
            buttonToday.BackColor = profile.ButtonBackGround;
            buttonToday.ForeColor = profile.ButtonForeGround;

            // Only the headers get their colours here. The day buttons are coloured in ApplyDates.
            labelDay1.BackColor = profile.CalendarPickerHeaderBackground;
            labelDay2.BackColor = profile.CalendarPickerHeaderBackground;
            labelDay3.BackColor = profile.CalendarPickerHeaderBackground;
            labelDay4.BackColor = profile.CalendarPickerHeaderBackground;
            labelDay5.BackColor = profile.CalendarPickerHeaderBackground;
            labelDay6.BackColor = profile.CalendarPickerHeaderBackground;
            labelDay7.BackColor = profile.CalendarPickerHeaderBackground;
            labelDay1.ForeColor = profile.CalendarPickerHeaderForeground;
            labelDay2.ForeColor = profile.CalendarPickerHeaderForeground;
            labelDay3.ForeColor = profile.CalendarPickerHeaderForeground;
            labelDay4.ForeColor = profile.CalendarPickerHeaderForeground;
            labelDay5.ForeColor = profile.CalendarPickerHeaderForeground;
            labelDay6.ForeColor = profile.CalendarPickerHeaderForeground;
            labelDay7.ForeColor = profile.CalendarPickerHeaderForeground;

            // The navigators expose their own colour properties instead of BackColor and
            // ForeColor.
            dateNavigatorControlLeft.BackgroundColor = profile.CalendarBackground;
            dateNavigatorControlLeft.ForegroundColor = profile.CalendarForeground;
            dateNavigatorControlRight.BackgroundColor = profile.CalendarBackground;
            dateNavigatorControlRight.ForegroundColor = profile.CalendarForeground;
        }

        private void OnTodayClick(object sender, EventArgs e)
        {
            var today = DateTime.Today;
            // With CloseOnToday, today is reported as the selection without redrawing. Otherwise
            // the grid only jumps to the current month and no event is raised.
            if (CloseOnToday)
            {
                // DateTime.Today has no time part, which matches the .Date values reported by
                // OnDayClick.
                SelectedDate?.Invoke(this, new DateTimeEventArgs(today));
            }
            else
            {
                DisplayMonth(today);
            }
        }

        private void OnDayClick(object sender, EventArgs e)
        {
            // OnDayClick is attached only to the 42 buttonDay controls in InitializeComponent, so
            // sender is always a Button.
            var button = (Button)sender;
            // Untagged buttons, which have not been drawn by ApplyDates yet, are ignored.
            if (button.Tag is DateTime)
            {
                var day = (DateTime)button.Tag;
                // Cells of neighbouring months are clickable too and report their own date. .Date
                // drops any time part.
                SelectedDate?.Invoke(this, new DateTimeEventArgs(day.Date));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base dispose also disposes the child controls that InitializeComponent added.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 7×7 table: row 0 holds the header labels and rows 1..6 hold the day buttons,
        /// each with OnDayClick wired. The table is added before the top and bottom bars, so the
        /// bars dock first and the table fills the space left between them. The navigators start
        /// with a zero date and the day view until SetupToolBar replaces both.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonDay38 = new System.Windows.Forms.Button();
            this.buttonDay37 = new System.Windows.Forms.Button();
            this.buttonDay36 = new System.Windows.Forms.Button();
            this.buttonDay39 = new System.Windows.Forms.Button();
            this.buttonDay42 = new System.Windows.Forms.Button();
            this.buttonDay41 = new System.Windows.Forms.Button();
            this.buttonDay40 = new System.Windows.Forms.Button();
            this.buttonDay35 = new System.Windows.Forms.Button();
            this.buttonDay34 = new System.Windows.Forms.Button();
            this.buttonDay33 = new System.Windows.Forms.Button();
            this.buttonDay32 = new System.Windows.Forms.Button();
            this.buttonDay31 = new System.Windows.Forms.Button();
            this.buttonDay30 = new System.Windows.Forms.Button();
            this.buttonDay29 = new System.Windows.Forms.Button();
            this.buttonDay28 = new System.Windows.Forms.Button();
            this.buttonDay27 = new System.Windows.Forms.Button();
            this.buttonDay26 = new System.Windows.Forms.Button();
            this.buttonDay25 = new System.Windows.Forms.Button();
            this.buttonDay24 = new System.Windows.Forms.Button();
            this.buttonDay23 = new System.Windows.Forms.Button();
            this.buttonDay22 = new System.Windows.Forms.Button();
            this.buttonDay21 = new System.Windows.Forms.Button();
            this.buttonDay20 = new System.Windows.Forms.Button();
            this.buttonDay19 = new System.Windows.Forms.Button();
            this.buttonDay18 = new System.Windows.Forms.Button();
            this.buttonDay17 = new System.Windows.Forms.Button();
            this.buttonDay16 = new System.Windows.Forms.Button();
            this.buttonDay15 = new System.Windows.Forms.Button();
            this.buttonDay14 = new System.Windows.Forms.Button();
            this.buttonDay13 = new System.Windows.Forms.Button();
            this.buttonDay12 = new System.Windows.Forms.Button();
            this.buttonDay11 = new System.Windows.Forms.Button();
            this.buttonDay10 = new System.Windows.Forms.Button();
            this.buttonDay9 = new System.Windows.Forms.Button();
            this.buttonDay8 = new System.Windows.Forms.Button();
            this.buttonDay7 = new System.Windows.Forms.Button();
            this.buttonDay6 = new System.Windows.Forms.Button();
            this.buttonDay5 = new System.Windows.Forms.Button();
            this.buttonDay4 = new System.Windows.Forms.Button();
            this.labelDay7 = new System.Windows.Forms.Label();
            this.labelDay6 = new System.Windows.Forms.Label();
            this.labelDay5 = new System.Windows.Forms.Label();
            this.labelDay4 = new System.Windows.Forms.Label();
            this.labelDay3 = new System.Windows.Forms.Label();
            this.labelDay2 = new System.Windows.Forms.Label();
            this.buttonDay3 = new System.Windows.Forms.Button();
            this.buttonDay2 = new System.Windows.Forms.Button();
            this.buttonDay1 = new System.Windows.Forms.Button();
            this.labelDay1 = new System.Windows.Forms.Label();
            this.panelTopBar = new System.Windows.Forms.Panel();
            this.panelBottomBar = new System.Windows.Forms.Panel();
            this.buttonToday = new EldaNix.Windows.Forms.RoundedButton();
            this.dateNavigatorControlRight = new DateNavigatorControl();
            this.dateNavigatorControlLeft = new DateNavigatorControl();
            this.tableLayoutPanel.SuspendLayout();
            this.panelTopBar.SuspendLayout();
            this.panelBottomBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 7;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
            this.tableLayoutPanel.Controls.Add(this.buttonDay38, 2, 6);
            this.tableLayoutPanel.Controls.Add(this.buttonDay37, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.buttonDay36, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.buttonDay39, 3, 6);
            this.tableLayoutPanel.Controls.Add(this.buttonDay42, 6, 6);
            this.tableLayoutPanel.Controls.Add(this.buttonDay41, 5, 6);
            this.tableLayoutPanel.Controls.Add(this.buttonDay40, 4, 6);
            this.tableLayoutPanel.Controls.Add(this.buttonDay35, 6, 5);
            this.tableLayoutPanel.Controls.Add(this.buttonDay34, 5, 5);
            this.tableLayoutPanel.Controls.Add(this.buttonDay33, 4, 5);
            this.tableLayoutPanel.Controls.Add(this.buttonDay32, 3, 5);
            this.tableLayoutPanel.Controls.Add(this.buttonDay31, 2, 5);
            this.tableLayoutPanel.Controls.Add(this.buttonDay30, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.buttonDay29, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.buttonDay28, 6, 4);
            this.tableLayoutPanel.Controls.Add(this.buttonDay27, 5, 4);
            this.tableLayoutPanel.Controls.Add(this.buttonDay26, 4, 4);
            this.tableLayoutPanel.Controls.Add(this.buttonDay25, 3, 4);
            this.tableLayoutPanel.Controls.Add(this.buttonDay24, 2, 4);
            this.tableLayoutPanel.Controls.Add(this.buttonDay23, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.buttonDay22, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.buttonDay21, 6, 3);
            this.tableLayoutPanel.Controls.Add(this.buttonDay20, 5, 3);
            this.tableLayoutPanel.Controls.Add(this.buttonDay19, 4, 3);
            this.tableLayoutPanel.Controls.Add(this.buttonDay18, 3, 3);
            this.tableLayoutPanel.Controls.Add(this.buttonDay17, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.buttonDay16, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.buttonDay15, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.buttonDay14, 6, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonDay13, 5, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonDay12, 4, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonDay11, 3, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonDay10, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonDay9, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonDay8, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonDay7, 6, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonDay6, 5, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonDay5, 4, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonDay4, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.labelDay7, 6, 0);
            this.tableLayoutPanel.Controls.Add(this.labelDay6, 5, 0);
            this.tableLayoutPanel.Controls.Add(this.labelDay5, 4, 0);
            this.tableLayoutPanel.Controls.Add(this.labelDay4, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.labelDay3, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.labelDay2, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonDay3, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonDay2, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonDay1, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.labelDay1, 0, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 30);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 7;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28611F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.2861F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.2861F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.2861F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.2861F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28611F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28339F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(301, 200);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // buttonDay38
            // 
            this.buttonDay38.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay38.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay38.FlatAppearance.BorderSize = 0;
            this.buttonDay38.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay38.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay38.Location = new System.Drawing.Point(88, 171);
            this.buttonDay38.Name = "buttonDay38";
            this.buttonDay38.Size = new System.Drawing.Size(37, 26);
            this.buttonDay38.TabIndex = 48;
            this.buttonDay38.Text = "38";
            this.buttonDay38.UseVisualStyleBackColor = true;
            this.buttonDay38.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay37
            // 
            this.buttonDay37.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay37.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay37.FlatAppearance.BorderSize = 0;
            this.buttonDay37.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay37.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay37.Location = new System.Drawing.Point(45, 171);
            this.buttonDay37.Name = "buttonDay37";
            this.buttonDay37.Size = new System.Drawing.Size(37, 26);
            this.buttonDay37.TabIndex = 47;
            this.buttonDay37.Text = "37";
            this.buttonDay37.UseVisualStyleBackColor = true;
            this.buttonDay37.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay36
            // 
            this.buttonDay36.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay36.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay36.FlatAppearance.BorderSize = 0;
            this.buttonDay36.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay36.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay36.Location = new System.Drawing.Point(3, 171);
            this.buttonDay36.Name = "buttonDay36";
            this.buttonDay36.Size = new System.Drawing.Size(36, 26);
            this.buttonDay36.TabIndex = 46;
            this.buttonDay36.Text = "36";
            this.buttonDay36.UseVisualStyleBackColor = true;
            this.buttonDay36.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay39
            // 
            this.buttonDay39.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay39.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay39.FlatAppearance.BorderSize = 0;
            this.buttonDay39.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay39.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay39.Location = new System.Drawing.Point(131, 171);
            this.buttonDay39.Name = "buttonDay39";
            this.buttonDay39.Size = new System.Drawing.Size(37, 26);
            this.buttonDay39.TabIndex = 45;
            this.buttonDay39.Text = "39";
            this.buttonDay39.UseVisualStyleBackColor = true;
            this.buttonDay39.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay42
            // 
            this.buttonDay42.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay42.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay42.FlatAppearance.BorderSize = 0;
            this.buttonDay42.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay42.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay42.Location = new System.Drawing.Point(260, 171);
            this.buttonDay42.Name = "buttonDay42";
            this.buttonDay42.Size = new System.Drawing.Size(38, 26);
            this.buttonDay42.TabIndex = 44;
            this.buttonDay42.Text = "42";
            this.buttonDay42.UseVisualStyleBackColor = true;
            this.buttonDay42.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay41
            // 
            this.buttonDay41.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay41.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay41.FlatAppearance.BorderSize = 0;
            this.buttonDay41.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay41.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay41.Location = new System.Drawing.Point(217, 171);
            this.buttonDay41.Name = "buttonDay41";
            this.buttonDay41.Size = new System.Drawing.Size(37, 26);
            this.buttonDay41.TabIndex = 43;
            this.buttonDay41.Text = "41";
            this.buttonDay41.UseVisualStyleBackColor = true;
            this.buttonDay41.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay40
            // 
            this.buttonDay40.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay40.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay40.FlatAppearance.BorderSize = 0;
            this.buttonDay40.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay40.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay40.Location = new System.Drawing.Point(174, 171);
            this.buttonDay40.Name = "buttonDay40";
            this.buttonDay40.Size = new System.Drawing.Size(37, 26);
            this.buttonDay40.TabIndex = 42;
            this.buttonDay40.Text = "40";
            this.buttonDay40.UseVisualStyleBackColor = true;
            this.buttonDay40.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay35
            // 
            this.buttonDay35.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay35.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay35.FlatAppearance.BorderSize = 0;
            this.buttonDay35.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay35.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay35.Location = new System.Drawing.Point(260, 143);
            this.buttonDay35.Name = "buttonDay35";
            this.buttonDay35.Size = new System.Drawing.Size(38, 22);
            this.buttonDay35.TabIndex = 41;
            this.buttonDay35.Text = "35";
            this.buttonDay35.UseVisualStyleBackColor = true;
            this.buttonDay35.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay34
            // 
            this.buttonDay34.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay34.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay34.FlatAppearance.BorderSize = 0;
            this.buttonDay34.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay34.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay34.Location = new System.Drawing.Point(217, 143);
            this.buttonDay34.Name = "buttonDay34";
            this.buttonDay34.Size = new System.Drawing.Size(37, 22);
            this.buttonDay34.TabIndex = 40;
            this.buttonDay34.Text = "34";
            this.buttonDay34.UseVisualStyleBackColor = true;
            this.buttonDay34.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay33
            // 
            this.buttonDay33.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay33.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay33.FlatAppearance.BorderSize = 0;
            this.buttonDay33.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay33.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay33.Location = new System.Drawing.Point(174, 143);
            this.buttonDay33.Name = "buttonDay33";
            this.buttonDay33.Size = new System.Drawing.Size(37, 22);
            this.buttonDay33.TabIndex = 39;
            this.buttonDay33.Text = "33";
            this.buttonDay33.UseVisualStyleBackColor = true;
            this.buttonDay33.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay32
            // 
            this.buttonDay32.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay32.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay32.FlatAppearance.BorderSize = 0;
            this.buttonDay32.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay32.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay32.Location = new System.Drawing.Point(131, 143);
            this.buttonDay32.Name = "buttonDay32";
            this.buttonDay32.Size = new System.Drawing.Size(37, 22);
            this.buttonDay32.TabIndex = 38;
            this.buttonDay32.Text = "32";
            this.buttonDay32.UseVisualStyleBackColor = true;
            this.buttonDay32.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay31
            // 
            this.buttonDay31.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay31.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay31.FlatAppearance.BorderSize = 0;
            this.buttonDay31.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay31.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay31.Location = new System.Drawing.Point(88, 143);
            this.buttonDay31.Name = "buttonDay31";
            this.buttonDay31.Size = new System.Drawing.Size(37, 22);
            this.buttonDay31.TabIndex = 37;
            this.buttonDay31.Text = "31";
            this.buttonDay31.UseVisualStyleBackColor = true;
            this.buttonDay31.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay30
            // 
            this.buttonDay30.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay30.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay30.FlatAppearance.BorderSize = 0;
            this.buttonDay30.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay30.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay30.Location = new System.Drawing.Point(45, 143);
            this.buttonDay30.Name = "buttonDay30";
            this.buttonDay30.Size = new System.Drawing.Size(37, 22);
            this.buttonDay30.TabIndex = 36;
            this.buttonDay30.Text = "30";
            this.buttonDay30.UseVisualStyleBackColor = true;
            this.buttonDay30.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay29
            // 
            this.buttonDay29.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay29.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay29.FlatAppearance.BorderSize = 0;
            this.buttonDay29.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay29.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay29.Location = new System.Drawing.Point(3, 143);
            this.buttonDay29.Name = "buttonDay29";
            this.buttonDay29.Size = new System.Drawing.Size(36, 22);
            this.buttonDay29.TabIndex = 35;
            this.buttonDay29.Text = "29";
            this.buttonDay29.UseVisualStyleBackColor = true;
            this.buttonDay29.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay28
            // 
            this.buttonDay28.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay28.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay28.FlatAppearance.BorderSize = 0;
            this.buttonDay28.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay28.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay28.Location = new System.Drawing.Point(260, 115);
            this.buttonDay28.Name = "buttonDay28";
            this.buttonDay28.Size = new System.Drawing.Size(38, 22);
            this.buttonDay28.TabIndex = 34;
            this.buttonDay28.Text = "28";
            this.buttonDay28.UseVisualStyleBackColor = true;
            this.buttonDay28.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay27
            // 
            this.buttonDay27.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay27.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay27.FlatAppearance.BorderSize = 0;
            this.buttonDay27.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay27.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay27.Location = new System.Drawing.Point(217, 115);
            this.buttonDay27.Name = "buttonDay27";
            this.buttonDay27.Size = new System.Drawing.Size(37, 22);
            this.buttonDay27.TabIndex = 33;
            this.buttonDay27.Text = "27";
            this.buttonDay27.UseVisualStyleBackColor = true;
            this.buttonDay27.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay26
            // 
            this.buttonDay26.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay26.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay26.FlatAppearance.BorderSize = 0;
            this.buttonDay26.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay26.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay26.Location = new System.Drawing.Point(174, 115);
            this.buttonDay26.Name = "buttonDay26";
            this.buttonDay26.Size = new System.Drawing.Size(37, 22);
            this.buttonDay26.TabIndex = 32;
            this.buttonDay26.Text = "26";
            this.buttonDay26.UseVisualStyleBackColor = true;
            this.buttonDay26.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay25
            // 
            this.buttonDay25.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay25.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay25.FlatAppearance.BorderSize = 0;
            this.buttonDay25.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay25.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay25.Location = new System.Drawing.Point(131, 115);
            this.buttonDay25.Name = "buttonDay25";
            this.buttonDay25.Size = new System.Drawing.Size(37, 22);
            this.buttonDay25.TabIndex = 31;
            this.buttonDay25.Text = "25";
            this.buttonDay25.UseVisualStyleBackColor = true;
            this.buttonDay25.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay24
            // 
            this.buttonDay24.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay24.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay24.FlatAppearance.BorderSize = 0;
            this.buttonDay24.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay24.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay24.Location = new System.Drawing.Point(88, 115);
            this.buttonDay24.Name = "buttonDay24";
            this.buttonDay24.Size = new System.Drawing.Size(37, 22);
            this.buttonDay24.TabIndex = 30;
            this.buttonDay24.Text = "24";
            this.buttonDay24.UseVisualStyleBackColor = true;
            this.buttonDay24.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay23
            // 
            this.buttonDay23.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay23.FlatAppearance.BorderSize = 0;
            this.buttonDay23.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay23.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay23.Location = new System.Drawing.Point(45, 115);
            this.buttonDay23.Name = "buttonDay23";
            this.buttonDay23.Size = new System.Drawing.Size(37, 22);
            this.buttonDay23.TabIndex = 29;
            this.buttonDay23.Text = "23";
            this.buttonDay23.UseVisualStyleBackColor = true;
            this.buttonDay23.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay22
            // 
            this.buttonDay22.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay22.FlatAppearance.BorderSize = 0;
            this.buttonDay22.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay22.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay22.Location = new System.Drawing.Point(3, 115);
            this.buttonDay22.Name = "buttonDay22";
            this.buttonDay22.Size = new System.Drawing.Size(36, 22);
            this.buttonDay22.TabIndex = 28;
            this.buttonDay22.Text = "22";
            this.buttonDay22.UseVisualStyleBackColor = true;
            this.buttonDay22.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay21
            // 
            this.buttonDay21.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay21.FlatAppearance.BorderSize = 0;
            this.buttonDay21.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay21.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay21.Location = new System.Drawing.Point(260, 87);
            this.buttonDay21.Name = "buttonDay21";
            this.buttonDay21.Size = new System.Drawing.Size(38, 22);
            this.buttonDay21.TabIndex = 27;
            this.buttonDay21.Text = "21";
            this.buttonDay21.UseVisualStyleBackColor = true;
            this.buttonDay21.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay20
            // 
            this.buttonDay20.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay20.FlatAppearance.BorderSize = 0;
            this.buttonDay20.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay20.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay20.Location = new System.Drawing.Point(217, 87);
            this.buttonDay20.Name = "buttonDay20";
            this.buttonDay20.Size = new System.Drawing.Size(37, 22);
            this.buttonDay20.TabIndex = 26;
            this.buttonDay20.Text = "20";
            this.buttonDay20.UseVisualStyleBackColor = true;
            this.buttonDay20.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay19
            // 
            this.buttonDay19.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay19.FlatAppearance.BorderSize = 0;
            this.buttonDay19.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay19.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay19.Location = new System.Drawing.Point(174, 87);
            this.buttonDay19.Name = "buttonDay19";
            this.buttonDay19.Size = new System.Drawing.Size(37, 22);
            this.buttonDay19.TabIndex = 25;
            this.buttonDay19.Text = "19";
            this.buttonDay19.UseVisualStyleBackColor = true;
            this.buttonDay19.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay18
            // 
            this.buttonDay18.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay18.FlatAppearance.BorderSize = 0;
            this.buttonDay18.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay18.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay18.Location = new System.Drawing.Point(131, 87);
            this.buttonDay18.Name = "buttonDay18";
            this.buttonDay18.Size = new System.Drawing.Size(37, 22);
            this.buttonDay18.TabIndex = 24;
            this.buttonDay18.Text = "18";
            this.buttonDay18.UseVisualStyleBackColor = true;
            this.buttonDay18.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay17
            // 
            this.buttonDay17.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay17.FlatAppearance.BorderSize = 0;
            this.buttonDay17.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay17.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay17.Location = new System.Drawing.Point(88, 87);
            this.buttonDay17.Name = "buttonDay17";
            this.buttonDay17.Size = new System.Drawing.Size(37, 22);
            this.buttonDay17.TabIndex = 23;
            this.buttonDay17.Text = "17";
            this.buttonDay17.UseVisualStyleBackColor = true;
            this.buttonDay17.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay16
            // 
            this.buttonDay16.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay16.FlatAppearance.BorderSize = 0;
            this.buttonDay16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay16.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay16.Location = new System.Drawing.Point(45, 87);
            this.buttonDay16.Name = "buttonDay16";
            this.buttonDay16.Size = new System.Drawing.Size(37, 22);
            this.buttonDay16.TabIndex = 22;
            this.buttonDay16.Text = "16";
            this.buttonDay16.UseVisualStyleBackColor = true;
            this.buttonDay16.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay15
            // 
            this.buttonDay15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay15.FlatAppearance.BorderSize = 0;
            this.buttonDay15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay15.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay15.Location = new System.Drawing.Point(3, 87);
            this.buttonDay15.Name = "buttonDay15";
            this.buttonDay15.Size = new System.Drawing.Size(36, 22);
            this.buttonDay15.TabIndex = 21;
            this.buttonDay15.Text = "15";
            this.buttonDay15.UseVisualStyleBackColor = true;
            this.buttonDay15.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay14
            // 
            this.buttonDay14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay14.FlatAppearance.BorderSize = 0;
            this.buttonDay14.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay14.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay14.Location = new System.Drawing.Point(260, 59);
            this.buttonDay14.Name = "buttonDay14";
            this.buttonDay14.Size = new System.Drawing.Size(38, 22);
            this.buttonDay14.TabIndex = 20;
            this.buttonDay14.Text = "14";
            this.buttonDay14.UseVisualStyleBackColor = true;
            this.buttonDay14.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay13
            // 
            this.buttonDay13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay13.FlatAppearance.BorderSize = 0;
            this.buttonDay13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay13.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay13.Location = new System.Drawing.Point(217, 59);
            this.buttonDay13.Name = "buttonDay13";
            this.buttonDay13.Size = new System.Drawing.Size(37, 22);
            this.buttonDay13.TabIndex = 19;
            this.buttonDay13.Text = "13";
            this.buttonDay13.UseVisualStyleBackColor = true;
            this.buttonDay13.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay12
            // 
            this.buttonDay12.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay12.FlatAppearance.BorderSize = 0;
            this.buttonDay12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay12.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay12.Location = new System.Drawing.Point(174, 59);
            this.buttonDay12.Name = "buttonDay12";
            this.buttonDay12.Size = new System.Drawing.Size(37, 22);
            this.buttonDay12.TabIndex = 18;
            this.buttonDay12.Text = "12";
            this.buttonDay12.UseVisualStyleBackColor = true;
            this.buttonDay12.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay11
            // 
            this.buttonDay11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay11.FlatAppearance.BorderSize = 0;
            this.buttonDay11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay11.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay11.Location = new System.Drawing.Point(131, 59);
            this.buttonDay11.Name = "buttonDay11";
            this.buttonDay11.Size = new System.Drawing.Size(37, 22);
            this.buttonDay11.TabIndex = 17;
            this.buttonDay11.Text = "11";
            this.buttonDay11.UseVisualStyleBackColor = true;
            this.buttonDay11.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay10
            // 
            this.buttonDay10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay10.FlatAppearance.BorderSize = 0;
            this.buttonDay10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay10.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay10.Location = new System.Drawing.Point(88, 59);
            this.buttonDay10.Name = "buttonDay10";
            this.buttonDay10.Size = new System.Drawing.Size(37, 22);
            this.buttonDay10.TabIndex = 16;
            this.buttonDay10.Text = "10";
            this.buttonDay10.UseVisualStyleBackColor = true;
            this.buttonDay10.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay9
            // 
            this.buttonDay9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay9.FlatAppearance.BorderSize = 0;
            this.buttonDay9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay9.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay9.Location = new System.Drawing.Point(45, 59);
            this.buttonDay9.Name = "buttonDay9";
            this.buttonDay9.Size = new System.Drawing.Size(37, 22);
            this.buttonDay9.TabIndex = 15;
            this.buttonDay9.Text = "9";
            this.buttonDay9.UseVisualStyleBackColor = true;
            this.buttonDay9.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay8
            // 
            this.buttonDay8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay8.FlatAppearance.BorderSize = 0;
            this.buttonDay8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay8.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay8.Location = new System.Drawing.Point(3, 59);
            this.buttonDay8.Name = "buttonDay8";
            this.buttonDay8.Size = new System.Drawing.Size(36, 22);
            this.buttonDay8.TabIndex = 14;
            this.buttonDay8.Text = "8";
            this.buttonDay8.UseVisualStyleBackColor = true;
            this.buttonDay8.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay7
            // 
            this.buttonDay7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay7.FlatAppearance.BorderSize = 0;
            this.buttonDay7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay7.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay7.Location = new System.Drawing.Point(260, 31);
            this.buttonDay7.Name = "buttonDay7";
            this.buttonDay7.Size = new System.Drawing.Size(38, 22);
            this.buttonDay7.TabIndex = 13;
            this.buttonDay7.Text = "7";
            this.buttonDay7.UseVisualStyleBackColor = true;
            this.buttonDay7.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay6
            // 
            this.buttonDay6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay6.FlatAppearance.BorderSize = 0;
            this.buttonDay6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay6.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay6.Location = new System.Drawing.Point(217, 31);
            this.buttonDay6.Name = "buttonDay6";
            this.buttonDay6.Size = new System.Drawing.Size(37, 22);
            this.buttonDay6.TabIndex = 12;
            this.buttonDay6.Text = "6";
            this.buttonDay6.UseVisualStyleBackColor = true;
            this.buttonDay6.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay5
            // 
            this.buttonDay5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay5.FlatAppearance.BorderSize = 0;
            this.buttonDay5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay5.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay5.Location = new System.Drawing.Point(174, 31);
            this.buttonDay5.Name = "buttonDay5";
            this.buttonDay5.Size = new System.Drawing.Size(37, 22);
            this.buttonDay5.TabIndex = 11;
            this.buttonDay5.Text = "5";
            this.buttonDay5.UseVisualStyleBackColor = true;
            this.buttonDay5.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay4
            // 
            this.buttonDay4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay4.FlatAppearance.BorderSize = 0;
            this.buttonDay4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay4.Location = new System.Drawing.Point(131, 31);
            this.buttonDay4.Name = "buttonDay4";
            this.buttonDay4.Size = new System.Drawing.Size(37, 22);
            this.buttonDay4.TabIndex = 10;
            this.buttonDay4.Text = "4";
            this.buttonDay4.UseVisualStyleBackColor = true;
            this.buttonDay4.Click += new System.EventHandler(this.OnDayClick);
            // 
            // labelDay7
            // 
            this.labelDay7.AutoSize = true;
            this.labelDay7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelDay7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDay7.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDay7.Location = new System.Drawing.Point(260, 0);
            this.labelDay7.Name = "labelDay7";
            this.labelDay7.Size = new System.Drawing.Size(38, 28);
            this.labelDay7.TabIndex = 9;
            this.labelDay7.Text = "Sun";
            this.labelDay7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDay6
            // 
            this.labelDay6.AutoSize = true;
            this.labelDay6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelDay6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDay6.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDay6.Location = new System.Drawing.Point(217, 0);
            this.labelDay6.Name = "labelDay6";
            this.labelDay6.Size = new System.Drawing.Size(37, 28);
            this.labelDay6.TabIndex = 8;
            this.labelDay6.Text = "Sat";
            this.labelDay6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDay5
            // 
            this.labelDay5.AutoSize = true;
            this.labelDay5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelDay5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDay5.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDay5.Location = new System.Drawing.Point(174, 0);
            this.labelDay5.Name = "labelDay5";
            this.labelDay5.Size = new System.Drawing.Size(37, 28);
            this.labelDay5.TabIndex = 7;
            this.labelDay5.Text = "Fri";
            this.labelDay5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDay4
            // 
            this.labelDay4.AutoSize = true;
            this.labelDay4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelDay4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDay4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDay4.Location = new System.Drawing.Point(131, 0);
            this.labelDay4.Name = "labelDay4";
            this.labelDay4.Size = new System.Drawing.Size(37, 28);
            this.labelDay4.TabIndex = 6;
            this.labelDay4.Text = "Thu";
            this.labelDay4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDay3
            // 
            this.labelDay3.AutoSize = true;
            this.labelDay3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelDay3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDay3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDay3.Location = new System.Drawing.Point(88, 0);
            this.labelDay3.Name = "labelDay3";
            this.labelDay3.Size = new System.Drawing.Size(37, 28);
            this.labelDay3.TabIndex = 5;
            this.labelDay3.Text = "Wed";
            this.labelDay3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDay2
            // 
            this.labelDay2.AutoSize = true;
            this.labelDay2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelDay2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDay2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDay2.Location = new System.Drawing.Point(45, 0);
            this.labelDay2.Name = "labelDay2";
            this.labelDay2.Size = new System.Drawing.Size(37, 28);
            this.labelDay2.TabIndex = 4;
            this.labelDay2.Text = "Tue";
            this.labelDay2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonDay3
            // 
            this.buttonDay3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay3.FlatAppearance.BorderSize = 0;
            this.buttonDay3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay3.Location = new System.Drawing.Point(88, 31);
            this.buttonDay3.Name = "buttonDay3";
            this.buttonDay3.Size = new System.Drawing.Size(37, 22);
            this.buttonDay3.TabIndex = 2;
            this.buttonDay3.Text = "3";
            this.buttonDay3.UseVisualStyleBackColor = true;
            this.buttonDay3.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay2
            // 
            this.buttonDay2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay2.FlatAppearance.BorderSize = 0;
            this.buttonDay2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay2.Location = new System.Drawing.Point(45, 31);
            this.buttonDay2.Name = "buttonDay2";
            this.buttonDay2.Size = new System.Drawing.Size(37, 22);
            this.buttonDay2.TabIndex = 1;
            this.buttonDay2.Text = "2";
            this.buttonDay2.UseVisualStyleBackColor = true;
            this.buttonDay2.Click += new System.EventHandler(this.OnDayClick);
            // 
            // buttonDay1
            // 
            this.buttonDay1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDay1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDay1.FlatAppearance.BorderSize = 0;
            this.buttonDay1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDay1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDay1.Location = new System.Drawing.Point(3, 31);
            this.buttonDay1.Name = "buttonDay1";
            this.buttonDay1.Size = new System.Drawing.Size(36, 22);
            this.buttonDay1.TabIndex = 0;
            this.buttonDay1.Text = "1";
            this.buttonDay1.UseVisualStyleBackColor = true;
            this.buttonDay1.Click += new System.EventHandler(this.OnDayClick);
            // 
            // labelDay1
            // 
            this.labelDay1.AutoSize = true;
            this.labelDay1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelDay1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDay1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDay1.Location = new System.Drawing.Point(3, 0);
            this.labelDay1.Name = "labelDay1";
            this.labelDay1.Size = new System.Drawing.Size(36, 28);
            this.labelDay1.TabIndex = 3;
            this.labelDay1.Text = "Mon";
            this.labelDay1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelTopBar
            // 
            this.panelTopBar.Controls.Add(this.dateNavigatorControlRight);
            this.panelTopBar.Controls.Add(this.dateNavigatorControlLeft);
            this.panelTopBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTopBar.Location = new System.Drawing.Point(0, 0);
            this.panelTopBar.Margin = new System.Windows.Forms.Padding(0);
            this.panelTopBar.Name = "panelTopBar";
            this.panelTopBar.Size = new System.Drawing.Size(301, 30);
            this.panelTopBar.TabIndex = 1;
            // 
            // panelBottomBar
            // 
            this.panelBottomBar.Controls.Add(this.buttonToday);
            this.panelBottomBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottomBar.Location = new System.Drawing.Point(0, 230);
            this.panelBottomBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelBottomBar.Name = "panelBottomBar";
            this.panelBottomBar.Size = new System.Drawing.Size(301, 39);
            this.panelBottomBar.TabIndex = 2;
            // 
            // buttonToday
            // 
            this.buttonToday.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonToday.BottomLeft = false;
            this.buttonToday.BottomRight = false;
            this.buttonToday.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonToday.FlatAppearance.BorderSize = 0;
            this.buttonToday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonToday.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonToday.Location = new System.Drawing.Point(106, 4);
            this.buttonToday.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonToday.Name = "buttonToday";
            this.buttonToday.Radius = 5F;
            this.buttonToday.Size = new System.Drawing.Size(88, 29);
            this.buttonToday.TabIndex = 0;
            this.buttonToday.Text = "Today";
            this.buttonToday.TopLeft = false;
            this.buttonToday.TopRight = false;
            this.buttonToday.UseVisualStyleBackColor = true;
            this.buttonToday.Click += new System.EventHandler(this.OnTodayClick);
            // 
            // dateNavigatorControlRight
            // 
            this.dateNavigatorControlRight.BackgroundColor = System.Drawing.Color.Empty;
            this.dateNavigatorControlRight.CurrentDate = new System.DateTime(0L);
            this.dateNavigatorControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.dateNavigatorControlRight.ForegroundColor = System.Drawing.Color.Empty;
            this.dateNavigatorControlRight.Location = new System.Drawing.Point(153, 0);
            this.dateNavigatorControlRight.Margin = new System.Windows.Forms.Padding(0);
            this.dateNavigatorControlRight.MaximumSize = new System.Drawing.Size(0, 24);
            this.dateNavigatorControlRight.MinimumSize = new System.Drawing.Size(148, 24);
            this.dateNavigatorControlRight.Name = "dateNavigatorControlRight";
            this.dateNavigatorControlRight.SelectedView = ViewSelection.Day;
            this.dateNavigatorControlRight.Size = new System.Drawing.Size(148, 24);
            this.dateNavigatorControlRight.TabIndex = 1;
            // 
            // dateNavigatorControlLeft
            // 
            this.dateNavigatorControlLeft.BackgroundColor = System.Drawing.Color.Empty;
            this.dateNavigatorControlLeft.CurrentDate = new System.DateTime(0L);
            this.dateNavigatorControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.dateNavigatorControlLeft.ForegroundColor = System.Drawing.Color.Empty;
            this.dateNavigatorControlLeft.Location = new System.Drawing.Point(0, 0);
            this.dateNavigatorControlLeft.Margin = new System.Windows.Forms.Padding(0);
            this.dateNavigatorControlLeft.MaximumSize = new System.Drawing.Size(0, 24);
            this.dateNavigatorControlLeft.MinimumSize = new System.Drawing.Size(127, 24);
            this.dateNavigatorControlLeft.Name = "dateNavigatorControlLeft";
            this.dateNavigatorControlLeft.SelectedView = ViewSelection.Day;
            this.dateNavigatorControlLeft.Size = new System.Drawing.Size(127, 24);
            this.dateNavigatorControlLeft.TabIndex = 0;
            // 
            // MonthlyPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.panelTopBar);
            this.Controls.Add(this.panelBottomBar);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(301, 269);
            this.Name = "MonthlyPicker";
            this.Size = new System.Drawing.Size(301, 269);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.panelTopBar.ResumeLayout(false);
            this.panelBottomBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Schedule;
using DevComponents.Schedule.Model;
using EldaNix.Operator.ContactCard.Controls;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.ContactCard.Properties;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Views
{
    /// <summary>
    /// The person's calendar: a toolbar with day / week / month buttons, a date navigator and a
    /// month picker above the calendar view. Choosing a view or date raises SelectedView or
    /// SelectedDate with the first day of the chosen period; the presenter fetches its items.
    /// </summary>
    public class CalendarViewContainer : UserControl, ICalendarView
    {
        private readonly CalendarModel _model;
        private readonly CalendarView _calendarView;
        private readonly Panel _toolbar;
        private readonly Button _buttonDay;
        private readonly Button _buttonWeek;
        private readonly Button _buttonMonth;
        private readonly Button _buttonPicker;
        private readonly DateNavigatorControl _dateNavigator;
        private readonly MonthlyPicker _monthlyPicker;
        private ViewSelection _view = ViewSelection.Day;

        public event EventHandler<DateTimeEventArgs> SelectedDate;
        public event EventHandler<SelectedViewEventArgs> SelectedView;

        public CalendarViewContainer()
        {
            _model = new CalendarModel();
            _calendarView = new CalendarView
            {
                Dock = DockStyle.Fill,
                Name = "calendarView",
                CalendarModel = _model,
                TimeSlotDuration = 30,
                ShowTabs = false,
                Is24HourFormat = !CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("t")
            };
            _buttonDay = CreateButton("buttonDayView", ViewSelection.Day);
            _buttonWeek = CreateButton("buttonWeekView", ViewSelection.Week);
            _buttonMonth = CreateButton("buttonMonthView", ViewSelection.Month);
            // ViewSelection.None keeps CreateButton from wiring a view change to this button.
            _buttonPicker = CreateButton("buttonDatePicker", ViewSelection.None);
            _buttonPicker.Dock = DockStyle.Right;
            // Toggles the picker.
            _buttonPicker.Click += (sender, args) => ShowPicker(!_monthlyPicker.Visible);
            _dateNavigator = new DateNavigatorControl { Dock = DockStyle.Fill, Name = "dateNavigator" };
            _dateNavigator.SelectedDate += (sender, args) => SelectDate(args.SelectedDate);
            _monthlyPicker = new MonthlyPicker { Dock = DockStyle.Top, Height = 200, Visible = false, CloseOnToday = true, ShowWeekend = true };
            _monthlyPicker.SelectedDate += (sender, args) =>
            {
                ShowPicker(false);
                SelectDate(args.SelectedDate);
            };
            _toolbar = new Panel { Dock = DockStyle.Top, Height = 28, Name = "calendarToolbar" };
            // Docking runs from the last control added to the first, so the Fill navigator is
            // added first. The buttons then sit left to right as Day, Week, Month.
            _toolbar.Controls.Add(_dateNavigator);
            _toolbar.Controls.Add(_buttonPicker);
            _toolbar.Controls.Add(_buttonMonth);
            _toolbar.Controls.Add(_buttonWeek);
            _toolbar.Controls.Add(_buttonDay);
            // The same rule applies here: the toolbar docks at the very top, the picker below it,
            // and the calendar fills the rest.
            Controls.Add(_calendarView);
            Controls.Add(_monthlyPicker);
            Controls.Add(_toolbar);
            AccessibleName = "CalendarView";
            AccessibleRole = AccessibleRole.Grouping;
            // Shows today without raising an event, so the presenter fetches nothing yet.
            Init(ViewSelection.Day);
            ApplyColorProfile(ColorProfile.ActiveProfile);
        }

        /// <summary>
        /// Shows today in the given view without raising any event.
        /// </summary>
        public void Init(ViewSelection selection)
        {
            if (InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the call.
                Invoke(new Action<ViewSelection>(Init), selection);
                return;
            }
            // Any view other than Week or Month, Year included, is shown as Day.
            _view = selection == ViewSelection.Week || selection == ViewSelection.Month ? selection : ViewSelection.Day;
            _dateNavigator.SelectedView = _view;
            ShowDate(DateTime.Today);
            ApplyButtonImages();
        }

        public void Clear()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(Clear));
                return;
            }
            ClearAppointments();
            ShowPicker(false);
            ShowDate(DateTime.Today);
        }

        public void ScrollToTime(DateTime time)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<DateTime>(ScrollToTime), time);
                return;
            }
            _calendarView.ScrollToTime(time.Hour, time.Minute);
        }

        public void ClearAppointments()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ClearAppointments));
                return;
            }
            _model.Appointments.Clear();
        }

        public void AddAppointment(Appointment appointment)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Appointment>(AddAppointment), appointment);
                return;
            }
            _model.Appointments.Add(appointment);
        }

        /// <summary>
        /// Null while the appointment lies outside the shown day.
        /// </summary>
        public AppointmentView GetAppointmentView(Appointment appointment)
        {
            if (InvokeRequired)
                return (AppointmentView)Invoke(new Func<Appointment, AppointmentView>(GetAppointmentView), appointment);
            return _calendarView.Controls.OfType<AppointmentView>().FirstOrDefault(x => x.Appointment == appointment);
        }

        public void TranslateUi()
        {
            _dateNavigator.TranslateUi();
        }

        private void OnViewClick(ViewSelection view)
        {
            // Clicking the active view does nothing and raises no event.
            if (view == _view) return;
            _view = view;
            _dateNavigator.SelectedView = view;
            ApplyButtonImages();
            // Keeps the day being shown and moves to the period that holds it.
            var start = ShowDate(_calendarView.DayViewDate);
            SelectedView?.Invoke(this, new SelectedViewEventArgs(view, start));
        }

        private void SelectDate(DateTime date)
        {
            var start = ShowDate(date);
            SelectedDate?.Invoke(this, new DateTimeEventArgs(start));
        }

        /// <summary>
        /// Moves the view to the period holding the date and returns that period's first day. The
        /// calendar shows the date itself, or today when today lies in the same period.
        /// </summary>
        private DateTime ShowDate(DateTime date)
        {
            date = date.Date;
            var start = GetPeriodStart(date);
            // A month spans 35 days, five grid weeks from the start of the week holding the 1st.
            var end = _view == ViewSelection.Week ? start.AddDays(7) : _view == ViewSelection.Month ? start.AddDays(35) : start.AddDays(1);
            var today = DateTime.Today;
            // Today stays selected while it lies in the new period, so a step to the current week
            // or month lands on today.
            _calendarView.DayViewDate = today >= start && today < end ? today : date;
            // The navigator gets the 1st in month view and the week start in week view, the dates
            // its label is drawn from.
            _dateNavigator.CurrentDate = _view == ViewSelection.Month ? new DateTime(date.Year, date.Month, 1) : _view == ViewSelection.Week ? start : date;
            return start;
        }

        /// <summary>
        /// Day: the date. Week: the culture's first day of that week. Month: the first day of the
        /// week that holds the 1st, where the month grid starts.
        /// </summary>
        private DateTime GetPeriodStart(DateTime date)
        {
            if (_view == ViewSelection.Day) return date;
            var day = _view == ViewSelection.Month ? new DateTime(date.Year, date.Month, 1) : date;
            var firstDay = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            // Adding 7 keeps the value non-negative. For example, with Monday (1) as the first day
            // and a Sunday (0): (0 - 1 + 7) % 7 = 6, so the start moves back six days.
            var offset = ((int)CultureInfo.CurrentCulture.Calendar.GetDayOfWeek(day) - (int)firstDay + 7) % 7;
            return day.AddDays(-offset);
        }

        private void ShowPicker(bool visible)
        {
            // The picker opens on the month of the day being shown.
            if (visible) _monthlyPicker.DisplayMonth(_calendarView.DayViewDate);
            _monthlyPicker.Visible = visible;
            _buttonPicker.Image = visible ? Resources.Active_datpicker : Resources.Datepicker;
        }

        private void ApplyButtonImages()
        {
            _buttonDay.Image = _view == ViewSelection.Day ? Resources.Active_day_view : Resources.Day_view;
            _buttonWeek.Image = _view == ViewSelection.Week ? Resources.Active_week_view : Resources.Week_view;
            _buttonMonth.Image = _view == ViewSelection.Month ? Resources.Active_month_view : Resources.Month_view;
            _buttonPicker.Image = _monthlyPicker.Visible ? Resources.Active_datpicker : Resources.Datepicker;
        }

        private Button CreateButton(string name, ViewSelection view)
        {
            var button = new Button
            {
                Name = name,
                Dock = DockStyle.Left,
                Width = 28,
                FlatStyle = FlatStyle.Flat,
                AccessibleName = name,
                AccessibleRole = AccessibleRole.PushButton
            };
            button.FlatAppearance.BorderSize = 0;
            if (view != ViewSelection.None) button.Click += (sender, args) => OnViewClick(view);
            return button;
        }

        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }

        private void ApplyColorProfile(ColorProfile colorProfile)
        {
            var profile = colorProfile;
            // ApplyProfile takes the profile by ref; the colours below are read from whatever it
            // leaves there.
            ColorProfile.ApplyProfile(_calendarView, ref profile);
            BackColor = profile.CalendarBackground;
            _toolbar.BackColor = profile.CalendarBackground;
            // Every toolbar child gets the background, the navigator included; the navigator then
            // also gets the foreground.
            foreach (Control button in _toolbar.Controls)
            {
                button.BackColor = profile.CalendarBackground;
            }
            _dateNavigator.BackgroundColor = profile.CalendarBackground;
            _dateNavigator.ForegroundColor = profile.CalendarForeground;
            _monthlyPicker.ColorProfileChanged(profile);
        }

        public bool IgnoreProfileChanges => false;
    }
}

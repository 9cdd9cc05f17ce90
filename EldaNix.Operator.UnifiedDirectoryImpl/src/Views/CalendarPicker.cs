/*
 * A borderless, topmost popup that lets the user pick one day from a month calendar. It reports
 * through DialogResult whether the pick differs from the date it was opened with. Callers set
 * SelectedDate before showing the form, which also scrolls the calendar to that month. Picking a
 * day stores the new date, sets OK or Cancel, and closes the form. ColorProfileChanged repaints
 * every part of the calendar from a supplied profile, independently of the selection logic.
 */
using System;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;
using DevComponents.DotNetBar;
using DevComponents.Editors.DateTimeAdv;

namespace EldaNix.Operator.UnifiedDirectoryImpl.Views {
	public partial class CalendarPicker : Form, IColorProfile {

		/// <summary>
		/// Backing field for SelectedDate. OnDateSelected compares the calendar's pick against it
		/// to tell a new date from a repeat of the old one.
		/// </summary>
		private DateTime _selectedDate;

		/// <summary>
		/// Gives callers direct access to the inner calendar control. It is assigned once in the
		/// constructor and refers to the same object as _monthCalendarAdv.
		/// </summary>
		public MonthCalendarAdv Calendar { get; private set; }

		public DateTime SelectedDate {
			get { return _selectedDate; }
			// Besides storing the value, this moves the visible month to midnight on the first day
			// of that month, so 2014-03-17 15:20 shows March 2014. It does not change the
			// calendar's own selected day.
			set {
				_selectedDate = value;
				_monthCalendarAdv.DisplayMonth = new DateTime(
					_selectedDate.Year, _selectedDate.Month, 1, 0, 0, 0);
			}
		}

		public CalendarPicker() {
			InitializeComponent();

			// This must follow InitializeComponent because the setter touches _monthCalendarAdv.
			// It defaults to the current date and time, so the popup opens on the current month.
			SelectedDate = DateTime.Now;
			Calendar = _monthCalendarAdv;
		}

		/// <summary>
		/// Handles the calendar's DateSelected event.
		/// </summary>
		private void OnDateSelected(object sender, DateRangeEventArgs e) {
			DateTime selectedDate = _monthCalendarAdv.SelectedDate;
			// The comparison must read the stored date before it is overwritten on the next line;
			// otherwise it would always yield Cancel. DateTime equality compares the full value,
			// time of day included, so a stored value carrying a time only matches a pick with the
			// same time.
			DialogResult = (selectedDate == SelectedDate) ? DialogResult.Cancel : DialogResult.OK;
			SelectedDate = selectedDate;
			// Closing a dialog shown with ShowDialog returns the DialogResult set above to the
			// caller.
			Close();
		}

		#region Implementation of IColorProfile

		public void ColorProfileChanged(ColorProfile newProfile) {
			// Each calendar part receives its background, text and border colors from the profile.
			// BackColor and BackColor2 always get the same value, so any gradient on that part
			// renders as one flat color.
			_monthCalendarAdv.BackColor = newProfile.CalendarPickerHeaderBackground;
			_monthCalendarAdv.ForeColor = newProfile.CalendarPickerHeaderForeground;
			_monthCalendarAdv.NavigationBackgroundStyle.BackColor = newProfile.CalendarPickerNavigationBackground;
			_monthCalendarAdv.NavigationBackgroundStyle.BackColor2 = newProfile.CalendarPickerNavigationBackground;
			_monthCalendarAdv.Colors.AnnualMarker.BackColor = newProfile.CalendarPickerAnnualMarkerBackground;
			_monthCalendarAdv.Colors.AnnualMarker.BackColor2 = newProfile.CalendarPickerAnnualMarkerBackground;
			_monthCalendarAdv.Colors.AnnualMarker.TextColor = newProfile.CalendarPickerAnnualMarkerForeground;
			_monthCalendarAdv.Colors.AnnualMarker.BorderColor = newProfile.CalendarPickerAnnualMarkerBorder;
			_monthCalendarAdv.Colors.Day.BackColor = newProfile.CalendarPickerDayBackground;
			_monthCalendarAdv.Colors.Day.BackColor2 = newProfile.CalendarPickerDayBackground;
			_monthCalendarAdv.Colors.Day.TextColor = newProfile.CalendarPickerDayForeground;
			_monthCalendarAdv.Colors.Day.BorderColor = newProfile.CalendarPickerDayBorder;
			_monthCalendarAdv.Colors.DayLabel.BackColor = newProfile.CalendarPickerDayLabelBackground;
			_monthCalendarAdv.Colors.DayLabel.BackColor2 = newProfile.CalendarPickerDayLabelBackground;
			_monthCalendarAdv.Colors.DayLabel.TextColor = newProfile.CalendarPickerDayLabelForeground;
			_monthCalendarAdv.Colors.DayLabel.BorderColor = newProfile.CalendarPickerDayLabelBorder;
			_monthCalendarAdv.Colors.DayMarker.BackColor = newProfile.CalendarPickerDayMarkerBackground;
			_monthCalendarAdv.Colors.DayMarker.BackColor2 = newProfile.CalendarPickerDayMarkerBackground;
			_monthCalendarAdv.Colors.DayMarker.TextColor = newProfile.CalendarPickerDayMarkerForeground;
			_monthCalendarAdv.Colors.DayMarker.BorderColor = newProfile.CalendarPickerDayMarkerBorder;
			_monthCalendarAdv.Colors.MonthlyMarker.BackColor = newProfile.CalendarPickerMonthlyMarkerBackground;
			_monthCalendarAdv.Colors.MonthlyMarker.BackColor2 = newProfile.CalendarPickerMonthlyMarkerBackground;
			_monthCalendarAdv.Colors.MonthlyMarker.TextColor = newProfile.CalendarPickerMonthlyMarkerForeground;
			_monthCalendarAdv.Colors.MonthlyMarker.BorderColor = newProfile.CalendarPickerMonthlyMarkerBorder;
			_monthCalendarAdv.Colors.Selection.BackColor = newProfile.CalendarPickerSelectionBackground;
			_monthCalendarAdv.Colors.Selection.BackColor2 = newProfile.CalendarPickerSelectionBackground;
			_monthCalendarAdv.Colors.Selection.TextColor = newProfile.CalendarPickerSelectionForeground;
			_monthCalendarAdv.Colors.Selection.BorderColor = newProfile.CalendarPickerSelectionBorder;
			_monthCalendarAdv.Colors.Today.BackColor = newProfile.CalendarPickerTodayBackground;
			_monthCalendarAdv.Colors.Today.BackColor2 = newProfile.CalendarPickerTodayBackground;
			_monthCalendarAdv.Colors.Today.TextColor = newProfile.CalendarPickerTodayForeground;
			_monthCalendarAdv.Colors.Today.BorderColor = newProfile.CalendarPickerTodayBorder;
			_monthCalendarAdv.Colors.TrailingDay.BackColor = newProfile.CalendarPickerTrailingDayBackground;
			_monthCalendarAdv.Colors.TrailingDay.BackColor2 = newProfile.CalendarPickerTrailingDayBackground;
			_monthCalendarAdv.Colors.TrailingDay.TextColor = newProfile.CalendarPickerTrailingDayForeground;
			_monthCalendarAdv.Colors.TrailingDay.BorderColor = newProfile.CalendarPickerTrailingDayBorder;
			_monthCalendarAdv.Colors.TrailingWeekend.BackColor = newProfile.CalendarPickerTrailingWeekendBackground;
			_monthCalendarAdv.Colors.TrailingWeekend.BackColor2 = newProfile.CalendarPickerTrailingWeekendBackground;
			_monthCalendarAdv.Colors.TrailingWeekend.TextColor = newProfile.CalendarPickerTrailingWeekendForeground;
			_monthCalendarAdv.Colors.TrailingWeekend.BorderColor = newProfile.CalendarPickerTrailingWeekendBorder;
			_monthCalendarAdv.Colors.Weekend.BackColor = newProfile.CalendarPickerWeekendBackground;
			_monthCalendarAdv.Colors.Weekend.BackColor2 = newProfile.CalendarPickerWeekendBackground;
			_monthCalendarAdv.Colors.Weekend.TextColor = newProfile.CalendarPickerWeekendForeground;
			_monthCalendarAdv.Colors.Weekend.BorderColor = newProfile.CalendarPickerWeekendBorder;
			_monthCalendarAdv.Colors.WeeklyMarker.BackColor = newProfile.CalendarPickerWeeklyMarkerBackground;
			_monthCalendarAdv.Colors.WeeklyMarker.BackColor2 = newProfile.CalendarPickerWeeklyMarkerBackground;
			_monthCalendarAdv.Colors.WeeklyMarker.TextColor = newProfile.CalendarPickerWeeklyMarkerForeground;
			_monthCalendarAdv.Colors.WeeklyMarker.BorderColor = newProfile.CalendarPickerWeeklyMarkerBorder;
			_monthCalendarAdv.Colors.WeekOfYear.BackColor = newProfile.CalendarPickerWeekOfYearBackground;
			_monthCalendarAdv.Colors.WeekOfYear.BackColor2 = newProfile.CalendarPickerWeekOfYearBackground;
			_monthCalendarAdv.Colors.WeekOfYear.TextColor = newProfile.CalendarPickerWeekOfYearForeground;
			_monthCalendarAdv.Colors.WeekOfYear.BorderColor = newProfile.CalendarPickerWeekOfYearBorder;
		}

		/// <summary>
		/// The setter is private and nothing in this class assigns it, so it keeps the default
		/// false.
		/// </summary>
		public bool IgnoreProfileChanges { get; private set; }

		#endregion
	}
}

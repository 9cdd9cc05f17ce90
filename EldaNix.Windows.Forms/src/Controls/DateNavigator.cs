using System;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;
using DevComponents.DotNetBar.Schedule;

namespace EldaNix.Windows.Forms.Controls
{
	public partial class DateNavigator : UserControl, IColorProfile
	{
		private CalendarView _calendarView;
		private string _dateFormat;

		#region EventHandlers
		/// <summary>
		/// Occurs when the date is changed.
		/// </summary>
		public event EventHandler<DateChangedEventArgs> DateChanged;
		#endregion

		#region Constructors
		public DateNavigator()
		{
			InitializeComponent();
			_dateFormat = string.Empty;
			// The first text is today's short date. After the first calendar change, the text
			// comes from _dateFormat instead.
			labelSelectedDate.Text = DateTime.Now.ToShortDateString();
		}
		/// <summary>
		/// Changes the colors used in this control.
		/// </summary>
		/// <param name="newProfile"></param>
		public void ColorProfileChanged(ColorProfile newProfile)
		{
			ColorProfile cp = newProfile;
			BackColor = cp.UnifiedDirBackground;
			ColorProfile.ApplyProfile(this, ref cp);
		}

		#endregion

		#region Functions

		private void CalendarViewOnDayViewDateChanged(object sender, DateChangeEventArgs dateChangeEventArgs)
		{
			labelSelectedDate.Text = dateChangeEventArgs.NewValue.ToString(_dateFormat);
			// This fires only in reply to the view's DayViewDateChanged. Previous and Next raise
			// it indirectly by setting DayViewDate.
			if (DateChanged != null)
				DateChanged.Invoke(this, new DateChangedEventArgs(dateChangeEventArgs.NewValue));
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets whether the control ignores external style/color changes.
		/// </summary>
		public bool IgnoreProfileChanges { get; private set; }

		/// <summary>
		/// Gets / sets the label of the current day.
		/// </summary>
		public string CurrentDayLabel { get; set; }

		/// <summary>
		/// Associates a CalendarView object with this control.
		/// </summary>
		public CalendarView CalendarView
		{
			get
			{
				return _calendarView;
			}
			set
			{
				// Unhooking the old view first stops it from updating this label. Assigning the
				// same view again does not subscribe it twice.
				if (_calendarView != null)
					_calendarView.DayViewDateChanged -= CalendarViewOnDayViewDateChanged;
				_calendarView = value;
				if (_calendarView != null)
					_calendarView.DayViewDateChanged += CalendarViewOnDayViewDateChanged;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs when the 'Previous' button is clicked by the user.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPreviousClicked(object sender, EventArgs e)
		{
			// Without an attached view the buttons do nothing. Each click moves exactly one day.
			if (CalendarView != null)
				CalendarView.DayViewDate = CalendarView.DayViewDate.AddDays(-1);
		}

		/// <summary>
		/// Occurs when the 'Next' button is clicked by the user.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnNextClicked(object sender, EventArgs e)
		{
			if (CalendarView != null)
				CalendarView.DayViewDate = CalendarView.DayViewDate.AddDays(1);
		}
		#endregion

		/// <summary>
		/// Provides data for the DateChanged event.
		/// </summary>
		public class DateChangedEventArgs : EventArgs
		{
			/// <summary>
			/// Gets/sets the date-time.
			/// </summary>
			public DateTime NewStartDate { get; set; }

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="newStartDate"></param>
			public DateChangedEventArgs(DateTime newStartDate)
			{
				NewStartDate = newStartDate;
			}
		}
	}
}

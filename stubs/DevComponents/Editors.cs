// Stand-in for DevComponents DotNetBar (DevComponents.Editors): IntegerInput, DateTimeInput and
// MonthCalendarAdv, each hosting the matching WinForms control.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.Editors
{
    public class IntegerInputColors
    {
        public Color Highlight { get; set; }
        public Color HighlightText { get; set; }
    }

    /// <summary>An integer spin box.</summary>
    public class IntegerInput : Control, ISupportInitialize
    {
        readonly NumericUpDown _box = new NumericUpDown { Dock = DockStyle.Fill, Minimum = int.MinValue, Maximum = int.MaxValue };

        public IntegerInput()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Controls.Add(_box);
            Size = new Size(80, _box.PreferredHeight);
        }

        public VisualStyle BackgroundStyle { get; } = new VisualStyle();
        public EditorButton ButtonFreeText { get; } = new EditorButton();
        public IntegerInputColors Colors { get; } = new IntegerInputColors();
        public eHorizontalAlignment InputHorizontalAlignment { get; set; }
        public int MinValue { get => (int)_box.Minimum; set { _box.Minimum = value; } }
        public int MaxValue { get => (int)_box.Maximum; set { _box.Maximum = value; } }
        public int Value
        {
            get => (int)_box.Value;
            set => _box.Value = Math.Max(_box.Minimum, Math.Min(_box.Maximum, value));
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); _box.Focus(); }
        void ISupportInitialize.BeginInit() => ((ISupportInitialize)_box).BeginInit();
        void ISupportInitialize.EndInit() => ((ISupportInitialize)_box).EndInit();
    }
}

namespace DevComponents.Editors.DateTimeAdv
{
    public class DateColors
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color TextColor { get; set; }
    }

    /// <summary>Colours of the parts of a month calendar.</summary>
    public class CalendarColors
    {
        public DateColors AnnualMarker { get; } = new DateColors();
        public DateColors Day { get; } = new DateColors();
        public DateColors DayLabel { get; } = new DateColors();
        public DateColors DayMarker { get; } = new DateColors();
        public DateColors MonthlyMarker { get; } = new DateColors();
        public DateColors Selection { get; } = new DateColors();
        public DateColors Today { get; } = new DateColors();
        public DateColors TrailingDay { get; } = new DateColors();
        public DateColors TrailingWeekend { get; } = new DateColors();
        public DateColors Weekend { get; } = new DateColors();
        public DateColors WeeklyMarker { get; } = new DateColors();
        public DateColors WeekOfYear { get; } = new DateColors();
    }

    /// <summary>A month calendar; DateSelected reports the picked date.</summary>
    public class MonthCalendarAdv : Control
    {
        readonly MonthCalendar _cal = new MonthCalendar { MaxSelectionCount = 1, Location = Point.Empty };

        public MonthCalendarAdv()
        {
            Controls.Add(_cal);
            Size = _cal.Size;
            _cal.DateSelected += (s, e) => DateSelected?.Invoke(this, e);
        }

        public VisualStyle BackgroundStyle { get; } = new VisualStyle();
        public VisualStyle CommandsBackgroundStyle { get; } = new VisualStyle();
        public VisualStyle NavigationBackgroundStyle { get; } = new VisualStyle();
        public CalendarColors Colors { get; } = new CalendarColors();
        public bool ClearButtonVisible { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }
        public bool YearSelectionEnabled { get; set; }
        public DayOfWeek[] WeeklyMarkedDays { get; set; }
        public event DateRangeEventHandler DateSelected;

        public DateTime[] AnnuallyMarkedDates { get => _cal.AnnuallyBoldedDates; set => _cal.AnnuallyBoldedDates = value; }
        public DateTime[] MarkedDates { get => _cal.BoldedDates; set => _cal.BoldedDates = value; }
        public DateTime[] MonthlyMarkedDates { get => _cal.MonthlyBoldedDates; set => _cal.MonthlyBoldedDates = value; }
        public DateTime MinDate { get => _cal.MinDate; set => _cal.MinDate = value; }
        public bool TodayButtonVisible { get => _cal.ShowToday; set => _cal.ShowToday = value; }
        public DateTime DisplayMonth { get => _cal.SelectionStart; set => _cal.SetDate(value < _cal.MinDate ? _cal.MinDate : value); }
        public DateTime SelectedDate => _cal.SelectionStart;
        public DayOfWeek FirstDayOfWeek
        {
            get => (DayOfWeek)(((int)_cal.FirstDayOfWeek + 1) % 7);
            set => _cal.FirstDayOfWeek = (Day)(((int)value + 6) % 7);
        }

        public override Size GetPreferredSize(Size proposedSize) => _cal.Size;

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (AutoSize && Size != _cal.Size) Size = _cal.Size;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            _cal.BackColor = Colors.Day.BackColor.IsEmpty ? BackColor : Colors.Day.BackColor;
            _cal.ForeColor = Colors.Day.TextColor.IsEmpty ? ForeColor : Colors.Day.TextColor;
            if (!NavigationBackgroundStyle.BackColor.IsEmpty) _cal.TitleBackColor = NavigationBackgroundStyle.BackColor;
            if (!Colors.DayLabel.TextColor.IsEmpty) _cal.TitleForeColor = Colors.DayLabel.TextColor;
            if (!Colors.TrailingDay.TextColor.IsEmpty) _cal.TrailingForeColor = Colors.TrailingDay.TextColor;
        }
    }

    /// <summary>A date and time box with a drop-down calendar.</summary>
    public class DateTimeInput : Control, ISupportInitialize
    {
        readonly DateTimePicker _picker = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Short };

        public DateTimeInput()
        {
            Controls.Add(_picker);
            Size = new Size(120, _picker.PreferredHeight);
        }

        public VisualStyle BackgroundStyle { get; } = new VisualStyle();
        public EditorButton ButtonDropDown { get; } = new EditorButton();
        public string CustomFormat { get; set; }
        public MonthCalendarAdv MonthCalendar { get; } = new MonthCalendarAdv();
        public DateTime Value
        {
            get => _picker.Value;
            set => _picker.Value = value < _picker.MinDate ? _picker.MinDate : value > _picker.MaxDate ? _picker.MaxDate : value;
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); _picker.Focus(); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

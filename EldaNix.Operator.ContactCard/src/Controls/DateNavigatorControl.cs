using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.ContactCard.Controls
{
    /// <summary>
    /// Previous / next arrows around a label of the current date. Each arrow moves CurrentDate by
    /// one unit of SelectedView (day, week, month or year) and raises SelectedDate.
    /// </summary>
    [DesignerCategory("Code")]
    public class DateNavigatorControl : UserControl
    {
        private readonly Button _buttonPrevious;
        private readonly Button _buttonNext;
        private readonly Label _labelDate;
        private DateTime _currentDate;
        private ViewSelection _selectedView;
        private string _weeklyPrefix;

        public event EventHandler<DateTimeEventArgs> SelectedDate;

        public DateNavigatorControl()
        {
            _buttonPrevious = CreateButton("buttonPrevious", "<", DockStyle.Left);
            _buttonNext = CreateButton("buttonNext", ">", DockStyle.Right);
            _labelDate = new Label { Name = "labelDate", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, AutoEllipsis = true };
            // Each arrow moves one unit of the current view, back (-1) or forward (+1).
            _buttonPrevious.Click += (sender, args) => Step(-1);
            _buttonNext.Click += (sender, args) => Step(1);
            Controls.Add(_labelDate);
            Controls.Add(_buttonPrevious);
            Controls.Add(_buttonNext);
            // Loads the week prefix before the label is first drawn.
            TranslateUi();
        }

        public ViewSelection SelectedView
        {
            get => _selectedView;
            // Setting SelectedView or CurrentDate only redraws the label. Only the arrows raise
            // SelectedDate.
            set
            {
                _selectedView = value;
                ApplyLabel();
            }
        }

        public DateTime CurrentDate
        {
            get => _currentDate;
            set
            {
                _currentDate = value;
                ApplyLabel();
            }
        }

        public Color BackgroundColor
        {
            get => BackColor;
            set
            {
                // An empty colour is ignored, so a profile without this colour keeps the current
                // one.
                if (value.IsEmpty) return;
                BackColor = value;
                _buttonPrevious.BackColor = _buttonNext.BackColor = value;
            }
        }

        public Color ForegroundColor
        {
            get => ForeColor;
            set
            {
                if (value.IsEmpty) return;
                ForeColor = value;
                _labelDate.ForeColor = _buttonPrevious.ForeColor = _buttonNext.ForeColor = value;
            }
        }

        public void TranslateUi()
        {
            var resources = new ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.ContactCard.ContactCard));
            _weeklyPrefix = resources.GetString("CalendarToolbar.WeeklyPrefix");
            ApplyLabel();
        }

        private void Step(int direction)
        {
            // The earliest and latest dates cannot move further.
            try
            {
                // An Add call throws before the assignment, so _currentDate stays unchanged. No
                // event is raised for a step that fails.
                switch (_selectedView)
                {
                    case ViewSelection.Week:
                        _currentDate = _currentDate.AddDays(7 * direction);
                        break;
                    case ViewSelection.Month:
                        // AddMonths clamps the day to the target month. For example, 31 January
                        // plus one month gives 28 or 29 February.
                        _currentDate = _currentDate.AddMonths(direction);
                        break;
                    case ViewSelection.Year:
                        _currentDate = _currentDate.AddYears(direction);
                        break;
                    default:
                        _currentDate = _currentDate.AddDays(direction);
                        break;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                return;
            }
            ApplyLabel();
            SelectedDate?.Invoke(this, new DateTimeEventArgs(_currentDate));
        }

        private void ApplyLabel()
        {
            var culture = CultureInfo.CurrentCulture;
            switch (_selectedView)
            {
                case ViewSelection.Week:
                    // The week number follows the current culture's week rule and first day of
                    // week, so it can differ between cultures for the same date.
                    var week = culture.Calendar.GetWeekOfYear(_currentDate, culture.DateTimeFormat.CalendarWeekRule, culture.DateTimeFormat.FirstDayOfWeek);
                    // Trim drops the leading space when the prefix is null or empty. For example,
                    // a null prefix turns " 5" into "5".
                    _labelDate.Text = $"{_weeklyPrefix} {week}".Trim();
                    break;
                case ViewSelection.Month:
                    // Shows only the month name, without the year.
                    _labelDate.Text = _currentDate.ToString("MMMM", culture);
                    break;
                case ViewSelection.Year:
                    _labelDate.Text = _currentDate.ToString("yyyy", culture);
                    break;
                default:
                    _labelDate.Text = _currentDate.ToString(culture.DateTimeFormat.ShortDatePattern, culture);
                    break;
            }
        }

        private static Button CreateButton(string name, string text, DockStyle dock)
        {
            var button = new Button
            {
                Name = name,
                Text = text,
                Dock = dock,
                Width = 24,
                FlatStyle = FlatStyle.Flat,
                AccessibleName = name,
                AccessibleRole = AccessibleRole.PushButton
            };
            button.FlatAppearance.BorderSize = 0;
            return button;
        }
    }
}

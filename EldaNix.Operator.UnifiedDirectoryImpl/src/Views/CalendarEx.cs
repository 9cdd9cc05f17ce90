/*
 * Hosts a DotNetBar CalendarView beneath a date navigator strip and a picker button. Date changes
 * from the navigator and from the picker dialog both surface through this control's own
 * DateChanged event, so consumers subscribe in one place. The navigator is bound to the calendar
 * view during designer setup, while the picker writes its chosen date directly to the view's day
 * date. Color profile changes recolor the view and, when the global renderer is an
 * Office2007Renderer, overwrite the time ruler entries of that renderer's shared color table.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Schedule;
using EldaNix.Operator.UnifiedDirectoryImpl.Properties;
using EldaNix.Windows.Forms.Controls;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.UnifiedDirectoryImpl.Views
{
    /// <summary>
    /// Extended DotNetbar calendar view control user-control.
    /// </summary>
    public class CalendarEx : UserControl, IColorProfile
    {
        private CalendarView _calendarView;
        private DateNavigator _dateNavigator;
        private Button buttonCalendarPicker;
        
        /// <summary>
        /// Instance calendar view.
        /// </summary>
        public CalendarView View { get; private set; }

        /// <summary>
        /// Occurs when the date is changed.
        /// </summary>
        public event EventHandler<DateNavigator.DateChangedEventArgs> DateChanged;

        private IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarEx"/> class.
        /// </summary>
        public CalendarEx()
        {
            InitializeComponent();

            // Assigned only after InitializeComponent, because the field is still null before the
            // designer code creates the view.
            View = _calendarView;

            // The subscription must follow InitializeComponent, since _dateNavigator is created
            // there.
            HandleDateNavigatorDateChanged();
        }

        private void HandleDateNavigatorDateChanged()
        {
            _dateNavigator.DateChanged += (sender, args) =>
            {
                // Navigator arguments are forwarded unchanged; only the sender is replaced with
                // this control.
                DateChanged?.Invoke(this, args);
            };
        }

        /// <summary>
        /// Applies the current (system) date time format.
        /// </summary>
        public void ApplyDateNavigatorDateFormat()
        {
            // Uses the calling thread's culture, so for en-US the pattern is "M/d/yyyy" and the
            // navigator label follows that format.
            var format = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
            ApplyDateNavigatorDateFormat(format);
        }

        /// <summary>
        /// Applies the date format.
        /// </summary>
        /// <param name="format">The singular datetime format provider string.</param>
        public void ApplyDateNavigatorDateFormat(string format)
        {
            if (_dateNavigator.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run this same method again, where
                // InvokeRequired is then false.
                _dateNavigator.Invoke((Action<string>)ApplyDateNavigatorDateFormat, format);
            }
            else
            {
                try
                {
                    // Any exception from tracing or from setting the label is discarded by the
                    // empty catch, and the call returns normally.
                    Trace.WriteLine("Setting datenav format to >" + format + "<");
                    // A null or empty format leaves the existing label in place, and an identical
                    // format skips the assignment.
                    if (string.IsNullOrEmpty(format) == false
                        && _dateNavigator.CurrentDayLabel != format)
                        _dateNavigator.CurrentDayLabel = format;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens a modal picker at the cursor, seeded with the view's current day, and applies the
        /// date only when the dialog returns OK.
        /// </summary>
        private void OnCalendarPickerClicked(object sender, EventArgs e)
        {
            using (var picker = new CalendarPicker())
            {
                picker.StartPosition = FormStartPosition.Manual;
                // Control.MousePosition is in screen coordinates, which matches a Manual start
                // position.
                picker.Location = Control.MousePosition;
                picker.SelectedDate = _calendarView.DayViewDate;
                picker.ColorProfileChanged(ColorProfile.ActiveProfile);

                if(picker.ShowDialog(this.buttonCalendarPicker) == DialogResult.OK)
                {
                    // The event fires before DayViewDate is updated, so handlers that read the
                    // view still see the previous date.
                    DateChanged?.Invoke(this, new DateNavigator.DateChangedEventArgs(picker.SelectedDate));
                    _calendarView.DayViewDate = picker.SelectedDate;
                }
            }
        }

        /// <summary>
        /// Recalculates the color table based on the colors in the new profile, coloring the calendar accordingly.
        /// </summary>
        /// <param name="newProfile">Full color profile</param>
        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ColorProfile profile = newProfile;
            // The profile is passed by ref to ApplyProfile, but the assignments below read their
            // colors from newProfile.
            ColorProfile.ApplyProfile(this, ref profile);

            this._calendarView.TimeIndicator.IndicatorColor.Colors = new Color[] { newProfile.CalendarTimeLineBackground };
            this._calendarView.TimeIndicator.BorderColor = newProfile.CalendarTimeLineBottomBorder;

            this._calendarView.BackColor = newProfile.CalendarBackground;
            this._calendarView.ForeColor = newProfile.CalendarForeground;

            // The color table belongs to the global renderer, so these ruler colors apply to
            // everything that renderer draws, not just this control.
            if (DevComponents.DotNetBar.Rendering.GlobalManager.Renderer is DevComponents.DotNetBar.Rendering.Office2007Renderer renderer)
            {
                DevComponents.DotNetBar.Rendering.Office2007ColorTable colorView = renderer.ColorTable;
                // Slots are filled out of index order: 0 background, 2 border, 1 foreground, 4
                // indicator, 5 indicator border, 3 tick border.
                colorView.CalendarView.TimeRulerColors[0] = new ColorDef(newProfile.CalendarRulerBackground);
                colorView.CalendarView.TimeRulerColors[2] = new ColorDef(newProfile.CalendarRulerBorder);
                colorView.CalendarView.TimeRulerColors[1] = new ColorDef(newProfile.CalendarRulerForeground);
                colorView.CalendarView.TimeRulerColors[4] = new ColorDef(newProfile.CalendarRulerIndicator);
                colorView.CalendarView.TimeRulerColors[5] = new ColorDef(newProfile.CalendarRulerIndicatorBorder);
                colorView.CalendarView.TimeRulerColors[3] = new ColorDef(newProfile.CalendarRulerTickBorder);
            }

        }

        /// <inheritdoc />
        public bool IgnoreProfileChanges { get;  private set; } 

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on an explicit dispose; the base call
            // disposes the child controls.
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
            this._calendarView = new DevComponents.DotNetBar.Schedule.CalendarView();
            this.buttonCalendarPicker = new System.Windows.Forms.Button();
            this._dateNavigator = new EldaNix.Windows.Forms.Controls.DateNavigator();
            this.SuspendLayout();

            this._calendarView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._calendarView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this._calendarView.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._calendarView.ContainerControlProcessDialogKey = true;
            this._calendarView.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this._calendarView.Location = new System.Drawing.Point(0, 38);
            this._calendarView.Size = new System.Drawing.Size(400, 762);
            this._calendarView.MultiUserTabHeight = 19;
            this._calendarView.Name = "_calendarView";
            this._calendarView.TabIndex = 1;
            this._calendarView.Text = "calendarView1";
            this._calendarView.TimeIndicator.BorderColor = System.Drawing.Color.Empty;
            this._calendarView.TimeIndicator.Tag = null;
            this._calendarView.TimeSlotDuration = 30;

            this.buttonCalendarPicker.FlatStyle = FlatStyle.Flat;
            this.buttonCalendarPicker.Image = Resources.Calendar;
            this.buttonCalendarPicker.Location = new System.Drawing.Point(4, 6);
            this.buttonCalendarPicker.Name = "buttonCalendarPicker";
            this.buttonCalendarPicker.Size = new System.Drawing.Size(23, 23);
            this.buttonCalendarPicker.TabIndex = 5;
            this.buttonCalendarPicker.UseVisualStyleBackColor = true;
            this.buttonCalendarPicker.Click += OnCalendarPickerClicked;

            this._dateNavigator.AccessibleDescription = "Date navigator";
            this._dateNavigator.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this._dateNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._dateNavigator.CalendarView = this._calendarView;
            this._dateNavigator.CurrentDayLabel = null;
            this._dateNavigator.Location = new System.Drawing.Point(33, 3);
            this._dateNavigator.Name = "_dateNavigator";
            this._dateNavigator.Size = new System.Drawing.Size(363, 29);
            this._dateNavigator.TabIndex = 4;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.Name = "CalendarEx";
            this.Size = new System.Drawing.Size(400, 800);
            this.MaximumSize = new System.Drawing.Size(400, 1000);
            this.MinimumSize = new System.Drawing.Size(60, 0);
            this.Controls.Add(this.buttonCalendarPicker);
            this.Controls.Add(this._dateNavigator);
            this.Controls.Add(this._calendarView);

            this.ResumeLayout(false);
        }

        #endregion
    }
}

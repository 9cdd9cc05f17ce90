/*
 * Drives a calendar view for one contact at a time. It turns the stored day, week or month view
 * and a date into a day range and asks an ICalendarManager for items asynchronously. On the
 * completion event it converts each item into a locked Appointment with colors, a display template
 * and a sized tooltip. View events and RequestCalendarItems(string) share _selectedView,
 * _selectedDate and _userIdentifier, and a pending flag keeps only one request in flight. Absence
 * lists and presence status skip the request and become appointments directly. UserSettings must
 * be assigned before Init runs or the view raises a view change, because both read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.Schedule.Model;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.ContactCard.Properties;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Interface;
using EldaNix.Presence.Base.Model;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Presenters
{
    public class CalendarPresenter : IDetailsPresenter
    {
        /// <summary>
        /// Alpha byte put in front of every color ToCategoryColor builds; it appears as C8 in the
        /// string.
        /// </summary>
        private const byte AlphaValue = 200;
        private readonly ICalendarView _calendarView;
        private readonly ICalendarManager _calendarManager;
        /// <summary>
        /// Contact whose items are requested. While it is empty, view events are ignored. Each
        /// completed response overwrites it.
        /// </summary>
        private string _userIdentifier;
        private ViewSelection _selectedView;
        private DateTime _selectedDate;
        /// <summary>
        /// Set when a request is sent and cleared in OnCalendarItemsComplete. While it is set,
        /// further requests are dropped, not queued.
        /// </summary>
        private bool _requestPending;
        private IUserSettings _userSettings;
        private SuperTooltip _toolTip;

        public event EventHandler<GenericInfoEventArgs> Log;

        /// <summary>
        /// Subscribes to the manager's completion event and the view's date and view events, and
        /// builds the one shared tooltip component.
        /// </summary>
        public CalendarPresenter(ICalendarManager calendarManager, ICalendarView calendarView, IMachineSettingsEx machineSettings)
        {
            _calendarManager = calendarManager;
            _calendarManager.RequestCalendarItemsComplete += OnCalendarItemsComplete;
            _calendarView = calendarView;
            _calendarView.SelectedDate += OnSelectedDateChanged;
            _calendarView.SelectedView += OnSelectedView;
            MachineSettings = machineSettings;
            _userIdentifier = string.Empty;
            UserIdentifiers = new List<string>();
            SetupToolTips();
        }

        /// <summary>
        /// Stores the view and the date the view supplies, writes the view into UserSettings, which
        /// must already be assigned, and requests items again. It does nothing without a presence
        /// service host or a current identifier.
        /// </summary>
        private void OnSelectedView(object sender, SelectedViewEventArgs e)
        {
            if (string.IsNullOrEmpty(MachineSettings?.PresenceServiceHost)) return;
            if (string.IsNullOrEmpty(_userIdentifier)) return;
            _selectedDate = e.SelectedDate;
            _selectedView = e.SelectedView;
            OnLog("Selected view set to {0}", _selectedView);
            OnLog("Selected date set to {0}", _selectedDate);
            UserSettings.CalendarView = e.SelectedView;
            RequestCalendarItems();
        }

        private void OnSelectedDateChanged(object sender, DateTimeEventArgs e)
        {
            if (string.IsNullOrEmpty(MachineSettings?.PresenceServiceHost)) return;
            if (string.IsNullOrEmpty(_userIdentifier)) return;
            _selectedDate = e.SelectedDate;
            OnLog("Selected date set to {0}", _selectedDate);
            RequestCalendarItems();
        }

        /// <summary>
        /// Resets the date to the start of the current period for the stored view before
        /// requesting, instead of keeping the date the view last showed. For any other view value
        /// the previous date stays.
        /// </summary>
        public void RequestCalendarItems(string identifier)
        {
            switch (_selectedView)
            {
                case ViewSelection.Day:
                    _selectedDate = DateTime.Today;
                    break;
                case ViewSelection.Week:
                    _selectedDate = GetFirstDayOfWeek();
                    break;
                case ViewSelection.Month:
                    _selectedDate = GetFirstDayOfMonth();
                    break;
            }
            _userIdentifier = identifier;
            RequestCalendarItems();
        }

        private DateTime GetFirstDayOfWeek()
        {
            var now = DateTime.Today;
            var cultureDayOfWeek = CultureInfo.CurrentCulture.Calendar.GetDayOfWeek(now);
            var firstDay = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            // Number of days back to the culture's first day of week, kept in 0..6 by adding 7
            // before the modulo. Example: Wednesday (3) with Monday (1) first gives (3-1+7)%7 = 2;
            // with Saturday (6) first it gives 4.
            var offset = ((int)cultureDayOfWeek - (int)firstDay + 7) % 7;

            return now.AddDays(-offset);
        }

        /// <summary>
        /// Start of the month grid: the 1st of this month, moved back to the culture's first day of
        /// week, so it can fall in the previous month. Example: a month starting on Thursday with
        /// Monday first gives an offset of 3, which is the Monday before.
        /// </summary>
        private DateTime GetFirstDayOfMonth()
        {
            var now = DateTime.Today;
            var date = new DateTime(now.Year, now.Month, 1);
            var cultureDayOfWeek = CultureInfo.CurrentCulture.Calendar.GetDayOfWeek(date);
            var firstDay = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            var offset = ((int)cultureDayOfWeek - (int)firstDay + 7) % 7;

            return date.AddDays(-offset);
        }

        /// <summary>
        /// The range is 1 day for day view and for any other value, 7 for week view and 42 for
        /// month view, counted from _selectedDate. A call made while a response is outstanding is
        /// only logged, and nothing sends it later.
        /// </summary>
        private void RequestCalendarItems()
        {
            var totalDays = 1;
            switch (_selectedView)
            {
                case ViewSelection.Week:
                    totalDays = 7;
                    break;
                case ViewSelection.Month:
                    // Six weeks from the grid start, covering every row a month grid can need.
                    totalDays = 42;
                    break;
            }
            if (_requestPending)
            {
                OnLog("Calendar item response pending, request ignored...");
                return;
            }
            _requestPending = true;
            _calendarManager.RequestCalendarItemsAsync(_userIdentifier, _selectedDate, totalDays);
        }

        /// <summary>
        /// Also copies the saved view into _selectedView, so the range of the next request matches
        /// the saved view.
        /// </summary>
        public IUserSettings UserSettings
        {
            set
            {
                _userSettings = value;
                _selectedView = _userSettings.CalendarView;
            }
            get => _userSettings;
        }

        /// <summary>
        /// Reads the view from UserSettings, so those must be set first.
        /// </summary>
        public void Init(bool hasAdminRights)
        {
            _calendarView.Init(_userSettings.CalendarView);
            ScrollCalendarToTime(DateTime.Now.AddHours(-1));
        }

        private void ScrollCalendarToTime(DateTime time)
        {
            _calendarView.ScrollToTime(time);
        }

        /// <summary>
        /// Clears the pending flag and takes the identifier from the response before any check, so
        /// a failed or rejected response still frees the next request. Items are applied only on
        /// success and only when the identifier is still in UserIdentifiers; otherwise the view
        /// keeps what it showed.
        /// </summary>
        private void OnCalendarItemsComplete(object sender, CalendarItemResponseEventArgs e)
        {
            _userIdentifier = e.Response.Request.Identifier;
            _requestPending = false;
            if (!e.Response.Success)
            {
                OnLog("OnCalendarItemsComplete():: No items retrieved for {0}", e.Response.Request.Identifier);
                return;
            }
            if (!UserIdentifiers.Contains(e.Response.Request.Identifier))
            {
                OnLog("OnCalendarItemsComplete():: Invalid: Cannot find {0} in details", e.Response.Request.Identifier);
                return;
            }
            OnLog("OnCalendarItemsComplete():: Applying calendar details for :{0}", e.Response.Request.Identifier);
            ApplyCalendarDetails(e.Response);
        }

        /// <summary>
        /// Replaces all appointments, skips tentative items, and scrolls to one hour before the
        /// earliest start. The search starts at now and compares only the Hour field. Example: at
        /// 14:30, items at 11:00 and 09:15 give 09:15, so the view scrolls to 08:15. A start in
        /// hour 0 is scrolled to as it is.
        /// </summary>
        private void ApplyCalendarDetails(ICalendarItemsResponse calendarItemsResponse)
        {
            try
            {
                _calendarView.ClearAppointments();
                var earliestCalendarItemStartTime = DateTime.Now;
                foreach (var calendarItem in calendarItemsResponse.CalendarItems)
                {
                    if (calendarItem.LegacyFreeBusyType == ItemLegacyFreeBusyStatus.Tentative) continue;
                    if (calendarItem.StartTime.Hour < earliestCalendarItemStartTime.Hour)
                    {
                        earliestCalendarItemStartTime = calendarItem.StartTime;
                    }
                    var appointment = ToAppointment(calendarItem);
                    ApplyCalendarItemTemplate(ref appointment);
                    _calendarView.AddAppointment(appointment);
                    // Runs after AddAppointment because it looks up the appointment's visual in
                    // the view; if no visual is found, no tooltip is set.
                    ApplyToolTip(appointment);
                }
                ScrollCalendarToTime((earliestCalendarItemStartTime.Hour > 0) ? earliestCalendarItemStartTime.AddHours(-1) : earliestCalendarItemStartTime);
            }
            catch
            {
            }
        }

        private void SetupToolTips()
        {
            _toolTip = new SuperTooltip
            {
                LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY",
                ShowTooltipImmediately = false,
                HoverDelayMultiplier = 1,
                IgnoreFormActiveState = true,
                TooltipDuration = 0,
                PositionBelowControl = false,
                DefaultTooltipSettings =
                {
                    Color = eTooltipColor.PaleBlue,
                    HeaderVisible = true,
                    FooterVisible = true
                },
                DefaultFont = ColorProfile.ActiveProfile.DefaultFont
            };
            // The width is the largest of the measured header, body and footer widths plus a
            // margin of 20; the body and footer widths also get twice the body image width.
            // Example: header 100, body 150, footer 80 and image 16 give max(120, 202, 132) = 202.
            // BodyImage must be set, which ApplyToolTip does.
            _toolTip.BeforeTooltipDisplay += (sender, args) =>
            {
                var margin = 20;
                var tipImageWith = (args.TooltipInfo.BodyImage.Width * 2);
                var headerSize = TextRenderer.MeasureText(args.TooltipInfo.HeaderText, _toolTip.DefaultFont);
                var bodySize = TextRenderer.MeasureText(args.TooltipInfo.BodyText, _toolTip.DefaultFont);
                var footerSize = TextRenderer.MeasureText(args.TooltipInfo.FooterText, _toolTip.DefaultFont);

                Size size = new Size(
                    Math.Max(headerSize.Width + margin, Math.Max(bodySize.Width + tipImageWith + margin, footerSize.Width + tipImageWith + margin)),
                    headerSize.Height + bodySize.Height + footerSize.Height + tipImageWith + margin
                    );

                args.TooltipInfo.CustomSize = size;
            };
        }

        /// <summary>
        /// When the visual already has a tooltip, only its three texts are replaced, so loading
        /// again does not register a second one.
        /// </summary>
        private void ApplyToolTip(Appointment appointment)
        {
            var tip = new SuperTooltipInfo
            {
                HeaderVisible = _toolTip.DefaultTooltipSettings.HeaderVisible,
                FooterVisible = _toolTip.DefaultTooltipSettings.FooterVisible,
                Color = _toolTip.DefaultTooltipSettings.Color,
                BodyText = FormatDatesForToolTip(appointment),
                HeaderText = appointment.Subject,
                FooterText = appointment.Description,
                BodyImage = Resources.Time_Tooltip,
                FooterImage = Resources.Location_Tooltip
            };
            // Subjects are blank in month view, so the tooltip takes the raw item's subject and
            // location instead, masked by sensitivity as in the other views.
            if (string.IsNullOrEmpty(appointment.Subject))
            {
                if (appointment.Tag is ICalendarItemBase)
                {

                    var item = (ICalendarItemBase)appointment.Tag;
                    tip.HeaderText = ApplyCalendarSecretString(item, ToHtml(item.Subject ?? string.Empty), true);
                    tip.FooterText = ApplyCalendarSecretString(item, ToHtml(item.Location ?? string.Empty), false);
                }
            }
            var appointmentView = _calendarView.GetAppointmentView(appointment);
            if (appointmentView == null) return;
            var existing = _toolTip.GetSuperTooltip(appointmentView);
            if (existing == null)
            {
                _toolTip.SetSuperTooltip(appointmentView, tip);
                return;
            }
            existing.FooterText = tip.FooterText;
            existing.HeaderText = tip.HeaderText;
            existing.BodyText = tip.BodyText;
        }

        /// <summary>
        /// A same-day appointment shows its short start and end times joined by a dash. Otherwise
        /// each end shows its long date and short time, with a &lt;br /&gt; between them.
        /// </summary>
        private string FormatDatesForToolTip(Appointment appointment)
        {
            var dateFormat = CultureInfo.CurrentUICulture.DateTimeFormat;
            if (appointment.StartTime.Date.Equals(appointment.EndTime.Date))
            {
                return string.Format("{0}-{1}", appointment.StartTime.ToString(dateFormat.ShortTimePattern),
                    appointment.EndTime.ToString(dateFormat.ShortTimePattern));
            }
            return string.Format("{0} {1}<br />{2} {3}",
                appointment.StartTime.ToString(dateFormat.LongDatePattern),
                appointment.StartTime.ToString(dateFormat.ShortTimePattern),
                appointment.EndTime.ToString(dateFormat.LongDatePattern),
                appointment.EndTime.ToString(dateFormat.ShortTimePattern));
        }

        /// <summary>
        /// Escapes &amp; first, so the ampersands of the &amp;gt; and &amp;lt; entities added next
        /// are not escaped again. Example: a&lt;b&amp;c becomes a&amp;lt;b&amp;amp;c.
        /// </summary>
        private static string ToHtml(string content)
        {
            return content.Replace("&", "&amp;").Replace(">", "&gt;").Replace("<", "&lt;");
        }

        /// <summary>
        /// For Personal, Private and Secret items, a non-empty subject becomes *** and a non-empty
        /// location becomes empty. Empty input and any other sensitivity pass through unchanged.
        /// </summary>
        private static string ApplyCalendarSecretString(ICalendarItemBase calendarItem, string originalValue, bool isSubject)
        {
            switch (calendarItem.Sensitivity)
            {
                case ItemSensitivity.Personal:
                case ItemSensitivity.Private:
                case ItemSensitivity.Secret:
                    return string.IsNullOrEmpty(originalValue) ? originalValue : isSubject ? "***" : string.Empty;
            }
            return originalValue;
        }

        private static string GetTimerMarker(ItemLegacyFreeBusyStatus legacyFreeBusyType)
        {
            switch (legacyFreeBusyType)
            {
                case ItemLegacyFreeBusyStatus.Busy:
                    return ToCategoryColor(ColorProfile.ActiveProfile.CalendarAppointmentTimeMarkerBusy);
                case ItemLegacyFreeBusyStatus.Free:
                    return ToCategoryColor(ColorProfile.ActiveProfile.CalendarAppointmentTimeMarkerFree);
                case ItemLegacyFreeBusyStatus.OutOfOffice:
                    return ToCategoryColor(ColorProfile.ActiveProfile.CalendarAppointmentTimeMarkerOutOfOffice);
                case ItemLegacyFreeBusyStatus.Tentative:
                    return Appointment.TimerMarkerTentative;
                default:
                    return Appointment.TimerMarkerDefault;
            }
        }

        private void ApplyCalendarItemTemplate(ref Appointment appointment)
        {
            const string displayedField = "<strong>[Subject]</strong>";
            const string description = "<br />[Description]";

            appointment.DisplayTemplate = (appointment.IsMultiDayOrAllDayEvent ?
                displayedField :
                displayedField + description);
        }

        public void SearchInvoked()
        {
        }

        /// <summary>
        /// Empties the identifier list in place, so every holder of this list instance sees it
        /// empty. It also drops the current identifier, so view events are ignored until the next
        /// RequestCalendarItems(string).
        /// </summary>
        public void Clear()
        {
            UserIdentifiers.Clear();
            _userIdentifier = string.Empty;
            _calendarView.Clear();
        }

        public void UpdateAbsenceState()
        {
        }

        public List<string> UserIdentifiers { get; set; }

        public IMachineSettingsEx MachineSettings { get; set; }

        public bool DialSelected()
        {
            return false;
        }

        public bool DialSelected(WellKnownSearchType phoneType)
        {
            return false;
        }

        public IResultItem GetSelectedResultItem()
        {
            return null;
        }

        /// <summary>
        /// Adds the status as one appointment without clearing the view. It scrolls only when a
        /// start time later than DateTime.MinValue is set.
        /// </summary>
        public void ApplyPresence(IContactCardDetails details)
        {
            if (!details.PresenceDefined || details.Presence?.Status?.CalendarStatus == null) return;
            var status = ToAppointment(details.Presence.Status.CalendarStatus);
            _calendarView.AddAppointment(status);
            if (status.StartTime > DateTime.MinValue) { ScrollCalendarToTime(status.StartTime.AddHours(-1)); }
        }

        /// <summary>
        /// Replaces all appointments with the absence items. The scroll target is the From of the
        /// first item, in list order, that converts. An item whose conversion or adding throws is
        /// left out, and the loop goes on.
        /// </summary>
        public void ApplyAbsenceList(IContactCardDetails details)
        {
            Trace.WriteLine("CalendarPresenter: ApplyAbsenceList()");
            var earliestAbsenceStartTime = DateTime.Now;
            var itemAdded = false;
            _calendarView.ClearAppointments();
            foreach (var item in details.AbsenceItems)
            {
                try
                {
                    var appointment = ToAppointment(item);
                    if (!itemAdded)
                    {
                        earliestAbsenceStartTime = item.From;
                        itemAdded = true;
                    }
                    Trace.WriteLine("CalendarPresenter: Adding appointment: ", item.Subject);
                    _calendarView.AddAppointment(appointment);
                }
                catch
                {
                }
            }
            if (itemAdded) { ScrollCalendarToTime(earliestAbsenceStartTime.AddHours(-1)); }
        }

        /// <summary>
        /// Expired when To is at or before now, upcoming when From is after now, active otherwise.
        /// Example: From 09:00 and To 17:00, checked at 12:00, is active. Without detail view
        /// colors it returns an empty string.
        /// </summary>
        private string GetAbsenceColor(IAbsenceListItem item)
        {
            if (item?.DetailView?.ItemA == null) return string.Empty;
            var now = DateTime.Now;
            if (item.To.CompareTo(now) <= 0)
            {
                return ToCategoryColor(item.DetailView.ItemA.ExpiredForeColor);
            }
            if (item.From.CompareTo(now) > 0)
            {
                return ToCategoryColor(item.DetailView.ItemA.UpcomingForeColor);
            }
            return ToCategoryColor(item.DetailView.ItemA.ActiveForeColor);
        }

        public void PreRenderCalendar()
        {
            ScrollCalendarToTime(DateTime.Now);
        }

        /// <summary>
        /// Builds the color as #AARRGGBB with the fixed alpha; Color.Red gives #C8FF0000.
        /// </summary>
        private static string ToCategoryColor(Color color)
        {
            return $"#{AlphaValue:X2}{color.R:X2}{color.G:X2}{color.B:X2}";
        }

        private Appointment ToAppointment(CalendarStatus calendarStatus)
        {
            return new Appointment
            {
                Locked = true,
                Description = calendarStatus.Description,
                StartTime = calendarStatus.Starts,
                EndTime = calendarStatus.Ends,
                Subject = calendarStatus.Subject,
                TimeMarkedAs = Appointment.TimerMarkerDefault,
                CategoryColor = ToCategoryColor(ColorProfile.ActiveProfile.AbsenceActiveForeColor)
            };
        }

        private Appointment ToAppointment(IAbsenceListItem item)
        {
            // Clears the caller's item Description in place when it equals the Subject, so the
            // text is not shown twice.
            if (item.Subject != null && item.Subject.Equals(item.Description)) { item.Description = string.Empty; }
            return new Appointment
            {
                Locked = true,
                StartTime = item.From,
                EndTime = item.To,
                Subject = _selectedView == ViewSelection.Month ? string.Empty : ToHtml(item.Subject ?? string.Empty),
                Description = _selectedView == ViewSelection.Month ? string.Empty : ToHtml(item.Description ?? string.Empty),
                TimeMarkedAs = Appointment.TimerMarkerDefault,
                CategoryColor = GetAbsenceColor(item)
            };
        }

        /// <summary>
        /// Keeps the source item in Tag so ApplyToolTip can restore the subject and location that
        /// month view leaves blank. The location is stored as Description, escaped first and then
        /// masked.
        /// </summary>
        private Appointment ToAppointment(ICalendarItemBase item)
        {
            return new Appointment
            {
                Tag = item,
                Locked = true,
                StartTime = item.StartTime,
                EndTime = item.EndTime,
                Subject = _selectedView == ViewSelection.Month ? string.Empty : ApplyCalendarSecretString(item, ToHtml(item.Subject ?? string.Empty), true),
                Description = _selectedView == ViewSelection.Month ? string.Empty : ApplyCalendarSecretString(item, ToHtml(item.Location ?? string.Empty), false),
                CategoryColor = Appointment.CategoryDefault,
                TimeMarkedAs = GetTimerMarker(item.LegacyFreeBusyType)
            };
        }

        private void OnLog(string format, params object[] args)
        {
            Log?.Invoke(this, new GenericInfoEventArgs("CalendarPresenter: " + format, args));
        }

        public void TranslateUi()
        {
            _calendarView.TranslateUi();
        }

        public void ApplyApplicationFont(Font font)
        {
            // not applicable!
        }
    }
}

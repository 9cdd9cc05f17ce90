/*
 * Declares a colour-profiled schedule view on DotNetBar's schedule control. Callers set it up with
 * Init, refill it through ClearAppointments and AddAppointment, and learn of the user's choices
 * through the SelectedDate and SelectedView events.
 */
using System;
using DevComponents.DotNetBar.Schedule;
using DevComponents.Schedule.Model;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface ICalendarView : IColorProfile
    {
        event EventHandler<DateTimeEventArgs> SelectedDate;

        event EventHandler<SelectedViewEventArgs> SelectedView;

        void Clear();

        void ScrollToTime(DateTime time);

        void Init(ViewSelection selection);

        void ClearAppointments();

        void AddAppointment(Appointment appointment);

        void TranslateUi();

        AppointmentView GetAppointmentView(Appointment appointment);
    }
}

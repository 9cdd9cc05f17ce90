/*
 * Details view contract that adds calendar support to IView through a flag, a show call, a
 * settable view date and a date-changed event, plus address text, an image, a panel for items and
 * a DevComponents CalendarModel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.Schedule.Model;
using static EldaNix.Windows.Forms.Controls.DateNavigator;

namespace EldaNix.Operator.UnifiedDirectory.Presenters
{
    public interface IDetailsView : IView
    {
        event EventHandler<DateChangedEventArgs> CalendarDateChanged;
        
        bool HasCalendar { get; set; }
        
        void ShowCalendar();

        void SetCalendarViewDate(DateTime date);

        string Address { get; set; }

        Image Image { get; set; }

        Panel ItemsContainer { get; }

        CalendarModel Calendar { get; }
    }
}

/*
 * Draws a custom tooltip for an item. It shows a title, then either one row per device with a
 * coloured presence dot or a single legacy text line, and, when an unexpired appointment exists, a
 * calendar block below. ApplyDevices loads the devices and picks the appointment. GetSize measures
 * the same pieces that OnDraw paints, so the popup fits the drawing. The status-to-colour maps are
 * built once from the colour profile that is active at construction. ColorProfileChanged later
 * updates only the text, background and sidebar colours.
 */
namespace EldaNix.PresenceHandler
{
 using EldaNix.Presence.Base.Enums;
 using EldaNix.Presence.Base.Model;
 using System;
 using System.Collections.Generic;
 using System.ComponentModel;
 using System.Drawing;
 using System.Linq;
 using System.Text;
 using System.Windows.Forms;
 using EldaNix.Windows.Forms.Rendering;


 public class ItemToolTip : ToolTip
 {
  /// <summary>
  /// Diameter of each presence dot, which is also the width reserved for it in every device row.
  /// </summary>
  private const    int PresenceAreaSize = 14;

  /// <summary>
  /// Status-to-colour maps for the presence dots. Color.Empty means no dot is drawn.
  /// </summary>
  private Dictionary<TelStatus, Color> _telColors;
  private Dictionary<DataStatus, Color> _dataColors;
  private Dictionary<ForwardStatus, Color> _fwdColors;

  /// <summary>
  /// Devices shown in the tooltip. ApplyDevices replaces them and Clear empties them.
  /// </summary>
  private readonly List<StatusData> _devices;

  public Color SidebarBackColor              { get; set; }
  public Color CalendarSidebarBackColor      { get; set; }
  public Color CalendarBackColor             { get; set; }
  public bool  ShowPresenceBar               { get; set; }
  public bool  ShowCalendarInfo              { get; set; }
  public bool  ShowLegacyDeviceInfo          { get; set; }
  /// <summary>
  /// Text drawn in place of the device rows when ShowLegacyDeviceInfo is set.
  /// </summary>
  public string LegacyPresenceInfo           { get; set; }

  public string Title                        { get; set; }
  public Font TitleFont                      { get; set; }
  public Font StandardFont                   { get; set; }
  public int  SideBarWidth                   { get; set; }
  public int  Margin                         { get; set; }
  public Size MinimumSize                    { get; set; }
  public AppointmentInfo Appointment         { get; set; }
  public ComponentResourceManager Resources  { get; set; }
  /// <summary>
  /// Resolution of the screen the tooltip shows on, in dots per inch; set when it pops up.
  /// </summary>
  public int Ppi                             { get; set; }

  public ItemToolTip() : base()
  {
   _devices = new List<StatusData>();

   // SetupToolTip turns on OwnerDraw and hooks Draw, so all painting goes through OnDraw.
   SetupToolTip();
  }

  /// <summary>
  /// Resets the content for reuse. Appointment, fonts and colours are kept, but with
  /// ShowCalendarInfo false the appointment is neither measured nor drawn.
  /// </summary>
  public void Clear()
  {
   _devices.Clear();
   Title            = string.Empty;
   ShowPresenceBar  = false;
   ShowCalendarInfo = false;
   ShowLegacyDeviceInfo = false;
  }

  public Size GetSize()
  {
   return CalculateSize();
  }

  /// <summary>
  /// Width is the widest of the title, device, legacy and appointment lines, plus sidebar, dot area
  /// and margins. Height is the sum of the sections. Example: title 100x20, two devices whose
  /// widest name is 80x15, Margin 8, SideBarWidth 20: info height = 2*15 + 2*8 = 46; width = 100 +
  /// 20 + 14 + 16 = 150; height = 20 + 46 + 8 + 8 = 82; the minimum of 150x50 leaves 150x82.
  /// </summary>
  private Size CalculateSize()
  {
   var textFlags = TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix;

   var sizeNeeded = Size.Empty;
   var titleSize  = TextRenderer.MeasureText(Title, TitleFont, Size.Empty, textFlags);

   var infoSize   = Size.Empty;

   // Not display empty rectangle if there are no devices
   if (_devices.Any() && !ShowLegacyDeviceInfo)
   {
     // Calculate the longest device line. Longest device name <=> longest rectangle
     foreach (var device in _devices)
     {
       // The widest name also sets the row height used for every row, since the whole measured
       // size is kept.
       var devSize = TextRenderer.MeasureText(device.Identifier, StandardFont, Size.Empty, textFlags);
       if (devSize.Width > infoSize.Width)
         infoSize = devSize;
     }

     // Add all Devices that are in display
     infoSize.Height = (_devices.Count * infoSize.Height) + (_devices.Count * Margin);
   }

   sizeNeeded.Width = Math.Max(titleSize.Width, infoSize.Width) + SideBarWidth + PresenceAreaSize + (Margin * 2);
   sizeNeeded.Height = titleSize.Height + infoSize.Height + Margin;

   // The legacy line goes below the title and may widen the tooltip.
   if (ShowLegacyDeviceInfo)
   {
     var cSize         = TextRenderer.MeasureText(LegacyPresenceInfo, StandardFont, Size.Empty, textFlags);
     sizeNeeded.Height += cSize.Height + Margin;
     sizeNeeded.Width  = Math.Max(sizeNeeded.Width, cSize.Width + SideBarWidth + PresenceAreaSize + (Margin * 2));
   }

   // Add appointment info
   if (ShowCalendarInfo && ValidateAppointment())
   {
     var subjectSize = TextRenderer.MeasureText(Appointment.Subject, TitleFont, Size.Empty, textFlags);
     var apptSize    = TextRenderer.MeasureText(FormatAppointmentDates(), StandardFont, Size.Empty, textFlags);
     var bodySize    = TextRenderer.MeasureText(Appointment.Body, StandardFont, Size.Empty, textFlags);
     sizeNeeded.Height += subjectSize.Height + apptSize.Height + bodySize.Height + (Margin * 2);
     // Appointment lines are drawn right of the sidebar only, so PresenceAreaSize is not added
     // here.
     sizeNeeded.Width   = Math.Max(sizeNeeded.Width, Math.Max((apptSize.Width + SideBarWidth + (Margin * 2)),
                                                              Math.Max(subjectSize.Width + SideBarWidth + (Margin * 2),
                                                                        bodySize.Width + SideBarWidth + (Margin * 2))));
   }

   // Bottom margin.
   sizeNeeded.Height += Margin;

   // Make sure it complies with minimum size
   sizeNeeded.Height = Math.Max(sizeNeeded.Height, MinimumSize.Height);
   sizeNeeded.Width  = Math.Max(sizeNeeded.Width, MinimumSize.Width);

   return sizeNeeded;
  }

  /// <summary>
  /// False when no appointment is set or it has already ended. An EndTime equal to now still counts
  /// as valid.
  /// </summary>
  private bool ValidateAppointment()
  {
   var apptError = (Appointment == null);

   if (apptError)
     return false;

   return Appointment.EndTime.CompareTo(DateTime.Now) >= 0;
  }

  /// <summary>
  /// Fixes the tooltip's behaviour and layout constants, then builds the colour maps. OwnerDraw
  /// must be true for the Draw handler to run.
  /// </summary>
  private void SetupToolTip()
  {
   AutoPopDelay     = 15000;
   AutomaticDelay   = 15000;
   InitialDelay     = 1;
   IsBalloon        = false;
   ReshowDelay      = 1;
   OwnerDraw        = true;
   ShowAlways       = true;
   StripAmpersands  = true;
   ToolTipTitle     = string.Empty;
   UseAnimation     = true;
   UseFading        = true;
   Title            = string.Empty;
   SideBarWidth     = 20;
   Margin           = 8;
   MinimumSize      = new Size(150, 50);

   // Colours are read once here. A later ColorProfileChanged does not rebuild the three maps
   // below.
   var profile      = ColorProfile.ActiveProfile;

   var idleColor    = profile.PresenceIdleColor;
   var awayColor    = profile.PresenceAwayColor;
   var busyColor    = profile.PresenceBusyColor;
   var fwdColor     = profile.PresenceFwdColor;

   // Call-related states map to busy, hold and consult states to away, and Idle to idle. Unknown,
   // preview and registration states stay empty, so they get no dot.
   _telColors = new Dictionary<TelStatus, Color>
   {
     { TelStatus.NotSet, Color.Empty },
     { TelStatus.Idle, idleColor },
     { TelStatus.Busy, busyColor },
     { TelStatus.Ringing, busyColor },
     { TelStatus.IncomingCall, busyColor },
     { TelStatus.OutGoingCall, busyColor },
     { TelStatus.ActiveCall, busyColor },
     { TelStatus.Conference, busyColor },
     { TelStatus.Hold, awayColor },
     { TelStatus.Held, awayColor },
     { TelStatus.ConsultInit, awayColor },
     { TelStatus.DeskShareConsult, awayColor },
     { TelStatus.DeskShareBusy, busyColor },
     { TelStatus.AlertedConference, Color.Empty },
     { TelStatus.NotRegistered, Color.Empty },
     { TelStatus.Outgoing, busyColor },
     { TelStatus.PartialConference, busyColor },
     { TelStatus.Preview, Color.Empty },
     { TelStatus.DesktopBusy, busyColor }
   };

   // DoNotDisturb and Void map to empty. OnDraw depends on this, so offline devices get no dot.
   _dataColors = new Dictionary<DataStatus, Color>
   {
     { DataStatus.NotSet, Color.Empty },
     { DataStatus.DoNotDisturb, Color.Empty },
     { DataStatus.Available, idleColor },
     { DataStatus.BeRightBack, idleColor },
     { DataStatus.Away, awayColor },
     { DataStatus.Busy, busyColor },
     { DataStatus.InAMeeting, busyColor },
     { DataStatus.Lunch, awayColor },
     { DataStatus.Void, Color.Empty },
     { DataStatus.OutToLunch, awayColor },
     { DataStatus.OnThePhone, busyColor }
   };

   _fwdColors = new Dictionary<ForwardStatus, Color>
   {
     { ForwardStatus.NotSet, Color.Empty },
     { ForwardStatus.Off, Color.Empty },
     { ForwardStatus.BusyIntern, fwdColor },
     { ForwardStatus.Reserved1, Color.Empty },
     { ForwardStatus.NoAnswerExtern, Color.Empty },
     { ForwardStatus.NoAnswerIntern, Color.Empty },
     { ForwardStatus.BusyExtern, fwdColor },
     { ForwardStatus.Always, fwdColor }
   };

   Draw += OnDraw;
  }

  /// <summary>
  /// Statuses missing from the map yield Color.Empty instead of throwing. The overloads below do
  /// the same.
  /// </summary>
  private Color GetColor(TelStatus status)
  {
   if (!_telColors.ContainsKey(status))
     return Color.Empty;

   return _telColors[status];
  }

  private Color GetColor(DataStatus status)
  {
   if (!_dataColors.ContainsKey(status))
     return Color.Empty;

   return _dataColors[status];
  }

  private Color GetColor(ForwardStatus status)
  {
   if (!_fwdColors.ContainsKey(status))
     return Color.Empty;

   return _fwdColors[status];
  }

  /// <summary>
  /// Paints in this order: background, title, device rows or legacy line, left sidebar, then the
  /// calendar block. The calendar is drawn last so its background and own sidebar overwrite the
  /// lower part of the main sidebar.
  /// </summary>
  private void OnDraw(object sender, DrawToolTipEventArgs e)
  {
   var textFlags = TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix;

   // Draw Background
   using (var backBrush = new SolidBrush(BackColor))
   {
     e.Graphics.FillRectangle(backBrush, e.Bounds);
   }

   // Draw Heading
   var titleSize = TextRenderer.MeasureText(Title, TitleFont, Size.Empty, textFlags);
   // The title starts right of the sidebar. Its rectangle height, title plus Margin, sets where
   // the device rows begin.
   var rectText  = new Rectangle(SideBarWidth + Margin, Margin, titleSize.Width + SideBarWidth + Margin, titleSize.Height + Margin);
   TextRenderer.DrawText(e.Graphics, Title, TitleFont, rectText, ForeColor, BackColor, textFlags);

   // Get Bounds under heading
   var top = rectText.Height + (Margin);

   // Traverse Devs
   var loadedPresence = HasDevicePresence();
   // Sidebar colour. It is taken from the first busy device only, and onthePhone stops later
   // devices from replacing it.
   Color   color      = Color.Empty;
   var onthePhone     = false;
   if (!ShowLegacyDeviceInfo)
   {
     foreach (var device in _devices)
     {
       var size = TextRenderer.MeasureText(device.Identifier, StandardFont, Size.Empty, textFlags);

       Color sysColor = Color.Empty;

       // Draw presence bar
       if (loadedPresence)
       {
         // Dots are drawn only when at least one device reports a tel or data status.
         var presenceRect = new Rectangle(SideBarWidth + Margin, top, PresenceAreaSize, PresenceAreaSize);
         // Priority runs telephony busy, data busy, away, offline, idle, then fallback. Example:
         // TelStatus.Idle with DataStatus.Away gives the away colour, because away is tested
         // before idle.
         if (IsBusy(device.Status.TelStatus))
         {
           sysColor = GetColor(device.Status.TelStatus);
           if (!onthePhone)
           {
             onthePhone = true;
             color      = GetColor(device.Status.TelStatus);
           }
         }
         else if (IsBusy(device.Status.DataStatus))
         {
           sysColor = GetColor(device.Status.DataStatus);
           if (!onthePhone)
           {
             color      = GetColor(device.Status.DataStatus);
             onthePhone = true;
           }
         }
         else if (IsAway(device.Status.DataStatus))
         {
           sysColor = GetColor(device.Status.DataStatus);
         }
         else if (IsOffLine(device))
         {
           // DoNotDisturb maps to Color.Empty, so an offline device gets no dot.
           sysColor = GetColor(DataStatus.DoNotDisturb);
         }
         else if (IsIdle(device))
         {
           sysColor = GetColor(DataStatus.Available);
         }
         else
         {
           // Fallback uses the tel colour when set, otherwise the data colour. Both may be empty.
           sysColor = device.Status.TelStatus != TelStatus.NotSet ? GetColor(device.Status.TelStatus) : GetColor(device.Status.DataStatus);
         }

         // An empty colour skips the dot but keeps the row's indent.
         if (sysColor != Color.Empty)
         {
           using (var presBrush = new SolidBrush(sysColor))
           {
             e.Graphics.FillEllipse(presBrush, presenceRect);
             using (var borderPen = new Pen(Color.White))
             {
               e.Graphics.DrawEllipse(borderPen, presenceRect);
             }
           }
         }
       }

       // Device Data
       var infoRect = new Rectangle(SideBarWidth + PresenceAreaSize + (Margin * 2), top, size.Width, size.Height);
       using (var fBrush = new SolidBrush(ForeColor))
       {
         // Measured with TextRenderer but drawn with DrawString, so the real glyph width can
         // differ slightly from size.Width.
         e.Graphics.DrawString(device.Identifier, StandardFont, fBrush, infoRect, StringFormat.GenericTypographic);
       }

       // Advances by text height plus Margin, the same spacing CalculateSize assumes.
       top += size.Height + Margin;
     }
   }
   else
   {
     // legacy
     var device = _devices.FirstOrDefault();
     // In legacy mode only the first device decides the sidebar colour, and only when it is busy.
     if (device != null)
     {
       if (IsBusy(device.Status.TelStatus))
         color = GetColor(device.Status.TelStatus);
       else if (IsBusy(device.Status.DataStatus))
         color = GetColor(device.Status.DataStatus);
     }

     var message = LegacyPresenceInfo;
     var size = TextRenderer.MeasureText(message, StandardFont, Size.Empty, textFlags);
     var infoRect = new Rectangle(SideBarWidth + PresenceAreaSize + (Margin * 2), top, size.Width, size.Height);
     TextRenderer.DrawText(e.Graphics, message, StandardFont, infoRect, ForeColor, BackColor, textFlags);
     // No Margin is added here. The calendar block adds its own Margin before it starts.
     top += infoRect.Height;
   }

   // Draw SideBar
   var sizeBar = new Rectangle(0, 0, SideBarWidth, e.Bounds.Height);
   // Uses the busy colour if one was found, otherwise the normal sidebar colour.
   using (SolidBrush sbBrush = new SolidBrush(color != Color.Empty ? color : SidebarBackColor))
   {
     e.Graphics.FillRectangle(sbBrush, sizeBar);
   }
  
   // Draw Appointment Info
   if (ShowCalendarInfo && ValidateAppointment())
   {
     top += Margin;

     // Draw background
     using (var apptBackgroundBrush = new SolidBrush(CalendarBackColor))
     {
       // The calendar background starts after the sidebar when ShowPresenceBar is set, otherwise
       // at the left edge, and runs to the bottom of the tooltip.
       var rCalendar = new Rectangle(ShowPresenceBar ? SideBarWidth : 0, top, e.Bounds.Width, (e.Bounds.Height - top));
       e.Graphics.FillRectangle(apptBackgroundBrush, rCalendar);
     }
     // Remembers where the calendar block starts, so its sidebar begins there.
     var calendar = top;

     // Subject
     var subSize  = TextRenderer.MeasureText(Appointment.Subject, TitleFont, Size.Empty, textFlags);
     var subRect  = new Rectangle(SideBarWidth + Margin, top, subSize.Width, subSize.Height);
     TextRenderer.DrawText(e.Graphics, Appointment.Subject, TitleFont, subRect, ForeColor, CalendarBackColor, textFlags);
     top += subRect.Height;

     // Dates
     var apptText = FormatAppointmentDates();
     var apptSize = TextRenderer.MeasureText(apptText, StandardFont, Size.Empty, textFlags);
     var apptRect = new Rectangle(SideBarWidth + Margin, top, apptSize.Width + Margin, apptSize.Height);
     TextRenderer.DrawText(e.Graphics, apptText, StandardFont, apptRect, ForeColor, CalendarBackColor, textFlags);
     top += apptRect.Height;

     // Body
     if (!string.IsNullOrEmpty(Appointment.Body))
     {
       // The body line is skipped when the text is empty.
       var bSize  = TextRenderer.MeasureText(Appointment.Body, StandardFont, Size.Empty, textFlags);
       var bRect  = new Rectangle(SideBarWidth + Margin, top, bSize.Width + Margin, bSize.Height);
       TextRenderer.DrawText(e.Graphics, Appointment.Body, StandardFont, bRect, ForeColor, CalendarBackColor, textFlags);
     }

     // Draw Sidebar
     using (var calBrush = new SolidBrush(CalendarSidebarBackColor))
     {
       // Overpaints the main sidebar from the top of the calendar block downward.
       sizeBar = new Rectangle(0, calendar, SideBarWidth, e.Bounds.Height);
       e.Graphics.FillRectangle(calBrush, sizeBar);
     }
   }
  }

  /// <summary>
  /// True when any device has a tel status or a data status other than NotSet. Once a non-NotSet
  /// value is captured it is kept, so only the first such value of each kind is held.
  /// </summary>
  private bool HasDevicePresence()
  {
   // Get the best match for Status
   var telStatus     = TelStatus.NotSet;
   var dataStatus    = DataStatus.NotSet;
   foreach (var device in _devices)
   {
     if (telStatus == TelStatus.NotSet)
     {
       telStatus = device.Status.TelStatus;
     }

     if (dataStatus == DataStatus.NotSet)
     {
       dataStatus = device.Status.DataStatus;
     }

     if (dataStatus == DataStatus.NotSet)
     {
       dataStatus = device.Status.DataStatus;
     }
   }

   return telStatus != TelStatus.NotSet || dataStatus != DataStatus.NotSet;
  }

  /// <summary>
  /// A device counts as idle if either its data or its tel status says available.
  /// </summary>
  private bool IsIdle(StatusData device)
  {
   return device.Status.DataStatus == DataStatus.Available || device.Status.TelStatus == TelStatus.Idle;
  }

  /// <summary>
  /// Void is treated like DoNotDisturb.
  /// </summary>
  private bool IsOffLine(StatusData device)
  {
   return device.Status.DataStatus == DataStatus.DoNotDisturb || device.Status.DataStatus == DataStatus.Void;
  }

  /// <summary>
  /// Hold, Held and the consult states are not busy. They fall through to the away and idle checks
  /// in OnDraw.
  /// </summary>
  private bool IsBusy(TelStatus status)
  {
   switch (status)
   {
     case TelStatus.Busy:
     case TelStatus.Ringing:
     case TelStatus.IncomingCall:
     case TelStatus.OutGoingCall:
     case TelStatus.ActiveCall:
     case TelStatus.Conference:
     case TelStatus.DeskShareBusy:
     case TelStatus.Outgoing:
     case TelStatus.PartialConference:
     case TelStatus.DesktopBusy:
       return true;

     default:
       return false;
   }
  }

  private bool IsBusy(DataStatus status)
  {
   switch (status)
   {
     case DataStatus.Busy:
     case DataStatus.InAMeeting:
     case DataStatus.OnThePhone:
       return true;
   }
   return false;
  }

  private bool IsAway(DataStatus status)
  {
   switch (status)
   {
     case DataStatus.Away:
     case DataStatus.Lunch:
     case DataStatus.OutToLunch:
       return true;
   }
   return false;
  }

  private bool IsForwarded(ForwardStatus status)
  {
   switch (status)
   {
     case ForwardStatus.BusyIntern:
     case ForwardStatus.BusyExtern:
     case ForwardStatus.Always:
       return true;
   }

   return false;
  }

  /// <summary>
  /// Three formats, all culture-dependent. Start and end both today gives times only, e.g. "09:00 -
  /// 10:00". An unset start with a future end gives "&gt; time" if it ends today, or "&gt; date
  /// time" otherwise. Anything else gives full dates and times for both ends.
  /// </summary>
  private string FormatAppointmentDates()
  {
   var start = Appointment.StartTime;
   var end   = Appointment.EndTime;
   var now = DateTime.Now;

   var sameDay = start.Date.Equals(now.Date) && end.Date.Equals(now.Date);

   if (sameDay)
     return string.Format("{0} - {1}", start.ToShortTimeString(), end.ToShortTimeString());

   // Ends
   if (start == DateTime.MinValue)
   {
     if (end.CompareTo(now) > 0)
     {
       return end.Date.Equals(now.Date) ? string.Format("> {0}", end.ToShortTimeString()) : string.Format("> {0} {1}", end.ToLongDateString(), end.ToShortTimeString());
     }
   }

   return string.Format("{0} {1} - {2} {3}", start.ToLongDateString(), start.ToShortTimeString(),
                                              end.ToLongDateString(), end.ToShortTimeString());
  }

  /// <summary>
  /// Copies the list. The appointment comes from the last device whose CalendarStatus end date is
  /// after DateTime.MinValue, because later matches overwrite earlier ones. A null Status or
  /// CalendarStatus makes the comparison false. If no device matches, ShowCalendarInfo stays false.
  /// An empty subject reads a fallback from Resources, which must already be set.
  /// </summary>
  public void ApplyDevices(List<StatusData> devices)
  {
   _devices.Clear();
   _devices.AddRange(devices);
   // Check Calendar Info
   ShowCalendarInfo = false;
   foreach (var device in devices)
   {
     if (device.Status?.CalendarStatus?.Ends.Date.CompareTo(DateTime.MinValue.Date) > 0)
     {
       ShowCalendarInfo = true;
       Appointment      = new AppointmentInfo
       {
         StartTime = device.Status.CalendarStatus.Starts,
         EndTime   = device.Status.CalendarStatus.Ends,
         Subject   = !string.IsNullOrEmpty(device.Status.CalendarStatus.Subject) ? device.Status.CalendarStatus.Subject : Resources.GetString("ToolTip.Appointment"),
         Body      = device.Status.CalendarStatus.Description
       };
     }
   }
  }

  /// <summary>
  /// Updates only text, background, calendar and sidebar colours. The presence dot colours stay as
  /// built in SetupToolTip.
  /// </summary>
  public void ColorProfileChanged(ColorProfile newProfile)
  {
   ApplyColorProfile(newProfile);
  }

  private void ApplyColorProfile(ColorProfile newProfile)
  {
   // ToolTip
   ForeColor = newProfile.BlfToolTipForeground;
   BackColor = newProfile.BlfToolTipBackground;
   CalendarBackColor = newProfile.BlfToolTipCalendarBackground;
   SidebarBackColor = newProfile.BlfToolTipSidebar;
   CalendarSidebarBackColor = newProfile.BlfToolTipCalendarSidebar;
  }
 }

}

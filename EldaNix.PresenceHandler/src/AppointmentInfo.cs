/*
 * Holds one calendar appointment for the tooltip. The constructor leaves no null strings and sets
 * both times to DateTime.MinValue.
 */
namespace EldaNix.PresenceHandler
{
 using EldaNix.Presence.Base.Model;
 using System;


 public class AppointmentInfo
 {
   public string Subject { get; set; }
   public string Body { get; set; }
   public string Location { get; set; }
   public DateTime StartTime { get; set; }
   public DateTime EndTime { get; set; }
   public bool IsAllDay { get; set; }

   public AppointmentInfo()
   {
     Subject = string.Empty;
     Body = string.Empty;
     Location = string.Empty;
     StartTime = DateTime.MinValue;
     EndTime = DateTime.MinValue;
     IsAllDay = false;
   }
 }

}

/*
 * Describes a popup alert: title, message, hide delay, icon, click callback and extra actions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace EldaNix.Operator.Interfaces
{
   public class PopupAlertInfo
   {
      public PopupAlertInfo()
          : this("", "", 20, null, null)
      {

      }

      public PopupAlertInfo(string title, string message)
          : this(title, message, 20, null, null)
      {

      }

      public PopupAlertInfo(string title, string message, Image icon)
          : this(title, message, 20, icon, null)
      {

      }

      /// <summary>
      /// Every shorter constructor passes 20 for hideDelayInSeconds and null for the click
      /// callback; the default one also uses empty title and message and a null icon.
      /// </summary>
      public PopupAlertInfo(string title, string message, int hideDelayInSeconds, Image icon, EventHandler clickCallback)
      {
         Title = title;
         Message = message;
         HideDelay = hideDelayInSeconds;
         Icon = icon;
         OnControlClickedCallback = clickCallback;

         // Actions always starts as a new empty list, so callers can add to it directly.
         Actions = new List<PopupAlertAction>();
      }

      public string Title { get; set; }
      public string Message { get; set; }
      public int HideDelay { get; set; }
      public Image Icon { get; set; }
      public EventHandler OnControlClickedCallback { get; set; }
      public List<PopupAlertAction> Actions { get; set; }
   }
}

/*
 * Describes one clickable action on a popup alert: its caption, image and click callback, plus a
 * Tag that no constructor sets. The shorter constructors use an empty caption.
 */
using System;
using System.Drawing;

namespace EldaNix.Operator.Interfaces
{
   public class PopupAlertAction
   {
      public PopupAlertAction()
          : this("", (Image)null, null)
      {

      }

      public PopupAlertAction(Image image, EventHandler callback)
          : this("", image, callback)
      {
      }

      public PopupAlertAction(string text, Image image, EventHandler callback)
      {
         Text = text;
         Image = image;
         Callback = callback;
      }

      public string Text;
      public Image Image;
      public EventHandler Callback;
      public object Tag;
   }
}

/*
 * A Control that raises TabActivated, with empty event args, whenever FireActivateEvent is called
 * and a handler is attached.
 */
using System;
using System.Windows.Forms;

namespace EldaNix.Operator.Interfaces
{
   public class PamAddInTab : Control
   {
      public event EventHandler TabActivated;

      public void FireActivateEvent()
      {
         if (TabActivated != null)
            TabActivated(this, System.EventArgs.Empty);
      }
   }
}

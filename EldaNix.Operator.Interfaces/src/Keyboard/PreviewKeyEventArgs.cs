namespace EldaNix.Operator.Interfaces.Keyboard
{
   #region PreviewKeyEventArgs class

   /// <summary>
   /// Used for key event dispatching.
   /// </summary>
   public class PreviewKeyEventArgs : System.EventArgs
   {
      /// <summary>
      /// Can be set to true in order to cancel calling keys being hooked by the event sinks.
      /// </summary>
      public bool Cancel;

      /// <summary>
      /// Gets or sets the key code.
      /// </summary>
      /// <value>The key code.</value>
      public System.Windows.Forms.Keys KeyCode;

      /// <summary>
      /// Ctor.
      /// </summary>
      public PreviewKeyEventArgs()
         : this(System.Windows.Forms.Keys.None, false)
      {
      }

      /// <summary>
      /// Ctor.
      /// </summary>
      /// <param name="keys">key code.</param>
      /// <param name="cancel">true for cancelling event.</param>
      public PreviewKeyEventArgs(System.Windows.Forms.Keys keys, bool cancel)
      {
         // Both values remain writable public fields, so any handler holding this instance can
         // change KeyCode or set Cancel. The parameterless form uses Keys.None and is not
         // cancelled.
         KeyCode = keys;
         Cancel = cancel;
      }
   }

   #endregion
}

/*
 * Holds a key, its modifier keys and the callback for one hot key under an integer identifier.
 */
using EldaNix.Operator.Interfaces.EventSink;
using System.Windows.Forms;

namespace EldaNix.Operator.Interfaces.Keyboard
{
   public class HotKey
   {
      public HotkeyTriggered Callback;
      public int Identifier;
      public Keys Key;
      public HotModifierKeys ModifierKeys;

      /// <summary>
      /// Shorthand for a hot key without modifiers, passing HotModifierKeys.None.
      /// </summary>
      public HotKey(int identifier, Keys key, HotkeyTriggered callback)
          : this(identifier, key, HotModifierKeys.None, callback)
      {
      }

      public HotKey(int identifier, Keys key, HotModifierKeys modifierKeys, HotkeyTriggered callback)
      {
         Identifier = identifier;
         Key = key;
         ModifierKeys = modifierKeys;
         Callback = callback;
      }
   }
}

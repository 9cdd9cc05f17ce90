/*
 * Hotkey modifiers stored as bit flags, so combinations add up: Control | Shift is 6.
 */
using System;
using System.Windows.Forms;

namespace EldaNix.Operator.Interfaces.Keyboard
{
    [Flags]
    public enum HotModifierKeys : uint
    {
        None = 0,
        Alt = 1,
        Control = 2,
        Shift = 4,
        Win = 8
    }
}

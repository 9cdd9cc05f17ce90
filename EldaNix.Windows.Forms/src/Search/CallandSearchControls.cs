/*
 * Bit flags for the call-and-search box and PAM controls; values combine bitwise.
 */
using System;

namespace EldaNix.Windows.Forms.Search
{
    [Flags]
    public enum CallAndSearchControls
    {
        None = 0b_0000,
        CallNSearchBox = 0b_0001,
        PAM = 0b_0010
    }
}

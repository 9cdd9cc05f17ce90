/*
 * Serializable flags for the channel or kind of a message, so one value can name several.
 */
using System;

namespace EldaNix.Types.Enums
{
    [Serializable()]
    [Flags()]
    public enum MessageTypes
    {
        /// <summary>
        /// Unknown shares zero with None, so it means no flag is set.
        /// </summary>
        None                        = 0x0000,
        Unknown                     = None,
        Operator                    = 0x0001,
        Email                       = 0x0002,
        SMS                         = 0x0004,
        Voicemail                   = 0x0008,
        Webclient                   = 0x0010,
        TellusPAM                   = 0x0020,
        TellusAPI                   = 0x0040,
        LED                         = 0x0080,
        VMNotification              = 0x0100,
        Recorded                    = 0x0200,
        /// <summary>
        /// All is 0x2FF: every flag except VMNotification (0x100). For example, (VMNotification
        /// &amp; All) is None, so a test against All does not see that bit.
        /// </summary>
        All                         = Operator|Email|SMS|Voicemail|Webclient|TellusPAM|TellusAPI|LED|Recorded,
    }
}

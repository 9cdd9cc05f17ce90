/*
 * Holds a voicemail message's ID, time, calling number and extension.
 */
using System;

namespace EldaNix.Types.Structs
{
    public struct VoicemailMessage
    {
        public Int64 VoiceMailID;
        public DateTime Time;
        public string APartyNumber;
        public string ExtensionNumber;
    }
}

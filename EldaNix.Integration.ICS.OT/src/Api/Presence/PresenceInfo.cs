/*
 * Pairs an ImPresence with a free-text note; the constructor starts both non-null, with a new
 * ImPresence and an empty note.
 */
using EldaNix.Integration.ICS.OT.IcsPresence;

namespace EldaNix.Integration.ICS.OT.Api.Presence
{
    public class PresenceInfo
    {
        public ImPresence ImPresence { get; set; }
        public string Note { get; set; }
        public PresenceInfo()
        {
            ImPresence = new ImPresence();
            Note = string.Empty;
        }
    }
}

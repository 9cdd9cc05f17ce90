/*
 * Holds one presence lookup request: a number, a purpose and a call id, which start as an empty
 * number, the NEW_CALL purpose and -1.
 */
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace Lormevan.OXE
{
    public class OpenTouchPresenceLookup : IOpenTouchPresenceLookup
    {
        public string Number { get; set; }
        public PresenceLookupPurpose Purpose { get; set; }
        public int CallId { get; set; }

        public OpenTouchPresenceLookup()
        {
            Number = string.Empty;
            Purpose = PresenceLookupPurpose.NEW_CALL;
            CallId = -1;
        }
    }
}

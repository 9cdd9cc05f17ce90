/*
 * Holds a user ID together with an AbsenceTypes status and a return time.
 */
using System;
using EldaNix.Types.Enums;

namespace EldaNix.Types.Structs
{
    public struct UserStatusInfo
    {
        public Int64 UserID;
        public AbsenceTypes Status;
        public DateTime ReturnTime;
    }
}

/*
 * Names the category of a log entry; Void is zero.
 */
using System;

namespace EldaNix.Types.Enums
{
    public enum LogCategories
    {
        Void = 0,
        Notification = 1,
        Error = 2,
        Exception = 3
    }
}

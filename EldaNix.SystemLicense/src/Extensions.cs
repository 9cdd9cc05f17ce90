/*
 * Date helpers: a date counts as set only after DateTime.MinValue's day, and only set dates before
 * today count as expired.
 */
using System;

namespace EldaNix.SystemLicense
{
    public static class Extensions
    {
        public static bool IsDefined(this DateTime dateTime)
        {
            return dateTime.Date > DateTime.MinValue.Date;
        }

        public static bool HasExpired(this DateTime dateTime)
        {
            return dateTime.IsDefined() && dateTime.Date < DateTime.Today;
        }
    }
}

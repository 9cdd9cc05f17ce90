/*
 * Records that one user tracks another user's microblog. FromDataRow builds the pair from a row
 * with UserID and TrackingUserID columns, or returns null when either column is absent.
 */
using System;
using System.Data;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class MicroBlogTrackingEntry
    {
        public long OwningUserID;
        public long UserIDToTrack;
        #region Constructors
        public MicroBlogTrackingEntry()
            : this(-1, -1)
        { }

        public MicroBlogTrackingEntry(long owningUserID, long userIDToTrack)
        {
            OwningUserID = owningUserID;
            UserIDToTrack = userIDToTrack;
        }
        #endregion

        #region Static Methods
        public static MicroBlogTrackingEntry FromDataRow(DataRow row)
        {
            // Both columns must exist before conversion. Present columns holding DBNull still make
            // Convert.ToInt64 throw.
            if (!row.Table.Columns.Contains("UserID") || !row.Table.Columns.Contains("TrackingUserID"))
            {
                return null;
            }

            // The UserID column maps to OwningUserID, and TrackingUserID maps to UserIDToTrack.
            long owningUserID = Convert.ToInt64(row["UserID"]);
            long trackingUserID = Convert.ToInt64(row["TrackingUserID"]);
            return new MicroBlogTrackingEntry(owningUserID, trackingUserID);
        }
        #endregion
    }
}

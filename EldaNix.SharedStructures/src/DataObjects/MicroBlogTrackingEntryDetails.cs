/*
 * Adds the tracked user's first and last name to MicroBlogTrackingEntry. Its FromDataRow repeats
 * the base column check and reads the names from TrackingFirstName and TrackingLastName.
 */
using System;
using System.Data;
using EldaNix.SharedStructures.Utilities;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class MicroBlogTrackingEntryDetails : MicroBlogTrackingEntry
    {
        public string FirstName;
        public string LastName;
        #region Constructors
        public MicroBlogTrackingEntryDetails()
            : this(-1, -1, "", "")
        { }

        public MicroBlogTrackingEntryDetails(long owningUserID, long userIDToTrack, string trackFirstName,
                                    string trackLastName)
            : base(owningUserID, userIDToTrack)
        {
            FirstName = trackFirstName;
            LastName = trackLastName;
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Static and hidden with new, so calling it through MicroBlogTrackingEntry runs the base
        /// version without names. The column check and ID conversion are repeated here rather than
        /// calling the base, because the base returns its own type.
        /// </summary>
        public static new MicroBlogTrackingEntryDetails FromDataRow(DataRow row)
        {
            if (!row.Table.Columns.Contains("UserID") || !row.Table.Columns.Contains("TrackingUserID"))
            {
                return null;
            }

            long owningUserID = Convert.ToInt64(row["UserID"]);
            long trackingUserID = Convert.ToInt64(row["TrackingUserID"]);

            // These name columns are read through DataHelper.SafeGetValueFromRow and are not part
            // of the column check, so only the two ID columns are required.
            string trackFirstName = DataHelper.SafeGetValueFromRow(row, "TrackingFirstName");
            string trackLastName = DataHelper.SafeGetValueFromRow(row, "TrackingLastName");
            
            return new MicroBlogTrackingEntryDetails(owningUserID, trackingUserID, trackFirstName, trackLastName);
        }
        #endregion
    }
}

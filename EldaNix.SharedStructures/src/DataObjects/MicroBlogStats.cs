/*
 * Holds a user's microblog counters: following, followers and updates. FromDataRow builds them
 * from a data row, returns null for a null row and treats the UserID column as optional.
 */
using System;
using System.Data;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class MicroBlogStats
    {
        public long UserID;
        public int FollowingCount;
        public int FollowersCount;
        public int UpdateCount;
        #region Constructors
        public MicroBlogStats()
            : this(-1, 0, 0, 0)
        { }

        public MicroBlogStats(long userID, int followingCount, int followersCount, int updateCount)
        {
            UserID = userID;
            FollowingCount = followingCount;
            FollowersCount = followersCount;
            UpdateCount = updateCount;
        }
        #endregion

        #region Static Methods
        public static MicroBlogStats FromDataRow(DataRow row)
        {
            if (row == null)
            {
                return null;
            }

            // A row without a UserID column, such as a result already scoped to one user, yields
            // -1. The three count columns are required, and Convert.ToInt32 throws if one is
            // DBNull.
            long userID = -1;
            if (row.Table.Columns.Contains("UserID"))
            {
                userID = Convert.ToInt64(row["UserID"]);
            }

            return new MicroBlogStats(userID, Convert.ToInt32(row["FollowingCount"]), Convert.ToInt32(row["FollowersCount"]),
                            Convert.ToInt32(row["UpdateCount"]));
        }
        #endregion
    }
}

/*
 * Extends MicroBlogEntry with the owner's first and last name. Its FromDataRow builds the extended
 * type from a row that also carries owner name columns.
 */
using System;
using System.Data;
using EldaNix.SharedStructures.Utilities;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class MicroBlogEntryDetails : MicroBlogEntry
    {
        public string FirstName;
        public string LastName;
        #region Constructors
        public MicroBlogEntryDetails()
            : this(-1, -1, "", DateTime.MinValue, MicroBlogSource.Unknown, "", "")
        { }

        public MicroBlogEntryDetails(long id, long owningUserID, string text, DateTime createDate, MicroBlogSource source,
                    string userFirstName, string userLastName)
            : base(id, owningUserID, text, createDate, source)
        {
            FirstName = userFirstName;
            LastName = userLastName;
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Because this hides the base method with new and is static, the type named in the call
        /// decides which version runs. MicroBlogEntry.FromDataRow still returns the base type. This
        /// version has no null or column check and no try block, so a null row, a missing required
        /// column or a DBNull value surfaces as an exception. The two name columns go through
        /// DataHelper.SafeGetValueFromRow instead of direct indexing.
        /// </summary>
        public static new MicroBlogEntryDetails FromDataRow(DataRow row)
        {
            return new MicroBlogEntryDetails(Convert.ToInt64(row["EntryID"]),
                        Convert.ToInt64(row["OwnerID"]),
                        Convert.ToString(row["EntryText"]),
                        Convert.ToDateTime(row["CreateDate"]),
                        (MicroBlogSource)Convert.ToInt32(row["Source"]),
                        DataHelper.SafeGetValueFromRow(row, "OwnerFirstName"),
                        DataHelper.SafeGetValueFromRow(row, "OwnerLastName"));
        }
        #endregion
    }
}

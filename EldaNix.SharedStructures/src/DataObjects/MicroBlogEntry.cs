/*
 * Holds one microblog entry: its ID, owning user, text, creation time and source. It exposes
 * public fields rather than properties. FromDataRow builds an entry from a data row and returns
 * null when the row is missing, lacks an EntryID column, or any read or conversion throws. The
 * parameterless constructor uses -1 IDs, empty text, DateTime.MinValue and Unknown source.
 */
using System;
using System.Data;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class MicroBlogEntry
    {
        public long ID;
        public long OwningUserID;
        public string Text;
        public DateTime CreateDate;
        public MicroBlogSource Source;
        #region Constructors
        public MicroBlogEntry()
            : this(-1, -1, "", DateTime.MinValue, MicroBlogSource.Unknown)
        { }

        public MicroBlogEntry(long id, long owningUserID, string text, DateTime createDate, MicroBlogSource source)
        {
            ID = id;
            OwningUserID = owningUserID;
            Text = text;
            CreateDate = createDate;
            Source = source;
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// The whole conversion sits inside one try, so a missing column or a DBNull value in a
        /// required column makes the method return null rather than throw. The integer in Source is
        /// cast to MicroBlogSource without a range check, so an undefined value is kept as is.
        /// </summary>
        public static MicroBlogEntry FromDataRow(DataRow row)
        {
            if (row == null || !row.Table.Columns.Contains("EntryID"))
            {
                return null;
            }

            MicroBlogEntry pRet = null;
            try
            {
                pRet = new MicroBlogEntry(Convert.ToInt64(row["EntryID"]),
                        Convert.ToInt64(row["OwnerID"]),
                        Convert.ToString(row["EntryText"]),
                        Convert.ToDateTime(row["CreateDate"]), 
                        (MicroBlogSource)Convert.ToInt32(row["Source"]));
            }
            catch(Exception)
            {
                pRet = null;
            }

            return pRet;
        }
        #endregion
    }
}

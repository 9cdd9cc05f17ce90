/*
 * Describes an operator account: its own ID, the linked user ID, organisation, login and display
 * names, a time zone index and name, a language and the last login time. It also holds three
 * attached objects: a NumberTranslator, a NodeInfo and a RoamingProfile. The constructor replaces
 * any null attached object with a new default one, so all three start non-null. FromDataRow builds
 * the account from one joined row, reads the translator and node from the same row, and parses the
 * profile from an AppSettings XML string.
 */
using System;
using System.Data;

using EldaNix.SharedStructures.Utilities;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class OperatorUser
    {
        private long lID;
        private long lUserID;
        private long organisationID;
        private string strUsername;
        private string strFirstName;
        private string strLastName;
        private int iTimeZoneIndex;
        private string strTimezoneName;
        private string strLanguage;
        private DateTime dtLastLogin;
        private NumberTranslator pTranslator;
        private NodeInfo pNodeInfo;
        private RoamingProfile pProfile;

        #region Constructors

        /// <summary>
        /// The default pairs time zone index 85 with the GMTString display name. Both values are
        /// set together, so change them together.
        /// </summary>
        public OperatorUser()
            : this(-1, -1, -1, "", "", "", 85, GMTString, "", DateTime.MinValue, null, null, null)
        { }

        public OperatorUser(long id, long userID, long orgId, string userName, string firstName, string lastName, 
                int timeZone, string timezoneName, string language, DateTime lastLogin, NumberTranslator translator, 
                NodeInfo node, RoamingProfile profile)
        {
            lID = id;
            lUserID = userID;
            organisationID = orgId;
            strUsername = userName;
            strFirstName = firstName;
            strLastName = lastName;
            iTimeZoneIndex = timeZone;
            strTimezoneName = timezoneName;
            strLanguage = language;
            dtLastLogin = lastLogin;
            // These replacements give callers non-null Translator, NodeInfo and Profile from
            // either constructor. The setters below store whatever they are given.
            pTranslator = translator == null ? new NumberTranslator() : translator;
            pNodeInfo = node == null ? new NodeInfo() : node;
            pProfile = profile == null ? new RoamingProfile() : profile;
        }
        #endregion

        #region Property declarations

        public long OperatorID
        {
            set { lID = value; }
            get { return lID; }
        }

        public long UserID
        {
            set { lUserID = value; }
            get { return lUserID; }
        }

        public long OrganisationID
        {
            set { organisationID = value; }
            get { return organisationID; }
        }

        public string Username
        {
            set { strUsername = value; }
            get { return strUsername; }
        }

        public string LastName
        {
            set { strLastName = value; }
            get { return strLastName; }
        }

        public string FirstName
        {
            set { strFirstName = value; }
            get { return strFirstName; }
        }

        public int TimeZoneIndex
        {
            set { iTimeZoneIndex = value; }
            get { return iTimeZoneIndex; }
        }

        public DateTime LastLogin
        {
            set { dtLastLogin = value; }
            get { return dtLastLogin; }
        }

        public NumberTranslator Translator
        {
            set { pTranslator = value; }
            get { return pTranslator; }
        }

        public NodeInfo NodeInfo
        {
            set { pNodeInfo = value; }
            get { return pNodeInfo; }
        }

        public RoamingProfile Profile
        {
            set { pProfile = value; }
            get { return pProfile; }
        }

        public string Language
        {
            get { return strLanguage; }
            set { strLanguage = value; }
        }

        public string TimezoneName
        {
            get { return strTimezoneName; }
            set { strTimezoneName = value; }
        }

        /// <summary>
        /// A static field, so it is initialised before the parameterless constructor first passes
        /// it as an argument.
        /// </summary>
        public static readonly string GMTString = "(GMT) Greenwich Mean Time : Dublin, Edinburgh, Lisbon, London";
        #endregion

        #region Static Methods
        /// <summary>
        /// Starts from a default instance and overwrites its fields from the row. Column names
        /// differ from property names: SurName feeds LastName and LoginName feeds Username. There
        /// is no try around the numeric reads, so problems with the ID, UserID, TimeZoneIndex or
        /// OrganisationID columns propagate to the caller.
        /// </summary>
        public static OperatorUser FromDataRow(DataRow row)
        {
            OperatorUser pRet = new OperatorUser();

            string ID = DataHelper.SafeGetValueFromRow(row, "ID");
            // Falls back to OperatorID when the row has no usable ID column. If both are empty,
            // Convert.ToInt64 on an empty string throws FormatException.
            if (ID.Length <= 0)
            {
                ID = DataHelper.SafeGetValueFromRow(row, "OperatorID");
            }
            pRet.lID = Convert.ToInt64(ID);
            pRet.lUserID = Convert.ToInt64(row["UserID"]);
            // LastLogin is the one direct-index column that tolerates DBNull, mapping it to
            // DateTime.MinValue, which marks an operator who has never logged in.
            pRet.dtLastLogin = row["LastLogin"] != System.DBNull.Value ? Convert.ToDateTime(row["LastLogin"]) : DateTime.MinValue;
            pRet.iTimeZoneIndex = Convert.ToInt32(row["TimeZoneIndex"]);
            pRet.organisationID = Convert.ToInt64(row["OrganisationID"]);
            pRet.strFirstName = DataHelper.SafeGetValueFromRow(row, "FirstName");
            pRet.strLastName = DataHelper.SafeGetValueFromRow(row, "SurName");
            pRet.strUsername = DataHelper.SafeGetValueFromRow(row, "LoginName");
            pRet.strLanguage = DataHelper.SafeGetValueFromRow(row, "Language");
            pRet.strTimezoneName = DataHelper.SafeGetValueFromRow(row, "TimeZoneName");

            // Translator and node are read from the same row, so the query must carry their
            // columns too. NumberTranslator.FromDataRow always returns an instance, with ID -1
            // when no ID column parses.
            RoamingProfile profile = null;
            NumberTranslator translator = NumberTranslator.FromDataRow(row);
            NodeInfo node = NodeInfo.FromDataRow(row);

            // Any failure while parsing the AppSettings XML, including an empty or malformed
            // string, is swallowed and replaced with a default profile. As a result, a bad profile
            // never stops the operator from loading.
            try
            {
                profile = RoamingProfile.ReadXmlString(DataHelper.SafeGetValueFromRow(row, "AppSettings"));
            }
            catch
            {
                profile = new RoamingProfile();
            }

            // This overwrites the default objects the parameterless constructor created.
            pRet.pProfile = profile;
            pRet.pNodeInfo = node;
            pRet.pTranslator = translator;

            return pRet;
        }
        #endregion
    }
}

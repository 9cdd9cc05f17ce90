/*
 * Collects one user's exported details: names, email, birth date, login, language, calendar
 * identity and password, operator and personal text, disabled and calendar-binding flags, calendar
 * and return timings, message settings, sort order and gender. It also holds keys for the address,
 * manager, replacer, title, honorific, role, schema, organisation, active phone and image.
 * FromDataRow builds an instance from a row of the users table. It starts from the parameterless
 * constructor's defaults and overwrites them column by column through the public properties, and
 * several properties take their values from columns with different names.
 */
using System;
using System.Collections.Generic;
using System.Data;

using EldaNix.SharedStructures.DataObjects.Mobile;
using EldaNix.Types.Consts;
using EldaNix.SharedStructures.Utilities;


namespace EldaNix.SharedStructures.DataObjects
{
	/// <summary>
	/// TellusExportUserInfo is implemented to facilitate a better overview on ExportUserInfo. It was made as a helper 
	/// necessary for the TellusExport-methods getUserInfo and getAllUsers
	/// </summary>
	[Serializable]
	public class TellusExportUserInfo
	{
		#region Variables
		private long lID ;
		private string strFirstName	, strLastName, strEmail ;
		/// <summary>
		/// Read from the OtherIdentity and OtherPassword columns.
		/// </summary>
		private string calendarIdentity, calendarPassword;
		private DateTime dtBirthDate  ;
		private long organisationID;
		private string organisationPath;
		private int iTimeZoneIndex;
		/// <summary>
		/// Read from the SecretOPInfo column.
		/// </summary>
		private string secretOperatorInformation ;
		private string personalInfo ;		
		private string username ;
		private string password ;
		private string language;
		private	bool isDisabled ;
		/// <summary>
		/// The constructor takes this from useEws; FromDataRow reads UseCalendarSync only if the
		/// table has that column.
		/// </summary>
		private	bool useCalendarBinding ;
		/// <summary>
		/// 0 when UserDefinedReturnTime is null in the row.
		/// </summary>
		private	int defaultReturnTime;
		private Types.Enums.MessageTypes messageSettings;
		/// <summary>
		/// From the SchemaID column, or AppConst.NonValidIntegerKey when that column is null.
		/// </summary>
		private long defaultSchemaID;
		private int calendarPreTime;
		private int calendarPostTime;
		/// <summary>
		/// 100 when the SortOrder column is null.
		/// </summary>
		private	int sortOrder;
		private	Types.Enums.GenderTypes gender;
		private	int honorificID;
		private	int titleID;
		private	int roleID;
		private	long addressID;
		/// <summary>
		/// Read from the BossID column.
		/// </summary>
		private	long managerID;
		private	long replacerID;
		/// <summary>
		/// FromDataRow reads this with Convert.ToInt32, so a stored value outside the int range
		/// throws OverflowException.
		/// </summary>
		private	long activePhoneID;
		/// <summary>
		/// FromDataRow sets none of ImageID, KeywordIDs, CustomFields or OrganisationPath, so after
		/// it they stay 0 or null.
		/// </summary>
		private	long imageID;
		private	List<long> keywordIDs;
		private List<CustomField> customFields;
		/// <summary>
		/// Single strings read from FoneticFirstName and FoneticSurName.
		/// </summary>
		private string foneticsFirstNames;
		private string foneticsLastNames;
		#endregion

		/// <summary>
		/// Copies the ID, names, email, birth date, time zone index, operator and personal info,
		/// login, language, both flags, gender and the address, title, replacer, manager and
		/// honorific keys. Every other field keeps its type default, for example 0 for SortOrder
		/// and RoleID.
		/// </summary>
		public TellusExportUserInfo(
			long id, 
			string firstName,
			string lastName,
			string email,  
			DateTime birthDate, 
			Title title, 
			Organisation orgInfo, 
			List<string> foneticFirstName, 
			List<string> foneticLastName, 
			int timeZoneIndex, 
			PhoneInfo activePhone, 
			List<CompletePhoneInfo> phones, 
			Address address, 
			int errandCount, 
			string secretOpInfo, 
			string personalInfo, 
			string username, 
			string password, 
			string language, 
			bool isDisabled, 
			bool useEws, 
			System.Collections.Generic.List<ShortOrgInfo> orgComplete,
			long addressID,
			int titleID,
			long replacerID,
			long managerID,
			int honorificID,
			Types.Enums.GenderTypes gender)
		{
			lID = id;
			strFirstName = firstName;
			strLastName= lastName;
			strEmail = email;
			dtBirthDate = birthDate;
			iTimeZoneIndex = timeZoneIndex;
			secretOperatorInformation = secretOpInfo; 
			this.personalInfo =personalInfo;
			this.gender = gender;
			this.honorificID = honorificID;
			this.username = username;
			this.password = password;
			this.language = language;
			this.isDisabled = isDisabled;
			this.useCalendarBinding = useEws;
			this.addressID = addressID;
			this.titleID = titleID;
			this.replacerID = replacerID;
			this.managerID = managerID;
		}
		
		/// <summary>
		/// Passes -1 for the ID and the five trailing keys, 85 for the time zone index, and empty
		/// strings, nulls and false elsewhere.
		/// </summary>
		public TellusExportUserInfo()
		:this(-1,"","","",DateTime.MinValue,null,null,null,null,85,null,null,null,0,"","","","", "", false, false, null , -1,-1,-1,-1,-1,Types.Enums.GenderTypes.Default)
		{}

		/// <summary>
		/// Create a Tellus based user based on a users main table result from a Tellus Database
		/// </summary>
		/// <param name="row">a datarow from the users main table in a Tellus Database</param>
		/// <returns>a Tellus based user representation</returns>
		public static TellusExportUserInfo FromDataRow(DataRow row)
		{
			// Starting from these defaults means a table without UseCalendarSync leaves
			// UseCalendarBinding false.
			TellusExportUserInfo user = new TellusExportUserInfo();

			// Every column read without a Columns.Contains check must exist, or the DataRow
			// indexer throws.
			user.UserID = Convert.ToInt64(row["ID"]);
			// Convert.ToString turns DBNull into an empty string, so these text columns need no
			// null check. LastName comes from SurName, and Username and Password come from
			// LoginName and LoginPassword.
			user.FirstName = Convert.ToString(row["FirstName"]);
			user.LastName = Convert.ToString(row["SurName"]);
			user.Email = Convert.ToString(row["Email"]);
			user.Username = Convert.ToString(row["LoginName"]);
			user.Password = Convert.ToString(row["LoginPassword"]);
			user.SecretOperatorInformation = Convert.ToString(row["SecretOPInfo"]);
			user.PersonalInfo = Convert.ToString(row["PersonalInfo"]);
			user.CalendarIdentity = Convert.ToString(row["OtherIdentity"]);
			user.CalendarPassword = Convert.ToString(row["OtherPassword"]);
			user.Language = Convert.ToString(row["Language"]);
			user.FoneticsFirstNames = Convert.ToString(row["FoneticFirstName"]);
			user.FoneticsLastNames = Convert.ToString(row["FoneticSurName"]);

			// Convert.ToInt64 and ToInt32 throw on DBNull, hence the checks. Keys read as long
			// fall back to AppConst.NonValidIntegerKey, and those read as int fall back to
			// AppConst.NonValidKey.
			user.AddressID = row["AddressID"] != DBNull.Value ? Convert.ToInt64(row["AddressID"]) : AppConst.NonValidIntegerKey;
			// These two columns, together with TimeZoneIndex, Disabled and MessageSetting, have no
			// null check, so DBNull in any of them throws InvalidCastException.
			user.CalendarPostTime = Convert.ToInt32(row["PostEntryTime"]);
			user.CalendarPreTime = Convert.ToInt32(row["PreEntryTime"]);
			user.DefaultReturnTime = row["UserDefinedReturnTime"] != DBNull.Value ? Convert.ToInt32(row["UserDefinedReturnTime"]) : 0;
			user.DefaultSchemaID = row["SchemaID"] != DBNull.Value ? Convert.ToInt64(row["SchemaID"]) : AppConst.NonValidIntegerKey;
			user.HonorificID = row["HonorificID"] != DBNull.Value ? Convert.ToInt32(row["HonorificID"]) : AppConst.NonValidKey;
			user.ManagerID = row["BossID"] != DBNull.Value ? Convert.ToInt64(row["BossID"]) : AppConst.NonValidIntegerKey;
			user.OrganisationID = row["OrganisationID"] != DBNull.Value ? Convert.ToInt64(row["OrganisationID"]) : AppConst.NonValidIntegerKey;
			user.ReplacerID = row["ReplacerID"] != DBNull.Value ? Convert.ToInt64(row["ReplacerID"]) : AppConst.NonValidIntegerKey;
			user.RoleID = row["RoleID"] != DBNull.Value ? Convert.ToInt32(row["RoleID"]) : AppConst.NonValidKey;
			user.TitleID = row["TitleID"] != DBNull.Value ? Convert.ToInt32(row["TitleID"]) : AppConst.NonValidKey;
			user.SortOrder = row["SortOrder"] != DBNull.Value ? Convert.ToInt32(row["SortOrder"]) : 100;

			user.TimeZoneIndex = Convert.ToInt32(row["TimeZoneIndex"]);

			user.ActivePhoneID = row["ActivePhoneID"] != DBNull.Value ? Convert.ToInt32(row["ActivePhoneID"]) : AppConst.NonValidKey;

			user.IsDisabled				= Convert.ToBoolean(row["Disabled"]);
			if(row.Table.Columns.Contains("UseCalendarSync"))
			{
				user.UseCalendarBinding = Convert.ToBoolean(row["UseCalendarSync"]);
			}
			// A null birth date becomes DateTime.MinValue, the constructor's default.
			user.BirthDate	=  row["DateOfBirth"] != DBNull.Value ? Convert.ToDateTime(row["DateOfBirth"]) : DateTime.MinValue;
			// A null gender becomes enum value 0; the cast accepts any integer, whether it is a
			// defined member or not.
			user.Gender = (Types.Enums.GenderTypes) (row["Gender"] != DBNull.Value ? Convert.ToInt32(row["Gender"]) : 0);
			// This is the same unchecked cast, so a number outside the defined MessageTypes
			// members passes through unchanged.
			user.MessageSettings = (Types.Enums.MessageTypes)Convert.ToInt32(row["MessageSetting"]);

			return user;
		}

		public int SortOrder
		{
			get { return sortOrder;}
			set { sortOrder = value;}
		}
		/// <summary>
		/// From RoleID, or AppConst.NonValidKey when null; the long constructor never sets it.
		/// </summary>
		public int RoleID
		{
			get { return roleID;}
			set { roleID = value;}
		}
		/// <summary>
		/// From PreEntryTime; CalendarPostTime comes from PostEntryTime.
		/// </summary>
		public int CalendarPreTime
		{
			get{return calendarPreTime;}
			set{calendarPreTime = value;}
		}
		public int CalendarPostTime
		{
			get{return calendarPostTime;}
			set{calendarPostTime = value;}
		}
		public long DefaultSchemaID
		{
			get { return defaultSchemaID;}
			set { defaultSchemaID = value;}
		}
		public Types.Enums.MessageTypes MessageSettings
		{
			get{return messageSettings;}
			set{messageSettings = value;}
		}
		public int  DefaultReturnTime
		{
			get{return defaultReturnTime;}
			set{defaultReturnTime = value;}
		}
		public long OrganisationID
		{
			get{return organisationID;}
			set{organisationID = value;}
		}
		public string CalendarIdentity
		{
			get{return calendarIdentity;}
			set{calendarIdentity = value;}
		}
		public string CalendarPassword
		{
			get{return calendarPassword;}
			set{calendarPassword = value;}
		}
		public List<long> KeywordIDs
		{
			get{return keywordIDs;}
			set{keywordIDs = value;}
		}

		/// <summary>
		/// Maps to the row's ID column.
		/// </summary>
		public long UserID
		{
			get {return lID;}
			set { lID = value;}
		}

		public string LastName
		{
			get { return strLastName;}
			set { strLastName = value;}
		}

		public string FirstName
		{
			get{return strFirstName;}
			set{strFirstName = value;}
		}
		  
        public string Email
        {
            get{return strEmail;}
            set{strEmail = value;}
        }

        public DateTime BirthDate
        {
            get{return dtBirthDate;}
            set{dtBirthDate = value;}
        }


		/// <summary>
		/// A required column in FromDataRow; the value is 85 when the object is built by the
		/// parameterless constructor alone.
		/// </summary>
		public int TimeZoneIndex
		{
			get{return iTimeZoneIndex;}
			set{iTimeZoneIndex = value;}
		}
     
      

		public string SecretOperatorInformation
		{
			get{return secretOperatorInformation;}
			set{secretOperatorInformation = value;}
		}

		public string PersonalInfo
		{
			get{return personalInfo;}
			set{personalInfo = value;}
		}

		public string Username
		{
			get{return username;}
			set { username = value;}
		}

		public string Password
		{
			get{return password;}
			set{password = value;}
		}

		public string Language
		{
			get { return language; }
			set { language = value; }
		}

		/// <summary>
		/// Read from the Disabled column.
		/// </summary>
		public bool IsDisabled
		{
			get{return isDisabled;}
			set{isDisabled = value;}
		}

		public bool UseCalendarBinding
		{
			get{return useCalendarBinding;}
			set{useCalendarBinding = value;}
		}


		public List<CustomField> CustomFields
		{
			get { return customFields; }
			set { customFields = value; }
		}

		public long ReplacerID
		{
			get{return replacerID;}
			set{replacerID = value;}
		}
		public long ManagerID
		{
			get{return managerID;}
			set{managerID = value;}
		}

		public long AddressID
		{
			get{return addressID;}
			set{addressID = value;}
		}

		public int TitleID
		{
			get{return titleID;}
			set{titleID = value;}
		}

		public string FoneticsFirstNames
		{
			get{return foneticsFirstNames;}
			set{foneticsFirstNames = value;}
		}

		public string FoneticsLastNames
		{
			get{return foneticsLastNames;}
			set{foneticsLastNames = value;}
		}
		public string OrganisationPath
		{
			get{return organisationPath;}
			set{organisationPath = value;}
		}
		public int HonorificID
		{ 
			get{return honorificID;}
			set{honorificID = value;}
		}
		public Types.Enums.GenderTypes Gender
		{
			get{return gender;}
			set{gender = value;}
		}

		public long ActivePhoneID
		{
			get{return activePhoneID;}
			set{activePhoneID = value;}
		}

		public long ImageID
		{
			get{return imageID;}
			set{imageID = value;}
		}
	}
}

/*
 * Defines serializable data holders for users: a search-result summary, a full detail record,
 * manager and replacer references, a short search hit, a named custom column value, and an import
 * record carrying per-field change flags. TellusSearchUserInfo.FromDataRow carries most of the
 * logic. It turns one database row into a search summary, derives absence and forwarding state
 * from the absence columns, and builds the active phone and its display text through
 * NumberTranslator and the common phone formatter. The other types are property bags whose
 * constructors replace many null reference arguments with empty instances, so nested members can
 * be read without null checks. UserDetails holds Manager and Replacer instances, and
 * ShortSearchHitInfo extends Manager by writing its protected fields directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using EldaNix.Common;
using EldaNix.SharedStructures.Utilities;
using EldaNix.Types.Enums;

namespace EldaNix.SharedStructures.DataObjects
{
    /// <summary>
    /// User summary for search results, built either through the constructors or from query output
    /// through FromDataRow, which writes the private fields directly instead of going through the
    /// properties.
    /// </summary>
    [Serializable]
    public class TellusSearchUserInfo
    {
        private long            lID;
        private long            lAbsenceProfileID;
        private string          strFirstName;
        private string          strLastName;
        private string          strEmail;
        private int             iTimeZoneIndex;
        /// <summary>
        /// Non-null after either constructor, because a null argument is replaced by an empty
        /// PhoneInfo; the ActivePhone setter can still store null.
        /// </summary>
        private PhoneInfo       activePhone;
        private bool            isAbsent;
        private bool            isForwarded;
        private string          strCompanyName;
        private string          strOrganisationName;
        private DateTime        dtNextWorkingTime;
        /// <summary>
        /// Neither constructor nor FromDataRow sets this, so it starts false and changes only
        /// through Checked.
        /// </summary>
        private bool            bChecked = false;
        /// <summary>
        /// Display form of the active phone, separate from ActivePhone.PhoneNumber; FromDataRow
        /// fills it only when a NumberTranslator is available, otherwise it stays null.
        /// </summary>
        private string          strActivePhoneNumber;
        /// <summary>
        /// Every creation path here leaves this null; only the OtherData setter fills it.
        /// </summary>
        private string          strOtherData = null;
        private string strTitle;
        /// <summary>
        /// Only FromDataRow fills this; both constructors leave it null.
        /// </summary>
        private string strLocation;

        /// <summary>
        /// Chains to the full constructor with -1 for both IDs, empty strings, a null phone and
        /// both absence flags false, so ActivePhone becomes an empty PhoneInfo.
        /// </summary>
        public TellusSearchUserInfo() : this(-1, -1, "", "", "", 85, null, "", "", false, false)
        {
        }

        public TellusSearchUserInfo(
            long    id,
            long    absenceProfileID,
            string  firstName, 
            string  lastName,
            string  email,
            int     timeZoneIndex,
            PhoneInfo activePhone,
            string companyName,
            string organisationName,
            bool    isAbsent,
            bool    isForwarded)
        {
            this.lID                    = id;
            this.lAbsenceProfileID      = absenceProfileID;
            this.strFirstName           = firstName;
            this.strLastName            = lastName;
            this.strEmail               = email;
            this.iTimeZoneIndex         = timeZoneIndex;
            // Replacing a null phone with an empty PhoneInfo lets the default instance and other
            // callers read ActivePhone members without a null check.
            this.activePhone            = activePhone != null ? activePhone : new PhoneInfo();
            this.strCompanyName         = companyName;
            this.strOrganisationName    = organisationName;
            this.isAbsent               = isAbsent;
            this.isForwarded            = isForwarded;
            // Title is not a parameter, so it is set to empty here, while Location is never
            // assigned and stays null; NextWorkingTime keeps DateTime.MinValue.
            this.strTitle = string.Empty;
        }

        /// <summary>
        /// Builds a summary from one result row. UserID, AbsencePriority, AbsenceType and
        /// ReturnTime are indexed directly, and a DataRow throws for an unknown column name, so the
        /// row must contain them; AbsenceProfileID is optional, and the text columns are read
        /// through DataHelper.SafeGetValueFromRow.
        /// </summary>
        public static TellusSearchUserInfo FromDataRow(DataRow row)
        {
            // Starting from the default instance keeps default values for fields the row does not
            // supply, such as Checked and OtherData.
            TellusSearchUserInfo userInfo = new TellusSearchUserInfo();
            
            // A null AbsencePriority means the row has no absence profile.
            bool hasAbsenceProfile              = !(row["AbsencePriority"] is System.DBNull);
            bool absenceTypeIsDisableEntry      = !(row["AbsenceType"] is System.DBNull) && Convert.ToInt32(row["AbsenceType"]) == (int)AbsenceTypes.DisableEntry;
            // True only when a priority exists, the type is not DisableEntry and the priority is
            // below 99; priority 40 with any other type gives true, priority 99 or 150 gives
            // false.
            bool absencePriorityIsLessThenFwd   = hasAbsenceProfile ?  (!absenceTypeIsDisableEntry && Convert.ToInt32(row["AbsencePriority"]) < 99) : false; 
            // Convert.ToInt64 throws on DBNull, so UserID must be non-null.
            userInfo.lID                    = Convert.ToInt64(row["UserID"]);

            // -1 marks both a missing column and a null value.
            userInfo.lAbsenceProfileID      = row.Table.Columns.Contains("AbsenceProfileID") ? ((row["AbsenceProfileID"] != System.DBNull.Value) ? Convert.ToInt64(row["AbsenceProfileID"]) : -1) : -1;
            userInfo.strFirstName           = DataHelper.SafeGetValueFromRow(row, "FirstName");
            userInfo.strLastName            = DataHelper.SafeGetValueFromRow(row, "SurName");
            userInfo.strEmail               = DataHelper.SafeGetValueFromRow(row, "Email");
            userInfo.strOrganisationName     = DataHelper.SafeGetValueFromRow(row, "OrganisationName");
            userInfo.strCompanyName         = DataHelper.SafeGetValueFromRow(row, "CompanyName");
            // A null return time falls back to the current UTC time, not to DateTime.MinValue as
            // the constructors leave it.
            userInfo.dtNextWorkingTime      = (row["ReturnTime"] != System.DBNull.Value ) ? Convert.ToDateTime(row["ReturnTime"]) : DateTime.UtcNow;
      

            // Overrides the value from the default constructor with -1; no time zone is read from
            // the row.
            userInfo.iTimeZoneIndex         = -1;    
            // Worked cases: no priority gives absent; priority 40 with a non-DisableEntry type
            // gives absent; priority 120, or any priority with DisableEntry, gives not absent.
            userInfo.isAbsent               = !hasAbsenceProfile || absencePriorityIsLessThenFwd; 
            // True only when the AbsenceType column exists, is not null and equals
            // PhoneForwarding; it is computed separately from IsAbsent, so both can be true at
            // once.
            userInfo.isForwarded            = row.Table.Columns.Contains("AbsenceType") ? (row["AbsenceType"] != System.DBNull.Value) ? Convert.ToInt32(row["AbsenceType"]) == (int)AbsenceTypes.PhoneForwarding : false : false;

            userInfo.strTitle               = DataHelper.SafeGetValueFromRow(row, "TitleName");
            userInfo.strLocation            = DataHelper.SafeGetValueFromRow(row, "LocationName");

            // Other is kept when the PhoneType text is empty.
            PhoneTypes          phoneType           = PhoneTypes.Other;
            string              strPhoneType        = DataHelper.SafeGetValueFromRow(row, "PhoneType");
            if (strPhoneType.Length > 0)
            {
                // Enum.Parse accepts a member name or a numeric string and throws for an unknown
                // or case-mismatched name, so non-empty column text must match PhoneTypes.
                phoneType = (PhoneTypes)Enum.Parse(typeof(PhoneTypes), strPhoneType);
            }
            // Built from the same row; the translator is passed into the PhoneInfo and, when
            // non-null, used below to produce the display number.
            NumberTranslator    numberTranslator    = NumberTranslator.FromDataRow(row);
            bool                usePublicNumber     = false;
            // bool.TryParse accepts only true or false text in any letter case, so empty or other
            // text ends as false.
            if (!bool.TryParse(DataHelper.SafeGetValueFromRow(row, "UsePublicNumber"), out usePublicNumber))
                usePublicNumber = false;
            // Parsed by the same rule as UsePublicNumber; a true value masks the display number
            // below.
            bool                isPrivate           = false;
            if (!bool.TryParse(DataHelper.SafeGetValueFromRow(row, "IsPrivate"), out isPrivate))
                isPrivate = false;
            // The phone gets -1 as its own ID and the user's ID from the row, together with the
            // PhoneNumber column, the parsed type, the translator and the two parsed flags.
            userInfo.activePhone            = new PhoneInfo(
                -1,
                DataHelper.SafeGetValueFromRow(row, "PhoneNumber"),
                phoneType,
                "",
                false,
                userInfo.lID,
                numberTranslator,
                isPrivate,
                false,
                false,
                usePublicNumber);

            // With no translator the display number is not computed and ActivePhoneNumber stays
            // null, even though ActivePhone is set.
            if (numberTranslator != null && userInfo.activePhone != null)
            {
                // A private number is shown as three asterisks whatever its type, so the real
                // number remains only in ActivePhone. Otherwise a phone whose type value is below
                // TransferCode shows its stored number unchanged, while TransferCode and higher
                // types are formatted by FormatPhoneNumberDynamic from the translator's filter,
                // country, both area code parts and regional setting.
                if (isPrivate)
                    userInfo.strActivePhoneNumber = "***";
                else
                    userInfo.strActivePhoneNumber    = (int)userInfo.activePhone.PhoneType < (int)EldaNix.Types.Enums.PhoneTypes.TransferCode ?
                                                        userInfo.activePhone.PhoneNumber :
                                                        EldaNix.Common.Utilities.FormatPhoneNumberDynamic(
                                                            numberTranslator.Filter,
                                                            numberTranslator.Country,
                                                            numberTranslator.AreacodePart1,
                                                            numberTranslator.AreacodePart2,
                                                            numberTranslator.Regional,
                                                            userInfo.activePhone.PhoneNumber,
                                                            false,
                                                            false);
            }
            return userInfo;
        }

        public long ID
        {
            get { return lID; }
            set { lID = value; }
        }

        public long AbsenceProfileID
        {
            get { return lAbsenceProfileID; }
            set { lAbsenceProfileID = value; }
        }

        public string LastName
        {
            get { return strLastName; }
            set { strLastName = value; }
        }

        public string FirstName
        {
            get { return strFirstName; }
            set { strFirstName = value; }
        }

        public string Email
        {
            get { return strEmail; }
            set { strEmail = value; }
        }

        public int TimeZoneIndex
        {
            get { return iTimeZoneIndex; }
            set { iTimeZoneIndex = value; }
        }

        /// <summary>
        /// The setter accepts null, unlike the constructor, which substitutes an empty PhoneInfo.
        /// </summary>
        public PhoneInfo ActivePhone
        {
            get { return activePhone; }
            set { activePhone = value; }
        }

        public bool IsAbsent
        {
            get { return isAbsent; }
            set { isAbsent = value; }
        }

        public bool IsForwarded
        {
            get { return isForwarded; }
            set { isForwarded = value; }
        }

        public string CompanyName
        {
            get { return strCompanyName; }
            set { strCompanyName = value; }
        }

        public string OrganisationName
        {
            get { return strOrganisationName; }
            set { strOrganisationName = value; }
        }

        public DateTime NextWorkingTime
        {
            get { return dtNextWorkingTime; }
            set { dtNextWorkingTime = value; }
        }

        public bool Checked
        {
            get { return bChecked; }
            set { bChecked = value; }
        }

        /// <summary>
        /// Not recomputed when ActivePhone changes; the two must be kept in step by whoever sets
        /// them.
        /// </summary>
        public string ActivePhoneNumber
        {
            get { return strActivePhoneNumber; }
            set { strActivePhoneNumber = value; }
        }

        public string OtherData
        {
            get { return strOtherData; }
            set { strOtherData = value; }
        }

        public string Title
        {
            get { return strTitle; }
            set { strTitle = value; }
        }

        public string Location
        {
            get { return strLocation; }
            set { strLocation = value; }
        }
    }

    /// <summary>
    /// Full user record. The constructor makes Title, Organisation, both phonetic lists, Manager,
    /// Replacer, ActivePhone and Phones non-null, while Image, ActiveEntry, Address, Honorific and
    /// Location can be null.
    /// </summary>
    [Serializable]
    public class UserDetails
    {
        private long lID;
        private string strFirstName;
        private string strLastName;
        private string strEmail;
        private DateTime dtBirthDate;
        private Title pTitle;
        private Organisation pOrganisation;
        private List<string> arrFoneticFirstName;
        private List<string> arrFoneticLastName;
        private int iTimeZoneIndex;
        private Manager pManager;
        private Replacer pReplacer;
        private PhoneInfo pActivePhone;
        private List<PhoneInfo> pPhones;
        private Image pImage;
        private ActiveEntry pActiveEntry;
        private Address pAddress;
        private DateTime dtLastWorkingTime;
        private DateTime dtNextWorkingTime;
        private int iErrandCount;
        private string secretOperatorInformation;
        private string personalInfo;
        private GenderTypes gender;
        private Honorific honorific;
        private Location location;

        /// <summary>
        /// Passes null for every nested object and 0 for gender, so the constructor fills in empty
        /// Title, Organisation, lists, Manager, Replacer and PhoneInfo but leaves Image,
        /// ActiveEntry, Address, Honorific and Location null; birth date and both working times are
        /// DateTime.MinValue.
        /// </summary>
        public UserDetails() : this(-1, "", "", "", DateTime.MinValue, null, null, null, null, 85, null, null, null,
                                    null, null, null, null, DateTime.MinValue, DateTime.MinValue, 0, "", "", 0,null,null)
        {
        }

        public UserDetails(long id,
                           string firstName,
                           string lastName,
                           string email,
                           DateTime birthDate,
                           Title title,
                           Organisation orgInfo,
                           List<string> foneticFirstName,
                           List<string> foneticLastName,
                           int timeZoneIndex,
                           Manager manager,
                           Replacer replacer,
                           PhoneInfo activePhone,
                           List<PhoneInfo> phones,
                           Image image,
                           ActiveEntry activeEntry,
                           Address address,
                           DateTime lastWorkTime,
                           DateTime nextWorkTime,
                           int errandCount, string secretOpInfo, string personalInfo, GenderTypes gender, Honorific honorific, Location location)
        {
            this.lID = id;
            this.strFirstName = firstName;
            this.strLastName = lastName;
            this.strEmail = email;
            this.dtBirthDate = birthDate;
            this.pTitle = title != null ? title : new Title();
            this.pOrganisation = orgInfo != null ? orgInfo : new Organisation();
            // Lists passed in are stored by reference, so later changes made through the caller's
            // list show up here.
            this.arrFoneticFirstName = foneticFirstName != null ? foneticFirstName : new List<string>();
            this.arrFoneticLastName = foneticLastName != null ? foneticLastName : new List<string>();
            this.iTimeZoneIndex = timeZoneIndex;
            this.pManager = manager != null ? manager : new Manager();
            this.pReplacer = replacer != null ? replacer : new Replacer();
            this.pActivePhone = activePhone != null ? activePhone : new PhoneInfo();
            this.pPhones = phones != null ? phones : new List<PhoneInfo>();
            // An image is kept only when its ImageData length exceeds 10; an image with length 8,
            // like a null argument, leaves Image null.
            this.pImage = image != null && image.ImageData.Length > 10 ? image : null;
            // ActiveEntry, Address, Honorific and Location are stored exactly as passed, with no
            // null substitute.
            this.pActiveEntry = activeEntry;
            this.dtLastWorkingTime = lastWorkTime;
            this.dtNextWorkingTime = nextWorkTime;
            this.pAddress = address;
            this.iErrandCount = errandCount;
            this.secretOperatorInformation = secretOpInfo;
            this.personalInfo = personalInfo;
            this.gender = gender;
            this.honorific = honorific;
            this.location = location;
        }

        public long UserID
        {
            get { return lID; }
            set { lID = value; }
        }

        public string LastName
        {
            get { return strLastName; }
            set { strLastName = value; }
        }

        public string FirstName
        {
            get { return strFirstName; }
            set { strFirstName = value; }
        }

        public string Email
        {
            get { return strEmail; }
            set { strEmail = value; }
        }

        public DateTime BirthDate
        {
            get { return dtBirthDate; }
            set { dtBirthDate = value; }
        }

        public Title Title
        {
            get { return pTitle; }
            set { pTitle = value; }
        }

        public Organisation Organisation
        {
            get { return pOrganisation; }
            set { pOrganisation = value; }
        }

        public List<string> FoneticsFirstName
        {
            get { return arrFoneticFirstName; }
            set { arrFoneticFirstName = value; }
        }

        public List<string> FoneticsLastName
        {
            get { return arrFoneticLastName; }
            set { arrFoneticLastName = value; }
        }

        public int TimeZoneIndex
        {
            get { return iTimeZoneIndex; }
            set { iTimeZoneIndex = value; }
        }

        public Manager Manager
        {
            get { return pManager; }
            set { pManager = value; }
        }

        public Replacer Replacer
        {
            get { return pReplacer; }
            set { pReplacer = value; }
        }

        public PhoneInfo ActivePhone
        {
            get { return pActivePhone; }
            set { pActivePhone = value; }
        }

        public List<PhoneInfo> Phones
        {
            get { return pPhones; }
            set { pPhones = value; }
        }

        /// <summary>
        /// The setter does not apply the ImageData length check used by the constructor.
        /// </summary>
        public Image Image
        {
            get { return pImage; }
            set { pImage = value; }
        }

        public ActiveEntry ActiveEntry
        {
            get { return pActiveEntry; }
            set { pActiveEntry = value; }
        }

        public Address Address
        {
            get { return pAddress; }
            set { pAddress = value; }
        }

        public DateTime LastWorkingTime
        {
            get { return dtLastWorkingTime; }
            set { dtLastWorkingTime = value; }
        }

        public DateTime NextWorkingTime
        {
            get { return dtNextWorkingTime; }
            set { dtNextWorkingTime = value; }
        }

        public int ErrandCount
        {
            get { return iErrandCount; }
            set { iErrandCount = value; }
        }

        public string SecredOperatorInformation
        {
            get { return secretOperatorInformation; }
            set { secretOperatorInformation = value; }
        }

        public string PersonalInfo
        {
            get { return personalInfo; }
            set { personalInfo = value; }
        }

        public GenderTypes Gender
        {
            get { return gender; }
            set { gender = value; }
        }

        public Honorific Honorific
        {
            get { return honorific; }
            set { honorific = value; }
        }

        public Location Location
        {
            get { return location; }
            set { location = value; }
        }
    }

    /// <summary>
    /// Minimal person reference of an ID and two names; the fields are protected so derived types
    /// such as ShortSearchHitInfo can assign them directly.
    /// </summary>
    [Serializable]
    public class Manager
    {
        protected long      lID;
        protected string    strFirstName;
        protected string    strLastName;

        /// <summary>
        /// -1 and empty names mark an unset reference; this is what UserDetails holds when no
        /// manager is given.
        /// </summary>
        public Manager() : this(-1, "", "")
        {
        }

        public Manager(long id, string firstName, string lastName)
        {
            this.lID                = id;
            this.strFirstName       = firstName;
            this.strLastName        = lastName;
        }

        public long ID
        {
            get { return lID; }
            set { lID = value; }
        }

        public string LastName
        {
            get { return strLastName; }
            set { strLastName = value; }
        }

        public string FirstName
        {
            get { return strFirstName; }
            set { strFirstName = value; }
        }
    }

    /// <summary>
    /// Same data as Manager under its own type, so UserDetails keeps its replacer apart from its
    /// manager; both constructors only forward to Manager.
    /// </summary>
    [Serializable]
    public class Replacer : Manager
    {
        public Replacer() : base()
        {
        }

        public Replacer(long id, string firstName, string lastName) : base(id, firstName, lastName)
        {
        }

    }

    public class ShortSearchHitInfo : Manager
    {
        private string orgName;

        public ShortSearchHitInfo() : this(-1, "", "", "")
        {
        }

        /// <summary>
        /// Manager's parameterless constructor runs first and sets -1 and empty names, then all
        /// three inherited fields are overwritten; arguments (7, "A", "B", "C") end with ID 7 and
        /// FullOrgName "C".
        /// </summary>
        public ShortSearchHitInfo(long id, string fname, string lname, string org)
        {
            this.lID = id;
            this.strFirstName = fname;
            this.strLastName = lname;
            this.orgName = org;
        }

        public string FullOrgName
        {
            get { return orgName; }
            set { orgName = value; }
        }
    }

    /// <summary>
    /// Column name and value pair; both default to empty strings and neither is checked.
    /// </summary>
    [Serializable]
    public class UserdefinedColumn
    {
        private string          strColumnName;
        private string          strValue;

        public UserdefinedColumn() : this("", "")
        {
        }
        
        public UserdefinedColumn(string columnName, string value)
        {
            this.strColumnName      = columnName;
            this.strValue           = value;
        }

        public string ColumnName
        {
            get { return strColumnName; }
            set { strColumnName = value; }
        }

        public string Value
        {
            get { return strValue; }
            set { strValue = value; }
        }
    }

    /// <summary>
    /// Import record that extends the export record with a save action and one flag per imported
    /// field. All flags start false, and only their setters change them, so a field counts as
    /// changed only after code sets its flag.
    /// </summary>
    [Serializable]
    public class TellusImportUserInfo : TellusExportUserInfo
    {
        /// <summary>
        /// Not initialised, so it holds the ImportSaveActions value 0 until SaveAction is set.
        /// </summary>
        private ImportSaveActions saveAction;
        /// <summary>
        /// Exposed through the ID property as a bool defaulting to false.
        /// </summary>
        private bool id = false;
        private bool firstNameChanged = false;
        private bool lastNameChanged = false;
        private bool emailChanged = false;
        private bool calendarIdentityChanged = false;
        private bool calendarPasswordChanged = false;
        private bool birthDateChanged = false;
        private bool organisationIDChanged = false;
        private bool organisationPathChanged = false;
        private bool timeZoneIndexChanged = false;
        private bool secretOperatorInformationChanged = false;
        private bool personalInfoChanged = false;
        private bool usernameChanged = false;
        private bool passwordChanged = false;
        private bool languageChanged = false;
        private bool isDisabledChanged = false;
        private bool useCalendarBindingChanged = false;
        private bool defaultReturnTimeChanged = false;
        private bool messageSettingsChanged = false;
        private bool defaultSchemaIDChanged = false;
        private bool calendarPreTimeChanged = false;
        private bool calendarPostTimeChanged = false;
        private bool keywordIDsChanged = false;
        private bool sortOrderChanged = false;
        
        /// <summary>
        /// Flags named after single referenced values, from gender through image.
        /// </summary>
        private bool genderChanged = false;
        private bool honorificIDChanged = false;
        private bool titleIDChanged = false;
        private bool roleIDChanged = false;
        private bool addressIDChanged = false;
        private bool managerIDChanged = false;
        private bool replacerIDChanged = false;
        private bool activePhoneIDChanged = false;
        private bool imageIDChanged = false;

        /// <summary>
        /// Flags for the collection fields: custom fields and the two Fonetics name lists.
        /// </summary>
        private bool customFieldsChanged = false;
        private bool foneticsLastNamesChanged = false;
        private bool foneticsFirstNamesChanged = false;

        public ImportSaveActions SaveAction
        {
            get { return saveAction; }
            set { saveAction = value; }
        }

        public bool ID
        {
            get { return id; }
            set { id = value; }
        }

        public bool LastNameChanged
        {
            get { return lastNameChanged; }
            set { lastNameChanged = value; }
        }

        public bool FirstNameChanged
        {
            get { return firstNameChanged; }
            set { firstNameChanged = value; }
        }

        public bool CalendarIdentityChanged
        {
            get { return calendarIdentityChanged; }
            set { calendarIdentityChanged = value; }
        }

        public bool CalendarPasswordChanged
        {
            get { return calendarPasswordChanged; }
            set { calendarPasswordChanged = value; }
        }

        public bool EmailChanged
        {
            get { return emailChanged; }
            set { emailChanged = value; }
        }

        public bool BirthDateChanged
        {
            get { return birthDateChanged; }
            set { birthDateChanged = value; }
        }

        public bool OrganisationIDChanged
        {
            get { return organisationIDChanged; }
            set { organisationIDChanged = value; }
        }

        public bool OrganisationPathChanged
        {
            get { return organisationPathChanged; }
            set { organisationPathChanged = value; }
        }

        public bool TimeZoneIndexChanged
        {
            get { return timeZoneIndexChanged; }
            set { timeZoneIndexChanged = value; }
        }

        public bool SecretOperatorInformationChanged
        {
            get { return secretOperatorInformationChanged; }
            set { secretOperatorInformationChanged = value; }
        }

        public bool PersonalInfoChanged
        {
            get { return personalInfoChanged; }
            set { personalInfoChanged = value; }
        }


        public bool UsernameChanged
        {
            get { return usernameChanged; }
            set { usernameChanged = value; }
        }

        public bool PasswordChanged
        {
            get { return passwordChanged; }
            set { passwordChanged = value; }
        }

        public bool LanguageChanged
        {
            get { return languageChanged; }
            set { languageChanged = value; }
        }

        public bool IsDisabledChanged
        {
            get { return isDisabledChanged; }
            set { isDisabledChanged = value; }
        }

        public bool UseCalendarBindingChanged
        {
            get { return useCalendarBindingChanged; }
            set { useCalendarBindingChanged = value; }
        }

        public bool DefaultReturnTimeChanged
        {
            get { return defaultReturnTimeChanged; }
            set { defaultReturnTimeChanged = value; }
        }

        public bool MessageSettingsChanged
        {
            get { return messageSettingsChanged; }
            set { messageSettingsChanged = value; }
        }

        public bool DefaultSchemaIDChanged
        {
            get { return defaultSchemaIDChanged; }
            set { defaultSchemaIDChanged = value; }
        }

        /// <summary>
        /// The pre and post calendar time flags are independent, so each must be set on its own.
        /// </summary>
        public bool CalendarPostTimeChanged
        {
            get { return calendarPostTimeChanged; }
            set { calendarPostTimeChanged = value; }
        }

        public bool CalendarPreTimeChanged
        {
            get { return calendarPreTimeChanged; }
            set { calendarPreTimeChanged = value; }
        }

        public bool SortOrderChanged
        {
            get { return sortOrderChanged; }
            set { sortOrderChanged = value; }
        }

        public bool GenderChanged
        {
            get { return genderChanged; }
            set { genderChanged = value; }
        }

        public bool HonorificIDChanged
        {
            get { return honorificIDChanged; }
            set { honorificIDChanged = value; }
        }

        public bool RoleIDChanged
        {
            get { return roleIDChanged; }
            set { roleIDChanged = value; }
        }

        public bool TitleIDChanged
        {
            get { return titleIDChanged; }
            set { titleIDChanged = value; }
        }

        public bool ReplacerIDChanged
        {
            get { return replacerIDChanged; }
            set { replacerIDChanged = value; }
        }

        public bool ManagerIDChanged
        {
            get { return managerIDChanged; }
            set { managerIDChanged = value; }
        }

        public bool AddressIDChanged
        {
            get { return addressIDChanged; }
            set { addressIDChanged = value; }
        }

        public bool ImageIDChanged
        {
            get { return imageIDChanged; }
            set { imageIDChanged = value; }
        }

        public bool ActivePhoneIDChanged
        {
            get { return activePhoneIDChanged; }
            set { activePhoneIDChanged = value; }
        }

        public bool KeywordIDsChanged
        {
            get { return keywordIDsChanged; }
            set { keywordIDsChanged = value; }
        }

        public bool CustomFieldsChanged
        {
            get { return customFieldsChanged; }
            set { customFieldsChanged = value; }
        }

        public bool FoneticsFirstNamesChanged
        {
            get { return foneticsFirstNamesChanged; }
            set { foneticsFirstNamesChanged = value; }
        }

        /// <summary>
        /// Like every flag here, this is a plain getter and setter; setting it runs no comparison
        /// with any old value.
        /// </summary>
        public bool FoneticsLastNamesChanged
        {
            get { return foneticsLastNamesChanged; }
            set { foneticsLastNamesChanged = value; }
        }
    }
}

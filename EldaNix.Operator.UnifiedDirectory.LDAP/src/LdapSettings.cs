using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices.Protocols;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using EldaNix.Cryptography;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.UnifiedDirectory.LDAP.Interfaces;

namespace EldaNix.Operator.UnifiedDirectory.LDAP
{
    /// <summary>
    /// Class holding settings for LDAP based unified directory
    /// </summary>
    public class LdapSettings : ICloneable
    {
        /// <summary>
        /// Specifies the encryption type to use when connecting to a LDAP server (if any)
        /// </summary>
        public enum LdapEncryption
        {
            /// <summary>No encryption</summary>
            None = 0,
            /// <summary>Use Ldaps</summary>
            Ldaps,
            /// <summary>Use TLS</summary>
            Tls
        }

        /// <summary>
        /// Specifies the attributes available to redirect into fixed lookup properties
        /// </summary>
        public enum LdapMappingAttribute
        {
            /// <summary>Unused</summary>
            None,
            /// <summary>unique id</summary>
            UniqueId,
            /// <summary>First name</summary>
            Firstname,
            /// <summary>Surname / Last name</summary>
            Surname,
            /// <summary>Common Name</summary>
            CommonName,
            /// <summary>Title / Position</summary>
            Title,
            /// <summary>EMail Address(es)</summary>
            Email,
            /// <summary>Business Phone(s)</summary>
            Phone,
            /// <summary>Mobile Phone(s)</summary>
            Mobile,
            /// <summary>Home Phone(s)</summary>
            HomePhone,
            /// <summary>Fax Number(s)</summary>
            Fax,
            /// <summary>ISDN Number(s)</summary>
            IsdnNumber,
            /// <summary>Postal Address(es)</summary>
            PostalAddress,
            /// <summary>Postal Code</summary>
            PostalCode,
            /// <summary>City</summary>
            City,
            /// <summary>Country</summary>
            Country,
            /// <summary>Picture / Photo</summary>
            UserImage,
            /// <summary>Company Name</summary>
            Company,
            /// <summary>Department Name</summary>
            Department,
            /// <summary>Office No / Room No</summary>
            Room,
            /// <summary>Group Name</summary>
            Group,
            /// <summary>Pager</summary>
            Pager,
            /// <summary>First optional attribute name to mapp</summary>
            Optional1,
            /// <summary>Second optional attribute nae to mapp</summary>
            Optional2,
            /// <summary>Third optional attribute nae to mapp</summary>
            Optional3,
            /// <summary>Fourth optional attribute nae to mapp</summary>
            Optional4,
            /// <summary>Fith optional attribute nae to mapp</summary>
            Optional5
        }

        /// <summary>
        /// Constant to encrypt / decrypt credentials with
        /// </summary>
        private const string SECRETKEY = "<DESKEY>";

        /// <summary>
        /// Current settings version
        /// </summary>
        private const int SettingsVersionNo = 2;

        /// <summary>
        /// Property backing field
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _settingsVersion;

        /// <summary>
        /// Property backing field
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _ldapServer;

        /// <summary>
        /// Property backing field
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private LdapEncryption _encryptionType;

        /// <summary>
        /// Property backing field
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private NetworkCredential _credentials;

        /// <summary>
        /// Property backing field
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private AuthType _authenticationType;

        /// <summary>
        /// Property backing field
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _ldapBaseDn;

        /// <summary>
        /// Property backing field
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _sizeLimit;

        /// <summary>
        /// Property backing field
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private TimeSpan _timeLimit;

        /// <summary>
        /// Property backing field
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _ldapObjectClassFilter;

        /// <summary>
        /// Property backing field
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _searchByFirstName;

        /// <summary>
        /// Property backing field
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<ILdapSearchable> _searchables;

        /// <summary>
        /// Property backing field
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Dictionary<string, LdapAttributeDisplayInfo> _attributeDisplays;

        /// <summary>
        /// Initializes a new instance of the <see cref="LdapSettings"/> class.
        /// </summary>
        public LdapSettings()
        {
            // New instances always carry the current format version, which ToXml writes out.
            SettingsVersion = SettingsVersionNo;
            LdapServer = string.Empty;
            EncryptionType = LdapEncryption.None;
            Credentials = new NetworkCredential();
            AuthenticationType = AuthType.Anonymous;
            LdapBaseDn = string.Empty;
            // Searches return at most 100 entries unless the limit is changed.
            SizeLimit = 100;
            // A zero span is the default time limit.
            TimeLimit = new TimeSpan(0, 0, 0, 0);
            SearchByFirstName = false;
            LdapObjectClassFilter = "inetOrgPerson";
            AttributeDisplays = GetDefaultAttributeMappings();
            Searchables = GetDefaultSearchables();
        }

        /// <summary>
        /// Gets or sets the settings version.
        /// </summary>
        /// <value>The version no.</value>
        public int SettingsVersion
        {
            get { return _settingsVersion; }
            set { _settingsVersion = value; }
        }

        /// <summary>
        /// Gets or sets the ldap server (IP/Hostname{:port})
        /// </summary>
        /// <value>
        /// The ldap server.
        /// </value>
        public string LdapServer
        {
            get { return _ldapServer; }
            set { _ldapServer = value; }
        }

        /// <summary>
        /// Gets or sets the type of the encryption.
        /// </summary>
        /// <value>
        /// The type of the encryption.
        /// </value>
        public LdapEncryption EncryptionType
        {
            get { return _encryptionType; }
            set { _encryptionType = value; }
        }

        /// <summary>
        /// Gets or sets the credentials.
        /// </summary>
        /// <value>
        /// The credentials.
        /// </value>
        public NetworkCredential Credentials
        {
            get { return _credentials; }
            set { _credentials = value; }
        }

        /// <summary>
        /// Gets or sets the type of the authentication.
        /// </summary>
        /// <value>
        /// The type of the authentication.
        /// </value>
        public AuthType AuthenticationType
        {
            get { return _authenticationType; }
            set { _authenticationType = value; }
        }

        /// <summary>
        /// Gets or sets the LDAP base dn.
        /// </summary>
        /// <value>
        /// The LDAP base dn.
        /// </value>
        public string LdapBaseDn
        {
            get { return _ldapBaseDn; }
            set { _ldapBaseDn = value; }
        }

        /// <summary>
        /// Gets or sets the size limit.
        /// </summary>
        /// <value>
        /// The size limit.
        /// </value>
        public int SizeLimit
        {
            get { return _sizeLimit; }
            set { _sizeLimit = value; }
        }

        /// <summary>
        /// Gets or sets the time limit.
        /// </summary>
        /// <value>
        /// The time limit.
        /// </value>
        public TimeSpan TimeLimit
        {
            get { return _timeLimit; }
            set { _timeLimit = value; }
        }

        /// <summary>
        /// Gets or sets the LDAP object class filter.
        /// </summary>
        /// <value>
        /// The LDAP object class filter.
        /// </value>
        public string LdapObjectClassFilter
        {
            get { return _ldapObjectClassFilter; }
            set { _ldapObjectClassFilter = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether search by first name / givenName should be used in combination with attribute
        /// cn (common name) vs. just using include / exclude options (val=val*)
        /// </summary>
        /// <value>
        ///   <c>true</c> if [search by first name]; otherwise, <c>false</c>.
        /// </value>
        public bool SearchByFirstName
        {
            get { return _searchByFirstName; }
            set { _searchByFirstName = value; }
        }

        /// <summary>
        /// Gets or sets the attributes that are searchable / sortable in UI lists
        /// </summary>
        /// <value>
        /// The searchables.
        /// </value>
        public List<ILdapSearchable> Searchables
        {
            get { return _searchables; }
            set { _searchables = value; }
        }

        /// <summary>
        /// Gets or sets the attribute display information collection
        /// </summary>
        /// <value>
        /// The attribute displays.
        /// </value>
        public Dictionary<string, LdapAttributeDisplayInfo> AttributeDisplays
        {
            get { return _attributeDisplays; }
            set { _attributeDisplays = value; }
        }

        /// <summary>
        /// Creates the default settings.
        /// </summary>
        /// <returns></returns>
        public static LdapSettings CreateDefaultSettings()
        {
            return new LdapSettings();
        }

        /// <summary>
        /// Creates the settings document.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        public static SettingsDocument CreateSettingsDocument(string name, LdapSettings settings)
        {
            var doc = new SettingsDocument(name);
            // Ldap
            doc["LDAPBaseDN"].Value = settings.LdapBaseDn;
            doc["LDAPObjectClassFilter"].Value = settings.LdapObjectClassFilter;
            doc["LDAPServer"].Value = settings.LdapServer;
            doc["AuthenticationType"].Value = settings.AuthenticationType.ToString();
            doc["Username"].Value = settings.Credentials.UserName;
            doc["Password"].Value = settings.EncryptData(settings.Credentials.Password);
            // The version stamp marks the password entry as encrypted output of EncryptData,
            // separate from the other plain-text entries.
            doc["Password"].Version = 1;
            doc["EncryptionType"].Value = settings.EncryptionType.ToString();
            doc["SizeLimit"].Value = settings.SizeLimit.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Fractional seconds are truncated by the int cast. For example, 2.9 seconds is saved
            // as "2".
            doc["TimeLimit"].Value = ((int)settings.TimeLimit.TotalSeconds).ToString(System.Globalization.CultureInfo.InvariantCulture);
            // New unified settings
            doc["Searchables"].Value = ToXml(settings.Searchables).ToString(SaveOptions.DisableFormatting);
            return doc;
        }

        /// <summary>
        /// Froms the settings document.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns></returns>
        public static LdapSettings FromSettingsDocument(SettingsDocument doc)
        {
            var ret = new LdapSettings();

            // Ldap
            if (!string.IsNullOrEmpty(doc["LDAPBaseDN"].Value)) ret.LdapBaseDn = doc["LDAPBaseDN"].Value;
            if (!string.IsNullOrEmpty(doc["LDAPObjectClassFilter"].Value)) ret.LdapObjectClassFilter = doc["LDAPObjectClassFilter"].Value;
            if (!string.IsNullOrEmpty(doc["LDAPServer"].Value)) ret.LdapServer = doc["LDAPServer"].Value;

            // Legacy "AttributeMappings" wins over "Searchables" when both are present. They are
            // converted into searchables, so a document holding old mappings never reads its newer
            // list until the mappings entry is cleared.
            if (!string.IsNullOrEmpty(doc["AttributeMappings"].Value))
            {
                System.Diagnostics.Trace.WriteLine("Ldap: Converting legacy attribute mappings into ldap searchable objects...");
                ret.Searchables = LdapSearchable.ToSearchables(AttributeMappingsFromXml(doc["AttributeMappings"].Value));
            }
            else if (!string.IsNullOrEmpty(doc["Searchables"].Value))
            {
                ret.Searchables = SearchablesFromXml(doc["Searchables"].Value);
            }

            // Enum.Parse is case-sensitive here and throws on an unknown name. Unlike the
            // migration path, this method does not catch, so a bad value aborts the whole load.
            if (!string.IsNullOrEmpty(doc["AuthenticationType"].Value)) ret.AuthenticationType = (AuthType)Enum.Parse(typeof(AuthType), doc["AuthenticationType"].Value);
            // Credentials are only replaced when a user name is stored. A password with no user
            // name is ignored, and the default empty NetworkCredential stays.
            if (!string.IsNullOrEmpty(doc["Username"].Value))
            {
                var username = doc["Username"].Value ?? string.Empty;
                var password = doc["Password"].Value ?? string.Empty;
                ret.Credentials = new NetworkCredential(username, ret.DecryptData(password));
            }
            if (!string.IsNullOrEmpty(doc["EncryptionType"].Value)) ret.EncryptionType = (LdapEncryption)Enum.Parse(typeof(LdapEncryption), doc["EncryptionType"].Value);
            if (!string.IsNullOrEmpty(doc["SizeLimit"].Value)) ret.SizeLimit = Convert.ToInt32(doc["SizeLimit"].Value);
            // TimeLimit is stored as whole seconds. For example, "90" becomes 00:01:30, and a
            // stored 0 keeps the meaning of the default zero span.
            if (!string.IsNullOrEmpty(doc["TimeLimit"].Value)) ret.TimeLimit = new TimeSpan(0, 0, 0, Convert.ToInt32(doc["TimeLimit"].Value));

            return ret;
        }

        /// <summary>
        /// Migrates from settings document.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns></returns>
        public static LdapSettings MigrateFromSettingsDocument(SettingsDocument doc)
        {
            var ret = new LdapSettings();
            // Any failure, such as a bad enum name or a non-numeric limit, ends the migration
            // silently. Fields assigned before the failure keep their migrated values and the rest
            // keep constructor defaults.
            try
            {
                // Ldap
                if (!string.IsNullOrEmpty(doc["LdapbaseDn"].Value)) ret.LdapBaseDn = doc["LdapbaseDn"].Value;
                if (!string.IsNullOrEmpty(doc["LdapObjectClass"].Value)) ret.LdapObjectClassFilter = doc["LdapObjectClass"].Value;
                if (!string.IsNullOrEmpty(doc["LdapHost"].Value)) ret.LdapServer = doc["LdapHost"].Value;
                if (!string.IsNullOrEmpty(doc["LdapMappings"].Value))
                {
                    var mappings = AttributeMappingsFromXml(doc["LdapMappings"].Value);
                    // An empty or unparseable legacy mapping leaves the default searchables in
                    // place instead of replacing them with an empty list.
                    if (mappings != null && mappings.Count > 0)
                    {
                        ret.Searchables = LdapSearchable.ToSearchables(mappings);
                    }
                }
                if (!string.IsNullOrEmpty(doc["LdapAuthType"].Value)) ret.AuthenticationType = (AuthType)Enum.Parse(typeof(AuthType), doc["LdapAuthType"].Value);
                if (!string.IsNullOrEmpty(doc["LdapUser"].Value))
                {
                    var username = doc["LdapUser"].Value ?? string.Empty;
                    var password = doc["LdapPwd"].Value ?? string.Empty;
                    ret.Credentials = new NetworkCredential(username, ret.DecryptData(password));
                }


                if (!string.IsNullOrEmpty(doc["LdapEncType"].Value)) ret.EncryptionType = (LdapEncryption)Enum.Parse(typeof(LdapEncryption), doc["LdapEncType"].Value);
                if (!string.IsNullOrEmpty(doc["LdapSizeLimit"].Value)) ret.SizeLimit = Convert.ToInt32(doc["LdapSizeLimit"].Value);
                if (!string.IsNullOrEmpty(doc["LdapTimeLimit"].Value)) ret.TimeLimit = new TimeSpan(0, 0, 0, Convert.ToInt32(doc["LdapTimeLimit"].Value));
            }
            catch
            {
                // ignored
            }
            return ret;
        }

        /// <summary>
        /// Default search and select attributes defined
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, LdapAttributeDisplayInfo> GetDefaultAttributeMappings()
        {
            // Image indices 0 to 4 follow Optional1 to Optional5 in order. Each dictionary key
            // equals the entry's Name.
            return new Dictionary<string, LdapAttributeDisplayInfo>
                {
                    { "Optional1", new LdapAttributeDisplayInfo { Description = "Optional 1", ImageIndex = 0, Name = "Optional1" } },
                    { "Optional2", new LdapAttributeDisplayInfo { Description = "Optional 2", ImageIndex = 1, Name = "Optional2" } },
                    { "Optional3", new LdapAttributeDisplayInfo { Description = "Optional 3", ImageIndex = 2, Name = "Optional3" } },
                    { "Optional4", new LdapAttributeDisplayInfo { Description = "Optional 4", ImageIndex = 3, Name = "Optional4" } },
                    { "Optional5", new LdapAttributeDisplayInfo { Description = "Optional 5", ImageIndex = 4, Name = "Optional5" } }
                };
        }

        /// <summary>
        /// Default search and select attributes defined
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, LdapAttributeDisplayInfo> GetDefaultAttributeMappings(string xml)
        {
            try
            {
                var ret = new Dictionary<string, LdapAttributeDisplayInfo>();
                // Null or empty XML gives the five default optional entries instead of an empty
                // dictionary.
                if (string.IsNullOrEmpty(xml)) return GetDefaultAttributeMappings();

                var xdoc = XDocument.Parse(xml);
                var infos = from a in xdoc.Element("DisplayMappings").Descendants()
                            where a.HasAttributes
                            select new LdapAttributeDisplayInfo
                            {
                                Name = a.Attribute("name").Value,
                                Description = a.Attribute("descr").Value,
                                ImageIndex = Convert.ToInt32(a.Attribute("image").Value)
                            };

                foreach (var info in infos)
                {
                    try
                    {
                        // The first entry with a given name wins and later duplicates are skipped.
                        // A missing attribute or non-numeric image makes the whole parse fall back
                        // to the defaults.
                        if (!ret.ContainsKey(info.Name))
                        {
                            ret.Add(info.Name, info);
                        }
                    }
                    catch { }
                }

                return ret;
            }
            catch
            {
                return GetDefaultAttributeMappings();
            }
        }

        /// <summary>
        /// To the xml.
        /// </summary>
        /// <param name="searchables">The searchables.</param>
        /// <returns></returns>
        private static XElement ToXml(List<ILdapSearchable> searchables)
        {
            var xSearchables = new XElement("Searchables");
            foreach (var searchable in searchables)
            {
                xSearchables.Add(searchable.ToXml());
            }
            return xSearchables;
        }

        /// <summary>
        /// Parses the searchables from the specified XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns></returns>
        private static List<ILdapSearchable> SearchablesFromXml(string xml)
        {
            try
            {
                var xDoc = XElement.Parse(xml);
                // Entries whose SearchType is 0 are dropped. Any parse error returns an empty list
                // instead of propagating.
                var search = xDoc.Descendants("Searchable").Select(LdapSearchable.Parse).Where(a => (int)a.SearchType != 0).ToList();
                return search.Cast<ILdapSearchable>().ToList();
            }
            catch
            {
                return new List<ILdapSearchable>();
            }
        }

        /// <summary>
        /// Parses the searchables from the specified nodes.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        /// <returns></returns>
        private static List<ILdapSearchable> SearchablesFromXml(IEnumerable<XElement> nodes)
        {
            // Only a null sequence yields the defaults. An empty sequence goes on to parse an
            // empty string, which returns an empty list.
            if (nodes == null) return GetDefaultSearchables();
            var sb = new StringBuilder();
            foreach (var xElement in nodes) sb.Append(xElement);
            return SearchablesFromXml(sb.ToString());
        }

        /// <summary>
        /// Attributes the mappings from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns></returns>
        public static Dictionary<LdapMappingAttribute, string> AttributeMappingsFromXml(IEnumerable<XElement> xml)
        {
            var sb = new StringBuilder();
            foreach (var xElement in xml) sb.Append(xElement);
            return AttributeMappingsFromXml(sb.ToString());
        }

        /// <summary>
        /// Attributes the mappings from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns></returns>
        public static Dictionary<LdapMappingAttribute, string> AttributeMappingsFromXml(string xml)
        {
            try
            {
                var ret = new Dictionary<LdapMappingAttribute, string>();
                var xdoc = XDocument.Parse(xml);
                var keys = from a in xdoc.Element("Mappings").Descendants()
                           where a.HasAttributes
                           select new { 
                               Key = a.Attribute("key").Value, 
                               Value = a.Attribute("value").Value 
                           };

                foreach (var key in keys)
                {
                    try
                    {
                        // Keys that are not LdapMappingAttribute names, or that repeat, throw
                        // inside the inner try and are skipped one by one. The rest of the
                        // mappings still load.
                        var k = (LdapMappingAttribute)Enum.Parse(typeof(LdapMappingAttribute), key.Key);
                        ret.Add(k, key.Value);
                    }
                    catch { }
                }

                return ret;
            }
            catch
            {
                return new Dictionary<LdapMappingAttribute, string>();
            }
        }

        /// <summary>
        /// Default search attributes
        /// </summary>
        /// <returns></returns>
        public static List<ILdapSearchable> GetDefaultSearchables()
        {
            // The order of this list is the default order of the searchables. Common name "cn" is
            // used for GivenName, while FirstName maps to "givenname". The photo and unique id can
            // be searched but are not selectable. The unique id, the identifier a result's details are
            // fetched by, matches exactly (an approximate match finds "jsmithers" for "jsmith").
            return new List<ILdapSearchable>
            {
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.GivenName)) { LdapAttributeName = "cn" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.Title)) { LdapAttributeName = "title" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.Company)){ LdapAttributeName = "o" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.Department)) { LdapAttributeName = "ou" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.Email)) { LdapAttributeName = "mail" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.Phone)) { LdapAttributeName = "telephonenumber" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.IsdnNumber)) { LdapAttributeName = "internationalisdnnumber" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.Mobile)) { LdapAttributeName = "mobile" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.Country)) { LdapAttributeName = "c" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.PostalAddress)) { LdapAttributeName = "postaladdress" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.Zip)) { LdapAttributeName = "postalcode" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.City)) { LdapAttributeName = "l" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.FirstName)) { LdapAttributeName = "givenname" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.Surname)) { LdapAttributeName = "sn" },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.UserImage)) { LdapAttributeName = "jpegphoto", IsSelectable = false },
                new LdapSearchable(Searchable.GetDefaultSearchable(WellKnownSearchType.UniqueId)) { LdapAttributeName = "uid", IsSearchable = true, IsSelectable = false, Filter = SearchFilter.Equals }
            };
        }

        /// <summary>
        /// Converts to XML.
        /// </summary>
        /// <returns></returns>
        public string ToXml()
        {
            var xDoc = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                new XElement("LdapSettings",
                new XAttribute("version", SettingsVersion),
                new XElement("Server", LdapServer),
                new XElement("BaseDN", LdapBaseDn),
                new XElement("ObjectClass", LdapObjectClassFilter),
                new XElement("EncType", EncryptionType),
                new XElement("AuthType", AuthenticationType),
                new XElement("User", Credentials.UserName),
                new XElement("Pwd", EncryptData(Credentials.Password)),
                new XElement("SizeLimit", SizeLimit),
                new XElement("TimeLimit", (int)TimeLimit.TotalSeconds),
                ToXml(Searchables)
            ));

            // The XML is written indented and with its declaration. FromXml accepts this output as
            // version 2.
            return xDoc.ToString(SaveOptions.None);
        }

        /// <summary>
        /// Evaluates the Xml document and returns an LdapSettings object per version tag (already decrypted if necessary)
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns></returns>
        public LdapSettings FromXml(string xml)
        {
            // Load XDocument
            var xDoc = XDocument.Parse(xml);

            // The root must carry a "version" attribute. Without it the format cannot be chosen,
            // so the import is refused instead of guessed.
            if (xDoc.Root == null || !xDoc.Root.HasAttributes || xDoc.Root.Attribute("version") == null) throw new InvalidOperationException("Failed to parse settings, can't import the settings...");

            var sVersion = xDoc.Root.Attribute("version").Value;
            int version;
            if (!int.TryParse(sVersion, out version)) throw new InvalidOperationException("Failed to parse version, can't import the settings...");
            // Documents from a newer settings version are rejected. Older versions are accepted
            // and routed to their own loader.
            if (version > SettingsVersionNo) throw new InvalidOperationException(string.Format("Settings document version mismatch; found {0} and expected is <= {1}", version, SettingsVersionNo));

            return CreateSettingsFromXml(xDoc, version);
        }

        private LdapSettings CreateSettingsFromXml(XDocument xDoc, int version)
        {
            LdapSettings[] settings = null;
            switch (version)
            {
                case 1:
                    // Version 1 stores attribute mappings, which are converted to searchables.
                    // Version 2 stores the searchables directly.
                    settings = xDoc.Elements().Select(LoadFromXmlV1).ToArray();
                    break;
                case 2:
                    settings = xDoc.Elements().Select(LoadFromXmlV2).ToArray();
                    break;
            }

            // Only the root element is selected, so at most one settings object results. Versions
            // with no loader case give null instead of throwing.
            return settings != null && settings.Length > 0 ? settings[0] : null;
        }

        #region XML helpers
        private static string GetElementValueOrNull(XElement element)
        {
            var ret = element != null ? element.Value : null;
            // A missing element reads as an empty string, never null. Text fields then default to
            // empty, while Enum.Parse on an empty string throws in the loaders.
            return ret ?? string.Empty;
        }
        #endregion

        /// <summary>
        /// Encrypts the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public string EncryptData(string data)
        {
            // An empty or null password is stored as an empty string rather than as ciphertext.
            // DecryptData relies on this to skip decryption for empty values.
            return !string.IsNullOrEmpty(data) ? Crypto.AesEncrypt(data) : string.Empty;
        }

        /// <summary>
        /// Decrypts the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public string DecryptData(string data)
        {
            // Null or empty input decrypts to an empty string without calling the crypto layer. An
            // unset password therefore round-trips as empty.
            if (string.IsNullOrEmpty(data)) return string.Empty;
            var retVal = Crypto.AesDecrypt(data);
            // Stored passwords are tried with AES first; only when that yields null or empty does
            // it fall back to DES with the class key. So values written in the older DES form
            // still load, and any later save writes them back as AES.
            return !string.IsNullOrEmpty(retVal) ? retVal : Crypto.DESDecrypt(data, SECRETKEY);
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns></returns>
        public LdapSettings Clone()
        {
            // MemberwiseClone copies references, so only Searchables is deep-copied. Credentials
            // and AttributeDisplays stay shared with the source, and a change through one instance
            // shows in the other.
            var x = (LdapSettings)MemberwiseClone();
            if (x.Searchables != null && x.Searchables.Count > 0)
            {
                // Each element is cloned into a new list so that editing a searchable on the copy
                // leaves the source untouched. A null or empty list stays the shared reference.
                var arr = x.Searchables.ToArray();
                x.Searchables = new List<ILdapSearchable>(arr.Length);
                foreach (var arrEl in arr)
                {
                    x.Searchables.Add((ILdapSearchable)arrEl.Clone());
                }
            }
            return x;
        }

        #region XML parsers

        /// <summary>
        /// LdapSettings displayed info for an Attribute
        /// </summary>
        public class LdapAttributeDisplayInfo
        {
            /// <summary>
            /// Property backing field
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _name;

            /// <summary>
            /// Property backing field
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _description;

            /// <summary>
            /// Property backing field
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _imageIndex;

            /// <summary>
            /// Initializes a new instance of the <see cref="LdapAttributeDisplayInfo"/> class.
            /// </summary>
            public LdapAttributeDisplayInfo()
            {
                Name = string.Empty;
                Description = string.Empty;
                ImageIndex = -1;
            }

            /// <summary>
            /// Gets or sets the name.
            /// </summary>
            /// <value>
            /// The name.
            /// </value>
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            /// <summary>
            /// Gets or sets the description.
            /// </summary>
            /// <value>
            /// The description.
            /// </value>
            public string Description
            {
                get { return _description; }
                set { _description = value; }
            }

            /// <summary>
            /// Gets or sets the index of the image.
            /// </summary>
            /// <value>
            /// The index of the image.
            /// </value>
            public int ImageIndex
            {
                get { return _imageIndex; }
                set { _imageIndex = value; }
            }
        }

        /// <summary>
        /// Loads from XML v1.
        /// </summary>
        /// <param name="xDoc">The XML document.</param>
        /// <returns></returns>
        private LdapSettings LoadFromXmlV1(XElement xDoc)
        {
            var ret = new LdapSettings();
            ret.LdapServer = GetElementValueOrNull(xDoc.Element("Server"));
            ret.LdapBaseDn = GetElementValueOrNull(xDoc.Element("BaseDN"));
            ret.LdapObjectClassFilter = GetElementValueOrNull(xDoc.Element("ObjectClass"));
            ret.Credentials = new NetworkCredential(GetElementValueOrNull(xDoc.Element("User")), DecryptData(GetElementValueOrNull(xDoc.Element("Pwd"))));
            // AuthType and EncType are required in both XML versions. A missing or unknown name
            // throws and aborts FromXml.
            ret.AuthenticationType = (AuthType)Enum.Parse(typeof(AuthType), GetElementValueOrNull(xDoc.Element("AuthType")));
            ret.EncryptionType = (LdapEncryption)Enum.Parse(typeof(LdapEncryption), GetElementValueOrNull(xDoc.Element("EncType")));
            // Convert.ToInt32 on an empty string throws FormatException, so SizeLimit and
            // TimeLimit must be present in the XML.
            ret.SizeLimit = Convert.ToInt32(GetElementValueOrNull(xDoc.Element("SizeLimit")));
            ret.TimeLimit = new TimeSpan(0, 0, 0, Convert.ToInt32(GetElementValueOrNull(xDoc.Element("TimeLimit"))));

            // DescendantsAndSelf gathers every "Mappings" element. Their XML is concatenated
            // before parsing, and more than one such element forms no single root, so the parse
            // falls back to an empty mapping.
            ret.Searchables = LdapSearchable.ToSearchables(AttributeMappingsFromXml(xDoc.DescendantsAndSelf("Mappings")));
            return ret;
        }

        /// <summary>
        /// Loads from XML v2.
        /// </summary>
        /// <param name="xDoc">The XML document.</param>
        /// <returns></returns>
        private LdapSettings LoadFromXmlV2(XElement xDoc)
        {
            var ret = new LdapSettings();
            ret.LdapServer = GetElementValueOrNull(xDoc.Element("Server"));
            ret.LdapBaseDn = GetElementValueOrNull(xDoc.Element("BaseDN"));
            ret.LdapObjectClassFilter = GetElementValueOrNull(xDoc.Element("ObjectClass"));
            ret.Credentials = new NetworkCredential(GetElementValueOrNull(xDoc.Element("User")), DecryptData(GetElementValueOrNull(xDoc.Element("Pwd"))));
            ret.AuthenticationType = (AuthType)Enum.Parse(typeof(AuthType), GetElementValueOrNull(xDoc.Element("AuthType")));
            ret.EncryptionType = (LdapEncryption)Enum.Parse(typeof(LdapEncryption), GetElementValueOrNull(xDoc.Element("EncType")));
            ret.SizeLimit = Convert.ToInt32(GetElementValueOrNull(xDoc.Element("SizeLimit")));
            ret.TimeLimit = new TimeSpan(0, 0, 0, Convert.ToInt32(GetElementValueOrNull(xDoc.Element("TimeLimit"))));

            // When no "Searchables" element exists, the helper receives an empty sequence rather
            // than null. The resulting empty string fails to parse, giving an empty list rather
            // than the defaults.
            ret.Searchables = SearchablesFromXml(xDoc.DescendantsAndSelf("Searchables"));
            return ret;
        }
        #endregion
    }
}

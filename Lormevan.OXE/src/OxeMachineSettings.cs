/*
 * Converts OXE connection settings between an in-memory object and a SettingsDocument of named
 * string entries. CreateSettingsDocument writes each property as text, packing the device list
 * into one XML string and encrypting the admin password with AES. FromSettingsDocument reads those
 * entries back, keeps constructor defaults wherever an entry is empty, and builds one device from
 * the ABCA legacy fields when no device list is stored. MigrateFromSettingsDocument copies values
 * from an older key set into an existing object and deletes those keys from the document. Clone
 * returns a shallow copy, so the original and the copy share the ABCA and OpenTouch settings
 * objects.
 */
namespace Lormevan.OXE
{
    using Lormevan.OXE.Abca;
    using EldaNix.Cryptography;
    using EldaNix.Integration.ICS.OT.Settings;
    using EldaNix.Operator.Interfaces.Storage;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Security;
    using System.Text;
    using System.Xml.Linq;

    /// <summary>
    /// This class represents the OXE machine setting needed for
    /// configure the interface with an OXE
    /// </summary>
    public class OxeMachineSettings : ICloneable
    {
        /// <summary>
        /// Used only by FromSettingsDocument, to decrypt an AdminPassword entry whose Version is 0;
        /// CreateSettingsDocument never encrypts with it.
        /// </summary>
        private const string OxeCryptoKey = "<legacy-des-key>";

        #region Public Properties

        /// <summary>
        /// The backing fields are hidden from debugger views, so only the public properties appear
        /// there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string areaCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string countryCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string intlCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string trunkCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int numberLength;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AbcaComSettings abcaSettings;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IMutableIcsSettings openTouchSettings;

        /// <summary>
        /// Gets or sets the area code.
        /// </summary>
        /// <value>The area code.</value>
        public string AreaCode
        {
            get { return this.areaCode; }
            set { this.areaCode = value; }
        }

        /// <summary>
        /// Gets or sets the country code.
        /// </summary>
        /// <value>The country code.</value>
        public string CountryCode
        {
            get { return this.countryCode; }
            set { this.countryCode = value; }
        }

        /// <summary>
        /// Gets or sets the international code.
        /// </summary>
        /// <value>The international code.</value>
        public string InternationalCode
        {
            get { return this.intlCode; }
            set { this.intlCode = value; }
        }

        /// <summary>
        /// Gets or sets the trunk code.
        /// </summary>
        /// <value>The trunk code.</value>
        public string TrunkCode
        {
            get { return this.trunkCode; }
            set { this.trunkCode = value; }
        }

        /// <summary>
        /// Gets or sets the number length.
        /// </summary>
        /// <value>The length of the number.</value>
        public int NumberLength
        {
            get { return this.numberLength; }
            set { this.numberLength = value; }
        }

        /// <summary>
        /// Gets or sets the OXE ABCA settings.
        /// </summary>
        /// <value>The settings.</value>
        public AbcaComSettings AbcaSettings
        {
            get { return this.abcaSettings; }
            set { this.abcaSettings = value; }
        }

        /// <summary>
        /// Gets or sets the OT locator connection settings.
        /// </summary>
        /// <value>The settings.</value>
        public IMutableIcsSettings OpenTouchSettings
        {
            get { return this.openTouchSettings; }
            set { this.openTouchSettings = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="OxeMachineSettings" /> class.
        /// </summary>
        public OxeMachineSettings()
        {
            // These empty strings and zero are what FromSettingsDocument keeps for any empty
            // document entry.
            this.AreaCode = string.Empty;
            this.CountryCode = string.Empty;
            this.InternationalCode = string.Empty;
            this.TrunkCode = string.Empty;
            this.NumberLength = 0;

            // Both nested settings objects start non-null, so FromSettingsDocument can set their
            // members without a null check.
            this.AbcaSettings = new AbcaComSettings();
            this.OpenTouchSettings = new IcsSettings();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Creates a settings document from the object.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="setting">The setting.</param>
        /// <returns>The setting document.</returns>
        public static SettingsDocument CreateSettingsDocument(string name, OxeMachineSettings setting)
        {
            SettingsDocument doc = new SettingsDocument(name);

            doc["AreaCode"].Value = setting.AreaCode;
            doc["CountryCode"].Value = setting.CountryCode;
            doc["InternationalCode"].Value = setting.InternationalCode;
            doc["TrunkCode"].Value = setting.TrunkCode;
            // Invariant culture keeps the text free of culture-specific formatting, e.g. 4 is
            // stored as "4".
            doc["NumberLength"].Value = setting.NumberLength.ToString(CultureInfo.InvariantCulture);
            // The whole device list becomes one XML string entry; StringToSettings reverses it.
            doc["Devices"].Value = SettingsToString(setting.AbcaSettings.Devices);
            // The null replacement is made on the passed-in object itself, so after the call the
            // caller's settings hold a default IcsSettings.
            if (setting.OpenTouchSettings == null)
                setting.OpenTouchSettings = new IcsSettings();

            doc["LocatorHostname"].Value = setting.OpenTouchSettings.LocatorHostname;
            doc["AdminUsername"].Value = setting.OpenTouchSettings.AdminUsername;
            doc["AdminPassword"].Value = Crypto.AesEncrypt(setting.OpenTouchSettings.AdminPassword);
            // Version 1 marks the entry as AES-encrypted; FromSettingsDocument reads Version 0 as
            // DES with OxeCryptoKey and any other version as AES.
            doc["AdminPassword"].Version = 1;
            doc["NotificationPublicUrl"].Value = setting.OpenTouchSettings.NotificationPublicUrl;
            // True is written whatever the object holds, and FromSettingsDocument sets
            // LocatorUseHttps to true without reading this entry.
            doc["LocatorUseHttps"].Value = true.ToString();
            doc["NotificationPort"].Value = setting.OpenTouchSettings.NotificationPort.ToString(CultureInfo.InvariantCulture);
            // A bool formats as "True" or "False", which Convert.ToBoolean parses back when the
            // document is read.
            doc["UseHttpsForNotification"].Value = setting.OpenTouchSettings.UseHttpsForNotification.ToString(CultureInfo.InvariantCulture);

            return doc;
        }

        /// <summary>
        /// Generates the <see cref="OxeMachineSettings" /> from settings document.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="abcaComSettings">The abca com settings.</param>
        /// <returns></returns>
        public static OxeMachineSettings FromSettingsDocument(SettingsDocument doc, AbcaComSettings abcaComSettings)
        {
            OxeMachineSettings ms = new OxeMachineSettings();
            // The caller's ABCA object is kept by reference, so Devices assigned below, including
            // the legacy fallback, also change that object.
            ms.AbcaSettings = abcaComSettings;
            ms.OpenTouchSettings = new IcsSettings();

            // Each entry is copied only when non-empty, so a missing or blank entry leaves the
            // constructor default, e.g. a blank TrunkCode stays string.Empty.
            if (!string.IsNullOrEmpty(doc["AreaCode"].Value))
            {
                ms.AreaCode = doc["AreaCode"].Value;
            }
            if (!string.IsNullOrEmpty(doc["CountryCode"].Value))
            {
                ms.CountryCode = doc["CountryCode"].Value;
            }
            if (!string.IsNullOrEmpty(doc["InternationalCode"].Value))
            {
                ms.InternationalCode = doc["InternationalCode"].Value;
            }
            if (!string.IsNullOrEmpty(doc["TrunkCode"].Value))
            {
                ms.TrunkCode = doc["TrunkCode"].Value;
            }
            if (!string.IsNullOrEmpty(doc["NumberLength"].Value))
            {
                // Convert.ToInt32 throws on text such as "4a"; this method catches nothing, so the
                // exception reaches the caller.
                ms.NumberLength = Convert.ToInt32(doc["NumberLength"].Value);
            }
            if (!string.IsNullOrEmpty(doc["Devices"].Value))
            {
                ms.AbcaSettings.Devices = StringToSettings(doc["Devices"].Value);
            }
            if (!string.IsNullOrEmpty(doc["LocatorHostname"].Value))
            {
                ms.OpenTouchSettings.LocatorHostname = doc["LocatorHostname"].Value;
            }
            if (!string.IsNullOrEmpty(doc["AdminUsername"].Value))
            {
                ms.OpenTouchSettings.AdminUsername = doc["AdminUsername"].Value;
            }
            if (!string.IsNullOrEmpty(doc["AdminPassword"].Value))
            {
                // Version selects the cipher: 0 decrypts with DES and the class key, any other
                // value with AES, matching the Version 1 written by CreateSettingsDocument.
                ms.OpenTouchSettings.AdminPassword = (doc["AdminPassword"].Version == 0) ?
                                                        Crypto.DESDecrypt(doc["AdminPassword"].Value, OxeCryptoKey) :
                                                        Crypto.AesDecrypt(doc["AdminPassword"].Value);
            }
            if (!string.IsNullOrEmpty(doc["NotificationPublicUrl"].Value))
            {
                ms.OpenTouchSettings.NotificationPublicUrl = doc["NotificationPublicUrl"].Value;
            }
            // This value is set here whatever the document holds.
            ms.OpenTouchSettings.LocatorUseHttps = true;
            if (!string.IsNullOrEmpty(doc["NotificationPort"].Value))
            {
                ms.OpenTouchSettings.NotificationPort = Convert.ToInt32(doc["NotificationPort"].Value);
            }
            if (!string.IsNullOrEmpty(doc["UseHttpsForNotification"].Value))
            {
                ms.OpenTouchSettings.UseHttpsForNotification = Convert.ToBoolean(doc["UseHttpsForNotification"].Value);
            }
            // When the document yields no devices, one entry is built from the legacy ABCA fields,
            // if a legacy hostname exists.
            if ((ms.AbcaSettings.Devices == null) || (ms.AbcaSettings.Devices.Count == 0))
            {
                var legacyHostname = ms.AbcaSettings.LegacyHostName;
                // Up to three hostnames are joined with semicolons, e.g. "a" with Optional1 "b"
                // and a blank Optional2 gives "a;b".
                if (!string.IsNullOrWhiteSpace(legacyHostname))
                {
                    if (!string.IsNullOrWhiteSpace(ms.AbcaSettings.LegacyHostnameOptional1))
                        legacyHostname += ";" + ms.AbcaSettings.LegacyHostnameOptional1;
                    if (!string.IsNullOrWhiteSpace(ms.AbcaSettings.LegacyHostnameOptional2))
                        legacyHostname += ";" + ms.AbcaSettings.LegacyHostnameOptional2;

                    // The list is replaced even if the device number turns out empty, so a null
                    // Devices becomes an empty list in that case.
                    ms.AbcaSettings.Devices = new List<SettingsDeviceInfo>();
                    if (!string.IsNullOrEmpty(ms.AbcaSettings.LegacyDeviceNumber))
                    {
                        ms.AbcaSettings.Devices.Add(new SettingsDeviceInfo() { Device = ms.AbcaSettings.LegacyDeviceNumber, Hosts = legacyHostname });
                    }
                }
            }

            return ms;
        }
        #endregion
        /// <summary>
        /// Serializes the devices to a string.
        /// </summary>
        /// <param name="serializedDevices">The devices.</param>
        /// <returns></returns>
        private static string SettingsToString(List<SettingsDeviceInfo> serializedDevices)
        {
            // Produces <Devices> with one self-closing <Device id="…" descr="…" /> per entry.
            var sb = new StringBuilder("<Devices>");
            foreach (var device in serializedDevices)
            {
                // Escaping keeps XML characters in the text well-formed, e.g. a description "A&B"
                // is written as "A&amp;B", and XDocument.Parse restores it when the string is
                // read.
                sb.AppendFormat("<Device id=\"{0}\" descr=\"{1}\" />", SecurityElement.Escape(device.ToDeviceHostString()), SecurityElement.Escape(device.Description));
            }

            sb.Append("</Devices>");

            return sb.ToString();
        }

        /// <summary>
        /// Parses the XML written by SettingsToString back into device entries.
        /// </summary>
        private static List<SettingsDeviceInfo> StringToSettings(string serializedDevices)
        {
            var infos = new List<SettingsDeviceInfo>();
            try
            {
                var xDoc = XDocument.Parse(serializedDevices);
                // Device elements without attributes are skipped, and a missing id or descr
                // attribute is passed to SettingsDeviceInfo.Parse as an empty string.
                return xDoc.Descendants("Device")?.Where(e => e.HasAttributes)?.Select(e => SettingsDeviceInfo.Parse(e.Attribute("id")?.Value ?? string.Empty, e.Attribute("descr")?.Value ?? string.Empty)).ToList();
            }
            catch
            {
                // Any exception from parsing yields an empty list, so FromSettingsDocument then
                // falls back to the legacy ABCA fields.
                return infos;
            }
        }

        /// <summary>
        /// Copies values stored under the older keys into ms and removes each key once it is
        /// copied, so a later run finds them empty and leaves ms unchanged. The older keys
        /// IntlCode, TrunkSeizure and ExtensionLength map to InternationalCode, TrunkCode and
        /// NumberLength.
        /// </summary>
        public static void MigrateFromSettingsDocument(ref SettingsDocument doc, ref OxeMachineSettings ms)
        {
            if (doc == null || ms == null) return;
            try
            {
                if (!string.IsNullOrEmpty(doc["AreaCode"].Value))
                {
                    ms.AreaCode = doc["AreaCode"].Value;
                    doc.Remove("AreaCode");
                }
                if (!string.IsNullOrEmpty(doc["CountryCode"].Value))
                {
                    ms.CountryCode = doc["CountryCode"].Value;
                    doc.Remove("CountryCode");
                }
                if (!string.IsNullOrEmpty(doc["IntlCode"].Value))
                {
                    ms.InternationalCode = doc["IntlCode"].Value;
                    doc.Remove("IntlCode");
                }
                if (!string.IsNullOrEmpty(doc["TrunkSeizure"].Value))
                {
                    ms.TrunkCode = doc["TrunkSeizure"].Value;
                    doc.Remove("TrunkSeizure");
                }

                // A missing ExtensionLength ends migration here; the keys handled above are
                // already copied and removed.
                if (string.IsNullOrEmpty(doc["ExtensionLength"].Value))
                    return;

                // If the value is not a number, the exception is swallowed below and
                // ExtensionLength stays in the document, while the keys removed earlier stay
                // removed.
                ms.NumberLength = Convert.ToInt32(doc["ExtensionLength"].Value);
                doc.Remove("ExtensionLength");
            }
            catch
            {
                // ignored
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // The explicit interface member forwards to the typed Clone, so both return the same
            // kind of copy.
            return this.Clone();
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public OxeMachineSettings Clone()
        {
            // MemberwiseClone copies fields one by one, so the string and int values are
            // independent, but AbcaSettings and OpenTouchSettings still refer to the same objects
            // as the original.
            return (OxeMachineSettings)this.MemberwiseClone();
        }
        #endregion
    }
}

/*
 * Holds the server connection settings: a fixed list of systems (two built-in entries and one
 * editable custom entry), the selected system, the proxy credentials and the search-attribute
 * mappings. CreateSettingsDocument writes these into a SettingsDocument and Parse rebuilds an
 * instance from one. Secrets are always written with AES and marked as version 1. On reading, the
 * element's version selects AES, or DES with the static key when the version is 0. Clone
 * deep-copies the system list so that the copy can be edited on its own.
 */
namespace BRAVOTEC.Rainbow
{
    #region Using Directives

    using Translations;
    using EldaNix.Cryptography;
    using EldaNix.Operator.Interfaces.Enums;
    using EldaNix.Operator.Interfaces.Storage;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.ComponentModel;
    using Models;
    using Extensions;

    #endregion

    /// <summary>
    /// Class for provisioning settings.
    /// </summary>
    public class SystemSettings : ISystemSettings, ICloneable
    {
        #region Private Fields

        private const string RainbowHost_Default = "openrainbow.com";
        private const string RainbowAppId_Default = "YOUR_DEFAULT_APP_ID";
        private const string RainbowAppKey_Default = "YOUR_DEFAULT_APP_KEY";

        private const string RainbowHost_China = "myopenrainbow.com.cn";
        private const string RainbowAppId_China = "YOUR_CHINA_APP_ID";
        private const string RainbowAppKey_China = "YOUR_CHINA_APP_KEY";

        /// <summary>
        /// The custom entry is the only one without IsSystem set, and both the writer and the
        /// parser locate it through that flag.
        /// </summary>
        private const int CustomId = 99;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the selected system.
        /// </summary>
        public SystemInfo SelectedSystem
        {
            get; set;
        }

        /// <summary>
        /// Gets the available systems.
        /// </summary>
        public List<SystemInfo> Systems
        {
            get;
        }

        /// <summary>
        /// Gets or sets the proxy URL.
        /// </summary>
        public string ProxyUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the proxy user.
        /// </summary>
        public string ProxyUser
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the proxy password.
        /// </summary>
        public string ProxyPassword
        {
            get;
            set;
        }

        public Dictionary<WellKnownSearchType, string> AttributeMappings
        {
            get; set;
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemSettings" /> class.
        /// </summary>
        public SystemSettings()
        {
            // Descriptions are loaded as localized resources of the Settings type.
            var lang = new ComponentResourceManager(typeof(Settings));

            Systems = new List<SystemInfo>
            {
                new SystemInfo
                {
                    Id = 1,
                    Host = RainbowHost_Default,
                    ApplicationId = RainbowAppId_Default,
                    ApplicationKey = RainbowAppKey_Default,
                    Description = lang.GetString("System.Default"),
                    IsSystem = true
                },
                new SystemInfo
                {
                    Id = 2,
                    Host = RainbowHost_China,
                    ApplicationId = RainbowAppId_China,
                    ApplicationKey = RainbowAppKey_China,
                    Description = lang.GetString("System.China"),
                    IsSystem = true
                },
                new SystemInfo
                {
                    Id = CustomId,
                    Description = lang.GetString("System.Custom"),
                }
            };

            // A new instance selects the built-in entry with Id 1.
            SelectedSystem = Systems.First();
            ProxyUrl = string.Empty;
            ProxyUser = string.Empty;
            ProxyPassword = string.Empty;

            AttributeMappings = new Dictionary<WellKnownSearchType, string>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Matches on Id, not on list position: LoadSystem(99) selects the custom entry, while
        /// LoadSystem(3) matches nothing and leaves the current selection in place.
        /// </summary>
        public void LoadSystem(int index)
        {
            var system = Systems.FirstOrDefault(x => x.Id == index);
            if (system != null)
            {
                SelectedSystem = system;

            }
        }

        #endregion

        #region Cloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Creates a new <see cref="SystemSettings"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public SystemSettings Clone()
        {
            // The constructor builds a fresh default list; it is cleared here and refilled with
            // copies, so changing Host on the clone does not affect this instance.
            var clone = new SystemSettings();
            clone.Systems.Clear();
            clone.Systems.AddRange(Systems.Select(s => s == null ? null : new SystemInfo
            {
                Id = s.Id,
                Host = s.Host,
                ApplicationId = s.ApplicationId,
                ApplicationKey = s.ApplicationKey,
                Description = s.Description,
                IsSystem = s.IsSystem
            }));
            // The selection is mapped by position onto the copied entry, so it stays a member of
            // the clone's own list. If the selection is not in the list (index -1), the original
            // reference is shared instead.
            var selectedIndex = Systems.IndexOf(SelectedSystem);
            clone.SelectedSystem = selectedIndex >= 0 ? clone.Systems[selectedIndex] : SelectedSystem;
            clone.ProxyUrl = ProxyUrl;
            clone.ProxyUser = ProxyUser;
            clone.ProxyPassword = ProxyPassword;
            // A new dictionary copies the entries, so adding or removing mappings on the clone
            // leaves this instance unchanged.
            clone.AttributeMappings = AttributeMappings == null ? null : new Dictionary<WellKnownSearchType, string>(AttributeMappings);
            return clone;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Used only to decrypt version-0 elements with DES; everything written now uses AES.
        /// </summary>
        private static string Key = "SYSKEY01";

        #endregion


        #region Public Methods

        /// <summary>
        /// Creates the settings document.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="settings">The settings.</param>
        /// <returns>SettingsDocument.</returns>
        public static SettingsDocument CreateSettingsDocument(string name, ISystemSettings settings)
        {
            var doc = new SettingsDocument(name);

            // The Id, not the list index, is stored; Parse hands it to LoadSystem.
            doc["SystemId"].Value = settings.SelectedSystem.Id.ToString();

            // First throws if no custom entry exists; the default constructor always adds one.
            var systemInfo = settings.Systems.First(x => !x.IsSystem);

            doc["CustomHost"].Value = systemInfo.Host;
            doc["CustomAppId"].Value = systemInfo.ApplicationId;
            doc["CustomAppSecret"].Value = Encrypt(systemInfo.ApplicationKey);
            // Version 1 makes Decrypt choose AES on the next read.
            doc["CustomAppSecret"].Version = 1;

            doc["ProxyUrl"].Value = settings.ProxyUrl;
            doc["ProxyUser"].Value = settings.ProxyUser;
            doc["ProxyPassword"].Value = Encrypt(settings.ProxyPassword);
            doc["ProxyPassword"].Version = 1;

            // A null mapping dictionary is stored as an empty string.
            doc["AttributeMappings"].Value = settings.AttributeMappings.Serialize();

            return doc;
        }

        /// <summary>
        /// Parses the specified document.
        /// </summary>
        /// <param name="doc">The document to parse.</param>
        /// <returns>SystemSettings.</returns>
        public static ISystemSettings Parse(SettingsDocument doc)
        {
            // Starting from defaults means every element that is missing or empty keeps its
            // constructor value.
            var result = new SystemSettings();

            // Only the custom entry is read from the document; the built-in entries always keep
            // their fixed values.
            var systemInfo = result.Systems.First(x => !x.IsSystem);

            // The indexer result is null-checked, so a document lacking the element leaves the
            // custom Host unset.
            if (!string.IsNullOrEmpty(doc["CustomHost"]?.Value))
            {
                systemInfo.Host = doc["CustomHost"]?.Value ?? string.Empty;
            }

            if (!string.IsNullOrEmpty(doc["CustomAppId"]?.Value))
            {
                systemInfo.ApplicationId = doc["CustomAppId"]?.Value ?? string.Empty;
            }

            if (!string.IsNullOrEmpty(doc["CustomAppSecret"]?.Value))
            {
                systemInfo.ApplicationKey = Decrypt(doc["CustomAppSecret"]);
            }

            // The selection is applied after the custom entry is filled. Text that is not an
            // integer, or an Id with no match, keeps the entry with Id 1 selected.
            if (!string.IsNullOrEmpty(doc["SystemId"]?.Value))
            {
                if (int.TryParse(doc["SystemId"].Value, out int id))
                {
                    result.LoadSystem(id);
                }
            }

            result.ProxyUrl = doc["ProxyUrl"]?.Value ?? string.Empty;
            result.ProxyUser = doc["ProxyUser"]?.Value ?? string.Empty;
            // A missing element gives an empty password through Decrypt.
            result.ProxyPassword = Decrypt(doc["ProxyPassword"]);

            // If the value is absent or empty, the empty dictionary from the constructor is kept.
            if (!string.IsNullOrEmpty(doc["AttributeMappings"]?.Value))
            {
                result.AttributeMappings = doc["AttributeMappings"].Value.Deserialize();
            }

            return result;
        }

        #endregion

        #region Private Methods

        private static string Encrypt(string data)
        {
            return Crypto.AesEncrypt(data);
        }

        /// <summary>
        /// Version 0 means DES with the static key; any other version means AES; a missing element
        /// gives an empty string.
        /// </summary>
        private static string Decrypt(SettingsElement element)
        {
            if (element == null)
            {
                return string.Empty;
            }

            return element.Version == 0 ? Crypto.DESDecrypt(element.Value, Key) : Crypto.AesDecrypt(element.Value);
        }

        #endregion
    }
}

using System;
using EldaNix.Operator.Interfaces.Storage;

namespace EldaNix.Operator.UnifiedDirectory.LDAP
{
    /// <summary>
    /// Per-user settings of the LDAP based unified directory
    /// </summary>
    public class LdapUserSettings : ICloneable
    {
        /// <summary>
        /// Gets or sets the server currently searched (one of the machine settings' servers, after failover the other one).
        /// </summary>
        public string ActiveHost { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this user searches the LDAP directory.
        /// </summary>
        public bool SearchEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether accented characters are normalized before searching.
        /// </summary>
        public bool NormalizeAccentedChars { get; set; }

        /// <summary>
        /// Creates the default settings: searching enabled, no active host, no normalization.
        /// </summary>
        /// <returns></returns>
        public static LdapUserSettings CreateDefaultSettings()
        {
            return new LdapUserSettings { ActiveHost = string.Empty, SearchEnabled = true, NormalizeAccentedChars = false };
        }

        /// <summary>
        /// Creates the settings document; the flags are stored as bool text.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        public static SettingsDocument CreateSettingsDocument(string name, LdapUserSettings settings)
        {
            var doc = new SettingsDocument(name);
            doc["ActiveHost"].Value = settings.ActiveHost ?? string.Empty;
            doc["SearchEnabled"].Value = settings.SearchEnabled.ToString();
            doc["NormalizeAccentedChars"].Value = settings.NormalizeAccentedChars.ToString();
            return doc;
        }

        /// <summary>
        /// Reads the settings document; an empty entry keeps its default.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns></returns>
        public static LdapUserSettings FromSettingsDocument(SettingsDocument doc)
        {
            var ret = CreateDefaultSettings();
            if (!string.IsNullOrEmpty(doc["ActiveHost"].Value)) ret.ActiveHost = doc["ActiveHost"].Value;
            if (!string.IsNullOrEmpty(doc["SearchEnabled"].Value)) ret.SearchEnabled = bool.Parse(doc["SearchEnabled"].Value);
            if (!string.IsNullOrEmpty(doc["NormalizeAccentedChars"].Value)) ret.NormalizeAccentedChars = bool.Parse(doc["NormalizeAccentedChars"].Value);
            return ret;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns></returns>
        public LdapUserSettings Clone()
        {
            return (LdapUserSettings)MemberwiseClone();
        }
    }
}

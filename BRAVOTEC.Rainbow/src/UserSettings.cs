/*
 * Holds one user's login name, password and search-inclusion flag, and converts them to and from a
 * SettingsDocument. The password is written with AES and marked as version 1. On reading, the
 * element's version selects AES, or DES with the static key when the version is 0. Parse fills a
 * new instance from the elements, substituting defaults for those that are missing.
 */
namespace BRAVOTEC.Rainbow
{
    #region Using Directives

    using EldaNix.Cryptography;
    using EldaNix.Operator.Interfaces.Storage;
    using System;

    #endregion

    public class UserSettings : IUserSettings, ICloneable
    {
        #region Public Properties

        public string User
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        public bool IncludeInSearch
        {
            get;
            set;
        }

        #endregion

        #region Public Constructors

        public UserSettings()
        {
            User = string.Empty;
            Password = string.Empty;
            // A new instance starts excluded from search, whereas Parse treats a missing element
            // as included.
            IncludeInSearch = false;
        }

        #endregion

        #region Cloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Creates a new <see cref="UserSettings"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public UserSettings Clone()
        {
            // All members are strings or a bool, so the shallow copy shares nothing that can be
            // changed through the original.
            return (UserSettings)this.MemberwiseClone();
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Used only to decrypt version-0 password elements with DES.
        /// </summary>
        private static string Key = "USRKEY01";

        #endregion


        #region Public Methods

        /// <summary>
        /// Creates the settings document.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="settings">The settings.</param>
        /// <returns>SettingsDocument.</returns>
        public static SettingsDocument CreateSettingsDocument(string name, IUserSettings settings)
        {
            var doc = new SettingsDocument(name);

            doc["User"].Value = settings.User;
            doc["Password"].Value = Encrypt(settings.Password);
            doc["Password"].Version = 1;
            // bool.ToString writes "True" or "False", which Convert.ToBoolean in Parse reads back.
            doc["IncludeInSearch"].Value = settings.IncludeInSearch.ToString();

            return doc;
        }

        /// <summary>
        /// Parses the specified document.
        /// </summary>
        /// <param name="doc">The document to parse.</param>
        /// <returns>UserSettings.</returns>
        public static IUserSettings Parse(SettingsDocument doc)
        {

            var result = new UserSettings
            {
                User = doc["User"]?.Value ?? string.Empty,
                Password = Decrypt(doc["Password"]),
                IncludeInSearch = Convert.ToBoolean(doc["IncludeInSearch"]?.Value ?? "True")
            };

            return result;
        }

        #endregion

        #region Private Methods

        private static string Encrypt(string data)
        {
            return Crypto.AesEncrypt(data);
        }

        private static string Decrypt(SettingsElement element)
        {
            if (element == null)
            {
                return string.Empty;
            }

            // Version 0 decrypts with DES and the static key; any other version uses AES, matching
            // what Encrypt writes.
            return element.Version == 0 ? Crypto.DESDecrypt(element.Value, Key) : Crypto.AesDecrypt(element.Value);
        }

        #endregion
    }
}

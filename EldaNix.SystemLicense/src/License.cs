/*
 * Holds a license's terms, its customer and three lists of named sets, and decides whether the
 * license is usable on this machine. For IsBRAVOTEC licenses, State returns Valid without further
 * checks. Otherwise it checks that a SHA-256 hash rebuilt from the license's fields matches
 * ValidationKey, and that Customer.ID matches a key derived from this machine.
 * LicenseManager.GenerateLicense stamps the same hash when it writes a license, so both sides must
 * build identical hash text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EldaNix.Cryptography;

namespace EldaNix.SystemLicense
{
    public class License
    {
        #region PUBLIC enum:

        public enum LicenseState
        {
            None,
            Valid,
            InValid,
            Tampered,
            Expired
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Prefix of every hash input; changing it makes every previously issued ValidationKey
        /// compare as Tampered.
        /// </summary>
        private static readonly string LicenseHashKey = "LICENSE_HASH_KEY_PLACEHOLDER";

        #endregion

        #region Public Fields

        public string Version;
        public DateTime ExpirationDate;
        public string ValidationKey;
        public bool IsDemo;
        public bool IsBRAVOTEC;
        public bool IsSubscription;
        public CustomerInfo Customer;
        public List<SetInfo> Features;
        public List<SetInfo> Plugins;
        public List<SetInfo> General;

        #endregion

        #region ctor:

        public License()
            : this("0.3", DateTime.MaxValue, string.Empty, false, false)
        {
        }

        public License(string version, DateTime expires, string validationKey, bool isDemo)
            : this(version, expires, validationKey, isDemo, false)
        {
        }

        public License(string version, DateTime expires, string validationKey, bool isDemo, bool isSubscription)
        {
            Version = version;
            ExpirationDate = expires;
            ValidationKey = validationKey;
            IsDemo = isDemo;
            IsSubscription = isSubscription;
            IsBRAVOTEC = false;
            Features = new List<SetInfo>();
            Plugins = new List<SetInfo>();
            General = new List<SetInfo>();
        }

        #endregion

        #region PUBLIC methods:

        /// <summary>
        /// An empty installationId falls back to the machine key built from vendor. Customer must
        /// be set, since its ID is read whenever the hash check passes.
        /// </summary>
        public LicenseState State(string installationId = "", string vendor = "4059EE")
        {
            LicenseState result = LicenseState.None;

            if(IsBRAVOTEC)
                result = LicenseState.Valid;
            else
            {
                if (IsDemo || IsSubscription)
                {
                    // Compares whole days against today's UTC date, so a license dated today is
                    // not yet past its date.
                    if (DateTime.UtcNow.Date > ExpirationDate.Date)
                        result = LicenseState.Expired;
                }
            }

            if (result != LicenseState.Valid)
            {
                string licenseKeyFromFile = GenerateHashKey();
                string licenseKeyFromId = string.IsNullOrEmpty(installationId)
                    ? LicenseManager.GenerateUniqueCustomerKey(vendor: vendor)
                    : installationId;

                if (!string.Equals(licenseKeyFromFile, ValidationKey, StringComparison.InvariantCultureIgnoreCase))
                    result = LicenseState.Tampered;
                else if (!string.Equals(licenseKeyFromId, Customer.ID, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Second chance: the machine key is rebuilt with the Windows product ID in
                    // place of vendor, and a match there also counts as Valid.
                    licenseKeyFromId = LicenseManager.GenerateUniqueCustomerKey(true, vendor);
                    result = string.Equals(licenseKeyFromId, Customer.ID, StringComparison.InvariantCultureIgnoreCase)
                        ? LicenseState.Valid
                        : LicenseState.InValid;
                }
                else
                    result = LicenseState.Valid;
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Used both to check a loaded license and to stamp ValidationKey before writing, so any
        /// hashed field that changes after issue breaks the match.
        /// </summary>
        internal string GenerateHashKey()
        {
            return Crypto.GetSHA256Hash(GenerateFileHashingContent());
        }

        /// <summary>
        /// Concatenates the prefix, customer ID and name, the demo flag as True or False, and the
        /// expiration day as a ToBinary long. It then adds version extras and the Features, Plugins
        /// and General lists in that order, so list order affects the hash.
        /// </summary>
        private string GenerateFileHashingContent()
        {
            bool includeSetValueInHash = false;

            string source = LicenseHashKey;

            source += "/." + Customer.ID + "$" + Customer.Name + ";";
            source += IsDemo.ToString();
            source += ExpirationDate.ToUniversalTime().Date.ToBinary().ToString("");

            decimal versionNumber;
            decimal.TryParse(Version, out versionNumber);

            // Version 0.1 adds nothing more. 0.2 appends the subscription flag but leaves set
            // values out. 0.3 and any unrecognised version hash set values but not the
            // subscription flag. For Identifier A, no expiry and Value 5, 0.3 appends A5 while 0.2
            // appends only A.
            switch (Version)
            {
                case "0.1":
                    break;
                case "0.2":
                    source += IsSubscription.ToString();
                    break;
                case "0.3":
                    includeSetValueInHash = true;
                    break;
                default:
                    includeSetValueInHash = true;
                    break;
            }

            source = Features.Aggregate(source, (current, s) =>
            {
                string @out = current + s.Identifier;
                if (s.Expires.Date > DateTime.MinValue.Date)
                    @out += s.Expires.ToString("yyyy-MM-dd");
                if (includeSetValueInHash && !string.IsNullOrEmpty(s.Value))
                    @out += s.Value;
                return @out;
            });

            source = Plugins.Aggregate(source, (current, s) =>
            {
                string @out = current + s.Identifier;
                if (s.Expires.Date > DateTime.MinValue.Date)
                    @out += s.Expires.ToString("yyyy-MM-dd");
                if (includeSetValueInHash && !string.IsNullOrEmpty(s.Value))
                    @out += s.Value;
                return @out;
            });

            source = General.Aggregate(source, (current, s) =>
            {
                string @out = current + s.Identifier;
                if (s.Expires.Date > DateTime.MinValue.Date)
                    @out += s.Expires.ToString("yyyy-MM-dd");
                // Unlike Features and Plugins, a General entry's Value is hashed only when its
                // Identifier is non-empty.
                if (includeSetValueInHash && !string.IsNullOrEmpty(s.Identifier) && !string.IsNullOrEmpty(s.Value))
                    @out += s.Value;
                return @out;
            });

            return source;
        }
    }
}

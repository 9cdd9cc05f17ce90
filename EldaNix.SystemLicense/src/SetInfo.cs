/*
 * One named license entry with an identifier, an optional value and expiry, and an Rtl flag.
 * Constructors chain to the five-argument form, defaulting to empty strings, false and
 * DateTime.MinValue.
 */
using System;

namespace EldaNix.SystemLicense
{
    public class SetInfo
    {
        /// <summary>
        /// MinValue means no expiry: the hash and HasExpiringSets ignore dates on MinValue's day.
        /// </summary>
        public DateTime Expires { get; set; }

        public string Name;
        public string Identifier;
        public bool Rtl;
        public string Value;

        public SetInfo()
            : this(string.Empty, string.Empty, false)
        {
        }

        public SetInfo(string name, string id)
            : this(name, id, false)
        {
        }

        public SetInfo(string name, string id, bool rtl)
            : this(name, id, rtl, string.Empty)
        {
        }

        public SetInfo(string name, string id, bool rtl, string value)
            : this(name, id, rtl, value, DateTime.MinValue)
        {
        }

        public SetInfo(string name, string id, bool rtl, string value, DateTime expires)
        {
            this.Name = name;
            this.Identifier = id;
            this.Rtl = rtl;
            this.Value = value;
            this.Expires = expires;
        }
    }
}

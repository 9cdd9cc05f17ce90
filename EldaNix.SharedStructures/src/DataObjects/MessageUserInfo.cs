/*
 * Adds a HidePhoneNumbers flag to the Manager base, which receives the ID and names; the
 * parameterless form passes -1, empty names and false.
 */
using System;
using System.Xml.Serialization;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class MessageUserInfo:Manager
    {
        private bool hidePhoneNumbers;

        public MessageUserInfo() : this(-1, "", "", false) { }

        public MessageUserInfo(long id, string fname, string lname, bool hidePhoneNumbers)
            : base(id, fname, lname)
        {
            this.hidePhoneNumbers = hidePhoneNumbers;
        }

        public bool HidePhoneNumbers
        {
            set { hidePhoneNumbers = value; }
            get { return hidePhoneNumbers; }
        }
    }
}

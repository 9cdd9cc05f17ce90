/*
 * A plain holder for one setting: a name, a string value and an IsSingleLineValue flag, which the
 * XML writer and reader in SettingsDocument do not store.
 */
namespace EldaNix.Storage
{
    public class SettingsElement
    {
        private string _name = null;
        private string _value = null;
        /// <summary>
        /// Every constructor that omits this flag sets it to true.
        /// </summary>
        private bool _isSingleLineValue = true;

        /// <summary>
        /// Name and value start as empty strings here, while the field defaults are null.
        /// </summary>
        public SettingsElement()
            : this(string.Empty, string.Empty, true)
        {

        }

        public SettingsElement(string settingName, string value)
            : this(settingName, value, true)
        {

        }

        public SettingsElement(string settingName, string value, bool singleLineValue)
        {
            _name = settingName;
            _value = value;
            _isSingleLineValue = singleLineValue;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public bool IsSingleLineValue
        {
            get { return _isSingleLineValue; }
            set { _isSingleLineValue = value; }
        }
    }
}

namespace Lormevan.OXE
{
    using Abca;
    using static Abca.Abca;
    using Objects;
    using EldaNix.Common;
    using EldaNix.Cryptography;
    using EldaNix.Operator.Interfaces.Keyboard;
    using EldaNix.Operator.Interfaces.Storage;
    using EldaNix.Windows.Forms.Lists;

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;

    /// <summary>
    /// The <see cref="OxeUserSettings"/> class represents the various settings available to a user through 
    /// the Lormevan-Lucent OXE application.
    /// </summary>
    public class OxeUserSettings : ICloneable
    {
        #region Public Fields

        /// <summary>
        /// The key identifier.
        /// </summary>
        public const string Key = "CHANGEME";

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether to flash the hookswitch before answering an incoming call.
        /// </summary>
        public bool OptDownFlash { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use OXE blind transfer.
        /// Performed by pressing the transfer s-key once.
        /// </summary>
        public bool OptBlindTransfer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to initiate a call by timeout when typing a specified number.
        /// </summary>
        public bool OptFastCall { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to operate in fast dial mode.
        /// Any phones number keyed-in will be dialed instantly without the need for 
        /// a conference or transfer function key to be pressed.
        /// </summary>
        public bool OptFastCallGlobal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show a notification dialog box for incoming calls.
        /// </summary>
        public bool OptCallAlert { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to automatically insert outside line prefixes 
        /// when dialing from a phonebook.
        /// </summary>
        public bool OptCgi { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the line queue immediately when dealing with an active 
        /// incoming call.
        /// </summary>
        public bool OptShowQueueOnCall { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to save missed incoming calls.
        /// </summary>
        public bool OptSaveMissedCalls { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to save outgoing calls.
        /// </summary>
        public bool OptSaveReservedCalls { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use the default s-key set-up.
        /// </summary>
        public bool OptDefaultSKeys { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a search should be enabled.
        /// </summary>
        public bool OptSearchEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user will automatically be signed on after
        /// the application starts.
        /// </summary>
        public bool OptAutoSignOn { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user will automatically be signed on when 
        /// an error has occured while attempting to make a call.
        /// </summary>
        public bool OptAutoSignOnOnError { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether an external application (specified by the AppLaunchPath 
        /// property) should be launched when an internal OXE call is about to be accepted.
        /// </summary>
        public bool OptAppLaunchInternalCalls { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether an external application (specified by the AppLaunchPath 
        /// property) should be launched when an external OXE call is about to be accepted.
        /// </summary>
        public bool OptAppLaunchExternalCalls { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the external application should be passed empty parameters.
        /// </summary>
        public bool OptAppLaunchAllowEmptyArgs { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include the outgoing/incoming number with the external application.
        /// </summary>
        public bool OptAppLaunchArgTypeNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include the name of the outgoing/incoming call.
        /// </summary>
        public bool OptAppLaunchArgTypeName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include the entity associated with a phonebook contact.
        /// </summary>
        public bool OptAppLaunchArgTypeEntity { get; set; }

        /// <summary>
        /// Gets or sets the argument delimiter used when passing parameters to the external application.
        /// </summary>
        public LauncherDetails.ArgumentDelimiter AppLaunchArgumentDelimiter { get; set; }

        /// <summary>
        /// Gets or sets the path of the external application to launch.
        /// </summary>
        public string AppLaunchPath { get; set; }

        /// <summary>
        /// Gets or sets the name of the value to pass with the external applications's 'name' parameter.
        /// </summary>
        public string AppLaunchArgName { get; set; }

        /// <summary>
        /// Gets or sets the name of the value to pass with the external applications's 'number' parameter.
        /// </summary>
        public string AppLaunchArgNumber { get; set; }

        /// <summary>
        /// Gets or sets the entity to pass with the external application.
        /// </summary>
        public string AppLaunchArgEntity { get; set; }

        /// <summary>
        /// Gets or sets the time (in seconds) to display the incoming call notification.
        /// </summary>
        public int AlertTimeout { get; set; }

        /// <summary>
        /// Gets or sets the current s-key priority list (ordered).
        /// The list is also used to determine what s-keys are available.
        /// </summary>
        public Dictionary<T_SBC_FI_FUNCTION, int> SKeys { get; set; }

        /// <summary>
        /// Gets or sets all keyboard short cuts.
        /// </summary>
        public List<ShortcutAction> KeyboardShortCuts { get; set; }

        /// <summary>
        /// Gets or sets the value of the call waiting media.
        /// </summary>
        public string CallWaitingMedia { get; set; }

        /// <summary>
        /// Gets or sets all local phone lists.
        /// </summary>
        public List<PhoneListGroup> PhoneLists { get; set; }

        #endregion

        #region Constructors and Destructors

        public OxeUserSettings()
        {
            // Defaults used for any setting a stored document does not supply: alerts, default
            // s-keys, saving both call logs and showing the queue on call are on; search is off.
            OptCallAlert = OptDefaultSKeys = OptSaveMissedCalls = OptSaveReservedCalls = OptShowQueueOnCall = true;
            OptSearchEnabled = false;
            OptAutoSignOnOnError = true;

            // Incoming call notification stays visible for 5 seconds unless a stored value
            // overrides it.
            AlertTimeout = 5;

            SKeys = new Dictionary<T_SBC_FI_FUNCTION, int>();
            KeyboardShortCuts = new List<ShortcutAction>();
            PhoneLists = new List<PhoneListGroup>();

            CallWaitingMedia = string.Empty;
            AppLaunchPath = string.Empty;
            AppLaunchArgNumber = "number";
            AppLaunchArgName = "name";
            AppLaunchArgEntity = string.Empty;
            AppLaunchArgumentDelimiter = LauncherDetails.ArgumentDelimiter.Comma;

            // External program launch starts enabled for external calls only, passing name, number
            // and entity and allowing empty arguments.
            OptAppLaunchAllowEmptyArgs = OptAppLaunchExternalCalls = OptAppLaunchArgTypeName = OptAppLaunchArgTypeNumber = OptAppLaunchArgTypeEntity = true;
            OptAppLaunchInternalCalls = false;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Creates a SettingsDocument from a user setting instance.
        /// </summary>
        /// <param name="name">
        /// The name of the state enquoted in the document name attribute.
        /// </param>
        /// <param name="setting">
        /// The <see cref="OxeUserSettings"/> instance to populate the document with.
        /// </param>
        /// <returns>
        /// The <see cref="SettingsDocument"/> instance or null if an error occurs.
        /// </returns>
        public static SettingsDocument CreateSettingsDocument(string name, OxeUserSettings setting)
        {
            SettingsDocument doc = new SettingsDocument(name);

            // The invariant culture keeps the integer readable by Convert.ToInt32 when loaded on a
            // machine with different regional settings.
            doc["AlertTimeout"].Value = setting.AlertTimeout.ToString(CultureInfo.InvariantCulture);

            doc["OptBlindTransfer"].Value = setting.OptBlindTransfer.ToString();
            doc["OptFastCall"].Value = setting.OptFastCall.ToString();
            doc["OptFastCallGlobal"].Value = setting.OptFastCallGlobal.ToString();
            doc["OptCallAlert"].Value = setting.OptCallAlert.ToString();
            doc["OptCgi"].Value = setting.OptCgi.ToString();
            doc["OptDefaultSKeys"].Value = setting.OptDefaultSKeys.ToString();
            doc["OptDownFlash"].Value = setting.OptDownFlash.ToString();
            doc["OptSaveMissedCalls"].Value = setting.OptSaveMissedCalls.ToString();
            doc["OptSaveReservedCalls"].Value = setting.OptSaveReservedCalls.ToString();
            doc["OptShowQueueOnCall"].Value = setting.OptShowQueueOnCall.ToString();
            doc["OptSearchEnabled"].Value = setting.OptSearchEnabled.ToString();
            doc["OptAutoSignOn"].Value = setting.OptAutoSignOn.ToString();
            doc["OptAutoSignOnOnError"].Value = setting.OptAutoSignOnOnError.ToString();
            doc["CallWaitingMedia"].Value = setting.CallWaitingMedia;

            doc["AppLaunchPath"].Value = setting.AppLaunchPath;
            doc["AppLaunchArgNumber"].Value = setting.AppLaunchArgNumber;
            doc["AppLaunchArgName"].Value = setting.AppLaunchArgName;
            doc["AppLaunchArgEntity"].Value = setting.AppLaunchArgEntity;
            doc["AppLaunchArgumentDelimiter"].Value = setting.AppLaunchArgumentDelimiter.ToString();
            doc["OptAppLaunchAllowEmptyArgs"].Value = setting.OptAppLaunchAllowEmptyArgs.ToString();
            doc["OptAppLaunchExternalCalls"].Value = setting.OptAppLaunchExternalCalls.ToString();
            doc["OptAppLaunchInternalCalls"].Value = setting.OptAppLaunchInternalCalls.ToString();
            doc["OptAppLaunchArgTypeName"].Value = setting.OptAppLaunchArgTypeName.ToString();
            doc["OptAppLaunchArgTypeNumber"].Value = setting.OptAppLaunchArgTypeNumber.ToString();
            doc["OptAppLaunchArgTypeEntity"].Value = setting.OptAppLaunchArgTypeEntity.ToString();

            doc["SKeys"].Value = SKeysToXml(setting.SKeys);
            // The shortcuts are serialized under the same name as the document, which
            // FromSettingsDocument passes back as doc.Name when loading them.
            doc["KeyboardShortCuts"].Value = ShortcutAction.ShortcutsToXML(name, setting.KeyboardShortCuts.ToArray());

            doc["PhoneLists"].Value = ToXml(setting.PhoneLists);

            return doc;
        }

        /// <summary>
        /// Deserializes an instance of the <see cref="OxeUserSettings"/> class from a <see cref="SettingsDocument"/>.
        /// </summary>
        /// <param name="doc">The document to read from.</param>
        /// <returns>The deserialized <see cref="OxeUserSettings"/> instance.</returns>
        public static OxeUserSettings FromSettingsDocument(SettingsDocument doc)
        {
            // Create a new default instance of OxeUserSettings, regardless of unset properties.
            OxeUserSettings uSettings = new OxeUserSettings();

            // Each value is applied only when present and non-empty, so keys missing from an older
            // document keep the constructor defaults; a present but malformed number or boolean
            // throws out of this method, since there is no catch here.
            if (!string.IsNullOrEmpty(doc["AlertTimeout"].Value))
            {
                uSettings.AlertTimeout = Convert.ToInt32(doc["AlertTimeout"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptBlindTransfer"].Value))
            {
                uSettings.OptBlindTransfer = Convert.ToBoolean(doc["OptBlindTransfer"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptFastCall"].Value))
            {
                uSettings.OptFastCall = Convert.ToBoolean(doc["OptFastCall"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptFastCallGlobal"].Value))
            {
                uSettings.OptFastCallGlobal = Convert.ToBoolean(doc["OptFastCallGlobal"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptCallAlert"].Value))
            {
                uSettings.OptCallAlert = Convert.ToBoolean(doc["OptCallAlert"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptCgi"].Value))
            {
                uSettings.OptCgi = Convert.ToBoolean(doc["OptCgi"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptDefaultSKeys"].Value))
            {
                uSettings.OptDefaultSKeys = Convert.ToBoolean(doc["OptDefaultSKeys"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptDownFlash"].Value))
            {
                uSettings.OptDownFlash = Convert.ToBoolean(doc["OptDownFlash"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptSaveMissedCalls"].Value))
            {
                uSettings.OptSaveMissedCalls = Convert.ToBoolean(doc["OptSaveMissedCalls"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptSaveReservedCalls"].Value))
            {
                uSettings.OptSaveReservedCalls = Convert.ToBoolean(doc["OptSaveReservedCalls"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptShowQueueOnCall"].Value))
            {
                uSettings.OptShowQueueOnCall = Convert.ToBoolean(doc["OptShowQueueOnCall"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptSearchEnabled"].Value))
            {
                uSettings.OptSearchEnabled = Convert.ToBoolean(doc["OptSearchEnabled"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptAutoSignOn"].Value))
            {
                uSettings.OptAutoSignOn = Convert.ToBoolean(doc["OptAutoSignOn"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptAutoSignOnOnError"].Value))
            {
                uSettings.OptAutoSignOnOnError = Convert.ToBoolean(doc["OptAutoSignOnOnError"].Value);
            }

            // A missing argument name or number keeps the constructor's "number" and "name"
            // defaults; the other strings here become empty when missing.
            uSettings.CallWaitingMedia = doc["CallWaitingMedia"]?.Value ?? string.Empty;

            uSettings.AppLaunchPath = doc["AppLaunchPath"]?.Value ?? string.Empty;
            uSettings.AppLaunchArgNumber = doc.Contains("AppLaunchArgNumber") ? doc["AppLaunchArgNumber"].Value ?? string.Empty : uSettings.AppLaunchArgNumber;
            uSettings.AppLaunchArgName = doc.Contains("AppLaunchArgName") ? doc["AppLaunchArgName"].Value ?? string.Empty : uSettings.AppLaunchArgName;
            uSettings.AppLaunchArgEntity = doc["AppLaunchArgEntity"]?.Value ?? string.Empty;

            if (!string.IsNullOrEmpty(doc["AppLaunchArgumentDelimiter"].Value))
            {
                LauncherDetails.ArgumentDelimiter del;
                // An unrecognised delimiter name is ignored and the Comma default kept; TryParse
                // also accepts numeric strings, so a number outside the enum's defined values can
                // still be assigned.
                if (Enum.TryParse(doc["AppLaunchArgumentDelimiter"].Value, out del))
                {
                    uSettings.AppLaunchArgumentDelimiter = del;
                }
            }

            if (!string.IsNullOrEmpty(doc["OptAppLaunchAllowEmptyArgs"].Value))
            {
                uSettings.OptAppLaunchAllowEmptyArgs = Convert.ToBoolean(doc["OptAppLaunchAllowEmptyArgs"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptAppLaunchExternalCalls"].Value))
            {
                uSettings.OptAppLaunchExternalCalls = Convert.ToBoolean(doc["OptAppLaunchExternalCalls"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptAppLaunchInternalCalls"].Value))
            {
                uSettings.OptAppLaunchInternalCalls = Convert.ToBoolean(doc["OptAppLaunchInternalCalls"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptAppLaunchArgTypeName"].Value))
            {
                uSettings.OptAppLaunchArgTypeName = Convert.ToBoolean(doc["OptAppLaunchArgTypeName"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptAppLaunchArgTypeNumber"].Value))
            {
                uSettings.OptAppLaunchArgTypeNumber = Convert.ToBoolean(doc["OptAppLaunchArgTypeNumber"].Value);
            }

            if (!string.IsNullOrEmpty(doc["OptAppLaunchArgTypeEntity"].Value))
            {
                uSettings.OptAppLaunchArgTypeEntity = Convert.ToBoolean(doc["OptAppLaunchArgTypeEntity"].Value);
            }

            if (!string.IsNullOrEmpty(doc["SKeys"].Value))
            {
                Dictionary<T_SBC_FI_FUNCTION, int> skeys = SKeysFromXml(doc["SKeys"].Value);
                Trace.WriteLine(string.Format("Loaded {0} s-keys from stored settings...", skeys.Count));
                // A stored s-key list must hold exactly 133 entries to be accepted; any other
                // count, including an empty result after a parse failure, leaves SKeys as the
                // empty default dictionary and forces OptDefaultSKeys to true so the default
                // layout is used instead.
                if (skeys.Count != 133)
                {
                    Trace.WriteLine(string.Format("Got {0} stored s-keys, was expecting {1}, reverting to default layout.",
                                                    skeys.Count, 133));

                    // revert to default layout
                    uSettings.OptDefaultSKeys = true;
                }
                else
                {
                    uSettings.SKeys = skeys;
                }
            }


            if (!string.IsNullOrEmpty(doc["KeyboardShortCuts"].Value))
            {
                // The shortcut parser is given the document name as its owner, matching the name
                // passed to ShortcutsToXML when the document was created.
                ShortcutAction[] acts = ShortcutAction.LoadFromXML(doc.Name, doc["KeyboardShortCuts"].Value);
                if (acts != null)
                    uSettings.KeyboardShortCuts = acts.ToList();
            }

            if (!string.IsNullOrEmpty(doc["PhoneLists"].Value))
            {
                uSettings.PhoneLists = FromXml(doc["PhoneLists"].Value);
            }

            return uSettings;
        }

        /// <summary>
        /// Deserializes a <see cref="Dictionary{TKey,TValue}"/> of skeys from a string.
        /// </summary>
        /// <param name="xml">
        /// The serialized version of the s-keys.
        /// </param>
        /// <returns>
        /// The s-keys mapped to their priority.
        /// </returns>
        public static Dictionary<T_SBC_FI_FUNCTION, int> SKeysFromXml(string xml)
        {
            Dictionary<T_SBC_FI_FUNCTION, int> retval = new Dictionary<T_SBC_FI_FUNCTION, int>();

            try
            {
                var keys = XDocument.Parse(xml);

                var items = from e in keys.Descendants("skey")
                            select new
                                   {
                                       ele = e,
                                       at = e.Attribute("value")
                                   } into f
                                   where f.at != null
                                   select (T_SBC_FI_FUNCTION)Enum.Parse(typeof(T_SBC_FI_FUNCTION), f.at.Value);


                int i = 0;

                foreach (var item in items)
                {
                    // Priority is the element's position in document order, so the first skey
                    // element gets 0, the second 1, and so on; a repeated value makes Add throw,
                    // which the catch below turns into a partial dictionary holding only the
                    // entries read before the duplicate.
                    retval.Add(item, i);
                    i++;
                }

                return retval;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return retval;
            }
        }

        /// <summary>
        /// Serializes the state of a dictionary of s-keys into a string.
        /// </summary>
        /// <param name="sKeys">
        /// The s-keys.
        /// </param>
        /// <returns>
        /// The s-keys in string form.
        /// </returns>
        public static string SKeysToXml(Dictionary<T_SBC_FI_FUNCTION, int> sKeys)
        {
            Trace.WriteLine(string.Format("Serializing {0} s-keys to stored settings...", sKeys.Count));

            StringBuilder xml = new StringBuilder("<skeys>");
            // Only the keys are written, in the dictionary's enumeration order; the int priorities
            // are not stored, and on reading they are rebuilt from element position, so the
            // written order is what carries the priority.
            foreach (T_SBC_FI_FUNCTION item in sKeys.Keys)
            {
                xml.AppendFormat("<skey value=\"{0}\" />", item);
            }
            xml.Append("</skeys>");

            return xml.ToString();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Serializes a collection of <see cref="PhoneListGroup"/>s to a <see cref="string"/> instance.
        /// </summary>
        /// <param name="data">The groups to serialize.</param>
        /// <returns>The serialized XML string.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int32.ToString")]
        private static string ToXml(IEnumerable<PhoneListGroup> data)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + Environment.NewLine);
            StringBuilder root = sb.AppendLine("<PhoneLists>");

            if (data != null)
            {
                foreach (PhoneListGroup group in data)
                {
                    // Groups without an int Tag are not written at all, because the Type attribute
                    // is what FromXml uses to rebuild the group.
                    if (!(group.Tag is int)) 
                        continue;

                    sb.AppendFormat("<List Type=\"{0}\">", (int) group.Tag);
                    foreach (PhoneListItem item in group.Items)
                    {
                        // Number and Name are always written AES-encrypted with Version 1, which
                        // is what tells FromXml to use AES rather than DES when reading them back;
                        // Date uses the invariant culture so it parses the same on any machine.
                        sb.AppendFormat(
                            "<Item Number=\"{0}\" Name=\"{1}\" Date=\"{2}\" ImgIndex=\"{3}\" CallType=\"{4}\" Version=\"{5}\"/>{6}",
                            Crypto.AesEncrypt(item.Number),
                            Crypto.AesEncrypt(item.Name),
                            item.Date.ToString(CultureInfo.InvariantCulture),
                            item.ImageIndex,
                            (int)item.CallType,
                            1,
                            Environment.NewLine);
                    }
                    sb.Append("</List>");
                }
            }

            sb.AppendLine("</PhoneLists>");

            return sb.ToString();
        }

        /// <summary>
        /// Deserializes phone lists from a <see cref="string"/> XML instance.
        /// </summary>
        /// <param name="value">The source XML data.</param>
        /// <param name="format">The custom datetime format for contact timestamps.</param>
        /// <returns>The deserialized <see cref="PhoneListGroup"/> enumerable.</returns>
        private static List<PhoneListGroup> FromXml(string value, CultureInfo format = null)
        {
            List<PhoneListGroup> cols = new List<PhoneListGroup>();
            try
            {
                XDocument doc = XDocument.Parse(value);
                XElement root = doc.Root;

                // A parsed document with no root, or a root with no child nodes, returns null
                // rather than an empty list, so callers such as the loader can store null in
                // PhoneLists.
                if (root == null)
                    return null;

                XNode[] nodes;
                if ((nodes = root.Nodes().ToArray()).Length == 0)
                    return null;

                // The cast to XElement throws on any non-element child node such as a comment or
                // text; that exception reaches the outer catch and returns only the groups
                // collected so far.
                foreach (XElement list in nodes)
                {
                    if (list.HasAttributes && list.Attribute("Type") != null)
                    {
                        PhoneListGroup group = new PhoneListGroup();

                        // set the tag as either the call log, local phonebook of outlook items index.
                        if (!string.IsNullOrEmpty(list.Attribute("Type").Value))
                        {
                            int tag;
                            // A Type value that is not an integer falls back to the call log
                            // group; an empty Type leaves Tag unset, and ToXml later skips groups
                            // whose Tag is not an int, so such a group is dropped on the next
                            // save.
                            if (!int.TryParse(list.Attribute("Type").Value, out tag))
                                tag = (int)ListsManager.GroupType.CallLog;

                            group.Tag = tag;
                        }

                        var nodes2 = list.Nodes().ToArray();
                        if (nodes2 != null)
                        {
                            foreach (XElement item in nodes2)
                            {
                                try
                                {
                                    if (item.HasAttributes && item.Attribute("Number") != null)
                                    {
                                        string num = item.Attribute("Number").Value;
                                        // Name and Date are read without a null check, so an item
                                        // that has Number but lacks either of them throws here and
                                        // is skipped by the per-item catch rather than failing the
                                        // whole list.
                                        string nam = item.Attribute("Name").Value;
                                        string dat = item.Attribute("Date").Value;
                                        string img = (item.Attribute("ImgIndex") != null) ? item.Attribute("ImgIndex").Value : "-1";
                                        string typ = (item.Attribute("CallType") != null) ? item.Attribute("CallType").Value : string.Empty;

                                        // A missing Version attribute counts as 0, which selects
                                        // the DES path below for entries written before the AES
                                        // format; a non-numeric Version throws and drops just this
                                        // item through the per-item catch.
                                        int ver = Convert.ToInt32(item.Attribute("Version")?.Value ?? "0");
                                        // Entries whose number holds only digits, star, pound or
                                        // A-D are taken as stored unencrypted and read as they
                                        // are; anything else is decrypted with AES when Version is
                                        // 1, and with DES and Key for a missing or other Version.
                                        if (!IsPlainNumber(num))
                                        {
                                            if (ver == 1)
                                            {
                                                num = Crypto.AesDecrypt(num);
                                                nam = Crypto.AesDecrypt(nam);
                                            }
                                            else
                                            {
                                                num = Crypto.DESDecrypt(num, Key);
                                                nam = Crypto.DESDecrypt(nam, Key);
                                            }
                                        }

                                        PhoneListItem pli = new PhoneListItem(num, nam);

                                        // set the image index used to show the type of call
                                        int imgi;
                                        if (int.TryParse(img, out imgi))
                                        {
                                            pli.ImageIndex = imgi;
                                        }

                                        // set the date and time of the call
                                        if (!string.IsNullOrEmpty(dat))
                                        {
                                            pli.Date = ParseDate(dat);
                                        }

                                        // set the call type
                                        if (string.IsNullOrEmpty(typ))
                                        {
                                            // Without a CallType attribute the call type is
                                            // inferred from the image index; imgi is 0 when
                                            // ImgIndex was missing ("-1" parses to -1) or
                                            // unparseable, and an index matching none of the cases
                                            // leaves the item's default call type.
                                            switch (imgi)
                                            {
                                                case (int)OxeDirEntryType.Incoming:
                                                    pli.CallType = PhoneListItem.PhoneListCallType.Incoming;
                                                    break;
                                                case (int)OxeDirEntryType.Outgoing:
                                                    pli.CallType = PhoneListItem.PhoneListCallType.Reserved;
                                                    break;
                                                case (int)OxeDirEntryType.Missed:
                                                    pli.CallType = PhoneListItem.PhoneListCallType.Missed;
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            int ct;
                                            if (int.TryParse(typ, out ct))
                                            {
                                                // Negative call type values are ignored, but a
                                                // non-negative value is cast to the enum without a
                                                // range check, so a number outside the defined
                                                // members is kept as is.
                                                if (ct >= 0)
                                                {
                                                    pli.CallType = (PhoneListItem.PhoneListCallType)ct;
                                                }
                                            }
                                        }

                                        group.Items.Add(pli);
                                    }
                                }
                                catch
                                {

                                }
                            }
                        }

                        cols.Add(group);
                    }
                }

                return cols;
            }
            catch
            {
                return cols;
            }
        }

        private static DateTime ParseDate(string value)
        {
            DateTime time;
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                return time;

            // Dates written under some other culture are retried against every known culture in
            // turn, and the first that parses wins, so an ambiguous day/month value can be read in
            // whichever order that culture uses; if none parses the result is DateTime.MinValue.
            foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.AllCultures))
            {
                if (DateTime.TryParse(value, ci, DateTimeStyles.None, out time))
                    return time;
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Migrates the old settings data to the new sink store.
        /// </summary>
        /// <param name="doc">
        /// The doc.
        /// </param>
        /// <param name="us">
        /// The <see cref="OxeUserSettings"/> instance to migrate to.
        /// </param>
        public static void MigrateFromSettingsDocument(ref SettingsDocument doc, ref OxeUserSettings us)
        {
            // If we have no settings, just leave.
            if (doc == null || us == null) 
                return;

            // Each old key is copied into the settings and removed from the document; an exception
            // stops the migration at that key, leaving the keys not yet reached in the document,
            // while keys already handled stay removed.
            try
            {
                if (!string.IsNullOrEmpty(doc["Opt_ShowCallAlertTimeout"].Value))
                {
                    us.AlertTimeout = Convert.ToInt32(doc["Opt_ShowCallAlertTimeout"].Value);
                    doc.Remove("Opt_ShowCallAlertTimeout");
                }

                if (!string.IsNullOrEmpty(doc["KB_ShortCuts"].Value))
                {
                    // Old shortcut data is parsed under this fixed name rather than the document's
                    // own name.
                    ShortcutAction[] acts = ShortcutAction.LoadFromXML("Lormevan-Lucent OXE", doc["KB_ShortCuts"].Value);
                    if (acts != null)
                        us.KeyboardShortCuts = acts.ToList();

                    doc.Remove("KB_ShortCuts");
                }

                if (!string.IsNullOrEmpty(doc["Opt_UseBlindTransfer"].Value))
                {
                    us.OptBlindTransfer = Convert.ToBoolean(doc["Opt_UseBlindTransfer"].Value);
                    doc.Remove("Opt_UseBlindTransfer");
                }

                if (!string.IsNullOrEmpty(doc["Opt_ShowCallAlert"].Value))
                {
                    us.OptCallAlert = Convert.ToBoolean(doc["Opt_ShowCallAlert"].Value);
                    doc.Remove("Opt_ShowCallAlert");
                }

                if (!string.IsNullOrEmpty(doc["Opt_DialByCGI"].Value))
                {
                    us.OptCgi = Convert.ToBoolean(doc["Opt_DialByCGI"].Value);
                    doc.Remove("Opt_DialByCGI");
                }

                if (!string.IsNullOrEmpty(doc["Opt_UseDefaultSKeyPrio"].Value))
                {
                    us.OptDefaultSKeys = Convert.ToBoolean(doc["Opt_UseDefaultSKeyPrio"].Value);
                    doc.Remove("Opt_UseDefaultSKeyPrio");
                }

                if (!string.IsNullOrEmpty(doc["AHL_UseDownFlash"].Value))
                {
                    us.OptDownFlash = Convert.ToBoolean(doc["AHL_UseDownFlash"].Value);
                    doc.Remove("AHL_UseDownFlash");
                }

                if (!string.IsNullOrEmpty(doc["Opt_SavedMissedCalls"].Value))
                {
                    us.OptSaveMissedCalls = Convert.ToBoolean(doc["Opt_SavedMissedCalls"].Value);
                    doc.Remove("Opt_SavedMissedCalls");
                }

                if (!string.IsNullOrEmpty(doc["Opt_ShowQueueOnCall"].Value))
                {
                    us.OptShowQueueOnCall = Convert.ToBoolean(doc["Opt_ShowQueueOnCall"].Value);
                    doc.Remove("Opt_ShowQueueOnCall");
                }

                if (!string.IsNullOrEmpty(doc["PhoneLists"].Value))
                {
                    us.PhoneLists = FromXml(doc["PhoneLists"].Value);
                    doc.Remove("PhoneLists");
                }

                if (!string.IsNullOrEmpty(doc["SKeys"].Value))
                {
                    // Migrated s-keys are applied without the 133-entry check that
                    // FromSettingsDocument performs.
                    us.SKeys = SKeysFromXml(doc["SKeys"].Value);
                    doc.Remove("SKeys");
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Checks if <paramref name="value"/> consists only of dialable characters, i.e. is stored unencrypted.
        /// </summary>
        /// <param name="value">The text to check.</param>
        private static bool IsPlainNumber(string value)
        {
            // An empty string contains no non-dialable characters and so counts as a plain number,
            // which means an empty stored number is used as is and never decrypted.
            foreach (char ch in value)
            {
                if (!IsDialable(ch, true))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Identifies whether a character can be dialed.
        /// </summary>
        /// <param name="ch">The character to check.</param>
        /// <param name="star">Whether star, pound and the A-D tones are accepted.</param>
        /// <returns>True if the character is dialable; otherwise false.</returns>
        private static bool IsDialable(char ch, bool star)
        {
            switch (ch)
            {
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    return true;

                case '*':
                case '#':
                case 'A':
                case 'B':
                case 'C':
                case 'D':
                    // Star, pound and A-D are accepted only when star is true; IsPlainNumber
                    // always passes true.
                    return star;

                case '$':
                case '%':
                case '&':
                case '\'':
                case '(':
                case ')':
                case '+':
                case ',':
                case '-':
                case '.':
                case '/':
                default:
                    return false;
            }
        }

        #endregion

        object ICloneable.Clone() => this.Clone();

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares the same SKeys dictionary, KeyboardShortCuts
        /// list and PhoneLists list with the source, so changing those collections through either
        /// instance is seen by both; only the scalar options and string references are independent.
        /// </summary>
        public OxeUserSettings Clone() => (OxeUserSettings) this.MemberwiseClone();
    }
}

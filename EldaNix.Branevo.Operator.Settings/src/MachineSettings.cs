/*
 * Holds machine-wide operator settings and converts them to and from a SettingsDocument of string
 * entries. CreateSettingsDocument writes each property under a fixed key. FromSettingsDocument
 * reads the same keys back, parsing the flags, the port, the log level and the XML lists, and
 * falls back to defaults where parsing fails. Several keys differ from their property names, so a
 * key renamed in one method must be renamed in the other, or that value is lost on a round trip.
 * MachineSettingsEx.MigrateMachineToMachine uses FromSettingsDocument to carry some of these
 * values into the newer settings type.
 */
using System.Collections.Generic;
using EldaNix.Operator.ContactCard;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectoryExtension;
using System;
using System.Globalization;

namespace EldaNix.Branevo.Operator.Settings
{
    public class MachineSettings : IMachineSettings
    {
        /// <summary>
        /// Name given to every document CreateSettingsDocument builds.
        /// </summary>
        public static readonly string MachineSettingsDocumentName = "c67623a1-afb2-4bcf-8f93-196dfde4d69b";

        public MachineSettings()
        {
            LogLevel = LogLevels.Info;
            // -1 marks an unset port, and FromSettingsDocument uses the same value when the stored
            // port does not parse.
            PCXPort = -1;
            PCXHost = string.Empty;
            Language = "en-US";
            LastPAMUsername = string.Empty;
            // PAM starts enabled. FromSettingsDocument also falls back to true for an unparsable
            // PAMEnabled entry, while the other flags fall back to false.
            PAMEnabled = true;
            PAMServer = string.Empty;
            // MessageTemplates, UDResultColumns and PresenceServerHost are not set here, so they
            // stay null until loaded or assigned, and the unset flags stay false.
            LastLoadedCallhandler = string.Empty;
        }

        public static SettingsDocument CreateSettingsDocument(MachineSettings settings)
        {
            // A null input yields null rather than an empty document.
            if (settings == null)
                return null;

            var ret = new SettingsDocument(MachineSettingsDocumentName, null, true);
            ret["LastLoadedCallhandler"].Value = settings.LastLoadedCallhandler;
            ret["AllowMultipleInstances"].Value = settings.AllowMultipleInstances.ToString();
            ret["EnableCallToURL"].Value = settings.EnableCallToURL.ToString();
            ret["EnablePAMToURL"].Value = settings.EnablePAMToURL.ToString();
            ret["PAMEnabled"].Value = settings.PAMEnabled.ToString();
            // Keys and property names differ for PAMServer (PAMUrl), PAMRequiresHTTPS
            // (PAMNeedsHTTPS), LastPAMUsername (PAMUsername) and Language (ApplicationCulture);
            // FromSettingsDocument reads the same keys.
            ret["PAMUrl"].Value = settings.PAMServer;
            ret["PAMNeedsHTTPS"].Value = settings.PAMRequiresHTTPS.ToString();
            ret["PAMUsername"].Value = settings.LastPAMUsername;
            ret["ApplicationCulture"].Value = settings.Language;
            ret["PCXHost"].Value = settings.PCXHost;
            ret["PCXPort"].Value = settings.PCXPort.ToString();
            // The log level is stored as its enum name under the key spelled Loglevel, which
            // FromSettingsDocument turns back into the enum with Enum.Parse.
            ret["Loglevel"].Value = settings.LogLevel.ToString();
            ret["PresenceServerHost"].Value = settings.PresenceServerHost;
            ret["SearchByFirstnameFirst"].Value = settings.SearchByFirstnameFirst.ToString(CultureInfo.InvariantCulture);
            // Both lists are stored as XML text from their own serializers and read back through
            // the matching XmlToTemplates and GetUdResultColumnSettingsFromXml calls.
            ret["MessageTemplates"].Value = MessageTemplate.TemplatesToXml(settings.MessageTemplates);
            ret["UDResultColumnWidths"].Value =
                UnifiedDirectoryFactory.Instance.GetUdResultColumsSettingsToXml(settings.UDResultColumns);
            return ret;
        }

        public static MachineSettings FromSettingsDocument(SettingsDocument settings)
        {
            // The settings document must not be null, since it is indexed at once. The string
            // entries below are assigned directly, so whatever the document holds replaces
            // defaults such as en-US, even an empty value.
            var machineSettings = new MachineSettings();
            bool bval;
            // bool.TryParse accepts the True and False text written by CreateSettingsDocument in
            // any letter case; anything else leaves the flag false.
            if (!bool.TryParse(settings["AllowMultipleInstances"].Value, out bval))
                bval = false;
            machineSettings.AllowMultipleInstances = bval;
            machineSettings.LastLoadedCallhandler = settings["LastLoadedCallhandler"].Value;
            machineSettings.PAMServer = settings["PAMUrl"].Value;
            machineSettings.LastPAMUsername = settings["PAMUsername"].Value;
            machineSettings.Language = settings["ApplicationCulture"].Value;
            machineSettings.PCXHost = settings["PCXHost"].Value;

            machineSettings.PresenceServerHost = settings["PresenceServerHost"].Value;

            int ival;
            // A missing or non-numeric port becomes -1, the same unset marker the constructor
            // uses.
            if (!int.TryParse(settings["PCXPort"].Value, out ival))
                ival = -1;
            machineSettings.PCXPort = ival;

            if (!bool.TryParse(settings["PAMEnabled"].Value, out bval))
                bval = true;
            machineSettings.PAMEnabled = bval;
            if (!bool.TryParse(settings["PAMNeedsHTTPS"].Value, out bval))
                bval = false;
            machineSettings.PAMRequiresHTTPS = bval;
            if (!bool.TryParse(settings["EnableCallToURL"].Value, out bval))
                bval = false;
            machineSettings.EnableCallToURL = bval;
            if (!bool.TryParse(settings["EnablePAMToURL"].Value, out bval))
                bval = false;
            machineSettings.EnablePAMToURL = bval;
            // Only a non-empty level is parsed, and an empty entry keeps Info. An unknown name
            // makes Enum.Parse throw ArgumentException, which propagates out of this method.
            if (!string.IsNullOrEmpty(settings["Loglevel"].Value))
            {
                machineSettings.LogLevel = (LogLevels) Enum.Parse(typeof (LogLevels), settings["Loglevel"].Value);
            }

            if (!bool.TryParse(settings["SearchByFirstnameFirst"].Value, out bval))
            {
                bval = false;
            }
            machineSettings.SearchByFirstnameFirst = bval;

            // The list is created only when the XML parses to a non-null result, so without stored
            // templates MessageTemplates stays null.
            if (!string.IsNullOrEmpty(settings["MessageTemplates"].Value))
            {
                var templates = MessageTemplate.XmlToTemplates(settings["MessageTemplates"].Value);
                if (templates != null)
                {
                    machineSettings.MessageTemplates = new List<IMessageTemplate>();
                    foreach (var template in templates)
                    {
                        machineSettings.MessageTemplates.Add(template);
                    }
                }
            }

            // Column widths are likewise left null when no XML is stored.
            if (!string.IsNullOrEmpty(settings["UDResultColumnWidths"].Value))
                machineSettings.UDResultColumns =
                    UnifiedDirectoryFactory.Instance.GetUdResultColumnSettingsFromXml(
                        settings["UDResultColumnWidths"].Value);

            return machineSettings;
        }

        public bool AllowMultipleInstances { get; set; }
        public bool EnableCallToURL { get; set; }
        public bool EnablePAMToURL { get; set; }
        public string LastLoadedCallhandler { get; set; }
        public string PAMServer { get; set; }
        public bool PAMRequiresHTTPS { get; set; }
        public bool PAMEnabled { get; set; }
        public string LastPAMUsername { get; set; }
        public string Language { get; set; }
        public string PCXHost { get; set; }
        public int PCXPort { get; set; }

        public bool SearchByFirstnameFirst { get; set; }
        public string PresenceServerHost { get; set; }
        public List<IMessageTemplate> MessageTemplates { get; set; }
        public Dictionary<int, int> UDResultColumns { get; set; }

        public LogLevels LogLevel { get; set; }
    }
}

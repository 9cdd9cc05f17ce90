/*
 * Holds the newer machine-wide settings and converts them to and from their own SettingsDocument.
 * These are a log level, two URL flags, a presence host and the contact card layout.
 * FromSettingsDocument overwrites defaults only with non-empty entries and turns any failure into
 * a default instance. It then adds the Rainbow company and tag items to the contact card when none
 * of them is present. MigrateMachineToMachine copies the matching fields from the older
 * MachineSettings, given directly or parsed from its document, and Clone gives a copy with its own
 * cloned contact card items.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using EldaNix.Operator.ContactCard;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Branevo.Operator.Settings
{
    public class MachineSettingsEx : IMachineSettingsEx, ICloneable
    {
        /// <summary>
        /// Name of the document this type reads and writes; FromSettingsDocument rejects documents
        /// with any other name.
        /// </summary>
        public static readonly string MachineSettingsDocumentName = "A1A92CD8-DC50-491A-8112-82ACF159A31B";
        
        public MachineSettingsEx()
        {
            EnableCallTo = false;
            EnablePamTo = false;
            // NotSet is the default here, while MachineSettings starts at Info.
            LogLevel = LogLevels.NotSet;
            PresenceServiceHost = string.Empty;
            // Every new instance, including the fallback returned after a parse failure, starts
            // with the default contact items.
            ContactCardItems = ContactCardItem.CreateDefaultContactItems();
        }

        public bool EnableCallTo { get; set; }
        public bool EnablePamTo { get; set; }
        public string PresenceServiceHost { get; set; }
        public List<IContactCardItem> ContactCardItems { get; set; }
        public LogLevels LogLevel { get; set; }

        public static SettingsDocument CreateSettingsDocument(MachineSettingsEx settings)
        {
           // The named document is built before the null check, so a null input gives an empty
           // document rather than null, as MachineSettings.CreateSettingsDocument would return.
           var ret = new SettingsDocument(MachineSettingsDocumentName, null, false);
            if (settings == null)
                return ret;

            // LogLevel
            ret["LogLevel"].Value = settings.LogLevel.ToString();

            // EnableCallTo
            ret["EnableCallTo"].Value = settings.EnableCallTo.ToString();

            // EnablePamTo
            ret["EnablePamTo"].Value = settings.EnablePamTo.ToString();

            // PresenceServiceHost
            ret["PresenceServiceHost"].Value = settings.PresenceServiceHost;

            // ContactCardItems
            ret["ContactCardItems"].Value = ContactCardItem.ToXml(settings.ContactCardItems);

            return ret;
        }

        public static SettingsDocument CreatePamSettingsDocument(MachineSettings settings)
        {
            // Writes the PAM fields of the older MachineSettings into a separate document with its
            // own fixed name. Its keys differ from the ones MachineSettings itself uses for the
            // same values.
            var ret = new SettingsDocument("eff2edcc-16d8-4735-ade1-944d909a2382", null, false);
            if (settings == null)
                return ret;

            // PamServerHost
            ret["PamServerHost"].Value = settings.PAMServer;

            // LastPamUsername
            ret["LastPamUsername"].Value = settings.LastPAMUsername;

            // UseHttps
            ret["UseHttps"].Value = settings.PAMRequiresHTTPS.ToString();
            return ret;
        }

        public static MachineSettingsEx FromSettingsDocument(SettingsDocument settings)
        {
            try
            {
                // A document with a different name yields null, not defaults. A null document
                // throws on this line, and the catch turns that into a default instance.
                if (settings.Name != MachineSettingsDocumentName)
                {
                    return null;
                }

                // Each entry below is applied only when non-empty, so missing keys keep the
                // constructor defaults.
                var ms = new MachineSettingsEx();

                // LogLevel
                if (!string.IsNullOrEmpty(settings["LogLevel"].Value))
                    ms.LogLevel = (LogLevels) Enum.Parse(typeof (LogLevels), settings["LogLevel"].Value ?? LogLevels.Info.ToString());

                // EnableCallTo
                if (!string.IsNullOrEmpty(settings["EnableCallTo"].Value))
                    ms.EnableCallTo = Convert.ToBoolean(settings["EnableCallTo"].Value);

                // EnablePamTo
                if (!string.IsNullOrEmpty(settings["EnablePamTo"].Value))
                    ms.EnablePamTo = Convert.ToBoolean(settings["EnablePamTo"].Value);

                // PresenceServiceHost
                if (!string.IsNullOrEmpty(settings["PresenceServiceHost"].Value))
                    ms.PresenceServiceHost = settings["PresenceServiceHost"].Value;

                // ContactCardItems
                if (!string.IsNullOrEmpty(settings["ContactCardItems"].Value))
                    ms.ContactCardItems =
                        ContactCardItem.FromXml(settings["ContactCardItems"].Value);

                // Runs on every successful load, so documents saved without the Rainbow items gain
                // them. The default instance returned from the catch does not go through this
                // step.
                MapDefaultRainbowTags(ms);
                return ms;
            }
            catch
            {
                // Any exception, such as Enum.Parse or Convert.ToBoolean rejecting unrecognised
                // text, ends here with all-default settings, dropping every value already read.
                return new MachineSettingsEx();
            }
        }

        /// <summary>
        /// Adds the five Rainbow items only when none of their search types is present, so a card
        /// holding even one of them is left alone.
        /// </summary>
        private static void MapDefaultRainbowTags(MachineSettingsEx machineSettings)
        {
            // Do the default entries exist?
            if (
                machineSettings.ContactCardItems.All(
                    x =>
                        x.SearchType != WellKnownSearchType.RainbowCompanyCallCenter &&
                        x.SearchType != WellKnownSearchType.RainbowCompanyCountry &&
                        x.SearchType != WellKnownSearchType.RainbowCompanyJobFunction &&
                        x.SearchType != WellKnownSearchType.RainbowCompanyLocation &&
                        x.SearchType != WellKnownSearchType.RainbowContactTags))
            {
                // Map it in the first possible column
                const int UdTagImageIndex = 55;

                // Avoid dublicated entries
                int colId = 0;
                // Picks the first of columns 2 to 4 that no item occupies. With items in columns
                // 0, 1 and 2 it picks 3; when all three are taken, colId stays 0 and nothing is
                // added.
                for (int col = 2; col <= 4; col++)
                {
                    if (machineSettings.ContactCardItems.All(x => x.DetailsPosition.Column != col))
                    {
                        colId = col;
                        break;
                    }
                }

                if (colId > 0)
                {
                    // The five items stack down the chosen column in rows 0 to 4, all with the
                    // same image index and shown in both details and results.
                    machineSettings.ContactCardItems.AddRange(new List<ContactCardItem>
                    {
                        new ContactCardItem
                        {
                            SearchType = WellKnownSearchType.RainbowCompanyCallCenter,
                            ImageIndex = UdTagImageIndex,
                            DetailsPosition = new ContactCardItemPosition(colId, 0, 0),
                            InformationType = ContactCardInformationType.Details,
                            IsDisplayedInDetails = true,
                            IsDisplayedInResults = true
                        },
                        new ContactCardItem
                        {
                            SearchType = WellKnownSearchType.RainbowCompanyCountry,
                            ImageIndex = UdTagImageIndex,
                            DetailsPosition = new ContactCardItemPosition(colId, 1, 0),
                            InformationType = ContactCardInformationType.Details,
                            IsDisplayedInDetails = true,
                            IsDisplayedInResults = true
                        },
                        new ContactCardItem
                        {
                            SearchType = WellKnownSearchType.RainbowCompanyJobFunction,
                            ImageIndex = UdTagImageIndex,
                            DetailsPosition = new ContactCardItemPosition(colId, 2, 0),
                            InformationType = ContactCardInformationType.Details,
                            IsDisplayedInDetails = true,
                            IsDisplayedInResults = true
                        },
                        new ContactCardItem
                        {
                            SearchType = WellKnownSearchType.RainbowCompanyLocation,
                            ImageIndex = UdTagImageIndex,
                            DetailsPosition = new ContactCardItemPosition(colId, 3, 0),
                            InformationType = ContactCardInformationType.Details,
                            IsDisplayedInDetails = true,
                            IsDisplayedInResults = true
                        },
                        new ContactCardItem
                        {
                            SearchType = WellKnownSearchType.RainbowContactTags,
                            ImageIndex = UdTagImageIndex,
                            DetailsPosition = new ContactCardItemPosition(colId, 4, 0),
                            InformationType = ContactCardInformationType.Details,
                            IsDisplayedInDetails = true,
                            IsDisplayedInResults = true
                        }
                    });
                }
            }
        }

        public static MachineSettingsEx MigrateMachineToMachine(SettingsDocument oldMachineSettings)
        {
            // FromSettingsDocument runs before the try in the other overload, so its exceptions,
            // such as an unknown log level, reach the caller instead of being traced.
            return MigrateMachineToMachine(MachineSettings.FromSettingsDocument(oldMachineSettings),
                new MachineSettingsEx());
        }

        public static MachineSettingsEx MigrateMachineToMachine(MachineSettings oldMachineSettings,
            MachineSettingsEx newMachineSettings)
        {
            try
            {
                Trace.WriteLine("Migration: Moving machine scope settings to (new) machine scope...");

                // Only these four fields carry over. ContactCardItems keeps whatever the target
                // already has, which is the default set when called from the overload above.
                newMachineSettings.EnableCallTo = oldMachineSettings.EnableCallToURL;
                newMachineSettings.EnablePamTo = oldMachineSettings.EnablePAMToURL;
                newMachineSettings.LogLevel = oldMachineSettings.LogLevel;
                newMachineSettings.PresenceServiceHost = oldMachineSettings.PresenceServerHost;

                return newMachineSettings;
            }
            catch (Exception e)
            {
                // On failure, such as a null old settings object, the error is traced and the
                // target is returned with only the fields copied before the exception.
                Trace.WriteLine(e);
                return newMachineSettings;
            }
        }

        #region Implementation of ICloneable

        object ICloneable.Clone()
        {
            // The explicit interface member forwards to the typed Clone, so both return the same
            // kind of copy.
            return Clone();
        }
        public MachineSettingsEx Clone()
        {
            // MemberwiseClone copies fields shallowly, so at this point the clone shares the
            // original's contact item list.
            var clone = (MachineSettingsEx) MemberwiseClone();
            // Only a non-empty list is replaced; a null or empty list stays shared between
            // original and clone.
            if (ContactCardItems?.Count > 0)
            {
                var newCardItems = ContactCardItems.ToArray();
                clone.ContactCardItems = new List<IContactCardItem>(newCardItems.Length);
                foreach (var i in newCardItems)
                {
                    // Each item must implement ICloneable; otherwise this cast throws
                    // InvalidCastException and no clone is returned.
                    clone.ContactCardItems.Add((IContactCardItem)((ICloneable)i).Clone());
                }
            }
            return clone;
        }

        #endregion
   }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using EldaNix.Branevo.Operator.Settings;
using EldaNix.Operator.ContactCard;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Storage;
using Xunit;

namespace EldaNix.Tests
{
    public class OperatorSettingsTests
    {
        // As the program saves and reloads its settings: documents to XML, written to a file,
        // read back, parsed, and each model rebuilt from the document under its own name.
        private static SettingsDocument[] SaveAndLoad(params SettingsDocument[] docs)
        {
            string file = Path.Combine(Path.GetTempPath(), "set" + Guid.NewGuid().ToString("N"), "4059EE.config");
            Assert.True(SettingsHelper.WriteToFile(file, SettingsHelper.FeatureSetsSettingsToXML(docs)));
            var loaded = SettingsHelper.DocumentsFromXML(SettingsHelper.ReadFromFile(file));
            Directory.Delete(Path.GetDirectoryName(file), true);
            return loaded;
        }

        // The user page: message templates, search by first name, BLF, autostart, search timeout
        // and font size survive a save and a load.
        [Fact]
        public void UserSettingsSurviveSaveAndLoad()
        {
            var settings = new UserSettings
            {
                SearchByFirstName = true, BlfEnabled = true, AutoStart = true, SearchTimeout = 7, FontSize = 10.5f,
                ApplicationCulture = CultureInfo.GetCultureInfo("de-DE"), WindowSize = new System.Drawing.Size(800, 600),
                UdColumnsWidth = new Dictionary<int, int> { { 2, 140 } }, DefaultTemplate = "Busy"
            };
            settings.MessageTemplates.Add(new MessageTemplate { Name = "Busy", Subject = "Call", IsDefault = true, Body = "Line one" + Environment.NewLine + "Line two" });
            settings.MessageTemplates.Add(new MessageTemplate { Name = "Away", Subject = "Back soon", Body = "x" });

            var loaded = SaveAndLoad(UserSettings.CreateSettingsDocument(settings), MachineSettingsEx.CreateSettingsDocument(new MachineSettingsEx()));
            Assert.Equal(2, loaded.Length);
            var back = UserSettings.FromSettingsDocument(loaded.Single(d => d.Name == UserSettings.DocumentName));

            Assert.True(back.SearchByFirstName && back.BlfEnabled && back.AutoStart);
            Assert.Equal(7, back.SearchTimeout);
            Assert.Equal(10.5f, back.FontSize);
            Assert.Equal("de-DE", back.ApplicationCulture.Name);
            Assert.Equal(new System.Drawing.Size(800, 600), back.WindowSize);
            Assert.Equal(140, back.UdColumnsWidth[2]);
            Assert.Equal("Busy", back.DefaultTemplate);
            Assert.Equal(new[] { "Busy", "Away" }, back.MessageTemplates.Select(t => t.Name));
            Assert.Equal("Line one" + Environment.NewLine + "Line two", back.MessageTemplates[0].Body);
            Assert.Equal(new[] { true, false }, back.MessageTemplates.Select(t => t.IsDefault));
            Assert.Equal(3, back.ResultColumns.Count);
            Assert.True(back.ResultColumns[0].IsStatus);
        }

        // The system page: URI registration flags, presence host, log level and the contact
        // card grid survive a save and a load; the Rainbow tag items are added once, in the
        // first free column, and not again on the next load.
        [Fact]
        public void MachineSettingsSurviveSaveAndLoad()
        {
            var settings = new MachineSettingsEx { EnableCallTo = true, EnablePamTo = true, PresenceServiceHost = "127.0.0.1", LogLevel = LogLevels.Verbose };
            settings.ContactCardItems[0].DisplayAs = "Job";
            settings.ContactCardItems[0].IsDisplayedInResults = false;
            int defaults = settings.ContactCardItems.Count;

            var back = MachineSettingsEx.FromSettingsDocument(SaveAndLoad(MachineSettingsEx.CreateSettingsDocument(settings))[0]);
            Assert.True(back.EnableCallTo && back.EnablePamTo);
            Assert.Equal("127.0.0.1", back.PresenceServiceHost);
            Assert.Equal(LogLevels.Verbose, back.LogLevel);
            Assert.Equal("Job", back.ContactCardItems[0].DisplayAs);
            Assert.False(back.ContactCardItems[0].IsDisplayedInResults);
            var tags = back.ContactCardItems.Skip(defaults).ToList();
            Assert.Equal(5, tags.Count);
            Assert.Equal(WellKnownSearchType.RainbowContactTags, tags[4].SearchType);
            Assert.All(tags, t => Assert.Equal(2, t.DetailsPosition.Column));

            var again = MachineSettingsEx.FromSettingsDocument(SaveAndLoad(MachineSettingsEx.CreateSettingsDocument(back))[0]);
            Assert.Equal(defaults + 5, again.ContactCardItems.Count);

            // A document under another name is not machine settings.
            Assert.Null(MachineSettingsEx.FromSettingsDocument(new SettingsDocument("other")));
        }

        // The settings dialog's two built-in pages, made as the program makes them: each shows the
        // given values and hands back a copy; the system page's grid gains an item for every
        // search type the stored layout lacks.
        [Fact]
        public void SettingsPagesShowAndReturnTheValues()
        {
            var user = new UserSettings { SearchTimeout = 5, FontSize = 14f, AutoStart = true };
            user.MessageTemplates.Add(new MessageTemplate { Name = "Busy", Body = "a", IsDefault = true });
            using (var page = new EldaNix.Branevo.Operator.Settings.Controls.UserSettingsControl(
                new System.ComponentModel.ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.Dialogs.UserSettings))) { UserSettings = user })
            {
                var back = page.UserSettings;
                Assert.NotSame(user, back);
                Assert.Equal(5, back.SearchTimeout);
                Assert.True(back.AutoStart);
                Assert.Equal("Busy", back.MessageTemplates.Single().Name);
                Assert.False(page.HasChanges);
            }

            var machine = new MachineSettingsEx { PresenceServiceHost = "127.0.0.1" };
            int stored = machine.ContactCardItems.Count;
            using (var page = new EldaNix.Branevo.Operator.Settings.Controls.MachineSettingsControl(
                new System.ComponentModel.ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.Dialogs.MachineSettings)),
                new System.ComponentModel.ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.ContactCard.ContactCard))) { MachineSettings = machine })
            {
                var back = (MachineSettingsEx)page.MachineSettings;
                Assert.NotSame(machine, back);
                Assert.Equal("127.0.0.1", back.PresenceServiceHost);
                Assert.True(back.ContactCardItems.Count > stored);
                Assert.Equal(stored, machine.ContactCardItems.Count);
            }
        }

        // Message templates keep exactly one default: the first flagged one, or the last when
        // none is flagged. Unreadable template XML gives null.
        [Fact]
        public void MessageTemplatesKeepOneDefault()
        {
            var twoFlagged = new List<IMessageTemplate> { new MessageTemplate { Name = "a" }, new MessageTemplate { Name = "b", IsDefault = true }, new MessageTemplate { Name = "c", IsDefault = true } };
            Assert.Equal(new[] { false, true, false }, MessageTemplate.XmlToTemplates(MessageTemplate.TemplatesToXml(twoFlagged)).Select(t => t.IsDefault));

            var noneFlagged = new List<IMessageTemplate> { new MessageTemplate { Name = "a" }, new MessageTemplate { Name = "b" } };
            Assert.Equal(new[] { false, true }, MessageTemplate.XmlToTemplates(MessageTemplate.TemplatesToXml(noneFlagged)).Select(t => t.IsDefault));

            Assert.Null(MessageTemplate.XmlToTemplates("<msgtemplates><template>"));
            Assert.Equal(string.Empty, MessageTemplate.TemplatesToXml(new List<IMessageTemplate>()));
        }

        // Loading repairs the result grid: all-hidden columns get the first one shown, a missing
        // status column is put back in front; an unknown calendar view falls back to Day.
        [Fact]
        public void LoadingRepairsResultColumnsAndView()
        {
            var settings = new UserSettings
            {
                ResultColumns = new List<IResultColumn> { new ResultColumn { SearchType = WellKnownSearchType.LastName, Visible = false, Width = 80 } }
            };
            var doc = UserSettings.CreateSettingsDocument(settings);
            doc["CalendarView"].Value = "Fortnight";

            var back = UserSettings.FromSettingsDocument(SaveAndLoad(doc)[0]);
            Assert.Equal(2, back.ResultColumns.Count);
            Assert.True(back.ResultColumns[0].IsStatus);
            Assert.False(back.ResultColumns[0].Visible);
            Assert.True(back.ResultColumns[1].Visible);
            Assert.Equal(ViewSelection.Day, back.CalendarView);
        }

        // Old-format machine settings carry their URI flags, log level and presence host into the
        // new format.
        [Fact]
        public void OldMachineSettingsMigrate()
        {
            var old = new MachineSettings { EnableCallToURL = true, PresenceServerHost = "pres.local", LogLevel = LogLevels.High };
            var migrated = MachineSettingsEx.MigrateMachineToMachine(SaveAndLoad(MachineSettings.CreateSettingsDocument(old))[0]);
            Assert.True(migrated.EnableCallTo);
            Assert.False(migrated.EnablePamTo);
            Assert.Equal("pres.local", migrated.PresenceServiceHost);
            Assert.Equal(LogLevels.High, migrated.LogLevel);

            // Old application settings bring every saved search type into the user settings.
            var app = new ApplicationSettings { DefaultSearchTypes = { new KeyValueItem("Name", WellKnownSearchType.Internal, true), new KeyValueItem("Phone", WellKnownSearchType.Internal, true) } };
            var user = SettingsHelper.MigrateSettings(ApplicationSettings.FromSettingsDocument(SaveAndLoad(ApplicationSettings.CreateSettingsDocument(app))[0]));
            Assert.Equal(new[] { "Name", "Phone" }, user.DefaultSearchTypes.Select(t => t.Text));
        }

        // Typed text with markup characters or a "]]>" is saved and read back as typed, and the
        // other settings of the file with it.
        [Fact]
        public void TypedMarkupSurvivesSaveAndLoad()
        {
            var settings = new UserSettings { DefaultTemplate = "R&D ]]> <1>", SearchTimeout = 7 };
            settings.MessageTemplates.Add(new MessageTemplate { Name = "R&D ]]> <1>", Subject = "\"A\" & B", Body = "x < y" });

            var back = UserSettings.FromSettingsDocument(SaveAndLoad(UserSettings.CreateSettingsDocument(settings))[0]);
            Assert.Equal("R&D ]]> <1>", back.DefaultTemplate);
            Assert.Equal(7, back.SearchTimeout);
            var template = back.MessageTemplates.Single();
            Assert.Equal(new[] { "R&D ]]> <1>", "\"A\" & B", "x < y" }, new[] { template.Name, template.Subject, template.Body });
        }
    }
}

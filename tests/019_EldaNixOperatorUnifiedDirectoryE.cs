using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectoryExtension;
using EldaNix.Operator.UnifiedDirectoryExtension.Controls;
using EldaNix.Operator.UnifiedDirectoryExtension.Views;
using Xunit;
using UdPlugin = EldaNix.Operator.UnifiedDirectoryExtension.UnifiedDirectory;

namespace EldaNix.Tests
{
    public class UnifiedDirectoryExtensionTests
    {
        private const string SearchId = "02F70AFF-2A14-421A-9212-43C5BE70835C";

        [Fact]
        public void FactorySearchManagerLooksUpCallerNamesInTheSharedDirectoryList()
        {
            var factory = UnifiedDirectoryFactory.Instance;
            factory.Directories.Clear();
            factory.Directories.Add(new UnifiedDirectoryImplTests.TestDirectory(UnifiedDirectoryType.Ldap,
                UnifiedDirectoryImplTests.Entry(UnifiedDirectoryType.Ldap, "cn=ann", (WellKnownSearchType.FullName, "Ann Lee"), (WellKnownSearchType.Business, "2001"))));

            Assert.Equal("Ann Lee", factory.SearchManager.GetNameFromNumber("2001"));
            // The program refills the same list in place; the search manager sees it.
            factory.Directories.Clear();
            Assert.Equal("", factory.SearchManager.GetNameFromNumber("2001"));
        }

        [Fact]
        public void SavedShortcutsAreValidatedAndTranslated()
        {
            var plugin = new UdPlugin(new UnifiedDirectoryFeatureView());
            Assert.Equal(7, UserSettings.FromSettingsDocument(plugin.OnRequestUserSettings(false)).KeyboardShortCuts.Count);

            var saved = new UserSettings();
            saved.KeyboardShortCuts.Add(new ShortcutAction(Keys.F3, SearchId, false, "UnifiedDirectory.Search", ""));
            saved.KeyboardShortCuts.Add(new ShortcutAction(Keys.F4, "stale", false, "Old", ""));
            plugin.OnReceiveUserSettings(UserSettings.CreateSettingsDocument(plugin.SettingsDocumentName, saved));

            // The stale action is dropped, the missing ones come back with their defaults.
            var shortcuts = plugin.GetTranslatedShortcuts();
            Assert.Equal(7, shortcuts.Length);
            Assert.Equal(Keys.F3, shortcuts.Single(x => x.CallbackID == SearchId).Keys);
            Assert.Equal(Keys.F12, shortcuts.Single(x => x.Description == "Dial").Keys);
            Assert.DoesNotContain(shortcuts, x => x.CallbackID == "stale");

            // The settings page edits a copy.
            var copy = saved.Clone();
            copy.KeyboardShortCuts[0].Keys = Keys.F9;
            Assert.Equal(Keys.F3, saved.KeyboardShortCuts[0].Keys);
        }

        [Fact]
        public void ResultColumnWidthsRoundTripAsXml()
        {
            var factory = UnifiedDirectoryFactory.Instance;
            var widths = new Dictionary<int, int> { { 0, 120 }, { 3, 80 } };

            Assert.Equal(widths, factory.GetUdResultColumnSettingsFromXml(factory.GetUdResultColumsSettingsToXml(widths)));
            Assert.Equal("<udcols></udcols>", factory.GetUdResultColumsSettingsToXml(null));
            Assert.Empty(factory.GetUdResultColumnSettingsFromXml("<udcols><udcol index=\"1\" /></udcols>"));
        }

        private class Proposals : IPersonalDirectoryProposalHandler
        {
            public UnifiedDirectoryDetails Added;
            public IUnifiedDirectoryResultItem AddEntry(IUnifiedDirectoryResultItem entry) => Added = (UnifiedDirectoryDetails)entry;
            public IUnifiedDirectoryResultItem EditEntry(IUnifiedDirectoryResultItem entry) => entry;
        }

        [Fact]
        public void ProposedContactGoesToThePersonalDirectory()
        {
            var proposals = new Proposals();
            new ProposeNewContactHandler(proposals).AddEntry(new PersonalDirectoryEntrySuggestion("Ann", null, "2001"));

            var added = proposals.Added;
            Assert.Equal(("Ann", "", "2001"), (added.GetValue(WellKnownSearchType.PrimaryFirstName), added.GetValue(WellKnownSearchType.PrimaryLastName), added.GetValue(WellKnownSearchType.BusinessPhone)));
            Assert.Equal((PhoneType.Internal, "2001"), (added.PhoneNumber.Type, added.PhoneNumber.Number));
        }
    }
}

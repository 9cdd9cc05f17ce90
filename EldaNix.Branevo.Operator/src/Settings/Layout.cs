using System.Linq;
using System.Threading.Tasks;
using EldaNix.Operator.Interfaces.Storage;

namespace EldaNix.Branevo.Operator.Settings
{
    /// <summary>
    /// The window layout kept in the operator's saved user settings (window, splitters, panels,
    /// pinned tab).
    /// </summary>
    public class Layout
    {
        private readonly UserSettings settings;

        private Layout(UserSettings settings)
        {
            this.settings = settings;
        }

        /// <summary>Reads the saved layout; with loadDefault its placements are the defaults.</summary>
        public static Task<Layout> Dump(bool loadDefault)
        {
            // Loading runs on a pool thread, so the caller's thread is not blocked by the read.
            return Task.Run(() =>
            {
                // The name comes from a fresh instance, so lookup here and Save match the same
                // document.
                var name = UserSettings.CreateSettingsDocument(new UserSettings()).Name;
                // A null result from the loader and no matching document both fall back to fresh
                // settings.
                var doc = SettingsHelper.LoadAllUserSettings(false)?.FirstOrDefault(d => d.Name == name);
                var current = doc != null ? UserSettings.FromSettingsDocument(doc) : new UserSettings();
                // Only window, splitter, panel and pinned-tab values are reset; every other saved
                // setting is kept.
                if (loadDefault)
                {
                    var defaults = new UserSettings();
                    current.WindowPosition = defaults.WindowPosition;
                    current.WindowState = defaults.WindowState;
                    current.WindowSize = defaults.WindowSize;
                    current.BlfSplitterSize = defaults.BlfSplitterSize;
                    current.BlfSplitterExpanded = defaults.BlfSplitterExpanded;
                    current.LeftSplitterSize = defaults.LeftSplitterSize;
                    current.LeftSplitterExpanded = defaults.LeftSplitterExpanded;
                    current.CallHandlingPanelSize = defaults.CallHandlingPanelSize;
                    current.MainSplitterSize = defaults.MainSplitterSize;
                    current.MainSplitterLocation = defaults.MainSplitterLocation;
                    current.MainSplitterExpanded = defaults.MainSplitterExpanded;
                    current.PinnedPamTab = defaults.PinnedPamTab;
                }
                return new Layout(current);
            });
        }

        /// <summary>Writes the layout into the saved user settings, keeping the other documents.</summary>
        public bool Save()
        {
            var doc = UserSettings.CreateSettingsDocument(settings);
            // Any document with this name is dropped first, so the saved list holds it once; a
            // null load starts from an empty list.
            var all = (SettingsHelper.LoadAllUserSettings(false) ?? new SettingsDocument[0]).Where(d => d.Name != doc.Name).ToList();
            all.Add(doc);
            return SettingsHelper.SaveUserSettings(all);
        }
    }
}

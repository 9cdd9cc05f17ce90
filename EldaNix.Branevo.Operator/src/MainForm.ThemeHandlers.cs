/*
 * Rebuilds the form's themed images for a theme suffix and handles several form events: logon,
 * settings validation, import, directory logging, splitter moves and a settings-document filter.
 * Each theme menu item passes its own fixed suffix string to ApplyTheme. SetUIThemeSelections
 * loads the queue bar and search bar images for one suffix, and it picks the pin icon from the pin
 * button's Tag. A static constructor sets the shared lock object and the feature-pack, feature-set
 * and plugin path values once, before the class is first used.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Web;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using EldaNix.Diagnostics;
using EldaNix.Extensions;
using EldaNix.FeatureEngine;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.ImportExport.Import;
using EldaNix.SharedStructures.DataObjects;
using EldaNix.SystemInfo;
using EldaNix.SystemLicense;
using EldaNix.Branevo.Operator.Controls;
using EldaNix.Branevo.Operator.Settings;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.PAM;

namespace EldaNix.Branevo.Operator
{
    public partial class MainForm : Form, IOperatorEngine
    {
        #region PAM and suporting client structures

        /// <summary>
        /// Sets the TabStateImages for pinned/un-pinned tabs from the selected Theme
        /// </summary>
        /// <param name="theme">String representation of the Theme suffix, such as: Dark, Light, or Rainbow</param>
        private void SetUIThemeSelections(string theme)
        {
            // Clearing first means each theme switch starts from an empty set, instead of adding a
            // second image under a key that is already there.
            queueBar.Images.Clear();

            queueBar.Images.Add("QueueBar.Next", GetThemeImage("QueueBar.Next", theme));
            queueBar.Images.Add("QueueBar.Camped", GetThemeImage("QueueBar.Camped", theme));
            queueBar.Images.Add("QueueBar.Parked", GetThemeImage("QueueBar.Parked", theme));
            queueBar.Images.Add("QueueBar.Vip", GetThemeImage("QueueBar.Vip", theme));
            queueBar.Images.Add("QueueBar.Emergency", GetThemeImage("QueueBar.Emergency", theme));
            txtSearch_Add.Image = GetThemeImage("SearchBar.Add", theme);

            // The Tag must hold a boxed bool, because the cast throws if the Tag is null or holds
            // another type.
            bool pinned = (bool)btnPinSearchbarSettings.Tag;
            btnPinSearchbarSettings.Image = pinned
                ? GetThemeImage("SearchBar.Pinned", theme)
                : GetThemeImage("SearchBar.Unpinned", theme);

            // As the main UI for the Search bar is handled in the PAM container, we need to update the PAMContainer's  
            // TabState images for pinned and unpinned here as well
            this.pamContainer.TabStatePinned = GetThemeImage("SearchBar.Pinned", theme);
            this.pamContainer.TabStateUnPinned = GetThemeImage("SearchBar.Unpinned", theme);
        }

        #endregion

        /// <summary>
        /// This runs once per process, before the first instance or static member is used. It sets
        /// only static state.
        /// </summary>
        static MainForm()
        {
            syncRoot = new object();
            // The base path is a folder under the all-users application data directory.
            var basePath = Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
				@"EvvaTix\4059EE");

			FeaturePackBasePath = basePath;

			// These two values are relative names, not full paths.
			FeatureSetPath = @"Features";
            ThirdPartyPluginSearchPath = @"Plugins";
        }

        /// <summary>
        /// The handler moves to the default page and then calls Refresh, so the container is
        /// repainted showing that page.
        /// </summary>
        private void Security_LogonSucceeded()
        {
            pamContainer.GoToDefaultPage();

            pamContainer.Refresh();
        }

        private void _dotNetBarManager_ValidateSettingsHandler(object sender, EventArgs e)
            => WriteToLog(@"SettingsDlg::ValidateSettingsHandler fired...");

        /// <summary>
        /// This opens the importer's dialog at the current screen position of the mouse pointer.
        /// </summary>
        private void _autoBookmarkClearButton_Click(object sender, EventArgs e)
        {
            importer.ShowImportDialog(Control.MousePosition);
        }

        /// <summary>
        /// The suffix passed here is the same string that GetThemeImage receives when
        /// SetUIThemeSelections runs.
        /// </summary>
        private void _darkUIThemeMenuItem_Click(object sender, EventArgs e)
        {
            ApplyTheme("Dark");
        }

        private void _lightUIThemeMenuItem_Click(object sender, EventArgs e)
        {
            ApplyTheme("Light");
        }

        private void _rainbowUIThemeMenuItem_Click(object sender, EventArgs e)
        {
            ApplyTheme("Rainbow");
        }

        private void _rainbowDarkUIThemeMenuItem_Click(object sender, EventArgs e)
        {
            ApplyTheme("RainbowDark");
        }

        private void _highContrastUIThemeMenuItem_Click(object sender, EventArgs e)
        {
            ApplyTheme("HighContrast");
        }

        private void _unifiedDirectory_SearchableDirectoryAdded(ISearchableDirectory searchableDirectory)
            => WriteToLog(LogLevels.Debug, "Unified Directory::Adding searchable directory of type: {0}", searchableDirectory);

        private void _unifiedDirectory_SearchableDirectoryEnabled(ISearchableDirectory searchableDirectory)
            => WriteToLog(LogLevels.Debug, "Unified Directory::Enabling searchable directory of type: {0}", searchableDirectory);

        private void _settingsDialog_SplitPositionChanged(object sender, Int32EventArgs e)
        {
            // The handler copies the position reported by the settings dialog straight onto the
            // right splitter.
            rightSplitter.SplitPosition = e.Value;
        }

        private bool CallhandlingSet_UidDocumentFilterPredicate(SettingsDocument document)
            => document.Name.Equals(CallhandlingSet.BaseHandler.SettingsDocumentName);

        private enum Stage
        {
            First = 0,
            Second = 1,
            Third = 2,
        }
    }
}

/*
 * Loads feature sets and plugins into the main operator window and wires them into the UI, culture
 * changes, the unified directory, paste and drag-and-drop dialing. OnFeaturesLoaded sorts the
 * incoming sets, starts the call-handling set through StartCallHandling and AddFeature, then runs
 * import/export setup, user settings, the language menu and a delayed window activation.
 * OnPluginsLoaded filters plugins by license, wraps them in PluginBase, builds the unified
 * directory from the searchable ones plus the call handler, then applies PAM settings, fonts and
 * the saved layout. The shared lists plugins, featureSets and _externalAssemblies connect these
 * steps. The assembly resolver reads _externalAssemblies, which AddFeature fills.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Management;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Web;
using System.Web.Services.Protocols;
using System.Windows.Forms;

using EldaNix.Common;
using EldaNix.Operator.ImportExport.Export;
using EldaNix.Operator.ImportExport.Import;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectoryExtension;
using EldaNix.SystemInfo;
using EldaNix.SystemLicense;
using EldaNix.Branevo.Operator.Controls;
using EldaNix.Branevo.Operator.Positioning;
using EldaNix.Branevo.Operator.Settings;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.Dialogs;
using EldaNix.Windows.Forms.PAM;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Branevo.Operator
{
    public partial class MainForm : Form, IOperatorEngine
    {
        /// <summary>
        /// Cleans up importers and exporters
        /// </summary>
        private void Cleanup()
        {
            // Errors while stopping are swallowed, so Cleanup never throws. The null-conditional
            // calls skip an importer or exporter that was never created.
            try
            {
                WriteToLog("Stopping import/exporters...");

                this.exporter?.Dispose();
                this.importer?.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        ///     Used to refresh the size of the parentcontainer after the user has finished his resize operation
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResizeEnd(EventArgs e)
        {
            base.OnResizeEnd(e);
            // pamContainer can still be null when the form resizes before it is created.
            this.pamContainer?.Refresh();
        }

        /// <summary>
        ///     Override event method for the resize of the form
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // OnResizeEnd only fires after a user drag, while this runs on every size change,
            // including maximize, restore and code-set sizes. The refresh is skipped while
            // minimized.
            base.OnSizeChanged(e);

            //Send the size changed event to the parent container
            if (this.pamContainer != null && this.WindowState != FormWindowState.Minimized)
            {
                this.WriteToLog(LogLevels.DebugNonCrit,
                    "MainWindow::OnSizeChanged() : Sending custom resize event to Pam Container");
                this.pamContainer.Refresh();
            }
        }

        /// <summary>
        /// Sets the current culture information
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="keepCultureLayout"></param>
        private void SetCurrentCulture(ref CultureInfo culture, bool keepCultureLayout = false)
        {
            // Layout stays suspended while every receiver switches language, so controls are not
            // laid out several times. The finally block resumes it even if a step fails.
            this.SuspendLayout();

            // The culture-changed handler runs before the culture is stored in userSettings and
            // before SetCulture.
            this.ApplicationCulture_ApplicationCultureChanged(culture);

            if (this.userSettings != null)
            {
                this.userSettings.ApplicationCulture = culture;
            }

            try
            {
                this.SetCulture();

                if (this.HasFeature(LoadedFeatures.CallHandling))
                {
                    // Each receiver has its own try block, so a call handler or plugin that throws
                    // is logged and the others are still notified.
                    try
                    {
                        this.CallhandlingSet.BaseHandler.OnApplicationCultureChanged(culture);
                    }
                    catch (Exception e)
                    {
                        this.WriteToLog(e.ToString());
                    }
                }

                foreach (var pl in this.plugins)
                {
                    // Only plugins with a base handler and a running form are told about the new
                    // culture. Plugins wrapped with a null base handler are skipped.
                    if (pl.BaseHandler != null && pl.HasFormRunning == true)
                    {
                        try
                        {
                            pl.BaseHandler.OnApplicationCultureChanged(culture);
                        }
                        catch (Exception e)
                        {
                            this.WriteToLog(e.ToString());
                        }
                    }
                }

                // The contact card is translated only once the directory factory has been
                // initialized by LoadUnifiedDirectory.
                if (UnifiedDirectoryFactory.Instance.Initialized)
                {
                    try
                    {
                        UnifiedDirectoryFactory.Instance?.ContactCard?.TranslateUi();
                    }
                    catch (Exception e)
                    {
                        WriteToLog(e.ToString());
                    }
                }

                this.ApplyLocalizedResources(keepCultureLayout);
            }
            catch (Exception e)
            {
                // The outer catch logs only the message, and ResumeLayout still runs in the
                // finally block.
                this.WriteToLog(e.Message);
            }
            finally
            {
                this.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Resolves a failed assembly load by matching the simple name alone against the satellite
        /// assemblies gathered in AddFeature. Version and culture are ignored. It returns null when
        /// nothing matches, so the load still fails.
        /// </summary>
        private Assembly OnSatelliteAssemblyRequired(object sender, ResolveEventArgs args)
        {
            //Find matching assembly
            return this._externalAssemblies.FirstOrDefault(a => a.GetName().Name == new AssemblyName(args.Name).Name);
        }

        /// <summary>
        ///     Event fired when features are done loading
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="features"></param>
        private void OnFeaturesLoaded(object sender, List<IOperatorFeature> features)
        {
            try
            {
                this.WriteToLog(LogLevels.DebugNonCrit, "MainForm::OnFeaturesLoaded() : Received " +
                                                        features.Count.ToString(CultureInfo.InvariantCulture) +
                                                        " feature(s) in loaded feature set");

                // With zero feature sets the form shows an error, closes and returns before
                // import/export, settings and the language menu are set up.
                if (features.Count <= 0)
                {
                    this.WriteToLog(LogLevels.Fatal, "ERROR: no feature sets found. The application might need to be re-installed?\r\nTerminating...");
                    MsgBox.Show("Unable to find any feature sets.\nWithout any feature sets the application is unable to continue, the application will now terminate", "ERROR!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                    return;
                }

                // Sets are taken in ascending DisplayOrder. Because a second call-handling set is
                // skipped below, the one with the lowest DisplayOrder wins.
                features.Sort((feature, operatorFeature) => feature.DisplayOrder.CompareTo(operatorFeature.DisplayOrder));

                SuspendLayout();

                // The resolver is hooked before any set is initialized, so satellite assemblies
                // that AddFeature registers can be found while Initialize runs.
                AppDomain.CurrentDomain.AssemblyResolve += this.OnSatelliteAssemblyRequired;

                foreach (var feature in features)
                {
                    // This return leaves the whole method during shutdown, so the post-load steps
                    // and ResumeLayout below are not run.
                    if (this.isShuttingDown) return;

                    this.WriteToLog(LogLevels.Verbose, "Working with feature type '" + feature.Feature + "': " +
                                                       feature.Name + ", Version: " + feature.Version);

                    switch (feature.Feature)
                    {
                        case LoadedFeatures.CallHandling:
                            //Ignore if the set is already loaded
                            if (this.HasFeature(LoadedFeatures.CallHandling))
                                continue;

                            try
                            {
                                // The set must implement ICallhandler and IEldaNixBase. A failed
                                // cast or a failing StartCallHandling is logged as fatal, and the
                                // loop goes on with the next set.
                                this.CallhandlingSet = new CallhandlingSet((ICallhandler)feature, (IEldaNixBase)feature, feature);
                                this.StartCallHandling();
                            }
                            catch (Exception ex)
                            {
                                this.WriteToLog(LogLevels.Fatal,
                                    "Unable to load feature set, the feature is missing one of it's key interfaces or one or more dll files.\r\nYou can try to re-install the application if the problem is not solved");
                                this.WriteToLog(LogLevels.Fatal, "{0}", ex);
                            }

                            break;
                        // Unknown sets are ignored silently, and any other feature type is logged
                        // and skipped.
                        case LoadedFeatures.Unknown: //Ignore the unknown set
                            continue;
                        default:
                            this.WriteToLog(LogLevels.Fatal, "MainForm::OnFeaturesLoaded() : Skipping feature set '" + feature.Name + "'");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                this.WriteToLog(LogLevels.Fatal, "Error loading features: {0}", ex);
            }

            // These steps run even when the loop above threw, because the outer catch only logs.
            this.InitializeImportExport();
            this.InternalState(OperatorInternalState.Startup);
            this.ApplyUserSettings();

            if (this.HasFeature(LoadedFeatures.CallHandling))
            {
                // The call handler is told loading is finished only after import/export, the
                // Startup state and user settings are in place.
                this.CallhandlingSet.BaseHandler.OnApplicationFinishedLoading();
            }

            this.BuildLanguageMenu();

            // A one-shot 350 ms timer activates the window. Elapsed runs on a thread-pool thread,
            // so Activate is passed through SystemWindowHandler.InvokeDispatcher, and the timer
            // disposes itself after firing once.
            var mainFormActivationTimer = new System.Timers.Timer(350d) {AutoReset = false};
            mainFormActivationTimer.Elapsed += (timerSender, args) =>
            {
                SystemWindowHandler.InvokeDispatcher(Activate);
                mainFormActivationTimer.Dispose();
            };
            mainFormActivationTimer.Start();

            this.ResumeLayout(true);
        }

        private bool OnBeforePluginLoaded()
        {
            return
                true;
        }

        /// <summary>
        /// Checks if the plugin is licensed or not
        /// </summary>
        /// <param name="plugin"></param>
        /// <returns></returns>
        private bool IsPluginLicensed(IEldaNixPluginBase plugin)
        {
            // A null plugin counts as unlicensed.
            if (plugin == null)
            {
                return false;
            }

            // Licensed only when one license plugin entry matches on all three of identifier
            // against UniqueUUID, name, and value against version. An empty plugin list in the
            // license gives false.
            return this.license.Plugins.Any(plug =>
                plug.Identifier == plugin.UniqueUUID && plug.Name == plugin.Name && plug.Value == plugin.Version
            );
        }

        private bool IsFeatureLicensed(FeatureSetBase feature)
        {
            // Same three-part match as for plugins, taken from the set's operator feature.
            return this.license.Features.Any(feat =>
                feat.Identifier == feature.OperatorFeatureSet.UniqueUUID && feat.Name == feature.OperatorFeatureSet.Name &&
                feat.Value == feature.OperatorFeatureSet.Version
            );
        }

        /// <summary>
        /// Fills the language menu with the cultures supported by the loaded feature sets
        /// </summary>
        private void BuildLanguageMenu()
        {
            // Without loaded feature sets the language menu is never filled or inserted into the
            // settings menu.
            if (this.featureSets != null && this.featureSets.Count > 0)
            {
                // Collects the union of all SupportedCultures, keeping the first occurrence of
                // each culture name, from sets that have a base handler.
                var languages = new List<string>(50);
                foreach (var set in this.featureSets)
                {
                    if (set.BaseHandler == null || set.BaseHandler.SupportedCultures == null)
                        continue;

                    foreach (var id in set.BaseHandler.SupportedCultures)
                    {
                        if (languages.Contains(id))
                            continue;

                        languages.Add(id);
                    }
                }

                this._mnuLanguages.DropDownItemClicked += this.OnContextMenuLanguagesClicked;

                //Build a list of cultures for sorting...
                var cultureList = new List<CultureInfo>(languages.Count);
                foreach (var lang in languages)
                {
                    // Culture names that CultureInfo rejects are dropped silently, so they never
                    // appear in the menu.
                    try
                    {
                        cultureList.Add(new CultureInfo(lang));
                    }
                    catch
                    {
                    }
                }

                // Sorting by native name orders the menu as users read their own language names,
                // not by culture code.
                cultureList.Sort(SortCultureItems);

                foreach (var culture in cultureList)
                {
                    try
                    {
                        // Each item stores its CultureInfo in Tag for the click handler. It is
                        // checked when its name equals the current thread culture's, for example
                        // "sv-SE" against "sv-SE".
                        var language = new ToolStripMenuItem(CapitalizeFirstLetter(culture.NativeName))
                        {
                            Checked = Thread.CurrentThread.CurrentCulture.Name == culture.Name,
                            Tag = culture
                        };

                        this._mnuLanguages.DropDownItems.Add(language);
                    }
                    catch
                    {
                    }
                }

                // The filled menu goes in at index 1 of the settings menu.
                this.settingsToolStripMenuItem.DropDownItems.Insert(1, this._mnuLanguages);
            }
        }

        /// <summary>
        /// Returns the supplied string as all first leter being uppcase
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string CapitalizeFirstLetter(string s)
        {
            // Null or empty input returns an empty string, not null.
            if (string.IsNullOrEmpty(s))
                return string.Empty;

            var chars = s.ToCharArray();

            if (chars.Length > 0)
                chars[0] = char.ToUpper(chars[0]);

            return new string(chars);
        }

        /// <summary>
        /// Sorts cultures based on the native name
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <returns></returns>
        private int SortCultureItems(CultureInfo lhs, CultureInfo rhs)
        {
            // String.CompareTo compares using the current culture, so the order of native names
            // follows the UI culture in effect.
            return lhs.NativeName.CompareTo(rhs.NativeName);
        }

        /// <summary>
        ///     Event routine for when one or more plugins are loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="plugins"></param>
        private void OnPluginsLoaded(object sender, List<IEldaNixPluginBase> plugins)
        {
            if (plugins == null || plugins.Count < 0)
                return;

            // The list is created on first use. Later calls append to it.
            if (this.plugins == null)
                this.plugins = new List<PluginBase>(plugins.Count);

            try
            {
                foreach (var pItem in plugins)
                {
                    if (pItem == null)
                        continue;

                    //Holder some basic information about the loaded plugin
                    var name = pItem.Name;
                    var version = pItem.Version;
                    var uuid = pItem.UniqueUUID;

                    // Only plugins that ask for a license are checked against the license, and an
                    // unlicensed one is logged and left out of the list.
                    if (pItem.RequireLicenseFromLicenseEngine)
                    {
                        //Ignore plugin if it does not meet the requirements
                        if (!this.IsPluginLicensed(pItem))
                        {
                            this.WriteToLog(LogLevels.Fatal,
                                "OnPluginsLoaded()::Plugin {0} requires a license but no license item was found. Unloading plugin with info {0}, {1}, {2}",
                                name, version, uuid);
                            continue;
                        }
                    }

                    // Plugins that are not IEldaNixBase are still kept, with a null base handler,
                    // so later code that walks the list must allow for that.
                    if (pItem is IEldaNixPlugin)
                    {
                        // An IEldaNixPlugin is cast straight to IEldaNixBase. If that cast throws,
                        // the outer catch ends the loop and later plugins in this batch are not
                        // added.
                        this.plugins.Add(new PluginBase((IEldaNixBase)pItem, pItem));

                        if (pItem is IEldaNixKeyboardPlugin)
                        {
                            // Keyboard plugins get keyboardCallbackPort as the UDP port they
                            // report back on.
                            this.WriteToLog(LogLevels.Fatal,
                                "OnPluginsLoaded(): Assigning notification port {0} to keyboard plugin",
                                this.keyboardCallbackPort);
                            ((IEldaNixKeyboardPlugin)pItem).CallBackUdpPort = this.keyboardCallbackPort;
                        }
                    }
                    else
                    {
                        if (pItem is IEldaNixBase)
                        {
                            this.plugins.Add(new PluginBase((IEldaNixBase)pItem, pItem));
                        }
                        else
                        {
                            // Plugins that are neither plugin nor base types are kept with a null
                            // base handler.
                            this.plugins.Add(new PluginBase(null, pItem));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.WriteToLog(LogLevels.Fatal, "Error loading plugins: {0}", e);
            }

            // streamDeckPluginLoaded records whether a plugin with this fixed identifier is in the
            // list.
            this.streamDeckPluginLoaded = this.HasSpecificPluginByUUID("4F188217-7F74-41DD-ABE9-3FA5AC6105D9");

            this.ApplyUserSettings(string.Empty, this.userSettingsDocuments);

            // The unified directory is built only after the plugin list is complete, because it
            // scans that list for searchable directories.
            this.LoadUnifiedDirectory();
            this.ReloadSearchTypesToUI();
            this.InternalState(OperatorInternalState.HandlersLoaded);

            // The Startup font pass is skipped while migrating. The HandlersLoaded pass below
            // always runs, after the plugin forms exist.
            if (!this.isMigrating)
                this.ApplyFont(OperatorInternalState.Startup);
            this.ApplyPAMSettings();
            this.InitializePluginForms();
            this.ApplyFont(OperatorInternalState.HandlersLoaded);

            this.ApplyUserSettingsGui();

            // pluginsLoaded is set last, after settings, the directory and the plugin forms are in
            // place.
            this.pluginsLoaded = true;
        }

        /// <summary>
        /// Method used to apply inbound settings from the PAM
        /// </summary>
        private void ApplyPAMSettings()
        {
            // Returns early unless HasFeature reports LoadedFeatures.Unknown.
            if (!this.HasFeature(LoadedFeatures.Unknown))
                return;

            var plugin =
                this.plugins.FirstOrDefault(o => o.Plugin is IPam);

            // Only the first plugin that implements IPam is asked. Blank JSON leaves the settings
            // already applied from userSettingsDocuments in place.
            if (plugin?.Plugin is IPam pamPlugin)
            {
                this.WriteToLog("Fetching user settings from TellusPAM...");

                var json = pamPlugin.GetUserSettings();
                if (!string.IsNullOrWhiteSpace(json))
                {
                    this.WriteToLog("Loading user settings from TellusPAM...");
                    this.ApplyUserSettings(json, null);
                }
            }
        }

        /// <summary>
        /// Initializes and syncs the unified directory stuff
        /// </summary>
        private void LoadUnifiedDirectory()
        {
            // The list comes back sorted by Priority. Each directory gets the added callback
            // before the factory is initialized with the same list.
            var listOfSearchableDirectories = this.GetSearchableDirectories();

            listOfSearchableDirectories.ForEach(this._unifiedDirectory_SearchableDirectoryAdded);

            //Initialize unified directory
            UnifiedDirectoryFactory.Instance.Init(listOfSearchableDirectories, this).RegisterEvents();
            //Add as plugin so it can be accessed
            var plugin = new PluginBase(
                UnifiedDirectoryFactory.Instance.UnifiedDirectory,
                UnifiedDirectoryFactory.Instance.UnifiedDirectory);

            // The unified directory is added to plugins as a PluginBase so code that walks the
            // plugin list can reach it, and its settings are applied like any plugin's.
            this.plugins.Add(plugin);
            //Apply settings to the main class
            this.ApplyPluginSettings(plugin);
        }

        /// <summary>
        /// Method used to re-add uds. This will setup the UDS lists again but not remove any added UDS from the system unless
        /// they are disabled
        /// </summary>
        private void SyncUnifiedDirectoryExtensions()
        {
            this.WriteToLog(LogLevels.Fatal,
                "SyncUnifiedDirectoryExtensions() : Adding enabled unified directory extensions");

            // The factory's directory list is cleared and refilled from the current plugins. Each
            // directory gets the enabled callback before the list is restored.
            var uds = this.GetSearchableDirectories();
            UnifiedDirectoryFactory.Instance.Directories.Clear();
            uds.ForEach(this._unifiedDirectory_SearchableDirectoryEnabled);
            UnifiedDirectoryFactory.Instance.Directories.AddRange(uds);
        }

        /// <summary>
        /// Method used to obtain all searchable directories
        /// </summary>
        /// <returns></returns>
        private List<ISearchableDirectory> GetSearchableDirectories()
        {
            // CallhandlingSet is read without a null check, so this relies on it being assigned
            // first. The call handler is added only when it is itself searchable.
            var listOfSearchableDirectories = this.plugins
                .Where(o => o.Plugin is ISearchableDirectory)
                .Select(o => (ISearchableDirectory)o.Plugin)
                .ToList();

            //Check if we have a local callhandler plugin...
            if (this.CallhandlingSet.CallHandler is ISearchableDirectory)
                listOfSearchableDirectories.Add(this.CallhandlingSet.CallHandler as ISearchableDirectory);

            // OrderBy is stable, so directories with the same Priority keep their plugin-list
            // order, with the call handler last.
            return listOfSearchableDirectories.OrderBy(o => o.Priority).ToList();
        }


        /// <summary>
        ///     Initializes the callhandling set
        /// </summary>
        private void StartCallHandling()
        {
            //Verify that the call handler is valid
            if (this.CallhandlingSet == null || this.CallhandlingSet.BaseHandler == null)
            {
                this.WriteToLog(LogLevels.DebugNonCrit,
                    "MainForm::StartCallhandling() : No valid callhandler loaded, skipping...");
                return;
            }

            //Interupt
            if (this.isShuttingDown)
                return;

            // Registering the set adds its satellite assemblies and initializes its base handler.
            // Its result is not checked before the dial below.
            this.AddFeature(this.CallhandlingSet);

            // A non-blank _callTo is dialed right away. The number the handler returns is shown in
            // the search field and the window is brought to front, even when dialing fails, which
            // is only logged.
            if (this._callTo.Trim().Length > 0)
            {
                var dialed = this.CallhandlingSet.CallHandler.ExternalMakeCall(this._callTo, true, out var success, false);
                this.SetCurrentPhoneNumberOrSearchCriteria(dialed);
                this.BringToFront(true);
                if (!success)
                {
                    this.WriteToLog(LogLevels.Verbose,
                        "Unable to complete the ExternalMakeCall() request with number " + this._callTo);
                }
            }
        }

        /// <summary>
        /// Applies the user settings to the layout of the main form
        /// </summary>
        private void ApplyUserSettingsGui()
        {
            this.WriteToLog("ApplyUserSettings()::Main size is {0}", this.contentContainer.Size);

            if (this.userSettings == null)
            {
                // Without saved settings, defaults from a new UserSettings are used.
                this.userSettings = new UserSettings();
            }

            // The font family comes from the active color profile and only the size from the user
            // settings.
            this.SetApplicationFont(new Font(ColorProfile.ActiveProfile.DefaultFont.FontFamily, this.userSettings.FontSize));

            this.SetCulture();

            //Attempting to apply the users theme
            if (!string.IsNullOrEmpty(this.userSettings.Theme))
            {
                this.ApplyTheme(this.userSettings.Theme);
            }

            //Position manager...
            var positionManager =
                new FormMultiScreenManager(this, this.userSettings.WindowPosition, this.userSettings.WindowState);
            positionManager.Process();

            // The saved size is used only when both sides exceed 50 pixels. For example, 40 by 700
            // falls back to 800 by 600.
            if (this.userSettings.WindowSize.Width > 50 && this.userSettings.WindowSize.Height > 50)
            {
                this.Size = this.userSettings.WindowSize;
            }
            else
            {
                this.Size = new Size(800, 600);
            }

            this.rightPanel.Size = this.userSettings.BlfSplitterSize;
            this.rightSplitter.Expanded = this.userSettings.BlfSplitterExpanded;
            this.navigationTree.Size = this.userSettings.LeftSplitterSize;
            this.leftSplitter.Expanded = this.userSettings.LeftSplitterExpanded;

            //Apply callhandling panel size and view status
            this.callhandlingPanel.Size = this.userSettings.CallHandlingPanelSize;

            this.callhandlingSplitter.Expanded = this.userSettings.MainSplitterExpanded;
            this.callhandlingSplitter.Location = this.userSettings.MainSplitterLocation;


            //Locate a valid location if any
            if (this.callhandlingSplitter.Location.Y < 50)
                this.callhandlingSplitter.Location = new Point(this.callhandlingSplitter.Location.X, 50);

            // The splitter's Y is kept between 50 and the container height minus 50. With a
            // container height of 500, a saved Y of 480 becomes 450 and a Y of 20 becomes 50.
            if (this.callhandlingSplitter.Location.Y >= this.contentContainer.Height - 50)
                this.callhandlingSplitter.Location =
                    new Point(this.callhandlingSplitter.Location.X, this.contentContainer.Height - 50);

            //Validate call panel height
            if (this.callhandlingPanel.Height < 50)
                this.callhandlingPanel.Height = 50;

            //Apply pam tab sizes
            if (this.pamContainer != null)
            {
                this.pamContainer.DefaultControlName = this.userSettings.PinnedPamTab;
                this.pamContainer.Size = this.userSettings.MainSplitterSize;

                // The PAM container is kept at least 100 pixels high, and the call panel above at
                // least 50.
                if (this.pamContainer.Height < 100)
                    this.pamContainer.Height = 100;
            }

            //Show
            if (this.pamContainer != null) this.pamContainer.Visible = true;
            this.GoToDefaultView();
            this.searchTextboxStrip.Visible = true;
            this.queueBar.Visible = true;
            this.menuStrip.Visible = true;
            this.statusStrip.Visible = true;
            this.rightSplitter.Visible = true;
            this.contentContainer.Visible = true;
            // This overrides the earlier visible flag. The right panel and its splitter are shown
            // only when the panel holds controls.
            this.rightPanel.Visible = this.rightSplitter.Visible =
                this.rightPanel.Controls.Count > 0;

            foreach (var ts in this.toolStrips)
            {
                // The toolstrip held in _plugionDepLoader stays hidden while every other toolstrip
                // is shown.
                if (ts == this._plugionDepLoader)
                    continue;

                ts.Visible = true;
            }

            this.ClearSearchInputToDefault(true);

            // This ResumeLayout has no matching SuspendLayout in this method.
            this.ResumeLayout(true);
        }

        /// <summary>
        ///     Initialize a new set
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        private bool AddFeature(FeatureSetBase feature)
        {
            // Pending window messages are processed so the UI repaints between the loading of
            // sets.
            Application.DoEvents();

            this.Refresh();

            //Add the referenced satellite assemblies to the set
            if (feature.OperatorFeatureSet.SatelliteAssemblies != null &&
                feature.OperatorFeatureSet.SatelliteAssemblies.Length > 0)
            {
                // These assemblies feed OnSatelliteAssemblyRequired.
                this._externalAssemblies.AddRange(feature.OperatorFeatureSet.SatelliteAssemblies);
            }

            bool res;
            try
            {
                // The form is passed as both host arguments, and an exception thrown by Initialize
                // is treated as a failed start.
                res = feature.BaseHandler.Initialize(RunningMode.Production, this, this);
            }
            catch (Exception e)
            {
                this.WriteToLog(LogLevels.DebugNonCrit, "{0}", e);
                res = false;
            }

            if (!res)
            {
                // A failed set shows a notification and is not added to featureSets, so later
                // steps such as BuildLanguageMenu never see it.
                this.ShowMessageNotification(feature.BaseHandler,
                    "Failed to initialize properly, check your settings/Installation");
                return false;
            }

            this.featureSets.Add(feature);

            return true;
        }


        /// <summary>
        /// Formats a valid phone number in the clipboard before it is pasted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPrePasteEvent(object sender, EventArgs e)
        {
            //Attempt to format the input number if a feature plugin has been loaded.
            if (!this.HasFeature(LoadedFeatures.CallHandling))
                return;

            // The clipboard is rewritten only when call handling is loaded and the text passes the
            // phone-number check. Other text is pasted unchanged.
            var text = Clipboard.GetText();

            //Format the text in the clipboard
            if (!InputValidator.IsValidPhoneNumber(text))
                return;

            // pastedText keeps the raw text as copied, before the handler formats it.
            this.pastedText = text;

            this.WriteToLog(LogLevels.DebugNonCrit, "OnPrePasteEvent() : {0}", text);

            if (string.IsNullOrEmpty(text))
                return;

            // The formatted number replaces the clipboard text, so the paste that follows inserts
            // the handler's format.
            text = this.CallhandlingSet.CallHandler.FormatPhoneNumber(text);
            Clipboard.SetText(text);

            this.WriteToLog(LogLevels.DebugNonCrit, "OnPrePasteEvent() : AFTER, {0}", text);
        }

        private void OnDragDropItem(object sender, DragEventArgs e)
        {
            try
            {
                // Non-text drops give null, which makes Trim throw. The empty catch below turns
                // that into a silent no-op.
                var textData = (string)e.Data.GetData(DataFormats.Text);

                void DropText(string data)
                {
                    var text = data.Trim();

                    //no number
                    if (string.IsNullOrEmpty(text))
                        return;

                    //There are no phonenumbers which are below 1 and above 25 chars (some with link notation)
                    if (text.Length <= 0 || text.Length > 25)
                        return;

                    //Make a call using external make call
                    this.WriteToLog("MainForm_DragDrop()::>>>" + text + "<<<");
                    // Dialing happens only for trimmed text of 1 to 25 characters that starts with
                    // a numeric character or '+'. For example "+46 8 123" is dialed, while
                    // "tel:123" is not, since it starts with 't'.
                    if (char.IsNumber(text[0]) ||
                        text[0] == '+')
                    {
                        this.ExternalMakeCall(text, true, out var success, false);
                    }
                }

                DropText(textData);
            }
            catch
            {
            }
        }
    }
}

/*
 * Searches an LDAP directory for contacts on behalf of the operator engine and registers the
 * directory's search types with that engine. The engine calls Initialize first. Machine and user
 * settings then arrive as settings documents or from the settings controls, and each
 * machine-settings change registers search types and replaces the LdapHelper with one bound to the
 * configured server. Search clears the shared result list, starts an asynchronous query on the
 * helper and blocks on a reset event. The helper's partial, complete and exception callbacks fill
 * that list under a lock and release the wait. On failure, the exception handler retries the
 * search, swaps to the second server, or suspends searching for a fixed interval through a
 * one-shot timer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.DirectoryServices.Protocols;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using Timer = System.Timers.Timer;
using System.Globalization;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Windows.Forms.Interfaces;
using TimeoutException = System.TimeoutException;

using EldaNix.Operator.UnifiedDirectory.LDAP.Translations.General;
using EldaNix.Operator.UnifiedDirectory.LDAP.Graphics;
using EldaNix.Operator.UnifiedDirectory.LDAP.Controls;
using EldaNix.Operator.UnifiedDirectory.LDAP.Interfaces;
using System.Linq;
using EldaNix.Operator.UnifiedDirectory.Search;

namespace EldaNix.Operator.UnifiedDirectory.LDAP
{
	/// <summary>
	/// Holds at most one LdapHelper at a time and replaces it on every machine-settings change. All
	/// search state (results, retry count, suspension and pending flags) lives in fields shared
	/// between the calling thread and the helper's callback threads.
	/// </summary>
	public class LdapPlugin : IEldaNixDirectoryPlugin, IMutableSearchableDirectory
	{

        /// <summary>
        /// Page path that GetDirectoryInvocationAddress appends after the active host, followed by
        /// a "?lang=" query string built from the current culture.
        /// </summary>
        private const string universalChromePHPWebClientPage = "/php-bin/WebClient.php";
        /// <summary>
        /// Plug-in identifier used by the single entry in Dependencies. All the other fields of
        /// that dependency are None or empty.
        /// </summary>
        private const string taskbarPluginGuid = @"eff2edcc-16d8-4735-ade1-944d909a2382";
        /// <summary>
        /// Name of the old user-level document that OnReceiveSettingsForMigration converts into
        /// machine settings. Documents with any other name pass through migration untouched.
        /// </summary>
        private const string legacySettingsDocumentName = "B9D83F37-B6BE-44E2-A0FA-10241EA7CA29";
        /// <summary>
        /// Resources for the settings controls. GetSettingsControls hands them to both the machine
        /// and the user control.
        /// </summary>
        private readonly ComponentResourceManager crmSettings = new ComponentResourceManager(typeof(EldaNix.Operator.UnifiedDirectory.LDAP.Translations.Settings.LdapSettings));
		/// <summary>
		/// Resources for the contact-card texts. GetWellKnownSearchString reads the labels of the
		/// registered search types from here, so the labels follow the culture that is current when
		/// they are registered.
		/// </summary>
		private readonly ComponentResourceManager crmContactCard = new ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.ContactCard.ContactCard));

        /// <summary>
        /// Starts unset. Search resets it before each query and waits on it. OnLdapSearchComplete
        /// and the finally block of OnLdapException set it to release the waiting caller.
        /// </summary>
        private readonly ManualResetEvent mreSearch = new ManualResetEvent(false);
        private Form ownerForm;
        private IOperatorEngine operatorEngine;
		private LdapHelper ldapHelper;
        /// <summary>
        /// Written by Search on the caller's thread and by the helper callbacks on other threads.
        /// Every access locks on the list object itself, and callers only ever receive new lists
        /// copied from it.
        /// </summary>
        private UnifiedDirectoryResult _results = new UnifiedDirectoryResult();
        /// <summary>
        /// The search types last registered with the engine, remembered so they can be removed
        /// later. It starts empty, so removal before any registration sends an empty array.
        /// </summary>
        private List<KeyValueItem> searchTypesAdded = new List<KeyValueItem>();
        private ImageList itemImageList;
        /// <summary>
        /// The query a failed search may be retried with. It is null when the query's timeout was
        /// under 3000 ms, after a wait timed out, or after error code 85, and null turns off every
        /// retry and server swap in OnLdapException.
        /// </summary>
        private UnifiedDirectorySearchQuery lastSearchQuery;
        /// <summary>
        /// Counts failed attempts of the current search: 0 means none yet, 1 means retried on the
        /// same server, 2 means retried after a server swap. A wait that succeeds resets it to 0.
        /// </summary>
        private int searchRetryCount = 0;
        /// <summary>
        /// Per-user settings: the SearchEnabled switch, the accent normalisation flag and
        /// ActiveHost, the server chosen after failover. They are replaced whenever user settings
        /// arrive.
        /// </summary>
        private LdapUserSettings userSettings;
        /// <summary>
        /// Machine-wide settings: server list, base DN, object class filter, limits, credentials
        /// and the attribute-to-search-type mappings. Result conversion, search requests and
        /// GetSearchables all read from this object.
        /// </summary>
        private LdapSettings machineSettings;
        /// <summary>
        /// Set after repeated failures or error code 85. Only suspendSearchTimer_Elapsed clears it,
        /// and while it is set Search returns the current results without querying.
        /// </summary>
        private bool isSearchSuspended = false;
        /// <summary>
        /// True from just before the asynchronous query starts until Search returns. While true, a
        /// new Search neither clears _results nor starts another query.
        /// </summary>
        private bool isSearching = false;
        /// <summary>
        /// One-shot timer whose Elapsed handler lifts the search suspension.
        /// </summary>
        private Timer suspendSearchTimer;
        /// <summary>
        /// User settings read from the engine in Initialize. Only their first-name ordering flag is
        /// used, and it is copied onto each new helper's settings.
        /// </summary>
        private IUserSettings pamUserSettings;


        #region Public interface

        /// <summary>
        /// Defaults are created up front so every settings-dependent member can be read before any
        /// settings document arrives. The timer is created here once and never recreated.
        /// </summary>
        public LdapPlugin()
		{
            machineSettings = LdapSettings.CreateDefaultSettings();
            userSettings = LdapUserSettings.CreateDefaultSettings();

            InitializeSuspendSearchTimer();
        }
        #endregion Public interface

        #region IEldaNixPlugin public members

        public int Priority => 10;
        public bool SearchByFirstnameFirst { get; set; }

        /// <summary>
        /// Reads and writes the current user settings object, so replacing that object in
        /// OnUserSettingsChanged changes the value seen here. Search returns without querying while
        /// this is false.
        /// </summary>
        public bool SearchEnabled
        {
            get => userSettings.SearchEnabled;
            set => userSettings.SearchEnabled = value;
        }

        /// <summary>
        /// This value doubles as SettingsDocumentName. Both settings documents therefore carry the
        /// same name, and the receive methods tell them apart only by which method the engine
        /// calls.
        /// </summary>
        public string UniqueUUID => "92CF557E-1187-4051-ADDA-F8997B1FD1CA";

        public bool RequireLicenseFromLicenseEngine => false;
        public string Name => Translations.General.General.Name;
        public string Description => Translations.General.General.Description;

        public Image ImageSmall => EldaNix.Operator.UnifiedDirectory.LDAP.Graphics.Images.taskbarGlobalSearch;
        public Image ImageLarge => EldaNix.Operator.UnifiedDirectory.LDAP.Graphics.Images.settingsGlobalSearch;
        public Uri ExternalURL => new Uri("https://www.vendor.example/");
        /// <summary>
        /// Version of the assembly that contains this class, read through reflection on each
        /// access.
        /// </summary>
        public string Version => System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public LoadedFeatures Feature => LoadedFeatures.UnifiedDirectory;

        /// <summary>
        /// Builds a new array on every read. The single dependency names only the plug-in
        /// identifier; its features are None and its other text is empty.
        /// </summary>
        public Dependency[] Dependencies => new[]
        {
            new Dependency(LoadedFeatures.None, string.Empty, LoadedFeatures.None, taskbarPluginGuid)
        };

        public string SettingsDocumentName => UniqueUUID;

        /// <summary>
        /// The getter always returns null and the setter discards the value, so the plug-in exposes
        /// no keyboard shortcuts.
        /// </summary>
        public List<ShortcutAction> KeyboardActions
        {
            get => null;
            set { }
        }

        /// <summary>
        /// A new array is built on every read.
        /// </summary>
        public string[] SupportedCultures => new string[]
        {
                "zh-CN",
                "da-DK",
                "nl-NL",
                "en-US",
                "fi-FI",
                "fr-FR",
                "de-AT",
                "de-DE",
                "hu-HU",
                "it-IT",
                "ja-JP",
                "ko-KR",
                "nb-NO",
                "pl-PL",
                "pt-BR",
                "pt-PT",
                "ru-RU",
                "es-ES",
                "sv-SE",
                "vi-VN"
        };

        public IPage DefaultPage => null;

        /// <summary>
        /// The format call has no arguments, so it returns the method name text unchanged before it
        /// is logged.
        /// </summary>
        public void OnApplicationFinishedLoading()
        {
            WriteToLog(string.Format(nameof(OnApplicationFinishedLoading) + "()", new object[0]), new object[0]);
        }

        /// <summary>
        /// Search types are removed and registered again so their labels are read from the
        /// resources in the new culture.
        /// </summary>
        public void OnApplicationCultureChanged(CultureInfo newCulture)
        {
            RefreshRegisteredSearchables();
        }

        public void OnApplicationFontChanged(Font font)
        {
        }

        public void OnNetworkConnectivityChanged(IOperatorEngine engine, NetworkConnectivityChangedArgs args)
        {
        }

        public void OnNetworkAddressChanged(IOperatorEngine engine, EventArgs e)
        {
        }

        /// <summary>
        /// Stops the suspension timer and removes the registered search types. Any exception is
        /// swallowed and true is always returned, so unloading never fails.
        /// </summary>
        public bool Unload()
        {
            try
            {
                DisableUserSearches();

                UnregisterRegisteredSearchables();
            }
            catch { }

            return true;
        }

        /// <summary>
        /// Creates new controls on every call, bound to the current settings objects and the shared
        /// image list. The two entries share title and Uid and differ only in scope.
        /// </summary>
        public bool GetSettingsControls(out IEnumerable<SettingsControlInfo> settingsControls)
        {
            LdapSettingsControl machineControl = new LdapSettingsControl()
            {
                ContactCardResources = crmContactCard,
				SettingsResources = crmSettings,
                ItemImages = itemImageList,
                UserSettings = userSettings,
                // Last: the setter starts the schema fetch on a pool thread, whose LdapHelper takes UserSettings.
				Settings = machineSettings
            };

			// The user control gets only the settings resources and the user settings. It has no
			// image list or contact-card resources.
			LdapUserSettingsControl userControl = new LdapUserSettingsControl()
            {
                SettingsResources = crmSettings,
                Settings = userSettings
            };

			settingsControls = new[]
			{
				new SettingsControlInfo()
				{
					Control = userControl,
					Scope = SettingsScope.User,
					Title = "Ldap",
					Uid = UniqueUUID
				},
				new SettingsControlInfo()
				{
					Control = machineControl,
					Scope = SettingsScope.Machine,
					Title = "Ldap",
					Uid = UniqueUUID
				}
			};

            return true;
        }

        public void OnSettingsControlsChanged(IEnumerable<SettingsControlInfo> settingsControls)
        {
            // A null collection is ignored. Otherwise each entry is dispatched by the type of its
            // control, and entries with other control types are skipped.
            if (settingsControls == null)
                return;

            foreach (SettingsControlInfo info in settingsControls)
            {
                if (info.Control is LdapSettingsControl ldapMachineControl)
                {
                    LdapSettings settings = ldapMachineControl.Settings;
                    if (settings != null)
                    {
						if (userSettings != null)
						{
							// Changing machine settings resets the active host to the first server
							// in the list and drops any earlier failover.
							userSettings.ActiveHost = GetPrimaryHost(settings.LdapServer);
						}

                        // The active host is reset before the change is applied, so
                        // OnMachineSettingsChanged finds it already set to the first server and
                        // the new helper starts there.
                        OnMachineSettingsChanged(settings);
                    }
                }
                else if (info.Control is LdapUserSettingsControl ldapUserControl)
                {
                    // Entries whose user control has no settings object are skipped without
                    // touching the current settings.
                    LdapUserSettings settings = ldapUserControl.Settings;
                    if (settings != null)
                    {
                        OnUserSettingsChanged(settings);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the user settings and makes sure an active host exists. For example, with
        /// LdapServer "ldap1; ldap2" and no saved active host, ActiveHost becomes "ldap1".
        /// </summary>
        private void OnUserSettingsChanged(LdapUserSettings newUserSettings)
        {
            if (newUserSettings == null)
                return;

            userSettings = newUserSettings;

			if (string.IsNullOrEmpty(userSettings.ActiveHost))
            {
                userSettings.ActiveHost = GetPrimaryHost(machineSettings.LdapServer);
			}
			// DirectoryServer is updated before the helper check, so the invocation address
			// follows the active host even before any helper has been created.
			DirectoryServer = userSettings.ActiveHost;

            if (ldapHelper == null)
                return;

            // The current helper receives the new user settings so its next bind uses the new
            // active host without a new connection being built here.
            ldapHelper.UserSettings = userSettings;

			LogLdapSettings();
        }

		/// <summary>
		/// The order matters: settings are stored first, search types are registered from them, and
		/// only then is the helper replaced. UnregisterLdapEvents reads machineSettings when it
		/// builds the new helper.
		/// </summary>
		private void OnMachineSettingsChanged(LdapSettings newMachineSettings)
		{
			if (newMachineSettings == null)
				return;

			machineSettings = newMachineSettings;

			LdapSettings settings = newMachineSettings;

			RegisterSearchables(settings);

			// This discards the old helper and binds a new one, so every machine-settings change
			// opens a new connection.
			UnregisterLdapEvents();
			
			if (ldapHelper == null)
				return;

			// An active host saved in user settings wins over the first configured server, so an
			// earlier failover choice survives reloads of machine settings.
			DirectoryServer = !string.IsNullOrEmpty(userSettings?.ActiveHost) ? userSettings?.ActiveHost : GetPrimaryHost(ldapHelper.Settings.LdapServer);
			
			if (pamUserSettings != null)
			{
				// Applies the first-name ordering cached from the engine to the settings of the
				// newly created helper.
				ldapHelper.Settings.SearchByFirstName = pamUserSettings.SearchByFirstName;
			}
			
			LogLdapSettings();
		}

		//may contain more than 1 server; comma, semicolon or pipe separated list!
		public static string GetPrimaryHost(string servers)
		{
			// Splits on comma, semicolon or pipe, drops empty pieces and trims the first one. For
			// example, " a ; b" gives "a", and ";;" gives an empty array, so FirstOrDefault is
			// null and the method returns an empty string.
			string firstServer = servers.Split(new char[] { ',', ';', '|' },StringSplitOptions.RemoveEmptyEntries).FirstOrDefault()?.Trim();
			return firstServer ?? string.Empty;
		}
		
		public void OnReceiveUserSettings(SettingsDocument savedSettings)
        {
            // Documents with any other name are ignored. No null check is needed here because
            // OnUserSettingsChanged returns at once on null settings.
            if (savedSettings.Name != SettingsDocumentName)
                return;

            LdapUserSettings settings = LdapUserSettings.FromSettingsDocument(savedSettings);

            OnUserSettingsChanged(settings);
        }

        public void OnReceiveMachineSettings(SettingsDocument savedSettings)
        {
            if (savedSettings.Name != SettingsDocumentName)
                return;
            
            // Settings that cannot be built from the document give null, and in that case the
            // current machine settings stay as they are.
            LdapSettings settings = LdapSettings.FromSettingsDocument(savedSettings);
            
            if (settings != null)
            {
                OnMachineSettingsChanged(settings);
            }
        }

        /// <summary>
        /// The parameters hide the fields of the same names, so inside this method userSettings and
        /// machineSettings are the engine's document lists. The machine list is not read, and the
        /// returned list is the same user list minus the migrated document.
        /// </summary>
        public List<SettingsDocument> OnReceiveSettingsForMigration(List<SettingsDocument> machineSettings, List<SettingsDocument> userSettings)
        {
            if (userSettings != null)
            {
                SettingsDocument document = null;
                {
                    // Only the legacy document found in the user documents is moved into machine
                    // settings and removed from the returned list.
                    document = userSettings.FirstOrDefault(d => d.Name.Equals(legacySettingsDocumentName));
                }

                if (document != null)
                {
                    WriteToLog("Migrating Ldap settings...");

                    LdapSettings settings = LdapSettings.MigrateFromSettingsDocument(document);
                    userSettings.Remove(document);
                    // The migrated settings go through the normal machine-settings path: they
                    // register search types and replace the helper, just as a received machine
                    // document does.
                    OnMachineSettingsChanged(settings);
                }
            }

            return userSettings;
        }

        public SettingsDocument OnRequestUserSettings(bool isClosing)
        {
            WriteToLog(nameof(OnRequestUserSettings));
            // A null user settings object still gives a document filled with defaults.
            return LdapUserSettings
                    .CreateSettingsDocument(SettingsDocumentName, userSettings ?? LdapUserSettings.CreateDefaultSettings());
        }

        public SettingsDocument OnRequestMachineSettings(bool isClosing)
        {
            WriteToLog(nameof(OnRequestMachineSettings));
            // As with the user document, missing machine settings fall back to a default document
            // instead of a null one.
            return LdapSettings
                    .CreateSettingsDocument(SettingsDocumentName, machineSettings ?? LdapSettings.CreateDefaultSettings());
        }

        /// <summary>
        /// This and the following members have no plug-in-specific behaviour. They report success
        /// or return empty values so the engine proceeds as normal.
        /// </summary>
        public bool ValidateSettings()
        {
            return true;
        }

        public bool OnShortcutActionTriggered(object sender, string callbackID)
        {
            return true;
        }

        public bool OnMessageNotificationClicked()
        {
            return true;
        }

        public bool SaveKeyboardSchemaToFile(string targetPath)
        {
            return true;
        }

        public bool LoadKeyboardSchemaFromFile(string targetPath)
        {
            return true;
        }

        public bool RestoreDefaultKeyboardSchema()
        {
            return true;
        }

        public void KeyboardSchemaChanged()
        {
        }

        public ShortcutAction[] GetTranslatedShortcuts()
        {
            return null;
        }

        public bool OnActionNodeActivated(TreeNode activatedNode)
        {
            return true;
        }

        public bool SettingsContainerClosing(Control settingsContainerControl)
        {
            return true;
        }

        /// <summary>
        /// Both out values are empty, so no settings container is offered even though true is
        /// returned.
        /// </summary>
        public bool RegisterSettingsContainer(out string title, out Control settingsContainerControl)
        {
            title = string.Empty;

            settingsContainerControl = null;

            return true;
        }

        public bool Initialize(RunningMode runningMode, Form owningForm, IOperatorEngine operatorEngine)
        {
            // The plug-in refuses to load when the engine has the PAM feature. Returning false
            // keeps every other member uninitialised.
            if (operatorEngine.HasFeature(LoadedFeatures.Pam))
            {
                WriteToLog($"{nameof(Initialize)}:: Using PAM, Ldap not used...");
                return false;
            }

            ownerForm = owningForm;
            this.operatorEngine = operatorEngine;
            
            // Of these three subscriptions, only the user-settings handler does any work. The
            // plug-ins-loaded and machine-settings handlers are empty.
            this.operatorEngine.OnPluginsLoadComplete += OperatorEngine_OnPluginsLoadComplete;
			this.operatorEngine.OnMachineSettingsChanged += OperatorEngine_OnMachineSettingsChanged;
			this.operatorEngine.OnUserSettingsChanged += OperatorEngine_OnUserSettingsChanged;

            // ldapHelper is still null here, so this only caches pamUserSettings.
            // OnMachineSettingsChanged applies it later.
            EstablishPamSearchSettings();
            // Builds the image list before any result exists, because converted results and the
            // machine settings control both hold this same list.
            EstablishItemImages();
            return true;
        }

		
		
		/// <summary>
		/// Re-reads the engine's user settings and applies first-name ordering to the current
		/// helper only. The cached pamUserSettings is not refreshed here, so a helper created later
		/// takes the value read in Initialize.
		/// </summary>
		private void OperatorEngine_OnUserSettingsChanged(object sender, EventArgs e)
		{
			IOperatorEngine pam = operatorEngine;
			if (pam == null)
				return;

			IUserSettings settings = pam.ReadUserSettings();
			if (settings == null)
				return;

            if (ldapHelper == null) return;
            ldapHelper.Settings.SearchByFirstName = settings.SearchByFirstName;
        }
		
		private void OperatorEngine_OnMachineSettingsChanged(object sender, EventArgs e)
		{
		}
		
		private void OperatorEngine_OnPluginsLoadComplete(object sender, EventArgs e)
		{
		}
		
		#endregion IEldaNixPlugin public members
		
		#region Class methods

		/// <summary>
		/// Repeat calls keep the existing timer and its single Elapsed subscription.
		/// </summary>
		private void InitializeSuspendSearchTimer()
		{
			if (suspendSearchTimer == null)
			{
				// One-shot timer, so searching is suspended for 30 seconds per failure streak.
				// Start while running restarts the interval.
				suspendSearchTimer = new Timer()
				{
					AutoReset = false,
					Interval = TimeSpan.FromSeconds(30).TotalMilliseconds
				};
				suspendSearchTimer.Elapsed += suspendSearchTimer_Elapsed;
			}
		}

		/// <summary>
		/// Despite its name, this starts the suspension timer rather than allowing searches.
		/// Searching resumes only when the timer elapses and its handler clears isSearchSuspended.
		/// </summary>
		private void EnableUserSearches()
		{
			suspendSearchTimer?.Start();
		}

		/// <summary>
		/// Stopping the timer while suspended leaves isSearchSuspended set, because only the
		/// Elapsed handler clears it.
		/// </summary>
		private void DisableUserSearches()
		{
			suspendSearchTimer?.Stop();
		}

		/// <summary>
		/// Looks up the key "WellKnownSearchType." plus the enum name in the given resources. For
		/// example, SearchAll is read from "WellKnownSearchType.SearchAll", and a missing key or a
		/// failing lookup falls back to the plain name "SearchAll".
		/// </summary>
		private string GetWellKnownSearchString(ComponentResourceManager crm, WellKnownSearchType type)
		{
			string instr = type.ToString();
			try
			{
				return crm.GetString("WellKnownSearchType." + instr) ?? instr;
			}
			catch
			{
				return instr;
			}
		}

        private void RegisterSearchables(LdapSettings settings)
        {
            // A missing server removes all registered search types instead of registering new
            // ones.
            if (string.IsNullOrEmpty(settings.LdapServer))
            {
                UnregisterRegisteredSearchables();
                return;
            }

            List<ILdapSearchable> searchables = settings.Searchables;
            // With no searchables configured the previous registrations stay in place.
            if (searchables == null || searchables.Count == 0)
                return;
            
            // The list is rebuilt from scratch, so searchTypesAdded afterwards holds only what
            // this call registers. That is the set a later unregister removes.
            searchTypesAdded = new List<KeyValueItem>()
            {
                new KeyValueItem()
                {
                    Text = GetWellKnownSearchString(crmContactCard, WellKnownSearchType.SearchAll),
                    SearchType = WellKnownSearchType.SearchAll,
                    GlobalItem = true,
                    IsFixed = true
                }
            };

            // "Search all" always comes first and is fixed. System search types and non-selectable
            // ones are never offered.
            foreach (ILdapSearchable search in searchables.Where(a => a.IsSelectable && !Searchable.IsSystemSearchType(a.SearchType)))
            {
                searchTypesAdded.Add(new KeyValueItem(GetWellKnownSearchString(crmContactCard, search.SearchType), search.SearchType, true, false));
            }
            
            // Non-selectable types are removed from the engine as well, because an earlier
            // registration may still be active.
            IEnumerable<ILdapSearchable> removeableTypes = searchables.Where(a => !a.IsSelectable);
            List<KeyValueItem> itemsToRemove = new List<KeyValueItem>();
            foreach (ILdapSearchable search in removeableTypes)
            {
                itemsToRemove.Add(new KeyValueItem(){SearchType = search.SearchType});
            }
            
            if (itemsToRemove.Count > 0)
            {
                operatorEngine.RemoveSearchTypes(itemsToRemove.ToArray());
            }
            
            // Registration happens after the removal, so the engine ends up with "search all" plus
            // every selectable, non-system configured type.
            operatorEngine.RegisterSearchTypes(searchTypesAdded.ToArray());
        }

        /// <summary>
        /// Removes exactly the last registered list. Before Initialize the engine is null and
        /// nothing happens, and any exception from the engine is swallowed.
        /// </summary>
        private void UnregisterRegisteredSearchables()
        {
            try
            {
                operatorEngine?.RemoveSearchTypes(searchTypesAdded.ToArray());
            }
            catch { }
        }

        /// <summary>
        /// Despite its name, this also builds the replacement helper. Handlers are detached from
        /// the old helper first, so late callbacks from its connection no longer reach _results.
        /// The new helper is given the current settings, its three events are attached, and binding
        /// starts asynchronously.
        /// </summary>
        private void UnregisterLdapEvents()
        {
            if (ldapHelper != null)
            { 
                ldapHelper.OnLdapException -= OnLdapException;
                ldapHelper.OnLdapSearchComplete -= OnLdapSearchComplete;
                ldapHelper.OnLdapSearchPartialResults -= OnLdapGotPartialResults;
            }

            ldapHelper = new LdapHelper()
            {
                Settings = machineSettings,
                UserSettings = userSettings
            };

            ldapHelper.OnLdapException += OnLdapException;
            ldapHelper.OnLdapSearchComplete += OnLdapSearchComplete;
            ldapHelper.OnLdapSearchPartialResults += OnLdapGotPartialResults;

            ldapHelper.BindToServerAsync(false);
        }

        /// <summary>
        /// Unregisters and then registers again from the current helper's settings. Before any
        /// helper exists only the removal happens, and any exception is logged instead of thrown.
        /// </summary>
        private void RefreshRegisteredSearchables()
        {
            try
            {
                if (searchTypesAdded != null)
                {
                    UnregisterRegisteredSearchables();

					if (ldapHelper?.Settings != null)
					{
						RegisterSearchables(ldapHelper.Settings);
					}
                }
            }
            catch (Exception e)
            {
                WriteToLog(e.ToString());
            }
        }

        /// <summary>
        /// Creates the list once and clears and refills it on later calls, so results and controls
        /// that already hold this instance see the refilled images. ImageList scales every image to
        /// the 18×18 size set here.
        /// </summary>
        private void EstablishItemImages()
        {
            if (itemImageList == null)
            {
                itemImageList = new ImageList()
                {
                    ImageSize = new Size(18, 18),
                    ColorDepth = ColorDepth.Depth32Bit
                };
            }
            else
            {
                itemImageList.Images.Clear();
            }

            itemImageList.Images.AddRange(new Image[]{
                ItemImages.contactCard,
                ItemImages.mobile,
                ItemImages.mail,
                ItemImages.home,
                ItemImages.work,
                ItemImages.contactCardOrgPerson,
                ItemImages.phone16x16,
                ItemImages.mobile16x16,
                ItemImages.mail16x16,
                ItemImages.home2,

                ItemImages.airTelephone16x16,
                ItemImages.alias16x16,
                ItemImages.app16x16,
                ItemImages.assistant16x16,
                ItemImages.cameraPhoto16x16,
                ItemImages.carTelephone16x16,
                ItemImages.chatId16x16,
                ItemImages.city16x16,
                ItemImages.cn16x16,
                ItemImages.company16x16,
                ItemImages.country16x16,
                ItemImages.department16x16,
                ItemImages.description16x16,
                ItemImages.distinguishedName16x16,
                ItemImages.faxNumber16x16,
                ItemImages.firstName16x16,
                ItemImages.givenName16x16,
                ItemImages.homeFax16x16,
                ItemImages.isdnReceptionist16x16,
                ItemImages.jobTitle16x16,
                ItemImages.labeledURI16x16,
                ItemImages.lastName16x16,
                ItemImages.manager16x16,
                ItemImages.modemTelephone16x16,
                ItemImages.name16x16,
                ItemImages.org16x16,
                ItemImages.orgUnit16x16,
                ItemImages.otherHomePhone16x16,
                ItemImages.otherMobile16x16,
                ItemImages.otherTelephone16x16,
                ItemImages.pager16x16,
                ItemImages.photo16x16,
                ItemImages.postalAddress16x16,
                ItemImages.postalCode16x16,
                ItemImages.primaryInternationaliSDNPhone16x16,
                ItemImages.secondaryHome16x16,
                ItemImages.secondaryMobile16x16,
                ItemImages.secondaryTelephone16x16,
                ItemImages.secretary16x16,
                ItemImages.state16x16,
                ItemImages.street16x16,
                ItemImages.telephoneAssistant16x16,
                ItemImages.telephoneNumber16x16,
                ItemImages.teletexTerminalIdentifier16x16,
                ItemImages.title16x16
            });
        }
        #endregion Class methods

        #region Ldap

        /// <summary>
        /// Partial results are appended but the reset event is left unset, so Search keeps waiting
        /// for completion, an exception or its timeout.
        /// </summary>
        private void OnLdapGotPartialResults(object sender, List<SearchResultEntryWrapper> results)
        {
            // The lock is taken on the list reference captured at entry. GetCountOfTotalResults
            // re-locks the same object, which Monitor allows because the lock is re-entrant.
            UnifiedDirectoryResult currentList = _results;
            lock (currentList)
            {
                WriteToLog(@"OnLdapGotPartialResults()::Adding {0} to existing {1}", results.Count, GetCountOfTotalResults());
                _results.AddRange(ToUnifiedDirectoryResult(results));
            }
        }

        /// <summary>
        /// Locks so the count is not read while a callback is appending.
        /// </summary>
        private int GetCountOfTotalResults()
        {
            UnifiedDirectoryResult currentList = _results;
            lock (currentList)
            {
                return _results.Count;
            }
        }

        private void SetCurrentResult(UnifiedDirectoryDetails details)
        {
            UnifiedDirectoryResult currentList = _results;
            lock (currentList)
            {
                try
                {
                    // Indexing an empty list throws; the exception is swallowed, so on an empty
                    // result nothing is stored.
                    _results[0] = details;
                }
                catch { }
            }
        }

        /// <summary>
        /// An empty list makes the indexer throw, which is caught and turned into null. A first
        /// item that is not UnifiedDirectoryDetails also gives null through the as-cast.
        /// </summary>
        private UnifiedDirectoryDetails GetCurrentResult()
        {
            UnifiedDirectoryResult currentList = _results;
            lock (currentList)
            {
                try
                {
                    return _results[0] as UnifiedDirectoryDetails;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gives null on an empty list instead of throwing.
        /// </summary>
        private IUnifiedDirectoryResultItem GetFirstResult()
        {
            UnifiedDirectoryResult currentList = _results;
            lock (currentList)
            {
                return _results.FirstOrDefault();
            }
        }

        /// <summary>
        /// A null list still releases the waiting Search. The event is set only after the final
        /// entries are added, so Search counts and copies the complete list.
        /// </summary>
        private void OnLdapSearchComplete(object sender, List<SearchResultEntryWrapper> results)
        {
            if (results != null)
            {
                UnifiedDirectoryResult currentList = _results;
                lock (currentList)
                {
                    WriteToLog(@"OnLdapSearchComplete()::Adding {0} to existing {1}", results.Count, GetCountOfTotalResults());
                    _results.AddRange(ToUnifiedDirectoryResult(results));
                }
            }
            mreSearch.Set();
        }

        private void OnLdapException(object sender, Exception ex)
        {
            try
            {
                string msg = ex.Message;

                // errCode stays 0 for anything other than LdapException. Such exceptions therefore
                // never trigger the code 85 branch or a server swap; they can only be retried on
                // the same server.
                int errCode = 0;
                if (ex is DirectoryOperationException)
                {
                    DirectoryOperationException dirEx = (DirectoryOperationException)ex;
                    if (dirEx.Response != null)
                    {
                        msg += string.Format(" {0} ({1})", dirEx.Response.ErrorMessage, dirEx.Response.ResultCode);
                    }
                }

                if (ex is LdapException)
                {
                    LdapException ldapEx = (LdapException)ex;
                    // Replaces any text built above. The code is printed as at least two hex
                    // digits, so ErrorCode 81 is logged as "Error: [0x51] …".
                    msg = string.Format("Error: [0x{0:X2}] {1}", ldapEx.ErrorCode, ldapEx.Message);
                    errCode = ldapEx.ErrorCode;
                }

                WriteToLog(msg);

                // Error code 85 clears lastSearchQuery, so no retry or swap happens below, and
                // searching is suspended for the timer interval.
                if (errCode == 85)
                {
                    lastSearchQuery = null;

                    isSearchSuspended = true;
                    EnableUserSearches();
                }

                // Retry sequence: on the first failure (count 0) the same server is retried after
                // a connection reset. On the second (count 1) the servers are swapped only for
                // error codes 51, 52, 53 or 81, and other codes leave the count at 1. Once the
                // count passes 1, searching is suspended and the count is reset.
                if (lastSearchQuery != null)
                {
                    if (searchRetryCount == 0)
                    {
                        ++searchRetryCount;

                        WriteToLog(@"Retrying last search: '{0}'...", lastSearchQuery.QueryInfos.FirstOrDefault()?.Query ?? string.Empty);

                        // The connection is reset before the retry so the repeated search opens a
                        // fresh connection to the same host.
                        ldapHelper.ResetLdapConnection();
                        // This re-enters Search on the thread that raised the exception. The
                        // finally block below sets mreSearch only after that nested Search
                        // returns. isSearching is cleared first: the failed search still counts as
                        // pending, and Search would ignore the retry.
                        isSearching = false;
                        // If this nested search succeeds, Search resets searchRetryCount to 0, so
                        // the next failure starts the sequence again from the same-server retry.
                        Search(lastSearchQuery);
                    }
                    else if (searchRetryCount > 1)
                    {
                        WriteToLog("Retried enough, giving up...");
                        searchRetryCount = 0;

                        isSearchSuspended = true;
                        EnableUserSearches();
                    }
                    else
                    {
                        switch (errCode)
                        {
                            case 51:
                            case 52:
                            case 53:
                            case 81:
                                {
                                    // Fails when the server list does not split into exactly two
                                    // entries or no active host is set. That case gives up at
                                    // once, resets the count and suspends searching.
                                    if (SwapActiveToInactiveDirectory())
                                    {
                                        WriteToLog(@"Ldap servers swapped:'{0}' is now active", userSettings.ActiveHost);
                                        // The helper gets the updated user settings and a reset
                                        // connection so the retried search binds to the newly
                                        // active host.
                                        ldapHelper.UserSettings = userSettings;
                                        ldapHelper.ResetLdapConnection();
                                        DirectoryServer = userSettings.ActiveHost;
                                        LogLdapSettings();

                                        ++searchRetryCount;

                                        WriteToLog("Retrying last search on new active server...");
                                        isSearching = false;
                                        Search(lastSearchQuery);
                                    }
                                    else
                                    {
                                        WriteToLog("Retried enough, giving up...");
                                        searchRetryCount = 0;

                                        isSearchSuspended = true;
                                        EnableUserSearches();
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch { }
            finally
            {
                // Runs on every exit path, so a waiting Search call is released even when the
                // retry logic throws.
                mreSearch.Set();
            }
        }

        /// <summary>
        /// Swapping works only when exactly two servers are configured and an active host is
        /// already set. For example, "a;b" with active "a" becomes "b", and any active value that
        /// does not match the first server becomes the first server.
        /// </summary>
        private bool SwapActiveToInactiveDirectory()
        {
            char[] delimiters = { ',', ';', '|' };
            string[] servers = ldapHelper.Settings.LdapServer.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            if (servers.Length == 2)
            {
                if (!string.IsNullOrWhiteSpace(userSettings.ActiveHost))
                {
                    // Comparison with the trimmed entries is case-sensitive. For example, with
                    // "A;b" and active "a", no match is found and the active host becomes "A".
                    userSettings.ActiveHost = userSettings.ActiveHost.Equals(servers[0].Trim()) ? servers[1].Trim() : servers[0].Trim();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each entry receives its own set of cloned searchables with empty results, and its
        /// attributes are then copied into those searchables. If anything throws, the entries
        /// converted so far are returned.
        /// </summary>
        private UnifiedDirectoryResult ToUnifiedDirectoryResult(List<SearchResultEntryWrapper> searchResultEntry)
        {
            WriteToLog(@"ToUnifiedDirectoryResult()::Got {0} entries...", searchResultEntry.Count);
            UnifiedDirectoryResult result = new UnifiedDirectoryResult();
            try
            {
                foreach (SearchResultEntryWrapper wrapperItem in searchResultEntry)
                {
                    UnifiedDirectoryDetails unifiedDirectoryDetails = new UnifiedDirectoryDetails()
                    {
                        Type = UnifiedDirectoryType.Ldap,
                        ItemImages = itemImageList,
                        Searchables = ToGlobalSearchSearchable(machineSettings.Searchables)
                    };

                    foreach (KeyValuePair<string, List<string>> attribute in wrapperItem.Attributes)
                    {
                        // Attributes whose names are not mapped in machine settings, compared
                        // without regard to case, are skipped.
                        WellKnownSearchType searchType = GetWellKnownSearchType(attribute.Key);
                        if (searchType == WellKnownSearchType.Undefined)
                            continue;
						
						// When two attributes map to the same search type, the later attribute
						// overwrites the data of the first. Types missing from the cloned list are
						// skipped.
						ISearchable searchFound = unifiedDirectoryDetails.Searchables.FirstOrDefault(i => i.SearchType == searchType);
						if (searchFound == null) 
							continue;
						
						if (searchFound.SearchType == WellKnownSearchType.Photo)
						{
							// A photo takes the wrapper's raw image bytes rather than the
							// attribute's string values.
							searchFound.BinaryResult = wrapperItem.UserImageRaw;
						}
						else
						{
							// Multi-valued attributes are joined by new lines. Values that parse
							// as a distinguished name show only their common name.
							searchFound.Result.Data = Join(attribute.Value, Environment.NewLine);
							string cn;
							if (LdapHelper.TryParseDistinguishedName(searchFound.Result.Data, out string dc, out cn))
							{
								searchFound.Result.Displayed = cn;
							}
						}

                        switch (searchFound.SearchType)
                        {
							case WellKnownSearchType.UniqueId:
								// An entry's UniqueId value becomes its LDAP identifier; a missing
								// result gives an empty string.
								unifiedDirectoryDetails.Identifiers.Add(UnifiedDirectoryType.Ldap, searchFound?.Result?.Data ?? string.Empty);
								break;
                        }
                    }

                    // Logs each converted entry, including only searchables that received data.
                    LogUnifiedDirectoryItem(unifiedDirectoryDetails);

                    result.Add(unifiedDirectoryDetails);
                }

                return result;
            }
            catch (Exception ex)
            {
                // Conversion errors go to Trace rather than the engine log. The log text names the
                // completion handler because this runs from both callbacks.
                Trace.WriteLine("OnLdapSearchComplete()::Exception::" + ex.Message);
                return result;
            }
        }

        /// <summary>
        /// The delimiter is added only once the text is non-empty. For example, ["", "a"] gives
        /// "a", while ["a", "", "b"] gives "a", two delimiters, then "b".
        /// </summary>
        private static string Join(IEnumerable<string> strings, string delimiter)
        {
            string joinedString = string.Empty;
            foreach (string str in strings)
            {
                if (!string.IsNullOrEmpty(joinedString))
                    joinedString += delimiter;

                joinedString += str;
            }
            return joinedString;
        }

        private WellKnownSearchType GetWellKnownSearchType(string ldapAttribute)
        {
            // Attribute names are compared with the invariant culture, ignoring case, and the
            // first configured mapping wins. For example, "Mail" matches a mapping for "mail". No
            // match gives Undefined.
            ILdapSearchable searchFound = machineSettings.Searchables.FirstOrDefault(a => a.LdapAttributeName.Equals(ldapAttribute, StringComparison.InvariantCultureIgnoreCase));

            return searchFound == null ? WellKnownSearchType.Undefined : searchFound.SearchType;
        }

        /// <summary>
        /// Work, Mobile, Home, Fax and Pager map to the phone types of the same names. Any other
        /// search type gives PhoneType.Phone.
        /// </summary>
        private PhoneType ConvertPhoneType(WellKnownSearchType searchType)
        {
            switch (searchType)
            {
                case WellKnownSearchType.Work:
                    {
                        return PhoneType.Work;
                    }
                case WellKnownSearchType.Mobile:
                    {
                        return PhoneType.Mobile;
                    }
                case WellKnownSearchType.Home:
                    {
                        return PhoneType.Home;
                    }
                case WellKnownSearchType.Fax:
                    {
                        return PhoneType.Fax;
                    }
                case WellKnownSearchType.Pager:
                    {
                        return PhoneType.Pager;
                    }
                default:
                    {
                        return PhoneType.Phone;
                    }
            }
        }

        /// <summary>
        /// Each configured searchable is cloned and given a new SearchableResult, so the data
        /// written for one result entry goes into that new object.
        /// </summary>
        private List<ISearchable> ToGlobalSearchSearchable(List<ILdapSearchable> searchables)
        {
            List<ISearchable> results = new List<ISearchable>(searchables.Count);

            IEnumerable<ISearchable> allSearchablesLdap = searchables.Select(a => (ISearchable)a.Clone());

            results.AddRange(allSearchablesLdap);

            results.ForEach(a => a.Result = new SearchableResult());

            return results;
        }

        #region Debug

        /// <summary>
        /// The cast to ILdapSearchable throws for any other searchable type. The catch then drops
        /// the rest of the listing, but the header and footer are still logged.
        /// </summary>
        private void LogUnifiedDirectoryItem(UnifiedDirectoryDetails details)
        {
            StringBuilder builder = new StringBuilder(Environment.NewLine + "----------- UnifiedDirectoryDetails ----------" + Environment.NewLine);
            builder.AppendFormat("Source : {0}", details.Type).AppendLine();
            try
            {
                if (details.Searchables != null)
                {
                    foreach (ISearchable searchItem in details.Searchables)
                    {
                        if (!string.IsNullOrEmpty(searchItem.Result?.Data))
                        {
                            builder.AppendFormat("{0} [{1}]: {2}", searchItem.SearchType, ((ILdapSearchable)searchItem).LdapAttributeName, searchItem.Result?.Data).AppendLine();
                        }
                    }
                }
            }
            catch { }

            builder.AppendLine("---------------------------------------------------");
            WriteToLog(builder.ToString());
        }

        #endregion
        #endregion Ldap

        #region IEldaNixDirectoryPlugin public members

        public void Dispose()
        {
        }

        public UnifiedDirectoryType DirectoryType => UnifiedDirectoryType.Ldap;

        public UnifiedDirectoryResult Search(UnifiedDirectorySearchQuery query)
        {
            // _results is cleared here and filled later by LDAP callbacks under the same lock; each
            // caller gets a copy. A search still waiting for its results keeps them.
            lock (_results)
			{
				if (!isSearching)
					_results.Clear();

                // Before Initialize, without a configured server, or with searching turned off,
                // the current results are returned and no query is sent.
                if (ownerForm == null ||
                    operatorEngine == null ||
                    string.IsNullOrEmpty(ldapHelper?.Settings?.LdapServer) ||
                    (SearchEnabled == false))
                {
                    return new UnifiedDirectoryResult(_results);
                }
            }

            // Suspended by repeated failures or error code 85; cleared only by suspendSearchTimer
            // after 30 seconds.
            if (isSearchSuspended)
            {
                WriteToLog(@"Ignoring search, server recovery pending...");
                lock (_results)
                {
                    return new UnifiedDirectoryResult(_results);
                }
            }

            // isSearching is checked and set without a lock, so only sequential callers are kept
            // out by this check.
            if (isSearching)
            {
                WriteToLog(@"Ignoring search, response pending...");
                return new UnifiedDirectoryResult();
            }

            // Only the first query info is checked for tag fields. Tag fields in later query infos
            // pass on to the parser.
            if ((query.QueryInfos != null) && (query.QueryInfos.Any()))
            {
                WellKnownSearchType firstSearchField = query.QueryInfos.First().FieldType;
                switch (firstSearchField)//tags not supported here
                {
                    case WellKnownSearchType.Tag:
                    case WellKnownSearchType.Tag1:
                    case WellKnownSearchType.Tag2:
                    case WellKnownSearchType.Tag3:
                    case WellKnownSearchType.Tag4:
                    {
                        WriteToLog(@"Ignoring search, tags not supported here...");

                        lock (_results)
                        {
                            return new UnifiedDirectoryResult(_results);
                        }
                    }
                }
            }

            // Queries with a timeout under 3000 ms are never kept for retry, so OnLdapException
            // only retries or fails over for searches of 3000 ms or more.
            lastSearchQuery = query.Timeout < 3000 ? null : query;

			IAccessCodes accessCodes = operatorEngine.AccessCodes;
            if (accessCodes != null)
            {
                WriteToLog("AccessCodes::International:" + accessCodes.International);
                WriteToLog("AccessCodes::Country:" + accessCodes.Country);
                WriteToLog("AccessCodes::Area:" + accessCodes.Area);
                WriteToLog("AccessCodes::Trunk:" + accessCodes.Trunk);

                // The query texts are changed in place on the caller's query object, and the same
                // object is kept in lastSearchQuery. A retry therefore starts from the already
                // normalised text.
                if (query.QueryInfos.Any())
                {
                    foreach (UnifiedDirectoryQueryInfo queryInfo in query.QueryInfos)
                    {
                        switch (queryInfo.FieldType)
                        {
                            case WellKnownSearchType.Home:
                            case WellKnownSearchType.Mobile:
                            case WellKnownSearchType.Fax:
                            case WellKnownSearchType.Pager:
                            case WellKnownSearchType.SearchAll:
                            {
                                // Number normalisation applies only to queries longer than 8
                                // characters. A leading dialling prefix is replaced by "*" so the
                                // directory matches the stored number by its ending.
                                if (queryInfo.Query.Length > 8)
                                {
                                    //masked with international, not including country code
                                    if (!string.IsNullOrWhiteSpace(accessCodes.International) &&
                                        queryInfo.Query.StartsWith(accessCodes.International))
                                    {
                                        // Example: with International "00", "0049301234" becomes
                                        // "*49301234".
                                        queryInfo.Query = "*" + queryInfo.Query.Substring(accessCodes.International.Length);
                                    }
                                    else
                                        //tied country with  international, not including country code
                                        if (!string.IsNullOrWhiteSpace(accessCodes.International) &&
                                            !string.IsNullOrWhiteSpace(accessCodes.Area) &&
                                            queryInfo.Query.StartsWith(accessCodes.International) == false &&
                                            queryInfo.Query[0].Equals(accessCodes.Area[0]))
                                    {
                                        // Only the first character is compared with the first
                                        // character of the Area code. Example: with Area "0",
                                        // "0301234567" becomes "*301234567".
                                        queryInfo.Query = "*" + queryInfo.Query.Substring(1);
                                    }
                                    else if (queryInfo.Query.All(Char.IsDigit))
                                    {
                                        // A number made only of digits with no known prefix still
                                        // gets a leading "*" so it matches as a suffix.
                                        queryInfo.Query = "*" + queryInfo.Query;
                                    }
                                }
                                break;
                            }
                        }
						
                    }
                }
            }
			
			// Accent normalisation runs on every query info after number normalisation, and it
			// runs even when the engine has no access codes.
			if (userSettings.NormalizeAccentedChars)
			{
				query.QueryInfos.ForEach(queryInfo => queryInfo.Query = LdapHelper.NormalizeAccentedString(queryInfo.Query));
			}

            UnifiedDirectorySearchParser parser = new UnifiedDirectorySearchParser();
            var supportedQueryInfos = new List<SearchParserResult>();
            string uniqueDistinguishedName = string.Empty;
            
            // A combo search parses every query info with a defined field type. Otherwise only the
            // first query info is parsed, and any others are ignored.
            if (query.IsComboSearch)
            {
                supportedQueryInfos.AddRange(query.QueryInfos
                                         .Where(a => a.FieldType != WellKnownSearchType.Undefined)       //unsupported
                                        .Select(a => parser.Parse(a.Query, a.FieldType)));
            }
            else
            {
                // A query with no query infos ends here with the current results and no LDAP
                // request.
                var firstQueryInfo = query.QueryInfos.FirstOrDefault();
                if (firstQueryInfo == null)
                {
                    lock (_results)
                    {
                        return new UnifiedDirectoryResult(_results);
                    }
                }

                var searchParserResultTemp = parser.Parse(firstQueryInfo.Query, firstQueryInfo.FieldType);
                // Unique and notification searches that pass a distinguished name search with that
                // DN as the base, and the parsed text filter is cleared.
                searchParserResultTemp.IsUnique = (query.Type == UnifiedSearchType.SingleContactUnique) || (query.Type == UnifiedSearchType.SingleContactForNotification);
                
                if (searchParserResultTemp.IsUnique)
                {
                    //get distinguishedName string from queryInfo and ignore any other filters
                    if (LdapHelper.IsDistinguishedName(firstQueryInfo.Query))
                    {
                        uniqueDistinguishedName = firstQueryInfo.Query;
                        //the single query became a uniqueDN
                        searchParserResultTemp.OriginalQuery = string.Empty;
                    }
                }
                supportedQueryInfos.Add(searchParserResultTemp);
            }

            // This happens when every combo query info has an Undefined field, so no request is
            // sent.
            if (supportedQueryInfos.Count == 0)
            {
                lock (_results)
                {
                    return new UnifiedDirectoryResult(_results);
                }
            }

            // Set before the reset and the asynchronous start so the callbacks append to the list
            // and a concurrent caller does not clear it.
            isSearching = true;


            // Reset must happen before the asynchronous search starts. Otherwise a Set left over
            // from an earlier search would let WaitOne return at once with an empty list.
            mreSearch.Reset();
            
            // Builds the list of attributes the helper will use for this query. Queried fields are
            // marked searchable in that list.
            var searchableRequests = ToSearchableRequests(query);

            // The connection timeout is twice the wait timeout. For example, a 5000 ms query gets
            // a 10000 ms connection timeout while Search waits only 5000 ms.
            ldapHelper.ConnectionTimeout = query.Timeout * 2;
			// The base DN is the distinguished name from a unique search when one was found;
			// otherwise it is the configured base DN. The time and size limits come from machine
			// settings.
			ldapHelper.BeginGetSearchableEntries(machineSettings.LdapObjectClassFilter,
                                                    string.IsNullOrEmpty(uniqueDistinguishedName) ? machineSettings.LdapBaseDn : uniqueDistinguishedName, 
                                                    supportedQueryInfos, 
                                                    searchableRequests, 
                                                    machineSettings.TimeLimit,
                                                    machineSettings.SizeLimit);

            // A timeout of 0 ms times out at once, because the event was reset just above. It then
            // aborts the request, and such a query was never stored for retry.
            int timeout = query.Timeout;
			// Blocks the calling thread until OnLdapSearchComplete or OnLdapException sets
			// mreSearch, or until query.Timeout milliseconds pass. On timeout, partial results
			// already added by OnLdapGotPartialResults are still returned, and the request is
			// aborted so that its later answers do not land in the next search.
			if (!mreSearch.WaitOne(timeout))
			{
                WriteToLog("Ldap query timed out ({0}ms) waiting for response...", timeout);
                lastSearchQuery = null;
                ldapHelper.AbortAsync();
            }
			else
			{
                // Only a completed wait clears the retry counter, so a failover state carries over
                // to the next search after a timeout.
                searchRetryCount = 0;
                int totalResults = GetCountOfTotalResults();

                StringBuilder logBuilder = new StringBuilder("Search():: ");
                foreach (UnifiedDirectoryQueryInfo queryInfo in query.QueryInfos)
                {
                    logBuilder.AppendFormat("['{0}'] ", queryInfo.Query);
                }
                // The plural marker is added only for more than one result. For example, 3 gives
                // "returned 3 result(s)", while 0 and 1 give "result".
                logBuilder.AppendFormat("returned {0} result{1}", totalResults, totalResults > 1 ? "(s)" : string.Empty);
                WriteToLog(logBuilder.ToString());

                // A single hit is written back into slot 0, the same place it came from, as
                // UnifiedDirectoryDetails; if the cast fails, null is stored.
                if (totalResults == 1)
                {
                    SetCurrentResult(GetFirstResult() as UnifiedDirectoryDetails);
                }
            }

            UnifiedDirectoryResult currentList = _results;
            lock (currentList)
            {
                // isSearching is cleared under the results lock, so a concurrent Search waiting on
                // the lock sees it cleared before it decides whether to clear the list.
                isSearching = false;

                return new UnifiedDirectoryResult(_results);
            }
        }
		
        private List<ILdapSearchable> ToSearchableRequests(UnifiedDirectorySearchQuery requestQuery)
        {
            List<ILdapSearchable> searchableRequests = null;

            if (requestQuery.Searchables != null &&
                requestQuery.Searchables.Any())
            {
                try
                {
                    // Each requested searchable is converted into an LdapSearchable whose
                    // attribute name comes from the machine-settings mapping of the same search
                    // type. An unmapped type gets a null name.
                    searchableRequests = requestQuery.Searchables.Select(ToLdapSearchable).ToList();
                }
                catch (Exception e)
                {
                    // A conversion failure leaves the list null; the loop below then marks
                    // nothing.
                    WriteToLog(e);
                }
            }
            else
            {
                // Without requested searchables all configured mappings are cloned, so setting
                // IsSearchable below never changes machine settings.
                searchableRequests = machineSettings.Searchables.Select(a => (ILdapSearchable)a.Clone()).ToList();
            }

            foreach (UnifiedDirectoryQueryInfo queryInfo in requestQuery.QueryInfos)
            {
                if (queryInfo.FieldType != WellKnownSearchType.SearchAll)
                {
                    // Each queried field is marked searchable in the request list so the helper
                    // filters on it; "search all" relies on the configured flags.
                    ILdapSearchable searchItem = searchableRequests?.FirstOrDefault(a => a.SearchType == queryInfo.FieldType);

                    if (searchItem != null)
                    {
                        searchItem.IsSearchable = true;
                    }
                }
            }

            return searchableRequests;
        }
        #endregion IEldaNixDirectoryPlugin public members

        #region Debugging
        private void WriteToLog(Exception e)
        {
            WriteToLog(e.ToString());
        }

        /// <summary>
        /// Everything is logged at warning level with a fixed prefix. For example, ("Adding {0}",
        /// 5) becomes "Ldap plugin: Adding 5". Before Initialize, the text goes to Trace instead.
        /// </summary>
        private void WriteToLog(string log, params object[] args)
        {
            string logLine = "Ldap plugin: " + log;
            // Arguments are formatted only when given, so braces in a log text without arguments
            // are written as they are.
            if (args.Length > 0)
                logLine = string.Format(logLine, args);

            if (operatorEngine != null)
            {
                operatorEngine.WriteToLog(LogLevels.Warning, logLine);
            }
            else
            {
                Trace.WriteLine(logLine);
            }
        }
        #endregion Debugging

		#region DirectoryServer
		/// <summary>
		/// Holds either the active host from user settings or the first configured server, and is
		/// updated whenever either kind of settings changes.
		/// </summary>
		public string DirectoryServer { get; private set; }

        public string GetDirectoryInvocationAddress()
        {
            if (string.IsNullOrWhiteSpace(DirectoryServer)) return string.Empty;

            // IPv6 literals are wrapped in square brackets, as URL syntax requires for such hosts.
            // Host names and IPv4 addresses are inserted as they are.
            var isItIPv6 = ((Uri.CheckHostName(DirectoryServer)).Equals(UriHostNameType.IPv6));
            var language = GetCurrentCultureAsLangQueryString();
            
            return $"http://{(isItIPv6 ? "[" : string.Empty)}{DirectoryServer}{(isItIPv6 ? "]" : string.Empty)}{universalChromePHPWebClientPage}{language}";
        }

        private string GetCurrentCultureAsLangQueryString()
        {
            // Uses the formatting culture (CurrentCulture), not the UI culture.
            string isoLanguageName = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

            string lang;

            // Korean and English map to the full locale form; other languages pass the two-letter
            // code unchanged, for example "de" gives "?lang=de".
            switch (isoLanguageName)
            {
                case "ko":
                    lang = "ko_KR";
                    break;
                case "en":
                    lang = "en_US";
                    break;
                default:
                    lang = isoLanguageName;
                    break;
            }

            return $"?lang={lang}";
        }
        #endregion DirectoryServer

		public List<ISearchable> GetSearchables(List<WellKnownSearchType> exclude = null)
        {
            if (exclude != null && exclude.Count > 0)
            {
                // The returned items are the live settings objects, not clones, so callers that
                // change them change machine settings.
                return machineSettings.Searchables.Where(a => !exclude.Contains(a.SearchType)).Cast<ISearchable>().ToList();
            }

            // Without exclusions every configured mapping is returned, in configured order.
            return machineSettings.Searchables.Cast<ISearchable>().ToList();
        }

        public void ApplySearchables(List<ISearchable> searchables)
        {
            foreach (ISearchable searchable in searchables)
            {
				ILdapSearchable found = machineSettings.Searchables.FirstOrDefault(a => a.SearchType == searchable.SearchType);
				// Stops at the first unknown type, so later searchables in the list are not
				// applied.
				if (found == null) return;

                // Only the filter, the approximate-match flag and the selectable flag are copied.
                // Search types are not registered again here, so a change to IsSelectable reaches
                // the engine only on the next RegisterSearchables.
                found.Filter = searchable.Filter;
                found.IsApproximate = searchable.IsApproximate;
                found.IsSelectable = searchable.IsSelectable;
            }
        }

        public int LoadPriority => 10;

        /// <summary>
        /// Called from Initialize, when no helper exists yet. It reads the engine's user settings
        /// and logs any failure instead of throwing.
        /// </summary>
        private void EstablishPamSearchSettings()
        {
            try
            {
                var pam = operatorEngine;
                pamUserSettings = pam.ReadUserSettings();
                if (pamUserSettings != null && ldapHelper != null)
                {
                    ldapHelper.Settings.SearchByFirstName = pamUserSettings.SearchByFirstName;
                }
            }
            catch (Exception e)
            {
                WriteToLog(e);
            }
        }

        /// <summary>
        /// Writes the current connection settings and mappings to the log. The password is shown
        /// only as masked or "n/a", and the user and password lines appear only for authenticated
        /// binds.
        /// </summary>
        private void LogLdapSettings()
        {
            StringBuilder debugBuilder = new StringBuilder(Environment.NewLine + "------- Unified Ldap Settings --------" + Environment.NewLine);
            debugBuilder.AppendFormat("Server: {0}{1}", machineSettings.LdapServer, Environment.NewLine);
            debugBuilder.AppendFormat("Active Server: {0}{1}", userSettings.ActiveHost, Environment.NewLine);
            debugBuilder.AppendFormat("EncType: {0}{1}", machineSettings.EncryptionType, Environment.NewLine);
            debugBuilder.AppendFormat("AuthType: {0}{1}", machineSettings.AuthenticationType, Environment.NewLine);
            if (machineSettings.AuthenticationType != AuthType.Anonymous)
            {
                debugBuilder.AppendFormat("User: {0}{1}", machineSettings.Credentials.UserName, Environment.NewLine);
                debugBuilder.AppendFormat("Pwd: {0}{1}", string.IsNullOrEmpty(machineSettings.Credentials.Password) ? "n/a" : "****", Environment.NewLine);
            }
            debugBuilder.AppendFormat("BaseDN: {0}{1}", machineSettings.LdapBaseDn, Environment.NewLine);
            debugBuilder.AppendFormat("ObjectClass: {0}{1}", machineSettings.LdapObjectClassFilter, Environment.NewLine);
            debugBuilder.AppendFormat("SizeLimit: {0}{1}", machineSettings.SizeLimit, Environment.NewLine);
            // The time limit is logged in seconds.
            debugBuilder.AppendFormat("TimeLimit: {0}{1}", machineSettings.TimeLimit.TotalSeconds, Environment.NewLine);

            List<ILdapSearchable> searchables = machineSettings.Searchables;
            if (searchables != null)
            {
                debugBuilder.AppendLine("---Mappings---");
                foreach (ILdapSearchable search in searchables)
                {
                    // Each mapping is written using its own string form.
                    debugBuilder.Append(search).AppendLine();
                }
            }

            debugBuilder.AppendLine("----------------------------------------------");
            WriteToLog(debugBuilder.ToString());
        }

        /// <summary>
        /// Used for every requested search type, not only phone types, to find the LDAP attribute
        /// mapped to it.
        /// </summary>
        private string GetPhoneEntryAttribute(WellKnownSearchType searchType)
        {
            List<ILdapSearchable> searchables = machineSettings?.Searchables;
            if (searchables == null)
                return string.Empty;

            ILdapSearchable searchable = searchables.FirstOrDefault(a => a.SearchType == searchType);

            // Returns null when the type is not mapped, while missing settings give an empty
            // string.
            return searchable?.LdapAttributeName;
        }

        private void suspendSearchTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // This runs on a thread-pool thread; the flag is a plain field without a lock.
            isSearchSuspended = false;
        }

        /// <summary>
        /// Builds a new LdapSearchable from the requested searchable and gives it the attribute
        /// name mapped in machine settings.
        /// </summary>
        private ILdapSearchable ToLdapSearchable(ISearchable searchable)
        {
            LdapSearchable ldapSearchable = new LdapSearchable(searchable)
            {
                LdapAttributeName = GetPhoneEntryAttribute(searchable.SearchType)
            };

            return ldapSearchable;
        }
    }
}

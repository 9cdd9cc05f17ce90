/*
 * Process-wide singleton that wires the directory search pipeline to the contact card and the
 * directory plugin. Init must run first: it stores the directory list, the operator engine and
 * both settings sets, and subscribes to the engine's settings-change events so the stored settings
 * are reloaded. Components are built lazily on first read and capture the fields as they are at
 * that moment, which is why reading them before Init gives them null engine or settings. Search
 * results flow from SearchManager through the merging handler, the sorting handler and the contact
 * card handler, which RegisterEvents connects to the search Completed event.
 */
namespace EldaNix.Operator.UnifiedDirectoryExtension
{
    using EldaNix.Operator.UnifiedDirectoryExtension.Views;

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml.Linq;

    using EldaNix.Operator.ContactCard;
    using EldaNix.Operator.ContactCard.Interfaces;
    using EldaNix.Operator.Interfaces;
    using EldaNix.Operator.Interfaces.Enums;
    using EldaNix.Operator.UnifiedDirectory;
    using EldaNix.Operator.UnifiedDirectoryImpl;

    public sealed class UnifiedDirectoryFactory : IUnifiedDirectoryFactory
    {
        private static readonly object InstanceLock = new object();
        private const int DefaultSearchListAutoSelectionTimeout = 275;

        private UnifiedDirectorySearch _searchManager;
        private UnifiedDirectory _unifiedDirectory;
        private DialingManager _dialingManager;
        private EmailManager _emailManager;
        private MessageManager _messageManager;
        private CalendarManager _calendarManager;
        private ISearchableResultHandler _searchMergeResultHandler;
        private ISearchableResultHandler _searchSortResultHandler;
        private UnifiedDirectoryFeatureView _unifiedDirectoryFeatureView;

        private SearchResultContactCardHandler _searchResultContactCardHandler;

        private IContactCard _contactCard;
        private IOperatorEngine _operatorEngine;
        private IUserSettings _userSettings;
        private IMachineSettingsEx _machineSettings;
        private readonly List<ISearchableDirectory> _directories = new List<ISearchableDirectory>();

        private static UnifiedDirectoryFactory _instance;

        private UnifiedDirectoryFactory()
        {

        }

        /// <summary>
        /// The list is cleared and refilled rather than replaced, so the object returned by
        /// Directories and given to SearchManager stays the same across calls.
        /// </summary>
        public IUnifiedDirectoryFactory Init(IEnumerable<ISearchableDirectory> directories, IOperatorEngine operatorEngine)
        {
            this._directories.Clear();
            this._directories.AddRange(directories);

            this._operatorEngine = operatorEngine;

            this._userSettings = this._operatorEngine.ReadUserSettings();
            this._machineSettings = this._operatorEngine.ReadMachineSettings();

            // Each Init call subscribes another pair of handlers to the engine.
            this.StartSettingsChangedTracking();

            this.Initialized = true;

            return this;
        }
        private void StartSettingsChangedTracking()
        {
            this._operatorEngine.OnMachineSettingsChanged += (sender, e) =>
            {
                // Only the field is replaced; components created earlier keep the settings object
                // they were given.
                this._machineSettings = this._operatorEngine.ReadMachineSettings();
            };
            this._operatorEngine.OnUserSettingsChanged += (sender, args) =>
            {
                this._userSettings = this._operatorEngine.ReadUserSettings();
            };
        }
        /// <summary>
        /// Reading SearchManager and CalendarManager here creates them if they do not exist yet.
        /// </summary>
        public IUnifiedDirectoryFactory RegisterEvents()
        {
            this.SearchManager.Completed += (sender, args) =>
            {
                this.SearchMergeResultHandler.Process(args.Result);

                // An empty result set leaves the current tab; otherwise the directory page is
                // shown without resetting the search input.
                if (args.Result.Count > 0)
                    this.UnifiedDirectory.ActivateDirectoryTab(false, args.Result.SearchQuery.Type);
            };
            this.CalendarManager.Completed += (sender, args) =>
            {
                if (args != null)
                {
                    // Calendar failures are only traced; callers are not told.
                    if (!args.Response.Success)
                    {
                        Trace.WriteLine("UDFactory:CalendarManager:Response:" + args.Response.Response);
                    }
                }
            };

            return this;
        }


        #region Public properties

        public UnifiedDirectory UnifiedDirectory
        {
            get
            {
                // First read builds the feature view, puts the contact card view inside it and
                // then creates the plugin around that view.
                if (this._unifiedDirectory == null)
                {
                    var directoryFeatureView = this.UnifiedDirectoryFeatureView;

                    if (this._operatorEngine != null)
                    {
                        // The item information page is created only when an engine is present and
                        // it has no history view feature.
                        if (!this._operatorEngine.HasFeature(LoadedFeatures.HistoryView))
                        {
                            this.ContactCard.CreateItemInformationPage(true, false);
                        }
                    }

                    directoryFeatureView.Controls.Add(this.ContactCard.View);

                    this._unifiedDirectory = new UnifiedDirectory(directoryFeatureView);
                }

                return this._unifiedDirectory;
            }
        }
        /// <summary>
        /// Writes each pair as an element with index and value attributes; for example {0:120}
        /// gives &lt;udcols&gt;&lt;udcol index="0" value="120" /&gt;&lt;/udcols&gt;, and null gives
        /// &lt;udcols&gt;&lt;/udcols&gt;.
        /// </summary>
        public string GetUdResultColumsSettingsToXml(Dictionary<int, int> colSettings)
        {
            var result = new StringBuilder("<udcols>");
            if (colSettings != null)
            {
                foreach (KeyValuePair<int, int> k in colSettings)
                {
                    result.AppendFormat(@"<udcol index=""{0}"" value=""{1}"" />", k.Key, k.Value);
                }

            }
            result.Append("</udcols>");

            return result.ToString();
        }
        /// <summary>
        /// Malformed XML, a missing root or attribute, a non-integer value or a repeated index all
        /// make the whole result an empty dictionary.
        /// </summary>
        public Dictionary<int, int> GetUdResultColumnSettingsFromXml(string xml)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                return doc.Element("udcols").Elements().ToDictionary(x => Convert.ToInt32(x.Attribute("index").Value), x => Convert.ToInt32(x.Attribute("value").Value));
            }
            catch
            {
                return new Dictionary<int, int>();
            }
        }
        private ICalendarManagerAsync CalendarManager => this._calendarManager ?? (this._calendarManager = new CalendarManager());

        private IDialingManager DialingManager => this._dialingManager ?? (this._dialingManager = new DialingManager(this._operatorEngine));

        public EmailManager EmailManager => this._emailManager ?? (this._emailManager = new EmailManager());

        /// <summary>
        /// The manager receives the user settings object current at first read.
        /// </summary>
        public MessageManager MessageManager => this._messageManager ?? (this._messageManager = new MessageManager(this._userSettings));

        public UnifiedDirectoryFeatureView UnifiedDirectoryFeatureView => this._unifiedDirectoryFeatureView ?? (this._unifiedDirectoryFeatureView = new UnifiedDirectoryFeatureView());

        /// <summary>
        /// Creating the contact card also creates SearchManager, so the card and the result
        /// handlers share one search object.
        /// </summary>
        public IContactCard ContactCard => this._contactCard ?? (this._contactCard = new ContactCard(this._operatorEngine, this._machineSettings, this._userSettings, this.SearchManager));

        public ISearchableResultHandler SearchSortResultHandler => this._searchSortResultHandler ?? (this._searchSortResultHandler = new SearchResultSortingHandler(this.SearchResultContactCardHandler));

        /// <summary>
        /// Head of the chain: merged results go to the sorting handler, then to the contact card
        /// handler.
        /// </summary>
        public ISearchableResultHandler SearchMergeResultHandler => this._searchMergeResultHandler ?? (this._searchMergeResultHandler = new SearchResultMergingHandler(this.SearchSortResultHandler));

        /// <summary>
        /// Clearing results goes through the same handler that fills the contact card.
        /// </summary>
        public IClearSearchResultHandler ClearSearchResultHandler => this.SearchResultContactCardHandler;

        public SearchResultContactCardHandler SearchResultContactCardHandler => this._searchResultContactCardHandler ?? (this._searchResultContactCardHandler = new SearchResultContactCardHandler(this.ContactCard, this.SearchManager));

        public List<ISearchableDirectory> Directories => this._directories;

        /// <summary>
        /// The search is built over the list owned by this factory.
        /// </summary>
        public IUnifiedDirectorySearchAsync SearchManager => this._searchManager ?? (this._searchManager = new UnifiedDirectorySearch(this.Directories));

        #endregion
        #region Internal properties

        public static UnifiedDirectoryFactory Instance
        {
            get
            {
                // Monitor locks are re-entrant, so taking the same lock again inside does not
                // block; the instance is created only once.
                lock (InstanceLock)
                {
                    if (_instance == null)
                    {
                        lock (InstanceLock)
                        {
                            _instance = new UnifiedDirectoryFactory();
                        }
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Set by Init.
        /// </summary>
        public bool Initialized { get; set; }

        #endregion
    }

}

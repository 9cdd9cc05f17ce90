/*
 * Builds the personal directory services around one directory handler, which is loaded from an XML
 * file under the user settings path. OperatorEngine, and optionally UserSettings, must be set
 * before Init. Init creates and loads the handler and drops the cached search and proposal
 * handlers. Those handlers are then created lazily on first read and kept until the next Init. A
 * shared instance is available through Instance.
 */
using System.Threading;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.PersonalDirectory.Dialogs;
using EldaNix.Operator.PersonalDirectory.Presenters;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectory.PersonalDirectory;
using EldaNix.Operator.UnifiedDirectory.Search;
using EldaNix.Operator.PersonalDirectory.Views;
using System.IO;

// ReSharper disable once CheckNamespace
namespace EldaNix.Operator.PersonalDirectory
{
    public sealed class PersonalDirectoryFactory
    {
        private const string PersonalDirectoryFilename = "Personal Directory.xml";

        private PersonalDirectoryHandler _personalDirectoryHandler;
        private ISearchableDirectory _personalDirectorySearchHandler;
        private IPersonalDirectoryProposalHandler _proposalHandler;
        private SearchDialogPresenter _searchDialogPresenter;
        private UserSettings _userSettings;

        public PersonalDirectoryFactory Init()
        {
            // With no UserSettings assigned, the path comes from a freshly constructed default
            // settings object.
            var fullFilename = Path.Combine(UserSettings.Path, PersonalDirectoryFilename);
            // Clearing these makes the next read of SearchHandler or ProposalHandler rebuild them
            // around the new directory handler rather than one from an earlier Init.
            _proposalHandler = null;
            _personalDirectorySearchHandler = null;
            _personalDirectoryHandler = new PersonalDirectoryHandler(OperatorEngine, fullFilename) { HasAdminRights = OperatorEngine.IsRunningAsElevatedUser() };
            // Loading completes before Init returns, so callers never see a partly loaded list.
            _personalDirectoryHandler.Init();
            return this;
        }

        public UserSettings UserSettings
        {
            // A missing value is not stored, so each read returns a new default object.
            get => _userSettings ?? new UserSettings();
            set => _userSettings = value;
        }

        /// <summary>
        /// Reading this before Init passes a null DirectoryHandler to the search handler, which
        /// then stays cached until Init runs again.
        /// </summary>
        public ISearchableDirectory SearchHandler => _personalDirectorySearchHandler ?? (_personalDirectorySearchHandler = new PersonalDirectorySearchHandler(DirectoryHandler, new UnifiedDirectorySearchParser(), OperatorEngine));

        public PersonalDirectoryHandler DirectoryHandler => _personalDirectoryHandler;

        public IPersonalDirectoryProposalHandler ProposalHandler => _proposalHandler ?? (_proposalHandler = new PersonalDirectoryProposalHandler(DirectoryHandler, OperatorEngine));

        public SearchDialogPresenter SearchDialogPresenter
        {
            get
            {
                // A new presenter and dialog are created and initialised on every read; the field
                // only keeps the latest one.
                _searchDialogPresenter = new SearchDialogPresenter(SearchHandler, DirectoryHandler, ProposalHandler, new SearchDialog());
                _searchDialogPresenter.Init();
                return _searchDialogPresenter;
            }
        }

        public IOperatorEngine OperatorEngine { get; set; }

        public static PersonalDirectoryFactory Instance
        {
            get
            {
                // The lock makes concurrent first reads share one instance. The public constructor
                // still lets other code create separate factories.
                lock (InstanceLock)
                {
                    if (_factoryInstance == null)
                    {
                        lock (InstanceLock)
                        {
                            _factoryInstance = new PersonalDirectoryFactory();
                        }
                    }
                    return _factoryInstance;
                }
            }
        }

        #region Instance

        private static readonly object InstanceLock = new object();
        private static PersonalDirectoryFactory _factoryInstance;

        public PersonalDirectoryFactory() {}

        #endregion
    }

}

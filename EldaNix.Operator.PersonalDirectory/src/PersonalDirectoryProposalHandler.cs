/*
 * Opens the personal directory entry dialog, either to propose a new entry or to edit an existing
 * one, and writes an audit record when the dialog produces a saved entry. Both public methods get
 * a presenter from an overridable factory method. That method sets ProposeEntry or EditEntry
 * before calling Init. The public method then calls Show and reads SavedEntry afterwards. A null
 * SavedEntry is returned unchanged and is not audited. The directory handler is handed to every
 * presenter, while the engine is used only for auditing and may be null.
 */
using System;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.PersonalDirectory.Presenters;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectory.PersonalDirectory;

namespace EldaNix.Operator.PersonalDirectory
{
    /// <summary>
    /// Proposal Handler
    /// </summary>
    public class PersonalDirectoryProposalHandler : IPersonalDirectoryProposalHandler
    {
        private readonly IPersonalDirectoryHandler _directoryHandler;
        private readonly IOperatorEngine _operatorEngine;

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="directoryHandler"></param>
        /// <param name="operatorEngine"></param>
        public PersonalDirectoryProposalHandler(IPersonalDirectoryHandler directoryHandler, IOperatorEngine operatorEngine)
        {
            _directoryHandler = directoryHandler;
            _operatorEngine = operatorEngine;
        }
        /// <summary>
        /// Add Entry
        /// </summary>
        /// <param name="entry">entry to add, or null</param>
        /// <returns>The added entry or null otherwise</returns>
        public IUnifiedDirectoryResultItem AddEntry(IUnifiedDirectoryResultItem entry)
        {
            var presenter = CreateAddPresenter(entry);
            presenter.Show();
            // SavedEntry is read after Show returns. A null value means no entry was saved, so the
            // audit step is skipped.
            var savedEntry = presenter.SavedEntry;

            if (savedEntry != null)
            {
                // With no engine, the audit is skipped but the saved entry is still returned.
                // Details holds the entry's ToString text.
                _operatorEngine?.Audit(new AuditInfo
                {
                    Context = PersonalDirectoryPlugin.AuditContext,
                    Type = AuditType.Add,
                    Info = "Added entry",
                    Details = savedEntry.ToString()
                });
            }

            return savedEntry;
        }

        /// <summary>
        /// Edit Entry
        /// </summary>
        /// <param name="entry">entry to edit</param>
        /// <returns>The edited entry or null otherwise</returns>
        public IUnifiedDirectoryResultItem EditEntry(IUnifiedDirectoryResultItem entry)
        {
            var presenter = CreateEditPresenter(entry);
            presenter.Show();

            var savedEntry = presenter.SavedEntry;

            if (savedEntry != null)
            {
                _operatorEngine?.Audit(new AuditInfo
                {
                    Context = PersonalDirectoryPlugin.AuditContext,
                    Type = AuditType.Edit,
                    Info = "Updated entry",
                    Details = savedEntry.ToString()
                });
            }

            return savedEntry;
        }

        #region Protected Methods

        /// <summary>
        /// Create the presenter to handle the add dialog
        /// </summary>
        /// <returns></returns>
        protected virtual PersonalDirectoryAddPresenter CreateAddPresenter(IUnifiedDirectoryResultItem entry)
        {
            // The object initializer sets ProposeEntry before Init runs. The entry may be null, as
            // when the plugin's Add menu item calls AddEntry(null).
            var presenter = new PersonalDirectoryAddPresenter(_directoryHandler)
            {
                ProposeEntry = entry
            };
            presenter.Init();
            return presenter;
        }

        /// <summary>
        /// Create the presenter to handle the edit dialog
        /// </summary>
        /// <returns></returns>
        protected virtual PersonalDirectoryAddPresenter CreateEditPresenter(IUnifiedDirectoryResultItem entry)
        {
            // This uses the same presenter type as the add dialog. It differs from
            // CreateAddPresenter only in setting EditEntry instead of ProposeEntry before Init.
            var presenter = new PersonalDirectoryAddPresenter(_directoryHandler)
            {
                EditEntry = entry
            };
            presenter.Init();
            return presenter;
        }

        #endregion
    }
}

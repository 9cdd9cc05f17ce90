/*
 * Runs an add-or-edit dialog for personal directory entries, mediating between an IAddView and an
 * IPersonalDirectoryHandler. Init fills the view from the entry being edited or the proposed
 * entry, sets the localized texts and hooks the view's Load and Save events. Assigning EditEntry
 * or ProposeEntry later refills the fields at once. On Save, the typed values become a new local
 * entry; if it passes the checks it is handed to the handler, recorded as SavedEntry and the view
 * is closed.
 */
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.PersonalDirectory.Dialogs;
using EldaNix.Operator.PersonalDirectory.Translations.Dialogs;
using EldaNix.Operator.PersonalDirectory.Views;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectory.PersonalDirectory;
using EldaNix.Operator.UnifiedDirectory.Presenters;
using EldaNix.Operator.UnifiedDirectory.ResourceManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace EldaNix.Operator.PersonalDirectory.Presenters
{
    public class PersonalDirectoryAddPresenter : IPersonalDirectoryAddPresenter
    {
        #region Fields
	    private readonly IPersonalDirectoryHandler _directoryHandler;
        private readonly IResourceManager _resourceManager;
        private readonly IAddView _view;
        /// <summary>
        /// When set, the dialog is in edit mode: this entry supplies the initial values and is
        /// removed from the directory just before the new entry is added.
        /// </summary>
        private IUnifiedDirectoryResultItem _editEntry;
        /// <summary>
        /// Supplies initial values only while no EditEntry is set; it is never removed from the
        /// directory.
        /// </summary>
        private IUnifiedDirectoryResultItem _proposeEntry;
        /// <summary>
        /// Stays null until a save succeeds, so a null value after the dialog closes means nothing
        /// was stored.
        /// </summary>
        private IUnifiedDirectoryResultItem _savedEntry;
        #endregion

        #region Ctor
        public PersonalDirectoryAddPresenter(IPersonalDirectoryHandler directoryHandler)
            : this(directoryHandler, null, null)
        {
        }

        public PersonalDirectoryAddPresenter(IPersonalDirectoryHandler directoryHandler, IAddView view)
            : this(directoryHandler, view, null)
        {
        }

        public PersonalDirectoryAddPresenter(IPersonalDirectoryHandler directoryHandler, IAddView view, IResourceManager resources)
        {
            _directoryHandler = directoryHandler;
            // Without an injected view or resource manager, the presenter builds a real AddDialog
            // and reads strings from the resources of AddSearchDialog.
            _view = view ?? new AddDialog();
            _resourceManager = resources ?? new ResourceManagerWrapper(new System.ComponentModel.ComponentResourceManager(typeof(AddSearchDialog)));
        }
        #endregion

        #region Methods

        /// <summary>
        /// DisplayEntry fills the field values and Translate sets the labels; focus is placed only
        /// when the view raises Load, because the controls must exist by then.
        /// </summary>
        public virtual void Init()
	    {
            DisplayEntry();
            Translate();
            _view.Load += (sender, e) => SetFocus();
            _view.ButtonSave.Click += (sender, e) => SaveInput();
        }

        public virtual void Clear()
        {
            
        }

        public bool MakeCallSelected()
        {
            return false;
        }

        public bool SendMessageSelected(bool selectTemplate)
        {
            return false;
        }

        public void ShowCalendar()
        {
            
        }
        public virtual void Show()
        {
            _view.Show();
        }
        public void Translate()
        {
            // The caption follows EditEntry at the moment of the call, so it switches between the
            // add and edit texts.
            _view.Caption = _resourceManager.GetString(EditEntry == null ? "PersonalDirectoryDialog.Add.Caption" : "PersonalDirectoryDialog.Edit.Caption");
            _view.FirstnameLabel = _resourceManager.GetString("FirstName");
            _view.LastnameLabel = _resourceManager.GetString("LastName");
            _view.PhoneNumberLabel = _resourceManager.GetString("PhoneNumber");
            _view.NotesLabel = _resourceManager.GetString("Notes");
            _view.ButtonSaveText = _resourceManager.GetString("Button.Save");
        }

        #endregion

	    #region Properties
          
        public IUnifiedDirectoryResultItem EditEntry
        {
            get { return _editEntry; }
            set
            {
                // Interfaces cannot overload ==, so this is a reference check: assigning the same
                // object again skips the refill and keeps the user's typing.
                if (value == _editEntry)
                    return;
                _editEntry = value;
                DisplayEntry();
            }
        }

        public IUnifiedDirectoryResultItem ProposeEntry
        {
            get { return _proposeEntry; }
            set
            {
                if (value == _proposeEntry)
                    return;
                _proposeEntry = value;
                DisplayEntry();
            }
        }

        /// <summary>
        /// Read-only from outside; only SaveInput assigns the backing field.
        /// </summary>
        public IUnifiedDirectoryResultItem SavedEntry
        {
            get { return _savedEntry; }
        } 
        #endregion
          
        #region IUnifiedDirectoryDialogPresenter Members
        /// <summary>
        /// Returns the view's own control so the caller can embed or position it.
        /// </summary>
        public Control View
	    {
            get { return _view.View; }
	    }
        #endregion

        #region Helper methods
        private void SaveInput()
        {
            // The entry is built before validation, so a rejected input creates an object that is
            // simply dropped.
            var newEntry = new PersonalDirectoryEntry
                {
                    Searchables = new List<ISearchable>
                        {
                            new Searchable
                                {
                                    // The combined name is last name, a space, then first name;
                                    // for example last "Smith" and first "Anna" give "Smith Anna".
                                    SearchType = WellKnownSearchType.ContactName,
                                    Result = new SearchableResult
                                        {
                                            Data = _view.LastnameValue + " " + _view.FirstnameValue
                                        }
                                },
                            new Searchable
                                {
                                    SearchType = WellKnownSearchType.ContactFirstName,
                                    Result = new SearchableResult
                                        {
                                            Data = _view.FirstnameValue
                                        }
                                },
                            new Searchable
                                {
                                    SearchType = WellKnownSearchType.ContactLastName,
                                    Result = new SearchableResult
                                        {
                                            Data = _view.LastnameValue
                                        }
                                },
                            new Searchable
                                {
                                    SearchType = WellKnownSearchType.PhoneNumber,
                                    Result = new SearchableResult
                                        {
                                            Data = _view.PhoneNumberValue
                                        }
                                }
                        },
                    PhoneNumber = new UnifiedDirectoryPhone(PhoneType.Work, _view.PhoneNumberValue),
                    Type = UnifiedDirectoryType.Local,
                    Notes = _view.NotesValue
                };

            // A save needs at least one of the two names; a name with only the first or only the
            // last part passes. Invalid input returns without any message and the dialog stays
            // open.
            if (!string.IsNullOrEmpty(_view.FirstnameValue + _view.LastnameValue))
            {
                if (ValidatePhoneNumber(newEntry.PhoneNumber.Number))
                {
                    try
                    {
                        // Editing is done as remove-then-add, so the stored entry is a new object
                        // rather than a change to the old one.
                        if (EditEntry != null)
                            _directoryHandler.RemoveEntry(new[] { EditEntry });

                        _directoryHandler.AddEntry(newEntry);
                    }
                    catch (Exception ex)
                    {
                        // A failed save is reported and the dialog stays open.
                        EldaNix.Windows.Forms.Dialogs.MsgBox.Show(ex.Message, "Error during save!");
                        return;
                    }
                    // Set only after the handler calls return without an exception, so a failed
                    // save leaves SavedEntry as it was.
                    _savedEntry = newEntry;
                    _view.Close();
                }
            }
        }

        /// <summary>
        /// Accepts a non-empty string made only of digits, '*', '#', '+' and the capital letters A
        /// to D. For example "*31#" and "+4930" pass, while "+49 30" fails on the space and "0a"
        /// fails on the lower-case letter.
        /// </summary>
        private bool ValidatePhoneNumber(string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber)) return false;
            return phoneNumber.All(x => x == '*'
                    || x == '#'
                    || x == '+'
                    || x == '0'
                    || x == '1'
                    || x == '2'
                    || x == '3'
                    || x == '4'
                    || x == '5'
                    || x == '6'
                    || x == '7'
                    || x == '8'
                    || x == '9'
                    || x == 'A'
                    || x == 'B'
                    || x == 'C'
                    || x == 'D');
        }

        /// <summary>
        /// If a first name is already present its text is selected so typing replaces it; otherwise
        /// the cursor goes to the phone number field.
        /// </summary>
        private void SetFocus()
        {
            // set focus to the appropriate control
            if (_view.FirstnameValue.Length > 0)
            {
                _view.Firstname.SelectAll();
            }
            else
            {
                _view.PhoneNumber.Focus();
            }
        }

        /// <summary>
        /// Sets the caption and then copies the values into the view, with the edit entry winning
        /// over the proposed one.
        /// </summary>
        private void DisplayEntry()
        {
            _view.Caption = EditEntry != null
                           ? _resourceManager.GetString("PersonalDirectoryDialog.Edit.Caption")
                           : _resourceManager.GetString("PersonalDirectoryDialog.Add.Caption");

            var item = _editEntry ?? _proposeEntry;
            if (item != null)
            {
                // Only the first-name, last-name and phone searchables are read; the combined
                // ContactName is ignored. A missing searchable or a null result gives an empty
                // field instead of null.
                var firstNameSearchable = item.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.ContactFirstName);
                _view.FirstnameValue = firstNameSearchable?.Result?.Data ?? string.Empty;
                var lastNameSearchable = item.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.ContactLastName);

                _view.LastnameValue = lastNameSearchable?.Result?.Data ?? string.Empty;

                var phoneSearchable = item.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.PhoneNumber);
                _view.PhoneNumberValue = phoneSearchable?.Result?.Data ?? string.Empty;
                _view.NotesValue = (item.Notes != null) ? item.Notes : string.Empty;
            }
            else
            {
                // With neither entry set, all four fields are cleared, so unsetting both entries
                // also wipes earlier input.
                _view.FirstnameValue = string.Empty;
                _view.LastnameValue = string.Empty;
                _view.PhoneNumberValue = string.Empty;
                _view.NotesValue = string.Empty;
            }
        }

        #endregion
    }
}

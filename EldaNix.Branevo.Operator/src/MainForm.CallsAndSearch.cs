namespace EldaNix.Branevo.Operator
{
    using DevComponents.DotNetBar;
    using EldaNix.Operator.ImportExport;
    using EldaNix.Operator.Interfaces;
    using EldaNix.Operator.Interfaces.EventSink;
    using EldaNix.Operator.Interfaces.EventSink.Callhandling;
    using EldaNix.Operator.Interfaces.Features;
    using EldaNix.Operator.Interfaces.Objects;
    using EldaNix.Operator.Interfaces.Storage;
    using EldaNix.Operator.Interfaces.ThirdParty;
    using EldaNix.Operator.UnifiedDirectoryExtension;
    using EldaNix.Presence.Base.Model;
    using EldaNix.SystemInfo;
    using EldaNix.Branevo.Operator.Dialogs;
    using EldaNix.Branevo.Operator.Settings;
    using EldaNix.Windows.Forms;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using ContactCardDetails = EldaNix.Operator.ContactCard.ContactCardDetails;
    using Enums = EldaNix.Operator.Interfaces.Enums;
    using Interfaces = EldaNix.Operator.Interfaces;

    /// <summary>
    /// Main Form object for the application
    /// </summary>
    public partial class MainForm : Form, IOperatorEngine
    {
        #region Methods

        /// <summary>
        /// Add Setting controls from the associated module
        /// </summary>
        /// <param name="settingsControlInfo"></param>
        /// <param name="target"></param>
        private void AddSettingsControls(IEnumerable<SettingsControlInfo> settingsControlInfo, IApplicationSettingsDialog target)
        {
            target.AddSettingsControls(settingsControlInfo);
        }

        /// <summary>
        /// Add Setting controls from the associated module
        /// </summary>
        /// <param name="module"></param>
        /// <param name="target"></param>
        private void AddSettingsControls(IEldaNixBase module, IApplicationSettingsDialog target)
        {
            // Modules without settings controls add nothing; the rest are marked with this
            // instance's multi-instance flag before they are added to the dialog.
            if (!module.GetSettingsControls(out IEnumerable<SettingsControlInfo> settingsControlInfo))
                return;

            foreach (var controlInfo in settingsControlInfo)
                controlInfo.Control.IsMultiInstance = AllowMultipleInstances;

            target.AddSettingsControls(settingsControlInfo);
        }

        #endregion

        #region [ IOperatorEngine ]

        /// <summary>
        /// Gets the phone number in the input text
        /// </summary>
        /// <returns>Phone number in input box</returns>
        public string GetCurrentEnteredPhoneNumber()
        {
            if (searchTextboxStrip.Textboxes.Count < 1)
                return string.Empty;

            // A textbox with a null Value has no search type and cannot be the phone box; when no
            // box is typed as phone, the first textbox's text is returned as the entered number.
            var activePhoneBox = searchTextboxStrip.Textboxes.FirstOrDefault(f => f.Value != null && f.Value.SearchType == Enums.WellKnownSearchType.phone);

            return activePhoneBox?.Text ?? searchTextboxStrip.Textboxes[0].Text;
        }

        /// <summary>
        /// Sets the current value of the phone number or search criteria that has been entered
        /// </summary>
        /// <param name="phoneNumberOrCriteria">Phone number or search criteria that has been entered in to the main UI</param>
        public void SetCurrentPhoneNumberOrSearchCriteria(string phoneNumberOrCriteria)
        {
            // Textboxes must only be touched on the UI thread, so a call from another thread is
            // marshalled there synchronously and this invocation ends.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(this.SetCurrentPhoneNumberOrSearchCriteria),
                            new object[] { phoneNumberOrCriteria });
                return;
            }

            if (searchTextboxStrip.Textboxes.Count < 1)
                return;

            // A null or empty value clears every textbox instead of writing an empty string into
            // one of them.
            if (!string.IsNullOrEmpty(phoneNumberOrCriteria))
            {
                // Prefers the textbox whose search type is phone; FindIndex returns -1 when none
                // matches, so the text then goes to the first textbox instead.
                var index = searchTextboxStrip.Textboxes.FindIndex(e => e.Value != null && e.Value.SearchType == Enums.WellKnownSearchType.phone);
                index = index < 0 ? 0 : index;
                searchTextboxStrip.SetText(index, phoneNumberOrCriteria);
            }
            else
            {
                searchTextboxStrip.ClearTextboxesInput();
            }
        }

        /// <summary>
        /// Selects the <see cref="IEldaNixDirectoryManager.SearchTypes"/> that exists in the <see cref="IEldaNixDirectoryManager.SearchTypes"/> property.
        /// </summary>
        /// <param name="item">The seach criteria value to activate</param>
        /// <returns>true if the item was found and activated successfully.</returns>
        public bool SelectSearchType(KeyValueItem item)
        {
            if (searchTextboxStrip == null)
                return false;

            if (searchTextboxStrip.Textboxes.Count < 1)
                return false;

            // The none search type cannot be selected, so it is rejected before any textbox is
            // changed.
            if (item == null || item.SearchType == Enums.WellKnownSearchType.none)
                return false;

            var index = 0;
            // The index advances for every textbox, those with a null Value too, so it stays the
            // textbox's position in the list.
            foreach (var tb in searchTextboxStrip.Textboxes)
            {
                if (tb.Value == null)
                {
                    index++;
                    continue;
                }

                if (tb.Value.SearchType == item.SearchType)
                {
                    searchTextboxStrip.UpdateTextboxData(index, item, item.Text);
                    searchTextboxStrip.Textboxes[index].Focus();
                    return true;
                }
                index++;
            }

            //When here no tb has filter...
            searchTextboxStrip.ActiveTextboxIndex = 0;
            searchTextboxStrip.UpdateTextboxData(searchTextboxStrip.ActiveTextboxIndex, item, item.Text);
            searchTextboxStrip.Textboxes[searchTextboxStrip.ActiveTextboxIndex].Focus();

            btnPinSearchbarSettings.Image = "SearchBar.Unpinned".GetEmbeddedResource();
            btnPinSearchbarSettings.Tag = false;
            return true;
        }

        /// <summary>
        /// Returns the search criteria that is currently entered in the main UI. If there is no criteria are active, <see cref="KeyValueItem.Empty"/> and <see cref="string.Empty"/> will be returned.
        /// </summary>
        /// <param name="searchType"></param>
        /// <param name="searchCriteria"></param>
        public void GetActiveSearchCriteria(out KeyValueItem searchType, out string searchCriteria)
        {
            KeyValueItem item = null;
            var sText = "";
            // Both out parameters must be assigned before any early return, so they start as null
            // and an empty string.
            searchType = item;
            searchCriteria = sText;

            if (searchTextboxStrip == null || searchTextboxStrip.Textboxes.Count < 1)
                return;

            if (searchTextboxStrip.ActiveTextbox == null)
                return;

            searchCriteria = searchTextboxStrip.ActiveTextbox.Text;
            searchType = searchTextboxStrip.ActiveTextbox.Value;
        }

        /// <summary>
        /// Get current active searach criteria's
        /// </summary>
        /// <param name="ignoreEmpty"></param>
        /// <returns></returns>
        public List<SearchValue> GetCurrentSearchCriterias(bool ignoreEmpty)
        {
            var lst = new List<SearchValue>();

            if (searchTextboxStrip == null || searchTextboxStrip.Textboxes.Count == 0)
                return lst;

            foreach (var tb in searchTextboxStrip.Textboxes)
            {
                if (tb.Value == null)
                {
                    continue;
                }

                var textValue = tb.Text;
                var searchType = tb.Value;

                // With ignoreEmpty, textboxes with no text are left out; otherwise every textbox
                // that has a search type is returned, even when its text is empty.
                if (ignoreEmpty)
                {
                    if (String.IsNullOrEmpty(textValue) || searchType == null)
                        continue;
                }
                lst.Add(new SearchValue(textValue, searchType));
            }
            return lst;
        }

        #region Misc (not needed overall but needed for standalone)

        /// <summary>
        /// Determin shortcut is assigned or not
        /// </summary>
        /// <param name="shortcut"></param>
        /// <returns></returns>
        public bool IsShortcutAssigned(Keys shortcut)
        {
            // Always returns false, so every shortcut counts as unassigned.
            return false;
        }

        /// <summary>
        /// Notification of a requested exit
        /// </summary>
        /// <param name="responsibleComponent"></param>
        /// <param name="reason"></param>
        public void Exit(IEldaNixBase responsibleComponent, string reason)
        {
            // The flag is raised before logging and shutdown, so any code that checks it during
            // teardown sees that an exit was requested.
            this.isShuttingDown = true;
            WriteToLog(Interfaces.Enums.LogLevels.Error, (responsibleComponent?.SettingsDocumentName ?? " Unknown component") + " has requested that the application must exit");
            WriteToLog(Interfaces.Enums.LogLevels.Error, "Reason: " + reason);

            //Clear all reminders
            if (FeatureEngine != null)
            {
                FeatureEngine.DismissAll();
                FeatureEngine.Dispose();
                FeatureEngine = null;
            }

            // ExitThread ends the message loop on the calling thread; Exit then closes all forms
            // and stops every message loop in the application.
            System.Windows.Forms.Application.ExitThread();

            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Focus the search control
        /// </summary>
        public bool SearchControlHasFocus
        {
            get
            {
                return searchTextboxStrip.ContainsFocus;
            }
            set
            {
                if (value)
                {
                    searchTextboxStrip.SetFocus();
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns the <see cref="IDevXEngine.RunningMode"/> that DevXEngine is running in.
        /// </summary>
        public RunningMode RunningMode => RunningMode.Full;

        /// <summary> Returns the running <see cref="IDevXEngine.RunningVersion"/></summary>
        public string RunningVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// Determines if this module can run multiple instances at the same time
        /// </summary>
        public bool IsMultiInstance => AllowMultipleInstances;

        #region [ Misc ]

        /// <summary>
        /// Returns or sets a boolean value which indicates if the application is in edit mode.
        /// </summary>
        public bool EditMode
        {
            get => editMode;
            set => editMode = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the BLF window is shown
        /// </summary>
        public bool ShowBLFWindow
        {
            get
            {
                // The panel counts as shown only when both controls are visible; the setter always
                // sets both together so they stay in step.
                return rightPanel.Visible && rightSplitter.Visible;
            }

            set
            {
                rightPanel.Visible = rightSplitter.Visible = value;
            }
        }

        #endregion

        #region [ Search ]

        /// <summary>
        /// Get's the location of the active <see cref="IEldaNixDirectoryManager.CallAndSearchInput"/> object, in <see cref="IEldaNixInputManager"/> that is relative to the screen,
        /// instead of the form.
        /// </summary>
        public Point CallAndSearchInputLocation
        {
            get
            {
                if (searchTextboxStrip == null || searchTextboxStrip.ActiveTextbox == null)
                    return Point.Empty;

                // The textbox location is relative to its parent, the search strip, so the strip
                // converts it.
                return searchTextboxStrip.PointToScreen(searchTextboxStrip.ActiveTextbox.Location);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Size"/> of the active <see cref="IEldaNixInputManager"/> object.
        /// </summary>
        public Size CallAndSearchInputSize
        {
            get
            {
                if (searchTextboxStrip == null || searchTextboxStrip.ActiveTextbox == null)
                    return Size.Empty;

                return searchTextboxStrip.ActiveTextbox.Size;
            }
            set
            {
                searchTextboxStrip.Size = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="Font"/> of the active Call/Search input box.
        /// </summary>
        public Font CallAndSearchInputFont
        {
            get => searchTextboxStrip.Font;
            set
            {
                searchTextboxStrip.TextboxFont = value;
                // The two side buttons are kept square to the input height, which can change with
                // the new font, using a fixed width of 24.
                if (txtSearch_Add != null)
                    txtSearch_Add.Size = new Size { Height = searchTextboxStrip.Height, Width = 24 };
                if (btnPinSearchbarSettings != null)
                    btnPinSearchbarSettings.Size = new Size { Height = searchTextboxStrip.Height, Width = 24 };
            }
        }

        public Font ApplicationFont
        {
            get => applicationFont;
            set => applicationFont = value;
        }

        #endregion

        #region [ Calls ]

        /// <summary>
        /// Invokes the 'Answer' action on the currently ringing call. If there is no ringing call, this method will return false. 
        /// </summary>
        /// <returns>If there is a ringing call, returns the result of the answer operation. Otherwise, will return false.</returns>
        public bool AnswerCall()
        {
            // Without the SecondParty feature there is no call handler, so every call method
            // returns a neutral value instead of using CallhandlingSet.
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.SecondParty))
                return false;

            return CallhandlingSet.CallHandler.AnswerCall();
        }

        /// <summary>
        /// Clears the given call, dropping it entirely from the switch.
        /// </summary>
        public bool ClearCall()
        {
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.SecondParty))
                return false;

            return CallhandlingSet.CallHandler.ClearCall();
        }

        /// <summary>
        /// Invokes the callhandling endpoint to issue a call to certain unformatted phone number
        /// </summary>
        /// <param name="unformattedPhoneNumber">The phone number to call</param>
        /// <param name="applyFormatting">Indicates if the phone number entered
        /// should be formatted before invoking the call-handling api,
        /// shoult formatting be enabled of course.
        /// In some cases, mostly caller initiated calls,
        /// we don't want to format those lines, if the call already have a known caller id.
        /// On the other hand, if invoked through DevX or a External application, we want the number formatted,
        /// the reason for not formatting ,as a customer of your, don't want the numbers masked nor formatted
        /// if the phone number is part of a contact and such a contact exists in the feed / plugin you are using.
        /// </param>
        /// <param name="successful">Returns a value indicating if the operation was successful</param>
        /// <param name="suppressSearch">Defines if search should be supressed on this call attempt</param>
        /// <returns>Returns the call identifier of the new call</returns>
        public string ExternalMakeCall(string unformattedPhoneNumber, bool applyFormatting, out bool successful, bool suppressSearch = false)
        {
            WriteToLog(Interfaces.Enums.LogLevels.Trace, "MainForm::ExternalMakeCall() : Data " + unformattedPhoneNumber);
            // successful is set to false first so the out parameter is assigned when the feature
            // check returns early.
            successful = false;
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.SecondParty))
                return string.Empty;

            return CallhandlingSet.CallHandler.ExternalMakeCall(unformattedPhoneNumber, applyFormatting, out successful, suppressSearch);
        }

        /// <summary>
        /// Invokes call-handling to make a call, based on the content of the input control.
        /// </summary>
        /// <returns>If the call is successfully placed, returns true. Otherwise, returns false if call-handling is disabled or if one of the provider components (driver / switch, etc) were unable to handle the call.</returns>
        public bool MakeCall()
        {
            if (searchTextboxStrip.Textboxes.Count < 1)
                return false;
            // Always dials the first textbox's text, even when another textbox is the phone-typed
            // one.
            return MakeCall(searchTextboxStrip.Textboxes[0].Text);
        }

        /// <summary>
        /// Invokes call-handling to make a call, based on the provided call destination.
        /// </summary>
        /// <param name="phoneNumber">The call destination to call.</param>
        /// <returns>If the call is successfully placed, returns true. Otherwise, returns false if call-handling is disabled or if one of the provider components (driver / switch, etc) were unable to handle the call.</returns>
        public bool MakeCall(string phoneNumber)
        {
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.SecondParty))
                return false;

            return CallhandlingSet.CallHandler.MakeCall(phoneNumber);
        }

        /// <summary>
        /// Initiates or completes a call transfer operation.
        /// </summary>
        /// <param name="originalCallID">The original call to invoke, if any.</param>
        /// <param name="toCallID">The call to invoke, if any.</param>
        /// <returns>Returns true if the application is not yet offhook and the operation were able to start. 
        /// Should be false if the application is already offhook and the operation fails, or if the operation could not start (disabled unit, severe error).</returns>
        public bool TransferCall(string originalCallID, string toCallID)
        {
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.SecondParty))
                return false;

            return CallhandlingSet.CallHandler.TransferCall(originalCallID, toCallID);
        }

        /// <summary>
        /// Returns the formatted phone number based of the phone number provided. The <see cref="IEldaNixCallManager"/> object will use the user's currently selected formatting plugins and configuration to format this number.
        /// </summary>
        /// <param name="unformattedPhoneNumber">Unformatted phone number that will be uesd by regular expressions to output the formatted phone number.</param>
        /// <returns>The formatted phone number, as provided by the current instance of <see cref="PhoneNumberParser"/>.</returns>
        public string FormatPhoneNumber(string unformattedPhoneNumber)
        {
            // With call handling unavailable the number is returned as given, so callers always
            // get a usable string back.
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.SecondParty))
                return unformattedPhoneNumber;

            return CallhandlingSet.CallHandler.FormatPhoneNumber(unformattedPhoneNumber);
        }

        /// <summary>
        /// Gets the currently active call in the switch. This call state should be the one that's displayed and highlighted in the UI at any given time.
        /// </summary>
        /// <returns>The active call, or null if there is no active call.</returns>
        public ICallInfo GetActiveCall()
        {
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.SecondParty))
                return null;

            return CallhandlingSet.CallHandler.GetActiveCall();
        }

        /// <summary>
        /// Gets the current call state taken from the phone across all ongoing calls.
        /// </summary>
        /// <returns>Returns a snapshot of the current call state across all ongoing calls from the phone based on device / switch-specific states.</returns>
        public CallStateSnapshot GetCurrentCallState()
        {
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.SecondParty))
                return null;

            return CallhandlingSet.CallHandler.GetCurrentCallState();
        }

        /// <summary>
        /// Gets a dynamic or cached snapshot of the user's presence status and allied functions, if the switch / device are configured to provide presence states.
        /// </summary>
        public void GetPresenceSnapshot(string identifier)
        {
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.SecondParty))
                return;

            CallhandlingSet.CallHandler.GetPresenceSnapshot(identifier);
        }

        public void OnGetPresenceSnapshotComplete(List<StatusData> presence)
        {
            if (presence == null || presence.Count == 0)
                return;

            foreach (var statusData in presence)
            {
                // Entries without a status carry nothing to apply to a contact card and are
                // skipped.
                if (statusData.Status == null)
                    continue;


                var contactCardDetails = new ContactCardDetails
                {
                    Presence = statusData,
                    Identifiers = { statusData.Identifier }
                };

                UnifiedDirectoryFactory.Instance.ContactCard.ApplyUserPresence(contactCardDetails);
            }
        }
        #endregion

        #region [ __Plugins ]

        /// <summary>
        /// Sends a notification to any plugin that registered for this event
        /// </summary>
        /// <param name="p"></param>
        public void NotifyCallEvent(CallNotification p)
        {
            // Each plugin runs in its own try block, so one failing plugin is logged and the
            // remaining plugins are still notified.
            if (plugins == null || plugins.Count <= 0)
                return;
            foreach (var item in plugins)
            {
                if (item.Disabled || item.UnInstalled)
                    continue;

                if (!(item.Plugin is ICallNotification))
                    continue;

                var plugin = (ICallNotification)item.Plugin;

                try
                {
                    if (IsDependenciesOK(plugin.Dependencies))
                        plugin.OnCallNotification(p);
                }
                catch (Exception ex)
                {
                    WriteToLog(Interfaces.Enums.LogLevels.Error, "{0}", ex);
                }
            }
        }

        /// <summary>
        /// Performs a number lookup to all plugins implementing INameNumberLookupProvider interface
        /// </summary>
        /// <param name="lookupInfo"></param>
        public void NumberLookup(NumberLookup lookupInfo)
        {
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.PluginNumberNameLookup))
                return;

            // Unlike NotifyCallEvent, ce is not checked for null here; the feature check is the
            // only guard before enumeration.
            foreach (var item in plugins)
            {
                if (item.Disabled || item.UnInstalled)
                    continue;

                if (!(item.Plugin is INameNumberLookupProvider))
                    continue;

                var plugin = (INameNumberLookupProvider)item.Plugin;

                try
                {
                    if (IsDependenciesOK(plugin.Dependencies))
                        plugin.PerformNumberLookup(lookupInfo);
                }
                catch (Exception ex)
                {
                    WriteToLog(Interfaces.Enums.LogLevels.Error, "Error performing NameNumber lookup with " + plugin.Name);
                    WriteToLog(Interfaces.Enums.LogLevels.Error, "{0}", ex);
                }
            }
        }

        /// <summary>
        /// Performs a presence lookup to all plugins implementing IPresenceLookupProvider interface
        /// </summary>
        /// <param name="lookupInfo"></param>
        public void PresenceLookup(NumberLookup lookupInfo)
        {
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.PluginPresenceLookup))
                return;

            foreach (var item in plugins)
            {
                if (item.Disabled || item.UnInstalled)
                    continue;

                if (!(item.Plugin is IPresenceLookupProvider))
                    continue;

                var plugin = (IPresenceLookupProvider)item.Plugin;

                try
                {
                    if (IsDependenciesOK(plugin.Dependencies))
                        plugin.PerformPresenceLookup(lookupInfo);
                }
                catch (Exception ex)
                {
                    WriteToLog(Interfaces.Enums.LogLevels.Error, "Error perfoming Presence Lookup with " + plugin.Name);
                    WriteToLog(Interfaces.Enums.LogLevels.Error, "{0}", ex);
                }
            }
        }

        #endregion

        #region [ __Extentions ]

        /// <summary>
        /// Replied with absencemesseges
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="callback"></param>
        public void GetUserAbsenceStatus(long userID, FetchActiveEntryCompleted callback)
        {
            // Beyond the feature check this method does nothing, and the callback is never
            // invoked.
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.Absence))
                return;
        }

        /// <summary>
        /// Get name from phone number
        /// </summary>
        /// <param name="number"></param>
        public string GetNameFromNumber(string number)
        {
            return UnifiedDirectoryFactory.Instance.SearchManager.GetNameFromNumber(number);
        }

        /// <summary>
        /// Invokes UD search
        /// </summary>
        public void InvokeUDSearch()
        {
            InvokeAutoSearch(false);
        }

        /// <summary>
        /// Get user details for a special user
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="callback"></param>
        public void GetUserDetails(long userID, UserDetailsRecived callback)
        {
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.Absence))
                return;
        }
        #endregion

        /// <summary>
        /// Saves a document to a machine document
        /// </summary>
        /// <param name="settingsToSave">Document to save</param>
        /// <returns>Save operation result</returns>
        public bool SaveToMachineSettings(SettingsDocument settingsToSave)
        {
            // The document replaces any stored document with the same name before the whole
            // machine settings collection is written.
            AddMachineSettings(settingsToSave);

            return SettingsHelper.SaveMachineSettings(machineSettingsDocuments, false);
        }

        /// <summary>
        /// Adds machine settings thread safety
        /// </summary>
        /// <param name="document"></param>
        private void AddMachineSettings(SettingsDocument document)
        {
            var doc = machineSettingsDocuments;
            // The collection itself is the lock, so every writer must lock the same instance for
            // the replace-then-add to stay atomic.
            lock (doc)
            {
                //Remove If exist
                foreach (var existing in machineSettingsDocuments)
                {
                    if (existing.Name == document.Name)
                    {
                        machineSettingsDocuments.Remove(existing);
                        // The loop breaks right after Remove because changing the collection would
                        // make further enumeration throw; only the first same-named document is
                        // replaced.
                        break;
                    }
                }
                machineSettingsDocuments.Add(document);
            }
        }

        /// <summary>
        /// Adds index settings thread safety
        /// </summary>
        /// <param name="document"></param>
        private void AddFeatureIndexSettings(SettingsDocument document)
        {
            // The list is created on first use, so the lock target is never null.
            var doc = userSettingsDocuments ?? (userSettingsDocuments = new List<SettingsDocument>());
            lock (doc)
            {
                //Remove If exist
                foreach (var existing in userSettingsDocuments)
                {
                    if (existing.Name == document.Name)
                    {
                        userSettingsDocuments.Remove(existing);
                        break;
                    }
                }
                userSettingsDocuments.Add(document);
            }
        }

        /// <summary>
        /// Reads from roaming profile
        /// </summary>
        /// <param name="settingsRetrived"></param>
        /// <returns>True if settings retrived</returns>
        public bool ReadFromRoamingProfile(out SettingsDocument settingsRetrived)
        {
            #region [ Initialize ]

            settingsRetrived = null;

            if (!HasFeature(Interfaces.Enums.LoadedFeatures.Absence))
                return false;

            #endregion

            string xmlSettings = "";
            var successfulFetch = false;

            // successfulFetch is never set to true, so this method always returns false and
            // settingsRetrived stays null.
            if (!successfulFetch) return false;
            var sd = SettingsHelper.DocumentsFromXML(xmlSettings);
            if (sd == null || sd.Length == 0)
                return false;
            // When the XML holds several documents, only the first is returned.
            settingsRetrived = sd[0];
            return true;
        }

        /// <summary>
        /// Remove, change your status, abcense by an entry
        /// </summary>
        /// <param name="absencesToRemove"></param>
        /// <returns>Remove was success</returns>
        public bool RemoveAbsence(SharedStructures.DataObjects.ActiveEntry[] absencesToRemove)
        {
            if (!HasFeature(Interfaces.Enums.LoadedFeatures.Absence))
                return false;

            // False is returned whether or not the feature is present.
            return false;
        }

        /// <summary>
        /// Saves the specified settings document object to the roaming profile.
        /// </summary>
        /// <param name="settingsToSave">Document to store</param>
        /// <returns>If the settings document was successfully saved, returns true. Otherwise, returns false.</returns>
        public bool SaveToRoamingProfile(SettingsDocument settingsToSave)
        {
            //Remove If exist
            foreach (var existing in userSettingsDocuments)
            {
                if (existing.Name == settingsToSave.Name)
                {
                    userSettingsDocuments.Remove(existing);
                    break;
                }
            }
            userSettingsDocuments.Add(settingsToSave);

            // The full list of stored documents is serialised and written each time, not just the
            // changed document.
            return SaveSettings(SettingsHelper.FeatureSetsSettingsToXML(userSettingsDocuments.ToArray()));
        }
        public void Search(string searchFor, bool exactNumberMatch)
        {
            Search(searchFor, exactNumberMatch, null);
        }
        public void Search(string searchFor, bool exactNumberMatch, SearchCompleted callback)
        {
            var type = Interfaces.Enums.WellKnownSearchType.auto;

            if (searchTextboxStrip != null)
            {
                var activeTb = searchTextboxStrip.ActiveTextbox;
                var activeTbValue = activeTb?.Value;

                if (activeTbValue != null)
                    type = searchTextboxStrip.ActiveTextbox.Value.SearchType;
            }

            Search(type, searchFor, exactNumberMatch, callback);
        }
        #endregion
    }
}

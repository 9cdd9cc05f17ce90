using System;
using System.Windows.Forms;
using System.Drawing;
using EldaNix.Operator.Interfaces.Objects;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Operator.Interfaces.Storage;
using System.Collections.Generic;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.SharedStructures.DataObjects;
using EldaNix.Presence.Base.Model;
using EldaNix.Presence.Base;
using EldaNix.SystemLicense;

using EldaNix.Presence.Base.Enums;
using EldaNix.Operator.Interfaces.EventSink;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using EldaNix.Operator.Interfaces.EventSink.PAM;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Windows.Forms.Interfaces;


/// <summary>
/// Interface for the EldaNix Operator Engine
/// </summary>

namespace EldaNix.Operator.Interfaces
{
    /// <summary>
    /// Contract the console exposes to every plug-in. It extends IDisposable, so whoever creates
    /// the engine owns its lifetime, and plug-ins should not dispose the instance they are handed
    /// in Initialize.
    /// </summary>
    public interface IOperatorEngine : IDisposable
    {       
        #region Engine Status Functions
        
        // Licensing
        /// <summary>
        /// Retrieves all necessary information to display the name of the customer in UI components
        /// </summary>
        /// <returns>Customer name</returns>
        String CustomerName();

        /// <summary>
        /// Checkes if the Operator is running in demo mode or a valid license is present.
        /// </summary>
        /// <returns>boolean for demo mode</returns>
        Boolean IsDemoMode();

        /// <summary>
        /// Takes the identifier of the component asking, so the license check can be answered per
        /// requester rather than once for the whole engine.
        /// </summary>
        bool NeedsRuntimeLicense(string requestOwnerIdentifier);

        /// <summary>
        /// Gets the active license of the engine.
        /// </summary>
        /// <value>The active license.</value>
        License ActiveLicense { get; }

        /// <summary>
        /// Updates the license of the active Operator Engine.
        /// </summary>
        /// <param name="license">The license.</param>
        /// <returns>true if the license information was updated.</returns>
        /// <remarks>
        /// It will save the license to the users profile. 
        /// </remarks>
        bool UpdateLicense(License license);


        // Logging
        /// <summary>
        /// Writes a message to the log file.
        /// </summary>
        /// <param name="message">The message</param>
        /// <remarks>
        /// The data will be logged with a level of <see cref="EldaNix.Operator.Interfaces.Enums.LogLevels.High"/>.
        /// </remarks>
        void WriteToLog(String message);

        /// <summary>
        /// Writes a message to the log file.
        /// </summary>
        /// <param name="message">The message base string</param>
        /// <param name="formattedStringParamters">The formattet string paramters.</param>
        /// <remarks>
        /// The data will be logged with a level of <see cref="EldaNix.Operator.Interfaces.Enums.LogLevels.High"/>.
        /// </remarks>
        void WriteToLog(String message, params object[] formattedStringParamters);

        /// <summary>
        /// Writes a message to the log file and includes the log level the mesage should appear in.
        /// </summary>
        /// <param name="forLogLevel">For log level.</param>
        /// <param name="message">The message.</param>
        /// <param name="formattedStringParamters">The formatted string paramters.</param>
        /// <remarks>
        /// If the informations provided in <paramref name="forLogLevel"/> is higher than what
        /// is configured in the Operator, the information will be logged. Otherwise the information will
        /// be rejected and will not be available in the log file.
        /// </remarks>
        void WriteToLog(LogLevels forLogLevel, String message, params object[] formattedStringParamters);

        // General Information
        ICallInfo[] ActiveCalls { get; }

        /// <summary>
        /// Only a getter is exposed, so plug-ins read access codes through the engine and cannot
        /// replace them.
        /// </summary>
        IAccessCodes AccessCodes { get; }


        // UI Status 
        /// <summary>
        /// Determines whether the Operator UI is infront of all other windows or not.
        /// </summary>
        /// <remarks>Used by plugins</remarks>
        Boolean IsWindowInFront { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [search control has focus].
        /// </summary>
        /// <value><c>true</c> if [search control has focus]; otherwise, <c>false</c>.</value>
        Boolean SearchControlHasFocus { get; set; }

        /// <summary>
        /// Gets the call and search input location.
        /// </summary>
        /// <remarks>Used by "History Dropbox" feature</remarks>
        Point CallAndSearchInputLocation { get; }

        /// <summary>
        /// Gets or sets the size of the call and search input.
        /// </summary>
        /// <value>The size of the call and search input.</value>
        /// <remarks>Used by "History Dropbox" feature</remarks>
        Size CallAndSearchInputSize { get; set; }

        /// <summary>
        /// Gets or sets the font for the call and serach input
        /// </summary>
        Font CallAndSearchInputFont { get; set; }

        /// <summary>
        /// Gets or sets the application font.
        /// </summary>
        /// <value>The application font.</value>
        /// <remarks>call "SetApplicationFont" to apply this font to all opend forms.</remarks>
        /// <seealso cref="EldaNix.Windows.Forms.PersistableForm.ApplyUserSelectedFont"/>
        Font ApplicationFont { get; set; }


        // Runtime Information
        RunningMode RunningMode { get; }

        /// <summary>
        /// The configured threshold that WriteToLog compares against. A message passed with a level
        /// above this value is logged, and one at or below it is dropped, as described on the
        /// level-taking overload.
        /// </summary>
        LogLevels LogLevel { get; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the BLF Window or not.
        /// </summary>
        /// <value><c>true</c> if [show BLF window]; otherwise, <c>false</c>.</value>
        /// <remarks>Has no effect when the BLF is disabled.</remarks>
        bool ShowBLFWindow { get; set; }

        /// <summary>
        /// Gets the running version.
        /// </summary>
        /// <value>The running version.</value>
        String RunningVersion { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is multi instance.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is multi instance; otherwise, <c>false</c>.
        /// </value>
        bool IsMultiInstance { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the operator engine is in edit mode.
        /// </summary>
        /// <value><c>true</c> if [edit mode]; otherwise, <c>false</c>.</value>
        bool EditMode { get; set; }

        /// <summary>
        /// Gets the invocation directory of the engine. Always ends with a "\"
        /// </summary>
        /// <returns>the directory the engine is invoked from</returns>
        String GetDirectoryInvocationAddress();

        #endregion


        #region Event Registration

        /// <summary>
        /// Occurs when [on application closing].
        /// </summary>
        event EventHandler<FormClosingEventArgs> OnApplicationClosing;

        /// <summary>
        /// Occurs when [on preview call N search input].
        /// </summary>
        /// <remarks>
        /// These events are called on the Group PreviewKeyDownHandler of SearchInputs
        /// </remarks>
        event EventHandler<PreviewKeyEventArgs> OnPreviewCallNSearchInput;

        /// <summary>
        /// Occurs when [on call N search input key press].
        /// </summary>
        /// <remarks>
        /// These events are called on the KeyPressEventHandler of SearchInputs
        /// </remarks>
        event KeyPressEventHandler OnCallNSearchInputKeyPress;

        /// <summary>
        /// Occurs when [on call N search input text changed].
        /// </summary>
        event EventHandler OnCallNSearchInputTextChanged;

        /// <summary>
        /// Raised when the console window gains or loses focus. Plug-ins that register hotkeys or
        /// pop-ups can use this pair to pause and resume their work.
        /// </summary>
        event EventHandler OnApplicationRecivesFocus;
        event EventHandler OnApplicationLostFocus;

        /// <summary>
        /// Raised once the engine has loaded all plug-ins. A plug-in that needs another plug-in
        /// through HasSpecificPluginByUUID should look it up after this event, not inside
        /// Initialize.
        /// </summary>
        event EventHandler OnPluginsLoadComplete;

        /// <summary>
        /// Raised after stored machine settings, user settings or the theme change. Subscribers
        /// should re-read the values they use instead of relying on copies cached earlier.
        /// </summary>
        event EventHandler OnMachineSettingsChanged;
        event EventHandler OnUserSettingsChanged;
        event EventHandler OnCurrentThemeChanged;

        #endregion


        #region Call Handling


        /// <summary>
        /// Sets the state of the device.
        /// </summary>
        /// <param name="device">Object describing the device</param>
        /// <param name="action">Action to perform on the device</param>
        /// <param name="resetState">Whether to only set the status or reset the DND</param>
        /// <param name="extraInfo">Can be NULL.<br />
        /// Some adapters supports special options.</param>
        /// <returns>true on success</returns>
        /// <remarks>
        /// Used by the plugins to enable service such as callthrough
        /// </remarks>
        bool SetDeviceState(StatusData device, EldaNix.Presence.Base.Enums.DeviceActions action, bool resetState, String extraInfo);

        /// <summary>
        /// Makes the PAM call.
        /// </summary>
        /// <returns></returns>
        Boolean MakeCall();

        /// <summary>
        /// Makes the call to the indicated number.
        /// </summary>
        /// <param name="phoneNumber">The phone number to call.</param>
        /// <returns></returns>
        Boolean MakeCall(string phoneNumber);

        /// <summary>
        /// (Cleans and) Searches the specified number and lookups the output(name, local) from the NameNumber provider
        /// cleaning the active profile name/local for the active call number / search input using the following
        /// name/number providers:
        ///    - address book provider
        ///    - if not found then try to search name or local in PAM
        /// </summary>
        /// <param name="unformattedPhoneNumber">The phone number associated with the search</param>
        /// <param name="applyFormatting">if set to <c>true</c>, formatting is applied.</param>
        /// <param name="successful">if set to <c>true</c> if the call was successful.</param>
        /// <param name="suppressSearch">If true, avoids profile search, only Name/Local is found</param>
        /// <returns>
        /// The name of the contact if found.
        /// </returns>
        String ExternalMakeCall(String unformattedPhoneNumber, Boolean applyFormatting, out Boolean successful, bool suppressSearch = false);

        /// <summary>
        /// Ends the active call.
        /// </summary>
        Boolean ClearCall();

        /// <summary>
        /// Answers the ring
        /// </summary>
        /// <returns></returns>
        Boolean AnswerCall();

        /// <summary>
        /// Performs a call transfer
        /// </summary>
        /// <returns></returns>
        Boolean TransferCall(String originalCallID, String toCallID);

        /// <summary>
        /// Formats the phone number accoring to its locale.
        /// </summary>
        /// <param name="unformattedPhoneNumber">The unformatted phone number.</param>
        /// <returns></returns>
        string FormatPhoneNumber(string unformattedPhoneNumber);

        #endregion


        #region Search and PAM


        /// <summary>
        /// Gets the active call.
        /// </summary>
        /// <returns></returns>
        ICallInfo GetActiveCall();
        /// <summary>
        /// Gets or sets the active user details.
        /// </summary>
        /// <value>The active user details.</value>
        /// <remarks>
        /// Provides access to the user details as received from the Profile and Access Manager.
        /// </remarks>
        UserDetails ActiveUserDetails { get; set; }

        /// <summary>
        /// Gets or sets the active search result.
        /// </summary>
        /// <value>The active search result.</value>
        /// <remarks>
        /// Provides access to the active search result as received by the Profile and Access Manager.
        /// </remarks>
        TellusSearchUserInfo[] ActiveSearchResult { get; set; }

        /// <summary>
        /// Gets the logged in operator.
        /// </summary>
        /// <value>The logged in operator.</value>
        IOperatorData LoggedInOperator { get; }

        /// <summary>
        /// Gets or sets the oxe device.
        /// </summary>
        /// <value>The oxe device.</value>
        string OxeDevice { get; set; }

        /// <summary>
        /// Registers an add in tab.
        /// </summary>
        /// <param name="addInTab">The add in tab.</param>
        /// <returns>true if the UI was updated.</returns>
        /// <remarks>used from plugins</remarks>
        bool RegisterAddInTab(PamAddInTab addInTab);

        /// <summary>
        /// Removes an add in tab. 
        /// </summary>
        /// <param name="addInTab">The add in tab.</param>
        /// <returns>true if the UI was updated.</returns>
        bool RemoveAddInTab(PamAddInTab addInTab);

        /// <summary>
        /// Clears all search results.
        /// </summary>
        void ClearSearchResults();

        /// <summary>
        /// Performs a number lookup using the NameNumber provider.
        /// </summary>
        /// <param name="lookupInfo">The lookup info.</param>
        void NumberLookup(NumberLookup lookupInfo);

        /// <summary>
        /// Retrives the presence information from the presence provider.
        /// </summary>
        /// <param name="lookupInfo">The lookup info.</param>
        void PresenceLookup(NumberLookup lookupInfo);

        /// <summary>
        /// Performs a search using all providers available.
        /// </summary>
        /// <param name="searchFor">The search for.</param>
        /// <param name="exactNumberMatch">if set to <c>true</c> [exact number match].</param>
        void Search(string searchFor, bool exactNumberMatch);

        /// <summary>
        /// Performs a search using all providers available and will call the specified callback function when completed.
        /// </summary>
        /// <param name="searchFor">The search for.</param>
        /// <param name="exactNumberMatch">if set to <c>true</c> [exact number match].</param>
        /// <param name="callback">The callback.</param>
        void Search(string searchFor, bool exactNumberMatch, SearchCompleted callback);

        /// <summary>
        /// Searches the specified search type.
        /// </summary>
        /// <param name="searchType">Type of the search.</param>
        /// <param name="searchFor">The search for.</param>
        /// <param name="exactNumberMatch">if set to <c>true</c> [exact number match].</param>
        void Search(WellKnownSearchType searchType, string searchFor, bool exactNumberMatch);

        /// <summary>
        /// Searches the specified search type.
        /// </summary>
        /// <param name="searchType">Type of the search.</param>
        /// <param name="searchFor">The search for.</param>
        /// <param name="exactNumberMatch">if set to <c>true</c> [exact number match].</param>
        /// <param name="callback">The callback.</param>
        void Search(WellKnownSearchType searchType, string searchFor, bool exactNumberMatch, SearchCompleted callback);

        /// <summary>
        /// Gets the name associated with the specified number using the name and number providers.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>Name, or null if no contact is found</returns>
        string GetNameFromNumber(String number);

        /// <summary>
        /// Invokes the searching on the internal directory
        /// </summary>
        void InvokeUDSearch();

        /// <summary>
        /// Gets the user details.
        /// </summary>
        /// <param name="userID">The user ID.</param>
        /// <param name="callback">The callback.</param>
        void GetUserDetails(Int64 userID, UserDetailsRecived callback);

        /// <summary>
        /// Gets the user absence status.
        /// </summary>
        /// <param name="userID">The user ID.</param>
        /// <param name="callback">The callback.</param>
        void GetUserAbsenceStatus(Int64 userID, FetchActiveEntryCompleted callback);

        /// <summary>
        /// Sets the absence on one or more users.
        /// </summary>
        /// <param name="userIDs">The user IDs.</param>
        /// <param name="absenceInformation">The absence information.</param>
        /// <returns></returns>
        bool SetAbsence(Int64[] userIDs, ActiveEntry absenceInformation);

        /// <summary>
        /// Removes the absence from one or more users.
        /// </summary>
        /// <param name="absencesToRemove">The absences to remove.</param>
        /// <returns></returns>
        bool RemoveAbsence(ActiveEntry[] absencesToRemove);

        #endregion


        #region Storage

        /// <summary>
        /// Saves the document to the roaming profile on disk.
        /// </summary>
        /// <param name="settingsToSave">The settings to save.</param>
        /// <returns>true if the storage succeeded</returns>
        bool SaveToRoamingProfile(SettingsDocument settingsToSave);

        /// <summary>
        /// Saves the document to machine settings.
        /// </summary>
        /// <param name="settingsToSave">The settings to save.</param>
        /// <returns>boolean indicating if the storage succeeded</returns>
        bool SaveToMachineSettings(SettingsDocument settingsToSave);

        /// <summary>
        /// Reads a document stored in the roaming profile on disk.
        /// </summary>
        /// <param name="settingsRetrived">The settings retrived.</param>
        /// <returns>false if settings file exist but it could not be read</returns>
        bool ReadFromRoamingProfile(out SettingsDocument settingsRetrived);

        #endregion


        #region Presence

        /// <summary>
        /// Adds the statistics information to the Presence manager.
        /// </summary>
        /// <param name="stats">The stats.</param>
        /// <remarks>Data will be transfered to EldaNix Cloud Services if configured</remarks>
        void AddStatistics(Statistics stats);

        /// <summary>
        /// Posts the presence data to the presence manager.
        /// </summary>
        /// <param name="statusData">The status data.</param>
        void PostPresenceData(StatusData statusData);

        /// <summary>
        /// Gets the presence data from the presence manager.
        /// </summary>
        /// <param name="identifiers">The identifiers to search for. Typical phone numbers or mobile numbers</param>
        /// <returns></returns>
        List<StatusData> GetPresenceData(List<string> identifiers);

        /// <summary>
        /// Exports the list of BLF devices to be used for automatically configurating the backend system.
        /// </summary>
        /// <param name="device">The device.</param>
        void ExportBLFDevices(StatusBLFData[] device);

        /// <summary>
        /// Exports the BLF control data.
        /// </summary>
        /// <param name="blfData">The BLF data.</param>
        void ExportBLFControlData(BLFControlData blfData);

        /// <summary>
        /// Starts the BLF service
        /// </summary>
        void StartBLFMonitor(StatusData[] deviceInfo);

        /// <summary>
        /// Stops the BLF service
        /// </summary>
        void StopBLFMonitor(StatusData[] deviceInfo);

        /// <summary>
        /// Notifies the Operator engine about a communication error between the provider and the server side.
        /// </summary>
        /// <param name="providerType">Type of the provider.</param>
        /// <param name="errorActive">if set to <c>true</c> [error active].</param>
        void OnPresenceProviderCommError(ProviderType providerType, bool errorActive);

        #endregion


        #region User State

        /// <summary>
        /// Snapshots the device.
        /// </summary>
        /// <param name="devices">The device.</param>
        void SnapshotDevice(StatusData[] devices);

        #endregion


        #region Auditing

        /// <summary>
        /// Audits the specified info.
        /// </summary>
        /// <param name="info">The info.</param>
        void Audit(AuditInfo info);

        #endregion


        #region Utilities

        /// <summary>
        /// Determines whether the current process has administrative rights or not.
        /// </summary>
        /// <returns>true if the process is running as an elevated user</returns>
        bool IsRunningAsElevatedUser();

        /// <summary>
        /// Queries the operating system if an .NET process should be started with the UAC shield and attaches it to the provided button control if the OS requires it.
        /// </summary>
        /// <param name="targetButton">The button that the UAC shield will be attached to.</param>
        /// <returns>false if no shield was attached</returns>
        bool AttachUACShield(Button targetButton);

        /// <summary>
        /// Sends a text message to the logged in user currently shown in the user details panel
        /// </summary>
        /// <param name="callInfo"></param>
        void SendMessageToActiveUser(CallStateSnapshot callInfo);

        /// <summary>
        /// Sends a text message to the logged in user currently shown in the user details panel.
        /// This method assumes that the active user is shown in the devices details view.
        /// </summary>
        void SendMessageToActiveUser();

        /// <summary>
        /// Determines whether the user has a Rainbow integration enabled.
        /// </summary>
        /// <returns>true if the user has a Rainbow integration enabled</returns>
        bool HasRainbowIntegration();

        /// <summary>
        /// Sends a message to a Rainbow user
        /// </summary>
        /// <param name="id">The unique identifier of the message</param>
        /// <param name="message">The message to send</param>
        /// <param name="priority">The priority of the message</param>
        /// <param name="messageCallBack">The function that will be called when a state returned on the message.</param>
        void SendRainbowMessage(String id, String message, RainbowMessagePriority priority, Action<MessageCallBack> messageCallBack = null);

        /// <summary>
        /// Determines whether the user can send set high priority on a message.
        /// </summary>
        /// <param name="email">The email address of the target user.</param>
        /// <returns>true if the user can send high priority messages</returns>
        bool CanSendUrgentMessageToContact(string email);

        /// <summary>
        /// Invites a Rainbow user to be part of your contacts
        /// </summary>
        /// <param name="email">The email address of the target user.</param>
        void InviteRainbowUser(string email);

        /// <summary>
        /// Determines whether the contact exists in the contact list
        /// </summary>
        /// <param name="email">The email address of the target user.</param>
        /// <returns>true if the contact exists</returns>
        bool HasContactInRainbowRoster(string email);

        /// <summary>
        /// Filters the lists of contacts only to those logged in to Rainbow.
        /// </summary>
        /// <param name="invitees">The invitees.</param>
        /// <returns></returns>
        List<string> GetAvailableRainbowInvitees(List<string> invitees);

        /// <summary>
        /// Determines whether an invitation was sent by the user and is awaiting action from the contact.
        /// </summary>
        /// <param name="email">The email adress of the contact.</param>
        /// <returns>true if the invitation is still pending</returns>
        bool HasRainbowPendingInvite(string email);

        /// <summary>
        /// Returns a snapshot of the current call state, which is the same type that
        /// SendMessageToActiveUser accepts.
        /// </summary>
        CallStateSnapshot GetCurrentCallState();

        /// <summary>
        /// Refreshes the providers presence information for a specific identifier
        /// </summary>
        /// <param name="identifier">phone number to look for.</param>
        void GetPresenceSnapshot(string identifier);

        /// <summary>
        /// Handler for the Refresh presence action complete event
        /// </summary>
        /// <param name="presence">The snapshot.</param>
        void OnGetPresenceSnapshotComplete(List<StatusData> presence);

        /// <summary>
        /// Shows an alert pop-up described by the given info object.
        /// </summary>
        void ShowPopupAlert(PopupAlertInfo info);

        /// <summary>
        /// Exits the Operator with the specified reason.
        /// </summary>
        /// <param name="responsibleComponent">The responsible component.</param>
        /// <param name="reason">The reason.</param>
        /// <remarks>Forces the Operator engine to exit with the reason provided.</remarks>
        void Exit(IEldaNixBase responsibleComponent, string reason);

        /// <summary>
        /// Posts a progress text while the engine is loading.
        /// </summary>
        void PostLoadingMessage(string message);

        /// <summary>
        /// The read methods return interface views of the settings. SaveUserSettings takes the same
        /// interface back and returns false when the save fails.
        /// </summary>
        IMachineSettingsEx ReadMachineSettings();
        IUserSettings ReadUserSettings();
        bool SaveUserSettings(IUserSettings settings);

        /// <summary>
        /// userScope selects per-user storage when true and machine-wide storage when false. The
        /// same flag chooses the location for all the file methods below, so a file must be read
        /// and deleted with the same value it was written with.
        /// </summary>
        bool WriteFileToDisk(string fileName, string content, bool userScope);
        string ReadFileFromDisk(string fileName, bool userScope);
        bool DeleteFileFromDisk(string fileName, bool userScope);

        /// <summary>
        /// The two isolated-storage methods differ in their return: the first gives every file that
        /// matches the filter, the second gives a single match.
        /// </summary>
        String[] GetFiles(String path, String filter, bool recursive, bool userScope);
        String[] GetIsolatedStorageFiles(String filter, bool userScope);
        String GetIsolatedStorageFile(String filter, bool userScope);

        /// <summary>
        /// Bulk read and write of every settings document. The write methods return false when
        /// storing fails.
        /// </summary>
        List<SettingsDocument> ReadAllMachineSettings();
        List<SettingsDocument> ReadAllUserSettings();
        bool WriteAllMachineSettings(List<SettingsDocument> allSettingsDocuments);
        bool WriteAllUserSettings(List<SettingsDocument> allSettingsDocuments);

        /// <summary>
        /// Both flags default to false, so a plain call does not ask for either settings store to
        /// be kept.
        /// </summary>
        void RestartApplication(bool keepMachineSettings = false, bool keepUserSettings = false);
        #endregion


        #region Searable

        /// <summary>
        /// Gets the searchables.
        /// </summary>
        /// <returns></returns>
        List<ISearchable> GetSearchables();

        /// <summary>
        /// Saves the contact card items.
        /// </summary>
        /// <param name="items">The items.</param>
        void SaveContactCardItems(List<IContactCardItem> items);

        #endregion

        #region Pluginstuff

        /// <summary>
        /// Queries that let plug-ins find each other. FindSpecificPluginByUUID returns an object
        /// that the caller has to cast to the type it expects.
        /// </summary>
        bool HasFeature(LoadedFeatures specificFeature);
        bool HasSpecificFeatureByName(LoadedFeatures feature, string featureName);
        bool HasSpecificPluginByUUID(string pluginUUID);
        object FindSpecificPluginByUUID(string pluginUUID);
        bool HasSpecificPluginByNameAndVersion(string pluginName, string version);

        /// <summary>
        /// Window-title text is keyed by the owning component, so each component can remove only
        /// its own addition.
        /// </summary>
        bool AppendToWindowTitle(IEldaNixBase component, string text);
        bool RemoveWindowTitle(IEldaNixBase component);

        /// <summary>
        /// Register and Remove calls come in pairs, and each returns false when the UI was not
        /// changed. A plug-in should undo its own registrations, normally from Unload.
        /// </summary>
        bool RegisterFeatureControl(IEldaNixBase owner, LoadedFeatures featureType, Control newControl);
        bool RemoveFeatureControl(IEldaNixBase owner, LoadedFeatures featureType, Control controlToRemove);

        /// <summary>
        /// Switches the workspace to the given page, or back to the default view.
        /// </summary>
        bool ActivateFeatureControl(IPage pageToActivate);
        bool GoToDefaultView();
        bool RegisterToolbar(ToolStrip toolbar, ProfessionalColorTable colorTable);
        bool RemoveToolbar(ToolStrip toolbar);
        bool RegisterMainToolbarItem(ToolStripItem toolstripItem);
        bool RemoveMainToolbarItem(ToolStripItem toolstripItem);
        /// <summary>
        /// preferedIndex is the position the item asks for in the status bar.
        /// </summary>
        bool RegisterStatusbarItem(ToolStripItem toolstripItem, int preferedIndex);
        bool RegisterSearchTypes(params KeyValueItem[] items);
        bool RemoveSearchTypes(KeyValueItem[] items);
        bool RemoveStatusbarItem(ToolStripItem toolstripItem);
        /// <summary>
        /// position gives where the menu is inserted.
        /// </summary>
        bool RegisterMenu(int position, ToolStripItem menuItem);
        bool RegisterMainMenuFileItem(ToolStripItem menuItem);
        bool RegisterQuickSettingsMenu(ToolStripMenuItem menu);
        bool RemoveQuickSettingsMenu(ToolStripMenuItem menu);
        bool RemoveMenu(ToolStripItem menuItem);
        /// <summary>
        /// Action nodes are tied to the registering component, which then receives
        /// OnActionNodeActivated.
        /// </summary>
        bool RegisterActionNode(IEldaNixBase self, System.Windows.Forms.TreeNode newNode);
        bool RemoveActionNode(IEldaNixBase self, System.Windows.Forms.TreeNode treeNode);

        #endregion

        /// <summary>
        /// Calls that read and drive the call-and-search input fields.
        /// </summary>
        bool ActivateSearchControls(bool setFocus);
        bool SelectSearchType(KeyValueItem item);
        /// <summary>
        /// Returns the currently selected search type and its text through the two out parameters.
        /// </summary>
        void GetActiveSearchCriteria(out KeyValueItem item, out string searchCriteria);
        /// <summary>
        /// When ignoreEmpty is true, fields with no criteria are left out of the returned list.
        /// </summary>
        List<SearchValue> GetCurrentSearchCriterias(bool ignoreEmpty);
        void ClearSearchInputToDefault(bool setFocus);
        void BringToFront(bool forceFocus);
        void BringPreviousWindowToFront();
        /// <summary>
        /// Hotkey registration. IsShortcutAssigned lets a caller check a key combination first so
        /// it does not collide with an existing binding.
        /// </summary>
        bool RegisterHotkey(EldaNix.Operator.Interfaces.Keyboard.HotKey hotkey);
        bool RemoveHotkey(EldaNix.Operator.Interfaces.Keyboard.HotKey hotkey);
        void StartSettingsDialog();
        string GetCurrentEnteredPhoneNumber();
        void SetCurrentPhoneNumberOrSearchCriteria(String phoneNumberOrCriteria);

        bool IsShortcutAssigned(Keys shortcut);

        /// <summary>
        /// Listeners are registered with the component that receives them. The PAM overloads are
        /// told apart only by the delegate type passed in.
        /// </summary>
        bool RegisterCallEventListner(IEldaNixBase reciver, CallArrived callback);
        bool RegisterPAMEventListner(IEldaNixBase reciver, PAMSearchResultListChanged callback);
        bool RegisterPAMEventListner(IEldaNixBase reciver, PAMSearchResultDetailsChanged callback);
        /// <summary>
        /// These methods push call events to the registered listeners.
        /// </summary>
        void NotifyCallArrivedEvent(ICallInfo call);
        void NotifyCallEvent(CallNotification p);

        /// <summary>
        /// Each component shows and hides only its own notification, which is identified by the
        /// sender passed in.
        /// </summary>
        void ShowMessageNotification(IEldaNixBase sender, String message);
        void HideMessageNotification(IEldaNixBase sender);

        /// <summary>
        /// Sources added here should be passed back to UnRegisterAutoCompleteData when they are no
        /// longer used.
        /// </summary>
        void RegisterAutoCompleteData(SearchAutoCompleteSource[] autocompleteSource);
        void UnRegisterAutoCompleteData(SearchAutoCompleteSource[] autocompleteSource);

        /// <summary>
        /// The no-argument overload does not state its defaults. The second overload spells them
        /// out: whether to show a popup, whether to take focus, and whether the field is locked.
        /// </summary>
        void AddNewSearchField();

        void AddNewSearchField(bool showPopup, bool grabFocus, bool locked);
        void RemoveActiveSearchField();
        void RemoveLastSearchField();
        void SaveCurrentSearchFieldSetup();

        /// <summary>
        /// Entry point for adding suggested entries to the personal directory.
        /// </summary>
        IUnifiedDirectoryAccess UnifiedDirectory { get; }

        /// <summary>
        /// Contact-center members. The agent state has a separate set-only AgentState property.
        /// IsSafeToSignOff supplies a caption and message through its out parameters to show the
        /// user when it returns false.
        /// </summary>
        IContactCenterAgentState ContactCenterAgentState { get; }
        String ContactCenterQueue { get; }
        bool InvokeCallAction(ICallAction action);
        void SignedOnState(bool state);
        bool IsSafeToSignOff(out string caption, out string message);
        IContactCenterAgentState AgentState { set; }
        /// <summary>
        /// One overload updates the queue counts and the other updates a single queued call.
        /// </summary>
        void UpdateQueueBar(IQueueBarInfo state);
        void UpdateQueueBar(IQueueBarCallInfo call);

        /// <summary>
        /// Returns a font of the given family and size, in the same emSize units that
        /// System.Drawing.Font uses.
        /// </summary>
        Font GetImageFont(string family, float emSize);

        /// <summary>
        /// Sets the state of a key, with both the key and the state passed as plain integers.
        /// </summary>
        void SetKeyboardKeyState(int key, int state);
    }
}

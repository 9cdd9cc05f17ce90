using System;
using System.Collections.Generic;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Storage;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;

using EldaNix.Windows.Forms.Interfaces;

/// <summary>
/// Interface that all plugins needs to implement
/// </summary>

namespace EldaNix.Operator.Interfaces
{
    /// <summary>
    /// The values are explicit and spaced apart, so a persisted or compared number keeps its
    /// meaning. Do not renumber them.
    /// </summary>
    public enum RunningMode
    {
        Application = 1,
        Settings = 10,
        Plugin = 20,
        ExplorerViaOperator = 30,
        UnifiedDirectoryExtension = 40,

        // The console runs as the application, and starts its feature set and plugins so.
        Full = Application,
        Operator = Application,
        Production = Application
    }

    /// <summary>
    /// Every plug-in implements this interface. The engine drives it through Initialize, the
    /// settings exchange, and Unload.
    /// </summary>
    public interface IEldaNixBase
    {
        
        #region Initialization/Destruction Functions

        /// <summary>
        /// Called by the application to initialize the component.
        /// </summary>
        /// <returns></returns>
        Boolean Initialize(RunningMode runningMode, Form owningForm, IOperatorEngine operatorEngine);

        /// <summary>
        /// Notifications the engine sends after loading finishes and whenever the culture or font
        /// changes. Plug-ins should reapply text and fonts when they receive them.
        /// </summary>
        void OnApplicationFinishedLoading();
        void OnApplicationCultureChanged(CultureInfo newCulture);
        void OnApplicationFontChanged(Font font);

        /// <summary>
        /// Sent by the backend when connectivity has been lost or changed.
        /// </summary>
        /// <param name="engine">The engine.</param>
        /// <param name="args">The <see cref="EldaNix.Operator.Interfaces.EventArgs.NetworkConnectivityChangedArgs"/> instance containing the event data.</param>
        void OnNetworkConnectivityChanged(IOperatorEngine engine, EldaNix.Operator.Interfaces.EventArgs.NetworkConnectivityChangedArgs args);

        /// <summary>
        /// Sent by the backend when there is a change in the machines network address
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="e"></param>
        void OnNetworkAddressChanged(IOperatorEngine engine, System.EventArgs e);

        /// <summary>
        /// Unloads this instance.
        /// </summary>
        /// <returns></returns>
        Boolean Unload();

        #endregion

        /// <summary>
        /// Provides the name for the settings document that the
        /// object is responsible for.
        /// </summary>
        string SettingsDocumentName { get; }

        #region Settings

        /// <summary>
        /// This event is invoked by the backend engine when a settings document needs to be stored.<br />
        /// The object must return an instance of the SettingsDocument class populated with the data as provided by its current state in UI.
        /// </summary>
        /// <param name="isClosing">if set to <c>true</c> the user closed the program so unsaved changes can be ignored.</param>
        /// <returns></returns>
        /// <remarks>Settings document name can not be null, empty or whitspace.</remarks>
        SettingsDocument OnRequestUserSettings(bool isClosing);

        /// <summary>
        /// Called by the Operator engine when machine settings should to be saved.
        /// </summary>
        /// <param name="isClosing">if set to <c>true</c> the user closed the program so unsaved changes can be ignored.</param>
        /// <returns>Settings document name can not be null, empty or white space</returns>
        SettingsDocument OnRequestMachineSettings(bool isClosing);

        /// <summary>
        /// Sets the SettingsDocument that contains the settings of the object settings.
        /// </summary>
        /// <param name="savedSettings"></param>
        /// <remarks>The object should remove its settings document when this method is invoked and store the reference to the savedSettings.<br />
        /// This method is also called after a call to OnRequestUserSettings to ensure that removal of the saved document doesn't cause a mismatch in settings.
        /// </remarks>
        void OnReceiveUserSettings(SettingsDocument savedSettings);

        /// <summary>
        /// Called by the Operator engine when machine settings are received.
        /// </summary>
        /// <param name="savedSettings">The saved machine settings.</param>
        void OnReceiveMachineSettings(SettingsDocument savedSettings);

        /// <summary>
        /// Called when migrating settings documents between versions to allow for changes to document names and structures.
        /// </summary>
        /// <param name="machineSettings">The machine settings.</param>
        /// <param name="userSettings">The user settings.</param>
        /// <returns>A list containing any new or updated documents created from the provided input</returns>
        List<SettingsDocument> OnReceiveSettingsForMigration(List<SettingsDocument> machineSettings, List<SettingsDocument> userSettings);

        /// <summary>
        /// Determines whether this instance has any settings controls.
        /// </summary>
        /// <param name="settingsControls">The settings controls.</param>
        /// <returns>true if there are settings controls</returns>
        bool GetSettingsControls(out IEnumerable<SettingsControlInfo> settingsControls);

        /// <summary>
        /// Called with the settings controls after they have changed.
        /// </summary>
        void OnSettingsControlsChanged(IEnumerable<SettingsControlInfo> settingsControls);

        /// <summary>
        /// Called when Operator is about to close to allow any open settings dialog to validate potential changes.
        /// </summary>
        /// <returns>Should return <c>true</c> if settings are valid, <c>false</c> otherwise.</returns>
        bool ValidateSettings();

        #endregion

        #region Action Nodes

        /// <summary>
        /// Occurs when [action node activated].
        /// </summary>
        /// <param name="activatedNode">The activated node.</param>
        /// <returns>true if the change was handled by the plugin</returns>
        Boolean OnActionNodeActivated(TreeNode activatedNode);

        #endregion

        #region Keyboard Shortcuts

        /// <summary>
        /// Gets or sets the keyboard actions.
        /// </summary>
        /// <value>The keyboard actions.</value>
        /// <remarks>Referes to actions that can be bounden to a shortcut. These should not be
        /// confused with ActionNodes that are called when a user selects an item in the ActionNodes panel</remarks>
        List<ShortcutAction> KeyboardActions { get; set; }

        /// <summary>
        /// Occurs when [shortcut action triggered].
        /// </summary>
        /// <param name="sender">The Shortcut Action that triggered this event.</param>
        /// <param name="callbackID">The callback ID that was provided by the ShortcutAction's CallBackID property.</param>
        /// <returns></returns>
        bool OnShortcutActionTriggered(object sender, String callbackID);

        /// <summary>
        /// Load and save the plug-in's keyboard schema from the given path. Each returns false when
        /// it fails.
        /// </summary>
        bool SaveKeyboardSchemaToFile(string targetPath);
        bool LoadKeyboardSchemaFromFile(string targetPath);
        bool RestoreDefaultKeyboardSchema();
        void KeyboardSchemaChanged();
        /// <summary>
        /// Returns the shortcuts with their text localized for display.
        /// </summary>
        ShortcutAction[] GetTranslatedShortcuts();

        #endregion

        #region Message Notifications

        /// <summary>
        /// Called when the user clicks a notification this component showed. It returns true when
        /// the click was handled.
        /// </summary>
        bool OnMessageNotificationClicked();

        #endregion

        #region Localization

        /// <summary>
        /// The cultures the plug-in can display in.
        /// </summary>
        string[] SupportedCultures { get; }

        #endregion

        #region Workspace

        /// <summary>
        /// The page the workspace shows when GoToDefaultView is called.
        /// </summary>
        IPage DefaultPage { get; }

        #endregion
    }
}

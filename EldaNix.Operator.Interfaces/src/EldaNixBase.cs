/*
 * Base class for add-ins that implements IEldaNixBase with do-nothing defaults, so a derived
 * add-in overrides only the hooks it needs. Initialize is the only place that stores the running
 * mode, owning form and operator engine, and their setters are private, so overrides that use them
 * must call base.Initialize first. The query hooks return neutral values: null documents, empty
 * arrays, false for most bool hooks and true for Unload. Apart from those three references, the
 * only state it keeps is the keyboard action list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Operator.Interfaces.Objects;

namespace EldaNix.Operator.Interfaces
{
   public abstract class EldaNixBase : IEldaNixBase
   {
      protected EldaNixBase()
      {
         // Starts as an empty, non-null list so callers can enumerate it without a null check; the
         // public setter can still replace it with null.
         KeyboardActions = new List<ShortcutAction>();
      }
      protected IOperatorEngine OperatorEngine
      {
         get;
         private set;
      }

      protected Form OwningForm
      {
         get;
         private set;
      }

      protected RunningMode RunningMode
      {
         get;
         private set;
      }

      public virtual string SettingsDocumentName
      {
         get
         {
            return null;
         }
      }

      public virtual List<ShortcutAction> KeyboardActions
      {
         get;
         set;
      }

      public virtual string[] SupportedCultures
      {
         get
         {
            // A new empty array is allocated on every read, so no instance is shared between
            // callers.
            return new string[0];
         }
      }

      public virtual EldaNix.Windows.Forms.Interfaces.IPage DefaultPage
      {
         get
         {
            return null;
         }
      }

      #region System events
      public virtual bool Initialize(RunningMode runningMode, Form owningForm, IOperatorEngine operatorEngine)
      {
         RunningMode = runningMode;
         OwningForm = owningForm;
         OperatorEngine = operatorEngine;
         // Returns false even after storing the references. An override that returns its own value
         // still gets the assignments only by calling this base method.
         return false;
      }

      public virtual void OnApplicationFinishedLoading()
      {
      }

      public virtual void OnApplicationCultureChanged(CultureInfo newCulture)
      {
      }

      public virtual void OnApplicationFontChanged(Font font)
      {
      }

      public virtual void OnNetworkConnectivityChanged(IOperatorEngine engine, NetworkConnectivityChangedArgs args)
      {
      }

      public virtual void OnNetworkAddressChanged(IOperatorEngine engine, System.EventArgs e)
      {
      }

      /// <summary>
      /// Unload is the only lifecycle hook whose default is true.
      /// </summary>
      public virtual bool Unload()
      {
         return true;
      }

      #endregion

      #region Settings
      public virtual bool GetSettingsControls(out IEnumerable<SettingsControlInfo> settingsControls)
      {
         // Reports no settings controls: the out value is null alongside false, so callers should
         // check the result before enumerating it.
         settingsControls = null;
         return false;
      }

      public virtual void OnSettingsControlsChanged(IEnumerable<SettingsControlInfo> settingsControls)
      {
      }

      public virtual bool RegisterSettingsContainer(out string title, out Control settingsContainerControl)
      {
         title = null;
         settingsContainerControl = null;
         return false;
      }

      public virtual bool SettingsContainerClosing(Control settingsContainerControl)
      {
         return false;
      }

      public virtual void OnReceiveUserSettings(SettingsDocument savedSettings)
      {
      }

      public virtual void OnReceiveMachineSettings(SettingsDocument savedSettings)
      {
      }

      public virtual List<SettingsDocument> OnReceiveSettingsForMigration(List<SettingsDocument> machineSettings, List<SettingsDocument> userSettings)
      {
         // Ignores machineSettings and hands back the userSettings list unchanged, as the same
         // reference that was passed in.
         return userSettings;
      }

      public virtual SettingsDocument OnRequestUserSettings(bool isClosing)
      {
         // Null by default, whether or not the application is closing; the machine variant below
         // does the same.
         return null;
      }

      public virtual SettingsDocument OnRequestMachineSettings(bool isClosing)
      {
         return null;
      }

      public virtual bool ValidateSettings()
      {
         return false;
      }

      #endregion

      #region Actions, MRU's and Notifications
      public virtual bool OnActionNodeActivated(TreeNode activatedNode)
      {
         return false;
      }

      public virtual bool OnShortcutActionTriggered(object sender, string callbackID)
      {
         return false;
      }

      public virtual bool OnMessageNotificationClicked()
      {
         return false;
      }

      #endregion

      #region Keyboard schema handling

      public virtual bool SaveKeyboardSchemaToFile(string targetPath)
      {
         return false;
      }

      public virtual bool LoadKeyboardSchemaFromFile(string targetPath)
      {
         return false;
      }

      public virtual bool RestoreDefaultKeyboardSchema()
      {
         return false;
      }

      public virtual void KeyboardSchemaChanged()
      {
      }

      /// <summary>
      /// Returns a fresh empty array rather than the KeyboardActions list, so translated shortcuts
      /// stay empty unless overridden.
      /// </summary>
      public virtual ShortcutAction[] GetTranslatedShortcuts()
      {
         return new ShortcutAction[0];
      }

      #endregion
   }
}

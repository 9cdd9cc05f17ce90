using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using EldaNix.Diagnostics;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.EventData;
using EldaNix.Presence.Base.Interface;
using EldaNix.Presence.Base.Model;
using EldaNix.Storage;

namespace EldaNix.Presence.Base
{
	/// <summary>
	/// Basic initialise and interface implementations for presence providers.
	/// </summary>
	public abstract class PresenceProviderBase : IPresenceProvider
	{
		/// <summary>
		/// Store the server reference
		/// </summary>
		protected IPresenceServer presenceServer;

		/// <summary>
		/// Store the loggingContext.
		/// </summary>
		protected ILogManager loggingContext;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PresenceProviderBase()
		{
			presenceServer = null;
			loggingContext = null;
		}

		#region IPresenceProvider Members

		/// <summary>
		/// Initialize the provider.
		/// </summary>
		/// <param name="server">reference to parent</param>
		/// <param name="loggingContext">the logging context.</param>
		public virtual void Initialize(IPresenceServer server, ILogManager loggingContext)
		{
			presenceServer = server;
			this.loggingContext = loggingContext;
		}

		/// <summary>
		/// Unload method is called after the provider is to be unloaded from the host.
		/// </summary>
		public virtual void Unload()
		{
		}

		/// <summary>
		/// Register watch list with the presence server.
		/// </summary>
		/// <param name="items">list of users to watch.</param>
		public virtual void RegisterPresenceWatchList(List<StatusData> items)
		{
			// Every forwarding call checks the server reference first, so before Initialize (or
			// after it is passed null) the call silently does nothing.
			if (presenceServer != null)
				presenceServer.RegisterPresenceWatchList(this, items);
		}

		/// <summary>
		/// Notify the presence server that the list of registered user has changed.
		/// </summary>
		/// <param name="newStatus">
		/// New status for the user. If the user is not on our list, this event will have no meaning!
		/// </param>
		public virtual void NotifyPresenceStatusChanged(StatusData newStatus)
		{
			if (presenceServer != null)
				presenceServer.NotifyPresenceStatusChanged(this, newStatus);
		}

		/// <summary>
		/// Notify the presence server that this provider has changed status.
		/// </summary>
		/// <param name="newStatus">the new status</param>
		/// <param name="customMessage">if <paramref name="newStatus"/> is <see cref="ProviderStatus.Custom"/> this will contain the message.</param>
		public virtual void NotifyProviderStatusChanged(ProviderStatus newStatus, string customMessage)
		{
			// Any status other than Custom has its message blanked, so listeners never receive a
			// stale custom text with a standard status.
			if (ProviderStatus.Custom != newStatus)
				customMessage = "";
			if (presenceServer != null)
				presenceServer.PresenceProviderStatusChanged(
					this,
					new ProviderStatusChangedArg(newStatus, customMessage));
		}

		/// <summary>
		/// Method provides access to the internal settings for the calling extension provider.
		/// </summary>
		/// <returns></returns>
		public virtual SettingsDocument ReadSettings()
		{
			// Without a server there is no settings store, so callers must handle a null document.
			if (presenceServer != null)
				return presenceServer.ReadSettings(this);
			return null;
		}

		/// <summary>
		/// Method allows the caller to save the settings back to the host.
		/// </summary>
		/// <param name="settings">the settings</param>
		/// <returns>True if successful otherwise false.</returns>
		public virtual bool SaveSettings(SettingsDocument settings)
		{
			// Returns false rather than throwing when no server has been attached.
			if (presenceServer != null)
				return presenceServer.SaveSettings(this, settings);
			return false;
		}

		/// <summary>
		/// Get a provider configuration control.
		/// </summary>
		/// <param name="loggingContext">the logging context if needed.</param>
		/// <param name="settings">storage for the settings for the provider.</param>
		/// <returns><c>null</c> if not supported otherwise the control to use.</returns>
		public virtual Control SettingsControl(ILogManager loggingContext, SettingsDocument settings)
		{
			// The logging context handed in here replaces the one given to Initialize, so later
			// log calls go to this context.
			this.loggingContext = loggingContext;
			return null;
		}

		/// <summary>
		/// Validate the user input in the settings window.
		/// </summary>
		/// <param name="settingsControl">the provider settings control</param>
		/// <returns><c>true</c> if control is valid, otherwise <c>false</c>.</returns>
		/// <remarks>
		/// Use this method or the <see cref="SettingsControlFinished"/> method to
		/// check and validate the control's input.
		/// </remarks>
		public virtual bool ValidateSettingsControl(Control settingsControl)
		{
			// The base accepts no settings control input, so a provider that supplies a control
			// must override this or validation always fails.
			return false;
		}

		/// <summary>
		/// Called when the settings control is about to close.
		/// </summary>
		/// <param name="settingsControl">the control about to close.</param>
		/// <param name="settings">storage for the control's settings.</param>
		/// <returns><c>true</c> if control is valid, otherwise <c>false</c>.</returns>
		/// <remarks>
		/// use this method instead or in conjunction with the 
		/// method. <see cref="ValidateSettingsControl"/>
		/// </remarks>
		public virtual bool SettingsControlFinished(Control settingsControl, out SettingsDocument settings)
		{
			// The out parameter must be assigned on every path; the base hands back no settings
			// and reports the control as not valid.
			settings = null;
			return false;
		}

		#endregion

		#region Overrides
		
		/// <summary>
		/// Log message to our logging context.
		/// </summary>
		protected void LogMessage(string message, params object[] p)
		{
			// Logging is optional; with no context the message is dropped.
			if (loggingContext == null)
				return;
			loggingContext.LogMessage(message, p);
		}

		/// <summary>
		/// Log an exception.
		/// </summary>
		protected void LogException(Exception e)
		{
			if (loggingContext == null)
				return;
			loggingContext.LogException(e);
		}
		
		#endregion

		#region IExtensionBase

		#region IDisposable

		/// <summary>Performs actual object cleanup. 
		/// <see cref="IDisposable"/>
		/// </summary>
		public virtual void Dispose()
		{
		}

		#endregion

		/// <summary>
		/// Provide the <see cref="PresenceType"/> supported by this provider.
		/// </summary>
		public virtual PresenceType PresenceType
		{
			get => PresenceType.None;
		}

		/// <summary>
		/// Provide the universally unique identifier for the provider.
		/// </summary>
		public virtual string UUID
		{
			// The GUID comes from the runtime type, so every instance of the same provider class
			// reports the same UUID.
			get => GetType().GUID.ToString();
		}

		/// <summary>
		/// Provide a name that can be used for display purposes.
		/// </summary>
		public virtual string Name
		{
			// This names the assembly that holds this base class, not the derived provider's
			// assembly, unless a derived class overrides it.
			get => Assembly.GetExecutingAssembly().GetName().FullName;
		}

		/// <summary>
		/// Provide display Description about the extension.
		/// </summary>
		public virtual string Description
		{
			get => Assembly.GetExecutingAssembly().GetName().FullName;
		}

		/// <summary>
		/// Provide the version information.
		/// </summary>
		public virtual string Version
		{
			// Also read from the base assembly, so derived providers report this library's version
			// unless overridden.
			get => Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		/// <summary>
		/// Provide an <see cref="Image"/> icon for the extension.
		/// </summary>
		public virtual Image Icon
		{
			get => null;
		}

		/// <summary>
		/// Provide a large <see cref="Image"/> icon for the extension.
		/// </summary>
		public virtual Image LargeIcon
		{
			get => null;
		}

		#endregion
	}
}

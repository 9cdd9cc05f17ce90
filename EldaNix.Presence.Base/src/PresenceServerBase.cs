using System;
using System.Collections.Generic;

using EldaNix.Diagnostics;
using EldaNix.Presence.Base.EventData;
using EldaNix.Presence.Base.Interface;
using EldaNix.Presence.Base.Model;
using EldaNix.Storage;

namespace EldaNix.Presence.Base
{
	/// <summary>
	/// Basic initialise and interface implementations for presence provider host servers.
	/// </summary>
	public abstract class PresenceServerBase : IPresenceServer, IPresenceStatusStore
	{
		#region Events

		/// <summary>
		/// Local event for listeners to be notified of status changes on an instance of this class.
		/// </summary>
		private event EventHandler<ProviderStatusChangedArg> _providerStatusChanged;

		/// <summary>
		/// Local event for listeners to be notified of status changes on an instance of this class.
		/// </summary>
		private event EventHandler<StatusDataChangedArg> _presenceStatusChanged;

		/// <summary>
		/// Event for a provider to request a list of calendar items.
		/// </summary>
		private event EventHandler<CalendarItemRequestArg> _calendarItemRequest;

		/// <summary>
		/// Event for a provider to receive a list of calendar items.
		/// </summary>
		private event EventHandler<CalendarItemResponseArg> _calendarItemResponse;

		#endregion
		
		/// <summary>
		/// Store the logging context
		/// </summary>
		protected ILogManager loggingContext;

		#region IPresenceServer Members

		/// <summary>
		/// Check that the provider is still running.
		/// </summary>
		/// <param name="providerUUID">the requested providers universally unique identifier</param>
		/// <returns><c>true</c> if the provider is loaded, <c>false</c> if not.</returns>
		public virtual bool IsProviderLoaded(string providerUUID)
		{
			return false;
		}

		/// <summary>
		/// Check that the specified endpoint uuid is loaded and in use. <see cref="IExtensionBase.UUID"/>
		/// </summary>
		/// <param name="endpointUUID">the endpoint uuid</param>
		/// <returns><c>true</c> if the endpoint is loaded, <c>false</c> if not.</returns>
		public virtual bool IsEndpointLoaded(string endpointUUID)
		{
			return false;
		}

		/// <summary>
		/// Notify the host server that a provider's status has changed.
		/// </summary>
		/// <param name="provider">the provider instance</param>
		/// <param name="newStatus">the new provider status</param>
		public virtual void PresenceProviderStatusChanged(IPresenceProvider provider, ProviderStatusChangedArg newStatus)
		{
			// The provider and argument are dereferenced without checks, so a null for either
			// throws here before any listener is called. Custom statuses log their message in
			// place of the enum name.
			LogMessage("PresenceProviderStatusChanged() : {0} - {1}",
				provider.Name,
				(newStatus.Status != ProviderStatus.Custom) ? newStatus.Status.ToString() : newStatus.CustomMessage);
			// The event is raised with the provider as sender, unlike the other events, which pass
			// this server.
			if (_providerStatusChanged != null)
				_providerStatusChanged(provider, newStatus);
		}

		/// <summary>
		/// Register a provider watch list with the host server.
		/// </summary>
		/// <param name="sender">the provider requesting the watch list</param>
		/// <param name="items">the list of identifiers to watch for</param>
		public virtual void RegisterPresenceWatchList(IPresenceProvider sender, List<StatusData> items)
		{
		}

		/// <summary>
		/// Notify the host server that a watched-for status has changed.
		/// </summary>
		/// <param name="sender">the provider detecting the change</param>
		/// <param name="newStatus">the new status. Will this be delivered to all providers.</param>
		public virtual void NotifyPresenceStatusChanged(IPresenceProvider sender, StatusData newStatus)
		{
			// A single status is wrapped in a one-element array so listeners always receive the
			// same array shape as the batch path below.
			if (_presenceStatusChanged != null)
			{
				_presenceStatusChanged(this,
					new StatusDataChangedArg(sender, new[] { newStatus }));
			}
		}

		/// <summary>
		/// Notify event subscribers that someone is asking for calendar items.
		/// </summary>
		/// <param name="request">the request object</param>
		public void NotifyCalendarItemRequest(ICalendarItemsRequest request)
		{
			// With no subscribers the request is dropped; nothing reports that it went unanswered.
			if (_calendarItemRequest != null)
			{
				_calendarItemRequest(this,
					new CalendarItemRequestArg(request));
			}
		}

		/// <summary>
		/// Notify event subscribers that a provider has the calendar items requested.
		/// </summary>
		/// <param name="sender">the provider sending the notice about the calendar items.</param>
		/// <param name="response">the actual calendar items.</param>
		public void NotifyCalendarItemResponse(IPresenceProvider sender, ICalendarItemsResponse response)
		{
			if (_calendarItemResponse != null)
			{
				_calendarItemResponse(this,
					new CalendarItemResponseArg(sender, response));
			}
		}

		#region Internal

		/// <summary>
		/// Invoke the event.
		/// </summary>
		/// <param name="owner">the provider causing the event</param>
		/// <param name="eventData">the event arguments</param>
		protected void InvokePresenceStatusChangedEvent(IPresenceProvider owner, StatusData[] eventData)
		{
			// Batch form used by derived servers; the array is passed through as given, so it may
			// be empty or null.
			if (_presenceStatusChanged != null)
			{
				_presenceStatusChanged(this,
					new StatusDataChangedArg(owner, eventData));
			}
		}

		#endregion

		/// <summary>
		/// Method provides access to the internal settings for the calling extension provider.
		/// </summary>
		/// <param name="sender">the provider extension requesting the settings store.</param>
		/// <returns></returns>
		public virtual SettingsDocument ReadSettings(IExtensionBase sender)
		{
			return null;
		}

		/// <summary>
		/// Method allows the caller to save the settings back to the host.
		/// </summary>
		/// <param name="sender">the provider extension requesting the settings store.</param>
		/// <param name="settings">the settings</param>
		/// <returns>True if successful otherwise false.</returns>
		public virtual bool SaveSettings(IExtensionBase sender, SettingsDocument settings)
		{
			return false;
		}

		#region Properties

		/// <summary>
		/// Event fired when a providers status changes.
		/// </summary>
		public event EventHandler<ProviderStatusChangedArg> OnProviderStatusChanged
		{
			// Explicit accessors expose only add and remove, so outside code can subscribe but
			// never raise or clear these events.
			add => _providerStatusChanged += value;
			remove => _providerStatusChanged -= value;
		}

		/// <summary>
		/// Event registered for providers willing to register to receive event notifications.
		/// </summary>
		public event EventHandler<StatusDataChangedArg> OnPresenceStatusChanged
		{
			add => _presenceStatusChanged += value;
			remove => _presenceStatusChanged -= value;
		}

		/// <summary>
		/// Event registered for providers willing to register to receive event notifications.
		/// </summary>
		public event EventHandler<CalendarItemRequestArg> OnCalendarItemRequest
		{
			add => _calendarItemRequest += value;
			remove => _calendarItemRequest -= value;
		}

		/// <summary>
		/// Event registered for providers willing to receive event notifications.
		/// </summary>
		public event EventHandler<CalendarItemResponseArg> OnCalendarItemResponse
		{
			add => _calendarItemResponse += value;
			remove => _calendarItemResponse -= value;
		}

		#endregion
		#endregion

		#region IExtensionBase

		#region ILogManager members

		/// <summary>
		/// Log a message.
		/// </summary>
		/// <param name="message">the message to log</param>
		/// <param name="param">the message format parameters</param>
		public virtual void LogMessage(string message, params object[] param)
		{
			// Logging is optional; with no context the message is dropped.
			if (loggingContext == null)
				return;
			loggingContext.LogMessage(message, param);
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Log an exception.
		/// </summary>
		public virtual void LogException(Exception exception)
		{
			if (loggingContext == null)
				return;
			loggingContext.LogException(exception);
		}

		#endregion

		#region IDisposable

		/// <summary>Performs actual object cleanup. 
		/// <see cref="IDisposable"/>
		/// </summary>
		public virtual void Dispose()
		{
		}

		#endregion

		#region Public

		/// <summary>
		/// Used by a provider to determine a unique instance of this server.
		/// </summary>
		/// <value>GUID representing the instance as a string.</value>
		public virtual string UUID
		{
			get => GetType().GUID.ToString();
		}
		#endregion
		#endregion

		#region IPresenceStatusStore

		#region Properties

		/// <summary>
		/// Return notable items found in the store.
		/// </summary>
		public virtual List<StatusData> StatusStore
		{
			// A new empty list is built on every read, so items added to the returned list are not
			// kept.
			get
			{
				return new List<StatusData>();
			}
		}
		#endregion
		#endregion

	}
}

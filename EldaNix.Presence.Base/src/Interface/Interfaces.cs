using System;
using System.Collections.Generic;
using System.Windows.Forms;

using EldaNix.Diagnostics;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.EventData;
using EldaNix.Presence.Base.Model;
using EldaNix.Storage;

namespace EldaNix.Presence.Base.Interface
{
	/// <summary>
	/// What every extension of the presence host has: an identity and a cleanup.
	/// </summary>
	public interface IExtensionBase : IDisposable
	{
		/// <summary>
		/// The identifier that IsProviderLoaded and IsEndpointLoaded on the server are asked about.
		/// </summary>
		string UUID { get; }
	}

	/// <summary>
	/// A presence provider loaded by a <see cref="IPresenceServer"/>.
	/// </summary>
	public interface IPresenceProvider : IExtensionBase
	{
		string Name { get; }
		void Initialize(IPresenceServer server, ILogManager loggingContext);
		void Unload();
		void RegisterPresenceWatchList(List<StatusData> items);
		void NotifyPresenceStatusChanged(StatusData newStatus);
		void NotifyProviderStatusChanged(ProviderStatus newStatus, string customMessage);
		SettingsDocument ReadSettings();
		bool SaveSettings(SettingsDocument settings);
		/// <summary>
		/// SettingsControl builds an editor for the given document; ValidateSettingsControl checks
		/// that same control, and SettingsControlFinished hands back the edited document through
		/// settings.
		/// </summary>
		Control SettingsControl(ILogManager loggingContext, SettingsDocument settings);
		bool ValidateSettingsControl(Control settingsControl);
		bool SettingsControlFinished(Control settingsControl, out SettingsDocument settings);
	}

	/// <summary>
	/// The host that presence providers report to.
	/// </summary>
	public interface IPresenceServer : IExtensionBase
	{
		bool IsProviderLoaded(string providerUUID);
		bool IsEndpointLoaded(string endpointUUID);
		void PresenceProviderStatusChanged(IPresenceProvider provider, ProviderStatusChangedArg newStatus);
		/// <summary>
		/// Unlike the same-named provider methods, these take the sending provider, so one server
		/// can tell several providers apart.
		/// </summary>
		void RegisterPresenceWatchList(IPresenceProvider sender, List<StatusData> items);
		void NotifyPresenceStatusChanged(IPresenceProvider sender, StatusData newStatus);
		void NotifyCalendarItemRequest(ICalendarItemsRequest request);
		void NotifyCalendarItemResponse(IPresenceProvider sender, ICalendarItemsResponse response);
		/// <summary>
		/// Settings are read and saved for the sending extension; SaveSettings returns whether
		/// saving worked.
		/// </summary>
		SettingsDocument ReadSettings(IExtensionBase sender);
		bool SaveSettings(IExtensionBase sender, SettingsDocument settings);
		event EventHandler<ProviderStatusChangedArg> OnProviderStatusChanged;
		event EventHandler<StatusDataChangedArg> OnPresenceStatusChanged;
		event EventHandler<CalendarItemRequestArg> OnCalendarItemRequest;
		event EventHandler<CalendarItemResponseArg> OnCalendarItemResponse;
	}

	public interface IPresenceStatusStore
	{
		List<StatusData> StatusStore { get; }
	}

	public interface ICalendarItemBase
	{
		string Subject { get; }
		string Location { get; }
		DateTime StartTime { get; }
		DateTime EndTime { get; }
		ItemSensitivity Sensitivity { get; }
		ItemLegacyFreeBusyStatus LegacyFreeBusyType { get; }
	}

	public interface ICalendarItemsRequest
	{
		bool IsValid();
	}

	public interface ICalendarItemsResponse
	{
		bool Success { get; }
		string Response { get; }
		/// <summary>
		/// Request is the concrete CalendarItemsRequest type, not ICalendarItemsRequest.
		/// </summary>
		CalendarItemsRequest Request { get; }
		List<CalendarItem> CalendarItems { get; }
	}

	public interface IEndpointPingRequest
	{
		string ClientIdentifier { get; }
	}

	public interface IEndpointPingResponse
	{
		IEndpointPingRequest Request { get; }
		bool Success { get; }
		string Response { get; }
		string EndPointVersion { get; }
	}
}

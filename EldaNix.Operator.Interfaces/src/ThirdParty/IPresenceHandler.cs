using System;
using System.Collections.Generic;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;

namespace EldaNix.Operator.Interfaces.ThirdParty
{
    /// <summary>
    /// The plugin that shows presence (the busy lamp field). The console passes it what the
    /// feature set's IPresenceProvider supports and every presence change.
    /// </summary>
    public interface IPresenceHandler : IEldaNixPlugin
    {
        StatusType SupportedDeviceTypes { set; }
        List<DeviceInfo> DeviceInformation { set; }
        bool BLFEnabled { set; }
        bool PresenceServerLicensed { set; }
        event EventHandler<Int32EventArgs> WidthChanged;
        void OnPresenceData(StatusData[] presenceData);
        List<StatusData> GetPresenceData(List<string> identifiers);
        void OnPCXExportBLFControlData(BLFControlData blfData);
        void OnPCXExportDevices(StatusBLFData[] devices);
        void OnProviderCommError(ProviderType providerType, bool errorActive);
    }

    /// <summary>
    /// A source of presence: the feature set, or a plugin. The console asks it to monitor devices,
    /// to set a device's state and to post a snapshot of devices.
    /// </summary>
    public interface IPresenceProvider
    {
        void OnStartMonitor(StatusData[] deviceInfo);
        void OnStopMonitor(StatusData[] deviceInfo);
        void OnSetDeviceState(StatusData deviceInfo, DeviceActions action, bool resetState, string extraInfo);
        void SnapshotDevice(StatusData[] devices);
        StatusType SupportedDeviceTypes { get; }
        List<DeviceInfo> DeviceInformation { get; }
    }
}

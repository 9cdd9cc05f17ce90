using System;
using System.Drawing;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.Interfaces.ThirdParty
{
    /// <summary>
    /// What the feature engine loads from a *.plugin file: its first public, non-abstract type
    /// that implements this interface, created with its parameterless constructor. The engine
    /// sorts the loaded plugins by LoadPriority, lowest first.
    /// </summary>
    public interface IEldaNixPluginBase : IDisposable
    {
        string UniqueUUID { get; }
        /// <summary>
        /// When true the console drops the plugin unless the licence lists its id, name and version.
        /// </summary>
        bool RequireLicenseFromLicenseEngine { get; }
        string Name { get; }
        string Description { get; }
        Image ImageSmall { get; }
        Image ImageLarge { get; }
        Uri ExternalURL { get; }
        string Version { get; }
        LoadedFeatures Feature { get; }
        Dependency[] Dependencies { get; }
        int LoadPriority { get; }
    }

    /// <summary>
    /// A plugin the console drives like a feature set: Initialize, the settings exchange and Unload.
    /// </summary>
    public interface IEldaNixPlugin : IEldaNixPluginBase, IEldaNixBase
    {
    }

    /// <summary>
    /// A plugin that is part of the console itself; the dialogs that list extensions hide it.
    /// </summary>
    public interface IEldaNixSystemPlugin : IEldaNixPlugin
    {
    }

    /// <summary>
    /// A plugin that serves a directory; the console asks it where that directory is invoked from.
    /// </summary>
    public interface IEldaNixDirectoryPlugin : IEldaNixPlugin
    {
        string GetDirectoryInvocationAddress();
    }

    /// <summary>
    /// A plugin that drives a phone keyboard. The console tells it the UDP port to report key
    /// presses to and sets the key lamps through SetKeyboardLedState.
    /// </summary>
    public interface IEldaNixKeyboardPlugin : IEldaNixPlugin
    {
        int CallBackUdpPort { get; set; }
        void SetKeyboardLedState(int key, int state);
    }
}

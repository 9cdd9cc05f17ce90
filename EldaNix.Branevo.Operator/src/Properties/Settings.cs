using System.Configuration;

namespace EldaNix.Branevo.Operator.Properties
{
    /// <summary>Application settings of the program (from its .config).</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so settings access from several threads is serialized.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool MultiInstance => (bool)this["MultiInstance"];
    }
}

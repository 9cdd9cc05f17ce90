namespace EldaNix.Integration.ICS.OT.Settings
{
    /// <summary>
    /// The settings as the settings pages edit and store them.
    /// </summary>
    public interface IMutableIcsSettings : IIcsSettings
    {
        new string LocatorHostname { get; set; }
        new bool LocatorUseHttps { get; set; }
        new string AdminUsername { get; set; }
        new string AdminPassword { get; set; }
        new int NotificationPort { get; set; }
        new string NotificationPublicUrl { get; set; }
        new bool UseHttpsForNotification { get; set; }
    }
}

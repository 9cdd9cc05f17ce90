namespace EldaNix.Operator.Interfaces.Enums
{
    /// <summary>
    /// The feature kinds used by HasFeature and RegisterFeatureControl. Values count up implicitly,
    /// so append new members at the end.
    /// </summary>
    public enum LoadedFeatures
    {
        None = 0,
        Callhandling,
        TellusPAM,
        PresenceBLF,
        Plugin,
        NameNumberProvider,
        PresenceProvider,
        Custom,
        StatisticsProvider,
        ContactCenterPlugin,
    }
}

namespace BRAVOTEC.Rainbow
{
    #region Using Directives

    using EldaNix.Operator.Interfaces.Enums;
    using System;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// The machine's Rainbow settings: the chosen system (predefined or custom), the proxy and the
    /// mapping of Rainbow attributes onto directory fields.
    /// </summary>
    public interface ISystemSettings : ICloneable
    {
        SystemInfo SelectedSystem { get; set; }

        List<SystemInfo> Systems { get; }

        string ProxyUrl { get; set; }

        string ProxyUser { get; set; }

        string ProxyPassword { get; set; }

        Dictionary<WellKnownSearchType, string> AttributeMappings { get; set; }

        void LoadSystem(int index);
    }
}

namespace EldaNix.SystemInfo
{
    /// <summary>
    /// Provides detailed information about the operating system.
    /// </summary>
    public class OsInfo
    {
        /// <summary>
        /// Gets or sets the product name of the operating system.
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the release ID of the operating system (e.g., "1809", "2009").
        /// </summary>
        public string ReleaseId { get; set; }

        /// <summary>
        /// Gets or sets the current build number of the operating system.
        /// </summary>
        public string CurrentBuild { get; set; }

        /// <summary>
        /// Gets or sets the current version of the operating system.
        /// </summary>
        public string CurrentVersion { get; set; }

        /// <summary>
        /// Gets or sets the current build number from the registry.
        /// </summary>
        public string CurrentBuildNumber { get; set; }

        /// <summary>
        /// Gets a new instance of OsInfo read from the registry each time it is accessed.
        /// </summary>
        public static OsInfo OperatingSystemInfo => GetOperatingSystemInformation();
        
        /// <summary>
        /// Initializes a new instance of the <see cref="OsInfo"/> class.
        /// </summary>
        public OsInfo()
        {
            // Every property starts as an empty string so ToString and callers never meet null,
            // even when the registry read fails.
            ProductName = string.Empty;
            ReleaseId = string.Empty;
            CurrentBuild = string.Empty;
            CurrentVersion = string.Empty;
            CurrentBuildNumber = string.Empty;
        }

        /// <summary>
        /// Returns a string that represents the OS information, including product name and version details.
        /// </summary>
        /// <returns>A formatted string containing OS information.</returns>
        public override string ToString()
        {
            // ReleaseId is preferred when present; an empty one falls back to CurrentVersion, so
            // the shown version can come from either value.
            string versionInfo = !string.IsNullOrEmpty(ReleaseId) ? ReleaseId : CurrentVersion;

            // A build that is empty or not a whole number skips the rename; e.g. "22621" parses
            // and is at least 22000, so "Windows 10 Pro" becomes "Windows 11 Pro".
            if (long.TryParse(CurrentBuild, out long buildNumber) && buildNumber >= 22000)
            {
                // This rewrites the stored ProductName, so each call to ToString acts on the
                // already changed name; every "10" in the name is replaced, not just the version
                // word.
                ProductName = ProductName.Replace("10", "11");
            }

            return $"{ProductName}, version {versionInfo} (OS Build {CurrentBuild})";
        }

        /// <summary>
        /// Retrieves operating system information from the registry.
        /// </summary>
        /// <returns>An <see cref="OsInfo"/> instance populated with OS details.</returns>
        private static OsInfo GetOperatingSystemInformation()
        {
            try
            {
                using (Microsoft.Win32.RegistryKey rk =
                       Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                           "Software\\Microsoft\\Windows NT\\CurrentVersion"))
                {
                    // A missing key yields empty details rather than an exception.
                    if (rk == null)
                        return new OsInfo();

                    // Each value that is absent becomes an empty string, so a partly filled key
                    // still gives a complete object.
                    return new OsInfo
                    {
                        ProductName = rk.GetValue("ProductName")?.ToString() ?? string.Empty,
                        ReleaseId = rk.GetValue("ReleaseId")?.ToString() ?? string.Empty,
                        CurrentBuild = rk.GetValue("CurrentBuild")?.ToString() ?? string.Empty,
                        CurrentVersion = rk.GetValue("CurrentVersion")?.ToString() ?? string.Empty,
                        CurrentBuildNumber = rk.GetValue("CurrentBuildNumber")?.ToString() ?? string.Empty
                    };
                }
            }
            catch
            {
                // Any failure while opening or reading the key, such as denied access, also
                // returns empty details.
                return new OsInfo();
            }
        }
    }
}

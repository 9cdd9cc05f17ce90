using EldaNix.SystemInfo;
using Xunit;

namespace EldaNix.Tests
{
    public class SystemInfoTests
    {
        // As the main window logs it at start: read from this machine's registry (Mono's has no
        // Windows keys, so the details are empty but present).
        [Fact]
        public void OsInfoDescribesThisMachine()
        {
            OsInfo info = OsInfo.OperatingSystemInfo;
            Assert.NotNull(info.ProductName);
            Assert.NotNull(info.CurrentBuildNumber);
            Assert.Matches(@"^.*, version .* \(OS Build .*\)$", info.ToString());
        }

        // Build 22000 and later is Windows 11, though the registry still says 10; ReleaseId before
        // CurrentVersion.
        [Fact]
        public void OsInfoNamesWindows11FromBuild()
        {
            var win11 = new OsInfo { ProductName = "Windows 10 Pro", CurrentVersion = "6.3", CurrentBuild = "22631" };
            Assert.Equal("Windows 11 Pro, version 6.3 (OS Build 22631)", win11.ToString());
            var win10 = new OsInfo { ProductName = "Windows 10 Pro", ReleaseId = "2009", CurrentVersion = "6.3", CurrentBuild = "19045" };
            Assert.Equal("Windows 10 Pro, version 2009 (OS Build 19045)", win10.ToString());
        }
    }
}

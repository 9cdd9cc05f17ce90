using System;
using System.ComponentModel;
using Lormevan.OXE.Culture;
using Xunit;

namespace EldaNix.Tests
{
    public class LormevanOXECultureTests
    {
        [Fact]
        public void CultureClassesGiveTheTextsTheFeatureReads()
        {
            // OXELib keeps one manager per culture class and builds most keys from a prefix and an enum name.
            var pairs = new (Type, string)[]
            {
                (typeof(General), "MainMenu.SignOn"), (typeof(CallHandling), "Abca.T_C_CAUSE.E_C_ABC_BAD_IE"),
                (typeof(CallFunctions), "Abca.T_SBC_FI_FUNCTION.E_FI_ABBRV_NUM"), (typeof(OperatorKeys), "Abca.T_KF_KEY_FUNCT.E_KF_HANDS_FREE"),
                (typeof(StatusImages), "StatusImages.ImageMute"), (typeof(Settings), "Settings.Connection.Devices"),
                (typeof(Lormevan.OXE.Culture.Presence), "PresenceState.Busy"),
            };
            // The key is the assertion message, so a failure names the missing text.
            foreach (var (type, key) in pairs)
                Assert.False(string.IsNullOrEmpty(new ComponentResourceManager(type).GetString(key)), key);

            Assert.Equal("OK", General.Button_OK);
            // Holds only if the format string uses the second placeholder.
            Assert.Contains("7.1", string.Format(General.OXE_VersionConflict, "7.0", "7.1"));
        }
    }
}

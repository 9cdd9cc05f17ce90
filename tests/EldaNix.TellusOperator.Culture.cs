using System;
using System.ComponentModel;
using System.Windows.Forms;
using Culture = EldaNix.TellusOperator.Culture;
using Xunit;

namespace EldaNix.Tests
{
    public class EldaNixTellusOperatorCultureTests
    {
        [Fact]
        public void CultureClassesGiveTheTextsTheProgramReads()
        {
            // As the main window, its dialogs and the settings pages ask for them: by the culture type's name.
            var pairs = new (Type, string)[]
            {
                (typeof(Culture.GlobalMessages), "LogLevels.Verbose"), (typeof(Culture.Dialogs.AuditDlg), "Header.TimeStamp"),
                (typeof(Culture.Dialogs.MachineSettings), "tabGeneral.Text"), (typeof(Culture.Dialogs.UserSettings), "chkEnableBlf.Text"),
                (typeof(Culture.Dialogs.AboutAppDlg), "Version"), (typeof(Culture.Dialogs.PluginsDlg), "btnDisable.EnableExtension.Text"),
                (typeof(Culture.ContactCard.ContactCard), "WellKnownSearchType.Firstname"),
            };
            // Every key must exist and be non-empty for its culture type. The key is the failure
            // message, so a failing run names it.
            foreach (var (type, key) in pairs)
                Assert.False(string.IsNullOrEmpty(new ComponentResourceManager(type).GetString(key)), key);

            var item = new ToolStripMenuItem();
            // ApplyResources sets the item's properties from the entries prefixed with this name,
            // such as its Text.
            new ComponentResourceManager(typeof(Culture.MainForm.MainMenu)).ApplyResources(item, "miSettingsThemes");
            Assert.Equal("Themes", item.Text);
            var settings = new ComponentResourceManager(typeof(Culture.Dialogs.SettingsDialog));
            // The text holds a {0} placeholder that takes the user name.
            Assert.Equal("User - bob", string.Format(settings.GetString("General.NodeUser.Text"), "bob"));
            // This text comes from a static property, not a lookup by key.
            Assert.Equal("OK", Culture.ContactCard.ContactCard.Button_OK);
        }
    }
}

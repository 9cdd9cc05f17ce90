using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Objects;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.Statistics;
using Xunit;

namespace EldaNix.Tests
{
    public class StatisticsTests : IDisposable
    {
        // The console as the plugin sees it: every IOperatorEngine member answers its default.
        private class Engine : RealProxy
        {
            public Engine() : base(typeof(IOperatorEngine)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var type = ((MethodInfo)call.MethodBase).ReturnType;
                // Value-type returns get a default instance because a null could not be unboxed by
                // the caller; void and reference types get null.
                var result = type != typeof(void) && type.IsValueType ? Activator.CreateInstance(type) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so each gets its own GUID folder and Dispose
        /// deletes only that test's files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "stats-" + Guid.NewGuid().ToString("N"));
        private readonly Form _owner = new Form();

        public void Dispose()
        {
            _owner.Dispose();
            // SettingsPageSavesAndReadsBack never creates the folder; DirectoryNotFoundException
            // derives from IOException, so that case is swallowed here along with a file still
            // held open.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        // As the console starts a plugin: Initialize, then its saved user settings.
        private StatisticsCollector Start(Operator.Interfaces.Storage.SettingsDocument settings)
        {
            var plugin = new StatisticsCollector();
            Assert.True(plugin.Initialize(RunningMode.Operator, _owner, (IOperatorEngine)new Engine().GetTransparentProxy()));
            plugin.OnApplicationFinishedLoading();
            plugin.OnReceiveUserSettings(settings);
            return plugin;
        }

        private string OldFile(string name, int days)
        {
            var file = Path.Combine(_dir, name);
            File.WriteAllText(file, "old");
            // The age is set through the last-write time, which the purge measures against
            // PurgeDays.
            File.SetLastWriteTime(file, DateTime.Now.AddDays(-days));
            return file;
        }

        private static T Find<T>(Control control, string name) where T : Control => (T)control.Controls.Find(name, true).Single();

        [Fact]
        public void StatisticsAreWrittenToTheChosenFolderAndOldFilesPurged()
        {
            Directory.CreateDirectory(_dir);
            // The 2000 dates in the names do not decide anything; the write time does. At
            // PurgeDays 30, the 40-day file is purged and the 10-day file stays. notes.txt stays
            // despite its age because its name is not a Statistics_ file.
            var old = OldFile("Statistics_20000101.txt", 40);
            var recent = OldFile("Statistics_20000102.txt", 10);
            var foreign = OldFile("notes.txt", 40);
            IStatisticsCollector plugin = Start(UserSettings.CreateSettingsDocument("x", new UserSettings { FilePath = _dir, PurgeDays = 30 }));

            // As the feature set posts them, through the console's AddStatistics.
            var signOn = new OXEMaintenanceStatistics("4000") { MaintenanceType = OXEMaintenanceStatistics.OXEMaintenanceType.SignedOn };
            var call = new OXECallStatistics("4000") { CallId = "42", CalledDevice = "2001" };
            plugin.CollectStatistics(signOn);
            plugin.CollectStatistics(call);

            var today = Path.Combine(_dir, "Statistics_" + DateTime.Today.ToString("yyyyMMdd") + ".txt");
            // Each statistic becomes its ToString plus a newline, appended in posting order to the
            // file named after today's date.
            Assert.Equal(signOn + Environment.NewLine + call + Environment.NewLine, File.ReadAllText(today));
            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
            Assert.True(File.Exists(foreign));

            // Fewer purge days from the settings page apply at the next statistic.
            var page = (Operator.Statistics.Controls.SettingsControl)(plugin.GetSettingsControls(out var pages) ? pages.Single().Control : null);
            // Assigning UserSettings on the page stands in for an edit. The plugin sees the new
            // value once the pages are handed back through OnSettingsControlsChanged.
            page.UserSettings = new UserSettings { FilePath = _dir, PurgeDays = 5 };
            plugin.OnSettingsControlsChanged(pages);
            plugin.CollectStatistics(signOn);
            // With PurgeDays down to 5, the 10-day file goes now, while today's file survives.
            Assert.False(File.Exists(recent));
            Assert.True(File.Exists(today));
        }

        [Fact]
        public void SettingsPageSavesAndReadsBack()
        {
            var plugin = Start(UserSettings.CreateSettingsDocument("x", new UserSettings { FilePath = _dir, PurgeDays = 7 }));

            Assert.True(plugin.GetSettingsControls(out var pages));
            var info = pages.Single();
            Assert.Equal(SettingsScope.User, info.Scope);
            Assert.Equal(plugin.UniqueUUID, info.Uid);
            var page = info.Control;
            Assert.Equal(_dir, Find<Label>(page, "labelPath").Text);
            Assert.Equal("Purge days", Find<Label>(page, "labelPurge").Text);
            var days = Find<NumericUpDown>(page, "numericUpDownPurgeDays");
            Assert.Equal(7, days.Value);

            // The user sets 3 days in the settings dialog.
            _owner.Controls.Add(page);
            // Showing the form and pumping messages creates the window handles and gives the
            // NumericUpDown focus before its value changes, as during a user edit.
            _owner.Show();
            days.Focus();
            Application.DoEvents();
            days.Value = 3;
            Assert.True(page.HasChanges);

            // As the console saves a changed page: hand it back, validate, ask for the document.
            plugin.OnSettingsControlsChanged(pages);
            Assert.True(plugin.ValidateSettings());
            var saved = plugin.OnRequestUserSettings(false);
            Assert.Equal(plugin.SettingsDocumentName, saved.Name);

            // A second plugin started from the saved document shows the round trip: the path and
            // the 3 days come back.
            var again = Start(saved);
            again.GetSettingsControls(out var pagesAgain);
            var pageAgain = pagesAgain.Single().Control;
            Assert.Equal(_dir, Find<Label>(pageAgain, "labelPath").Text);
            Assert.Equal(3, Find<NumericUpDown>(pageAgain, "numericUpDownPurgeDays").Value);
        }
    }
}

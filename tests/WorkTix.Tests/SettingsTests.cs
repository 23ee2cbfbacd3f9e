/*
 * Checks how Settings and Project save to and load from the data folder. Each test writes through
 * one object, then builds a fresh one that reads the files back. The tests cover first-run
 * defaults and backups, a project id that is not a GUID, a settings file of another version, and a
 * project file's entries and totals. A project file of another version is refused with a
 * FormatException.
 */
using System;
using System.IO;
using System.Linq;
using WorkTix.Common;
using WorkTix.Model;
using Xunit;

namespace WorkTix.Tests
{
    public class SettingsTests : TestBase
    {
        [Fact]
        public void FirstRunWritesDefaultsThatTheNextStartReadsBack()
        {
            // On a first run the settings file is written at once, and it lists Meeting among its
            // activities.
            Settings settings = new Settings();
            Assert.True(File.Exists(SettingsFile));
            Assert.Contains("Meeting", settings.Activities);

            settings.LastBillableRate = 42.5m;
            settings.DisplayTimeRounded = false;
            settings.AddActivity("Coding");
            settings.AddProject(new Project(Guid.NewGuid(), "Alpha"));

            Settings reloaded = new Settings();
            Assert.Equal(42.5m, reloaded.LastBillableRate);
            Assert.False(reloaded.DisplayTimeRounded);
            Assert.Contains("Coding", reloaded.Activities);
            Assert.Equal("Alpha", reloaded.Projects.Single().Name);
            // The creation time reads back within one second of the one first written.
            Assert.True(Math.Abs((reloaded.SettingsFileCreated - settings.SettingsFileCreated).TotalSeconds) < 1);
            // Once these later saves have run, a .bak copy sits beside both the settings file and
            // the project file.
            Assert.True(File.Exists(SettingsFile + ".bak"));
            Assert.True(File.Exists(GenericMethods.GetProjectFilePathInCatalog(reloaded.Projects[0].Id) + ".bak"));

            // An id that is no GUID is skipped, and the projects after it still load.
            File.WriteAllText(SettingsFile, File.ReadAllText(SettingsFile).Replace("<ProjectIDs>", "<ProjectIDs><ProjectID>not-a-guid</ProjectID>"));
            Assert.Equal("Alpha", new Settings().Projects.Single().Name);
        }

        [Fact]
        public void SettingsFileOfAnotherVersionLeavesTheDefaults()
        {
            Directory.CreateDirectory(DataFolder);
            // This file holds values, but its version is 2.
            File.WriteAllText(SettingsFile, "<Settings><Version>2</Version><LastBillableRate>5</LastBillableRate><Activities><Activity>X</Activity></Activities></Settings>");

            Settings settings = new Settings();
            // The values of a file with another version are ignored. Even the default activities
            // are missing, and no backup is made.
            Assert.Equal(0m, settings.LastBillableRate);
            Assert.Empty(settings.Activities);
            Assert.False(File.Exists(SettingsFile + ".bak"));
        }

        [Fact]
        public void ProjectFileKeepsItsEntriesAndTotals()
        {
            Project project = new Project(Guid.NewGuid(), "Alpha");
            // A fixed date keeps the query range below exact, with no dependence on today.
            DateTime start = new DateTime(2026, 3, 2, 9, 0, 0);
            project.AddProjectLogEntry(Entry(project, start, 90, 30, "Meeting", 60m, BILLABLE_RATE_TYPE.PerHour, "agenda", 5));
            project.AddProjectLogEntry(Entry(project, start.AddHours(3), 30, 0, "Travel Time", 25m, BILLABLE_RATE_TYPE.PerLogEntry));
            project.AddProjectLogEntry(Entry(project, start.AddHours(4), 20, 0, "Reading", 0m, BILLABLE_RATE_TYPE.PerHour));
            project.SaveProject();

            Project loaded = new Project(GenericMethods.GetProjectFilePathInCatalog(project.Id));
            Assert.Equal("Alpha", loaded.Name);
            Assert.Equal(PROJECT_STATUS.Active, loaded.Status);
            // The total time is 90 + 30 + 20 = 140 minutes, taken from each entry's start to its
            // end. Of that, 30 minutes were paused.
            Assert.Equal(TimeSpan.FromMinutes(140), loaded.TotalProjectTime);
            Assert.Equal(TimeSpan.FromMinutes(30), loaded.TotalProjectTimePaused);
            Assert.Equal(TimeSpan.FromMinutes(90), loaded.TotalBillableProjectTime);
            // The amount is 60 per hour for Meeting's one active hour plus 25 once for Travel
            // Time, which makes 85. Only Meeting earns points.
            Assert.Equal(85m, loaded.TotalBillableAmount);
            Assert.Equal(5m, loaded.TotalProjectProductivityPoints);
            // Reading is the latest entry, so it is the last logged activity.
            Assert.Equal("Reading", loaded.LastLoggedActivity);

            // The range runs from one minute before the first start to a day later, so all three
            // entries fall inside it.
            var entries = loaded.GetLogEntries(start.AddMinutes(-1), start.AddDays(1));
            Assert.Equal(new[] { "Meeting", "Travel Time", "Reading" }, entries.Select(i => i.activity));
            Assert.Equal(TimeSpan.FromMinutes(30), entries[0].pauseIncluded);
            Assert.Equal("agenda", entries[0].notes);
            Assert.Equal(BILLABLE_RATE_TYPE.PerLogEntry, entries[1].billableRateType);
            // Each loaded entry refers back to the project object that loaded it.
            Assert.Same(loaded, entries[0].project);

            // A file of another version is refused, so no project of defaults is saved over it.
            string path = GenericMethods.GetProjectFilePathInCatalog(project.Id);
            File.WriteAllText(path, File.ReadAllText(path).Replace("<Version>1</Version>", "<Version>2</Version>"));
            Assert.Throws<FormatException>(() => new Project(path));
        }
    }
}

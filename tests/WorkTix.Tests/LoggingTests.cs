/*
 * Runs one log through LogController from start to stop and checks how its paused and active times
 * are split. It then reloads the settings from disk to check that the entry and the last-used
 * project, rate and activity were all saved.
 */
using System;
using System.Linq;
using System.Threading;
using WorkTix.Common;
using WorkTix.Controller;
using WorkTix.Model;
using Xunit;

namespace WorkTix.Tests
{
    public class LoggingTests : TestBase
    {
        [Fact]
        public void StoppedLogIsAddedToTheProjectWithItsPausesAndSaved()
        {
            Settings settings = new Settings();
            Project project = new Project(Guid.NewGuid(), "Alpha");
            settings.AddProject(project);
            LogController logController = new LogController(settings);

            // The log is paused straight after it starts. It then runs about 1.1 s between resume
            // and the second pause, and stops while still paused.
            logController.StartLog(project, "Meeting", 60m, BILLABLE_RATE_TYPE.PerHour);
            logController.PauseLog();
            Thread.Sleep(1100);
            logController.ResumeLog();
            Thread.Sleep(1100);
            logController.PauseLog();
            Thread.Sleep(1100);
            // Stopping while paused still counts the last pause. That gives two pauses of about
            // 1.1 s each, about 2.2 s in all.
            ProjectLogEntry entry = logController.StopLog("agenda", 3);

            Assert.False(logController.IsLogging);
            // The upper bounds leave room for the delay that thread scheduling adds to each Sleep.
            Assert.InRange(entry.pauseIncluded.TotalSeconds, 2.2, 3);
            Assert.InRange(GenericMethods.GetActiveTime(entry).TotalSeconds, 1.1, 1.9);

            // A new Settings object loads the project and its entry back from the files that
            // StopLog wrote.
            Settings reloaded = new Settings();
            ProjectLogEntry saved = reloaded.Projects.Single().GetLogEntries(DateTime.MinValue, DateTime.MaxValue).Single();
            Assert.Equal("Meeting", saved.activity);
            Assert.Equal(60m, saved.billableRate);
            Assert.Equal("agenda", saved.notes);
            Assert.Equal(3m, saved.productivityPoints);
            Assert.Equal(WINDOWS_CAPTION_LOG.Complete, saved.windowCaptionLogType);
            Assert.Equal("Alpha", reloaded.LastProjectName);
            Assert.Equal(60m, reloaded.LastBillableRate);
            Assert.Equal("Meeting", reloaded.Projects.Single().LastLoggedActivity);
        }
    }
}

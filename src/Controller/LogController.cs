/*
 * Holds one running time log in memory and turns it into a ProjectLogEntry when stopped. StartLog
 * must come first: PauseLog and ResumeLog do nothing unless logging, and StopLog returns null
 * without it. Finished pauses add up in pauseIncluded, and pausedAt marks the start of the current
 * pause. ActiveTime and the stopped entry therefore both come to end minus start minus pauses.
 * Stopping also stores the project name and rate in settings as the last ones used.
 */
using System;
using System.Collections.Generic;

using WorkTix.Common;
using WorkTix.Model;

namespace WorkTix.Controller
{
    /// <summary>
    /// Logs time for one project at a time: start, pause, resume and stop. Stopping adds the entry
    /// to its project and saves it.
    /// </summary>
    public class LogController
    {
        Settings settings;

        Project project;
        string activity;
        decimal billableRate;
        BILLABLE_RATE_TYPE billableRateType;

        DateTime start;
        DateTime pausedAt;
        /// <summary>
        /// Sum of finished pauses only; ResumeLog adds a pause in progress when it ends.
        /// </summary>
        TimeSpan pauseIncluded;

        bool logging = false;
        bool paused = false;

        public LogController(Settings settings)
        {
            this.settings = settings;
        }

        public bool IsLogging
        {
            get { return logging; }
        }

        public bool IsPaused
        {
            get { return paused; }
        }

        /// <summary>
        /// The time logged so far, without the paused time.
        /// </summary>
        public TimeSpan ActiveTime
        {
            get
            {
                if (!logging)
                    return TimeSpan.Zero;
                // While paused, the clock freezes at pausedAt: start at 9:00 with 10 minutes of
                // earlier pauses and a pause begun at 9:40 gives 0:30, however long that pause
                // lasts.
                return (paused ? pausedAt : DateTime.Now) - start - pauseIncluded;
            }
        }

        public void StartLog(Project project, string activity, decimal billableRate, BILLABLE_RATE_TYPE billableRateType)
        {
            DebugLog.Log(LOG_LEVEL.DEBUG, this, "StartLog", "project=" + project.Name + " activity=" + activity);

            this.project = project;
            this.activity = activity;
            this.billableRate = billableRate;
            this.billableRateType = billableRateType;
            // Every field is reset here, so a second StartLog replaces a running log without
            // producing an entry; the main window disables Start while logging.
            start = DateTime.Now;
            pauseIncluded = TimeSpan.Zero;
            paused = false;
            logging = true;
        }

        public void PauseLog()
        {
            if (logging && !paused)
            {
                pausedAt = DateTime.Now;
                paused = true;
            }
        }

        public void ResumeLog()
        {
            if (logging && paused)
            {
                pauseIncluded += DateTime.Now - pausedAt;
                paused = false;
            }
        }

        /// <summary>
        /// Ends the log; a pause still running counts as paused time up to now.
        /// </summary>
        public ProjectLogEntry StopLog(string notes, decimal productivityPoints)
        {
            if (!logging)
                return null;

            // ResumeLog only acts while logging is true, so it has to run before the flag is
            // cleared, or an open pause would be missing from pauseIncluded.
            ResumeLog();
            logging = false;

            // The caption log type is read from settings at stop time, not at start, and the
            // caption list begins empty.
            ProjectLogEntry ple = new ProjectLogEntry()
            {
                project = project,
                start = start,
                to = DateTime.Now,
                pauseIncluded = pauseIncluded,
                activity = activity,
                billableRate = billableRate,
                billableRateType = billableRateType,
                notes = notes,
                productivityPoints = productivityPoints,
                windowCaptionLogType = settings.LogWindowCaptions,
                windowCaptions = new List<ProjectLogWindowCaption>()
            };

            // The entry is added before UpdateProject, so the project handed to settings already
            // contains it.
            project.AddProjectLogEntry(ple);
            settings.UpdateProject(project);
            settings.LastProjectName = project.Name;
            settings.LastBillableRate = billableRate;

            DebugLog.Log(LOG_LEVEL.DEBUG, this, "StopLog", "project=" + project.Name + " activeTime=" + GenericMethods.GetActiveTime(ple));
            return ple;
        }
    }
}

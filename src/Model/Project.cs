/*
 * Holds one project's settings, running totals and time log entries, read from and written back to
 * one XML file per project. The file constructor reads only the header values and leaves the entry
 * list unloaded. loadProjectEntries then parses the Logs section on the first call from
 * GetLogEntries, AddProjectLogEntry, RemoveLogEntry, SaveProject or GetProjectXML. The GUID
 * constructor starts an empty project that already counts as loaded. Totals are kept up to date by
 * adding and removing entries, not recomputed from the logs, and GetProjectXML writes them back
 * under the same element names the readers expect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using WorkTix.Common;

namespace WorkTix.Model
{
    /// <summary>
    /// The Project Object.
    /// </summary>
    public class Project
    {
        private Guid id;
        private string name;

        /// <summary>
        /// Saved as whole seconds after Settings.OFFSET_DATETIME, so any sub-second part is lost on
        /// a save and reload.
        /// </summary>
        private DateTime created;

        private PROJECT_STATUS status;

        private string lastActivity;
        private decimal lastBillableRate;
        private BILLABLE_RATE_TYPE lastBillableRateType;

        /// <summary>
        /// Null for a project read from file until loadProjectEntries has run.
        /// </summary>
        private List<ProjectLogEntry> logs;
        /// <summary>
        /// Sum of each entry's span from start to to, pauses included; the paused seconds are
        /// summed separately in totalSecondsPaused.
        /// </summary>
        private int totalSeconds;
        private int totalSecondsPaused;
        /// <summary>
        /// Only entries with a billable rate above zero add to this and to totalBillableAmount.
        /// </summary>
        private int totalSecondsBillable;
        private decimal totalBillableAmount;
        private decimal totalProductivityPoints;

        /// <summary>
        /// Used both for the lazy entry load and as the save target; changing Id does not change
        /// it.
        /// </summary>
        private string projectFilePath;
        /// <summary>
        /// True once logs holds the file's entries or the project was created new; SaveProject
        /// writes only while this is true.
        /// </summary>
        private bool entriesLoaded;

        /// <summary>
        /// Returns whether the entries are in memory. Any exception, such as a missing child
        /// element whose .Value throws or a number that fails to parse, is logged; logs is reset to
        /// an empty list and entriesLoaded stays false, so the next call tries the file again and
        /// SaveProject does not write.
        /// </summary>
        private bool loadProjectEntries()
        {
            try
            {
                if (!entriesLoaded)
                {
                    // Reads the whole file again, but only its Logs section is used here.
                    XDocument doc = XDocument.Load(projectFilePath);
                    // A file without a Logs element gives an empty list and still counts as
                    // loaded.
                    if (doc.Root.Element("Logs") != null)
                    {
                        // Start and To hold seconds after Settings.OFFSET_DATETIME, so a Start of
                        // "3600" becomes one hour after that offset. PauseIncluded and the two
                        // enum values go through int.Parse without Format.DefaultFormatProvider,
                        // and the enum casts accept any integer.
                        logs = (from log in doc.Root.Element("Logs").Descendants("Log") select new ProjectLogEntry()
                            {
                                // Each entry points back to the project that loaded it.
                                project = this,
                                start = Settings.OFFSET_DATETIME.AddSeconds(double.Parse(log.Element("Start").Value, Format.DefaultFormatProvider)),
                                to = Settings.OFFSET_DATETIME.AddSeconds(double.Parse(log.Element("To").Value, Format.DefaultFormatProvider)),
                                pauseIncluded = new TimeSpan(0, 0, int.Parse(log.Element("PauseIncluded").Value)),
                                productivityPoints = decimal.Parse(log.Element("ProductivityPoints").Value, Format.DefaultFormatProvider),
                                activity = log.Element("Activity").Value,
                                billableRate = decimal.Parse(log.Element("BillableRate").Value, Format.DefaultFormatProvider),
                                billableRateType = (BILLABLE_RATE_TYPE)int.Parse(log.Element("BillableRateType").Value),
                                notes = log.Element("Notes").Value,
                                windowCaptionLogType = (WINDOWS_CAPTION_LOG)int.Parse(log.Element("WindowCaptionLogType").Value),
                                windowCaptions = (from wincap in log.Element("WindowCaptions").Descendants("WindowCaption") select new ProjectLogWindowCaption()
                                    {
                                        // Duration is written with the "0" format, so a value of
                                        // 12.6 is saved as "13".
                                        caption = wincap.Element("Caption").Value,
                                        duration = double.Parse(wincap.Element("Duration").Value, Format.DefaultFormatProvider)
                                    }).ToList<ProjectLogWindowCaption>()
                            }).ToList<ProjectLogEntry>();
                    }
                    else
                        logs = new List<ProjectLogEntry>();

                    // Set only after ToList has run the whole query inside the try, so a parse
                    // failure leaves the flag false.
                    entriesLoaded = true;
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log(LOG_LEVEL.FATAL, this, "loadProjectEntries", "Error loading project logentries. e=" + ex.ToString());
                logs = new List<ProjectLogEntry>();
                entriesLoaded = false;
            }
            return entriesLoaded;
        }

        /// <summary>
        /// Initializes a new Project Object.
        /// </summary>
        /// <param name="projectFilePath">Location of the Project File in the File System.</param>
        public Project(string projectFilePath)
        {
            // XDocument.Load throws for a missing or malformed file before any field is set, and
            // nothing here catches it.
            XDocument doc = XDocument.Load(projectFilePath);

            this.projectFilePath = projectFilePath;
            entriesLoaded = false;
            // If the version is missing or not 1, the load is logged and fails with a FormatException,
            // so no project of default values can be listed or saved over the file.
            if (doc != null && doc.Root.Element("Version") != null)
            {
                // The version is compared as text with "1", so a value such as "1.0" is rejected.
                if (doc.Root.Element("Version").Value == 1.ToString())
                {
                    // Id gets no fallback; a missing or malformed value throws from Guid.Parse or
                    // .Value.
                    id = Guid.Parse(doc.Root.Element("Id").Value);

                    name = GenericMethods.GetStringFromXML(doc, "Name", "Unnamed Project");
                    // The last argument is the current time as seconds after OFFSET_DATETIME,
                    // passed as the fallback, so a missing Created reads as roughly now.
                    created = Settings.OFFSET_DATETIME.AddSeconds(GenericMethods.GetDoubleFromXML(doc, "Created", 0, double.MaxValue, DateTime.Now.Subtract(Settings.OFFSET_DATETIME).TotalSeconds));
                    // Status is clamped to the smallest and largest defined PROJECT_STATUS values,
                    // with Active as the fallback.
                    status = (PROJECT_STATUS)GenericMethods.GetIntFromXML(doc, "Status", (int)Enum.GetValues(typeof(PROJECT_STATUS)).Cast<PROJECT_STATUS>().Min(),
                                                                                          (int)Enum.GetValues(typeof(PROJECT_STATUS)).Cast<PROJECT_STATUS>().Max(), (int)PROJECT_STATUS.Active);
                    lastActivity = GenericMethods.GetStringFromXML(doc, "LastActivity", "");
                    // The range passed here is 0 to 10000; the two amount totals below use 0 to
                    // 1000000, while GetProjectXML writes them without such a limit.
                    lastBillableRate = GenericMethods.GetDecimalFromXML(doc, "LastBillableRate", 0, 10000M, 0);
                    lastBillableRateType = (BILLABLE_RATE_TYPE)GenericMethods.GetIntFromXML(doc, "LastBillableRateType", (int)Enum.GetValues(typeof(BILLABLE_RATE_TYPE)).Cast<BILLABLE_RATE_TYPE>().Min(),
                                                                                                                          (int)Enum.GetValues(typeof(BILLABLE_RATE_TYPE)).Cast<BILLABLE_RATE_TYPE>().Max(), (int)BILLABLE_RATE_TYPE.PerHour);

                    // The totals are read from the header rather than summed from the entries, so
                    // they match the entries only as far as AddProjectLogEntry and RemoveLogEntry
                    // kept them in step.
                    totalSeconds = GenericMethods.GetIntFromXML(doc, "TotalSeconds", 0, int.MaxValue, 0);
                    totalSecondsPaused = GenericMethods.GetIntFromXML(doc, "TotalSecondsPaused", 0, int.MaxValue, 0);
                    totalSecondsBillable = GenericMethods.GetIntFromXML(doc, "TotalSecondsBillable", 0, int.MaxValue, 0);
                    totalBillableAmount = GenericMethods.GetDecimalFromXML(doc, "TotalBillableAmount", 0, 1000000M, 0);
                    totalProductivityPoints = GenericMethods.GetDecimalFromXML(doc, "TotalProductivityPoints", 0, 1000000M, 0);
                }
                else
                {
                    DebugLog.Log(LOG_LEVEL.FATAL, this, "Project", "Project file is of an incompatible version.");
                    throw new FormatException("Project file is of an incompatible version.");
                }
            }
            else
            {
                DebugLog.Log(LOG_LEVEL.FATAL, this, "Project", "Project file is of an incompatible version.");
                throw new FormatException("Project file is of an incompatible version.");
            }
        }

        /// <summary>
        /// Initializes a new Project Object with an associated ProjectFile.
        /// </summary>
        /// <param name="projectGuid">The GUID of the Project</param>
        /// <param name="projectName">The Name of the Project</param>
        public Project(Guid projectGuid, string projectName)
        {
            // Reads no file and leaves every total at zero.
            this.id = projectGuid;
            this.name = projectName;
            // Local time; only whole seconds survive a save.
            this.created = DateTime.Now;
            this.status = PROJECT_STATUS.Active;

            this.lastActivity = "";
            this.lastBillableRate = 0;
            this.lastBillableRateType = BILLABLE_RATE_TYPE.PerHour;

            this.logs = new List<ProjectLogEntry>();
            this.projectFilePath = GenericMethods.GetProjectFilePathInCatalog(projectGuid);
            // Marked as loaded so that loadProjectEntries does not try to read a file that may not
            // exist yet.
            this.entriesLoaded = true;
        }

        /// <summary>
        /// Gets the Log Entries that lie between two dates, ordered by their start.
        /// </summary>
        /// <param name="fromDate">Entries must start after this date</param>
        /// <param name="toDate">Entries must end before this date</param>
        public List<ProjectLogEntry> GetLogEntries(DateTime fromDate, DateTime toDate)
        {
            // Both comparisons are strict, so an entry that starts exactly at fromDate, ends
            // exactly at toDate or spans either bound is left out. The returned list is new, but
            // its items are the project's own entry objects.
            this.loadProjectEntries();

            return (from log in this.logs
                    where log.start > fromDate
                    where log.to < toDate
                    orderby log.start
                    select log).ToList<ProjectLogEntry>();
        }

        /// <summary>
        /// Removes a Log Entry from the Project.
        /// </summary>
        /// <param name="ple">The Log Entry</param>
        public void RemoveLogEntry(ProjectLogEntry ple)
        {
            this.loadProjectEntries();

            // Removal goes by reference equality and takes the entry back out of the running totals,
            // as AddProjectLogEntry put it in.
            if (this.logs.Remove(ple))
            {
                // Each subtraction uses the same condition and formula as its addition in
                // AddProjectLogEntry, so the entry's fields must still hold the values they had
                // when it was added. An entry from 09:00 to 10:30 with a 600-second pause takes
                // 5400 from totalSeconds and 600 from totalSecondsPaused.
                this.totalSeconds -= (int)((ple.to - ple.start).TotalSeconds);
                this.totalSecondsPaused -= (int)ple.pauseIncluded.TotalSeconds;
                if (ple.productivityPoints >= 0)
                    this.totalProductivityPoints -= ple.productivityPoints;
                if (ple.billableRate > 0)
                {
                    // The last-activity and last-rate fields are not restored here.
                    this.totalSecondsBillable -= (int)GenericMethods.GetActiveTime(ple).TotalSeconds;
                    this.totalBillableAmount -= GenericMethods.CalculateBillableAmount(ple.billableRate, ple.billableRateType, GenericMethods.GetActiveTime(ple));
                }
            }
        }

        /// <summary>
        /// Saves the Project to its Project File.
        /// </summary>
        public void SaveProject()
        {
            // The file is overwritten in full, Logs included, so the entries must be in memory
            // first or the save would replace them with an empty list.
            if (this.loadProjectEntries())
                this.GetProjectXML().Save(projectFilePath);
        }

        /// <summary>
        /// Gets the XML representation of the Project.
        /// </summary>
        public XDocument GetProjectXML()
        {
            // The result is not checked, so after a failed load this writes an empty Logs element;
            // SaveProject checks it before saving.
            this.loadProjectEntries();

            XDocument doc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XComment("Project Settings File - DO NOT MODIFY"));
            // Numbers are written with Format.DefaultFormatProvider so the readers parse them back
            // the same way. Seconds use the "0" format and productivity points "0.0", so 2.27
            // points are saved as "2.3". Window captions are written in descending order of
            // duration.
            doc.Add(new XElement("Project",
                new XElement("Version", 1),
                new XElement("Id", id),
                new XElement("Name", name),
                new XElement("Created", (created - Settings.OFFSET_DATETIME).TotalSeconds.ToString("0", Format.DefaultFormatProvider)),
                new XElement("Status", (int)status),
                new XElement("LastActivity", lastActivity),
                new XElement("LastBillableRate", lastBillableRate.ToString(Format.DefaultFormatProvider)),
                new XElement("LastBillableRateType", (int)lastBillableRateType),
                new XElement("TotalSeconds", totalSeconds.ToString("0", Format.DefaultFormatProvider)),
                new XElement("TotalSecondsPaused", totalSecondsPaused.ToString("0", Format.DefaultFormatProvider)),
                new XElement("TotalSecondsBillable", totalSecondsBillable.ToString("0", Format.DefaultFormatProvider)),
                new XElement("TotalBillableAmount", totalBillableAmount.ToString(Format.DefaultFormatProvider)),
                new XElement("TotalProductivityPoints", totalProductivityPoints.ToString("0.0", Format.DefaultFormatProvider)),
                new XElement("Logs", from log in logs select new XElement("Log",
                    new XElement("Start", (log.start - Settings.OFFSET_DATETIME).TotalSeconds.ToString("0", Format.DefaultFormatProvider)),
                    new XElement("To", (log.to - Settings.OFFSET_DATETIME).TotalSeconds.ToString("0", Format.DefaultFormatProvider)),
                    new XElement("PauseIncluded", log.pauseIncluded.TotalSeconds.ToString("0", Format.DefaultFormatProvider)),
                    new XElement("ProductivityPoints", log.productivityPoints.ToString("0.0", Format.DefaultFormatProvider)),
                    new XElement("Activity", log.activity),
                    new XElement("BillableRate", log.billableRate.ToString(Format.DefaultFormatProvider)),
                    new XElement("BillableRateType", (int)log.billableRateType),
                    new XElement("Notes", log.notes),
                    new XElement("WindowCaptionLogType", (int)log.windowCaptionLogType),
                    new XElement("WindowCaptions", from wincap in log.windowCaptions
                                                   orderby wincap.duration descending
                                                   select new XElement("WindowCaption",
                                                       new XElement("Caption", wincap.caption),
                                                       new XElement("Duration", wincap.duration.ToString("0", Format.DefaultFormatProvider))))))));
            return doc;
        }

        /// <summary>
        /// Gets or Sets the Id of the Project.
        /// </summary>
        public Guid Id
        {
            get
            {
                return id;
            }
            set
            {
                // Changes the id only; SaveProject still writes to the file path set at
                // construction.
                id = value;
            }
        }

        /// <summary>
        /// Gets or Sets the Name of the Project.
        /// </summary>
        public string Name
        {
            get 
            { 
                return name; 
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Gets or Sets the Project Status.
        /// </summary>
        public PROJECT_STATUS Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        /// <summary>
        /// Gets the DateTime the Project was created.
        /// </summary>
        public DateTime Created
        {
            get
            {
                return created;
            }
        }
	
        /// <summary>
        /// Gets or Sets the Last Logged Activity for this Project.
        /// </summary>
        public string LastLoggedActivity
        {
            get
            {
                return lastActivity;
            }
            set
            {
                lastActivity = value;
            }
        }

        /// <summary>
        /// Gets or Sets the Last Billable Rate.
        /// </summary>
        public decimal LastBillableRate
        {
            get
            {
                return lastBillableRate;
            }
            set
            {
                lastBillableRate = value;
            }
        }

        /// <summary>
        /// Gets or Sets the Last Billable Rate Type.
        /// </summary>
        public BILLABLE_RATE_TYPE LastBillableRateType
        {
            get
            {
                return lastBillableRateType;
            }
            set
            {
                lastBillableRateType = value;
            }
        }

        /// <summary>
        /// Gets the Project Time associated with this Project.
        /// </summary>
        public TimeSpan TotalProjectTime
        {
            get
            {
                // Whole seconds become days, hours, minutes and seconds, so 90061 gives 1 day, 1
                // hour, 1 minute and 1 second.
                return new TimeSpan(0, 0, totalSeconds);
            }
        }

        /// <summary>
        /// Gets the Project Time Paused associated with this Project.
        /// </summary>
        public TimeSpan TotalProjectTimePaused
        {
            get
            {
                return new TimeSpan(0, 0, totalSecondsPaused);
            }
        }

        /// <summary>
        /// Get the Active Project Time associated with this Project.
        /// </summary>
        public TimeSpan TotalBillableProjectTime
        {
            get
            {
                return new TimeSpan(0, 0, totalSecondsBillable);
            }
        }

        /// <summary>
        /// Gets the Total Billable Amount of the Project.
        /// </summary>
        public decimal TotalBillableAmount
        {
            get
            {
                return totalBillableAmount;
            }
        }

        /// <summary>
        /// Gets the Total Productivity Points of the Project.
        /// </summary>
        public decimal TotalProjectProductivityPoints
        {
            get
            {
                return totalProductivityPoints;
            }
        }

        /// <summary>
        /// Adds a Log Entry to the Project.
        /// </summary>
        /// <param name="ple">The Log Entry</param>
        public void AddProjectLogEntry(ProjectLogEntry ple)
        {
            // Loads first so a later lazy load cannot replace the list and lose the entry added
            // here.
            this.loadProjectEntries();

            this.logs.Add(ple);
            // The span is truncated to whole seconds and includes the pause, which is also added
            // to totalSecondsPaused.
            this.totalSeconds += (int)((ple.to - ple.start).TotalSeconds);
            this.totalSecondsPaused += (int)ple.pauseIncluded.TotalSeconds;

            // Negative productivity points are kept on the entry but left out of the total.
            if (ple.productivityPoints >= 0)
                this.totalProductivityPoints += ple.productivityPoints;

            // Billable time and amount are taken from GenericMethods.GetActiveTime, and only when
            // the rate is above zero.
            if (ple.billableRate > 0)
            {
                this.totalSecondsBillable += (int)GenericMethods.GetActiveTime(ple).TotalSeconds;
                this.totalBillableAmount += GenericMethods.CalculateBillableAmount(ple.billableRate, ple.billableRateType, GenericMethods.GetActiveTime(ple));
            }

            // These are taken from the entry whatever its rate, so adding an entry with a rate of
            // 0 resets LastBillableRate to 0.
            this.lastActivity = ple.activity;
            this.lastBillableRate = ple.billableRate;
            this.lastBillableRateType = ple.billableRateType;
        }
    }

    /// <summary>
    /// A plain data record for one logged span, filled by the loader or by callers. GetProjectXML
    /// enumerates windowCaptions, so the list must not be null when a project is saved.
    /// </summary>
    public class ProjectLogEntry
    {
        public Project project;

        public DateTime start;
        public DateTime to;
        public TimeSpan pauseIncluded;

        public string activity;
        public decimal billableRate;
        public BILLABLE_RATE_TYPE billableRateType;
        public string notes;

        public decimal productivityPoints;

        public WINDOWS_CAPTION_LOG windowCaptionLogType;
        public List<ProjectLogWindowCaption> windowCaptions;
    }

    /// <summary>
    /// One window caption entry with its duration; the duration is rounded to a whole number on
    /// save.
    /// </summary>
    public class ProjectLogWindowCaption
    {
        public string caption;
        public double duration;
    }
}

/*
 * Builds two projects with entries on two past days and opens report forms on them. Some forms are
 * generated at once for a given range, and one goes through its selection screen. The tests then
 * check the per-day and per-project totals in the summary list and the charts, and how the detail
 * list follows its check boxes. They also check that an expired trial refuses the extra features
 * and that the text, CSV, iCalendar and image exports write the reported entries. All expected
 * amounts are formatted in the current culture, as the report formats them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Linq;
using WorkTix.Common;
using WorkTix.Model;
using WorkTix.View;
using Xunit;

namespace WorkTix.Tests
{
    public class ReportTests : TestBase
    {
        /// <summary>
        /// Both days lie in the past, so a range from day1 up to now covers every entry built by
        /// twoProjects.
        /// </summary>
        private static readonly DateTime day1 = DateTime.Today.AddDays(-2);
        private static readonly DateTime day2 = DateTime.Today.AddDays(-1);

        /// <summary>
        /// Alpha and Beta with entries on two days, billable and not, with notes and points.
        /// </summary>
        private static Settings twoProjects()
        {
            Settings settings = new Settings();
            settings.LogProductivityPoints = true;
            Project alpha = new Project(Guid.NewGuid(), "Alpha");
            Project beta = new Project(Guid.NewGuid(), "Beta");
            // Alpha logs 90 minutes with 30 paused at 60 per hour, so it is active for 1 h and
            // earns 60 with 6 points. Its next entry is 30 minutes of travel at 25 per entry.
            alpha.AddProjectLogEntry(Entry(alpha, day1.AddHours(9), 90, 30, "Meeting", 60m, BILLABLE_RATE_TYPE.PerHour, "agenda", 6));
            alpha.AddProjectLogEntry(Entry(alpha, day2.AddHours(10), 30, 0, "Travel Time", 25m, BILLABLE_RATE_TYPE.PerLogEntry));
            // Beta logs 60 minutes with no rate, then 120 minutes at 40 per hour with 10 points.
            // The notes of that second entry contain a comma, a semicolon and a newline.
            beta.AddProjectLogEntry(Entry(beta, day1.AddHours(13), 60, 0, "Reading", 0m, BILLABLE_RATE_TYPE.PerHour));
            beta.AddProjectLogEntry(Entry(beta, day2.AddHours(14), 120, 0, "Meeting", 40m, BILLABLE_RATE_TYPE.PerHour, "review, budget; plan\nnext steps for the quarterly hosting and the support contract", 10));
            settings.AddProject(alpha);
            settings.AddProject(beta);
            return settings;
        }

        /// <summary>
        /// The same settings file, created 31 days ago: the trial is over.
        /// </summary>
        private static Settings afterTrial()
        {
            // twoProjects is called here only to write the settings and project files, which are
            // then edited and reloaded.
            twoProjects();
            XDocument doc = XDocument.Load(SettingsFile);
            // The creation time is stored as whole seconds since Settings.OFFSET_DATETIME and
            // written in the invariant culture. Moving it back 31 days ends the 30-day trial.
            doc.Root.Element("SettingsFileCreated").Value = (DateTime.Now.AddDays(-31) - Settings.OFFSET_DATETIME).TotalSeconds.ToString("0", CultureInfo.InvariantCulture);
            doc.Save(SettingsFile);
            return new Settings();
        }

        private static frmReport generate(Settings settings, DateTime start, DateTime end)
        {
            frmReport frmReport = new frmReport(settings, settings.Projects, start, end);
            // A report form given projects and a range generates the report when it is shown, and
            // no message is expected.
            Assert.Empty(RunWithDialogs(frmReport.Show));
            return frmReport;
        }

        private static string[] row(ListView list, string text)
        {
            // Finds the single row whose first column matches the text and returns its other
            // columns. It throws if no row matches, or if more than one does.
            return list.Items.Cast<ListViewItem>().Single(i => i.Text == text).SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(i => i.Text).ToArray();
        }

        private static string money(decimal amount)
        {
            return amount.ToString("c", CultureInfo.CurrentCulture);
        }

        [Fact]
        public void SelectionScreenOffersTheProjectsAndGeneratesOnlyForACheckedProjectAndRange()
        {
            Settings settings = twoProjects();
            // Opened without projects or a range, the form first shows its selection screen.
            frmReport frmReport = new frmReport(settings);
            frmReport.Show();
            ListView lstProjects = Field<ListView>(frmReport, "lstProjects");
            Button cmdGenerate = Field<Button>(frmReport, "cmdGenerate");
            DateTimePicker dtpStartDate = Field<DateTimePicker>(frmReport, "dtpStartDate");

            Assert.Equal(new[] { "Alpha", "Beta" }, lstProjects.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal(settings.Projects[0].Created.ToString(), lstProjects.Items[0].SubItems[1].Text);
            // The start date defaults to one week back, and the test allows it one minute of slack
            // either way.
            Assert.InRange((DateTime.Now.AddDays(-7) - dtpStartDate.Value).TotalMinutes, -1, 1);
            Assert.False(cmdGenerate.Enabled);

            Invoke(frmReport, "cmdSelect_Click");
            Assert.True(lstProjects.Items.Cast<ListViewItem>().All(i => i.Checked));
            Assert.True(cmdGenerate.Enabled);
            // A start date in the future disables Generate even when projects are checked.
            dtpStartDate.Value = DateTime.Now.AddDays(1);
            Assert.False(cmdGenerate.Enabled);
            dtpStartDate.Value = DateTime.Now.AddDays(-1);
            Invoke(frmReport, "cmdDeselect_Click");
            Assert.False(cmdGenerate.Enabled);

            lstProjects.Items[1].Checked = true;
            // Choosing all dates disables the date pickers.
            Field<CheckBox>(frmReport, "chkSelectAllDates").Checked = true;
            Assert.False(dtpStartDate.Enabled);
            Assert.Empty(RunWithDialogs(() => Invoke(frmReport, "cmdGenerate_Click")));
            Assert.True(Field<TabControl>(frmReport, "tabControl1").Visible);
            // Only Beta is checked, so the summary has one project column after Date.
            Assert.Equal(new[] { "Date", "Beta" }, Field<ListView>(frmReport, "lstLogEntriesSummary").Columns.Cast<ColumnHeader>().Take(2).Select(i => i.Text));
            // Over all dates, Beta's 60 and 120 minutes make 3 h.
            Assert.Equal(new[] { "3 h 0 min" }, row(Field<ListView>(frmReport, "lstLogEntriesSummary"), "Recorded Time").Take(1));
            frmReport.Close();
        }

        [Fact]
        public void TodaysReportFromTheMainWindowIsGeneratedAtOnce()
        {
            Settings settings = new Settings();
            Project project = new Project(Guid.NewGuid(), "Alpha");
            // The first entry started 90 s ago and lasts one minute, so it is the only entry for
            // today. The day1 entry falls outside today's range.
            project.AddProjectLogEntry(Entry(project, DateTime.Now.AddSeconds(-90), 1, 0, "Meeting", 0m, BILLABLE_RATE_TYPE.PerHour));
            project.AddProjectLogEntry(Entry(project, day1.AddHours(9), 60, 0, "Reading", 0m, BILLABLE_RATE_TYPE.PerHour));
            settings.AddProject(project);
            frmMain frmMain = new frmMain(settings);
            Invoke(frmMain, "frmMain_Load");

            frmReport opened = null;
            string[] dates = null;
            double[] rates = null;
            RunWithDialogs(() => Field<ToolStripMenuItem>(frmMain, "mnuReportToday").PerformClick(), answer: form =>
            {
                opened = (frmReport)form;
                dates = Field<ListView>(opened, "lstLogEntriesSummary").Items.Cast<ListViewItem>().Select(i => i.Text).Take(1).ToArray();
                // Collects the values of the per-day chart of points per hour and of the
                // per-project pie of points per hour.
                rates = Field<Chart>(opened, "crtPointsPerHourPerDay").Series[0].Points.Concat(Field<Chart>(opened, "crtPointsPerHourPerProjectPie").Series[0].Points).Select(i => i.YValues[0]).ToArray();
                form.Close();
            });

            Assert.NotNull(opened);
            Assert.Equal(new[] { DateTime.Today.ToShortDateString() }, dates);
            // An entry without points gives a rate of 0 per day and per project.
            Assert.Equal(new[] { 0.0, 0.0 }, rates);
        }

        [Fact]
        public void ReportTotalsEntriesPerDayAndPerProjectWithinTheRange()
        {
            frmReport frmReport = generate(twoProjects(), day1, DateTime.Now);
            ListView summary = Field<ListView>(frmReport, "lstLogEntriesSummary");

            // On day1, Alpha and Beta have 1 h each, 2 h in all. The 1 h that follows is Alpha's
            // alone, since Beta has no rate. The 2 h 30 min is the 90 and 60 minutes with the
            // pause counted. The 60 is Alpha's active hour at 60 per hour.
            Assert.Equal(new[] { "1 h 0 min", "1 h 0 min", "2 h 0 min", "1 h 0 min", "2 h 30 min", money(60m), "6" }, row(summary, day1.ToShortDateString()));
            // On day2, 30 min and 2 h give 2 h 30 min, and both entries have a rate. The amount is
            // 25 for the travel entry plus 2 h at 40, which makes 105.
            Assert.Equal(new[] { "30 min", "2 h 0 min", "2 h 30 min", "2 h 30 min", "2 h 30 min", money(105m), "10" }, row(summary, day2.ToShortDateString()));
            Assert.Equal(new[] { "1 h 30 min", "3 h 0 min", "4 h 30 min", "", "", "", "" }, row(summary, "Recorded Time"));
            // By project, Alpha earns 60 plus 25, which is 85, and Beta earns 80. The total is
            // 165.
            Assert.Equal(new[] { money(85m), money(80m), "", "", "", money(165m), "" }, row(summary, "Billable Amount"));

            Chart perDay = Field<Chart>(frmReport, "crtTotalTimePerProjectPerDay");
            Assert.Equal(new[] { "Alpha", "Beta" }, perDay.Series.Select(i => i.Name));
            // The chart values are in seconds: Alpha's 1 h on day1 and 30 min on day2.
            Assert.Equal(new[] { 3600.0, 1800.0 }, perDay.Series[0].Points.Select(i => i.YValues[0]));
            Assert.Equal(new[] { 85.0, 80.0 }, Field<Chart>(frmReport, "crtBillableAmountPerProjectPie").Series[0].Points.Select(i => i.YValues[0]));
            frmReport.Close();

            frmReport = generate(twoProjects(), day2, DateTime.Now);
            // A range starting on day2 leaves day1 out, so the Recorded Time row follows directly
            // after day2.
            Assert.Equal(new[] { day2.ToShortDateString(), "Recorded Time" }, Field<ListView>(frmReport, "lstLogEntriesSummary").Items.Cast<ListViewItem>().Take(2).Select(i => i.Text));
            frmReport.Close();
        }

        [Fact]
        public void CheckBoxesRefillTheDetailedList()
        {
            frmReport frmReport = generate(twoProjects(), day1, DateTime.Now);
            ListView detailed = Field<ListView>(frmReport, "lstLogEntriesDetailed");
            Func<string, bool> listed = text => detailed.Items.Cast<ListViewItem>().Any(i => i.Text == text);

            // Totals rows are shown by default, and notes are hidden.
            Assert.True(listed("Totals for Alpha at " + day1.ToLongDateString()));
            Assert.False(listed("agenda"));
            // Checking the box refills the list, and Alpha's note appears as an item.
            Field<CheckBox>(frmReport, "chkShowLogNotes").Checked = true;
            Assert.True(listed("agenda"));
            Field<CheckBox>(frmReport, "chkShowTotals").Checked = false;
            Assert.False(listed("Totals for Alpha at " + day1.ToLongDateString()));
            frmReport.Close();
        }

        [Fact]
        public void PlusFeaturesAreRefusedOnceTheTrialIsOver()
        {
            // The trial ended 31 days ago, so each of the four actions below is refused.
            frmReport frmReport = generate(afterTrial(), day1, DateTime.Now);
            CheckBox chkShowLogNotes = Field<CheckBox>(frmReport, "chkShowLogNotes");

            List<string> messages = RunWithDialogs(() =>
            {
                chkShowLogNotes.Checked = true;
                Invoke(frmReport, "cmdCSV_Click");
                Invoke(frmReport, "cmdICS_Click");
                // This handler is passed its menu item as the sender.
                Invoke(frmReport, "mnuSaveImage_Click", Field<ToolStripMenuItem>(frmReport, "mnuSaveImage"));
            });

            // Exactly four messages start with the refusal: one each for the notes box, CSV,
            // iCalendar and the chart image.
            Assert.Equal(4, messages.Count(i => i.StartsWith("This feature is not available in this limited unlicensed copy of WorkTix.")));
            // Checking the notes box while refused leaves it unchecked.
            Assert.False(chkShowLogNotes.Checked);
            frmReport.Close();
        }

        [Fact]
        public void ExportsWriteTheReportedEntries()
        {
            frmReport frmReport = generate(twoProjects(), day1, DateTime.Now);
            string txt = Path.Combine(DataFolder, "report.txt"), csv = Path.Combine(DataFolder, "report.csv");
            string ics = Path.Combine(DataFolder, "report.ics"), png = Path.Combine(DataFolder, "chart.png");

            RunWithDialogs(() => Invoke(frmReport, "cmdTXT_Click"), txt);
            RunWithDialogs(() => Invoke(frmReport, "cmdCSV_Click"), csv);
            RunWithDialogs(() => Invoke(frmReport, "cmdICS_Click"), ics);
            // Under Mono a right-click on a chart sets the shared menu's source control this way.
            ContextMenuStrip cmsGraphs = Field<ContextMenuStrip>(frmReport, "cmsGraphs");
            typeof(ContextMenuStrip).GetMethod("SetSourceControl", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cmsGraphs, new object[] { Field<Chart>(frmReport, "crtTotalTimePerProjectPerDay") });
            // The image is saved from the chart that SetSourceControl set as the menu's source.
            RunWithDialogs(() => Invoke(frmReport, "mnuSaveImage_Click", Field<ToolStripMenuItem>(frmReport, "mnuSaveImage")), png);
            frmReport.Close();

            string[] text = File.ReadAllLines(txt);
            // The first two lines come before the first project's heading.
            Assert.StartsWith("Project: Alpha", text[2]);
            // Each entry line starts with its start time, followed by the activity.
            Assert.Contains(text, i => i.StartsWith(day1.AddHours(9).ToShortTimeString() + " Meeting"));
            Assert.Contains(text, i => i.Trim().StartsWith("Amount") && i.EndsWith(money(60m)));

            string[] lines = File.ReadAllLines(csv);
            Assert.StartsWith("Date;Alpha;Beta;Recorded Time", lines[0]);
            // The CSV uses semicolons and holds the same day1 row as the summary list.
            Assert.Equal(day1.ToShortDateString() + ";1 h 0 min;1 h 0 min;2 h 0 min;1 h 0 min;2 h 30 min;" + money(60m) + ";6", lines[1]);

            string calendar = File.ReadAllText(ics);
            // There is one event for each of the four entries.
            Assert.Equal(4, calendar.Split('\n').Count(i => i.StartsWith("BEGIN:VEVENT")));
            Assert.Contains("DTSTART:" + GenericMethods.GetUniversalDateTimeStamp(day1.AddHours(9)), calendar);
            // The event ends 90 minutes after 9:00, at 10:30, so its span includes the 30 minutes
            // paused.
            Assert.Contains("DTEND:" + GenericMethods.GetUniversalDateTimeStamp(day1.AddHours(10).AddMinutes(30)), calendar);
            // The comma, semicolon and newline in the notes are escaped with backslashes. Long
            // lines are folded with a line break followed by a space, which is removed here before
            // searching.
            Assert.Contains("COMMENT:review\\, budget\\; plan\\nnext steps for the quarterly hosting and the support contract", calendar.Replace(Environment.NewLine + " ", ""));
            // Folding keeps every line within 75 characters.
            Assert.All(calendar.Split(new[] { Environment.NewLine }, StringSplitOptions.None), i => Assert.InRange(i.Length, 0, 75));

            // The file loads as an image, so a PNG was written.
            using (Image image = Image.FromFile(png))
                Assert.True(image.Width > 0);
        }
    }
}

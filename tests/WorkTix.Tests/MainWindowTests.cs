/*
 * Opens the main window on prepared settings and drives it through its menu items and button
 * handlers. It answers the dialogs these open with file paths or typed names. Each test checks
 * both what the window shows and what a fresh Settings object reads back from disk. The tests
 * cover removing log entries, managing projects and activities, exporting and importing projects,
 * toggling options and opening the licence dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using WorkTix.Common;
using WorkTix.Controller;
using WorkTix.Model;
using WorkTix.View;
using Xunit;

namespace WorkTix.Tests
{
    public class MainWindowTests : TestBase
    {
        /// <summary>
        /// Runs the load handler by hand, because the form is never shown and so the load handler
        /// would not run on its own.
        /// </summary>
        private static frmMain open(Settings settings)
        {
            frmMain frmMain = new frmMain(settings);
            Invoke(frmMain, "frmMain_Load");
            return frmMain;
        }

        /// <summary>
        /// Clicks a menu item and answers the dialogs it opens. A file dialog gets fileName, and
        /// any other form gets name typed into its txtInput and is confirmed. Message boxes are
        /// answered with their first button.
        /// </summary>
        private static void click(frmMain frmMain, string menuItem, string fileName = null, string name = null)
        {
            RunWithDialogs(() => Field<ToolStripMenuItem>(frmMain, menuItem).PerformClick(), fileName, form =>
            {
                Field<TextBox>(form, "txtInput").Text = name;
                Invoke(form, "cmdOK_Click");
            });
        }

        [Fact]
        public void EntriesAreListedNewestFirstAndRemoved()
        {
            Settings settings = new Settings();
            Project project = new Project(Guid.NewGuid(), "Alpha");
            // Meeting is 5 h old and has no rate. Reading is 2 h old, has a rate of 20 and earns 3
            // points.
            project.AddProjectLogEntry(Entry(project, DateTime.Now.AddHours(-5), 60, 0, "Meeting", 0, BILLABLE_RATE_TYPE.PerHour));
            project.AddProjectLogEntry(Entry(project, DateTime.Now.AddHours(-2), 30, 0, "Reading", 20m, BILLABLE_RATE_TYPE.PerHour, points: 3));
            settings.AddProject(project);

            frmMain frmMain = open(settings);
            ListView lstLogEntries = Field<ListView>(frmMain, "lstLogEntries");
            // The newer Reading is listed before Meeting, so the list runs newest first.
            Assert.Equal(new[] { "Reading", "Meeting" }, lstLogEntries.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            Assert.Equal("30 min", lstLogEntries.Items[0].SubItems[2].Text);

            // Mono keeps a list view's selection only once it has a handle.
            Assert.NotEqual(IntPtr.Zero, lstLogEntries.Handle);
            // The first row is Reading, the newer entry.
            lstLogEntries.Items[0].Selected = true;
            Invoke(frmMain, "cmdRemoveEntry_Click");
            Project saved = new Settings().Projects.Single();
            Assert.Equal("Meeting", saved.GetLogEntries(DateTime.MinValue, DateTime.MaxValue).Single().activity);
            // Only Meeting is left. Its 60 minutes are kept, but its rate of 0 leaves no billable
            // time or amount. Reading's rate and points are gone from the totals.
            Assert.Equal(TimeSpan.FromMinutes(60), saved.TotalProjectTime);
            Assert.Equal(TimeSpan.Zero, saved.TotalBillableProjectTime);
            Assert.Equal(0m, saved.TotalBillableAmount);
            Assert.Equal(0m, saved.TotalProjectProductivityPoints);
        }

        [Fact]
        public void ProjectsAreCreatedRenamedAndRemoved()
        {
            Settings settings = new Settings();
            settings.AddProject(new Project(Guid.NewGuid(), "Alpha"));
            frmMain frmMain = open(settings);
            ComboBox cboProject = Field<ComboBox>(frmMain, "cboProject");

            // The new project becomes the selected one.
            click(frmMain, "mnuNewProject", name: "Beta");
            Assert.Equal("Beta", cboProject.Text);
            // Beta is marked as the last project, so the reload below can show that a rename
            // carries the last project name along.
            settings.LastProjectName = "Beta";
            click(frmMain, "mnuRenameProject", name: "Aardvark");
            // The combo box is sorted by name, so Aardvark comes before Alpha.
            Assert.Equal(new[] { "Aardvark", "Alpha" }, cboProject.Items.Cast<string>());
            Assert.Equal("Aardvark", cboProject.Text);
            Assert.Equal("Aardvark", new Settings().LastProjectName);

            // This project is kept before the click so that its id can still find its catalog file
            // afterwards.
            Project removed = settings.Projects[0];
            click(frmMain, "mnuRemoveProject");
            Assert.Equal(new[] { "Alpha" }, cboProject.Items.Cast<string>());
            Assert.Equal(new[] { "Alpha" }, new Settings().Projects.Select(i => i.Name));
            // Removing a project takes it out of the settings, but its catalog file stays and
            // reads back as Archived.
            Assert.Equal(PROJECT_STATUS.Archived, new Project(GenericMethods.GetProjectFilePathInCatalog(removed.Id)).Status);
        }

        [Fact]
        public void ExportNeverOverwritesAndImportRenamesOnANameClash()
        {
            Settings settings = new Settings();
            Project project = new Project(Guid.NewGuid(), "Alpha");
            project.AddProjectLogEntry(Entry(project, DateTime.Now.AddHours(-2), 60, 0, "Meeting", 10m, BILLABLE_RATE_TYPE.PerHour));
            settings.AddProject(project);
            frmMain frmMain = open(settings);
            string exported = Path.Combine(DataFolder, "Alpha-export.xml");

            // The first export writes the file without any message.
            Assert.Empty(RunWithDialogs(() => Field<ToolStripMenuItem>(frmMain, "mnuExportProject").PerformClick(), exported));
            // A second export to the same path raises exactly one message instead of writing the
            // file over.
            Assert.Single(RunWithDialogs(() => Field<ToolStripMenuItem>(frmMain, "mnuExportProject").PerformClick(), exported));

            // The imported file holds a project named Alpha, which clashes with the open Alpha, so
            // it is added as "Alpha - Imported".
            click(frmMain, "mnuImportProject", exported);
            Assert.Equal(new[] { "Alpha", "Alpha - Imported" }, Field<ComboBox>(frmMain, "cboProject").Items.Cast<string>());
            Project imported = settings.Projects[1];
            Assert.NotEqual(project.Id, imported.Id);
            // The imported project gets a new id and keeps its entry: 60 minutes at 10 per hour
            // make 10.
            Assert.Equal(10m, imported.TotalBillableAmount);
        }

        [Fact]
        public void ImportedProjectKeepsLaterEntriesInItsCatalogFile()
        {
            Settings settings = new Settings();
            Project project = new Project(Guid.NewGuid(), "Alpha");
            settings.AddProject(project);
            string exported = Path.Combine(DataFolder, "Alpha-export.xml");
            // The project is exported and then removed, so the import that follows has no name
            // clash.
            settings.ExportProject(project, exported);
            string exportedText = File.ReadAllText(exported);
            settings.RemoveProject(project);

            Assert.True(settings.ImportProject(exported));
            LogController logController = new LogController(settings);
            logController.StartLog(settings.Projects.Single(), "Meeting", 0, BILLABLE_RATE_TYPE.PerHour);
            logController.StopLog("", 0);

            // The new log is read back through the settings, so it went into the project's catalog
            // file.
            Assert.Equal("Meeting", new Settings().Projects.Single().GetLogEntries(DateTime.MinValue, DateTime.MaxValue).Single().activity);
            // The export file is unchanged by the later log, so the imported project does not
            // write back to it.
            Assert.Equal(exportedText, File.ReadAllText(exported));
        }

        [Fact]
        public void ActivitiesAreAddedAndRemoved()
        {
            Settings settings = new Settings();
            frmMain frmMain = open(settings);
            ComboBox cboActivity = Field<ComboBox>(frmMain, "cboActivity");

            // The new activity becomes the selected one and is saved at once.
            click(frmMain, "mnuAddActivity", name: "Coding");
            Assert.Equal("Coding", cboActivity.Text);
            Assert.Contains("Coding", new Settings().Activities);

            // This removes the selected activity, Coding, from both the list and the saved
            // settings.
            click(frmMain, "mnuRemoveActivity");
            Assert.DoesNotContain("Coding", cboActivity.Items.Cast<string>());
            Assert.DoesNotContain("Coding", new Settings().Activities);
        }

        [Fact]
        public void OptionsFollowTheirMenuItems()
        {
            Settings settings = new Settings();
            frmMain frmMain = open(settings);
            // CreateSubKey opens the Run key, or creates it if it is missing, and the test reads
            // the value named WorkTix from it.
            Func<object> runValue = () => Registry.CurrentUser.CreateSubKey(RegistryHelper.HKCU_MS_WIN_CUR_RUN).GetValue("WorkTix");

            // One click leaves no WorkTix value in the Run key, and the next click writes one.
            // Each click flips the option.
            click(frmMain, "mnuStartWhenUserLogsIn");
            Assert.Null(runValue());
            click(frmMain, "mnuStartWhenUserLogsIn");
            Assert.NotNull(runValue());
            click(frmMain, "mnuDisplayTimeRounded");
            click(frmMain, "mnuLogProductivityPoints");

            Settings reloaded = new Settings();
            // After two clicks the log-in option is on, and after one click each the other two
            // options show the values checked here.
            Assert.True(reloaded.StartWhenUserLogsIn);
            Assert.False(reloaded.DisplayTimeRounded);
            Assert.True(reloaded.LogProductivityPoints);
        }

        [Fact]
        public void LicenceKeyItemOpensTheLicenceDialog()
        {
            frmMain frmMain = open(new Settings());
            Form opened = null;
            // The answer records which form opened and closes it, so PerformClick can return.
            RunWithDialogs(() => Field<ToolStripMenuItem>(frmMain, "mnuEnterLicenseKey").PerformClick(), answer: form =>
            {
                opened = form;
                form.Close();
            });
            Assert.IsType<frmLicense>(opened);
        }
    }
}

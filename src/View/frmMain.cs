/*
 * A Windows Forms window that drives a LogController from its Start, Pause/Resume and Stop buttons
 * and edits the projects, activities and options kept in Settings. The project combo box is filled
 * from settings.Projects in the same order, so a selected index maps straight to a project.
 * fillProjects, fillActivities and fillLogEntries rebuild the lists, and updateUI then sets which
 * controls are enabled, depending on whether a log is running. A one-second timer refreshes the
 * clock only while logging. Stopping goes through stopLog both from the Stop button and when the
 * window closes, so the entry is stored and the form is reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WorkTix.Common;
using WorkTix.Controller;
using WorkTix.License;
using WorkTix.Model;

namespace WorkTix.View
{
    /// <summary>
    /// The main window: logs time for the selected project and reaches the projects, activities,
    /// options, licence key and reports.
    /// </summary>
    public class frmMain : Form
    {
        private Settings settings;
        private LogController logController;

        private IContainer components;
        private MenuStrip mnuMain;
        private ToolStripMenuItem mnuProject;
        private ToolStripMenuItem mnuNewProject;
        private ToolStripMenuItem mnuRenameProject;
        private ToolStripMenuItem mnuRemoveProject;
        private ToolStripMenuItem mnuExportProject;
        private ToolStripMenuItem mnuImportProject;
        private ToolStripMenuItem mnuActivity;
        private ToolStripMenuItem mnuAddActivity;
        private ToolStripMenuItem mnuRemoveActivity;
        private ToolStripMenuItem mnuOptions;
        private ToolStripMenuItem mnuStartWhenUserLogsIn;
        private ToolStripMenuItem mnuDisplayTimeRounded;
        private ToolStripMenuItem mnuLogProductivityPoints;
        private ToolStripMenuItem mnuReports;
        private ToolStripMenuItem mnuReport;
        private ToolStripMenuItem mnuReportToday;
        private ToolStripMenuItem mnuHelp;
        private ToolStripMenuItem mnuEnterLicenseKey;
        private Label lblProject;
        private ComboBox cboProject;
        private Label lblActivity;
        private ComboBox cboActivity;
        private Label lblBillableRate;
        private NumericUpDown nudBillableRate;
        private ComboBox cboBillableRateType;
        private Label lblNotes;
        private TextBox txtNotes;
        private Label lblProductivityPoints;
        private NumericUpDown nudProductivityPoints;
        private Label lblClock;
        private Button cmdStart;
        private Button cmdPause;
        private Button cmdStop;
        private ListView lstLogEntries;
        private ColumnHeader colStart;
        private ColumnHeader colActivity;
        private ColumnHeader colActiveTime;
        private Button cmdRemoveEntry;
        /// <summary>
        /// Enabled by Start and disabled in stopLog, so the clock is only redrawn while a log runs.
        /// </summary>
        private Timer tmrClock;
        private OpenFileDialog ofdImportProject;
        private SaveFileDialog sfdExportProject;

        public frmMain(Settings settings)
        {
            InitializeComponent();
            this.settings = settings;
            this.logController = new LogController(settings);
        }

        /// <summary>
        /// The project chosen in the list; the list holds settings.Projects in its order.
        /// </summary>
        private Project selectedProject
        {
            // This depends on cboProject.Items matching settings.Projects in order and count, so
            // any change to the project list must be followed by fillProjects.
            get { return (cboProject.SelectedIndex >= 0) ? settings.Projects[cboProject.SelectedIndex] : null; }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // The item order must match BILLABLE_RATE_TYPE, because the selected index is cast to
            // that enum in cmdStart_Click.
            cboBillableRateType.Items.AddRange(Format.BILLABLE_RATE_TYPE_FRIENDLY);
            mnuStartWhenUserLogsIn.Checked = settings.StartWhenUserLogsIn;
            mnuDisplayTimeRounded.Checked = settings.DisplayTimeRounded;
            mnuLogProductivityPoints.Checked = settings.LogProductivityPoints;
            // Activities are filled first so that selecting the last project, which fires
            // cboProject_SelectedIndexChanged, can pick that project's last activity from a filled
            // list.
            fillActivities();
            // FirstOrDefault gives null when no project has the stored name, and fillProjects then
            // falls back to the first project.
            fillProjects(settings.Projects.FirstOrDefault(i => i.Name == settings.LastProjectName));
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
            // Shown modally once the window is visible, each time no valid licence is installed.
            if (!LicControl.IsValidLicenseInstalled())
                new frmLicenseNotifier(settings).ShowDialog(this);
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A log still running is stopped, so its entry is saved.
            if (logController.IsLogging)
                stopLog();
        }

        private void fillProjects(Project select)
        {
            cboProject.Items.Clear();
            foreach (Project project in settings.Projects)
                cboProject.Items.Add(project.Name);
            // After Clear nothing is selected, so setting SelectedIndex fires
            // cboProject_SelectedIndexChanged, which fills the entries. With no projects nothing
            // is selected, so the entries are emptied directly.
            if (settings.Projects.Count > 0)
                cboProject.SelectedIndex = Math.Max(0, settings.Projects.IndexOf(select));
            else
                fillLogEntries();
            updateUI();
        }

        private void fillActivities()
        {
            // The current text is kept so the same activity stays selected after the rebuild; if
            // it is gone, IndexOf gives -1 and the first activity is chosen.
            string activity = cboActivity.Text;
            cboActivity.Items.Clear();
            cboActivity.Items.AddRange(settings.Activities.ToArray());
            if (cboActivity.Items.Count > 0)
                cboActivity.SelectedIndex = Math.Max(0, cboActivity.Items.IndexOf(activity));
            updateUI();
        }

        /// <summary>
        /// Lists the selected project's entries, newest first.
        /// </summary>
        private void fillLogEntries()
        {
            lstLogEntries.Items.Clear();
            if (selectedProject == null)
                return;
            // The range from MinValue to MaxValue places no date limit on the entries listed.
            foreach (ProjectLogEntry ple in selectedProject.GetLogEntries(DateTime.MinValue, DateTime.MaxValue).OrderByDescending(i => i.start))
            {
                // FormatTime receives the negation of DisplayTimeRounded, so the rounded option
                // passes false.
                ListViewItem item = new ListViewItem(new[] {
                    ple.start.ToString(), ple.activity, Format.FormatTime(GenericMethods.GetActiveTime(ple), !settings.DisplayTimeRounded)
                });
                // Tag keeps the entry object itself, so Remove Entry can hand that exact object
                // back to the project.
                item.Tag = ple;
                lstLogEntries.Items.Add(item);
            }
        }

        private void updateUI()
        {
            // Project, activity and rate controls are locked while logging, because the entry uses
            // the values captured at StartLog.
            bool logging = logController.IsLogging;
            cboProject.Enabled = !logging;
            cboActivity.Enabled = !logging;
            nudBillableRate.Enabled = !logging;
            cboBillableRateType.Enabled = !logging;
            mnuProject.Enabled = !logging;
            mnuActivity.Enabled = !logging;
            // Start needs both a selected project and a selected activity.
            cmdStart.Enabled = !logging && selectedProject != null && cboActivity.SelectedIndex >= 0;
            cmdPause.Enabled = logging;
            cmdPause.Text = logController.IsPaused ? "&Resume" : "&Pause";
            cmdStop.Enabled = logging;
            lblProductivityPoints.Visible = settings.LogProductivityPoints;
            nudProductivityPoints.Visible = settings.LogProductivityPoints;
            lblClock.Text = Format.FormatTime(logController.ActiveTime, !settings.DisplayTimeRounded);
        }

        private void stopLog()
        {
            // Points are stored as 0 when the option is off, even if the hidden box still holds a
            // value.
            logController.StopLog(txtNotes.Text, settings.LogProductivityPoints ? nudProductivityPoints.Value : 0);
            tmrClock.Enabled = false;
            txtNotes.Clear();
            // The notes and points are cleared after the entry is taken, ready for the next log.
            nudProductivityPoints.Value = 0;
            fillLogEntries();
            updateUI();
        }

        private void cboProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            Project project = selectedProject;
            if (project != null)
            {
                // The project's last activity, rate and rate type; a project with no entry yet
                // takes the rate last applied.
                if (cboActivity.Items.Contains(project.LastLoggedActivity))
                    cboActivity.SelectedItem = project.LastLoggedActivity;
                // Assigning a value outside the control's 0 to 10000 range throws, so stored rates
                // have to stay within it.
                nudBillableRate.Value = (project.LastLoggedActivity == "") ? settings.LastBillableRate : project.LastBillableRate;
                // The enum's numeric value is used as the list index, so PerHour 0 and PerLogEntry
                // 1 must keep matching the list order.
                cboBillableRateType.SelectedIndex = (int)project.LastBillableRateType;
            }
            fillLogEntries();
            updateUI();
        }

        private void cboActivity_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateUI();
        }

        private void cmdStart_Click(object sender, EventArgs e)
        {
            // The activity text, rate and rate type are captured now; updateUI then disables their
            // controls until the log stops.
            logController.StartLog(selectedProject, cboActivity.Text, nudBillableRate.Value, (BILLABLE_RATE_TYPE)cboBillableRateType.SelectedIndex);
            tmrClock.Enabled = true;
            updateUI();
        }

        private void cmdPause_Click(object sender, EventArgs e)
        {
            // One button toggles the state, and updateUI relabels it Resume while paused.
            if (logController.IsPaused)
                logController.ResumeLog();
            else
                logController.PauseLog();
            updateUI();
        }

        private void cmdStop_Click(object sender, EventArgs e)
        {
            stopLog();
        }

        private void tmrClock_Tick(object sender, EventArgs e)
        {
            // Only the clock label is redrawn each second; the rest of the UI changes only in
            // response to user actions.
            lblClock.Text = Format.FormatTime(logController.ActiveTime, !settings.DisplayTimeRounded);
        }

        private void cmdRemoveEntry_Click(object sender, EventArgs e)
        {
            if (lstLogEntries.SelectedItems.Count > 0)
            {
                // selectedProject is not null here, because fillLogEntries leaves the list empty
                // when no project is selected.
                selectedProject.RemoveLogEntry((ProjectLogEntry)lstLogEntries.SelectedItems[0].Tag);
                // UpdateProject follows the removal, so settings receive the project without the
                // entry.
                settings.UpdateProject(selectedProject);
                fillLogEntries();
            }
        }

        private void mnuNewProject_Click(object sender, EventArgs e)
        {
            frmInputBox frmInputBox = new frmInputBox("New Project", "Project Name:", "", 1, 64);
            if (frmInputBox.ShowDialog(this) == DialogResult.OK)
            {
                // Each new project gets a fresh Guid alongside its name; fillProjects then selects
                // it by reference.
                Project project = new Project(Guid.NewGuid(), frmInputBox.GetResult());
                settings.AddProject(project);
                fillProjects(project);
            }
        }

        private void mnuRenameProject_Click(object sender, EventArgs e)
        {
            Project project = selectedProject;
            if (project == null)
                return;
            frmInputBox frmInputBox = new frmInputBox("Rename Project", "Project Name:", project.Name, 1, 64);
            if (frmInputBox.ShowDialog(this) == DialogResult.OK)
            {
                // This is checked before the rename, because afterwards LastProjectName would
                // still hold the old name and match no project.
                bool lastProject = settings.LastProjectName == project.Name;
                project.Name = frmInputBox.GetResult();
                settings.UpdateProject(project);
                if (lastProject)
                    settings.LastProjectName = project.Name;
                // The same object keeps its index in settings.Projects, so it stays selected after
                // the rebuild.
                fillProjects(project);
            }
        }

        private void mnuRemoveProject_Click(object sender, EventArgs e)
        {
            Project project = selectedProject;
            if (project != null && MessageBox.Show("Remove the project " + project.Name + "? Its file is kept as archived.", "WorkTix", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                settings.RemoveProject(project);
                // Passing null selects the first remaining project, or empties the entry list when
                // none is left.
                fillProjects(null);
            }
        }

        private void mnuExportProject_Click(object sender, EventArgs e)
        {
            Project project = selectedProject;
            if (project == null)
                return;
            sfdExportProject.FileName = project.Name + ".xml";
            // The dialog does not prompt before overwriting, and a false result from ExportProject
            // shows the message instead.
            if (sfdExportProject.ShowDialog(this) == DialogResult.OK && !settings.ExportProject(project, sfdExportProject.FileName))
                MessageBox.Show("The project could not be exported to " + sfdExportProject.FileName + ". An existing file is never overwritten.", "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void mnuImportProject_Click(object sender, EventArgs e)
        {
            // The selection is noted before importing, so fillProjects can restore it after the
            // list is rebuilt.
            Project project = selectedProject;
            if (ofdImportProject.ShowDialog(this) == DialogResult.OK)
            {
                if (settings.ImportProject(ofdImportProject.FileName))
                    fillProjects(project);
                else
                    MessageBox.Show("The project could not be imported from " + ofdImportProject.FileName + ".", "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void mnuAddActivity_Click(object sender, EventArgs e)
        {
            frmInputBox frmInputBox = new frmInputBox("New Activity", "Activity Name:", "", 1, 64);
            if (frmInputBox.ShowDialog(this) == DialogResult.OK)
            {
                settings.AddActivity(frmInputBox.GetResult());
                fillActivities();
                // fillActivities restores the previous text, so the new name has to be selected
                // explicitly afterwards.
                cboActivity.SelectedItem = frmInputBox.GetResult();
            }
        }

        private void mnuRemoveActivity_Click(object sender, EventArgs e)
        {
            if (cboActivity.SelectedIndex >= 0)
            {
                settings.RemoveActivity(cboActivity.Text);
                // The removed name no longer matches any item, so fillActivities falls back to the
                // first activity.
                fillActivities();
            }
        }

        private void mnuStartWhenUserLogsIn_Click(object sender, EventArgs e)
        {
            // With CheckOnClick, Checked has already flipped before Click runs, so the new state
            // is copied as is.
            settings.StartWhenUserLogsIn = mnuStartWhenUserLogsIn.Checked;
        }

        private void mnuDisplayTimeRounded_Click(object sender, EventArgs e)
        {
            settings.DisplayTimeRounded = mnuDisplayTimeRounded.Checked;
            // The entries and the clock are both redrawn, because each passes the negated option
            // to FormatTime.
            fillLogEntries();
            updateUI();
        }

        private void mnuLogProductivityPoints_Click(object sender, EventArgs e)
        {
            settings.LogProductivityPoints = mnuLogProductivityPoints.Checked;
            // updateUI shows or hides the productivity point controls to match the option.
            updateUI();
        }

        private void mnuReport_Click(object sender, EventArgs e)
        {
            new frmReport(settings).ShowDialog(this);
        }

        private void mnuReportToday_Click(object sender, EventArgs e)
        {
            // Today's report covers the selected project from midnight today up to now.
            if (selectedProject != null)
                new frmReport(settings, new List<Project> { selectedProject }, DateTime.Today, DateTime.Now).ShowDialog(this);
        }

        private void mnuEnterLicenseKey_Click(object sender, EventArgs e)
        {
            new frmLicense().ShowDialog(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the container also releases the clock timer, which was created inside it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus and controls, wires every event handler and sets up the fixed-size
        /// window. Load, Shown and FormClosing reach this form's methods only through the handlers
        /// attached at its end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain));
            this.mnuMain = new MenuStrip();
            this.mnuProject = new ToolStripMenuItem();
            this.mnuNewProject = new ToolStripMenuItem();
            this.mnuRenameProject = new ToolStripMenuItem();
            this.mnuRemoveProject = new ToolStripMenuItem();
            this.mnuExportProject = new ToolStripMenuItem();
            this.mnuImportProject = new ToolStripMenuItem();
            this.mnuActivity = new ToolStripMenuItem();
            this.mnuAddActivity = new ToolStripMenuItem();
            this.mnuRemoveActivity = new ToolStripMenuItem();
            this.mnuOptions = new ToolStripMenuItem();
            this.mnuStartWhenUserLogsIn = new ToolStripMenuItem();
            this.mnuDisplayTimeRounded = new ToolStripMenuItem();
            this.mnuLogProductivityPoints = new ToolStripMenuItem();
            this.mnuReports = new ToolStripMenuItem();
            this.mnuReport = new ToolStripMenuItem();
            this.mnuReportToday = new ToolStripMenuItem();
            this.mnuHelp = new ToolStripMenuItem();
            this.mnuEnterLicenseKey = new ToolStripMenuItem();
            this.lblProject = new Label();
            this.cboProject = new ComboBox();
            this.lblActivity = new Label();
            this.cboActivity = new ComboBox();
            this.lblBillableRate = new Label();
            this.nudBillableRate = new NumericUpDown();
            this.cboBillableRateType = new ComboBox();
            this.lblNotes = new Label();
            this.txtNotes = new TextBox();
            this.lblProductivityPoints = new Label();
            this.nudProductivityPoints = new NumericUpDown();
            this.lblClock = new Label();
            this.cmdStart = new Button();
            this.cmdPause = new Button();
            this.cmdStop = new Button();
            this.lstLogEntries = new ListView();
            this.colStart = new ColumnHeader();
            this.colActivity = new ColumnHeader();
            this.colActiveTime = new ColumnHeader();
            this.cmdRemoveEntry = new Button();
            this.ofdImportProject = new OpenFileDialog();
            this.sfdExportProject = new SaveFileDialog();
            this.tmrClock = new Timer(this.components);
            ((ISupportInitialize)(this.nudBillableRate)).BeginInit();
            ((ISupportInitialize)(this.nudProductivityPoints)).BeginInit();
            this.mnuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.Items.AddRange(new ToolStripItem[] { this.mnuProject, this.mnuActivity, this.mnuOptions, this.mnuReports, this.mnuHelp });
            this.mnuMain.Location = new Point(0, 0);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Size = new Size(480, 24);
            this.mnuMain.TabIndex = 0;
            // 
            // mnuProject
            // 
            this.mnuProject.DropDownItems.AddRange(new ToolStripItem[] { this.mnuNewProject, this.mnuRenameProject, this.mnuRemoveProject, this.mnuExportProject, this.mnuImportProject });
            this.mnuProject.Name = "mnuProject";
            this.mnuProject.Text = "&Project";
            // 
            // mnuNewProject
            // 
            this.mnuNewProject.Name = "mnuNewProject";
            this.mnuNewProject.Text = "&New...";
            this.mnuNewProject.Click += new EventHandler(this.mnuNewProject_Click);
            // 
            // mnuRenameProject
            // 
            this.mnuRenameProject.Name = "mnuRenameProject";
            this.mnuRenameProject.Text = "&Rename...";
            this.mnuRenameProject.Click += new EventHandler(this.mnuRenameProject_Click);
            // 
            // mnuRemoveProject
            // 
            this.mnuRemoveProject.Name = "mnuRemoveProject";
            this.mnuRemoveProject.Text = "Re&move";
            this.mnuRemoveProject.Click += new EventHandler(this.mnuRemoveProject_Click);
            // 
            // mnuExportProject
            // 
            this.mnuExportProject.Name = "mnuExportProject";
            this.mnuExportProject.Text = "&Export...";
            this.mnuExportProject.Click += new EventHandler(this.mnuExportProject_Click);
            // 
            // mnuImportProject
            // 
            this.mnuImportProject.Name = "mnuImportProject";
            this.mnuImportProject.Text = "&Import...";
            this.mnuImportProject.Click += new EventHandler(this.mnuImportProject_Click);
            // 
            // mnuActivity
            // 
            this.mnuActivity.DropDownItems.AddRange(new ToolStripItem[] { this.mnuAddActivity, this.mnuRemoveActivity });
            this.mnuActivity.Name = "mnuActivity";
            this.mnuActivity.Text = "&Activity";
            // 
            // mnuAddActivity
            // 
            this.mnuAddActivity.Name = "mnuAddActivity";
            this.mnuAddActivity.Text = "&Add...";
            this.mnuAddActivity.Click += new EventHandler(this.mnuAddActivity_Click);
            // 
            // mnuRemoveActivity
            // 
            this.mnuRemoveActivity.Name = "mnuRemoveActivity";
            this.mnuRemoveActivity.Text = "&Remove";
            this.mnuRemoveActivity.Click += new EventHandler(this.mnuRemoveActivity_Click);
            // 
            // mnuOptions
            // 
            this.mnuOptions.DropDownItems.AddRange(new ToolStripItem[] { this.mnuStartWhenUserLogsIn, this.mnuDisplayTimeRounded, this.mnuLogProductivityPoints });
            this.mnuOptions.Name = "mnuOptions";
            this.mnuOptions.Text = "&Options";
            // 
            // mnuStartWhenUserLogsIn
            // 
            this.mnuStartWhenUserLogsIn.CheckOnClick = true;
            this.mnuStartWhenUserLogsIn.Name = "mnuStartWhenUserLogsIn";
            this.mnuStartWhenUserLogsIn.Text = "&Start when I log in";
            this.mnuStartWhenUserLogsIn.Click += new EventHandler(this.mnuStartWhenUserLogsIn_Click);
            // 
            // mnuDisplayTimeRounded
            // 
            this.mnuDisplayTimeRounded.CheckOnClick = true;
            this.mnuDisplayTimeRounded.Name = "mnuDisplayTimeRounded";
            this.mnuDisplayTimeRounded.Text = "&Display time rounded";
            this.mnuDisplayTimeRounded.Click += new EventHandler(this.mnuDisplayTimeRounded_Click);
            // 
            // mnuLogProductivityPoints
            // 
            this.mnuLogProductivityPoints.CheckOnClick = true;
            this.mnuLogProductivityPoints.Name = "mnuLogProductivityPoints";
            this.mnuLogProductivityPoints.Text = "&Log productivity points";
            this.mnuLogProductivityPoints.Click += new EventHandler(this.mnuLogProductivityPoints_Click);
            // 
            // mnuReports
            // 
            this.mnuReports.DropDownItems.AddRange(new ToolStripItem[] { this.mnuReport, this.mnuReportToday });
            this.mnuReports.Name = "mnuReports";
            this.mnuReports.Text = "&Reports";
            // 
            // mnuReport
            // 
            this.mnuReport.Name = "mnuReport";
            this.mnuReport.Text = "&Report...";
            this.mnuReport.Click += new EventHandler(this.mnuReport_Click);
            // 
            // mnuReportToday
            // 
            this.mnuReportToday.Name = "mnuReportToday";
            this.mnuReportToday.Text = "&Today's Report";
            this.mnuReportToday.Click += new EventHandler(this.mnuReportToday_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new ToolStripItem[] { this.mnuEnterLicenseKey });
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Text = "&Help";
            // 
            // mnuEnterLicenseKey
            // 
            this.mnuEnterLicenseKey.Name = "mnuEnterLicenseKey";
            this.mnuEnterLicenseKey.Text = "&Enter License Key...";
            this.mnuEnterLicenseKey.Click += new EventHandler(this.mnuEnterLicenseKey_Click);
            // 
            // lblProject
            // 
            this.lblProject.AutoSize = true;
            this.lblProject.Location = new Point(12, 43);
            this.lblProject.Name = "lblProject";
            this.lblProject.TabIndex = 1;
            this.lblProject.Text = "Project:";
            // 
            // cboProject
            // 
            this.cboProject.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboProject.Location = new Point(130, 40);
            this.cboProject.Name = "cboProject";
            this.cboProject.Size = new Size(338, 21);
            this.cboProject.TabIndex = 2;
            this.cboProject.SelectedIndexChanged += new EventHandler(this.cboProject_SelectedIndexChanged);
            // 
            // lblActivity
            // 
            this.lblActivity.AutoSize = true;
            this.lblActivity.Location = new Point(12, 70);
            this.lblActivity.Name = "lblActivity";
            this.lblActivity.TabIndex = 3;
            this.lblActivity.Text = "Activity:";
            // 
            // cboActivity
            // 
            this.cboActivity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboActivity.Location = new Point(130, 67);
            this.cboActivity.Name = "cboActivity";
            this.cboActivity.Size = new Size(338, 21);
            this.cboActivity.TabIndex = 4;
            this.cboActivity.SelectedIndexChanged += new EventHandler(this.cboActivity_SelectedIndexChanged);
            // 
            // lblBillableRate
            // 
            this.lblBillableRate.AutoSize = true;
            this.lblBillableRate.Location = new Point(12, 97);
            this.lblBillableRate.Name = "lblBillableRate";
            this.lblBillableRate.TabIndex = 5;
            this.lblBillableRate.Text = "Billable Rate:";
            // 
            // nudBillableRate
            // 
            this.nudBillableRate.DecimalPlaces = 2;
            this.nudBillableRate.Location = new Point(130, 94);
            this.nudBillableRate.Name = "nudBillableRate";
            this.nudBillableRate.Size = new Size(100, 20);
            this.nudBillableRate.TabIndex = 6;
            this.nudBillableRate.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            // 
            // cboBillableRateType
            // 
            this.cboBillableRateType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboBillableRateType.Location = new Point(236, 94);
            this.cboBillableRateType.Name = "cboBillableRateType";
            this.cboBillableRateType.Size = new Size(120, 21);
            this.cboBillableRateType.TabIndex = 7;
            // 
            // lblNotes
            // 
            this.lblNotes.AutoSize = true;
            this.lblNotes.Location = new Point(12, 124);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.TabIndex = 8;
            this.lblNotes.Text = "Notes:";
            // 
            // txtNotes
            // 
            this.txtNotes.Location = new Point(130, 121);
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.Size = new Size(338, 60);
            this.txtNotes.TabIndex = 9;
            this.txtNotes.Multiline = true;
            // 
            // lblProductivityPoints
            // 
            this.lblProductivityPoints.AutoSize = true;
            this.lblProductivityPoints.Location = new Point(12, 190);
            this.lblProductivityPoints.Name = "lblProductivityPoints";
            this.lblProductivityPoints.TabIndex = 10;
            this.lblProductivityPoints.Text = "Productivity Points:";
            // 
            // nudProductivityPoints
            // 
            this.nudProductivityPoints.Location = new Point(130, 187);
            this.nudProductivityPoints.Name = "nudProductivityPoints";
            this.nudProductivityPoints.Size = new Size(100, 20);
            this.nudProductivityPoints.TabIndex = 11;
            this.nudProductivityPoints.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // lblClock
            // 
            this.lblClock.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblClock.Location = new Point(12, 214);
            this.lblClock.Name = "lblClock";
            this.lblClock.Size = new Size(456, 40);
            this.lblClock.TabIndex = 12;
            this.lblClock.Text = "0 sec";
            this.lblClock.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cmdStart
            // 
            this.cmdStart.Location = new Point(12, 260);
            this.cmdStart.Name = "cmdStart";
            this.cmdStart.Size = new Size(100, 30);
            this.cmdStart.TabIndex = 13;
            this.cmdStart.Text = "&Start";
            this.cmdStart.UseVisualStyleBackColor = true;
            this.cmdStart.Click += new EventHandler(this.cmdStart_Click);
            // 
            // cmdPause
            // 
            this.cmdPause.Location = new Point(118, 260);
            this.cmdPause.Name = "cmdPause";
            this.cmdPause.Size = new Size(100, 30);
            this.cmdPause.TabIndex = 14;
            this.cmdPause.Text = "&Pause";
            this.cmdPause.UseVisualStyleBackColor = true;
            this.cmdPause.Click += new EventHandler(this.cmdPause_Click);
            // 
            // cmdStop
            // 
            this.cmdStop.Location = new Point(224, 260);
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.Size = new Size(100, 30);
            this.cmdStop.TabIndex = 15;
            this.cmdStop.Text = "S&top";
            this.cmdStop.UseVisualStyleBackColor = true;
            this.cmdStop.Click += new EventHandler(this.cmdStop_Click);
            // 
            // lstLogEntries
            // 
            this.lstLogEntries.Columns.AddRange(new ColumnHeader[] { this.colStart, this.colActivity, this.colActiveTime });
            this.lstLogEntries.FullRowSelect = true;
            this.lstLogEntries.HideSelection = false;
            this.lstLogEntries.Location = new Point(12, 300);
            this.lstLogEntries.Name = "lstLogEntries";
            this.lstLogEntries.Size = new Size(456, 200);
            this.lstLogEntries.TabIndex = 16;
            this.lstLogEntries.View = System.Windows.Forms.View.Details;
            this.colStart.Text = "Start";
            this.colStart.Width = 170;
            this.colActivity.Text = "Activity";
            this.colActivity.Width = 160;
            this.colActiveTime.Text = "Active Time";
            this.colActiveTime.Width = 100;
            // 
            // cmdRemoveEntry
            // 
            this.cmdRemoveEntry.Location = new Point(12, 506);
            this.cmdRemoveEntry.Name = "cmdRemoveEntry";
            this.cmdRemoveEntry.Size = new Size(100, 30);
            this.cmdRemoveEntry.TabIndex = 17;
            this.cmdRemoveEntry.Text = "Remove &Entry";
            this.cmdRemoveEntry.UseVisualStyleBackColor = true;
            this.cmdRemoveEntry.Click += new EventHandler(this.cmdRemoveEntry_Click);
            // 
            // tmrClock
            // 
            this.tmrClock.Interval = 1000;
            this.tmrClock.Tick += new EventHandler(this.tmrClock_Tick);
            // 
            // ofdImportProject
            // 
            this.ofdImportProject.Filter = "Project File|*.xml";
            // 
            // sfdExportProject
            // 
            this.sfdExportProject.DefaultExt = "xml";
            this.sfdExportProject.Filter = "Project File|*.xml";
            this.sfdExportProject.OverwritePrompt = false;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(480, 548);
            this.Controls.Add(this.cmdRemoveEntry);
            this.Controls.Add(this.lstLogEntries);
            this.Controls.Add(this.cmdStop);
            this.Controls.Add(this.cmdPause);
            this.Controls.Add(this.cmdStart);
            this.Controls.Add(this.lblClock);
            this.Controls.Add(this.nudProductivityPoints);
            this.Controls.Add(this.lblProductivityPoints);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.cboBillableRateType);
            this.Controls.Add(this.nudBillableRate);
            this.Controls.Add(this.lblBillableRate);
            this.Controls.Add(this.cboActivity);
            this.Controls.Add(this.lblActivity);
            this.Controls.Add(this.cboProject);
            this.Controls.Add(this.lblProject);
            this.Controls.Add(this.mnuMain);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnuMain;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "WorkTix";
            this.FormClosing += new FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new EventHandler(this.frmMain_Load);
            this.Shown += new EventHandler(this.frmMain_Shown);
            ((ISupportInitialize)(this.nudBillableRate)).EndInit();
            ((ISupportInitialize)(this.nudProductivityPoints)).EndInit();
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

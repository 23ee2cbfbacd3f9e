/*
 * A form that builds a time-tracking report for a set of projects over a date range, or first lets
 * the user pick them. When the two-argument-plus-range constructor supplies a non-empty project
 * list, frmReport_Load goes straight to generateReport. Otherwise it shows a selection screen of
 * active projects and date pickers covering the last seven days. generateReport runs a fixed
 * sequence of load and render steps that read the shared fields holding the selection and range.
 * It only swaps the selection controls for the chart tabs when every step succeeds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using WorkTix.Common;
using WorkTix.Model;

namespace WorkTix.View
{
    /// <summary>
    /// Report generator view.
    /// </summary>
    public partial class frmReport : Form
    {
        /// <summary>
        /// Supplies the project list and the display and logging preferences read by the
        /// constructor and listProjects.
        /// </summary>
        Settings settings;

        /// <summary>
        /// Stays null when only the settings constructor is used; frmReport_Load treats null or
        /// empty as "show the selection screen".
        /// </summary>
        List<Project> selectedProjects;
        List<Project> selectedProjectsWithLogItems;

        /// <summary>
        /// Report range; these keep their default DateTime value unless the range constructor
        /// assigns them.
        /// </summary>
        DateTime startTime;
        DateTime endTime;

        List<DateTime> uniqueDates;
        List<String> uniqueActivities;

        /// <summary>
        /// Assigned true at the end of generateReport, after the try/catch, so it is set whether
        /// generation succeeded or hit the catch branch.
        /// </summary>
        Boolean reportGenerated = false;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.CheckBox chkShowTotals;
        private System.Windows.Forms.CheckBox chkShowWindowCaptions;
        private System.Windows.Forms.CheckBox chkShowLogNotes;
        private System.Windows.Forms.ImageList imlImages;
        private System.Windows.Forms.DataVisualization.Charting.Chart crtTotalTimePerProjectPerDay;
        private System.Windows.Forms.DataVisualization.Charting.Chart crtTotalTimePerProjectPerActivity;
        private System.Windows.Forms.DataVisualization.Charting.Chart crtTotalTimePerProjectPie;
        private System.Windows.Forms.DataVisualization.Charting.Chart crtTotalTimePerActivityPie;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.DataVisualization.Charting.Chart crtBillableTimePerProjectPerDay;
        private System.Windows.Forms.DataVisualization.Charting.Chart crtBillableTimePerProjectPie;
        private System.Windows.Forms.DataVisualization.Charting.Chart crtBillableAmountPerProjectPie;
        private System.Windows.Forms.DataVisualization.Charting.Chart crtBillableAmountPerProject;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.DataVisualization.Charting.Chart crtProductivityPointsPerProjectPerDay;
        private System.Windows.Forms.DataVisualization.Charting.Chart crtProductivityPointsPerProjectPie;
        private System.Windows.Forms.DataVisualization.Charting.Chart crtPointsPerHourPerProjectPie;
        private System.Windows.Forms.DataVisualization.Charting.Chart crtPointsPerHourPerDay;
        private System.Windows.Forms.DataVisualization.Charting.Chart crtWindowCaptionsTimePieTop20;
        private System.Windows.Forms.ListView lstLogEntriesSummary;
        private System.Windows.Forms.ListView lstLogEntriesDetailed;
        private System.Windows.Forms.CheckBox chkShowProductivityPoints;
        private System.Windows.Forms.GroupBox gbSelection;
        private System.Windows.Forms.ListView lstProjects;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Button cmdGenerate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private System.Windows.Forms.Button cmdClose;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.CheckBox chkSelectAllDates;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.Button cmdCSV;
        private System.Windows.Forms.Button cmdICS;
        private System.Windows.Forms.Button cmdTXT;
        private System.Windows.Forms.SaveFileDialog sfdExportFile;
        private System.Windows.Forms.ContextMenuStrip cmsGraphs;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveImage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.Button cmdDeselect;
        private System.Windows.Forms.Button cmdSelect;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="settings">settings object</param>
        public frmReport(Settings settings)
        {
            // Must run first: the designer-created controls, including chkShowProductivityPoints
            // on the next line, do not exist until InitializeComponent has built them.
            this.InitializeComponent();
            this.settings = settings;
            // The checkbox starts out mirroring the stored logging preference for productivity
            // points.
            this.chkShowProductivityPoints.Checked =
                settings.LogProductivityPoints;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="settings">settings object</param>
        /// <param name="selectedProjects">list of Project objects</param>
        /// <param name="startTime">start date for the report</param>
        /// <param name="endTime">end date for the report</param>
        public frmReport(Settings settings,
                         List<Project> selectedProjects,
                         DateTime startTime, DateTime endTime)
            : this(settings)
        {
            // The chained settings constructor has already run here, so controls exist and
            // settings is set before the selection and range are stored.
            this.selectedProjects = selectedProjects;
            this.startTime = startTime;
            this.endTime = endTime;
        }

        private void frmReport_Load(
            object sender, EventArgs e)
        {
            // Both the null and the Count checks are needed: a non-null but empty list also falls
            // through to the selection screen instead of generating an empty report.
            if (this.selectedProjects != null &&
                this.selectedProjects.Count > 0)
            {
                this.generateReport();
            }
            else
            {
                // Selection mode: fill the project list, then default the range to the seven days
                // ending now.
                this.listProjects();
                this.dtpStartDate.Value =
                    DateTime.Now.AddDays(-7);
                // Both pickers use the shared full date-time pattern so the chosen start and end
                // include a time of day.
                this.dtpStartDate.CustomFormat = Common.Format.DateTimeFormat.FullDateTimePattern;
                this.dtpEndDate.Value = DateTime.Now;
                this.dtpEndDate.CustomFormat = Common.Format.DateTimeFormat.FullDateTimePattern;
            }
        }

        /// <summary>
        /// Generates report - renders graphs and fills list view.
        /// </summary>
        private void generateReport()
        {

            // Reads selectedProjects.Count before anything else, so this method expects
            // selectedProjects to be non-null, which the Load branch guarantees.
            DebugLog.Log(LOG_LEVEL.DEBUG, this, "generateReport",
                "Starting report generation. " +
                "selectedProjects.count=" + this.selectedProjects.Count +
                " startTime=" + this.startTime.ToString() +
                " endTime=" + this.endTime.ToString()
            );

            // setting certain UI items visibility
            lstProjects.Visible = false;
            // These are hidden before the try block and shown again in the catch, so a failed
            // generation can be retried or the window closed.
            cmdGenerate.Visible = false;
            cmdClose.Visible = false;

            // The order matters: loadGeneralSets runs before the render and fill steps, and any
            // exception from any step skips the rest and lands in the catch.
            try
            {
                this.loadGeneralSets();

                // Each render call fills the charts of one tab; they run one after another on the
                // UI thread.
                this.renderLoggedTime();

                this.renderBillableTime();

                this.renderProductivityPoints();

                this.renderWindowCaptions();

                this.fillLogEntries();

                // set visibility ON for screens
                // that display the graphs and summary lists
                gbSelection.Visible = false;
                tabControl1.Visible = true;

            }
            catch (Exception e)
            {
                // On failure the full exception text goes to the debug log, while the user gets
                // only a generic warning.
                DebugLog.Log(LOG_LEVEL.ERROR, this, "generateReport",
                    "Error generating report. e=" + e.ToString()
                );
                // gbSelection was never hidden on this path, so restoring these three controls
                // returns the user to a usable selection screen.
                lstProjects.Visible = true;
                cmdGenerate.Visible = true;
                cmdClose.Visible = true;
                MessageBox.Show("Error while generating report. " +
                                "Please make sure the start and end date " +
                                "and the selected projects are valid.",
                    "WorkTix", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }

            // Runs after both the success and the catch path.
            this.reportGenerated = true;
        }

        /// <summary>
        /// Lists projects list view.
        /// </summary>
        private void listProjects()
        {

            // Clearing first keeps repeated calls from duplicating rows.
            lstProjects.Items.Clear();

            foreach (Project project in settings.Projects)
            {
                // Projects with any other status are left out of the selection list.
                if (project.Status == PROJECT_STATUS.Active)
                {
                    // Each row has the name, the creation time and the net time, which is total
                    // time minus paused time. For example, 5 h total with 1 h paused shows 4 h.
                    // The second FormatTime argument is the inverse of DisplayTimeRounded.
                    lstProjects.Items.Add(
                        new ListViewItem(
                            new string[]
                            {
                                project.Name,
                                project.Created.ToString(),
                                // global uptime
                                Common.Format.FormatTime(
                                    project.TotalProjectTime.Subtract(
                                        project.TotalProjectTimePaused),
                                    !settings.DisplayTimeRounded,
                                    false
                                )
                            }
                        )
                    );
                }
            }

            // Both branches fit columns to their content. Only a populated list then resizes the
            // time column (index 2) to its header width.
            if (lstProjects.Items.Count > 0)
            {
                lstProjects.AutoResizeColumns(
                    ColumnHeaderAutoResizeStyle.ColumnContent);

                lstProjects.AutoResizeColumn(2,
                    ColumnHeaderAutoResizeStyle.HeaderSize);


            }
            else
            {
                // With no active projects the list stays empty, so only the content-based sizing
                // is applied.
                lstProjects.AutoResizeColumns(
                    ColumnHeaderAutoResizeStyle.ColumnContent);
            }

        }
    }
}

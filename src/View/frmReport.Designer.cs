using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace WorkTix.View
{
    public partial class frmReport
    {
        /// <summary>
        /// Creates the controls: the selection group shows first, the tab control once a report is
        /// generated. Every chart has the chart area "MainArea", the legend "Legend1" and the shared
        /// context menu cmsGraphs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReport));
            ChartArea chartArea;
            Legend legend;
            this.tabControl1 = new TabControl();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.tabPage4 = new TabPage();
            this.tabPage6 = new TabPage();
            this.tabPage7 = new TabPage();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.tableLayoutPanel6 = new TableLayoutPanel();
            this.tableLayoutPanel7 = new TableLayoutPanel();
            this.tableLayoutPanel8 = new TableLayoutPanel();
            this.tableLayoutPanel9 = new TableLayoutPanel();
            this.crtTotalTimePerProjectPerDay = new Chart();
            this.crtTotalTimePerProjectPie = new Chart();
            this.crtTotalTimePerProjectPerActivity = new Chart();
            this.crtTotalTimePerActivityPie = new Chart();
            this.crtBillableTimePerProjectPerDay = new Chart();
            this.crtBillableTimePerProjectPie = new Chart();
            this.crtBillableAmountPerProject = new Chart();
            this.crtBillableAmountPerProjectPie = new Chart();
            this.crtProductivityPointsPerProjectPerDay = new Chart();
            this.crtProductivityPointsPerProjectPie = new Chart();
            this.crtPointsPerHourPerDay = new Chart();
            this.crtPointsPerHourPerProjectPie = new Chart();
            this.crtWindowCaptionsTimePieTop20 = new Chart();
            this.lstLogEntriesDetailed = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.lstLogEntriesSummary = new ListView();
            this.chkShowTotals = new CheckBox();
            this.chkShowProductivityPoints = new CheckBox();
            this.chkShowLogNotes = new CheckBox();
            this.chkShowWindowCaptions = new CheckBox();
            this.cmdTXT = new Button();
            this.cmdCSV = new Button();
            this.cmdICS = new Button();
            this.gbSelection = new GroupBox();
            this.label1 = new Label();
            this.lstProjects = new ListView();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.label4 = new Label();
            this.dtpStartDate = new DateTimePicker();
            this.label5 = new Label();
            this.dtpEndDate = new DateTimePicker();
            this.chkSelectAllDates = new CheckBox();
            this.cmdSelect = new Button();
            this.cmdDeselect = new Button();
            this.cmdGenerate = new Button();
            this.cmdClose = new Button();
            this.sfdExportFile = new SaveFileDialog();
            this.imlImages = new ImageList(this.components);
            this.cmsGraphs = new ContextMenuStrip(this.components);
            this.mnuSaveImage = new ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.TabIndex = 1;
            this.tabControl1.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tableLayoutPanel1);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "Logged Time";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.tableLayoutPanel2);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.TabIndex = 1;
            this.tabPage3.Text = "Billable";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.tableLayoutPanel3);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.TabIndex = 2;
            this.tabPage4.Text = "Productivity";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.tableLayoutPanel4);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.TabIndex = 3;
            this.tabPage6.Text = "Window Captions";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.tableLayoutPanel5);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.TabIndex = 4;
            this.tabPage7.Text = "Log Entries";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.crtTotalTimePerProjectPerDay, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.crtTotalTimePerProjectPie, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.crtTotalTimePerProjectPerActivity, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.crtTotalTimePerActivityPie, 1, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.crtBillableTimePerProjectPerDay, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.crtBillableTimePerProjectPie, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.crtBillableAmountPerProject, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.crtBillableAmountPerProjectPie, 1, 1);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.crtProductivityPointsPerProjectPerDay, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.crtProductivityPointsPerProjectPie, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.crtPointsPerHourPerDay, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.crtPointsPerHourPerProjectPie, 1, 1);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.crtWindowCaptionsTimePieTop20, 0, 0);
            this.tableLayoutPanel4.Dock = DockStyle.Fill;
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // crtTotalTimePerProjectPerDay
            // 
            chartArea = new ChartArea();
            chartArea.Name = "MainArea";
            this.crtTotalTimePerProjectPerDay.ChartAreas.Add(chartArea);
            legend = new Legend();
            legend.Name = "Legend1";
            this.crtTotalTimePerProjectPerDay.Legends.Add(legend);
            this.crtTotalTimePerProjectPerDay.ContextMenuStrip = this.cmsGraphs;
            this.crtTotalTimePerProjectPerDay.Dock = DockStyle.Fill;
            this.crtTotalTimePerProjectPerDay.Name = "crtTotalTimePerProjectPerDay";
            this.crtTotalTimePerProjectPerDay.TabIndex = 0;
            this.crtTotalTimePerProjectPerDay.Customize += new EventHandler(this.crtTotalTimePerProjectPerDay_Customize);
            // 
            // crtTotalTimePerProjectPie
            // 
            chartArea = new ChartArea();
            chartArea.Name = "MainArea";
            this.crtTotalTimePerProjectPie.ChartAreas.Add(chartArea);
            legend = new Legend();
            legend.Name = "Legend1";
            this.crtTotalTimePerProjectPie.Legends.Add(legend);
            this.crtTotalTimePerProjectPie.ContextMenuStrip = this.cmsGraphs;
            this.crtTotalTimePerProjectPie.Dock = DockStyle.Fill;
            this.crtTotalTimePerProjectPie.Name = "crtTotalTimePerProjectPie";
            this.crtTotalTimePerProjectPie.TabIndex = 1;
            // 
            // crtTotalTimePerProjectPerActivity
            // 
            chartArea = new ChartArea();
            chartArea.Name = "MainArea";
            this.crtTotalTimePerProjectPerActivity.ChartAreas.Add(chartArea);
            legend = new Legend();
            legend.Name = "Legend1";
            this.crtTotalTimePerProjectPerActivity.Legends.Add(legend);
            this.crtTotalTimePerProjectPerActivity.ContextMenuStrip = this.cmsGraphs;
            this.crtTotalTimePerProjectPerActivity.Dock = DockStyle.Fill;
            this.crtTotalTimePerProjectPerActivity.Name = "crtTotalTimePerProjectPerActivity";
            this.crtTotalTimePerProjectPerActivity.TabIndex = 2;
            this.crtTotalTimePerProjectPerActivity.Customize += new EventHandler(this.crtTotalTimePerProjectPerActivity_Customize);
            // 
            // crtTotalTimePerActivityPie
            // 
            chartArea = new ChartArea();
            chartArea.Name = "MainArea";
            this.crtTotalTimePerActivityPie.ChartAreas.Add(chartArea);
            legend = new Legend();
            legend.Name = "Legend1";
            this.crtTotalTimePerActivityPie.Legends.Add(legend);
            this.crtTotalTimePerActivityPie.ContextMenuStrip = this.cmsGraphs;
            this.crtTotalTimePerActivityPie.Dock = DockStyle.Fill;
            this.crtTotalTimePerActivityPie.Name = "crtTotalTimePerActivityPie";
            this.crtTotalTimePerActivityPie.TabIndex = 3;
            // 
            // crtBillableTimePerProjectPerDay
            // 
            chartArea = new ChartArea();
            chartArea.Name = "MainArea";
            this.crtBillableTimePerProjectPerDay.ChartAreas.Add(chartArea);
            legend = new Legend();
            legend.Name = "Legend1";
            this.crtBillableTimePerProjectPerDay.Legends.Add(legend);
            this.crtBillableTimePerProjectPerDay.ContextMenuStrip = this.cmsGraphs;
            this.crtBillableTimePerProjectPerDay.Dock = DockStyle.Fill;
            this.crtBillableTimePerProjectPerDay.Name = "crtBillableTimePerProjectPerDay";
            this.crtBillableTimePerProjectPerDay.TabIndex = 0;
            this.crtBillableTimePerProjectPerDay.Customize += new EventHandler(this.crtBillableTimePerProjectPerDay_Customize);
            // 
            // crtBillableTimePerProjectPie
            // 
            chartArea = new ChartArea();
            chartArea.Name = "MainArea";
            this.crtBillableTimePerProjectPie.ChartAreas.Add(chartArea);
            legend = new Legend();
            legend.Name = "Legend1";
            this.crtBillableTimePerProjectPie.Legends.Add(legend);
            this.crtBillableTimePerProjectPie.ContextMenuStrip = this.cmsGraphs;
            this.crtBillableTimePerProjectPie.Dock = DockStyle.Fill;
            this.crtBillableTimePerProjectPie.Name = "crtBillableTimePerProjectPie";
            this.crtBillableTimePerProjectPie.TabIndex = 1;
            // 
            // crtBillableAmountPerProject
            // 
            chartArea = new ChartArea();
            chartArea.Name = "MainArea";
            this.crtBillableAmountPerProject.ChartAreas.Add(chartArea);
            legend = new Legend();
            legend.Name = "Legend1";
            this.crtBillableAmountPerProject.Legends.Add(legend);
            this.crtBillableAmountPerProject.ContextMenuStrip = this.cmsGraphs;
            this.crtBillableAmountPerProject.Dock = DockStyle.Fill;
            this.crtBillableAmountPerProject.Name = "crtBillableAmountPerProject";
            this.crtBillableAmountPerProject.TabIndex = 2;
            this.crtBillableAmountPerProject.Customize += new EventHandler(this.crtBillableAmountPerProject_Customize);
            // 
            // crtBillableAmountPerProjectPie
            // 
            chartArea = new ChartArea();
            chartArea.Name = "MainArea";
            this.crtBillableAmountPerProjectPie.ChartAreas.Add(chartArea);
            legend = new Legend();
            legend.Name = "Legend1";
            this.crtBillableAmountPerProjectPie.Legends.Add(legend);
            this.crtBillableAmountPerProjectPie.ContextMenuStrip = this.cmsGraphs;
            this.crtBillableAmountPerProjectPie.Dock = DockStyle.Fill;
            this.crtBillableAmountPerProjectPie.Name = "crtBillableAmountPerProjectPie";
            this.crtBillableAmountPerProjectPie.TabIndex = 3;
            // 
            // crtProductivityPointsPerProjectPerDay
            // 
            chartArea = new ChartArea();
            chartArea.Name = "MainArea";
            this.crtProductivityPointsPerProjectPerDay.ChartAreas.Add(chartArea);
            legend = new Legend();
            legend.Name = "Legend1";
            this.crtProductivityPointsPerProjectPerDay.Legends.Add(legend);
            this.crtProductivityPointsPerProjectPerDay.ContextMenuStrip = this.cmsGraphs;
            this.crtProductivityPointsPerProjectPerDay.Dock = DockStyle.Fill;
            this.crtProductivityPointsPerProjectPerDay.Name = "crtProductivityPointsPerProjectPerDay";
            this.crtProductivityPointsPerProjectPerDay.TabIndex = 0;
            // 
            // crtProductivityPointsPerProjectPie
            // 
            chartArea = new ChartArea();
            chartArea.Name = "MainArea";
            this.crtProductivityPointsPerProjectPie.ChartAreas.Add(chartArea);
            legend = new Legend();
            legend.Name = "Legend1";
            this.crtProductivityPointsPerProjectPie.Legends.Add(legend);
            this.crtProductivityPointsPerProjectPie.ContextMenuStrip = this.cmsGraphs;
            this.crtProductivityPointsPerProjectPie.Dock = DockStyle.Fill;
            this.crtProductivityPointsPerProjectPie.Name = "crtProductivityPointsPerProjectPie";
            this.crtProductivityPointsPerProjectPie.TabIndex = 1;
            // 
            // crtPointsPerHourPerDay
            // 
            chartArea = new ChartArea();
            chartArea.Name = "MainArea";
            this.crtPointsPerHourPerDay.ChartAreas.Add(chartArea);
            legend = new Legend();
            legend.Name = "Legend1";
            this.crtPointsPerHourPerDay.Legends.Add(legend);
            this.crtPointsPerHourPerDay.ContextMenuStrip = this.cmsGraphs;
            this.crtPointsPerHourPerDay.Dock = DockStyle.Fill;
            this.crtPointsPerHourPerDay.Name = "crtPointsPerHourPerDay";
            this.crtPointsPerHourPerDay.TabIndex = 2;
            // 
            // crtPointsPerHourPerProjectPie
            // 
            chartArea = new ChartArea();
            chartArea.Name = "MainArea";
            this.crtPointsPerHourPerProjectPie.ChartAreas.Add(chartArea);
            legend = new Legend();
            legend.Name = "Legend1";
            this.crtPointsPerHourPerProjectPie.Legends.Add(legend);
            this.crtPointsPerHourPerProjectPie.ContextMenuStrip = this.cmsGraphs;
            this.crtPointsPerHourPerProjectPie.Dock = DockStyle.Fill;
            this.crtPointsPerHourPerProjectPie.Name = "crtPointsPerHourPerProjectPie";
            this.crtPointsPerHourPerProjectPie.TabIndex = 3;
            // 
            // crtWindowCaptionsTimePieTop20
            // 
            chartArea = new ChartArea();
            chartArea.Name = "MainArea";
            this.crtWindowCaptionsTimePieTop20.ChartAreas.Add(chartArea);
            legend = new Legend();
            legend.Name = "Legend1";
            this.crtWindowCaptionsTimePieTop20.Legends.Add(legend);
            this.crtWindowCaptionsTimePieTop20.ContextMenuStrip = this.cmsGraphs;
            this.crtWindowCaptionsTimePieTop20.Dock = DockStyle.Fill;
            this.crtWindowCaptionsTimePieTop20.Name = "crtWindowCaptionsTimePieTop20";
            this.crtWindowCaptionsTimePieTop20.TabIndex = 0;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel8, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.lstLogEntriesDetailed, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.lstLogEntriesSummary, 0, 2);
            this.tableLayoutPanel5.Dock = DockStyle.Fill;
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.ColumnCount = 8;
            this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel8.RowCount = 1;
            this.tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel8.Controls.Add(this.chkShowTotals, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.chkShowProductivityPoints, 1, 0);
            this.tableLayoutPanel8.Controls.Add(this.chkShowLogNotes, 2, 0);
            this.tableLayoutPanel8.Controls.Add(this.chkShowWindowCaptions, 3, 0);
            this.tableLayoutPanel8.Controls.Add(this.cmdTXT, 5, 0);
            this.tableLayoutPanel8.Controls.Add(this.cmdCSV, 6, 0);
            this.tableLayoutPanel8.Controls.Add(this.cmdICS, 7, 0);
            this.tableLayoutPanel8.Dock = DockStyle.Fill;
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.AutoSize = true;
            // 
            // chkShowTotals
            // 
            this.chkShowTotals.AutoSize = true;
            this.chkShowTotals.Checked = true;
            this.chkShowTotals.CheckState = CheckState.Checked;
            this.chkShowTotals.Name = "chkShowTotals";
            this.chkShowTotals.TabIndex = 0;
            this.chkShowTotals.Text = "Show Totals";
            this.chkShowTotals.UseVisualStyleBackColor = true;
            this.chkShowTotals.CheckedChanged += new EventHandler(this.chkShowTotals_CheckedChanged);
            // 
            // chkShowProductivityPoints
            // 
            this.chkShowProductivityPoints.AutoSize = true;
            this.chkShowProductivityPoints.Name = "chkShowProductivityPoints";
            this.chkShowProductivityPoints.TabIndex = 1;
            this.chkShowProductivityPoints.Text = "Show Productivity Points";
            this.chkShowProductivityPoints.UseVisualStyleBackColor = true;
            this.chkShowProductivityPoints.CheckedChanged += new EventHandler(this.chkShowProductivityPoints_CheckedChanged);
            // 
            // chkShowLogNotes
            // 
            this.chkShowLogNotes.AutoSize = true;
            this.chkShowLogNotes.Name = "chkShowLogNotes";
            this.chkShowLogNotes.TabIndex = 2;
            this.chkShowLogNotes.Text = "Show Log Notes";
            this.chkShowLogNotes.UseVisualStyleBackColor = true;
            this.chkShowLogNotes.CheckedChanged += new EventHandler(this.chkShowLogNotes_CheckedChanged);
            // 
            // chkShowWindowCaptions
            // 
            this.chkShowWindowCaptions.AutoSize = true;
            this.chkShowWindowCaptions.Name = "chkShowWindowCaptions";
            this.chkShowWindowCaptions.TabIndex = 3;
            this.chkShowWindowCaptions.Text = "Show Window Captions";
            this.chkShowWindowCaptions.UseVisualStyleBackColor = true;
            this.chkShowWindowCaptions.CheckedChanged += new EventHandler(this.chkShowWindowCaptions_CheckedChanged);
            // 
            // cmdTXT
            // 
            this.cmdTXT.Name = "cmdTXT";
            this.cmdTXT.Size = new Size(100, 30);
            this.cmdTXT.TabIndex = 4;
            this.cmdTXT.Text = "Export &TXT";
            this.cmdTXT.UseVisualStyleBackColor = true;
            this.cmdTXT.Click += new EventHandler(this.cmdTXT_Click);
            // 
            // cmdCSV
            // 
            this.cmdCSV.Name = "cmdCSV";
            this.cmdCSV.Size = new Size(100, 30);
            this.cmdCSV.TabIndex = 5;
            this.cmdCSV.Text = "Export &CSV";
            this.cmdCSV.UseVisualStyleBackColor = true;
            this.cmdCSV.Click += new EventHandler(this.cmdCSV_Click);
            // 
            // cmdICS
            // 
            this.cmdICS.Name = "cmdICS";
            this.cmdICS.Size = new Size(100, 30);
            this.cmdICS.TabIndex = 6;
            this.cmdICS.Text = "Export &iCalendar";
            this.cmdICS.UseVisualStyleBackColor = true;
            this.cmdICS.Click += new EventHandler(this.cmdICS_Click);
            // 
            // lstLogEntriesDetailed
            // 
            this.lstLogEntriesDetailed.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
            this.lstLogEntriesDetailed.Dock = DockStyle.Fill;
            this.lstLogEntriesDetailed.FullRowSelect = true;
            this.lstLogEntriesDetailed.Name = "lstLogEntriesDetailed";
            this.lstLogEntriesDetailed.TabIndex = 1;
            this.lstLogEntriesDetailed.View = System.Windows.Forms.View.Details;
            this.columnHeader1.Text = "Log Entry";
            this.columnHeader1.Width = 300;
            this.columnHeader2.Text = "Value";
            this.columnHeader2.Width = 200;
            // 
            // lstLogEntriesSummary
            // 
            this.lstLogEntriesSummary.Dock = DockStyle.Fill;
            this.lstLogEntriesSummary.FullRowSelect = true;
            this.lstLogEntriesSummary.Name = "lstLogEntriesSummary";
            this.lstLogEntriesSummary.TabIndex = 2;
            this.lstLogEntriesSummary.View = System.Windows.Forms.View.Details;
            // 
            // gbSelection
            // 
            this.gbSelection.Controls.Add(this.tableLayoutPanel6);
            this.gbSelection.Dock = DockStyle.Fill;
            this.gbSelection.Name = "gbSelection";
            this.gbSelection.TabIndex = 0;
            this.gbSelection.TabStop = false;
            this.gbSelection.Text = "Report Selection";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel6.RowCount = 4;
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel6.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.lstProjects, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel7, 0, 2);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel9, 0, 3);
            this.tableLayoutPanel6.Dock = DockStyle.Fill;
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Select the projects and the dates of the report.";
            // 
            // lstProjects
            // 
            this.lstProjects.CheckBoxes = true;
            this.lstProjects.Columns.AddRange(new ColumnHeader[] { this.columnHeader3, this.columnHeader4, this.columnHeader5 });
            this.lstProjects.Dock = DockStyle.Fill;
            this.lstProjects.FullRowSelect = true;
            this.lstProjects.Name = "lstProjects";
            this.lstProjects.TabIndex = 1;
            this.lstProjects.View = System.Windows.Forms.View.Details;
            this.lstProjects.ItemChecked += new ItemCheckedEventHandler(this.lstProjects_ItemChecked);
            this.columnHeader3.Text = "Project";
            this.columnHeader4.Text = "Created";
            this.columnHeader5.Text = "Time";
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 5;
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel7.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.dtpStartDate, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.label5, 2, 0);
            this.tableLayoutPanel7.Controls.Add(this.dtpEndDate, 3, 0);
            this.tableLayoutPanel7.Controls.Add(this.chkSelectAllDates, 4, 0);
            this.tableLayoutPanel7.Dock = DockStyle.Fill;
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.AutoSize = true;
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Name = "label4";
            this.label4.TabIndex = 0;
            this.label4.Text = "Start:";
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Format = DateTimePickerFormat.Custom;
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new Size(300, 20);
            this.dtpStartDate.TabIndex = 1;
            this.dtpStartDate.ValueChanged += new EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.Name = "label5";
            this.label5.TabIndex = 2;
            this.label5.Text = "End:";
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Format = DateTimePickerFormat.Custom;
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new Size(300, 20);
            this.dtpEndDate.TabIndex = 3;
            this.dtpEndDate.ValueChanged += new EventHandler(this.dtpEndDate_ValueChanged);
            // 
            // chkSelectAllDates
            // 
            this.chkSelectAllDates.AutoSize = true;
            this.chkSelectAllDates.Name = "chkSelectAllDates";
            this.chkSelectAllDates.TabIndex = 4;
            this.chkSelectAllDates.Text = "All Dates";
            this.chkSelectAllDates.UseVisualStyleBackColor = true;
            this.chkSelectAllDates.CheckedChanged += new EventHandler(this.chkSelectAllDates_CheckedChanged);
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.ColumnCount = 5;
            this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel9.RowCount = 1;
            this.tableLayoutPanel9.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel9.Controls.Add(this.cmdSelect, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.cmdDeselect, 1, 0);
            this.tableLayoutPanel9.Controls.Add(this.cmdGenerate, 3, 0);
            this.tableLayoutPanel9.Controls.Add(this.cmdClose, 4, 0);
            this.tableLayoutPanel9.Dock = DockStyle.Fill;
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.AutoSize = true;
            // 
            // cmdSelect
            // 
            this.cmdSelect.Name = "cmdSelect";
            this.cmdSelect.Size = new Size(100, 30);
            this.cmdSelect.TabIndex = 0;
            this.cmdSelect.Text = "&Select All";
            this.cmdSelect.UseVisualStyleBackColor = true;
            this.cmdSelect.Click += new EventHandler(this.cmdSelect_Click);
            // 
            // cmdDeselect
            // 
            this.cmdDeselect.Name = "cmdDeselect";
            this.cmdDeselect.Size = new Size(100, 30);
            this.cmdDeselect.TabIndex = 1;
            this.cmdDeselect.Text = "&Deselect All";
            this.cmdDeselect.UseVisualStyleBackColor = true;
            this.cmdDeselect.Click += new EventHandler(this.cmdDeselect_Click);
            // 
            // cmdGenerate
            // 
            this.cmdGenerate.Name = "cmdGenerate";
            this.cmdGenerate.Size = new Size(100, 30);
            this.cmdGenerate.TabIndex = 2;
            this.cmdGenerate.Text = "&Generate";
            this.cmdGenerate.UseVisualStyleBackColor = true;
            this.cmdGenerate.Click += new EventHandler(this.cmdGenerate_Click);
            this.cmdGenerate.Enabled = false;
            // 
            // cmdClose
            // 
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new Size(100, 30);
            this.cmdClose.TabIndex = 3;
            this.cmdClose.Text = "&Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new EventHandler(this.cmdClose_Click);
            // 
            // imlImages
            // 
            this.imlImages.ColorDepth = ColorDepth.Depth32Bit;
            this.imlImages.ImageSize = new Size(16, 16);
            this.imlImages.TransparentColor = Color.Transparent;
            // 
            // cmsGraphs
            // 
            this.cmsGraphs.Items.AddRange(new ToolStripItem[] { this.mnuSaveImage });
            this.cmsGraphs.Name = "cmsGraphs";
            // 
            // mnuSaveImage
            // 
            this.mnuSaveImage.Name = "mnuSaveImage";
            this.mnuSaveImage.Text = "&Save Image...";
            this.mnuSaveImage.Click += new EventHandler(this.mnuSaveImage_Click);
            // 
            // frmReport
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.gbSelection);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmReport";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Report";
            this.Load += new EventHandler(this.frmReport_Load);
            this.KeyDown += new KeyEventHandler(this.frmReport_KeyDown);
            this.ResumeLayout(false);
        }
    }
}

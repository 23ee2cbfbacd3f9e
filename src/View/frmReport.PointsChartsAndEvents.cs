/*
 * Builds the billable-amount, productivity-points and window-caption charts of the report form,
 * and handles the form's buttons, date pickers and project list. Each render method clears its
 * chart and reads the log entries of selectedProjectsWithLogItems between startTime and endTime.
 * It groups them by project name, by day or by window caption, builds a series through
 * prepareNewGraphSeries, sets the point labels, then adds the series to the chart. The Customize
 * handlers rewrite Y-axis labels as times or currency. The control handlers enable Generate only
 * while at least one project is checked and the start date is before the end date; Generate then
 * fixes the projects and the date range and calls generateReport.
 */
using System;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms.DataVisualization.Charting;
using WorkTix.Common;
using WorkTix.Model;

namespace WorkTix.View
{
    public partial class frmReport : Form
    {

        /// <summary>
        /// Flattens the entries of all selected projects and groups them by project name, so two
        /// projects with the same name share one slice. Each entry's CalculateBillableAmount is
        /// summed, and the groups are sorted largest first so the biggest slice is drawn first.
        /// </summary>
        private void renderBillableAmountPerProjectPie()
        {
            // Clearing first keeps a repeated Generate from stacking a second set of series onto
            // the chart.
            crtBillableAmountPerProjectPie.Series.Clear();

            var projects = selectedProjectsWithLogItems.SelectMany(i => i.GetLogEntries(startTime, endTime)).GroupBy(logs => logs.project.Name).Select(
                g => new { ProjectName = g.Key, BillableAmount = (double)g.Sum(i => GenericMethods.CalculateBillableAmount(i)) }
                ).OrderByDescending(j => j.BillableAmount).ToList();

            // Add Series
            Series series = prepareNewGraphSeries(SeriesChartType.Doughnut, "Billable Totals",
                projects.Select(x => x.ProjectName).ToList(),
                projects.Select(y => y.BillableAmount).ToList()
                );

            // Hide the labels of small sections
            double totalBillableAmount = series.Points.Sum(i => i.YValues[0]);
            // #VALX is the chart keyword for the point's X value, here the project name, followed
            // by the amount as currency.
            foreach (DataPoint point in series.Points)
            {
                point.Label = "#VALX, " + point.YValues[0].ToString("c", Format.CurrentFormatProvider);

                // Hides a label when the amount is under 1 or under 15% of the total; with a total
                // of 1000, a 120 slice (12%) loses its label and a 200 slice keeps it. When the
                // total is 0 every value is below 1, so the division never decides.
                if (point.YValues[0] < 1 || point.YValues[0] / totalBillableAmount < 0.15)
                {
                    point["PieLabelStyle"] = "Disabled";
                }
            }

            crtBillableAmountPerProjectPie.Series.Add(series);

        }


        /// <summary>
        /// Draws the two billable-time charts, then the two billable-amount charts.
        /// </summary>
        private void renderBillableTime()
        {
            renderBillableTimePerProjectPerDay();
            renderProjectBillableTimeTotalsPie();
            renderBillableAmountPerProjectPerDay();
            renderBillableAmountPerProjectPie();
        }

        /// <summary>
        /// Draws one stacked-column series per project, with one column per day. Entries are
        /// bucketed by the date of their start, and only positive productivityPoints are summed, so
        /// zero or negative entries add nothing.
        /// </summary>
        private void renderProductivityPointsPerProjectPerDay()
        {
            crtProductivityPointsPerProjectPerDay.Series.Clear();


            foreach (Project project in selectedProjectsWithLogItems)
            {

                // Get the total points from each date for this project
                var points = project.GetLogEntries(startTime, endTime).GroupBy(logs => logs.start.Date).Select(
                    g => new { Date = g.Key, Points = (double)g.Where(i => i.productivityPoints > 0).Sum(i => i.productivityPoints) }
                    ).ToList();
            
                // Add all missing dates to the list
                foreach (DateTime dat in uniqueDates)
                {
                    // Pads each date of uniqueDates that has no entries with a zero point, so that
                    // every project's series covers the same dates and the stacked columns line
                    // up.
                    if (!points.Any(i => i.Date.Equals(dat)))
                    {
                        points.Add(new { Date = dat, Points = 0d });
                    }
                }

                // The padded dates were appended at the end, so the list is sorted again to put
                // the X values in date order.
                points = points.OrderBy(x => x.Date).ToList();
                
                // Add Series
                Series series = prepareNewGraphSeries(SeriesChartType.StackedColumn, project.Name,
                    points.Select(x => x.Date).ToList(),
                    points.Select(y => y.Points).ToList()
                    );

                foreach (DataPoint point in series.Points)
                {
                    // Labels only columns above 10 points, and only when 10 or fewer days are
                    // shown; a 12-day range gets no labels at all.
                    if (point.YValues[0] > 10 && uniqueDates.Count <= 10)
                    {
                        point.Label = point.YValues[0].ToString("0");
                    }
                }

                crtProductivityPointsPerProjectPerDay.Series.Add(series);
            }
        }

        /// <summary>
        /// Same grouping as the billable-amount pie, but it sums only the positive
        /// productivityPoints of each project.
        /// </summary>
        private void renderProjectProductivityPointsTotalsPie()
        {
            crtProductivityPointsPerProjectPie.Series.Clear();
            var projects = selectedProjectsWithLogItems.SelectMany(i => i.GetLogEntries(startTime, endTime)).GroupBy(logs => logs.project.Name).Select(
                g => new { ProjectName = g.Key, Points = (double)g.Where(i => i.productivityPoints > 0).Sum(i => i.productivityPoints) }
                ).OrderByDescending(j => j.Points).ToList();

            // Add Series
            Series series = prepareNewGraphSeries(SeriesChartType.Doughnut, "Productivity Points Totals",
                projects.Select(x => x.ProjectName).ToList(),
                projects.Select(y => y.Points).ToList()
                );

            // Hide the labels of small sections
            double totalPoints = series.Points.Sum(i => i.YValues[0]);
            foreach (DataPoint point in series.Points)
            {
                point.Label = "#VALX, " + point.YValues[0].ToString("0");

                if (point.YValues[0] < 1 || point.YValues[0] / totalPoints < 0.15)
                {
                    point["PieLabelStyle"] = "Disabled";
                }
            }

            crtProductivityPointsPerProjectPie.Series.Add(series);

        }

        /// <summary>
        /// Rate for a day is the sum of positive points divided by the active hours of the entries
        /// that have positive points, so time spent on entries without points does not lower it.
        /// For example, 30 points over 2.5 hours gives 12. A day with zero such hours gets a rate
        /// of 0 rather than a division by zero.
        /// </summary>
        private void renderProductivityPointsRatePerDay()
        {
            crtPointsPerHourPerDay.Series.Clear();


            // Get the average points per hour from each date
            var rates = selectedProjectsWithLogItems.SelectMany(i => i.GetLogEntries(startTime, endTime)).GroupBy(logs => logs.start.Date).Select(
                g => new { Date = g.Key, Points = (double)g.Where(i => i.productivityPoints > 0).Sum(i => i.productivityPoints), Hours = g.Where(i => i.productivityPoints > 0).Sum(i => GenericMethods.GetActiveTime(i).TotalHours) }
                ).Select(x => new { Date = x.Date, Rate = x.Hours > 0 ? x.Points / x.Hours : 0d }).ToList();

            // Add all missing dates to the list
            foreach (DateTime dat in uniqueDates)
            {
                // Adds a zero rate for each date of uniqueDates with no entries, so the X axis
                // shows every day of the range.
                if (!rates.Any(i => i.Date.Equals(dat)))
                {
                    rates.Add(new { Date = dat, Rate = 0d });
                }
            }

            rates = rates.OrderBy(x => x.Date).ToList();
                
            // Add Series
            Series series = prepareNewGraphSeries(SeriesChartType.Column, "Average points per hour",
                rates.Select(x => x.Date).ToList(),
                rates.Select(y => y.Rate).ToList()
                );

            foreach (DataPoint point in series.Points)
            {
                // This chart labels at 10 or more, unlike the stacked chart, which needs more than
                // 10.
                if (point.YValues[0] >= 10 && uniqueDates.Count <= 10)
                {
                    point.Label = point.YValues[0].ToString("0");
                }
            }

            crtPointsPerHourPerDay.Series.Add(series);
        }

        /// <summary>
        /// The slices are per-project rates, computed like the daily rate, so the 15% label
        /// threshold below is measured against the sum of the rates rather than against total
        /// points.
        /// </summary>
        private void renderProductivityPointsRatePerProjectPie()
        {
            crtPointsPerHourPerProjectPie.Series.Clear();
            var projects = selectedProjectsWithLogItems.SelectMany(i => i.GetLogEntries(startTime, endTime)).GroupBy(logs => logs.project.Name).Select(
                g => new { ProjectName = g.Key, Points = (double)g.Where(i => i.productivityPoints > 0).Sum(i => i.productivityPoints), Hours = g.Where(i => i.productivityPoints > 0).Sum(i => GenericMethods.GetActiveTime(i).TotalHours) }
                ).Select(x => new { ProjectName = x.ProjectName, Rate = x.Hours > 0 ? x.Points / x.Hours : 0d }).OrderByDescending(j => j.Rate).ToList();

            // Add Series
            Series series = prepareNewGraphSeries(SeriesChartType.Doughnut, "Average Points per Hour",
                projects.Select(x => x.ProjectName).ToList(),
                projects.Select(y => y.Rate).ToList()
                );

            // Hide the labels of small sections
            double totalPoints = series.Points.Sum(i => i.YValues[0]);
            foreach (DataPoint point in series.Points)
            {
                point.Label = "#VALX, " + point.YValues[0].ToString("0");

                if (point.YValues[0] < 1 || point.YValues[0] / totalPoints < 0.15)
                {
                    point["PieLabelStyle"] = "Disabled";
                }
            }

            crtPointsPerHourPerProjectPie.Series.Add(series);

        }

        /// <summary>
        /// Draws the productivity charts in this order: daily stacked points, points pie, daily
        /// rate, rate pie.
        /// </summary>
        private void renderProductivityPoints()
        {
            renderProductivityPointsPerProjectPerDay();
            renderProjectProductivityPointsTotalsPie();
            renderProductivityPointsRatePerDay();
            renderProductivityPointsRatePerProjectPie();
        }


        /// <summary>
        /// Groups every window caption of every entry by its text and keeps the 20 largest totals.
        /// The "Windows Desktop" durations are filtered out inside the group, so that caption still
        /// forms a group, but with a total of 0.
        /// </summary>
        private void renderWindowCaptionsTime()
        {
            crtWindowCaptionsTimePieTop20.Series.Clear();
            var captionTimes = selectedProjectsWithLogItems.SelectMany(i => i.GetLogEntries(startTime, endTime).SelectMany(j => j.windowCaptions)).GroupBy(captions => captions.caption).Select(
                g => new { Caption = g.Key, Time = g.Where(i => i.caption != "Windows Desktop").Sum(i => i.duration) }
                ).OrderByDescending(j => j.Time).Take(20).ToList();

            // Add Series
            Series series = prepareNewGraphSeries(SeriesChartType.Doughnut, "Logged Time per Window Caption",
                captionTimes.Select(x => x.Caption).ToList(),
                captionTimes.Select(y => y.Time).ToList()
                );
            // CollectedThreshold=2 merges slices under 2% of the pie into one collected slice, and
            // CollectedSliceExploded pulls that slice out from the ring.
            series.CustomProperties += ", CollectedSliceExploded=True, CollectedThreshold=2";

            // Hide the labels of small sections
            double totalDuration = series.Points.Sum(i => i.YValues[0]);
            foreach (DataPoint point in series.Points)
            {

                // The summed durations are treated as seconds. Rounding is turned off when
                // settings.DisplayTimeRounded is false, because the flag is passed negated.
                point.Label = "#VALX, " + Format.FormatTime(new TimeSpan(0, 0, (int)point.YValues[0]), !settings.DisplayTimeRounded, false);
                
                // Uses an 8% cutoff instead of the 15% used by the other pies, so more of the 20
                // slices keep their labels.
                if (point.YValues[0] < 1 || point.YValues[0] / totalDuration < 0.08)
                {
                    point["PieLabelStyle"] = "Disabled";
                }
            }

            crtWindowCaptionsTimePieTop20.Series.Add(series);
        }

        private void renderWindowCaptions()
        {
            renderWindowCaptionsTime();
        }

        #region Event Handlers

        /// <summary>
        /// For each custom Y-axis label, takes the midpoint of its range as seconds and shows it as
        /// a time. A label spanning 3600 to 7200 gets a middle of 1800, giving 5400 seconds, which
        /// is formatted as one and a half hours.
        /// </summary>
        private void crtTotalTimePerProjectPerActivity_Customize(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.DataVisualization.Charting.CustomLabel cl in crtTotalTimePerProjectPerActivity.ChartAreas[0].AxisY.CustomLabels)
            {
                double middleValue = Math.Abs(cl.ToPosition - cl.FromPosition) / 2;
                cl.Text = Format.FormatTime(new TimeSpan(0, 0, (int)(cl.FromPosition + middleValue)), !settings.DisplayTimeRounded, false);
            }
        }

        private void crtTotalTimePerProjectPerDay_Customize(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.DataVisualization.Charting.CustomLabel cl in crtTotalTimePerProjectPerDay.ChartAreas[0].AxisY.CustomLabels)
            {
                double middleValue = Math.Abs(cl.ToPosition - cl.FromPosition) / 2;
                cl.Text = Format.FormatTime(new TimeSpan(0, 0, (int)(cl.FromPosition + middleValue)), !settings.DisplayTimeRounded, false);
            }
        }

        private void frmReport_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
        #endregion

        private void crtBillableTimePerProjectPerDay_Customize(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.DataVisualization.Charting.CustomLabel cl in crtBillableTimePerProjectPerDay.ChartAreas[0].AxisY.CustomLabels)
            {
                double middleValue = Math.Abs(cl.ToPosition - cl.FromPosition) / 2;
                cl.Text = Format.FormatTime(new TimeSpan(0, 0, (int)(cl.FromPosition + middleValue)), !settings.DisplayTimeRounded, false);
            }
        }

        /// <summary>
        /// Same midpoint rule as the time axes, but the value is shown as currency; a label
        /// spanning 100 to 200 reads as 150.
        /// </summary>
        private void crtBillableAmountPerProject_Customize(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.DataVisualization.Charting.CustomLabel cl in crtBillableAmountPerProject.ChartAreas[0].AxisY.CustomLabels)
            {
                double middleValue = Math.Abs(cl.ToPosition - cl.FromPosition) / 2;
                cl.Text = (cl.FromPosition + middleValue).ToString("c", Format.CurrentFormatProvider);
            }
        }

        /// <summary>
        /// The same enable rule is repeated in the three handlers that change its inputs. Equal
        /// start and end dates keep Generate disabled.
        /// </summary>
        private void dtpStartDate_ValueChanged(object sender, EventArgs e)
        {
            cmdGenerate.Enabled = (lstProjects.CheckedItems.Count > 0) && dtpStartDate.Value < dtpEndDate.Value;
        }

        private void dtpEndDate_ValueChanged(object sender, EventArgs e)
        {
            cmdGenerate.Enabled = (lstProjects.CheckedItems.Count > 0) && dtpStartDate.Value < dtpEndDate.Value;
        }

        private void cmdGenerate_Click(object sender, EventArgs e)
        {
            // Rebuilds the selection on each click from the text of the checked items, looked up
            // through settings.GetProject.
            selectedProjects = new List<Project>();
            foreach (ListViewItem item in lstProjects.CheckedItems)
            {
                selectedProjects.Add(settings.GetProject(item.Text));
            }

            // Both buttons stay disabled while the report is generated, so neither a second
            // generation nor a close can start from them meanwhile.
            cmdGenerate.Enabled = false;
            cmdClose.Enabled = false;

            if (chkSelectAllDates.Checked)
            {
                // "All dates" means the ten years up to now; entries older than that are left out
                // of the report.
                startTime = DateTime.Now.AddYears(-10);
                endTime = DateTime.Now;
            }
            else
            {
                startTime = dtpStartDate.Value;
                endTime = dtpEndDate.Value;
            }

            generateReport();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lstProjects_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            cmdGenerate.Enabled = (lstProjects.CheckedItems.Count > 0) && dtpStartDate.Value < dtpEndDate.Value;
        }

        private void chkSelectAllDates_CheckedChanged(object sender, EventArgs e)
        {
            // The pickers keep their values while disabled, but cmdGenerate_Click ignores them as
            // long as the box is checked.
            dtpStartDate.Enabled = !chkSelectAllDates.Checked;
            dtpEndDate.Enabled = !chkSelectAllDates.Checked;
        }
    }
}

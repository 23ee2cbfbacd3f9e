/*
 * Handles the report form's display checkboxes and builds the chart series for logged time,
 * billable time and billable amount. Each checkbox handler rebuilds the entry list through
 * fillLogEntries only once reportGenerated is set, and two of them first check the plus-feature
 * license. Each render method clears its chart, aggregates active seconds or billable amounts from
 * the entries of selectedProjectsWithLogItems between startTime and endTime, and hands matching x
 * and y lists to prepareNewGraphSeries. The stacked column charts pad every project to the same
 * date or activity categories, and the doughnut charts hide labels on small slices.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using WorkTix.Common;
using WorkTix.License;
using WorkTix.Model;

namespace WorkTix.View
{
    public partial class frmReport : Form
    {
        #region Controls

        /// <summary>
        /// Toggling this before any report exists does nothing more than change the checkbox. After
        /// a report is generated, the entry list is rebuilt so the change shows at once.
        /// </summary>
        private void chkShowTotals_CheckedChanged(object sender, EventArgs e)
        {
            if (reportGenerated)
                fillLogEntries();
        }

        private void chkShowWindowCaptions_CheckedChanged(object sender, EventArgs e)
        {
            // The license is checked before the rebuild. If the feature is unavailable and the
            // user has just ticked the box, a warning is shown and the box is unticked again.
            if (LicControl.IsPlusFeatureAvailable(settings.SettingsFileCreated))
            {
                if (reportGenerated)
                    fillLogEntries();
            }
            else if (chkShowWindowCaptions.Checked)
            {
                MessageBox.Show
                (
                    "This feature is not available in this limited unlicensed copy of WorkTix. " +
                        "Please enter a valid license key to enable this feature.",
                    "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Warning
                );

                // Unticking here raises CheckedChanged again, but that second call has Checked
                // false and falls through both branches, so it does not loop.
                chkShowWindowCaptions.Checked = false;
            }
        }

        private void chkShowProductivityPoints_CheckedChanged(object sender, EventArgs e)
        {
            if (reportGenerated)
                fillLogEntries();
        }

        private void chkShowLogNotes_CheckedChanged(object sender, EventArgs e)
        {
            // Uses the same license gate as window captions: licensed copies refresh the list, and
            // unlicensed ones warn and revert the tick.
            if (LicControl.IsPlusFeatureAvailable(settings.SettingsFileCreated))
            {
                if (reportGenerated)
                    fillLogEntries();
            }
            else if (chkShowLogNotes.Checked)
            {
                MessageBox.Show
                (
                    "This feature is not available in this limited unlicensed copy of WorkTix. " +
                        "Please enter a valid license key to enable this feature.",
                    "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Warning
                );

                chkShowLogNotes.Checked = false;
            }
        }

        #endregion Controls

        #region Graphs

        /// <summary>
        /// T and V choose the axis value types. Only DateTime or string for x, and double for y,
        /// are mapped; any other type leaves the series default. DataBindXY pairs the two lists by
        /// index, so callers pass lists of equal length built from the same ordered sequence.
        /// </summary>
        private static Series prepareNewGraphSeries<T, V> (SeriesChartType type, string name, List<T> xValues, List<V> yValues)
        {
            var xValueType = typeof(T);
            var yValueType = typeof(V);

            var series = new Series();
            series.ChartType = type;

            // Pie and doughnut slices start at a fixed 270 degree angle. Because callers sort by
            // descending total, the largest slice always begins at the same spot.
            if (type == SeriesChartType.Pie || type == SeriesChartType.Doughnut)
                series.CustomProperties = "PieStartAngle=270";

            if (xValueType == typeof(DateTime))
                series.XValueType = ChartValueType.Date;
            else if (xValueType == typeof(string))
                series.XValueType = ChartValueType.String;

            if (yValueType == typeof(double))
                series.YValueType = ChartValueType.Double;

            // These names must match a chart area and legend defined on each target chart, or
            // adding the series to that chart fails.
            series.ChartArea = "MainArea";
            series.Legend = "Legend1";
            series.Name = name;
            series.YValuesPerPoint = 1;
            series.SmartLabelStyle.Enabled = true;
            // Smart labels move colliding labels, and this setting hides any that would still
            // overlap.
            series.SmartLabelStyle.IsOverlappedHidden = true;

            series.Points.DataBindXY(xValues, yValues);
            return series;
        }

        #region Logged Time

        /// <summary>
        /// Adds one stacked column series per project, with dates on x and active seconds on y. The
        /// columns stack into a per-day total.
        /// </summary>
        private void renderProjectTimePerDay()
        {
            crtTotalTimePerProjectPerDay.Series.Clear();

            foreach (var project in selectedProjectsWithLogItems)
            {
                // Entries are grouped by the calendar date of their start, so an entry that
                // crosses midnight counts wholly toward its start day.
                var times = project.GetLogEntries(startTime, endTime)
                                .GroupBy(logs => logs.start.Date)
                                .Select(g => new
                                {
                                    Date = g.Key,
                                    SecondsTotal = g.Sum(i => GenericMethods.GetActiveTime(i).TotalSeconds)
                                })
                                .ToList();

                // Adds a zero point for every report date the project has no entries on. For
                // example, with dates Mon, Tue and Wed and entries only on Tue, Mon and Wed get
                // 0.0. The anonymous type needs identical property names and types, so the literal
                // is 0.0 and not 0.
                foreach (var dat in uniqueDates)
                    if (!times.Any(i => i.Date.Equals(dat)))
                        times.Add(new { Date = dat, SecondsTotal = 0.0 });

                // Sorting by date gives every stacked series the same x order, so their columns
                // line up.
                times = times.OrderBy(x => x.Date).ToList();
                var series = prepareNewGraphSeries
                (
                    SeriesChartType.StackedColumn, project.Name,
                    times.Select(x => x.Date).ToList(),
                    times.Select(y => y.SecondsTotal).ToList()
                );

                // Labels are shown only on segments above 1800 seconds and only when at most ten
                // dates are shown. For example, 5400 seconds becomes a label for 1:30:00, with the
                // seconds truncated to int by the cast.
                foreach (DataPoint point in series.Points)
                    if (point.YValues[0] > 1800 && uniqueDates.Count <= 10)
                        point.Label = Common.Format.FormatTime(new TimeSpan(0, 0, (int)point.YValues[0]), !settings.DisplayTimeRounded, false);

                crtTotalTimePerProjectPerDay.Series.Add(series);
            }
        }

        private void renderProjectTimeTotalsPie()
        {
            crtTotalTimePerProjectPie.Series.Clear();
            // Grouping is by project name, so two selected projects with the same name merge into
            // one slice.
            var projectTimes = selectedProjectsWithLogItems.SelectMany(i => i.GetLogEntries(startTime, endTime))
                                    .GroupBy(logs => logs.project.Name)
                                    .Select(g => new
                                    {
                                        ProjectName = g.Key,
                                        SecondsTotal = g.Sum(i => GenericMethods.GetActiveTime(i).TotalSeconds)
                                    })
                                    .OrderByDescending(j => j.SecondsTotal)
                                    .ToList();

            var series = prepareNewGraphSeries
            (
                SeriesChartType.Doughnut, "Project Time Totals",
                projectTimes.Select(x => x.ProjectName).ToList(),
                projectTimes.Select(y => y.SecondsTotal).ToList()
            );

            // The sum is the whole ring. A slice label is hidden when the slice is under 1 second
            // or under 15% of the sum: 1200 of 10000 seconds is 12%, so that label is hidden. If
            // the sum is 0, the division gives NaN, but the under-1 test already hides the label.
            var sum = series.Points.Sum(i => i.YValues[0]);
            foreach (DataPoint point in series.Points)
            {
                // "#VALX" is a chart keyword that is replaced by the slice's x value, here the
                // project name.
                point.Label = "#VALX, " + Common.Format.FormatTime(new TimeSpan(0, 0, (int)point.YValues[0]), !settings.DisplayTimeRounded, false);
                if(point.YValues[0] < 1 || point.YValues[0]/sum < 0.15)
                    point["PieLabelStyle"] = "Disabled";
            }

            crtTotalTimePerProjectPie.Series.Add(series);
        }

        /// <summary>
        /// Works like the per-day chart, but the x axis holds activities and is padded from
        /// uniqueActivities. Each project's series then covers every activity in the same sorted
        /// order.
        /// </summary>
        private void renderProjectTimePerActivity()
        {
            crtTotalTimePerProjectPerActivity.Series.Clear();

            foreach (var project in selectedProjectsWithLogItems)
            {
                var times = project.GetLogEntries(startTime, endTime)
                                .GroupBy(logs => logs.activity)
                                .Select(g => new
                                {
                                    Activity = g.Key,
                                    SecondsTotal = g.Sum(i => GenericMethods.GetActiveTime(i).TotalSeconds)
                                })
                                .ToList();

                foreach (var act in uniqueActivities)
                    if (!times.Any(i => i.Activity == act))
                        times.Add(new { Activity = act, SecondsTotal = 0.0 });

                times = times.OrderBy(x => x.Activity).ToList();
                var series = prepareNewGraphSeries
                (
                    SeriesChartType.StackedColumn, project.Name,
                    times.Select(x => x.Activity).ToList(),
                    times.Select(y => y.SecondsTotal).ToList()
                );

                foreach (DataPoint point in series.Points)
                    if (point.YValues[0] > 1800 && uniqueActivities.Count <= 10)
                        point.Label = Common.Format.FormatTime(new TimeSpan(0, 0, (int)point.YValues[0]), !settings.DisplayTimeRounded, false);

                crtTotalTimePerProjectPerActivity.Series.Add(series);
            }
        }

        private void renderActivityTimeTotalsPie()
        {
            crtTotalTimePerActivityPie.Series.Clear();

            // Totals all selected projects' entries per activity, largest first, giving one
            // doughnut slice per activity.
            var activityTimes = selectedProjectsWithLogItems.SelectMany(i => i.GetLogEntries(startTime, endTime))
                                    .GroupBy(logs => logs.activity)
                                    .Select(g => new
                                    {
                                        Activity = g.Key,
                                        SecondsTotal = g.Sum(i => GenericMethods.GetActiveTime(i).TotalSeconds)
                                    })
                                    .OrderByDescending(j => j.SecondsTotal)
                                    .ToList();

            var series = prepareNewGraphSeries
            (
                SeriesChartType.Doughnut, "Activity Time Totals",
                activityTimes.Select(x => x.Activity).ToList(),
                activityTimes.Select(y => y.SecondsTotal).ToList()
            );

            // Applies the same rule as the project doughnut: slices under 1 second or under 15% of
            // the total show no label.
            var sum = series.Points.Sum(i => i.YValues[0]);
            foreach (DataPoint point in series.Points)
            {
                point.Label = "#VALX, " + Common.Format.FormatTime(new TimeSpan(0, 0, (int)point.YValues[0]), !settings.DisplayTimeRounded, false);
                if(point.YValues[0] < 1 || point.YValues[0]/sum < 0.15)
                    point["PieLabelStyle"] = "Disabled";
            }

            crtTotalTimePerActivityPie.Series.Add(series);
        }

        /// <summary>
        /// Runs the four logged-time charts one after another. Each clears and fills only its own
        /// chart, so none depends on another.
        /// </summary>
        private void renderLoggedTime()
        {
            DebugLog.Log(LOG_LEVEL.DEBUG, this, "renderLoggedTime", "Rendering logged time.");

            renderProjectTimePerDay();
            renderProjectTimeTotalsPie();
            renderProjectTimePerActivity();
            renderActivityTimeTotalsPie();
        }

        #endregion Logged Time

        #region Billable Time

        private void renderBillableTimePerProjectPerDay()
        {
            crtBillableTimePerProjectPerDay.Series.Clear();

            foreach (var project in selectedProjectsWithLogItems)
            {
                // Only entries with billableRate above 0 are summed. A day whose entries are all
                // non-billable still gets a point, with value 0.
                var times = project.GetLogEntries(startTime, endTime)
                                .GroupBy(logs => logs.start.Date)
                                .Select(g => new
                                {
                                    Date = g.Key,
                                    BillableTime = g.Where(i => i.billableRate > 0).Sum(i => GenericMethods.GetActiveTime(i).TotalSeconds)
                                })
                                .ToList();

                // Pads missing dates with zero billable seconds so that every project series
                // shares the same x categories as the other stacked series.
                foreach (var dat in uniqueDates)
                    if (!times.Any(i => i.Date.Equals(dat)))
                        times.Add(new { Date = dat, BillableTime = 0.0 });

                times = times.OrderBy(x => x.Date).ToList();
                var series = prepareNewGraphSeries
                (
                    SeriesChartType.StackedColumn, project.Name,
                    times.Select(x => x.Date).ToList(),
                    times.Select(y => y.BillableTime).ToList()
                );

                foreach (DataPoint point in series.Points)
                    if (point.YValues[0] > 1800 && uniqueDates.Count <= 10)
                        point.Label = Common.Format.FormatTime(new TimeSpan(0, 0, (int)point.YValues[0]), !settings.DisplayTimeRounded, false);

                crtBillableTimePerProjectPerDay.Series.Add(series);
            }
        }

        private void renderProjectBillableTimeTotalsPie()
        {
            crtBillableTimePerProjectPie.Series.Clear();

            // Every project with entries in range gets a slice, even one with no billable entries.
            // Such a 0-second slice has its label hidden by the under-1 test below.
            var projectTimes = selectedProjectsWithLogItems.SelectMany(i => i.GetLogEntries(startTime, endTime))
                                    .GroupBy(logs => logs.project.Name)
                                    .Select(g => new
                                    {
                                        ProjectName = g.Key,
                                        SecondsTotal = g.Where(i => i.billableRate > 0).Sum(i => GenericMethods.GetActiveTime(i).TotalSeconds)
                                    })
                                    .OrderByDescending(j => j.SecondsTotal)
                                    .ToList();

            var series = prepareNewGraphSeries
            (
                SeriesChartType.Doughnut, "Project Billable Time Totals",
                projectTimes.Select(x => x.ProjectName).ToList(),
                projectTimes.Select(y => y.SecondsTotal).ToList()
            );

            // Uses the same label rule as the logged-time doughnuts, applied here to billable
            // seconds only.
            var sum = series.Points.Sum(i => i.YValues[0]);
            foreach (DataPoint point in series.Points)
            {
                point.Label = "#VALX, " + Common.Format.FormatTime(new TimeSpan(0, 0, (int)point.YValues[0]), !settings.DisplayTimeRounded, false);
                if(point.YValues[0] < 1 || point.YValues[0]/sum < 0.15)
                    point["PieLabelStyle"] = "Disabled";

            }

            crtBillableTimePerProjectPie.Series.Add(series);
        }

        #endregion Billable Time

        #region Billable Amount

        private void renderBillableAmountPerProjectPerDay()
        {
            crtBillableAmountPerProject.Series.Clear();

            foreach (var project in selectedProjectsWithLogItems)
            {
                // Amounts come from CalculateBillableAmount for each entry. The group sum is cast
                // to double because the series y values are mapped as double.
                var amounts = project.GetLogEntries(startTime, endTime)
                                .GroupBy(logs => logs.start.Date)
                                .Select(g => new
                                {
                                    Date = g.Key,
                                    BillableAmount = (double)g.Sum(i => GenericMethods.CalculateBillableAmount(i))
                                })
                                .ToList();

                // Pads dates where the project has no entries with 0.0, which keeps the stacked
                // columns aligned across projects.
                foreach (var dat in uniqueDates)
                    if (!amounts.Any(i => i.Date.Equals(dat)))
                        amounts.Add(new { Date = dat, BillableAmount = 0.0 });

                amounts = amounts.OrderBy(x => x.Date).ToList();
                var series = prepareNewGraphSeries
                (
                    SeriesChartType.StackedColumn, project.Name,
                    amounts.Select(x => x.Date).ToList(),
                    amounts.Select(y => y.BillableAmount).ToList()
                );

                // Labels segments worth 10 or more when at most ten dates are shown. The value is
                // formatted as currency with the "c" specifier through
                // Format.CurrentFormatProvider.
                foreach (DataPoint point in series.Points)
                    if (point.YValues[0] >= 10 && uniqueDates.Count <= 10)
                        point.Label = point.YValues[0].ToString("c", Format.CurrentFormatProvider);

                crtBillableAmountPerProject.Series.Add(series);
            }
        }

        #endregion Billable Amount

        #endregion Graphs
    }
}

/*
 * Builds a day-by-project grid in the log-entries summary list view from the selected projects'
 * log entries between startTime and endTime. Each row is a date from uniqueDates, shown as a short
 * date string. Each selected project adds one column whose cells hold that day's summed active
 * time. When the totals checkbox is ticked, extra columns give per-day totals across all selected
 * projects, and five bold rows at the bottom give per-project totals, with a grand total where a
 * total column meets its own row. Cells are matched to rows and columns by comparing display text,
 * so row labels, column headers and lookups must be formatted the same way.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WorkTix.Common;
using WorkTix.Model;

namespace WorkTix.View
{
    public partial class frmReport : Form
    {
        #region Private Methods
        /// <summary>
        /// Rebuilds the whole list from the form's uniqueDates, selectedProjects, startTime,
        /// endTime and settings. Both items and columns are cleared first, so repeated calls do not
        /// stack rows or columns.
        /// </summary>
        private void fillLogEntriesSummary()
        {
            lstLogEntriesSummary.Items.Clear();
            lstLogEntriesSummary.Columns.Clear();
            lstLogEntriesSummary.Columns.Add("Date");
            // Each date becomes a row whose Text is its short date string. That text is the key
            // every later lookup compares against, using the same ToShortDateString formatting.
            foreach (DateTime date in uniqueDates)
                lstLogEntriesSummary.Items.Add(date.Date.ToShortDateString());

            foreach (Model.Project project in selectedProjects)
            {
                lstLogEntriesSummary.Columns.Add(project.Name);
                // Entries are grouped by the calendar day of their start, so an entry running past
                // midnight counts wholly on its start day. The summed seconds are cast to int,
                // which drops the fraction: 3600.4 + 1800.4 = 5400.8 gives 5400 s, a TimeSpan of
                // 1:30:00.
                var dayTimes =
                    project.GetLogEntries(startTime, endTime)
                        .GroupBy(logs => logs.start.Date)
                        .Select(g => new { Date = g.Key, Time = new TimeSpan(0, 0, (int)g.Sum(i => Common.GenericMethods.GetActiveTime(i).TotalSeconds)) })
                        .ToList();

                // Subitems fill columns in the order they are added, so each date row must get
                // exactly one cell per project column. That is why an empty string is added when
                // the project has no entries that day; skipping it would shift later cells into
                // the wrong column.
                foreach (ListViewItem item in lstLogEntriesSummary.Items)
                    if (dayTimes.Exists(j => j.Date.ToShortDateString().Equals(item.Text)))
                        item.SubItems.Add(Format.FormatTime(dayTimes.Find(k => k.Date.ToShortDateString().Equals(item.Text)).Time, !settings.DisplayTimeRounded));
                    else
                        item.SubItems.Add("");
            }

            if (chkShowTotals.Checked)
            {
                // Per-day totals across all selected projects. TimeWithPause is the plain span
                // from start to to, so an entry from 09:00 to 10:30 adds 5400 s whatever its
                // pauses. BillableTime counts active time only for entries whose billable amount
                // is above zero. ProductivityPoints ignores values of zero or below.
                var dateTotals = selectedProjects.SelectMany(i => i.GetLogEntries(startTime, endTime))
                    .GroupBy(logs => logs.start.Date)
                    .Select(g => new
                    {
                        Date = g.Key,
                        TimeWithOutPause = new TimeSpan(0, 0, (int)g.Sum(i => Common.GenericMethods.GetActiveTime(i).TotalSeconds)),
                        TimeWithPause = new TimeSpan(0, 0, (int)g.Sum(i => (i.to - i.start).TotalSeconds)),
                        BillableTime = new TimeSpan(0, 0, (int)g.Where(i => Common.GenericMethods.CalculateBillableAmount(i) > 0).Sum(j => Common.GenericMethods.GetActiveTime(j).TotalSeconds)),
                        BillableAmount = g.Sum(i => Common.GenericMethods.CalculateBillableAmount(i)),
                        ProductivityPoints = g.Where(i => i.productivityPoints > 0).Sum(j => j.productivityPoints)
                    })
                    .OrderBy(i => i.Date)
                    .ToList();
                // Four total columns are always added. The points column is added only when points
                // are shown, and the points cell below follows the same check so each row stays
                // aligned with its headers.
                lstLogEntriesSummary.Columns.Add("Recorded Time");
                lstLogEntriesSummary.Columns.Add("Recorded Billable Time");
                lstLogEntriesSummary.Columns.Add("Total Time (including paused time)");
                lstLogEntriesSummary.Columns.Add("Billable Amount");
                if (chkShowProductivityPoints.Checked)
                    lstLogEntriesSummary.Columns.Add("Productivity Points");

                // A date with no entries in any selected project gets no cells in the total
                // columns, so those columns stay blank for that row.
                foreach (ListViewItem item in lstLogEntriesSummary.Items)
                    if (dateTotals.Exists(i => i.Date.ToShortDateString().Equals(item.Text)))
                    {
                        // Times pass the negated DisplayTimeRounded setting to FormatTime, as the
                        // project columns do. Amounts use the "c" currency format and points use
                        // "0", both with CurrentFormatProvider.
                        item.SubItems.Add(Format.FormatTime(dateTotals.Find(k => k.Date.ToShortDateString().Equals(item.Text)).TimeWithOutPause, !settings.DisplayTimeRounded));
                        item.SubItems.Add(Format.FormatTime(dateTotals.Find(k => k.Date.ToShortDateString().Equals(item.Text)).BillableTime, !settings.DisplayTimeRounded));
                        item.SubItems.Add(Format.FormatTime(dateTotals.Find(k => k.Date.ToShortDateString().Equals(item.Text)).TimeWithPause, !settings.DisplayTimeRounded));
                        item.SubItems.Add(dateTotals.Find(k => k.Date.ToShortDateString().Equals(item.Text)).BillableAmount.ToString("c", Common.Format.CurrentFormatProvider));
                        if (chkShowProductivityPoints.Checked)
                            item.SubItems.Add(dateTotals.Find(k => k.Date.ToShortDateString().Equals(item.Text)).ProductivityPoints.ToString("0", Common.Format.CurrentFormatProvider));
                    }

                // Per-project totals are grouped by the project's Name, which is also the column
                // header text. That is what lets the column loop below find each project's totals
                // by header.
                var projectTotals = selectedProjects.SelectMany(i => i.GetLogEntries(startTime, endTime)).GroupBy(logs => logs.project.Name)
                    .Select(g => new
                    {
                        ProjectName = g.Key,
                        TimeWithOutPause = new TimeSpan(0, 0, (int)g.Sum(i => Common.GenericMethods.GetActiveTime(i).TotalSeconds)),
                        TimeWithPause = new TimeSpan(0, 0, (int)g.Sum(i => (i.to - i.start).TotalSeconds)),
                        BillableTime = new TimeSpan(0, 0, (int)g.Where(i => Common.GenericMethods.CalculateBillableAmount(i) > 0).Sum(j => Common.GenericMethods.GetActiveTime(j).TotalSeconds)),
                        BillableAmount = g.Sum(i => Common.GenericMethods.CalculateBillableAmount(i)),
                        ProductivityPoints = g.Where(i => i.productivityPoints > 0).Sum(j => j.productivityPoints)
                    })
                        .OrderBy(i => i.ProjectName)
                    .ToList();

                // The bold font is derived from the list's current font, keeping its other style
                // flags and adding Bold.
                Font boldFont = new Font(lstLogEntriesSummary.Font, lstLogEntriesSummary.Font.Style | System.Drawing.FontStyle.Bold);
                // The five summary rows are appended after all date rows and no rows follow them,
                // so they always sit at Count-5 through Count-1. The fifth row is added even when
                // points are hidden (with blank text) so these offsets stay fixed.
                lstLogEntriesSummary.Items.Add("Recorded Time").Font = boldFont;
                lstLogEntriesSummary.Items.Add("Recorded Billable Time").Font = boldFont;
                lstLogEntriesSummary.Items.Add("Total Time (including paused time)").Font = boldFont;
                lstLogEntriesSummary.Items.Add("Billable Amount").Font = boldFont;
                lstLogEntriesSummary.Items.Add((chkShowProductivityPoints.Checked) ? "Productivity Points" : "").Font = boldFont;

                // Columns are walked in display order so each summary row receives one cell per
                // column, aligned like the date rows. A project column gets that project's totals
                // in all five rows. A total column gets the grand total only in its matching row
                // and blanks elsewhere, which produces a diagonal. Any other column gets blanks.
                foreach (ColumnHeader item in lstLogEntriesSummary.Columns)
                    if (projectTotals.Exists(i => i.ProjectName.Equals(item.Text)))
                    {
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 5].SubItems.Add(Format.FormatTime(projectTotals.Find(k => k.ProjectName.Equals(item.Text)).TimeWithOutPause, !settings.DisplayTimeRounded));
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 4].SubItems.Add(Format.FormatTime(projectTotals.Find(k => k.ProjectName.Equals(item.Text)).BillableTime, !settings.DisplayTimeRounded));
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 3].SubItems.Add(Format.FormatTime(projectTotals.Find(k => k.ProjectName.Equals(item.Text)).TimeWithPause, !settings.DisplayTimeRounded));
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 2].SubItems.Add(projectTotals.Find(k => k.ProjectName.Equals(item.Text)).BillableAmount.ToString("c", Common.Format.CurrentFormatProvider));
                        // With points hidden there is no points column, but the fifth row still
                        // receives an empty cell for each project column.
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 1].SubItems.Add((chkShowProductivityPoints.Checked) ? projectTotals.Find(k => k.ProjectName.Equals(item.Text)).ProductivityPoints.ToString("0", Common.Format.CurrentFormatProvider) : "");
                    }
                    else if (item.Text == "Recorded Time")
                    {
                        // The grand total adds the per-project seconds, each already truncated,
                        // and truncates again. For example, projects with 5400 s and 1800 s give
                        // 7200 s, which is 2:00:00.
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 5].SubItems.Add(Format.FormatTime(new TimeSpan(0, 0, (int)projectTotals.Sum(k => k.TimeWithOutPause.TotalSeconds)), !settings.DisplayTimeRounded));
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 4].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 3].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 2].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 1].SubItems.Add("");
                    }
                    else if (item.Text == "Recorded Billable Time")
                    {
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 5].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 4].SubItems.Add(Format.FormatTime(new TimeSpan(0, 0, (int)projectTotals.Sum(k => k.BillableTime.TotalSeconds)), !settings.DisplayTimeRounded));
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 3].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 2].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 1].SubItems.Add("");
                    }
                    else if (item.Text == "Total Time (including paused time)")
                    {
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 5].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 4].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 3].SubItems.Add(Format.FormatTime(new TimeSpan(0, 0, (int)projectTotals.Sum(k => k.TimeWithPause.TotalSeconds)), !settings.DisplayTimeRounded));
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 2].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 1].SubItems.Add("");
                    }
                    else if (item.Text == "Billable Amount")
                    {
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 5].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 4].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 3].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 2].SubItems.Add(projectTotals.Sum(k => k.BillableAmount).ToString("c", Common.Format.CurrentFormatProvider));
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 1].SubItems.Add("");
                    }
                    else if (item.Text == "Productivity Points")
                    {
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 5].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 4].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 3].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 2].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 1].SubItems.Add(projectTotals.Sum(k => k.ProductivityPoints).ToString("0", Common.Format.CurrentFormatProvider));
                    }
                    else if (item.Text == "Date")
                        continue;
                    else
                    {
                        // Reached for a project column whose project had no entries in the range,
                        // so it has no group in projectTotals.
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 5].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 4].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 3].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 2].SubItems.Add("");
                        lstLogEntriesSummary.Items[lstLogEntriesSummary.Items.Count - 1].SubItems.Add("");
                    }
            }

            // Every column is first sized to its header. Column 0 is then sized to its content so
            // the dates and the bold summary labels fit.
            lstLogEntriesSummary.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            lstLogEntriesSummary.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
        }
        #endregion
    }
}

/*
 * Builds the detailed log-entry report for the form. loadGeneralSets derives the project, date and
 * activity sets for the startTime to endTime range, and fillLogEntries renders the detailed list
 * and then the summary. The detailed view walks selectedProjects in order. It opens one list group
 * per project and a bold date row each time an entry's date changes, with italic headings and
 * indented detail rows beneath. Running totals are kept across loop iterations and flushed as a
 * totals block on each date or project change, and once more at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using WorkTix.Common;
using WorkTix.Model;

namespace WorkTix.View
{
    public partial class frmReport : Form
    {
        /// <summary>
        /// Fills three shared fields from the log entries between startTime and endTime, calling
        /// GetLogEntries again for each set.
        /// </summary>
        private void loadGeneralSets()
        {
            // Keeps only projects with at least one entry in range, so a project whose entries all
            // fall outside drops out.
            selectedProjectsWithLogItems = selectedProjects.Where(i => i.GetLogEntries(startTime, endTime).Count > 0).ToList();
            // Grouping on the full start timestamp and then taking .Date can yield one day several
            // times, which Distinct collapses; entries at 09:00 and 14:00 on one day give one
            // date.
            uniqueDates = selectedProjects.SelectMany(i => i.GetLogEntries(startTime, endTime)).GroupBy(logs => logs.start).Select(g => g.Key.Date).Distinct().OrderBy(i => i.Date).ToList();
            // Activities come from all selected projects, then are de-duplicated and sorted with
            // the default string ordering.
            uniqueActivities = selectedProjects.SelectMany(i => i.GetLogEntries(startTime, endTime)).GroupBy(logs => logs.activity).Select(g => g.Key).Distinct().OrderBy(i => i).ToList();
            DebugLog.Log(LOG_LEVEL.DEBUG, this, "loadGeneralSets", "General Sets Loaded. selectedProjectsWithLogItems.count=" + selectedProjectsWithLogItems.Count + " uniqueDates.count=" + uniqueDates.Count + " uniqueActivities=" + uniqueActivities.Count);
        }

        /// <summary>
        /// The detailed list is filled before the summary.
        /// </summary>
        private void fillLogEntries()
        {
            fillLogEntriesDetailed();
            fillLogEntriesSummary();
        }
        private void fillLogEntriesDetailed()
        {
            // Groups are cleared along with items, so groups from an earlier run with other
            // projects do not linger.
            lstLogEntriesDetailed.Items.Clear();
            lstLogEntriesDetailed.Groups.Clear();

            // Running totals for the current project and date; they are zeroed only when a totals
            // block is printed, so with totals turned off they keep growing but are never shown.
            TimeSpan totalRecordedTime = new TimeSpan(0);
            TimeSpan totalBillableTime = new TimeSpan(0);
            decimal totalBillableAmount = 0;
            decimal totalProductivityPoints = 0;

            // An empty lastDate means no entry has been printed for the current project yet, which
            // suppresses a totals block before its first date.
            string lastGroupName = "";
            string lastDate = "";

            foreach (Project p in selectedProjects)
            {
                // Print project totals if last project had a different date. This is not inside the next loop
                // since we can work o multiple days, and we only want project totals for the selected date range.
                if (lastDate != "" && chkShowTotals.Checked)
                {
                    // lastGroupName still holds the previous project here, so this block closes
                    // that project's final date inside its own group before the new group opens.
                    addItemToLogEntries(lastGroupName, new[] {
                        "Totals for " + lastGroupName + " at " + lastDate
                    }, 0, true);
                    addItemToLogEntries(lastGroupName, new[] {
                        "Recorded Time", Format.FormatTime(totalRecordedTime, !settings.DisplayTimeRounded)
                    }, 1, false);
                    addItemToLogEntries(lastGroupName, new[] {
                        "Recorded Billable Time", Format.FormatTime(totalBillableTime, !settings.DisplayTimeRounded)
                    }, 1, false);
                    addItemToLogEntries(lastGroupName, new[] {
                        "Billable Amount", totalBillableAmount.ToString("c", Format.CurrentFormatProvider)
                    }, 1, false);
                    if (chkShowProductivityPoints.Checked)
                    {
                        addItemToLogEntries(lastGroupName, new[] {
                            "Productivity Points", totalProductivityPoints.ToString("0", Format.CurrentFormatProvider)
                        }, 1, false);
                    }
                    // A blank row separates the totals block from the next group.
                    addItemToLogEntries(lastGroupName, new[] { "" }, 0, false);

                    // Reset project totals
                    totalRecordedTime = new TimeSpan(0);
                    totalBillableTime = new TimeSpan(0);
                    totalBillableAmount = 0;
                    totalProductivityPoints = 0;
                }

                lastGroupName = p.Name;
                // Reset so the first entry of this project opens a date row without printing the
                // previous project's totals a second time.
                lastDate = "";
                addGroupToLogEntries(lastGroupName);

                // Sorting by start keeps each day's entries together; without it a day could get
                // several date rows and split totals.
                List<ProjectLogEntry> projectLogEntries = p.GetLogEntries(startTime, endTime).OrderBy(i => i.start).ToList();

                foreach (ProjectLogEntry pl in projectLogEntries)
                {
                    // This active time feeds every time, amount and points-per-hour figure for the
                    // entry.
                    TimeSpan duration = GenericMethods.GetActiveTime(pl);

                    // Comparing long date strings makes all entries on one calendar day share a
                    // date row, whatever their time.
                    if (lastDate != pl.start.ToLongDateString())
                    {
                        // If this is not the first in the list.
                        if (lastDate != "" && chkShowTotals.Checked)
                        {
                            // Closes the previous day of the same project before the new date row
                            // is added.
                            addItemToLogEntries(lastGroupName, new[] {
                                "Totals for " + lastGroupName + " at " + lastDate
                            }, 0, true);
                            addItemToLogEntries(lastGroupName, new[] {
                                "Recorded Time", Format.FormatTime(totalRecordedTime, !settings.DisplayTimeRounded)
                            }, 1, false);
                            addItemToLogEntries(lastGroupName, new[] {
                                "Recorded Billable Time", Format.FormatTime(totalBillableTime, !settings.DisplayTimeRounded)
                            }, 1, false);
                            addItemToLogEntries(lastGroupName, new[] {
                                "Billable Amount", totalBillableAmount.ToString("c", Format.CurrentFormatProvider)
                            }, 1, false);
                            if (chkShowProductivityPoints.Checked)
                            {
                                addItemToLogEntries(lastGroupName, new[] {
                                    "Productivity Points", totalProductivityPoints.ToString("0", Format.CurrentFormatProvider)
                                }, 1, false);
                            }
                            addItemToLogEntries(lastGroupName, new[] { "" }, 0, false);

                            // Reset project totals
                            totalRecordedTime = new TimeSpan(0);
                            totalBillableTime = new TimeSpan(0);
                            totalBillableAmount = 0;
                            totalProductivityPoints = 0;
                        }

                        lastDate = pl.start.ToLongDateString();
                        addSubGroupToLogEntries(lastGroupName, lastDate);
                    }

                    totalRecordedTime = totalRecordedTime.Add(duration);

                    // Only entries with a positive rate count toward billable time and amount,
                    // while recorded time includes every entry.
                    if (pl.billableRate > 0)
                    {
                        totalBillableTime = totalBillableTime.Add(duration);
                        totalBillableAmount += GenericMethods.CalculateBillableAmount(pl.billableRate, pl.billableRateType, duration);
                    }

                    // Each entry opens with an italic heading row holding its start time and
                    // activity.
                    addItemToLogEntries(lastGroupName, new[] {
                        pl.start.ToShortTimeString() + " " + pl.activity
                    }, 0, true);

                    // Notes appear only when non-empty and the checkbox is ticked.
                    if (pl.notes.Length > 0 && chkShowLogNotes.Checked)
                    {
                        addItemToLogEntries(lastGroupName, new[] {
                            "Notes"
                        }, 1, true);
                        addItemToLogEntries(lastGroupName, new[] {
                            pl.notes
                        }, 2, false);
                    }

                    addItemToLogEntries(lastGroupName, new[] {
                        "Recorded Time", Format.FormatTime(duration, !settings.DisplayTimeRounded)
                    }, 1, true);
                    addItemToLogEntries(lastGroupName, new[] {
                        "Billable"
                    }, 1, true);
                    // The enum value is used as an index into BILLABLE_RATE_TYPE_FRIENDLY, so enum
                    // numbers must line up with array positions.
                    addItemToLogEntries(lastGroupName, new[] {
                        "Rate",
                        pl.billableRate.ToString("c", Format.CurrentFormatProvider) + " " + Format.BILLABLE_RATE_TYPE_FRIENDLY[(int)pl.billableRateType].ToLower()
                    }, 2, false);
                    // The amount is recomputed from the same rate, type and duration as the
                    // running total, so this row matches what was added to totalBillableAmount.
                    addItemToLogEntries(lastGroupName, new[] {
                        "Amount", GenericMethods.CalculateBillableAmount(pl.billableRate, pl.billableRateType, duration).ToString("c", Format.CurrentFormatProvider)
                    }, 2, false);

                    // Points reach the total only when the checkbox is ticked, so the productivity
                    // totals line reflects shown entries only.
                    if (pl.productivityPoints > 0 && chkShowProductivityPoints.Checked)
                    {
                        addItemToLogEntries(lastGroupName, new[] {
                            "Productivity"
                        }, 1, true);
                        addItemToLogEntries(lastGroupName, new[] {
                            "Points",
                            pl.productivityPoints.ToString("0", Format.CurrentFormatProvider) + " points"
                        }, 2, false);
                        // Points per hour is points divided by duration.TotalHours, so 30 points
                        // over 1h30 shows 20. A zero duration shows 0.
                        addItemToLogEntries(lastGroupName, new[] {
                            "Points per Hour",
                            (duration.TotalHours > 0 ? (double)pl.productivityPoints/duration.TotalHours : 0d).ToString("0", Format.CurrentFormatProvider) + " points"
                        }, 2, false);
                        totalProductivityPoints += pl.productivityPoints;
                    }
                    if (pl.windowCaptions.Count > 0 && chkShowWindowCaptions.Checked)
                    {
                        addItemToLogEntries(lastGroupName, new[] {
                            "Window Captions", ""
                        }, 1, true);
                        foreach (ProjectLogWindowCaption caption in pl.windowCaptions)
                        {
                            // Captions of 60 or less are skipped, and the cast to int drops any
                            // fraction before the TimeSpan is built.
                            if (caption.duration > 60)
                            {
                                // Captions longer than 80 characters keep their first 80 plus
                                // "...", so a 100-character caption shows 83.
                                addItemToLogEntries(lastGroupName, new[] {
                                    caption.caption.Length > 80 ? caption.caption.Substring(0, 80) + "..." : caption.caption,
                                    Format.FormatTime(new TimeSpan(0, 0, (int)(caption.duration)), !settings.DisplayTimeRounded)
                                }, 2, false);
                            }
                        }
                    }
                    // A blank row separates each entry from the next.
                    addItemToLogEntries(lastGroupName, new[] { "" }, 0, false);
                }
            }

            // Print project totals for the last loop
            if (lastDate != "" && chkShowTotals.Checked)
            {
                // If the last project had no entries in range, lastDate is empty and nothing
                // prints here, since its predecessor's totals were already flushed at the top of
                // the loop; no blank row follows this block.
                addItemToLogEntries(lastGroupName, new[] {
                    "Totals for " + lastGroupName + " on " + lastDate
                }, 0, true);
                addItemToLogEntries(lastGroupName, new[] {
                    "Recorded Time", Format.FormatTime(totalRecordedTime, !settings.DisplayTimeRounded)
                }, 1, false);
                addItemToLogEntries(lastGroupName, new[] {
                    "Recorded Billable Time", Format.FormatTime(totalBillableTime, !settings.DisplayTimeRounded)
                }, 1, false);
                addItemToLogEntries(lastGroupName, new[] {
                    "Billable Amount", totalBillableAmount.ToString("c", Format.CurrentFormatProvider)
                }, 1, false);
                if (chkShowProductivityPoints.Checked)
                {
                    addItemToLogEntries(lastGroupName, new[] {
                        "Productivity Points", totalProductivityPoints.ToString("0", Format.CurrentFormatProvider)
                    }, 1, false);
                }
            }
        }

        /// <summary>
        /// The project name serves as both key and header, and the item helpers look the group up
        /// by that key.
        /// </summary>
        private void addGroupToLogEntries(string group)
        {
            lstLogEntriesDetailed.Groups.Add(group, group);
        }
        private void addSubGroupToLogEntries(string group, string subgroup)
        {
            // Date rows are bold and unindented, using the item's current font as the base.
            ListViewItem item = new ListViewItem(subgroup);
		    item.Font = new Font(item.Font, item.Font.Style | FontStyle.Bold);
		    item.IndentCount = 0;
		    item.Group = lstLogEntriesDetailed.Groups[group];
		    lstLogEntriesDetailed.Items.Add(item);	
        }
        private void addItemToLogEntries(string group, string[] itemDetails, int indent, bool italic)
        {
            // The first element becomes the item text and any further elements become subitems in
            // later columns, as in the Recorded Time label and its formatted value.
            ListViewItem newItem = new ListViewItem(itemDetails);
            if (italic)
            {
                newItem.Font = new Font(newItem.Font, newItem.Font.Style | FontStyle.Italic);
            }
            // Callers pass 0 for headings and totals titles, 1 for detail labels and 2 for values
            // nested under a label.
            newItem.IndentCount = indent;
		    newItem.Group = lstLogEntriesDetailed.Groups[group];
		    lstLogEntriesDetailed.Items.Add(newItem);
		}
    }
}

/*
 * Exports the report form's data in four ways: the detailed list as aligned plain text, the
 * summary list as semicolon-separated CSV, the selected projects' log entries as an iCalendar
 * file, and a single chart as a PNG image. Every export handler reuses the one save dialog
 * sfdExportFile. It resets the name, filter and extension, shows the dialog and writes only on OK.
 * Any exception while writing is logged and shown to the user. The CSV, iCalendar and image
 * exports first pass the LicControl plus-feature check. Two static helpers quote CSV fields and
 * build escaped, folded iCalendar lines.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using WorkTix.Model;
using WorkTix.Common;
using WorkTix.License;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms.DataVisualization.Charting;

namespace WorkTix.View
{
	public partial class frmReport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Writes lstLogEntriesDetailed grouped by its ListViewGroups in two passes. The first pass
		/// finds the widest indented text, and the second writes rows padded to that width. Unlike
		/// the other exports, it has no license check.
		/// </summary>
		private void cmdTXT_Click(object sender, EventArgs e)
		{
			// Indexed by IndentCount - 1, so level 1 picks three spaces.
			string[] indents = {"   ", "      ", "         "};
			// The dialog is shared with the other exports, so the name, filter and extension are
			// set again before each showing.
			sfdExportFile.FileName = "WorkTix-Report-" + GenericMethods.GetUniversalDateTimeStamp(DateTime.Now) + ".txt";
			sfdExportFile.Filter = "Text File|*.txt";
			sfdExportFile.DefaultExt = "txt";			
			if (sfdExportFile.ShowDialog() == DialogResult.OK)
			{
				// The writer is declared outside the try so that finally can close it when an
				// exception is thrown after the file was opened.
				TextWriter sw = null;
				try
				{
					sw = new StreamWriter(sfdExportFile.FileName, false); // false to rewrite file
					
					sw.WriteLine("WorkTix Report Generated at " + DateTime.Now);
					sw.WriteLine("");
					
					// Calculate maximum width
					int maxWidth = 0;
					// maxWidth ends as the longest indented item text; with no items it stays 0
					// and nothing is padded.
					foreach (ListViewItem item in lstLogEntriesDetailed.Items)
					{
						int width = item.Text.Length;
						if (item.IndentCount > 0)
						{
							// Indent levels 1, 2 and 3 map to 3, 6 and 9 spaces; only IndentCount
							// 0 to 3 is supported by indents. For example, "Coding" at level 2 has
							// width 6 + 6 = 12.
							width += indents[item.IndentCount - 1].Length;
						}
						
						if (width > maxWidth)
						{
							maxWidth = width;
						}
					}
					
					// Indentation is reassigned for every item in both branches, so a previous
					// item's indent never carries over.
					string indentation = "";
					// Only items inside a group are written. An item outside every group still
					// counts toward maxWidth but never appears in the file.
					foreach (ListViewGroup group in lstLogEntriesDetailed.Groups)
					{
						// The project header is padded with dashes to the widest item width
						// maxWidth. A header longer than maxWidth is written unpadded.
						sw.WriteLine(("Project: " + group.Name).PadRight(maxWidth, '-'));
						foreach (ListViewItem item in group.Items)
						{
							if (item.IndentCount > 0)
							{
								indentation = indents[item.IndentCount - 1];
							}
							else
							{
								indentation = "";
							}
							
							if (item.SubItems.Count == 2)
							{
								// The text column is left-aligned to maxWidth characters and followed
								// by one space, so values line up. With maxWidth = 12, "      Coding"
								// fills the column exactly and its value starts at column 14.
								sw.WriteLine(string.Format("{0,-" + maxWidth + "} {1}", indentation + item.Text, item.SubItems[1].Text));
							}
							else if (item.SubItems.Count == 1)
							{
								// A row with no value is still padded to maxWidth, so it ends in
								// trailing spaces.
								sw.WriteLine(string.Format("{0,-" + maxWidth + "}", indentation + item.Text));
							}
						}
					}
					
					sw.Flush();
					sw.Close();
				}
				catch (Exception ex)
				{
					DebugLog.Log(LOG_LEVEL.ERROR, this, "cmdTXT_Click", "Error while exporting to txt. e=" + ex.ToString());
					MessageBox.Show("Error while exporting to file. Please make sure you have the required permissions to write to " + sfdExportFile.FileName, "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				finally
				{
					if (sw != null)
						sw.Close();
				}
			}
		}

		/// <summary>
		/// Exports lstLogEntriesSummary as one header row of column titles followed by one row per
		/// item, with fields separated by semicolons. Without the plus feature it only shows a
		/// warning.
		/// </summary>
		private void cmdCSV_Click(object sender, EventArgs e)
		{
			if (LicControl.IsPlusFeatureAvailable(settings.SettingsFileCreated))
			{
				// A field that holds the delimiter, a quote or a line break is quoted (csvField).
				string delimiter = ";";
				sfdExportFile.FileName = "WorkTix-Report-" + GenericMethods.GetUniversalDateTimeStamp(DateTime.Now) + ".csv";
				sfdExportFile.Filter = "CSV File|*.csv";
				sfdExportFile.DefaultExt = "csv";
				if (sfdExportFile.ShowDialog() == DialogResult.OK)
				{
					TextWriter sw = null;
					try
					{
						sw = new StreamWriter(sfdExportFile.FileName, false); // false to rewrite file
						
						// The delimiter goes between titles and a line break after the last one.
						// With columns Project and Hours, the header is "Project;Hours".
						for (int i = 0; i < lstLogEntriesSummary.Columns.Count; i++)
						{
							sw.Write(csvField(lstLogEntriesSummary.Columns[i].Text, delimiter));
							if (i == lstLogEntriesSummary.Columns.Count - 1)
							{
								sw.WriteLine("");
							}
							else
							{
								sw.Write(delimiter);
							}
						}
						
						// Each row writes all of its subitems. A row's field count follows its own
						// SubItems, not the number of header columns.
						foreach (ListViewItem item in lstLogEntriesSummary.Items)
						{
							for (int k = 0; k < item.SubItems.Count; k++)
							{
								sw.Write(csvField(item.SubItems[k].Text, delimiter));
								if (k == item.SubItems.Count - 1)
								{
									sw.WriteLine("");
								}
								else
								{
									sw.Write(delimiter);
								}
							}
						}
						
						sw.Flush();
						sw.Close();
					}
					catch (Exception ex)
					{
						DebugLog.Log(LOG_LEVEL.ERROR, this, "cmdCSV_Click", "Error while exporting to csv. e=" + ex.ToString());
						MessageBox.Show("Error while exporting to file. Please make sure you have the required permissions to write to " + sfdExportFile.FileName, "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					finally
					{
						if (sw != null)
							sw.Close();
					}
				}
			}
			else
			{
				MessageBox.Show("This feature is not available in this limited unlicensed copy of WorkTix. Please enter a valid license key to enable this feature.", "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Writes one VEVENT per log entry of the selected projects between startTime and endTime,
		/// inside a single VCALENDAR wrapper.
		/// </summary>
		private void cmdICS_Click(object sender, EventArgs e)
		{
			if (LicControl.IsPlusFeatureAvailable(settings.SettingsFileCreated))
			{
				sfdExportFile.FileName = "WorkTix-Report-" + GenericMethods.GetUniversalDateTimeStamp(DateTime.Now) + ".ics";
				sfdExportFile.Filter = "iCalendar File|*.ics";
				sfdExportFile.DefaultExt = "ics";
				if (sfdExportFile.ShowDialog() == DialogResult.OK)
				{
					TextWriter sw = null;
					try
					{
						sw = new StreamWriter(sfdExportFile.FileName, false); // false to rewrite file
						
						sw.WriteLine("BEGIN:VCALENDAR");
						sw.WriteLine("VERSION:2.0");
						
						// Entries from all selected projects are flattened into one list and
						// sorted by start, so the events appear in time order whatever project
						// they belong to.
						List<ProjectLogEntry> logs = selectedProjects.SelectMany(i => i.GetLogEntries(startTime, endTime)).OrderBy(entry => entry.start).ToList();
						
						foreach (ProjectLogEntry log in logs)
						{
							sw.WriteLine("BEGIN:VEVENT");
							// The UID joins the SHA-1 of the start time's string with the SHA-1 of
							// the project name. Two entries of the same project whose start
							// formats to the same string get the same UID.
							sw.WriteLine(icsContentLine("UID", GenericMethods.GetHashSha1(log.start.ToString()) + "." + GenericMethods.GetHashSha1(log.project.Name) + ".worktix"));
							// DTSTAMP is taken from the entry's start, not the export time, so
							// exporting the same entry twice produces the same line.
							sw.WriteLine("DTSTAMP:" + GenericMethods.GetUniversalDateTimeStamp(log.start));
							sw.WriteLine("DTSTART:" + GenericMethods.GetUniversalDateTimeStamp(log.start));
							sw.WriteLine("DTEND:" + GenericMethods.GetUniversalDateTimeStamp(log.to));
							sw.WriteLine(icsContentLine("SUMMARY", log.project.Name));
							sw.WriteLine(icsContentLine("CATEGORIES", log.activity));
							// A COMMENT line is written only for non-empty notes. The Length check
							// needs notes to be non-null.
							if (log.notes.Length > 0)
							{
								sw.WriteLine(icsContentLine("COMMENT", log.notes));
							}
							// The VEVENT is closed only after all of its properties; END:VCALENDAR
							// follows once, after the last entry.
							sw.WriteLine("CLASS:PRIVATE");
							sw.WriteLine("END:VEVENT");							
						}
						sw.WriteLine("END:VCALENDAR");
						sw.Flush();
						sw.Close();
					}
					catch (Exception ex)
					{
						DebugLog.Log(LOG_LEVEL.ERROR, this, "cmdICS_Click", "Error while exporting to ics. e=" + ex.ToString());
						MessageBox.Show("Error while exporting to file. Please make sure you have the required permissions to write to " + sfdExportFile.FileName, "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					finally
					{
						if (sw != null)
							sw.Close();
					}
				}
			}
			else
			{
				MessageBox.Show("This feature is not available in this limited unlicensed copy of WorkTix. Please enter a valid license key to enable this feature.", "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Quotes a CSV field that holds the delimiter, a quote or a line break, doubling its quotes.
		/// </summary>
		private static string csvField(string text, string delimiter)
		{
			// A field with none of these characters is returned unchanged. For example, He said
			// "hi" becomes "He said ""hi""" and a;b becomes "a;b".
			if (text.Contains(delimiter) || text.Contains("\"") || text.Contains("\n") || text.Contains("\r"))
				return "\"" + text.Replace("\"", "\"\"") + "\"";
			return text;
		}

		/// <summary>
		/// Builds an iCalendar content line (RFC 5545) with a TEXT value: backslashes, semicolons,
		/// commas and line breaks are escaped, and the line is folded after 75 octets of UTF-8.
		/// </summary>
		private static string icsContentLine(string name, string value)
		{
			// Backslashes are escaped first, so the backslashes added by the later replacements
			// are not doubled again. CRLF is replaced before lone LF and CR so that it becomes one
			// \n, not two. For example, "a,b;c" turns into a\,b\;c.
			string line = name + ":" + value.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
			StringBuilder folded = new StringBuilder();
			// Counts the UTF-8 octets on the current physical line, including the name and colon.
			int octets = 0;
			foreach (char c in line)
			{
				// ASCII counts as 1 octet, below 0x800 as 2 and other BMP characters as 3. A
				// surrogate pair counts 4 on its high half and 0 on its low half, so a fold can
				// never fall between the two halves.
				int size = char.IsLowSurrogate(c) ? 0 : char.IsHighSurrogate(c) ? 4 : c < 0x80 ? 1 : c < 0x800 ? 2 : 3;
				// With 75 ASCII characters already on a line, the 76th starts a new one. The fold
				// is a line break plus one space, and octets restarts at 1 for that space, so
				// continuation lines carry at most 74 octets of content.
				if (octets + size > 75)
				{
					folded.Append(Environment.NewLine + " ");
					octets = 1;
				}
				folded.Append(c);
				octets += size;
			}
			return folded.ToString();
		}

		/// <summary>
		/// Shared Click handler for the chart context menus. It finds the chart that opened the
		/// menu and saves that chart as a PNG to the chosen file.
		/// </summary>
		private void mnuSaveImage_Click(object sender, EventArgs e)
		{
			if (LicControl.IsPlusFeatureAvailable(settings.SettingsFileCreated))
			{
				sfdExportFile.FileName = "WorkTix-Chart-" + GenericMethods.GetUniversalDateTimeStamp(DateTime.Now) + ".png";
				sfdExportFile.Filter = "Portable Network Graphics|*.png";
				sfdExportFile.DefaultExt = "png";
				if (sfdExportFile.ShowDialog() == DialogResult.OK)
				{
					try
					{
						// If sender is not a ToolStripItem owned by a ContextMenuStrip, nothing is
						// saved and no message is shown.
						ToolStripItem menuItem = sender as ToolStripItem;
						if (menuItem != null)
						{
							ContextMenuStrip menu = menuItem.Owner as ContextMenuStrip;
							if (menu != null)
							{
								// SourceControl is the control the context menu was opened on. It
								// is matched against each chart in turn, and a control that
								// matches none writes no file even though the dialog returned OK.
								Control control = menu.SourceControl;
								
								// Compare references
								if (control.Equals(crtTotalTimePerProjectPerDay))
								{
									DebugLog.Log(LOG_LEVEL.DEBUG, this, "mnuSaveImage_Click", "Exporting chart crtTotalTimePerProjectPerDay to " + sfdExportFile.FileName);
									crtTotalTimePerProjectPerDay.SaveImage(sfdExportFile.FileName, ChartImageFormat.Png);									
								}
								else if (control.Equals(crtTotalTimePerProjectPie))
								{
									DebugLog.Log(LOG_LEVEL.DEBUG, this, "mnuSaveImage_Click", "Exporting chart crtTotalTimePerProjectPie to " + sfdExportFile.FileName);
									crtTotalTimePerProjectPie.SaveImage(sfdExportFile.FileName, ChartImageFormat.Png);
								}
								else if (control.Equals(crtTotalTimePerProjectPerActivity))
								{
									DebugLog.Log(LOG_LEVEL.DEBUG, this, "mnuSaveImage_Click", "Exporting chart crtTotalTimePerProjectPerActivity to " + sfdExportFile.FileName);
									crtTotalTimePerProjectPerActivity.SaveImage(sfdExportFile.FileName, ChartImageFormat.Png);
								}
								else if (control.Equals(crtTotalTimePerActivityPie))
								{
									DebugLog.Log(LOG_LEVEL.DEBUG, this, "mnuSaveImage_Click", "Exporting chart crtTotalTimePerActivityPie to " + sfdExportFile.FileName);
									crtTotalTimePerActivityPie.SaveImage(sfdExportFile.FileName, ChartImageFormat.Png);
								}
								else if (control.Equals(crtBillableTimePerProjectPerDay))
								{
									DebugLog.Log(LOG_LEVEL.DEBUG, this, "mnuSaveImage_Click", "Exporting chart crtBillableTimePerProjectPerDay to " + sfdExportFile.FileName);
									crtBillableTimePerProjectPerDay.SaveImage(sfdExportFile.FileName, ChartImageFormat.Png);
								}
								else if (control.Equals(crtBillableAmountPerProject))
								{
									DebugLog.Log(LOG_LEVEL.DEBUG, this, "mnuSaveImage_Click", "Exporting chart crtBillableAmountPerProject to " + sfdExportFile.FileName);
									crtBillableAmountPerProject.SaveImage(sfdExportFile.FileName, ChartImageFormat.Png);
								}
								else if (control.Equals(crtBillableAmountPerProjectPie))
								{
									DebugLog.Log(LOG_LEVEL.DEBUG, this, "mnuSaveImage_Click", "Exporting chart crtBillableAmountPerProjectPie to " + sfdExportFile.FileName);
									crtBillableAmountPerProjectPie.SaveImage(sfdExportFile.FileName, ChartImageFormat.Png);
								}
								else if (control.Equals(crtBillableTimePerProjectPie))
								{
									DebugLog.Log(LOG_LEVEL.DEBUG, this, "mnuSaveImage_Click", "Exporting chart crtBillableTimePerProjectPie to " + sfdExportFile.FileName);
									crtBillableTimePerProjectPie.SaveImage(sfdExportFile.FileName, ChartImageFormat.Png);
								}
								else if (control.Equals(crtPointsPerHourPerDay))
								{
									DebugLog.Log(LOG_LEVEL.DEBUG, this, "mnuSaveImage_Click", "Exporting chart crtPointsPerHourPerDay to " + sfdExportFile.FileName);
									crtPointsPerHourPerDay.SaveImage(sfdExportFile.FileName, ChartImageFormat.Png);
								}
								else if (control.Equals(crtPointsPerHourPerProjectPie))
								{
									DebugLog.Log(LOG_LEVEL.DEBUG, this, "mnuSaveImage_Click", "Exporting chart crtPointsPerHourPerProjectPie to " + sfdExportFile.FileName);
									crtPointsPerHourPerProjectPie.SaveImage(sfdExportFile.FileName, ChartImageFormat.Png);
								}
								else if (control.Equals(crtProductivityPointsPerProjectPerDay))
								{
									DebugLog.Log(LOG_LEVEL.DEBUG, this, "mnuSaveImage_Click", "Exporting chart crtProductivityPointsPerProjectPerDay to " + sfdExportFile.FileName);
									crtProductivityPointsPerProjectPerDay.SaveImage(sfdExportFile.FileName, ChartImageFormat.Png);
								}
								else if (control.Equals(crtProductivityPointsPerProjectPie))
								{
									DebugLog.Log(LOG_LEVEL.DEBUG, this, "mnuSaveImage_Click", "Exporting chart crtProductivityPointsPerProjectPie to " + sfdExportFile.FileName);
									crtProductivityPointsPerProjectPie.SaveImage(sfdExportFile.FileName, ChartImageFormat.Png);
								}
								else if (control.Equals(crtWindowCaptionsTimePieTop20))
								{
									DebugLog.Log(LOG_LEVEL.DEBUG, this, "mnuSaveImage_Click", "Exporting chart crtWindowCaptionsTimePieTop20 to " + sfdExportFile.FileName);
									crtWindowCaptionsTimePieTop20.SaveImage(sfdExportFile.FileName, ChartImageFormat.Png);
								}
							}
						}	
					}
					catch (Exception ex)
					{
						DebugLog.Log(LOG_LEVEL.ERROR, this, "mnuSaveImage_Click", "Error while exporting chart to image. e=" + ex.ToString());
						MessageBox.Show("Error while saving chart to file. Please make sure you have the required permissions to save the chart to " + sfdExportFile.FileName, "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			else
			{
				MessageBox.Show("This feature is not available in this limited unlicensed copy of WorkTix. Please enter a valid license key to enable this feature.", "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void cmdSelect_Click(object sender, EventArgs e)
		{
			// Checks every project in lstProjects; cmdDeselect_Click below unchecks them the same
			// way.
			for (int i = 0; i < lstProjects.Items.Count; i++)
			{
				lstProjects.Items[i].Checked = true;
			}
		}

		private void cmdDeselect_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < lstProjects.Items.Count; i++)
			{
				lstProjects.Items[i].Checked = false;
			}
		}

		#region "Generated"

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds the designer-created components and is disposed only on an explicit
			// Dispose, when disposing is true. The base form is disposed in either case.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}

/*
 * Keeps the user's preferences, a list of activity names and the list of loaded projects, and
 * stores them in settings.xml under the user's application-data folder. The constructor either
 * writes a default file or reads the existing one, and then makes the registry autostart entry
 * match the StartWhenUserLogsIn value. Each property setter and each add, update or remove method
 * rewrites the whole file through SaveSettings right away. Each project lives in its own catalog
 * file, and the settings file keeps only the project IDs. readSettings opens each of those project
 * files by its ID.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

using WorkTix.Model;

namespace WorkTix.Common
{
	public class Settings
	{
		public const int SETTINGS_FILE_LAYOUT_VERSION = 1;
		/// <summary>
		/// Stored timestamps count seconds from this point in time. For example, a file created one
		/// day later is stored as 86400.
		/// </summary>
		public static DateTime OFFSET_DATETIME = new DateTime (2014, 12, 1, 0, 0, 0);

		DateTime settingsFileLastSaved;
		public DateTime SettingsFileLastSaved {
			get { return settingsFileLastSaved; }
		}

		DateTime settingsFileCreated;
		public DateTime SettingsFileCreated {
			get { return settingsFileCreated; }
		}

		/// <summary>
		/// readSettings limits this value to the range 0 to 300, with 30 as the fallback.
		/// </summary>
		int autoSaveLogsMinutes = 30;

		bool startWhenUserLogsIn = true;
		public bool StartWhenUserLogsIn {
			get { return startWhenUserLogsIn; }
			set {
				startWhenUserLogsIn = value;
				// The registry entry is updated before the file is saved, so the autostart state
				// follows the new value even if the save fails and is only logged.
				setStartWhenUserLogsIn ();
				SaveSettings ();
			}
		}

		List<Project> projects = new List<Project> ();
		/// <summary>
		/// The live list is returned, so changes made through it are written only when SaveSettings
		/// next runs.
		/// </summary>
		public List<Project> Projects {
			get { return projects; }
		}

		public Project GetProject(string name)
		{
			// Uses an exact, case-sensitive string.Equals match. If several projects share the
			// name, the first one in the sorted list wins; if none match, the miss is logged and
			// null is returned.
			var projectSearchResult = projects.Where (i => i.Name.Equals (name));
			if (projectSearchResult.Count () == 0)
			{
				DebugLog.Log (LOG_LEVEL.ERROR, this, "GetProject", "name=" + name + " projectSearchResult.Count == 0");
				return null;
			}
			else
				return projectSearchResult.First ();
		}

		string lastProjectName = "";
		public string LastProjectName {
			get { return lastProjectName; }
			set {
				lastProjectName = value;
				SaveSettings ();
			}
		}

		/// <summary>
		/// The project's own file is written before settings.xml, so the ID saved in the settings
		/// always points to a file that has already been written. Projects are kept sorted by name
		/// using culture-aware CompareTo.
		/// </summary>
		public void AddProject(Project p)
		{
			projects.Add (p);
			p.SaveProject ();
			projects.Sort ((Project p1, Project q) => p1.Name.CompareTo (q.Name));
			SaveSettings ();
		}

		public void UpdateProject(Project p)
		{
			p.SaveProject ();
			projects.Sort ((Project p1, Project q) => p1.Name.CompareTo (q.Name));
			SaveSettings ();
		}

		public void RemoveProject(Project p)
		{
			// The project file stays on disk marked Archived. Only its ID leaves settings.xml, so
			// readSettings will not load it again.
			p.Status = PROJECT_STATUS.Archived;
			p.SaveProject ();
			projects.Remove (p);
			projects.Sort ((Project p1, Project q) => p1.Name.CompareTo (q.Name));
			SaveSettings ();
		}

		/// <summary>
		/// Refuses to overwrite an existing file and returns false. Any exception from building or
		/// saving the XML is logged and also returns false.
		/// </summary>
		public bool ExportProject(Project p, string path)
		{
			try
			{
				FileInfo projectExportFileinfo = new FileInfo (path);
				if (!projectExportFileinfo.Exists)
				{
					DebugLog.Log (LOG_LEVEL.DEBUG, this, "ExportProject", "path=" + path + " Exporting.");
					p.GetProjectXML ().Save (path);
					return true;
				} 
				else
				{
					DebugLog.Log (LOG_LEVEL.WARN, this, "ExportProject", "path=" + path + " File already exists.");
					return false;
				}
			} 
			catch (Exception e)
			{
				DebugLog.Log (LOG_LEVEL.ERROR, this, "ExportProject", "p.name=" + p.Name + " p.Id=" + p.Id + " path=" + path + " e=" + e.ToString ()); 
				return false;
			}
		}

		public bool ImportProject(string path)
		{
			try
			{
				FileInfo projectImportFileinfo = new FileInfo (path);
				if (projectImportFileinfo.Exists)
				{
					DebugLog.Log (LOG_LEVEL.DEBUG, this, "ImportProject", "path=" + path + " Importing.");
			
					// The name is checked only once. If "Name - Imported" is already taken, the
					// duplicate name is kept.
					Project p = new Project (path);
					if (GetProject (p.Name) != null)
					{
						// Rename normally if name already exists
						p.Name += " - Imported";
					}

					// Override GUID and status
					p.Id = Guid.NewGuid ();
					// A new Guid gives the copy its own catalog file, so it can never replace the
					// project it was exported from.
					p.Status = PROJECT_STATUS.Active;

					// Save it to new file as if imported
					p.GetProjectXML ().Save (GenericMethods.GetProjectFilePathInCatalog (p.Id));
					// Reloading from the file just written makes the in-memory project match
					// exactly what is stored in the catalog.
					p = new Project (GenericMethods.GetProjectFilePathInCatalog (p.Id));

					// Load it to local memory and settings file
					AddProject (p);

					// Success in loading.
					return true;
				} 
				else
				{
					DebugLog.Log (LOG_LEVEL.DEBUG, this, "ImportProject", "path=" + path + " File does not exist.");
					return false;
				}
			} 
			catch (Exception e)
			{
				DebugLog.Log (LOG_LEVEL.WARN, this, "ImportProject", "path=" + path + " e=" + e.ToString ()); 
				return false;
			}
		}

		/// <summary>
		/// Duplicates are not rejected. AddActivity keeps the list sorted, and RemoveActivity
		/// removes only the first matching entry, which does not disturb the order.
		/// </summary>
		List<string> activities = new List<string> ();

		public List<string> Activities {
			get { return activities; }
		}

		public void AddActivity(string a)
		{
			activities.Add (a);
			activities.Sort ();
			SaveSettings ();
		}

		public void RemoveActivity(string a)
		{
			activities.Remove (a);
			SaveSettings ();
		}

		/// <summary>
		/// readSettings limits this value to the range 0 to 10000, with 0 as the fallback.
		/// </summary>
		decimal lastBillableRate = 0m;
		/// <summary>
		/// The billable rate the user last applied for a project.
		/// </summary>
		public decimal LastBillableRate {
			get { return lastBillableRate; }
			set {
				lastBillableRate = value;
				SaveSettings ();
			}
		}

		public int AutoSaveLogsMinutes {
			get { return autoSaveLogsMinutes; }
			set {
				autoSaveLogsMinutes = value;
				SaveSettings ();
			}
		}

		bool displayTimeRounded = true;
		public bool DisplayTimeRounded {
			get { return displayTimeRounded; }
			set {
				displayTimeRounded = value;
				SaveSettings ();
			}
		}

		bool displayBillableAmountInClock = false;
		public bool DisplayBillableAmountInClock {
			get { return displayBillableAmountInClock; }
			set {
				displayBillableAmountInClock = value;
				SaveSettings ();
			}
		}

		bool logProductivityPoints = false;
		public bool LogProductivityPoints {
			get { return logProductivityPoints; }
			set {
				logProductivityPoints = value;
				SaveSettings ();
			}
		}

		int autoPauseWhenInactiveMinutes = 5;
		public int AutoPauseWhenInactiveMinutes {
			get { return autoPauseWhenInactiveMinutes; }
			set {
				autoPauseWhenInactiveMinutes = value;
				SaveSettings ();
			}
		}

		bool resumeWhenActiveAgain = false;
		public bool ResumeWhenActiveAgain {
			get { return resumeWhenActiveAgain; }
			set {
				resumeWhenActiveAgain = value;
				SaveSettings ();
			}
		}

		bool remindMeWhenNotLogging = true;
		public bool RemindMeWhenNotLogging {
			get { return remindMeWhenNotLogging; }
			set {
				remindMeWhenNotLogging = value;
				SaveSettings ();
			}
		}

		/// <summary>
		/// Together with SuggestBreakEveryMinutes and AutoPauseWhenInactiveMinutes, readSettings
		/// limits this value to the range 0 to 300.
		/// </summary>
		int showNotificationEveryMinutes = 0;
		public int ShowNotificationEveryMinutes {
			get { return showNotificationEveryMinutes; }
			set {
				showNotificationEveryMinutes = value;
				SaveSettings ();
			}
		}

		int suggestBreakEveryMinutes = 0;
		public int SuggestBreakEveryMinutes {
			get { return suggestBreakEveryMinutes; }
			set {
				suggestBreakEveryMinutes = value;
				SaveSettings ();
			}
		}

		/// <summary>
		/// readSettings limits this value to the range 0 to 30.
		/// </summary>
		int displayLastLogEntries = 0;
		public int DisplayLastLogEntries {
			get { return displayLastLogEntries; }
			set { 
				displayLastLogEntries = value; 
				SaveSettings ();
			}
		}


		WINDOWS_CAPTION_LOG logWindowCaptions = WINDOWS_CAPTION_LOG.Complete;
		public WINDOWS_CAPTION_LOG LogWindowCaptions {
			get { return logWindowCaptions; }
            set { 
				logWindowCaptions = value; 
				SaveSettings ();
			}
		}


		/// <summary>
		/// Both paths are set in the constructor before anything is saved, and SaveSettings writes
		/// to settingsFilePath.
		/// </summary>
		string dataFolder;
		string settingsFilePath;

		/// <summary>
		/// The data folder is created only when settings.xml is missing, and that happens before
		/// writeDefaultSettings saves into it. Both branches then apply the autostart entry, so the
		/// registry matches the loaded or default value on every start.
		/// </summary>
		public Settings ()
		{
			dataFolder = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData), "WorkTix", "Data");
			settingsFilePath = Path.Combine (dataFolder, "settings.xml");

			DebugLog.Log (LOG_LEVEL.INFO, this, "Settings", "dataFolder=" + dataFolder + " settingsFilePath=" + settingsFilePath);

			FileInfo settingsFileinfo = new FileInfo (settingsFilePath);

			if (!settingsFileinfo.Exists)
			{
				DebugLog.Log (LOG_LEVEL.INFO, this, "Settings", "Settings file does not yet exist. Creating a default settings file.");
				Directory.CreateDirectory (dataFolder);
				writeDefaultSettings ();
				setStartWhenUserLogsIn ();
			}
			else
			{
				DebugLog.Log (LOG_LEVEL.INFO, this, "Settings", "Settings file exists, opening it.");
				readSettings (settingsFilePath);
				setStartWhenUserLogsIn ();
			}
		}

		/// <summary>
		/// Everything happens inside one try block. If loading fails partway, fields that were
		/// already read keep their new values and the rest keep their initial values. A missing or
		/// different Version element is logged as fatal, and all fields are left as initialized.
		/// </summary>
		void readSettings(string filePath)
		{
			try
			{
				XDocument xdoc = XDocument.Load (filePath);
				if (xdoc.Root.Element ("Version") != null)
				{
					if (xdoc.Root.Element ("Version").Value == SETTINGS_FILE_LAYOUT_VERSION.ToString ())
					{
						// Each GenericMethods reader is given the element name, bounds and a
						// fallback. For the two timestamps, the fallback is the current time
						// expressed as seconds since OFFSET_DATETIME.
						settingsFileCreated = Settings.OFFSET_DATETIME.AddSeconds (GenericMethods.GetDoubleFromXML (xdoc, "SettingsFileCreated", 0, Double.MaxValue, (DateTime.Now - Settings.OFFSET_DATETIME).TotalSeconds));
						settingsFileLastSaved = Settings.OFFSET_DATETIME.AddSeconds (GenericMethods.GetDoubleFromXML (xdoc, "SettingsFileLastSaved", 0, Double.MaxValue, (DateTime.Now - Settings.OFFSET_DATETIME).TotalSeconds));
						autoSaveLogsMinutes = GenericMethods.GetIntFromXML (xdoc, "AutoSaveLogsMinutes", 0, 300, 30);
						startWhenUserLogsIn = GenericMethods.GetBoolFromXML (xdoc, "StartWhenUserLogsIn", true);
						lastProjectName = GenericMethods.GetStringFromXML (xdoc, "LastProjectName", "");
						lastBillableRate = GenericMethods.GetDecimalFromXML (xdoc, "LastBillableRate", 0, 10000, 0);
						displayTimeRounded = GenericMethods.GetBoolFromXML (xdoc, "DisplayTimeRounded", true);
						displayBillableAmountInClock = GenericMethods.GetBoolFromXML (xdoc, "DisplayBillableAmountInClock", false);
						displayLastLogEntries = GenericMethods.GetIntFromXML (xdoc, "DisplayLastLogEntries", 0, 30, 0);
						logProductivityPoints = GenericMethods.GetBoolFromXML (xdoc, "LogProductivityPoints", false);
						// The accepted range is the smallest to the largest defined
						// WINDOWS_CAPTION_LOG value, so adding enum members widens it
						// automatically. A value outside that range falls back to Complete.
						logWindowCaptions = (WINDOWS_CAPTION_LOG)GenericMethods.GetIntFromXML (xdoc, "LogWindowCaptions", (int)Enum.GetValues (typeof(WINDOWS_CAPTION_LOG)).Cast<WINDOWS_CAPTION_LOG> ().Min (), (int)Enum.GetValues (typeof(WINDOWS_CAPTION_LOG)).Cast<WINDOWS_CAPTION_LOG> ().Max (), (int)WINDOWS_CAPTION_LOG.Complete);
						autoPauseWhenInactiveMinutes = GenericMethods.GetIntFromXML (xdoc, "AutoPauseWhenInactiveMinutes", 0, 300, 5);
						resumeWhenActiveAgain = GenericMethods.GetBoolFromXML (xdoc, "ResumeWhenActiveAgain", false);
						remindMeWhenNotLogging = GenericMethods.GetBoolFromXML (xdoc, "RemindMeWhenNotLogging", true);
						showNotificationEveryMinutes = GenericMethods.GetIntFromXML (xdoc, "ShowNotificationEveryMinutes", 0, 300, 0);
						suggestBreakEveryMinutes = GenericMethods.GetIntFromXML (xdoc, "SuggestBreakEveryMinutes", 0, 300, 0);

						// Load Activities
						if (xdoc.Root.Element ("Activities") != null)
						{
							// Descendants collects Activity elements at any depth under
							// Activities, not only direct children.
							activities = xdoc.Root.Element ("Activities").Descendants ("Activity").Select (i => i.Value).ToList ();
						} 
						else
						{
							activities = new List<string> ();
						}

						// Load Projects
						if (xdoc.Root.Element ("ProjectIDs") != null)
						{
							// Guid.Parse throws on a malformed ID, and the catch inside the loop
							// lets the remaining projects still load. An ID whose file is missing
							// is skipped without logging, and it is dropped from settings.xml the
							// next time the file is saved, because the saved IDs come from the
							// projects list.
							var projectIds = xdoc.Root.Element ("ProjectIDs").Descendants ("ProjectID").Select (i => i.Value).ToList ();
							foreach (string projectId in projectIds)
							{
								try
								{
									FileInfo projectFileinfo = new FileInfo (GenericMethods.GetProjectFilePathInCatalog (Guid.Parse (projectId)));
									if (projectFileinfo.Exists)
									{
										Project p = new Project (GenericMethods.GetProjectFilePathInCatalog (Guid.Parse (projectId)));
										projects.Add (p);
										// The backup is made only after the project has loaded
										// successfully, and it replaces any earlier .bak file.
										projectFileinfo.CopyTo (projectFileinfo.FullName + ".bak", true);
									}
								} 
								catch (Exception e)
								{
									DebugLog.Log (LOG_LEVEL.FATAL, this, "readSettings", "Error loading project. e=" + e.ToString () + " projectId=" + projectId); 
								}
							}
						} 
						else
						{
							projects = new List<Project> ();
						}

						// Sort Activities and Projects alphabetically
						activities.Sort ();
						// Both lists are sorted here because the file may list entries in any
						// order.
						projects.Sort ((Project p, Project q) => p.Name.CompareTo (q.Name));

						try
						{
							// Backup the settings file in case inconsistency in load. Otherwise invalid data will override the original.
							FileInfo settingsFileinfo = new FileInfo (settingsFilePath);
							// The backup is taken only after a compatible file has been read, so
							// the .bak keeps the last contents that loaded.
							settingsFileinfo.CopyTo (settingsFileinfo.FullName + ".bak", true);
						} 
						catch (Exception e)
						{
							DebugLog.Log (LOG_LEVEL.ERROR, this, "Settings", "Failed to copy settings file to backup file. e=" + e.ToString ());
						}
					}
					else
					{
						DebugLog.Log (LOG_LEVEL.FATAL, this, "readSettings", "Settings file is of an incompatible version.");
					}
				} 
				else
				{
					DebugLog.Log (LOG_LEVEL.FATAL, this, "readSettings", "Settings file is of an incompatible version.");
				}
			} 
			catch (Exception e)
			{
				DebugLog.Log (LOG_LEVEL.FATAL, this, "readSettings", "Error loading settings. e=" + e.ToString ()); 
			}
		}

		/// <summary>
		/// Only the timestamps and the activities are set here. Every other field keeps its initial
		/// value. The seeded activities stay in this order until AddActivity or the next
		/// readSettings sorts them.
		/// </summary>
		void writeDefaultSettings()
		{
			settingsFileCreated = DateTime.Now;
			settingsFileLastSaved = DateTime.Now;
			activities = new List<string> ()
			{
				"Phone Call",
				"Meeting",
				"Reading",
				"Writing Offer",
				"Writing Report",
				"Travel Time",
				"Procurement",
				"Research and Development",
				"E-mail",
				"Support Calls",
				"Other Activity"
			};

			// The file is saved before the log message is written, so this message appears even if
			// the save failed and was only logged.
			SaveSettings ();
			DebugLog.Log (LOG_LEVEL.INFO, this, "writeDefaultSettings", "Writing a default settings file.");
		}

		/// <summary>
		/// Writes the current settings into the settings file.
		/// </summary>
		public void SaveSettings()
		{
			DebugLog.Log (LOG_LEVEL.INFO, this, "SaveSettings", "Writing settings.");

			try
			{
				// The save time is taken before the document is built, so the written
				// SettingsFileLastSaved is the time of this save.
				settingsFileLastSaved = DateTime.Now;

				XDocument xdoc = new XDocument (new XDeclaration ("1.0", "utf-8", "yes"), new XComment ("WorkTix Settings File - DO NOT MODIFY"));
				// The timestamps are written with the "0" format, which rounds to whole seconds.
				// For example, 90.6 seconds is stored as "91". Boolean values are written by
				// XElement as "true" or "false".
				xdoc.Add (new XElement ("Settings",
					new XElement ("Version", SETTINGS_FILE_LAYOUT_VERSION),
					new XElement ("SettingsFileCreated", (settingsFileCreated - Settings.OFFSET_DATETIME).TotalSeconds.ToString ("0", Format.DefaultFormatProvider)),
					new XElement ("SettingsFileLastSaved", (settingsFileLastSaved - Settings.OFFSET_DATETIME).TotalSeconds.ToString ("0", Format.DefaultFormatProvider)),
					new XElement ("AutoSaveLogsMinutes", autoSaveLogsMinutes),
					new XElement ("StartWhenUserLogsIn", startWhenUserLogsIn),
					new XElement ("LastProjectName", lastProjectName),
					new XElement ("LastBillableRate", lastBillableRate.ToString (Format.DefaultFormatProvider)),
					new XElement ("DisplayTimeRounded", displayTimeRounded),
					new XElement ("DisplayBillableAmountInClock", displayBillableAmountInClock),
					new XElement ("DisplayLastLogEntries", displayLastLogEntries),
					new XElement ("LogProductivityPoints", logProductivityPoints),
					new XElement ("LogWindowCaptions", (int)logWindowCaptions),
					new XElement ("AutoPauseWhenInactiveMinutes", autoPauseWhenInactiveMinutes),
					new XElement ("ResumeWhenActiveAgain", resumeWhenActiveAgain),
					new XElement ("RemindMeWhenNotLogging", remindMeWhenNotLogging),
					new XElement ("ShowNotificationEveryMinutes", showNotificationEveryMinutes),
					new XElement ("SuggestBreakEveryMinutes", suggestBreakEveryMinutes),
					new XElement ("Activities",
						from activity in activities
						select new XElement ("Activity", activity)),
					new XElement ("ProjectIDs",
						from project in Projects
						select new XElement ("ProjectID", project.Id))
				));

				// The file is rewritten completely each time. Errors are logged and not thrown, so
				// callers such as the property setters never see a failed save.
				xdoc.Save (settingsFilePath);
			} 
			catch (Exception e)
			{
				DebugLog.Log (LOG_LEVEL.FATAL, this, "SaveSettings", "Error saving settings. e=" + e.ToString ());
			}
		}

		/// <summary>
		/// The value under "WorkTix" in the RegistryHelper.HKCU_MS_WIN_CUR_RUN key is set to the
		/// entry assembly's file path, or deleted when StartWhenUserLogsIn is off.
		/// </summary>
		void setStartWhenUserLogsIn()
		{
			DebugLog.Log (LOG_LEVEL.INFO, this, "setStartWhenUserLogsIn", "startWhenUserLogsIn=" + startWhenUserLogsIn);

			if (startWhenUserLogsIn)
			{
				RegistryHelper.SetRegistryValue (RegistryHelper.HKCU_MS_WIN_CUR_RUN, "WorkTix", Assembly.GetEntryAssembly ().Location);
			} 
			else
			{
				RegistryHelper.DeleteRegistryValue (RegistryHelper.HKCU_MS_WIN_CUR_RUN, "WorkTix");
			}
		}
	}
}

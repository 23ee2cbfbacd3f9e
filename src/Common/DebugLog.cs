/*
 * Writes timestamped log lines to an error log file under the user's application data folder, and
 * can also echo them to the console. Calls below minimumLogLevel are dropped. Each accepted call
 * takes a shared lock and opens a new appending writer for that one line. On the first write that
 * gets far enough, it first adds a startup banner and system diagnostic info. Any exception while
 * writing the file is swallowed.
 */
using System;
using System.IO;

namespace WorkTix.Common
{
    public static class DebugLog
    {
        /// <summary>
        /// Enum comparison uses the underlying values, so only levels whose value is at or above
        /// WARN get written.
        /// </summary>
        public static LOG_LEVEL minimumLogLevel = LOG_LEVEL.WARN;
        public static string LOG_FILE = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                                     "WorkTix", "Data", "error.log");
        /// <summary>
        /// Serializes console and file writes across threads and guards the check-and-clear of
        /// firstLogEntry.
        /// </summary>
        private static object lockObject = new object();
        private static bool logToConsole = false;
        private static bool firstLogEntry = true;

        public static void Log(LOG_LEVEL level, object model, string method, string logline)
        {
            if (level >= minimumLogLevel)
            {
                lock (lockObject)
                {
                    if (logToConsole)
                        Console.WriteLine("[" + GenericMethods.GetUniversalDateTimeStamp(DateTime.Now) + "]" +
                                          "[" + level + "]" +
                                          "[" + ((model != null) ? model.GetType().ToString() : "") + "]" +
                                          "[" + ((method != null)? method : "") + "]: " + logline);
                    try
                    {
                        // Append mode (true) creates the file if it is absent, but a missing
                        // directory throws, and the catch below swallows that.
                        TextWriter tw = new StreamWriter(LOG_FILE, true);

                        if (firstLogEntry)
                        {
                            tw.WriteLine("------------------------- Application Started -------------------------");
                            tw.WriteLine(GenericMethods.GetSystemDiagnosticInfo());
                            // Cleared only after the banner lines are written, so a call that
                            // throws before this point leaves the banner for the next call.
                            firstLogEntry = false;
                        }

                        // Padding lines up the columns: level padded to 6, type name right-aligned
                        // to 32, method padded to 32. Longer values are not truncated.
                        tw.WriteLine("[" + GenericMethods.GetUniversalDateTimeStamp(DateTime.Now) + "]" +
                                      "[" + level.ToString().PadRight(6) + "]" +
                                      "[" + ((model != null) ? model.GetType().ToString().PadLeft(32) : "") + "]" +
                                      "[" + ((method != null) ? method.PadRight(32) : "") + "]: " + logline);

                        tw.Flush();
                        tw.Close();
                        tw.Dispose();
                    }
                    catch {} // best effort fail ;p
                }
            }
        }
    }
}

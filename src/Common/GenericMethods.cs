/*
 * Shared helpers that read typed, range-checked values from an XML settings document, compute a
 * log entry's active time and billable amount, and build a UTC stamp, a SHA-1 hex digest and a
 * diagnostic banner. They also resolve a project's file path and start processes. The typed XML
 * readers all go through GetStringFromXML with a null default, so a missing element reaches
 * TryParse as null and falls back to the caller's default. The entry overload of
 * CalculateBillableAmount chains GetActiveTime into the rate arithmetic. StartProcess logs a
 * failure rather than throwing.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

using WorkTix.Model;

namespace WorkTix.Common
{
    public static class GenericMethods
    {
        /// <summary>
        /// A UTC stamp such as 20141201T083000Z, usable in file names and as an iCalendar date.
        /// </summary>
        public static string GetUniversalDateTimeStamp(DateTime dateTime)
        {
            // The quoted T and Z are literal characters, and converting to UTC first makes the Z
            // suffix correct; 08:30 local time at UTC+1 on 1 Dec 2014 gives 20141201T073000Z.
            return dateTime.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'", Format.DefaultFormatProvider);
        }

        /// <summary>
        /// A few lines on the OS, the runtime and the culture, for the banner of error.log.
        /// </summary>
        public static string GetSystemDiagnosticInfo()
        {
            // Type.GetType finds Mono.Runtime only when running under Mono, which adds the (Mono)
            // tag to the runtime line.
            return "OS: " + Environment.OSVersion + Environment.NewLine +
                   "Runtime: " + Environment.Version + (Type.GetType("Mono.Runtime") != null ? " (Mono)" : "") + Environment.NewLine +
                   "Culture: " + CultureInfo.CurrentCulture.Name + " UI: " + CultureInfo.CurrentUICulture.Name;
        }

        /// <summary>
        /// Reads the root's child element of that name; a missing, unparsable or out of range value
        /// gives the default.
        /// </summary>
        public static double GetDoubleFromXML(XDocument doc, string name, double min, double max, double defaultValue)
        {
            double value;
            // TryParse returns false on the null given for a missing element, so the default wins.
            // The bounds are inclusive: with min 0 and max 1, the text 1 is accepted and 1.5 gives
            // the default. Float style allows a sign, a decimal point and an exponent, but no
            // thousands separator.
            if (double.TryParse(GetStringFromXML(doc, name, null), NumberStyles.Float, Format.DefaultFormatProvider, out value) && value >= min && value <= max)
                return value;
            return defaultValue;
        }

        public static int GetIntFromXML(XDocument doc, string name, int min, int max, int defaultValue)
        {
            int value;
            // Integer style takes only surrounding whitespace and a leading sign, so 12.0 or 1,000
            // fall back to the default.
            if (int.TryParse(GetStringFromXML(doc, name, null), NumberStyles.Integer, Format.DefaultFormatProvider, out value) && value >= min && value <= max)
                return value;
            return defaultValue;
        }

        public static decimal GetDecimalFromXML(XDocument doc, string name, decimal min, decimal max, decimal defaultValue)
        {
            decimal value;
            // Number style allows thousands separators and a decimal point but no exponent, so 1e3
            // gives the default.
            if (decimal.TryParse(GetStringFromXML(doc, name, null), NumberStyles.Number, Format.DefaultFormatProvider, out value) && value >= min && value <= max)
                return value;
            return defaultValue;
        }

        public static bool GetBoolFromXML(XDocument doc, string name, bool defaultValue)
        {
            bool value;
            // bool.TryParse accepts True or False in any letter case, so 1 or yes gives the
            // default.
            if (bool.TryParse(GetStringFromXML(doc, name, null), out value))
                return value;
            return defaultValue;
        }

        public static string GetStringFromXML(XDocument doc, string name, string defaultValue)
        {
            // Only direct children of the root are searched. An empty element returns an empty
            // string rather than the default.
            XElement element = doc.Root.Element(name);
            return (element != null) ? element.Value : defaultValue;
        }

        /// <summary>
        /// The project's file in the data folder; the folder is created when it is missing.
        /// </summary>
        public static string GetProjectFilePathInCatalog(Guid projectId)
        {
            string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WorkTix", "Data");
            // CreateDirectory leaves an existing folder as it is, so this runs on every lookup
            // without harm to its contents.
            Directory.CreateDirectory(dataFolder);
            return Path.Combine(dataFolder, projectId + ".xml");
        }

        public static TimeSpan GetActiveTime(ProjectLogEntry ple)
        {
            // Wall time minus paused time: 09:00 to 10:30 with 15 minutes paused gives 1:15.
            return ple.to - ple.start - ple.pauseIncluded;
        }

        /// <summary>
        /// Per hour: the rate times the active hours. Per log entry: the rate.
        /// </summary>
        public static decimal CalculateBillableAmount(decimal billableRate, BILLABLE_RATE_TYPE billableRateType, TimeSpan activeTime)
        {
            // A per-entry rate ignores the time entirely.
            if (billableRateType == BILLABLE_RATE_TYPE.PerLogEntry)
                return billableRate;
            // TotalHours is a double cast to decimal before multiplying; a rate of 40 over 1:15
            // gives 40 × 1.25 = 50.
            return billableRate * (decimal)activeTime.TotalHours;
        }

        public static decimal CalculateBillableAmount(ProjectLogEntry ple)
        {
            return CalculateBillableAmount(ple.billableRate, ple.billableRateType, GetActiveTime(ple));
        }

        public static string GetHashSha1(string text)
        {
            // BitConverter renders the digest as hyphen-separated byte pairs; dropping the hyphens
            // and lowering the letters leaves 40 lowercase hex digits.
            using (SHA1 sha1 = SHA1.Create())
                return BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLowerInvariant();
        }

        public static void StartProcess(string fileName, string arguments, bool waitForExit)
        {
            try
            {
                // Process.Start can return null when no new process is started, which is why the
                // wait is guarded.
                Process process = Process.Start(fileName, arguments);
                if (waitForExit && process != null)
                    process.WaitForExit();
            }
            catch (Exception e)
            {
                // A failure such as a missing file is logged at ERROR and swallowed, so callers
                // get no signal of it.
                DebugLog.Log(LOG_LEVEL.ERROR, null, "StartProcess", "fileName=" + fileName + " e=" + e.ToString());
            }
        }
    }
}

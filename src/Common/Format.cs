/*
 * Turns a TimeSpan into a short display string, either in clock style ("h:mm h" or "mm:ss m") or
 * in worded style ("h min sec"). It also exposes culture-derived format settings and rate-type
 * labels as public static fields.
 */
using System;
using System.Globalization;

namespace WorkTix.Common
{
    public static class Format
    {
        public static IFormatProvider DefaultFormatProvider = CultureInfo.InvariantCulture;
        public static IFormatProvider CurrentFormatProvider = CultureInfo.CurrentCulture;
        public static string Currency = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
        public static DateTimeFormatInfo DateTimeFormat = CultureInfo.CurrentCulture.DateTimeFormat;

        public static string[] BILLABLE_RATE_TYPE_FRIENDLY = new[]{ "Per Hour", "Per Log Entry" };

        public static string FormatTime(TimeSpan ts, bool exact, bool detailed = false)
        {
            // Rounds to the nearest second, because Seconds later drops the leftover milliseconds.
            // For example, 59.6 s becomes 60.6 s and shows as "1 min".
            if (ts.Milliseconds > 500) ts = ts.Add(new TimeSpan(0, 0, 1));
            if (exact)
            {
                if (ts.TotalHours >= 1)
                {
                    // Hours include whole days, so 1 day 2 h 5 min shows as "26:05 h".
                    if (detailed) return (ts.Days * 24 + ts.Hours).ToString("0") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00") + " h";
                    return (ts.Days * 24 + ts.Hours).ToString("0") + ":" + ts.Minutes.ToString("00") + " h";
                }
                // Under an hour, so only minutes and seconds are shown. For example, 4 min 7 s
                // gives "04:07 m".
                return ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00") + " m";
            }
            else
            {
                if (ts.TotalSeconds < 60) return ts.Seconds.ToString("0") + " sec";
                if (ts.TotalHours < 1)
                {
                    if (detailed) return ts.Minutes.ToString("0") + " min " + ts.Seconds.ToString("0") + " sec";
                    // TotalMinutes with "0" rounds rather than truncates, so 29 min 40 s gives "30
                    // min".
                    return ts.TotalMinutes.ToString("0") + " min";
                }
                if (detailed) return (ts.Days * 24 + ts.Hours).ToString("0") + " h " + ts.Minutes.ToString("0") + " min " + ts.Seconds.ToString("0") + " sec";
                return (ts.Days * 24 + ts.Hours).ToString("0") + " h " + ts.Minutes.ToString("0") + " min";
            }
        }
    }
}

/*
 * Unit tests for the shared helpers: XML readers falling back to a default, billable amounts per
 * rate type, the short time format, the trial and license checks, and the debug log's level filter
 * and single start banner. The XML test runs under de-DE and restores the thread culture in
 * finally.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using WorkTix.Common;
using WorkTix.License;
using Xunit;

namespace WorkTix.Tests
{
    public class CommonTests : TestBase
    {
        [Fact]
        public void XmlReadersFallBackOnMissingUnparsableOrOutOfRangeValues()
        {
            // Format takes the current culture once, at its first use, which must not be under de-DE.
            Assert.NotNull(Format.CurrentFormatProvider);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Rate is written with a dot, so reading 12.5 under de-DE, whose decimal separator
                // is a comma, shows the readers do not parse with the thread culture.
                XDocument doc = XDocument.Parse("<Settings><Rate>12.5</Rate><Bad>abc</Bad><High>500</High><Flag>true</Flag><Name>Alpha</Name></Settings>");
                Assert.Equal(12.5, GenericMethods.GetDoubleFromXML(doc, "Rate", 0, 100, 1));
                Assert.Equal(12.5m, GenericMethods.GetDecimalFromXML(doc, "Rate", 0, 100, 1));
                Assert.Equal(1m, GenericMethods.GetDecimalFromXML(doc, "Bad", 0, 100, 1));
                // 500 lies above the range 0 to 100, so the default 2 comes back; with a maximum
                // of 500 it is kept, so the upper bound is inclusive.
                Assert.Equal(2.0, GenericMethods.GetDoubleFromXML(doc, "High", 0, 100, 2));
                Assert.Equal(500, GenericMethods.GetIntFromXML(doc, "High", 0, 500, 7));
                Assert.Equal(7, GenericMethods.GetIntFromXML(doc, "High", 0, 300, 7));
                Assert.Equal(7, GenericMethods.GetIntFromXML(doc, "Missing", 0, 300, 7));
                Assert.True(GenericMethods.GetBoolFromXML(doc, "Flag", false));
                Assert.True(GenericMethods.GetBoolFromXML(doc, "Bad", true));
                Assert.Equal("Alpha", GenericMethods.GetStringFromXML(doc, "Name", "x"));
                Assert.Equal("x", GenericMethods.GetStringFromXML(doc, "Missing", "x"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void BillableAmountFollowsTheRateTypeAndLeavesPausesOut()
        {
            // Per hour, 60 for 90 minutes is 60 × 1.5 = 90; per log entry the rate is charged
            // once, whatever the duration.
            Assert.Equal(90m, GenericMethods.CalculateBillableAmount(60m, BILLABLE_RATE_TYPE.PerHour, TimeSpan.FromMinutes(90)));
            Assert.Equal(60m, GenericMethods.CalculateBillableAmount(60m, BILLABLE_RATE_TYPE.PerLogEntry, TimeSpan.FromMinutes(90)));
            // 90 minutes less a 30-minute pause leaves one hour, which at 60 per hour gives 60.
            Assert.Equal(60m, GenericMethods.CalculateBillableAmount(Entry(null, DateTime.Now, 90, 30, "Meeting", 60m, BILLABLE_RATE_TYPE.PerHour)));
        }

        [Fact]
        public void FormatTimeWithTwoArgumentsIsTheShortForm()
        {
            Assert.Equal("26:05 h", Format.FormatTime(new TimeSpan(1, 2, 5, 0), true));
            // 4 min 40 s shows as 5 min while 1 h 5 min 30 s keeps 5 min, so 40 seconds round up
            // and 30 do not.
            Assert.Equal("5 min", Format.FormatTime(new TimeSpan(0, 4, 40), false));
            Assert.Equal("1 h 5 min", Format.FormatTime(new TimeSpan(1, 5, 30), false));
        }

        [Fact]
        public void NoKeyIsAcceptedAndPlusFeaturesEndWithTheTrial()
        {
            Assert.False(LicControl.Validate(new[] { "ABCDE", "FGHIJ", "KLMNO", "PQRST", "UVWXY" }, true));
            Assert.False(LicControl.IsValidLicenseInstalled());
            // A date 10 days ahead still gives 30 days. A date 29 days back keeps plus features. A
            // date 30 days back gives 0 days and ends them.
            Assert.Equal(30, LicControl.DaysLeftBeforeLicenseRequired(DateTime.Now));
            Assert.Equal(30, LicControl.DaysLeftBeforeLicenseRequired(DateTime.Now.AddDays(10)));
            Assert.True(LicControl.IsPlusFeatureAvailable(DateTime.Now.AddDays(-29)));
            Assert.Equal(0, LicControl.DaysLeftBeforeLicenseRequired(DateTime.Now.AddDays(-30)));
            Assert.False(LicControl.IsPlusFeatureAvailable(DateTime.Now.AddDays(-30)));
        }

        [Fact]
        public void DebugLogWritesEntriesAtOrAboveTheMinimumUnderOneBanner()
        {
            Directory.CreateDirectory(DataFolder);
            // Resetting the private static flag makes the next written entry emit the start banner
            // again, whatever earlier tests logged. The Single assertion then shows it appears
            // once for these three calls.
            typeof(DebugLog).GetField("firstLogEntry", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            // INFO falls below the minimum level and is not written; the FATAL entry shows a null
            // sender and method are accepted.
            DebugLog.Log(LOG_LEVEL.INFO, this, "Test", "below the minimum");
            DebugLog.Log(LOG_LEVEL.WARN, this, "Test", "first entry");
            DebugLog.Log(LOG_LEVEL.FATAL, null, null, "second entry");

            string log = File.ReadAllText(DebugLog.LOG_FILE);
            Assert.DoesNotContain("below the minimum", log);
            Assert.Contains("[WARN  ]", log);
            Assert.Contains("second entry", log);
            Assert.Single(log.Split('\n'), i => i.Contains("Application Started"));
        }
    }
}

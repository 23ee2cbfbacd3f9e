// Stand-in for the licence check: the key scheme is not part of this code, so Validate refuses
// every key and no licence is ever installed. The trial is real: 30 days from the creation of the
// settings file, during which the plus features are available.
using System;

namespace WorkTix.License
{
    public static class LicControl
    {
        public const int TRIAL_DAYS = 30;

        /// <summary>
        /// Checks a key given as its five parts and, when install is true, installs it.
        /// </summary>
        public static bool Validate(string[] parts, bool install)
        {
            return false;
        }

        public static bool IsValidLicenseInstalled()
        {
            return false;
        }

        /// <summary>
        /// Whole days left of the trial; zero or less once it is over.
        /// </summary>
        public static int DaysLeftBeforeLicenseRequired(DateTime settingsFileCreated)
        {
            return Math.Min(TRIAL_DAYS, TRIAL_DAYS - (int)(DateTime.Now - settingsFileCreated).TotalDays);
        }

        public static bool IsPlusFeatureAvailable(DateTime settingsFileCreated)
        {
            return IsValidLicenseInstalled() || DaysLeftBeforeLicenseRequired(settingsFileCreated) > 0;
        }
    }
}

/*
 * Writes and deletes named string values under a key of HKEY_CURRENT_USER. A write creates the
 * key, and a delete skips a key that is missing. Both methods catch every exception and log it at
 * ERROR instead of throwing.
 */
using System;
using Microsoft.Win32;

namespace WorkTix.Common
{
    /// <summary>
    /// Values under the current user's registry keys (Mono keeps them under the home folder).
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// The per-user Run key; a value here names a program started when the user logs in.
        /// </summary>
        public const string HKCU_MS_WIN_CUR_RUN = @"Software\Microsoft\Windows\CurrentVersion\Run";

        public static void SetRegistryValue(string keyPath, string name, string value)
        {
            try
            {
                // CreateSubKey opens the key when it exists and otherwise creates it along with
                // any missing parents.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
                    key.SetValue(name, value);
            }
            catch (Exception e)
            {
                DebugLog.Log(LOG_LEVEL.ERROR, null, "SetRegistryValue", "keyPath=" + keyPath + " name=" + name + " e=" + e.ToString());
            }
        }

        public static void DeleteRegistryValue(string keyPath, string name)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath, true))
                    if (key != null)
                        key.DeleteValue(name, false);
            }
            catch (Exception e)
            {
                DebugLog.Log(LOG_LEVEL.ERROR, null, "DeleteRegistryValue", "keyPath=" + keyPath + " name=" + name + " e=" + e.ToString());
            }
        }
    }
}

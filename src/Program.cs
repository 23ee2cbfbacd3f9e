/*
 * Starts the Windows Forms application for a single running process. A named mutex is taken
 * without waiting, so a second start shows a message and exits. A first argument containing
 * "trace" lowers the debug log level. When the settings hold no projects, a welcome dialog runs
 * before the main form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

using WorkTix.Common;
using WorkTix.View;

namespace WorkTix
{
    static class Program
    {
        /// <summary>
        /// Kept in a static field so the mutex, and the hold on it, last for the whole process.
        /// </summary>
        private static readonly Mutex mutex = new Mutex(false, @"01aaadde-1894-62f5-0d89-02699ae4833b");

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A timeout of zero returns at once; false means another process already holds the
            // mutex.
            if (!mutex.WaitOne(0, false))
            {
                MessageBox.Show("WorkTix is already running.", "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Case-insensitive substring match, so "-Trace" and "stacktrace" both switch on trace
            // logging.
            if (args != null && args.Length > 0 && args[0].ToLower().Contains("trace"))
                DebugLog.minimumLogLevel = LOG_LEVEL.TRACE;

            Settings settings = new Settings();
            // The welcome dialog is modal, and the main form opens after it whether or not a
            // project was created.
            if (settings.Projects.Count == 0)
            {
                frmWelcome frmWelcome = new frmWelcome(settings);
                frmWelcome.ShowDialog();
            }

            frmMain frmMain = new frmMain(settings);
            Application.Run(frmMain);
        }
    }
}

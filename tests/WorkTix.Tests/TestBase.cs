using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WorkTix.Common;
using WorkTix.Model;
using Xunit;

// The tests share one data folder, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WorkTix.Tests
{
    /// <summary>
    /// Each test starts with an empty data folder, under the home folder that test.runsettings sets.
    /// </summary>
    public abstract class TestBase
    {
        protected static readonly string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WorkTix", "Data");
        protected static readonly string SettingsFile = Path.Combine(DataFolder, "settings.xml");

        protected TestBase()
        {
            if (Directory.Exists(DataFolder))
                Directory.Delete(DataFolder, true);
        }

        protected static ProjectLogEntry Entry(Project project, DateTime start, int minutes, int pauseMinutes, string activity, decimal rate, BILLABLE_RATE_TYPE rateType, string notes = "", decimal points = 0)
        {
            return new ProjectLogEntry
            {
                project = project,
                start = start,
                to = start.AddMinutes(minutes),
                pauseIncluded = TimeSpan.FromMinutes(pauseMinutes),
                activity = activity,
                billableRate = rate,
                billableRateType = rateType,
                notes = notes,
                productivityPoints = points,
                windowCaptionLogType = WINDOWS_CAPTION_LOG.Complete,
                windowCaptions = new List<ProjectLogWindowCaption>()
            };
        }

        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Calls a form's event handler as its control would.
        /// </summary>
        protected static void Invoke(object owner, string handler, object sender = null)
        {
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new[] { sender, EventArgs.Empty });
        }

        /// <summary>
        /// Runs the action while each dialog it opens is answered: a message box with its first
        /// button (its text is returned), a file dialog with the given path, any other form with
        /// answer. A thread asks for the answers every 100 ms; a forms timer would follow the wall
        /// clock, and a clock set back would hold the dialog open.
        /// </summary>
        protected static List<string> RunWithDialogs(Action action, string fileName = null, Action<Form> answer = null)
        {
            List<string> messages = new List<string>();
            List<Form> seen = Application.OpenForms.Cast<Form>().ToList();
            bool done = false;
            MethodInvoker tick = () =>
            {
                if (done)
                    return;
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(i => i.Visible && !seen.Contains(i)).ToList())
                {
                    seen.Add(form);
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add(Field<string>(form, "msgbox_text"));
                        form.DialogResult = DialogResult.Yes;
                    }
                    else if (form.GetType().Name == "DialogForm")
                    {
                        form.Controls.OfType<ComboBox>().Where(i => i.GetType() == typeof(ComboBox)).ElementAt(1).Text = fileName;
                        ((Button)form.AcceptButton).PerformClick();
                    }
                    else if (answer != null)
                        answer(form);
                }
            };
            // Posted to a control of this thread, so the answers run on the thread of the dialogs.
            Control receiver = new Control();
            receiver.CreateControl();
            Thread asker = new Thread(() =>
            {
                while (!done)
                {
                    Thread.Sleep(100);
                    receiver.BeginInvoke(tick);
                }
            });
            asker.IsBackground = true;
            asker.Start();
            try
            {
                action();
            }
            finally
            {
                done = true;
                asker.Join();
            }
            return messages;
        }
    }
}

/*
 * These tests drive the small dialogs by calling their private click, load and tick handlers
 * through TestBase's reflection helpers, the way their controls would. RunWithDialogs collects the
 * text of every message box that a handler opens, and any other form a handler opens is filled in
 * by the test's answer. The input box tests check length limits and trimming, and the welcome
 * form's test checks that the project it creates is saved. The licence tests check the reminder's
 * countdown and that a key needs all five boxes filled.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WorkTix.Common;
using WorkTix.View;
using Xunit;

namespace WorkTix.Tests
{
    public class FormTests : TestBase
    {
        [Fact]
        public void InputBoxAcceptsOnlyNamesWithinItsLength()
        {
            // The box starts with empty text, so the first OK is refused as too short. The message
            // names the label without its colon.
            frmInputBox frmInputBox = new frmInputBox("New Project", "Project Name:", "", 2, 5);
            TextBox txtInput = Field<TextBox>(frmInputBox, "txtInput");

            Assert.Equal(new[] { "Project Name is too short." }, RunWithDialogs(() => Invoke(frmInputBox, "cmdOK_Click")));
            txtInput.Text = "abcdef";
            // Six characters are refused as too long.
            Assert.Equal(new[] { "Project Name is too long." }, RunWithDialogs(() => Invoke(frmInputBox, "cmdOK_Click")));
            // A refused OK leaves DialogResult at None, so the dialog would stay open.
            Assert.Equal(DialogResult.None, frmInputBox.DialogResult);

            // Raw, this text is six characters, but it is accepted and returned as "abc", so the
            // spaces are trimmed before the length is checked.
            txtInput.Text = "  abc ";
            Assert.Empty(RunWithDialogs(() => Invoke(frmInputBox, "cmdOK_Click")));
            Assert.Equal(DialogResult.OK, frmInputBox.DialogResult);
            Assert.Equal("abc", frmInputBox.GetResult());
        }

        [Fact]
        public void WelcomeCreatesTheFirstProject()
        {
            Settings settings = new Settings();
            frmWelcome frmWelcome = new frmWelcome(settings);

            // The button opens an input box, and the answer fills it in and confirms it.
            RunWithDialogs(() => Invoke(frmWelcome, "cmdCreateProject_Click"), answer: form =>
            {
                Field<TextBox>(form, "txtInput").Text = "Alpha";
                Invoke(form, "cmdOK_Click");
            });

            // A fresh Settings reads the settings from disk, so this shows the project was saved
            // and not only kept in memory.
            Assert.Equal("Alpha", new Settings().Projects.Single().Name);
        }

        [Fact]
        public void LicenceReminderCountsDownTheTrial()
        {
            // With a new settings file the trial has just begun, so the load handler writes the
            // full 30 days into the notice.
            frmLicenseNotifier frmLicenseNotifier = new frmLicenseNotifier(new Settings());
            Invoke(frmLicenseNotifier, "frmLicenseNotifier_Load");
            Assert.Contains("after 30 days", Field<Label>(frmLicenseNotifier, "lblDisableNotice").Text);

            Button cmdOK = Field<Button>(frmLicenseNotifier, "cmdOK");
            // After four ticks the button still shows a count of 1 and stays disabled. The fifth
            // tick drops the count and enables it.
            for (int i = 0; i < 4; i++)
                Invoke(frmLicenseNotifier, "timer1_Tick");
            Assert.Equal("OK (1)", cmdOK.Text);
            Assert.False(cmdOK.Enabled);
            Invoke(frmLicenseNotifier, "timer1_Tick");
            Assert.Equal("OK", cmdOK.Text);
            Assert.True(cmdOK.Enabled);
        }

        [Fact]
        public void LicenceKeyNeedsFiveFullBoxesAndIsRefused()
        {
            frmLicense frmLicense = new frmLicense();
            Button cmdOK = Field<Button>(frmLicense, "cmdOK");
            // Four full boxes are not enough to enable OK.
            for (int i = 1; i <= 4; i++)
                Field<TextBox>(frmLicense, "textBox" + i).Text = "ABCDE";
            Assert.False(cmdOK.Enabled);
            Field<TextBox>(frmLicense, "textBox5").Text = "ABCDE";
            Assert.True(cmdOK.Enabled);

            // Even with all five boxes full, this key is refused with a single message.
            Assert.Equal(new[] { "The entered license key was not accepted." }, RunWithDialogs(() => Invoke(frmLicense, "cmdOK_Click")));
        }
    }
}

/*
 * Reminds the user that the copy is unlicensed and holds the dialog open during a short countdown.
 * A timer ticks every 1100 ms, decrementing timerValue from 5 and relabeling OK. At 0 the timer
 * stops, and OK is enabled if the keep-using box is checked. Until then, FormClosing cancels
 * user-initiated closes. Enter Key opens the license dialog modally and then requests that this
 * form close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WorkTix.Common;
using WorkTix.License;

namespace WorkTix.View
{
	public class frmLicenseNotifier : Form
	{
		private Settings settings;

		/// <summary>
		/// Countdown steps left; the starting value of 5 matches the designer's initial "OK (5)"
		/// caption.
		/// </summary>
		private int timerValue = 5;

		private IContainer components;

		private Label label1;

		private Button cmdOK;

		private Button cmdEnterKey;

		private Label label2;

		private Label lblDisableNotice;

		private CheckBox chkKeepUsing;

		private Timer timer1;

		public frmLicenseNotifier(Settings settings)
		{
			this.InitializeComponent();
			this.settings = settings;
		}

		private void cmdEnterKey_Click(object sender, EventArgs e)
		{
			new frmLicense().ShowDialog();
			base.Close();
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			if (this.chkKeepUsing.Checked)
			{
				base.Close();
			}
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			this.timerValue--;
			if (this.timerValue == 0)
			{
				this.timer1.Enabled = false;
				this.cmdOK.Text = "OK";
				this.cmdOK.Enabled = this.chkKeepUsing.Checked;
				return;
			}
			this.cmdOK.Text = "OK (" + this.timerValue + ")";
		}

		private void chkKeepUsing_CheckedChanged(object sender, EventArgs e)
		{
			// Comparing the caption to "OK" detects that the countdown has finished, because
			// earlier ticks show "OK (n)".
			this.cmdOK.Enabled = (this.cmdOK.Text == "OK" && this.chkKeepUsing.Checked);
		}

		private void frmLicenseNotifier_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing && this.timerValue > 0)
			{
				e.Cancel = true;
			}
		}

		private void frmLicenseNotifier_Load(object sender, EventArgs e)
		{
			// A result of 0 or below selects the already-restricted message. Otherwise the day
			// count is fetched again and placed in the sentence.
			if (LicControl.DaysLeftBeforeLicenseRequired(this.settings.SettingsFileCreated) <= 0)
			{
				this.lblDisableNotice.Text = "Some features are not available in this unlicensed copy.";
				return;
			}
			this.lblDisableNotice.Text = string.Concat(new object[]
			{
				"Some features will be disabled after ",
				LicControl.DaysLeftBeforeLicenseRequired(this.settings.SettingsFileCreated),
				" days if no license key is entered."
			});
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmLicenseNotifier));
			this.label1 = new Label();
			this.cmdOK = new Button();
			this.cmdEnterKey = new Button();
			this.label2 = new Label();
			this.lblDisableNotice = new Label();
			this.chkKeepUsing = new CheckBox();
			this.timer1 = new Timer(this.components);
			base.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(13, 13);
			this.label1.Name = "label1";
			this.label1.Size = new Size(147, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Thank you for using WorkTix.";
			this.cmdOK.Enabled = false;
			this.cmdOK.Location = new Point(358, 106);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new Size(100, 30);
			this.cmdOK.TabIndex = 1;
			this.cmdOK.Text = "OK (5)";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			this.cmdEnterKey.Location = new Point(358, 13);
			this.cmdEnterKey.Name = "cmdEnterKey";
			this.cmdEnterKey.Size = new Size(100, 30);
			this.cmdEnterKey.TabIndex = 2;
			this.cmdEnterKey.Text = "Enter Key";
			this.cmdEnterKey.UseVisualStyleBackColor = true;
			this.cmdEnterKey.Click += new EventHandler(this.cmdEnterKey_Click);
			this.label2.AutoSize = true;
			this.label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label2.Location = new Point(13, 45);
			this.label2.Name = "label2";
			this.label2.Size = new Size(239, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "This copy of WorkTix is not yet licensed.";
			this.lblDisableNotice.AutoSize = true;
			this.lblDisableNotice.Location = new Point(13, 66);
			this.lblDisableNotice.Name = "lblDisableNotice";
			this.lblDisableNotice.Size = new Size(0, 13);
			this.lblDisableNotice.TabIndex = 4;
			this.chkKeepUsing.AutoSize = true;
			this.chkKeepUsing.Checked = true;
			this.chkKeepUsing.CheckState = CheckState.Checked;
			this.chkKeepUsing.Location = new Point(16, 119);
			this.chkKeepUsing.Name = "chkKeepUsing";
			this.chkKeepUsing.Size = new Size(165, 17);
			this.chkKeepUsing.TabIndex = 5;
			this.chkKeepUsing.Text = "I want to keep using WorkTix";
			this.chkKeepUsing.UseVisualStyleBackColor = true;
			this.chkKeepUsing.CheckedChanged += new EventHandler(this.chkKeepUsing_CheckedChanged);
			this.timer1.Enabled = true;
			this.timer1.Interval = 1100;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			base.AcceptButton = this.cmdEnterKey;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(470, 148);
			base.Controls.Add(this.chkKeepUsing);
			base.Controls.Add(this.lblDisableNotice);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.cmdEnterKey);
			base.Controls.Add(this.cmdOK);
			base.Controls.Add(this.label1);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmLicenseNotifier";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Reminder";
			base.FormClosing += new FormClosingEventHandler(this.frmLicenseNotifier_FormClosing);
			base.Load += new EventHandler(this.frmLicenseNotifier_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}

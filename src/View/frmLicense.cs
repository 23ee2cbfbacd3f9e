/*
 * Collects a 25-character license key typed as five 5-character groups and submits it to
 * LicControl. Each box's TextChanged handler calls UpdateUI. UpdateUI moves focus forward when a
 * group is full and enables OK only when all five groups hold 5 characters. OK passes the groups
 * in order to LicControl.Validate. The form closes only when that call returns true and
 * LicControl.IsValidLicenseInstalled also reports true; otherwise it shows a rejection message and
 * stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WorkTix.Common;
using WorkTix.Properties;
using WorkTix.License;

namespace WorkTix.View
{
	public class frmLicense : Form
	{
		private IContainer components;

		private Label label1;

		private TextBox textBox1;

		private TextBox textBox2;

		private TextBox textBox3;

		private TextBox textBox4;

		private TextBox textBox5;

		private Button cmdOK;

		private Button cmdCancel;

		private LinkLabel linkLabel1;

		public frmLicense()
		{
			this.InitializeComponent();
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			GenericMethods.StartProcess(Resources.worktix_url, "", false);
		}

		private void cmdCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			this.UpdateUI();
		}

		/// <summary>
		/// The checks run in box order, so when several boxes are full the last Focus call wins.
		/// For example, with boxes 1 to 3 full, focus ends in box 4, and a full box 5 moves focus
		/// nowhere.
		/// </summary>
		private void UpdateUI()
		{
			if (this.textBox1.Text.Length == 5)
			{
				this.textBox2.Focus();
			}
			if (this.textBox2.Text.Length == 5)
			{
				this.textBox3.Focus();
			}
			if (this.textBox3.Text.Length == 5)
			{
				this.textBox4.Focus();
			}
			if (this.textBox4.Text.Length == 5)
			{
				this.textBox5.Focus();
			}
			this.cmdOK.Enabled = (this.textBox1.Text.Length == 5 && this.textBox2.Text.Length == 5 && this.textBox3.Text.Length == 5 && this.textBox4.Text.Length == 5 && this.textBox5.Text.Length == 5);
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			// IsValidLicenseInstalled is reached only when Validate returns true, and both must
			// succeed for the key to be accepted.
			if (LicControl.Validate(new string[]
			{
				this.textBox1.Text,
				this.textBox2.Text,
				this.textBox3.Text,
				this.textBox4.Text,
				this.textBox5.Text
			}, true) && LicControl.IsValidLicenseInstalled())
			{
				MessageBox.Show("Thank you for purchasing a license key. The entered license key has been accepted.", "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				base.Close();
				return;
			}
			MessageBox.Show("The entered license key was not accepted.", "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		private void textBox2_TextChanged(object sender, EventArgs e)
		{
			this.UpdateUI();
		}

		private void textBox3_TextChanged(object sender, EventArgs e)
		{
			this.UpdateUI();
		}

		private void textBox4_TextChanged(object sender, EventArgs e)
		{
			this.UpdateUI();
		}

		private void textBox5_TextChanged(object sender, EventArgs e)
		{
			this.UpdateUI();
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmLicense));
			this.label1 = new Label();
			this.textBox1 = new TextBox();
			this.textBox2 = new TextBox();
			this.textBox3 = new TextBox();
			this.textBox4 = new TextBox();
			this.textBox5 = new TextBox();
			this.cmdOK = new Button();
			this.cmdCancel = new Button();
			this.linkLabel1 = new LinkLabel();
			base.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(13, 13);
			this.label1.Name = "label1";
			this.label1.Size = new Size(177, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Enter your 25-character license key.";
			this.textBox1.CharacterCasing = CharacterCasing.Upper;
			this.textBox1.Location = new Point(16, 40);
			this.textBox1.MaxLength = 5;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(65, 20);
			this.textBox1.TabIndex = 1;
			this.textBox1.TextAlign = HorizontalAlignment.Center;
			this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
			this.textBox2.CharacterCasing = CharacterCasing.Upper;
			this.textBox2.Location = new Point(87, 40);
			this.textBox2.MaxLength = 5;
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new Size(65, 20);
			this.textBox2.TabIndex = 2;
			this.textBox2.TextAlign = HorizontalAlignment.Center;
			this.textBox2.TextChanged += new EventHandler(this.textBox2_TextChanged);
			this.textBox3.CharacterCasing = CharacterCasing.Upper;
			this.textBox3.Location = new Point(158, 40);
			this.textBox3.MaxLength = 5;
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new Size(65, 20);
			this.textBox3.TabIndex = 3;
			this.textBox3.TextAlign = HorizontalAlignment.Center;
			this.textBox3.TextChanged += new EventHandler(this.textBox3_TextChanged);
			this.textBox4.CharacterCasing = CharacterCasing.Upper;
			this.textBox4.Location = new Point(229, 40);
			this.textBox4.MaxLength = 5;
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new Size(65, 20);
			this.textBox4.TabIndex = 4;
			this.textBox4.TextAlign = HorizontalAlignment.Center;
			this.textBox4.TextChanged += new EventHandler(this.textBox4_TextChanged);
			this.textBox5.CharacterCasing = CharacterCasing.Upper;
			this.textBox5.Location = new Point(300, 40);
			this.textBox5.MaxLength = 5;
			this.textBox5.Name = "textBox5";
			this.textBox5.Size = new Size(65, 20);
			this.textBox5.TabIndex = 5;
			this.textBox5.TextAlign = HorizontalAlignment.Center;
			this.textBox5.TextChanged += new EventHandler(this.textBox5_TextChanged);
			this.cmdOK.Enabled = false;
			this.cmdOK.ImageKey = "(none)";
			this.cmdOK.Location = new Point(158, 74);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new Size(100, 30);
			this.cmdOK.TabIndex = 6;
			this.cmdOK.Text = "&OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.cmdCancel.Location = new Point(265, 74);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new Size(100, 30);
			this.cmdCancel.TabIndex = 7;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new Point(13, 83);
			this.linkLabel1.Margin = new Padding(3);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new Size(103, 13);
			this.linkLabel1.TabIndex = 26;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Obtain a license key";
			this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			base.AcceptButton = this.cmdOK;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.cmdCancel;
			base.ClientSize = new Size(377, 113);
			base.Controls.Add(this.linkLabel1);
			base.Controls.Add(this.cmdCancel);
			base.Controls.Add(this.cmdOK);
			base.Controls.Add(this.textBox5);
			base.Controls.Add(this.textBox4);
			base.Controls.Add(this.textBox3);
			base.Controls.Add(this.textBox2);
			base.Controls.Add(this.textBox1);
			base.Controls.Add(this.label1);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmLicense";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Enter License Key";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}

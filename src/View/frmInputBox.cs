/*
 * Shows a modal prompt for one line of text and reports whether the user accepted it. The caller
 * passes a title, prompt, starting value and length bounds, and the constructor applies them after
 * InitializeComponent so they replace the designer defaults. OK trims the text and closes with
 * DialogResult.OK only when the trimmed length lies within the bounds. After that, GetResult
 * returns the trimmed text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WorkTix.View
{
    public class frmInputBox : Form
    {
        /// <summary>
        /// Inclusive bounds on the trimmed input length, checked in cmdOK_Click.
        /// </summary>
        private int minSize;
        private int maxSize;

        private IContainer components;
        private Label lblInfo;
        private Button cmdOK;
        private Button cmdCancel;
        private TextBox txtInput;

        public frmInputBox(string title, string prompt, string currValue, int minSize, int maxSize)
        {
            InitializeComponent();

            this.Text = title ;
            this.minSize = minSize;
            this.maxSize = maxSize;
            lblInfo.Text = prompt;
            txtInput.Text = currValue;
            // Caps typing at maxSize in place of the designer's 256. Leading and trailing spaces
            // still count toward this cap until OK trims them.
            txtInput.MaxLength = maxSize;
        }

        private void frmInputBox_Load(object sender, EventArgs e)
        {
            this.ActiveControl = txtInput;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // The trimmed text is written back to the box, so GetResult returns exactly the text
            // that was measured. For example, with bounds 1..10, three spaces trim to length 0 and
            // show the too-short message.
            this.txtInput.Text = this.txtInput.Text.Trim();
            if ((this.txtInput.Text.Length >= this.minSize) && (this.txtInput.Text.Length <= this.maxSize))
            {
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
            else if (this.txtInput.Text.Length < this.minSize)
            {
                MessageBox.Show("Project Name is too short.", "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (this.txtInput.Text.Length > this.maxSize)
            {
                MessageBox.Show("Project Name is too long.", "WorkTix", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        public string GetResult()
        {
            return this.txtInput.Text;
        }

        private void frmInputBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.cmdCancel_Click(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmInputBox));
            this.lblInfo = new Label();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.txtInput = new TextBox();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new Point(13, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(39, 13);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "[Label]";
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new Point(202, 69);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(100, 30);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "&OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(308, 69);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(100, 30);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "&Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // txtInput
            // 
            this.txtInput.Location = new Point(12, 42);
            this.txtInput.MaxLength = 256;
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new Size(396, 20);
            this.txtInput.TabIndex = 3;
            // 
            // frmInputBox
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(420, 106);
            this.Controls.Add(this.txtInput);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInputBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Title";
            this.Load += new EventHandler(this.frmInputBox_Load);
            this.KeyDown += new KeyEventHandler(this.frmInputBox_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

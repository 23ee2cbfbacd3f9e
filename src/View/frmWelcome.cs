/*
 * Welcome dialog that lets the user create a first project. Create Project asks for a name in an
 * input box, adds a new project with a fresh Guid to the settings passed to the constructor, logs
 * it and closes with OK. Close or Escape closes with Cancel and adds no project. Cancelling the
 * input box keeps the welcome form open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WorkTix.Common;
using WorkTix.Model;

namespace WorkTix.View
{
    /// <summary>
    /// Shown at the first start, while there is no project: creates the first project by name.
    /// </summary>
    public class frmWelcome : Form
    {
        private Settings settings;

        private IContainer components;
        private Label lblWelcome;
        private Button cmdCreateProject;
        private Button cmdClose;

        public frmWelcome(Settings settings)
        {
            InitializeComponent();
            this.settings = settings;
        }

        private void cmdCreateProject_Click(object sender, EventArgs e)
        {
            frmInputBox frmInputBox = new frmInputBox("New Project", "Enter the name of your first project:", "", 1, 64);
            if (frmInputBox.ShowDialog(this) == DialogResult.OK)
            {
                settings.AddProject(new Project(Guid.NewGuid(), frmInputBox.GetResult()));
                DebugLog.Log(LOG_LEVEL.INFO, this, "cmdCreateProject_Click", "First project created. name=" + frmInputBox.GetResult());
                // An OK result is what tells the caller a project was added; the Close button's
                // own DialogResult is Cancel.
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            base.Close();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmWelcome));
            this.lblWelcome = new Label();
            this.cmdCreateProject = new Button();
            this.cmdClose = new Button();
            this.SuspendLayout();
            // 
            // lblWelcome
            // 
            this.lblWelcome.Location = new Point(13, 13);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new Size(395, 45);
            this.lblWelcome.TabIndex = 0;
            this.lblWelcome.Text = "Welcome to WorkTix. Time is logged per project: create your first project to start.";
            // 
            // cmdCreateProject
            // 
            this.cmdCreateProject.Location = new Point(202, 69);
            this.cmdCreateProject.Name = "cmdCreateProject";
            this.cmdCreateProject.Size = new Size(100, 30);
            this.cmdCreateProject.TabIndex = 1;
            this.cmdCreateProject.Text = "&Create Project";
            this.cmdCreateProject.UseVisualStyleBackColor = true;
            this.cmdCreateProject.Click += new EventHandler(this.cmdCreateProject_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.DialogResult = DialogResult.Cancel;
            this.cmdClose.Location = new Point(308, 69);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new Size(100, 30);
            this.cmdClose.TabIndex = 2;
            this.cmdClose.Text = "C&lose";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new EventHandler(this.cmdClose_Click);
            // 
            // frmWelcome
            // 
            this.AcceptButton = this.cmdCreateProject;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new Size(420, 106);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.cmdCreateProject);
            this.Controls.Add(this.lblWelcome);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWelcome";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Welcome to WorkTix";
            this.ResumeLayout(false);
        }
    }
}

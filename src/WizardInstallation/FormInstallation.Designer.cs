namespace WizardInstallation
{
    partial class FormInstallation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelPrograms = new System.Windows.Forms.Label();
            this.listPrograms = new System.Windows.Forms.ListBox();
            this.description = new System.Windows.Forms.Label();
            this.labelVersions = new System.Windows.Forms.Label();
            this.listVersions = new System.Windows.Forms.ListBox();
            this.groupDatabase = new System.Windows.Forms.GroupBox();
            this.labelServer = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.txtDatabase = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.labelFolder = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.progress = new System.Windows.Forms.ProgressBar();
            this.btnInstall = new System.Windows.Forms.Button();
            this.status = new System.Windows.Forms.Label();
            this.groupDatabase.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelPrograms
            // 
            this.labelPrograms.AutoSize = true;
            this.labelPrograms.Location = new System.Drawing.Point(12, 9);
            this.labelPrograms.Name = "labelPrograms";
            this.labelPrograms.Size = new System.Drawing.Size(51, 13);
            this.labelPrograms.Text = "Programs";
            // 
            // listPrograms
            // 
            this.listPrograms.DisplayMember = "programName";
            this.listPrograms.Location = new System.Drawing.Point(12, 28);
            this.listPrograms.Name = "listPrograms";
            this.listPrograms.Size = new System.Drawing.Size(200, 121);
            this.listPrograms.TabIndex = 0;
            this.listPrograms.SelectedIndexChanged += new System.EventHandler(this.listPrograms_SelectedIndexChanged);
            // 
            // description
            // 
            this.description.Location = new System.Drawing.Point(224, 28);
            this.description.Name = "description";
            this.description.Size = new System.Drawing.Size(348, 121);
            // 
            // labelVersions
            // 
            this.labelVersions.AutoSize = true;
            this.labelVersions.Location = new System.Drawing.Point(12, 160);
            this.labelVersions.Name = "labelVersions";
            this.labelVersions.Size = new System.Drawing.Size(47, 13);
            this.labelVersions.Text = "Versions";
            // 
            // listVersions
            // 
            this.listVersions.DisplayMember = "Version";
            this.listVersions.Location = new System.Drawing.Point(12, 178);
            this.listVersions.Name = "listVersions";
            this.listVersions.Size = new System.Drawing.Size(200, 134);
            this.listVersions.TabIndex = 1;
            // 
            // groupDatabase
            // 
            this.groupDatabase.Controls.Add(this.labelServer);
            this.groupDatabase.Controls.Add(this.txtServer);
            this.groupDatabase.Controls.Add(this.labelDatabase);
            this.groupDatabase.Controls.Add(this.txtDatabase);
            this.groupDatabase.Controls.Add(this.labelUsername);
            this.groupDatabase.Controls.Add(this.txtUsername);
            this.groupDatabase.Controls.Add(this.labelPassword);
            this.groupDatabase.Controls.Add(this.txtPassword);
            this.groupDatabase.Controls.Add(this.labelPort);
            this.groupDatabase.Controls.Add(this.txtPort);
            this.groupDatabase.Enabled = false;
            this.groupDatabase.Location = new System.Drawing.Point(224, 160);
            this.groupDatabase.Name = "groupDatabase";
            this.groupDatabase.Size = new System.Drawing.Size(348, 152);
            this.groupDatabase.TabIndex = 2;
            this.groupDatabase.TabStop = false;
            this.groupDatabase.Text = "Database connection";
            // 
            // labelServer
            // 
            this.labelServer.AutoSize = true;
            this.labelServer.Location = new System.Drawing.Point(10, 23);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(38, 13);
            this.labelServer.Text = "Server";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(90, 20);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(240, 20);
            this.txtServer.TabIndex = 0;
            // 
            // labelDatabase
            // 
            this.labelDatabase.AutoSize = true;
            this.labelDatabase.Location = new System.Drawing.Point(10, 49);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(53, 13);
            this.labelDatabase.Text = "Database";
            // 
            // txtDatabase
            // 
            this.txtDatabase.Location = new System.Drawing.Point(90, 46);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new System.Drawing.Size(240, 20);
            this.txtDatabase.TabIndex = 1;
            // 
            // labelUsername
            // 
            this.labelUsername.AutoSize = true;
            this.labelUsername.Location = new System.Drawing.Point(10, 75);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(55, 13);
            this.labelUsername.Text = "Username";
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(90, 72);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(240, 20);
            this.txtUsername.TabIndex = 2;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(10, 101);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(53, 13);
            this.labelPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(90, 98);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(240, 20);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(10, 127);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(26, 13);
            this.labelPort.Text = "Port";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(90, 124);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(240, 20);
            this.txtPort.TabIndex = 4;
            // 
            // labelFolder
            // 
            this.labelFolder.AutoSize = true;
            this.labelFolder.Location = new System.Drawing.Point(12, 324);
            this.labelFolder.Name = "labelFolder";
            this.labelFolder.Size = new System.Drawing.Size(70, 13);
            this.labelFolder.Text = "Install folder";
            // 
            // txtFolder
            // 
            this.txtFolder.Location = new System.Drawing.Point(12, 342);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(468, 20);
            this.txtFolder.TabIndex = 3;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(486, 340);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(86, 23);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // progress
            // 
            this.progress.Location = new System.Drawing.Point(12, 378);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(468, 23);
            // 
            // btnInstall
            // 
            this.btnInstall.Location = new System.Drawing.Point(486, 378);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(86, 23);
            this.btnInstall.TabIndex = 5;
            this.btnInstall.Text = "Install";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // status
            // 
            this.status.AutoSize = true;
            this.status.Location = new System.Drawing.Point(12, 410);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(0, 13);
            // 
            // FormInstallation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 436);
            this.Controls.Add(this.labelPrograms);
            this.Controls.Add(this.listPrograms);
            this.Controls.Add(this.description);
            this.Controls.Add(this.labelVersions);
            this.Controls.Add(this.listVersions);
            this.Controls.Add(this.groupDatabase);
            this.Controls.Add(this.labelFolder);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.progress);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.status);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormInstallation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wizard Installation";
            this.Load += new System.EventHandler(this.FormInstallation_Load);
            this.groupDatabase.ResumeLayout(false);
            this.groupDatabase.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelPrograms;
        private System.Windows.Forms.ListBox listPrograms;
        private System.Windows.Forms.Label description;
        private System.Windows.Forms.Label labelVersions;
        private System.Windows.Forms.ListBox listVersions;
        private System.Windows.Forms.GroupBox groupDatabase;
        private System.Windows.Forms.Label labelServer;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label labelDatabase;
        private System.Windows.Forms.TextBox txtDatabase;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label labelFolder;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.ProgressBar progress;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Label status;
    }
}

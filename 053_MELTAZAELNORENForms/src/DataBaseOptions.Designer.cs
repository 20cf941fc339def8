namespace MELTAZA.ELNOREN.Forms
{
    partial class DataBaseOptions
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxSqlServerSettings;
        private System.Windows.Forms.Label labelDatabaseName;
        private System.Windows.Forms.Label labelServerName;
        private System.Windows.Forms.Button buttonListServers;
        private System.Windows.Forms.GroupBox groupBoxDBSettingsAdvanced;
        private System.Windows.Forms.Panel panelAuthenticationSQL;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.TextBox textBoxtUserPWD;
        private System.Windows.Forms.Label labelUserPWD;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.RadioButton radioButtonWindowsAuthentication;
        private System.Windows.Forms.RadioButton radioButtonDefaultConnectionMethod;
        private System.Windows.Forms.RadioButton radioButtonCustomConnectionMethod;
        private System.Windows.Forms.RadioButton radioButtonSqlServerDbms;
        private System.Windows.Forms.Button buttonTestConnection;
        private System.Windows.Forms.ComboBox comboBoxServers;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox comboBoxDataBaseName;
        private System.Windows.Forms.Button buttonSqlCEOpenFile;
        private System.Windows.Forms.TextBox textBoxSqlCEFileName;
        private System.Windows.Forms.Label labelSqlCEFileName;
        private System.Windows.Forms.RadioButton radioButtonSqlServerCEDbms;
        private System.Windows.Forms.Button buttonBackup;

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
            this.components = new System.ComponentModel.Container();
            this.groupBoxSqlServerSettings = new System.Windows.Forms.GroupBox();
            this.buttonSqlCEOpenFile = new System.Windows.Forms.Button();
            this.textBoxSqlCEFileName = new System.Windows.Forms.TextBox();
            this.labelSqlCEFileName = new System.Windows.Forms.Label();
            this.radioButtonSqlServerCEDbms = new System.Windows.Forms.RadioButton();
            this.comboBoxDataBaseName = new System.Windows.Forms.ComboBox();
            this.comboBoxServers = new System.Windows.Forms.ComboBox();
            this.radioButtonSqlServerDbms = new System.Windows.Forms.RadioButton();
            this.labelDatabaseName = new System.Windows.Forms.Label();
            this.labelServerName = new System.Windows.Forms.Label();
            this.buttonListServers = new System.Windows.Forms.Button();
            this.groupBoxDBSettingsAdvanced = new System.Windows.Forms.GroupBox();
            this.buttonTestConnection = new System.Windows.Forms.Button();
            this.radioButtonCustomConnectionMethod = new System.Windows.Forms.RadioButton();
            this.radioButtonWindowsAuthentication = new System.Windows.Forms.RadioButton();
            this.radioButtonDefaultConnectionMethod = new System.Windows.Forms.RadioButton();
            this.panelAuthenticationSQL = new System.Windows.Forms.Panel();
            this.labelUserName = new System.Windows.Forms.Label();
            this.textBoxtUserPWD = new System.Windows.Forms.TextBox();
            this.labelUserPWD = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonBackup = new System.Windows.Forms.Button();
            this.groupBoxSqlServerSettings.SuspendLayout();
            this.groupBoxDBSettingsAdvanced.SuspendLayout();
            this.panelAuthenticationSQL.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxSqlServerSettings
            // 
            this.groupBoxSqlServerSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSqlServerSettings.Controls.Add(this.buttonSqlCEOpenFile);
            this.groupBoxSqlServerSettings.Controls.Add(this.textBoxSqlCEFileName);
            this.groupBoxSqlServerSettings.Controls.Add(this.labelSqlCEFileName);
            this.groupBoxSqlServerSettings.Controls.Add(this.radioButtonSqlServerCEDbms);
            this.groupBoxSqlServerSettings.Controls.Add(this.comboBoxDataBaseName);
            this.groupBoxSqlServerSettings.Controls.Add(this.comboBoxServers);
            this.groupBoxSqlServerSettings.Controls.Add(this.radioButtonSqlServerDbms);
            this.groupBoxSqlServerSettings.Controls.Add(this.labelDatabaseName);
            this.groupBoxSqlServerSettings.Controls.Add(this.labelServerName);
            this.groupBoxSqlServerSettings.Controls.Add(this.buttonListServers);
            this.groupBoxSqlServerSettings.Location = new System.Drawing.Point(3, 4);
            this.groupBoxSqlServerSettings.Name = "groupBoxSqlServerSettings";
            this.groupBoxSqlServerSettings.Size = new System.Drawing.Size(394, 140);
            this.groupBoxSqlServerSettings.TabIndex = 0;
            this.groupBoxSqlServerSettings.TabStop = false;
            this.groupBoxSqlServerSettings.Text = "SQL Server";
            // 
            // buttonSqlCEOpenFile
            // 
            this.buttonSqlCEOpenFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSqlCEOpenFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSqlCEOpenFile.Location = new System.Drawing.Point(368, 112);
            this.buttonSqlCEOpenFile.Name = "buttonSqlCEOpenFile";
            this.buttonSqlCEOpenFile.Size = new System.Drawing.Size(20, 20);
            this.buttonSqlCEOpenFile.TabIndex = 19;
            this.buttonSqlCEOpenFile.Text = "...";
            this.toolTip1.SetToolTip(this.buttonSqlCEOpenFile, "Browse for a database file");
            this.buttonSqlCEOpenFile.Click += new System.EventHandler(this.buttonSqlCEOpenFile_Click);
            // 
            // textBoxSqlCEFileName
            // 
            this.textBoxSqlCEFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSqlCEFileName.Location = new System.Drawing.Point(156, 112);
            this.textBoxSqlCEFileName.Name = "textBoxSqlCEFileName";
            this.textBoxSqlCEFileName.Size = new System.Drawing.Size(202, 20);
            this.textBoxSqlCEFileName.TabIndex = 18;
            // 
            // labelSqlCEFileName
            // 
            this.labelSqlCEFileName.Location = new System.Drawing.Point(6, 113);
            this.labelSqlCEFileName.Name = "labelSqlCEFileName";
            this.labelSqlCEFileName.Size = new System.Drawing.Size(144, 16);
            this.labelSqlCEFileName.TabIndex = 17;
            this.labelSqlCEFileName.Text = "labelSqlCEFileName";
            this.labelSqlCEFileName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // radioButtonSqlServerCEDbms
            // 
            this.radioButtonSqlServerCEDbms.AutoSize = true;
            this.radioButtonSqlServerCEDbms.Checked = true;
            this.radioButtonSqlServerCEDbms.Location = new System.Drawing.Point(9, 92);
            this.radioButtonSqlServerCEDbms.Name = "radioButtonSqlServerCEDbms";
            this.radioButtonSqlServerCEDbms.Size = new System.Drawing.Size(97, 17);
            this.radioButtonSqlServerCEDbms.TabIndex = 16;
            this.radioButtonSqlServerCEDbms.TabStop = true;
            this.radioButtonSqlServerCEDbms.Text = "SQL Server CE";
            this.radioButtonSqlServerCEDbms.UseVisualStyleBackColor = true;
            this.radioButtonSqlServerCEDbms.CheckedChanged += new System.EventHandler(this.radioButtonSqlServerCEDbms_CheckedChanged);
            // 
            // comboBoxDataBaseName
            // 
            this.comboBoxDataBaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDataBaseName.FormattingEnabled = true;
            this.comboBoxDataBaseName.Location = new System.Drawing.Point(156, 63);
            this.comboBoxDataBaseName.Name = "comboBoxDataBaseName";
            this.comboBoxDataBaseName.Size = new System.Drawing.Size(202, 21);
            this.comboBoxDataBaseName.TabIndex = 15;
            // 
            // comboBoxServers
            // 
            this.comboBoxServers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxServers.FormattingEnabled = true;
            this.comboBoxServers.Location = new System.Drawing.Point(156, 36);
            this.comboBoxServers.Name = "comboBoxServers";
            this.comboBoxServers.Size = new System.Drawing.Size(202, 21);
            this.comboBoxServers.TabIndex = 14;
            this.comboBoxServers.SelectionChangeCommitted += new System.EventHandler(this.comboBoxServers_SelectionChangeCommitted);
            // 
            // radioButtonSqlServerDbms
            // 
            this.radioButtonSqlServerDbms.AutoSize = true;
            this.radioButtonSqlServerDbms.Location = new System.Drawing.Point(9, 18);
            this.radioButtonSqlServerDbms.Name = "radioButtonSqlServerDbms";
            this.radioButtonSqlServerDbms.Size = new System.Drawing.Size(80, 17);
            this.radioButtonSqlServerDbms.TabIndex = 13;
            this.radioButtonSqlServerDbms.Text = "SQL Server";
            this.radioButtonSqlServerDbms.UseVisualStyleBackColor = true;
            this.radioButtonSqlServerDbms.CheckedChanged += new System.EventHandler(this.radioButtonSqlServerDbms_CheckedChanged);
            // 
            // labelDatabaseName
            // 
            this.labelDatabaseName.Location = new System.Drawing.Point(6, 64);
            this.labelDatabaseName.Name = "labelDatabaseName";
            this.labelDatabaseName.Size = new System.Drawing.Size(144, 16);
            this.labelDatabaseName.TabIndex = 8;
            this.labelDatabaseName.Text = "labelDatabaseName";
            this.labelDatabaseName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelServerName
            // 
            this.labelServerName.Location = new System.Drawing.Point(6, 37);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Size = new System.Drawing.Size(144, 16);
            this.labelServerName.TabIndex = 6;
            this.labelServerName.Text = "labelServerName";
            this.labelServerName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonListServers
            // 
            this.buttonListServers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonListServers.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonListServers.Location = new System.Drawing.Point(368, 37);
            this.buttonListServers.Name = "buttonListServers";
            this.buttonListServers.Size = new System.Drawing.Size(20, 20);
            this.buttonListServers.TabIndex = 5;
            this.buttonListServers.Text = "...";
            this.toolTip1.SetToolTip(this.buttonListServers, "Get a list of available servers");
            this.buttonListServers.Click += new System.EventHandler(this.buttonListServers_Click);
            // 
            // groupBoxDBSettingsAdvanced
            // 
            this.groupBoxDBSettingsAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxDBSettingsAdvanced.Controls.Add(this.buttonTestConnection);
            this.groupBoxDBSettingsAdvanced.Controls.Add(this.radioButtonCustomConnectionMethod);
            this.groupBoxDBSettingsAdvanced.Controls.Add(this.radioButtonWindowsAuthentication);
            this.groupBoxDBSettingsAdvanced.Controls.Add(this.radioButtonDefaultConnectionMethod);
            this.groupBoxDBSettingsAdvanced.Controls.Add(this.panelAuthenticationSQL);
            this.groupBoxDBSettingsAdvanced.Location = new System.Drawing.Point(3, 152);
            this.groupBoxDBSettingsAdvanced.Name = "groupBoxDBSettingsAdvanced";
            this.groupBoxDBSettingsAdvanced.Size = new System.Drawing.Size(394, 169);
            this.groupBoxDBSettingsAdvanced.TabIndex = 1;
            this.groupBoxDBSettingsAdvanced.TabStop = false;
            this.groupBoxDBSettingsAdvanced.Text = "Database Connection Settings";
            // 
            // buttonTestConnection
            // 
            this.buttonTestConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTestConnection.Location = new System.Drawing.Point(263, 25);
            this.buttonTestConnection.Name = "buttonTestConnection";
            this.buttonTestConnection.Size = new System.Drawing.Size(125, 23);
            this.buttonTestConnection.TabIndex = 15;
            this.buttonTestConnection.Text = "Test Connection";
            this.toolTip1.SetToolTip(this.buttonTestConnection, "Test the database connection using the current settings.");
            this.buttonTestConnection.UseVisualStyleBackColor = true;
            this.buttonTestConnection.Click += new System.EventHandler(this.buttonTestConnection_Click);
            // 
            // radioButtonCustomConnectionMethod
            // 
            this.radioButtonCustomConnectionMethod.AutoSize = true;
            this.radioButtonCustomConnectionMethod.Location = new System.Drawing.Point(9, 74);
            this.radioButtonCustomConnectionMethod.Name = "radioButtonCustomConnectionMethod";
            this.radioButtonCustomConnectionMethod.Size = new System.Drawing.Size(211, 17);
            this.radioButtonCustomConnectionMethod.TabIndex = 14;
            this.radioButtonCustomConnectionMethod.TabStop = true;
            this.radioButtonCustomConnectionMethod.Text = "Custom Sql Server  Connection Method";
            this.radioButtonCustomConnectionMethod.UseVisualStyleBackColor = true;
            this.radioButtonCustomConnectionMethod.CheckedChanged += new System.EventHandler(this.radioButtonCustomConnectionMethod_CheckedChanged);
            // 
            // radioButtonWindowsAuthentication
            // 
            this.radioButtonWindowsAuthentication.AutoSize = true;
            this.radioButtonWindowsAuthentication.Location = new System.Drawing.Point(9, 51);
            this.radioButtonWindowsAuthentication.Name = "radioButtonWindowsAuthentication";
            this.radioButtonWindowsAuthentication.Size = new System.Drawing.Size(236, 17);
            this.radioButtonWindowsAuthentication.TabIndex = 13;
            this.radioButtonWindowsAuthentication.TabStop = true;
            this.radioButtonWindowsAuthentication.Text = "Windows Authentication Connection Method";
            this.radioButtonWindowsAuthentication.UseVisualStyleBackColor = true;
            this.radioButtonWindowsAuthentication.CheckedChanged += new System.EventHandler(this.radioButtonWindowsAuthentication_CheckedChanged);
            // 
            // radioButtonDefaultConnectionMethod
            // 
            this.radioButtonDefaultConnectionMethod.AutoSize = true;
            this.radioButtonDefaultConnectionMethod.Location = new System.Drawing.Point(9, 28);
            this.radioButtonDefaultConnectionMethod.Name = "radioButtonDefaultConnectionMethod";
            this.radioButtonDefaultConnectionMethod.Size = new System.Drawing.Size(213, 17);
            this.radioButtonDefaultConnectionMethod.TabIndex = 12;
            this.radioButtonDefaultConnectionMethod.TabStop = true;
            this.radioButtonDefaultConnectionMethod.Text = "Default SQL Server Connection Method";
            this.radioButtonDefaultConnectionMethod.UseVisualStyleBackColor = true;
            this.radioButtonDefaultConnectionMethod.CheckedChanged += new System.EventHandler(this.radioButtonDefaultConnectionMethod_CheckedChanged);
            // 
            // panelAuthenticationSQL
            // 
            this.panelAuthenticationSQL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAuthenticationSQL.Controls.Add(this.labelUserName);
            this.panelAuthenticationSQL.Controls.Add(this.textBoxtUserPWD);
            this.panelAuthenticationSQL.Controls.Add(this.labelUserPWD);
            this.panelAuthenticationSQL.Controls.Add(this.textBoxUserName);
            this.panelAuthenticationSQL.Location = new System.Drawing.Point(9, 101);
            this.panelAuthenticationSQL.Name = "panelAuthenticationSQL";
            this.panelAuthenticationSQL.Size = new System.Drawing.Size(379, 56);
            this.panelAuthenticationSQL.TabIndex = 11;
            // 
            // labelUserName
            // 
            this.labelUserName.Location = new System.Drawing.Point(8, 8);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(133, 16);
            this.labelUserName.TabIndex = 4;
            this.labelUserName.Text = "labelUserName";
            this.labelUserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxtUserPWD
            // 
            this.textBoxtUserPWD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxtUserPWD.Location = new System.Drawing.Point(147, 32);
            this.textBoxtUserPWD.Name = "textBoxtUserPWD";
            this.textBoxtUserPWD.PasswordChar = '*';
            this.textBoxtUserPWD.Size = new System.Drawing.Size(229, 20);
            this.textBoxtUserPWD.TabIndex = 7;
            // 
            // labelUserPWD
            // 
            this.labelUserPWD.Location = new System.Drawing.Point(8, 32);
            this.labelUserPWD.Name = "labelUserPWD";
            this.labelUserPWD.Size = new System.Drawing.Size(133, 16);
            this.labelUserPWD.TabIndex = 6;
            this.labelUserPWD.Text = "labelUserPWD";
            this.labelUserPWD.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUserName.Location = new System.Drawing.Point(147, 8);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(229, 20);
            this.textBoxUserName.TabIndex = 5;
            // 
            // buttonBackup
            // 
            this.buttonBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBackup.Location = new System.Drawing.Point(85, 327);
            this.buttonBackup.Name = "buttonBackup";
            this.buttonBackup.Size = new System.Drawing.Size(306, 23);
            this.buttonBackup.TabIndex = 2;
            this.buttonBackup.Text = "Datenbank sichern/wiederherstellen";
            this.buttonBackup.UseVisualStyleBackColor = true;
            this.buttonBackup.Click += new System.EventHandler(this.buttonBackup_Click);
            // 
            // DataBaseOptions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.buttonBackup);
            this.Controls.Add(this.groupBoxDBSettingsAdvanced);
            this.Controls.Add(this.groupBoxSqlServerSettings);
            this.Name = "DataBaseOptions";
            this.Size = new System.Drawing.Size(400, 355);
            this.groupBoxSqlServerSettings.ResumeLayout(false);
            this.groupBoxSqlServerSettings.PerformLayout();
            this.groupBoxDBSettingsAdvanced.ResumeLayout(false);
            this.groupBoxDBSettingsAdvanced.PerformLayout();
            this.panelAuthenticationSQL.ResumeLayout(false);
            this.panelAuthenticationSQL.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

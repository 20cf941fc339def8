/*
 * Hosts a database backup/restore control and handles its events. The caller sets AppSettings,
 * ConnectionParameter and ObTrans, then calls InitializeOBDataBaseBackup. That call hands the
 * settings to the control, subscribes to its translation and backup events, and has the control
 * translate itself. Backup and restore then run synchronously on the UI thread through
 * DBMaintenance, and its progress callbacks pump window messages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Applications
{
    public partial class BackupDialog : System.Windows.Forms.Form
    {
        private IApplicationSettings appSettings;
        private IDBConnectionParameter connectionParameter;
        /// <summary>
        /// Stays null until InitializeOBDataBaseBackup assigns the designer-created control to it.
        /// </summary>
        private IOBDataBaseBackup dbBackup;
        private OBTranslation obTrans;

        private OBDataBaseBackup obDataBaseBackup1;
        private System.ComponentModel.IContainer components;

        public BackupDialog()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // set Defaults
            this.BackColor = OBColor.DialogBackColor;
            this.Font = OBFont.Standard;
        }

        // IApplicationSettings
        public IApplicationSettings AppSettings
        {
            get { return this.appSettings; }
            set { this.appSettings = value; }
        }

        public IDBConnectionParameter ConnectionParameter
        {
            get { return this.connectionParameter; }
            set {this.connectionParameter = value;}
        }

        public OBTranslation ObTrans
        {
            get {return this.obTrans;}
            set {this.obTrans = value;}
        }

        /// <summary>
        /// Runs the operation named by e.Task and reports the result back through e.Success. A task
        /// matching neither name leaves e.Success as the control set it. Only a failed restore
        /// shows DBMaintenance's error message.
        /// </summary>
        private void dbBackup_DataBaseBackup(object sender, DataBaseBackupEventArgs e)
        {
            this.UseWaitCursor = true;
            if (StrEq(e.Task, "backup")) {
                DBMaintenance dbm = new DBMaintenance();

                dbm.PercentCompleted += new EventHandler<PercentCompleteArgs>(dbm_PercentCompleted);

                e.Success = dbm.BackupDatabase(e.ConnectionParameters, e.BackupPath);
            }

            if (StrEq(e.Task, "restore")) {
                DBMaintenance dbm = new DBMaintenance();

                dbm.PercentCompleted += new EventHandler<PercentCompleteArgs>(dbm_PercentCompleted);
                                
                e.Success = dbm.RestoreDatabase(e.ConnectionParameters, e.BackupPath);
                if (!e.Success) {
                    MessageBox.Show(dbm.ErrorMessage);
                }
            }
            this.UseWaitCursor = false;
        }

        private void dbBackup_GetTranslation(object sender, GetTranslationEventArgs e)
        {
            // With no translator, e.TransText keeps the text the control supplied.
            if (this.obTrans != null)
            {
                e.TransText = this.obTrans.GetTranslation(e.TextID, e.TransText);
            }
        }

        private void dbm_PercentCompleted(object sender, PercentCompleteArgs e)
        {
            // The work runs on the UI thread, so this call lets the window repaint between
            // progress reports. Other queued UI events can also run re-entrantly here.
            Application.DoEvents();
        }

        private static bool StrEq(string s1, string s2)
        {
            bool rt = false;
            // Ordinal, case-insensitive comparison, so "Backup" matches "backup". Two nulls
            // compare equal; null against a string does not.
            if (string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
            {
                rt = true;
            }

            return rt;
        }

        /// <summary>
        /// Call this only after setting the properties, because their values are copied into the
        /// control at this point. Each call adds another pair of event subscriptions.
        /// </summary>
        public void InitializeOBDataBaseBackup()
        {
            this.dbBackup = this.obDataBaseBackup1;
            this.dbBackup.ConnectionParameters = this.connectionParameter;
            this.dbBackup.AppSettings = this.appSettings;
            this.dbBackup.GetTranslation += new EventHandler<GetTranslationEventArgs>(dbBackup_GetTranslation);
            this.dbBackup.DataBaseBackup += new EventHandler<DataBaseBackupEventArgs>(dbBackup_DataBaseBackup);
            this.dbBackup.TranslateUI();
        }

        public void TranslateUI()
        {
            if (this.obTrans != null)
            {
                this.Text = this.obTrans.GetTranslation(13089, "Database backup/restore");
            }
        }
    }
}

/*
 * Event data for a database backup or restore. It holds the connection parameters, the backup
 * path, a task string and a success flag that stays false until someone sets it.
 */
namespace MELTAZA.ELNOREN.Applications
{
	using System;

	/// <summary>
	/// Summary description for DataBaseBackupEventArgs.
	/// </summary>
	public class DataBaseBackupEventArgs:EventArgs
	{
		private IDBConnectionParameter connectionParameters;
		private string task;
		private bool success;
		private string backupPath;

		/// <summary>
		/// With no arguments, task is "backup", success is false, and the connection parameters and
		/// path stay null.
		/// </summary>
		public DataBaseBackupEventArgs()
		{
			task = "backup";
			success = false;
		}

		/// <summary>
		/// This overload does not chain to the default constructor, so task is whatever the caller
		/// passes, even null, and success keeps the bool default of false.
		/// </summary>
		public DataBaseBackupEventArgs(IDBConnectionParameter connectionParameters, string backupPath, string task)
		{
			this.connectionParameters = connectionParameters;
			this.backupPath = backupPath;
			this.task = task;
		}

		public string Task
		{
			set{ this.task = value;}
			get{ return this.task;}
		}
		
		public string BackupPath
		{
			set{ this.backupPath = value;}
			get{ return this.backupPath;}
		}

		/// <summary>
		/// True if the backup/restore was successful.
		/// </summary>
		public bool Success
		{
			set{ this.success = value;}
			get{ return this.success;}
        }

        public IDBConnectionParameter ConnectionParameters
        {
            set { this.connectionParameters = value;}
            get {return this.connectionParameters;}
        }
     }
}

using System;
using System.IO;
using MELTAZA.ELNOREN.Applications;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Backup and restore of the program's database, for the backup dialog. A SQL Server Compact
	/// database is a file: its backup is a copy of the file (SQLServerCEConn), and its restore copies
	/// the backup back over it, keeping the replaced file beside it with the extension .bak, as OBDA
	/// restores a Jet file. A SQL Server database is backed up and restored by the server (SMO,
	/// through SQLServerConn and SqlServerUtil).
	/// </summary>
	public class DBMaintenance
	{
		private string errorMessage = string.Empty;

		/// <summary>
		/// Progress of a backup or restore on SQL Server.
		/// </summary>
		public event EventHandler<PercentCompleteArgs> PercentCompleted;

		/// <summary>
		/// Why the last backup or restore failed (may be empty when the data layer gave no reason).
		/// </summary>
		public string ErrorMessage
		{
			get { return errorMessage; }
		}

		/// <summary>
		/// Writes a backup of the database that the parameters name into the file backupPath, whose
		/// folder must exist.
		/// </summary>
		public bool BackupDatabase(IDBConnectionParameter connection, string backupPath)
		{
			bool success = false;
			errorMessage = string.Empty;
			try
			{
				OBDA obda = OpenAdapter(connection);
				success = obda.BackupDatabase(DatabaseOf(connection), backupPath);
				if (!success)
				{
					errorMessage = obda.LastError;
				}
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
			}
			return success;
		}

		/// <summary>
		/// Replaces the database that the parameters name by the backup in the file backupPath.
		/// </summary>
		public bool RestoreDatabase(IDBConnectionParameter connection, string backupPath)
		{
			bool success = false;
			errorMessage = string.Empty;
			try
			{
				if (connection.DatabaseSystem == (int)DbmsSys.SqlServer)
				{
					OBDA obda = OpenAdapter(connection);
					success = obda.RestoreDatabase(connection.DatabaseName, backupPath);
					if (!success)
					{
						errorMessage = obda.LastError;
					}
				}
				else if (File.Exists(backupPath))
				{
					string database = connection.DatabaseFilename;
					string replaced = Path.ChangeExtension(database, ".bak");
					if (File.Exists(database) && string.Compare(Path.GetFullPath(replaced), Path.GetFullPath(backupPath), StringComparison.OrdinalIgnoreCase) != 0)
					{
						File.Copy(database, replaced, true);
					}
					File.Copy(backupPath, database, true);
					success = true;
				}
				else
				{
					errorMessage = "The backup file cannot be found: " + backupPath;
				}
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
			}
			return success;
		}

		/// <summary>
		/// The data adapter on the database: SQL Server, or else the Compact file.
		/// </summary>
		private OBDA OpenAdapter(IDBConnectionParameter connection)
		{
			string dbType = DbmsSys.pocketpc.ToString();
			if (connection.DatabaseSystem == (int)DbmsSys.SqlServer)
			{
				dbType = "sql";
			}
			OBDA obda = new OBDA();
			obda.InitObDataAdapter(dbType, connection.ServerName, connection.DatabaseName, connection.DatabaseUser, connection.DatabasePasswordPlain);
			obda.PercentCompleted += new EventHandler<PercentCompleteArgs>(obda_PercentCompleted);
			return obda;
		}

		/// <summary>
		/// The name under which the connection backs the database up: a Compact file by its path.
		/// </summary>
		private static string DatabaseOf(IDBConnectionParameter connection)
		{
			if (connection.DatabaseSystem == (int)DbmsSys.SqlServer)
			{
				return connection.DatabaseName;
			}
			return connection.DatabaseFilename;
		}

		private void obda_PercentCompleted(object sender, PercentCompleteArgs e)
		{
			if (PercentCompleted != null)
			{
				PercentCompleted(this, e);
			}
		}
	}
}

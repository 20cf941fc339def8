using System;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Thrown when the server name or the database name was not specified.
	/// </summary>
	public class DatabaseNotSpecifiedException : ApplicationException
	{
		private string	m_serverName;
		private string	m_dbName;

		/// <summary>
		/// creates the exception for the given server and database names
		/// </summary>
		/// <param name="serverName"></param>
		/// <param name="dbName"></param>
		public DatabaseNotSpecifiedException(string serverName, string dbName)
		{
			this.m_serverName	= serverName;
			this.m_dbName		= dbName;
		}

		/// <summary>
		/// Only ToString is overridden; Message keeps the ApplicationException default.
		/// </summary>
		public override string ToString()
		{
			// A null name is treated like an empty one. If both names are set, the
			// generic message is returned.
			if ((m_serverName==null || m_serverName.Length==0) && (m_dbName==null || m_dbName.Length==0))
				return "Server name and database name not specified.";

			else if (m_serverName==null || m_serverName.Length==0)
				return "Server name not specified.  DB Name = " + m_dbName;
			
			else if (m_dbName==null || m_dbName.Length==0)
				return "Database name not specified.  Server = " + m_serverName;

			return "Error with server/database names";
		}
	}


	/// <summary>
	/// Thrown when the database could not be found.
	/// </summary>
	public class DatabaseNotFoundException : ApplicationException
	{
		/// <summary>
		/// Server and database names are put into the message as given, joined by a colon.
		/// </summary>
		public DatabaseNotFoundException(string serverName, string dbName, Exception innerException) : 
			base("Database not found: " + serverName + ":" + dbName, innerException)
		{
			this.m_serverName	= serverName;
			this.m_dbName		= dbName;
		}

		public DatabaseNotFoundException(string serverName, string dbName) :
			base("Database not found: " + serverName + ":" + dbName)
		{
			this.m_serverName	= serverName;
			this.m_dbName		= dbName;
		}

		private string	m_serverName;
		private string	m_dbName;
	}

	/// <summary>
	/// Thrown when the database is locked for maintenance.
	/// </summary>
	public class DatabaseLockedForMaintenanceException : ApplicationException
	{
		public DatabaseLockedForMaintenanceException(string serverName, string dbName, int lockLevel, string lockDescription)
		{
			this.serverName = serverName;
			this.dbName = dbName;
			this.lockLevel = lockLevel;
			this.lockDescription = lockDescription;
		}


		/// <summary>
		/// Message is built from the fields on each read; the base constructor gets no message.
		/// </summary>
		public override string Message
		{
			get
			{
				return "Database locked for maintenance: " + serverName + ":" + dbName + " - lock level " + lockLevel + " (" + lockDescription + ")";
			}
		}

		public string LockDescription
		{
			get
			{
				return lockDescription;
			}
		}

		public int LockLevel
		{
			get
			{
				return lockLevel;
			}
		}

		private string serverName;
		private string dbName;
		private int lockLevel;
		private string lockDescription;
	}
}

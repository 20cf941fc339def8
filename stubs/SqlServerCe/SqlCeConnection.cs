// Stand-in for System.Data.SqlServerCe (SQL Server Compact): SqlCeConnection, a connection to a
// database file, held by a Mono.Data.Sqlite connection to the same file.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeConnection : DbConnection
	{
		private string connectionString = string.Empty;
		private string fileName = string.Empty;
		private SqliteConnection inner;
		internal SqlCeTransaction CurrentTransaction;

		public SqlCeConnection()
		{
		}

		public SqlCeConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		/// <summary>
		/// Compact's keys; only Data Source is used (SQLite needs no sizes or modes). A database
		/// password (Compact's encryption) is refused: SQLite here has no encryption.
		/// </summary>
		public override string ConnectionString
		{
			get { return connectionString; }
			set
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
				builder.ConnectionString = value ?? string.Empty;
				object source;
				fileName = builder.TryGetValue("Data Source", out source) ? source.ToString().Trim() : string.Empty;
				object password;
				if (builder.TryGetValue("Password", out password) && password.ToString().Length > 0)
				{
					throw new SqlCeException("A database password needs an encrypted database, which the SQLite stand-in cannot keep.");
				}
				connectionString = value ?? string.Empty;
			}
		}

		public override string Database
		{
			get { return fileName; }
		}

		public override string DataSource
		{
			get { return fileName; }
		}

		/// <summary>
		/// Here this is the file name without its extension, where Compact gives a unique
		/// identifier (a GUID) stored in the database.
		/// </summary>
		public string DatabaseIdentifier
		{
			get { return Path.GetFileNameWithoutExtension(fileName); }
		}

		public override string ServerVersion
		{
			get { return "SQLite " + (inner != null ? inner.ServerVersion : string.Empty); }
		}

		public override ConnectionState State
		{
			get { return inner == null ? ConnectionState.Closed : inner.State; }
		}

		internal SqliteConnection Inner
		{
			get { return inner; }
		}

		/// <summary>
		/// Gives only an engine name and the file here, where Compact's list describes the database
		/// itself, such as its locale and encryption mode.
		/// </summary>
		public List<KeyValuePair<string, string>> GetDatabaseInfo()
		{
			List<KeyValuePair<string, string>> info = new List<KeyValuePair<string, string>>();
			info.Add(new KeyValuePair<string, string>("Engine", "SQLite (SQL Server Compact stand-in)"));
			info.Add(new KeyValuePair<string, string>("File", fileName));
			return info;
		}

		/// <summary>
		/// Like Compact, opening a file that does not exist fails.
		/// </summary>
		public override void Open()
		{
			if (State == ConnectionState.Open)
			{
				throw new InvalidOperationException("The connection is already open.");
			}
			if (!File.Exists(fileName))
			{
				throw new SqlCeException("The database file cannot be found: " + fileName);
			}
			inner = new SqliteConnection("Data Source=" + fileName + ";Version=3;BinaryGUID=False;FailIfMissing=True");
			inner.Open();
		}

		public override void Close()
		{
			if (inner != null)
			{
				inner.Close();
				inner.Dispose();
				inner = null;
			}
			CurrentTransaction = null;
		}

		public new SqlCeTransaction BeginTransaction()
		{
			return (SqlCeTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			if (State != ConnectionState.Open)
			{
				throw new InvalidOperationException("The connection is not open.");
			}
			// The isolation level is not passed on, so SQLite's own locking applies, where Compact
			// honours ReadCommitted, RepeatableRead or Serializable.
			CurrentTransaction = new SqlCeTransaction(this, inner.BeginTransaction());
			return CurrentTransaction;
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		public new SqlCeCommand CreateCommand()
		{
			return new SqlCeCommand(string.Empty, this);
		}

		protected override DbCommand CreateDbCommand()
		{
			return CreateCommand();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Close();
			}
			base.Dispose(disposing);
		}
	}
}

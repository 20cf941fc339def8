// Stand-in for System.Data.SqlServerCe (SQL Server Compact): SqlCeEngine, which creates a new
// database file (here an empty SQLite file).
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeEngine : IDisposable
	{
		private readonly SqlCeConnection connection;

		public SqlCeEngine(string connectionString)
		{
			connection = new SqlCeConnection(connectionString);
		}

		/// <summary>
		/// Like Compact, refuses to create over an existing file.
		/// </summary>
		public void CreateDatabase()
		{
			if (File.Exists(connection.DataSource))
			{
				throw new SqlCeException("The database file already exists: " + connection.DataSource);
			}
			using (SqliteConnection created = new SqliteConnection("Data Source=" + connection.DataSource + ";Version=3"))
			{
				created.Open();
			}
		}

		public void Dispose()
		{
			connection.Dispose();
		}
	}
}

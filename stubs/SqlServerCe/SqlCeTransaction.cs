// Stand-in for System.Data.SqlServerCe (SQL Server Compact): SqlCeTransaction, a SQLite
// transaction on the connection's file.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	/// <summary>
	/// Wraps a SQLite transaction: Commit and Rollback call it, then clear the connection's current
	/// transaction.
	/// </summary>
	public sealed class SqlCeTransaction : DbTransaction
	{
		private readonly SqlCeConnection connection;
		private readonly SqliteTransaction inner;

		internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
		{
			this.connection = connection;
			this.inner = inner;
		}

		internal SqliteTransaction Inner
		{
			get { return inner; }
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
		}

		public override IsolationLevel IsolationLevel
		{
			get { return inner.IsolationLevel; }
		}

		public override void Commit()
		{
			inner.Commit();
			connection.CurrentTransaction = null;
		}

		public override void Rollback()
		{
			inner.Rollback();
			connection.CurrentTransaction = null;
		}
	}
}

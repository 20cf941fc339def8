// Stand-in for System.Data.SqlServerCe (SQL Server Compact): SqlCeCommand. Each execution runs
// the statement, translated by SqlCeDialect, as a Mono.Data.Sqlite command on the connection.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeCommand : DbCommand
	{
		private string commandText = string.Empty;
		private SqlCeConnection connection;
		private SqlCeTransaction transaction;
		private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

		public SqlCeCommand()
		{
			CommandType = CommandType.Text;
			UpdatedRowSource = UpdateRowSource.Both;
		}

		public SqlCeCommand(string commandText)
			: this()
		{
			this.commandText = commandText;
		}

		public SqlCeCommand(string commandText, SqlCeConnection connection)
			: this(commandText)
		{
			this.connection = connection;
		}

		public override string CommandText
		{
			get { return commandText; }
			set { commandText = value ?? string.Empty; }
		}

		public override int CommandTimeout { get; set; }
		/// <summary>
		/// The command type is kept but never read here: a TableDirect command, which Compact runs
		/// as a whole table named by its text, goes through SqlCeDialect and SQLite as a statement.
		/// </summary>
		public override CommandType CommandType { get; set; }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }

		public new SqlCeConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
			set { connection = (SqlCeConnection)value; }
		}

		public new SqlCeParameterCollection Parameters
		{
			get { return parameters; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return parameters; }
		}

		public new SqlCeTransaction Transaction
		{
			get { return transaction; }
			set { transaction = value; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return transaction; }
			set { transaction = (SqlCeTransaction)value; }
		}

		public override void Cancel()
		{
		}

		/// <summary>
		/// Does nothing in this stub, where Compact's Prepare compiles the command on the data
		/// source before it runs.
		/// </summary>
		public override void Prepare()
		{
		}

		public new SqlCeParameter CreateParameter()
		{
			return new SqlCeParameter();
		}

		protected override DbParameter CreateDbParameter()
		{
			return CreateParameter();
		}

		public override int ExecuteNonQuery()
		{
			string sql = SqlCeDialect.Translate(commandText);
			if (sql.Trim().Length == 0)
			{
				return -1;
			}
			using (SqliteCommand cmd = Inner(sql))
			{
				try
				{
					return cmd.ExecuteNonQuery();
				}
				catch (SqliteException ex)
				{
					throw new SqlCeException(ex.Message, ex);
				}
			}
		}

		public override object ExecuteScalar()
		{
			using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default))
			{
				return reader.Read() && reader.FieldCount > 0 ? reader.GetValue(0) : null;
			}
		}

		public new SqlCeDataReader ExecuteReader()
		{
			return (SqlCeDataReader)ExecuteDbDataReader(CommandBehavior.Default);
		}

		public new SqlCeDataReader ExecuteReader(CommandBehavior behavior)
		{
			return (SqlCeDataReader)ExecuteDbDataReader(behavior);
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			SqliteCommand cmd = Inner(SqlCeDialect.Translate(commandText));
			try
			{
				return new SqlCeDataReader(cmd.ExecuteReader(behavior), cmd);
			}
			catch (SqliteException ex)
			{
				cmd.Dispose();
				throw new SqlCeException(ex.Message, ex);
			}
		}

		/// <summary>
		/// The SQLite command on the open connection, in its transaction, with the parameters'
		/// values as SQLite is to take them.
		/// </summary>
		private SqliteCommand Inner(string sql)
		{
			if (connection == null || connection.State != ConnectionState.Open)
			{
				throw new InvalidOperationException("ExecuteReader requires an open connection.");
			}
			SqliteCommand cmd = connection.Inner.CreateCommand();
			cmd.CommandText = sql;
			SqlCeTransaction active = transaction ?? connection.CurrentTransaction;
			if (active != null && connection.CurrentTransaction == active)
			{
				cmd.Transaction = active.Inner;
			}
			foreach (SqlCeParameter p in parameters)
			{
				string name = p.ParameterName;
				if (name.Length > 0 && "@:$".IndexOf(name[0]) < 0)
				{
					name = "@" + name;
				}
				cmd.Parameters.Add(new SqliteParameter(name, SqlCeDialect.ParameterValue(p.Value, p.SqlDbType)));
			}
			return cmd;
		}
	}
}

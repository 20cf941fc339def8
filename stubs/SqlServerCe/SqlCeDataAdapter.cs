// Stand-in for System.Data.SqlServerCe (SQL Server Compact): SqlCeDataAdapter, its row events
// and SqlCeCommandBuilder, on ADO.NET's own DbDataAdapter and DbCommandBuilder.
using System;
using System.Data;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
	public delegate void SqlCeRowUpdatedEventHandler(object sender, SqlCeRowUpdatedEventArgs e);

	public delegate void SqlCeRowUpdatingEventHandler(object sender, SqlCeRowUpdatingEventArgs e);

	public sealed class SqlCeRowUpdatedEventArgs : RowUpdatedEventArgs
	{
		public SqlCeRowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(row, command, statementType, tableMapping)
		{
		}
	}

	public sealed class SqlCeRowUpdatingEventArgs : RowUpdatingEventArgs
	{
		public SqlCeRowUpdatingEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(row, command, statementType, tableMapping)
		{
		}
	}

	public sealed class SqlCeDataAdapter : DbDataAdapter
	{
		public event SqlCeRowUpdatedEventHandler RowUpdated;
		public event SqlCeRowUpdatingEventHandler RowUpdating;

		public SqlCeDataAdapter()
		{
		}

		public SqlCeDataAdapter(SqlCeCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public SqlCeDataAdapter(string selectCommandText, SqlCeConnection connection)
		{
			SelectCommand = new SqlCeCommand(selectCommandText, connection);
		}

		public new SqlCeCommand SelectCommand
		{
			get { return (SqlCeCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}

		public new SqlCeCommand InsertCommand
		{
			get { return (SqlCeCommand)base.InsertCommand; }
			set { base.InsertCommand = value; }
		}

		public new SqlCeCommand UpdateCommand
		{
			get { return (SqlCeCommand)base.UpdateCommand; }
			set { base.UpdateCommand = value; }
		}

		public new SqlCeCommand DeleteCommand
		{
			get { return (SqlCeCommand)base.DeleteCommand; }
			set { base.DeleteCommand = value; }
		}

		protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new SqlCeRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new SqlCeRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override void OnRowUpdated(RowUpdatedEventArgs value)
		{
			if (RowUpdated != null)
			{
				RowUpdated(this, (SqlCeRowUpdatedEventArgs)value);
			}
		}

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			if (RowUpdating != null)
			{
				RowUpdating(this, (SqlCeRowUpdatingEventArgs)value);
			}
		}
	}

	public sealed class SqlCeCommandBuilder : DbCommandBuilder
	{
		public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
		{
			DataAdapter = adapter;
		}

		public new SqlCeCommand GetInsertCommand()
		{
			return (SqlCeCommand)base.GetInsertCommand();
		}

		public new SqlCeCommand GetUpdateCommand()
		{
			return (SqlCeCommand)base.GetUpdateCommand();
		}

		public new SqlCeCommand GetDeleteCommand()
		{
			return (SqlCeCommand)base.GetDeleteCommand();
		}

		/// <summary>
		/// Empty in this stub, so generated parameters stay as DbCommandBuilder makes them, where
		/// Compact's builder also gives each one its SqlDbType from the column's schema row.
		/// </summary>
		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
		{
		}

		protected override string GetParameterName(int parameterOrdinal)
		{
			return "@p" + parameterOrdinal;
		}

		protected override string GetParameterName(string parameterName)
		{
			return "@" + parameterName;
		}

		protected override string GetParameterPlaceholder(int parameterOrdinal)
		{
			return "@p" + parameterOrdinal;
		}

		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			if (adapter == DataAdapter)
			{
				((SqlCeDataAdapter)adapter).RowUpdating -= RowUpdatingHandler;
			}
			else
			{
				((SqlCeDataAdapter)adapter).RowUpdating += RowUpdatingHandler;
			}
		}

		private void RowUpdatingHandler(object sender, SqlCeRowUpdatingEventArgs e)
		{
			RowUpdatingHandler(e);
		}
	}
}

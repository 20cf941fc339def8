// Stand-in for System.Data.SqlServerCe (SQL Server Compact): SqlCeException, the error of the
// database engine (SQLite's error message).
using System;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
	[Serializable]
	public class SqlCeException : DbException
	{
		public SqlCeException(string message)
			: base(message)
		{
		}

		public SqlCeException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}

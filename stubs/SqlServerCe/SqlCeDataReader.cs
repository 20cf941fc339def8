// Stand-in for System.Data.SqlServerCe (SQL Server Compact): SqlCeDataReader, a
// Mono.Data.Sqlite reader whose columns and values come in the types that Compact gives them.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeDataReader : DbDataReader
	{
		private readonly SqliteDataReader inner;
		private readonly SqliteCommand command;
		private Type[] types;

		internal SqlCeDataReader(SqliteDataReader inner, SqliteCommand command)
		{
			this.inner = inner;
			this.command = command;
		}

		public override int Depth { get { return inner.Depth; } }
		public override int FieldCount { get { return inner.FieldCount; } }
		public override bool HasRows { get { return inner.HasRows; } }
		public override bool IsClosed { get { return inner.IsClosed; } }
		public override int RecordsAffected { get { return inner.RecordsAffected; } }
		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

		public override Type GetFieldType(int ordinal)
		{
			if (types == null)
			{
				types = new Type[inner.FieldCount];
				for (int i = 0; i < types.Length; i++)
				{
					types[i] = SqlCeDialect.FieldType(inner.GetDataTypeName(i), inner.GetFieldType(i));
				}
			}
			return types[ordinal];
		}

		public override object GetValue(int ordinal)
		{
			return SqlCeDialect.Value(inner.GetValue(ordinal), GetFieldType(ordinal));
		}

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < n; i++)
			{
				values[i] = GetValue(i);
			}
			return n;
		}

		/// <summary>
		/// SQLite's description of the columns, with Compact's types; a rowversion column is
		/// marked as such, and long text and images as long (not compared by updates).
		/// </summary>
		public override DataTable GetSchemaTable()
		{
			DataTable schema = inner.GetSchemaTable();
			if (schema == null)
			{
				return null;
			}
			foreach (DataRow row in schema.Rows)
			{
				int ordinal = Convert.ToInt32(row["ColumnOrdinal"]);
				string decl = (inner.GetDataTypeName(ordinal) ?? string.Empty).Trim().ToLowerInvariant();
				row["DataType"] = GetFieldType(ordinal);
				row["BaseCatalogName"] = DBNull.Value;
				if (decl.StartsWith("rowversion", StringComparison.Ordinal))
				{
					row["IsRowVersion"] = true;
					row["IsReadOnly"] = true;
					row["ColumnSize"] = 8;
				}
				row["IsLong"] = decl.StartsWith("ntext", StringComparison.Ordinal) || decl.StartsWith("image", StringComparison.Ordinal);
			}
			return schema;
		}

		/// <summary>
		/// The typed getters go through Convert, so a value of another type is changed where it can
		/// be: GetInt32 on the text "12" gives 12, and GetString on a null gives an empty string.
		/// Compact's getters do no conversion and throw on a mismatch.
		/// </summary>
		public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
		public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
		public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
		public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
		public override Guid GetGuid(int ordinal) { return (Guid)SqlCeDialect.Value(GetValue(ordinal), typeof(Guid)); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
		public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal)); }
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
		public override string GetName(int ordinal) { return inner.GetName(ordinal); }
		public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
		public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

		public override bool NextResult()
		{
			types = null;
			return inner.NextResult();
		}

		public override bool Read()
		{
			return inner.Read();
		}

		public override void Close()
		{
			inner.Close();
			command.Dispose();
		}
	}
}

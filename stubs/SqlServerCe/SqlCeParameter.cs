// Stand-in for System.Data.SqlServerCe (SQL Server Compact): SqlCeParameter and its collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
	/// <summary>
	/// Holds a parameter's name, types and value as plain properties, and keeps parameters in a
	/// list whose name lookups ignore case.
	/// </summary>
	public sealed class SqlCeParameter : DbParameter
	{
		private string name = string.Empty;
		private string sourceColumn = string.Empty;

		public SqlCeParameter()
		{
			SqlDbType = SqlDbType.NVarChar;
			Direction = ParameterDirection.Input;
			SourceVersion = DataRowVersion.Current;
		}

		public SqlCeParameter(string parameterName, SqlDbType dbType)
			: this()
		{
			name = parameterName ?? string.Empty;
			SqlDbType = dbType;
		}

		public SqlCeParameter(string parameterName, object value)
			: this()
		{
			name = parameterName ?? string.Empty;
			Value = value;
		}

		public SqlCeParameter(string parameterName, SqlDbType dbType, int size)
			: this(parameterName, dbType)
		{
			Size = size;
		}

		/// <summary>
		/// SqlDbType and DbType are separate properties here, so setting one leaves the other
		/// unchanged, unlike Compact, where the two are linked.
		/// </summary>
		public SqlDbType SqlDbType { get; set; }
		public override DbType DbType { get; set; }
		public override ParameterDirection Direction { get; set; }
		public override bool IsNullable { get; set; }
		public override int Size { get; set; }
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; }
		public override object Value { get; set; }

		public override string ParameterName
		{
			get { return name; }
			set { name = value ?? string.Empty; }
		}

		public override string SourceColumn
		{
			get { return sourceColumn; }
			set { sourceColumn = value ?? string.Empty; }
		}

		public override void ResetDbType()
		{
			DbType = DbType.Object;
		}
	}

	public sealed class SqlCeParameterCollection : DbParameterCollection
	{
		private readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

		public SqlCeParameter Add(SqlCeParameter value)
		{
			items.Add(value);
			return value;
		}

		public SqlCeParameter Add(string parameterName, SqlDbType type)
		{
			return Add(new SqlCeParameter(parameterName, type));
		}

		public SqlCeParameter AddWithValue(string parameterName, object value)
		{
			return Add(new SqlCeParameter(parameterName, value));
		}

		public new SqlCeParameter this[string parameterName]
		{
			get { return items[IndexOf(parameterName)]; }
		}

		public override int Add(object value)
		{
			items.Add((SqlCeParameter)value);
			return items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
			{
				Add(value);
			}
		}

		public override void Clear()
		{
			items.Clear();
		}

		public override bool Contains(object value)
		{
			return items.Contains((SqlCeParameter)value);
		}

		public override bool Contains(string value)
		{
			return IndexOf(value) >= 0;
		}

		public override void CopyTo(Array array, int index)
		{
			((ICollection)items).CopyTo(array, index);
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		protected override DbParameter GetParameter(int index)
		{
			return items[index];
		}

		protected override DbParameter GetParameter(string parameterName)
		{
			return items[IndexOf(parameterName)];
		}

		public override int IndexOf(object value)
		{
			return items.IndexOf((SqlCeParameter)value);
		}

		public override int IndexOf(string parameterName)
		{
			return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
		}

		public override void Insert(int index, object value)
		{
			items.Insert(index, (SqlCeParameter)value);
		}

		public override bool IsFixedSize
		{
			get { return false; }
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		public override bool IsSynchronized
		{
			get { return false; }
		}

		public override void Remove(object value)
		{
			items.Remove((SqlCeParameter)value);
		}

		public override void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public override void RemoveAt(string parameterName)
		{
			items.RemoveAt(IndexOf(parameterName));
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			items[index] = (SqlCeParameter)value;
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			items[IndexOf(parameterName)] = (SqlCeParameter)value;
		}

		public override object SyncRoot
		{
			get { return items; }
		}
	}
}

// Stand-in for System.Data.SqlServerCe (SQL Server Compact): the rules by which the stand-in
// turns SQL Server Compact's dialect into SQLite's, and SQLite's values back into Compact's types.
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
	/// <summary>
	/// Where SQL Server Compact and SQLite differ, the statement or value is translated here.
	/// </summary>
	internal static class SqlCeDialect
	{
		const RegexOptions Ci = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
		const string Types = "nvarchar|nchar|ntext|int|bigint|smallint|tinyint|bit|datetime|real|float|money|numeric|uniqueidentifier|image|varbinary|binary|rowversion";

		/// <summary>
		/// The statement in SQLite's dialect; an empty string for a statement that SQLite needs
		/// not run (SET IDENTITY_INSERT: SQLite always takes given values of an integer key).
		/// </summary>
		public static string Translate(string sql)
		{
			if (sql == null || Regex.IsMatch(sql, @"^\s*SET\s+IDENTITY_INSERT\b", Ci))
			{
				return string.Empty;
			}
			// Compact knows one schema, dbo; SQLite none.
			sql = Regex.Replace(sql, @"(\[dbo\]|\bdbo)\s*\.\s*", string.Empty, Ci);
			// Unicode string literals: every SQLite string is Unicode.
			sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
			sql = Regex.Replace(sql, @"@@IDENTITY\b", "last_insert_rowid()", Ci);
			// A value equal to any row of a subquery: SQLite knows this only as IN.
			sql = Regex.Replace(sql, @"=\s*ANY\s*\(", "IN (", Ci);
			// The catalog view of the tables; table names compare without case, as in Compact.
			sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\s*\.\s*TABLES\b",
				"(SELECT name COLLATE NOCASE AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%')", Ci);
			Match top = Regex.Match(sql, @"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*\(?\s*(\d+)\s*\)?\s+", Ci);
			if (top.Success)
			{
				sql = top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
			}
			Match create = Regex.Match(sql, @"^\s*(CREATE\s+TABLE|ALTER\s+TABLE)\s+\[?(\w+)\]?", Ci);
			if (create.Success)
			{
				sql = TranslateTableDefinition(sql, create.Groups[2].Value);
			}
			return sql;
		}

		/// <summary>
		/// Column definitions: type names lose their brackets; an int IDENTITY key becomes SQLite's
		/// INTEGER PRIMARY KEY AUTOINCREMENT; text compares without case; a rowversion column gets
		/// a new value on every insert and update.
		/// </summary>
		private static string TranslateTableDefinition(string sql, string table)
		{
			sql = Regex.Replace(sql, @"(\]\s*)\[(" + Types + @")\]", "$1$2", Ci);
			Match identity = Regex.Match(sql, @"\[(\w+)\]\s*int\s*IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", Ci);
			if (identity.Success)
			{
				Regex key = new Regex(@",\s*CONSTRAINT\s+\[[^\]]+\]\s+PRIMARY\s+KEY\s*(CLUSTERED\s*)?\(\s*\[" + identity.Groups[1].Value + @"\]\s*\)", Ci);
				if (key.IsMatch(sql))
				{
					sql = key.Replace(sql, string.Empty);
					sql = sql.Substring(0, identity.Index) + "[" + identity.Groups[1].Value + "] INTEGER PRIMARY KEY AUTOINCREMENT" + sql.Substring(identity.Index + identity.Length);
				}
			}
			sql = Regex.Replace(sql, @"(\]\s*)(nvarchar\s*\(\s*\d+\s*\)|nchar\s*\(\s*\d+\s*\)|ntext)", "$1$2 COLLATE NOCASE", Ci);
			Match version = Regex.Match(sql, @"\[(\w+)\]\s*rowversion(\s+NOT\s+NULL)?", Ci);
			if (version.Success)
			{
				sql = sql.Insert(version.Index + version.Length, " DEFAULT (randomblob(8))");
				sql = sql.TrimEnd().TrimEnd(';') + ";\nCREATE TRIGGER [" + table + "_" + version.Groups[1].Value + "] AFTER UPDATE ON [" + table
					+ "] FOR EACH ROW BEGIN UPDATE [" + table + "] SET [" + version.Groups[1].Value + "] = randomblob(8) WHERE rowid = NEW.rowid; END";
			}
			return sql;
		}

		/// <summary>
		/// The .NET type that Compact gives a column of the declared type. INTEGER is what the
		/// stand-in writes for an int IDENTITY column; a computed integer (COUNT, MAX, the
		/// identity) is an int in Compact, a long in SQLite.
		/// </summary>
		public static Type FieldType(string declaredType, Type sqliteType)
		{
			string decl = (declaredType ?? string.Empty).Trim().ToLowerInvariant();
			if (decl == "integer" || (decl.Length == 0 && sqliteType == typeof(long)))
			{
				return typeof(int);
			}
			if (decl.StartsWith("rowversion", StringComparison.Ordinal))
			{
				return typeof(byte[]);
			}
			return sqliteType;
		}

		/// <summary>
		/// A value read from SQLite as the type that Compact gives its column.
		/// </summary>
		public static object Value(object value, Type type)
		{
			if (value == null || value is DBNull || type == null || type == typeof(object) || type.IsInstanceOfType(value))
			{
				return value;
			}
			if (type == typeof(int) && value is long && ((long)value < int.MinValue || (long)value > int.MaxValue))
			{
				return value;
			}
			if (type == typeof(Guid))
			{
				return new Guid(value.ToString());
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A parameter value as SQLite is to store or compare it: a uniqueidentifier given as text
		/// is a Guid (stored as its text in one form), a Compact type name is no value.
		/// </summary>
		public static object ParameterValue(object value, SqlDbType type)
		{
			if (value == null)
			{
				return DBNull.Value;
			}
			string text = value as string;
			if (type == SqlDbType.UniqueIdentifier && text != null && text.Length > 0)
			{
				return new Guid(text);
			}
			if (value is Guid)
			{
				return ((Guid)value).ToString("D");
			}
			return value;
		}
	}
}

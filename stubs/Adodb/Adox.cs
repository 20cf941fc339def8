// Stand-in for ADOX (ADO Extensions for DDL, a Windows COM library): the catalog, table, column and
// index members that 046's JetConn calls. No Jet exists here, so creating a catalog throws.
using System;
using System.Collections.Generic;

namespace ADOX
{
	public enum DataTypeEnum
	{
		adSmallInt = 2,
		adInteger = 3,
		adSingle = 4,
		adDouble = 5,
		adDate = 7,
		adIUnknown = 13,
		adBoolean = 11,
		adUnsignedTinyInt = 17,
		adGUID = 72,
		adBinary = 128,
		adNumeric = 131,
		adVarWChar = 202,
		adLongVarWChar = 203,
		adLongVarBinary = 205
	}

	public class Column
	{
		private readonly ADODB.Properties properties = new ADODB.Properties();

		public string Name { get; set; }
		public DataTypeEnum Type { get; set; }
		public int DefinedSize { get; set; }
		public byte Precision { get; set; }
		public byte NumericScale { get; set; }
		public object ParentCatalog { get; set; }

		public ADODB.Properties Properties
		{
			get { return properties; }
		}
	}

	public class Columns
	{
		private readonly List<Column> items = new List<Column>();

		public int Count
		{
			get { return items.Count; }
		}

		public Column this[object index]
		{
			get { return index is int ? items[(int)index] : items.Find(c => c.Name == (string)index); }
		}

		public void Append(object item, DataTypeEnum type, int definedSize)
		{
			Column column = item as Column ?? new Column { Name = (string)item, Type = type, DefinedSize = definedSize };
			items.Add(column);
		}
	}

	public class Index
	{
		private readonly Columns columns = new Columns();

		public string Name { get; set; }
		public bool PrimaryKey { get; set; }

		public Columns Columns
		{
			get { return columns; }
		}
	}

	public class Indexes
	{
		private readonly List<Index> items = new List<Index>();

		public void Append(object item, object columns)
		{
			items.Add((Index)item);
		}
	}

	public interface Table
	{
		string Name { get; set; }
		Columns Columns { get; }
		Indexes Indexes { get; }
	}

	public class TableClass : Table
	{
		private readonly Columns columns = new Columns();
		private readonly Indexes indexes = new Indexes();

		public string Name { get; set; }

		public Columns Columns
		{
			get { return columns; }
		}

		public Indexes Indexes
		{
			get { return indexes; }
		}
	}

	public class Tables
	{
		private readonly List<Table> items = new List<Table>();

		public int Count
		{
			get { return items.Count; }
		}

		public Table this[object index]
		{
			get { return index is int ? items[(int)index] : items.Find(t => t.Name == (string)index); }
		}

		public void Append(object item)
		{
			throw new PlatformNotSupportedException("ADOX: no Jet provider on this system.");
		}
	}

	public interface Catalog
	{
		object ActiveConnection { get; set; }
		Tables Tables { get; }
		object Create(string connectString);
	}

	public class CatalogClass : Catalog
	{
		private readonly Tables tables = new Tables();

		public object ActiveConnection { get; set; }

		public Tables Tables
		{
			get { return tables; }
		}

		public object Create(string connectString)
		{
			throw new PlatformNotSupportedException("ADOX: no Jet provider on this system.");
		}
	}
}

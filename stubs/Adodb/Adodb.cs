// Stand-in for ADODB (ActiveX Data Objects, a Windows COM library): the connection members that
// 046's JetConn calls. No Jet provider exists here, so opening a connection throws.
using System;
using System.Collections.Generic;

namespace ADODB
{
	public enum CursorLocationEnum
	{
		adUseServer = 2,
		adUseClient = 3
	}

	public enum ConnectModeEnum
	{
		adModeUnknown = 0,
		adModeReadWrite = 3
	}

	public class Property
	{
		public string Name { get; set; }
		public object Value { get; set; }
	}

	public class Properties
	{
		private readonly List<Property> items = new List<Property>();

		public int Count
		{
			get { return items.Count; }
		}

		public Property this[object index]
		{
			get
			{
				if (index is int)
				{
					return items[(int)index];
				}
				Property found = items.Find(p => string.Equals(p.Name, index as string, StringComparison.OrdinalIgnoreCase));
				if (found == null)
				{
					found = new Property { Name = (string)index };
					items.Add(found);
				}
				return found;
			}
		}
	}

	public interface Connection
	{
		string ConnectionString { get; set; }
		CursorLocationEnum CursorLocation { get; set; }
		ConnectModeEnum Mode { get; set; }
		Properties Properties { get; }
		void Open(string connectionString, string userID, string password, int options);
		void Close();
	}

	public class ConnectionClass : Connection
	{
		private readonly Properties properties = new Properties();

		public string ConnectionString { get; set; }
		public CursorLocationEnum CursorLocation { get; set; }
		public ConnectModeEnum Mode { get; set; }

		public Properties Properties
		{
			get { return properties; }
		}

		public void Open(string connectionString, string userID, string password, int options)
		{
			throw new PlatformNotSupportedException("ADODB: no Jet provider on this system.");
		}

		public void Close()
		{
		}
	}
}

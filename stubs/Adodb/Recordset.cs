// Stand-in for ADODB's Stream and Recordset: the members that 057's ImportBdxFilesV1 calls to read
// a recordset persisted as XML. A stream keeps the text written to it; opening a recordset needs
// an OLE DB provider (the persistence provider), which does not exist here, so it throws.
using System;
using System.Text;

namespace ADODB
{
	public enum StreamTypeEnum
	{
		adTypeText = 2
	}

	public enum StreamOpenOptionsEnum
	{
		adOpenStreamUnspecified = -1
	}

	public enum StreamWriteEnum
	{
		adWriteChar = 0
	}

	public enum CursorTypeEnum
	{
		adOpenDynamic = 2
	}

	public enum LockTypeEnum
	{
		adLockOptimistic = 3
	}

	public interface Stream
	{
		StreamTypeEnum Type { get; set; }
		int Position { get; set; }
		void Open(object source, ConnectModeEnum mode, StreamOpenOptionsEnum options, string userName, string password);
		void WriteText(string data, StreamWriteEnum options);
		void Close();
	}

	public class StreamClass : Stream
	{
		private readonly StringBuilder text = new StringBuilder();

		public StreamTypeEnum Type { get; set; }
		public int Position { get; set; }

		public void Open(object source, ConnectModeEnum mode, StreamOpenOptionsEnum options, string userName, string password)
		{
			text.Length = 0;
			Position = 0;
		}

		public void WriteText(string data, StreamWriteEnum options)
		{
			text.Append(data);
			Position = text.Length;
		}

		public void Close()
		{
		}
	}

	public interface Field
	{
		string Name { get; }
		object Value { get; }
	}

	public interface Fields
	{
		int Count { get; }
		Field this[object index] { get; }
	}

	public interface Recordset
	{
		Fields Fields { get; }
		bool BOF { get; }
		bool EOF { get; }
		int RecordCount { get; }
		void Open(object source, object activeConnection, CursorTypeEnum cursorType, LockTypeEnum lockType, int options);
		void MoveFirst();
		void MoveNext();
	}

	/// <summary>
	/// A recordset that never opens: it has no records and no fields.
	/// </summary>
	public class RecordsetClass : Recordset
	{
		public Fields Fields
		{
			get { return null; }
		}

		public bool BOF
		{
			get { return true; }
		}

		public bool EOF
		{
			get { return true; }
		}

		public int RecordCount
		{
			get { return 0; }
		}

		public void Open(object source, object activeConnection, CursorTypeEnum cursorType, LockTypeEnum lockType, int options)
		{
			throw new PlatformNotSupportedException("ADODB: no OLE DB provider on this system to open a recordset.");
		}

		public void MoveFirst()
		{
		}

		public void MoveNext()
		{
		}
	}
}

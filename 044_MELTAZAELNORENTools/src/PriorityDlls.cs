using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Tools
{
	/// <summary>
	/// The DLLs that DllIndex takes before any other of the same name: the rows (OriginalFilename,
	/// Major, Minor, Build, Private, FileName, FileVersion) of PriorityDlls.config in the program's
	/// folder. A bare FileName is looked for in that folder. Without the file there are none.
	/// </summary>
	public static class PriorityDlls
	{
		private static DataTable dlls;

		public static DataTable Dlls
		{
			get { return dlls; }
		}

		public static string DataStationBin
		{
			get { return Application.StartupPath; }
		}

		public static void LoadPriorityDllsConfig()
		{
			string config = Path.Combine(DataStationBin, "PriorityDlls.config");
			if (File.Exists(config))
			{
				DataSet ds = new DataSet();
				ds.ReadXml(config);
				dlls = ds.Tables.Count > 0 ? ds.Tables[0] : null;
			}
		}
	}
}

using System;
using System.Reflection;
using System.IO;

namespace MELTAZA.Vienna.ElbSftCommon
{
	/// <summary>
	/// Tools, common Stuff
	/// </summary>
	public class Tools
	{

		static public int ElbSft_ProductID { get { return 8;} }  // Die neue ID für ELBfirmenSignaturEmpfangstester: 8
		static public string ElbSft_ArticleNumber { get { return "646C42=V1.6";}}
		static public byte ElbSft_VersionMajorNo { get { return 1;}}   // Major-Nr. der Softwareversion 1
		static public byte ElbSft_VersionMinorNo { get { return 6;}}   // Minor-Nr. der Softwareversion 6
		
		/// <summary>
		/// komplette Softwareversion in der Form major.minor-Version
		/// </summary>
		static public string ElbSft_Version
		{
			get
			{
				// Built from the two bytes, so 1 and 6 give "1.6"; the article number string is
				// kept separately and must be changed to match.
				return ElbSft_VersionMajorNo.ToString() + "." + ElbSft_VersionMinorNo.ToString();
			}
		}
		/// <summary>
		/// Sucht im 'FixedData'-Verzeichnis nach dem Dateinamen fixedDataItemFilename und liefert dessen Pfad
		/// </summary>
		/// <param name="useSeparateFixedDataDir">false: Programmverzeichnis verwenden, true: Zwei-Schichten-Modell</param>
		static public string GetFixedDataItemPath(string fixedDataItemFilename, bool useSeparateFixedDataDir) 
		{
			string dirFixedData = "";

			if (useSeparateFixedDataDir) 
			{
				// Stammverzeichnis des ausgeführten Programms
				string exeFilepath = Assembly.GetExecutingAssembly().Location;

				// gesucht wird das Verzeichnis FixedData im übergeordneten Verzeichnis des Programmverzeichnisses
				DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(exeFilepath));
				// A program folder at a drive root has no parent, so the path stays empty and only
				// the file name is returned.
				if (di.Parent != null)
				{
					di = di.Parent;
					// With the separate folder the path is the parent of the program folder plus
					// FixedData, e.g. C:\App\Bin\x.exe gives C:\App\FixedData\.
					dirFixedData = Path.Combine(di.FullName, "FixedData") + Path.DirectorySeparatorChar;
				}
			}
			else 
				dirFixedData = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);

			string fixedDataFilepath = Path.Combine(dirFixedData, fixedDataItemFilename);
			return fixedDataFilepath;
		}
	}
}

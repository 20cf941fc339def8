using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Picks the importer for a job file. A file that begins with EncryptTextFile's file code
	/// (BD4XFile, the XML files of version 2, which the program writes itself) is read by
	/// ImportBdxFilesV2, or by ImportBD5Files when it is a BD5 file; any other BD4 file is an
	/// original BD4 file, read through BD4ImportVB by ImportBd4Files; any other file (BDX, OBD of
	/// version 1) by ImportBdxFilesV1.
	/// </summary>
	public sealed class ImportBdxFactory
	{
		private ImportBdxFactory()
		{
		}

		/// <summary>
		/// The importer for the file, with the file's type (its extension) and the key of the
		/// program's own files set.
		/// </summary>
		public static IImportBdx CreateImporter(string fileName)
		{
			string fileType = Path.GetExtension(fileName).TrimStart('.').ToLower(CultureInfo.InvariantCulture);
			IImportBdx importer;

			if (IsVersion2File(fileName))
			{
				importer = fileType == "bd5" ? new ImportBD5Files() : new ImportBdxFilesV2();
			}
			else if (fileType == "bd4")
			{
				importer = new ImportBd4Files();
			}
			else
			{
				importer = new ImportBdxFilesV1();
			}

			importer.FileType = fileType;
			importer.UseEncryption = true;
			importer.EncryptKey = EncryptTextFile.encryptKey;
			return importer;
		}

		/// <summary>
		/// Whether the file begins with the file code of version 2.
		/// </summary>
		private static bool IsVersion2File(string fileName)
		{
			byte[] code = Encoding.UTF8.GetBytes(EncryptTextFile.LOCALE_STRING);
			byte[] head = new byte[code.Length];
			int read;
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				read = stream.Read(head, 0, head.Length);
			}
			return read == code.Length && Encoding.UTF8.GetString(head) == EncryptTextFile.LOCALE_STRING;
		}
	}
}

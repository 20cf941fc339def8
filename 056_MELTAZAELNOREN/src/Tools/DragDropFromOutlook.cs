/*
 * Copies a file dragged in as a virtual file to disk. GetFile first reads the name of the first
 * file from the "FileGroupDescriptor" drop format through FILEGROUPDESCRIPTOR and FILEDESCRIPTOR,
 * then reads the bytes of the "FileContents" format. It writes those bytes under TmpFolder using
 * that name and returns the full path. The copy is refused when the combined path would fall
 * outside TmpFolder.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace MELTAZA.ELNOREN.Tools
{
	internal struct FILETIME
	{
		/// <summary>
		/// low32bits
		/// </summary>
		private int dwLowDateTime;

		/// <summary>
		/// high32bits
		/// </summary>
		private int dwHighDateTime;

		/// <summary>
		/// Reads eight bytes, the low 32 bits first and then the high 32 bits.
		/// </summary>
		public FILETIME(BinaryReader br)
		{
			dwLowDateTime = br.ReadInt32();
			dwHighDateTime = br.ReadInt32();
		}
	}

	internal struct CLSID
	{
		private byte[] ID;

		public CLSID(BinaryReader br)
		{
			ID = br.ReadBytes(16);
		}
	}

	internal struct SizeL
	{
		public int X;

		public int Y;

		public SizeL(BinaryReader br)
		{
			X = br.ReadInt32();
			Y = br.ReadInt32();
		}
	}

	internal struct FILEDESCRIPTOR
	{
		private int dwFlags;

		private CLSID clsid;

		private SizeL sizel;

		private SizeL pointl;

		private int dwFileAttributes;

		private FILETIME ftCreationTime;

		private FILETIME ftLastAccessTime;

		private FILETIME ftLastWriteTime;

		private int nFileSizeHigh;

		private int nFileSizeLow;

		public string FileName;

		/// <summary>
		/// Each read moves the shared reader forward, so the field order must match the binary
		/// layout; changing the order misaligns every field after it and every later descriptor.
		/// </summary>
		public FILEDESCRIPTOR(BinaryReader br)
		{
			dwFlags = br.ReadInt32();
			clsid = new CLSID(br);
			sizel = new SizeL(br);
			pointl = new SizeL(br);
			dwFileAttributes = br.ReadInt32();
			ftCreationTime = new FILETIME(br);
			ftLastAccessTime = new FILETIME(br);
			ftLastWriteTime = new FILETIME(br);
			nFileSizeHigh = br.ReadInt32();
			nFileSizeLow = br.ReadInt32();
			
			// The name is ASCII up to its first zero byte, for example 'a','.','t','x','t',0 gives
			// j = 5 and "a.txt"; with no zero byte, all 256 bytes are used.
			byte[] data = br.ReadBytes(256);
			int j = 0;
			for (; j < 256; ++j)
				if (data[j] == 0) break;
			FileName = System.Text.Encoding.ASCII.GetString(data, 0, j);
			// Skips the last four bytes of the fixed name field so that the reader stops at the
			// start of the next descriptor.
			br.ReadInt32();
		}
	}

	internal struct FILEGROUPDESCRIPTOR
	{
		private uint cItems;

		private FILEDESCRIPTOR[] fgd;

		public readonly string[] Names;

		public FILEGROUPDESCRIPTOR(MemoryStream s)
		{
			BinaryReader br = new BinaryReader(s);
			// The item count comes first, followed by that many descriptors; a count of zero
			// leaves both arrays empty.
			cItems = br.ReadUInt32();
			fgd = new FILEDESCRIPTOR[cItems];
			Names = new string[cItems];
			for (int j = 0; j < cItems; ++j)
			{
				fgd[j] = new FILEDESCRIPTOR(br);
				Names[j] = fgd[j].FileName;
			}
		}
	}

	/// <summary>
	/// Drag and drop helper class
	/// </summary>
	internal class DragDropFromOutlook
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DragDropFromOutlook()
		{
			// The default target folder is the user's Personal folder.
			tmpFolder = Environment.GetFolderPath(
				Environment.SpecialFolder.Personal);
		}
		// external files
		#region external

		/// <summary>
		/// Delete given file
		/// </summary>
		/// <param name="url">file path</param>
		public static void DeleteFile(string url)
		{
			if (File.Exists(url))
				File.Delete(url);
		}

		#endregion

		// helpers
		#region helpers

		public string GetFile(DragEventArgs e)
		{
			// Returns the written path, or an empty string when the folder is missing or the path
			// is rejected.
			string fileName = GetFileName(e);
			return GetFileData(fileName, e.Data);
		}

		private string GetFileData(
            string fileName, System.Windows.Forms.IDataObject dropData)
		{
			string filePathAtTepmFolder = string.Empty;
			if (Directory.Exists(TmpFolder))
			{
				MemoryStream fileStream = GetStream(0, dropData);
				byte[] fileBytes = new byte[fileStream.Length];
				fileStream.Read(fileBytes, 0, (int)fileStream.Length);
				// Path.GetFileName drops any directory part, so "dir\a.txt" becomes "a.txt"
				// directly under TmpFolder.
				filePathAtTepmFolder = Path.Combine(
					TmpFolder, Path.GetFileName(fileName));
				if (!IsInsideFolder(filePathAtTepmFolder, TmpFolder))
					return string.Empty;

				FileStream destinationStream = new FileStream(
					filePathAtTepmFolder, FileMode.Create, FileAccess.Write);
				if (destinationStream.CanWrite)
				{
					BinaryWriter writer = new BinaryWriter(destinationStream);
					writer.Write(fileBytes);
					writer.Flush();
					writer.Close();
				}
				destinationStream.Close();

			}
			return filePathAtTepmFolder;
		}

		private static bool IsInsideFolder(string path, string folder)
		{
			// A trailing separator is added so that "C:\tmp" does not match "C:\tmpx\a"; the
			// length test rejects the folder itself, which is the case for an empty file name.
			string fullFolder = Path.GetFullPath(folder).TrimEnd(
				Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
				+ Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(path);
			return fullPath.Length > fullFolder.Length
				&& fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
		}

		private static string GetFileName(DragEventArgs e)
		{
			string fName = string.Empty;
			// Any parse error is shown to the user, and the empty name is returned.
			try
			{
                System.Windows.Forms.IDataObject dataObject = e.Data;

                if (dataObject.GetDataPresent("FileGroupDescriptor"))
                {
                    MemoryStream data = (MemoryStream)e.Data.GetData("FileGroupDescriptor");
                    FILEGROUPDESCRIPTOR desc = new FILEGROUPDESCRIPTOR(data);
                    // Only the first dropped item's name is used.
                    if (desc.Names.Length > 0)
                        fName = desc.Names[0];
                }
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);

			}
			return fName;
		}

		private static MemoryStream GetStream(
			int index, System.Windows.Forms.IDataObject dropData)
		{
			MemoryStream ret = null;
			DataFormats.Format fcFormat =
				DataFormats.GetFormat("FileContents");
			// Only index 0 is read; any other index returns null.
			if (index == 0)
				ret = (MemoryStream)dropData.GetData(fcFormat.Name);
			return ret;
		}

		#endregion

		#region readonly

		private string tmpFolder;

		public string TmpFolder
		{
			get{return tmpFolder;}
			set
			{
				tmpFolder = value;
			}
		}

		#endregion

	}
}

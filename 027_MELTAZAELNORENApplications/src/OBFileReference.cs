/*
 * Represents a file location either composed from a root, a relative directory and a filename, or
 * stored as a literal full path, with a flag choosing between the two. Setting FullPath stores it,
 * turns composition off and derives the filename and relative directory; setting Filename,
 * RelativeDirectoryName or OBRootPath turns composition back on.
 */
using System.IO;
using MELTAZA.ELNOREN.Tools;
namespace MELTAZA.ELNOREN.Applications
{
	public class OBFileReference : IOBFileReference
	{
		public OBFileReference(string obRootPath)
		{
			this.obRootPath = obRootPath;
		}


		public OBFileReference(string obRootPath, string fullPath)
		{
			this.obRootPath = obRootPath;
			// The root is set first so that the FullPath setter can derive the relative directory.
			FullPath = fullPath;
		}

		public OBFileReference(string obRootPath, string relativeDirectoryName, string filename)
		{
			this.obRootPath = obRootPath;
			this.relativeDirectoryName = relativeDirectoryName;
			this.filename = filename;

		}

		#region IOBFileReference Members

		private string fullPath = "";
		private string filename = "";
		private string relativeDirectoryName = "";
		private string obRootPath = "";
		private bool calculateFullPathIfPossible = true;
		public string FullPath
		{
			get
			{
				string oResult = "";
				if(calculateFullPathIfPossible)
				{
					// Composition needs both a filename and a root. For example, root R, directory
					// "jobs" and file "a.xml" give R/jobs/a.xml with the platform separator, and
					// an empty directory gives R/a.xml; otherwise the stored path is returned.
					if(!string.IsNullOrEmpty(filename) && !string.IsNullOrEmpty(obRootPath))
					{
						oResult = Path.Combine(obRootPath, relativeDirectoryName);
						oResult = Path.Combine(oResult, filename);
					}
					else
					{
						oResult = fullPath;
					}
				}
				else
				{
					oResult = fullPath;
				}
				return oResult;
			}
			set
			{
				fullPath = value;
				calculateFullPathIfPossible = false;
				filename = Path.GetFileName(value);
				// Without a root, the previous relative directory is kept.
				if(!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(OBRootPath))
				{
					relativeDirectoryName = OBFileUtilities.FindRelativePath(obRootPath, Path.GetDirectoryName(fullPath));

				}
			}
		}

		public string Filename
		{
			get
			{
				return filename;
			}
			set
			{
				filename = value;
				calculateFullPathIfPossible = true;
			}
		}

		public string RelativeDirectoryName
		{
			get
			{
				return relativeDirectoryName;
			}
			set
			{
				relativeDirectoryName = value;
				calculateFullPathIfPossible = true;
			}
		}

		public string OBRootPath
		{
			get
			{
				return obRootPath;
			}
			set
			{
				obRootPath = value;
				// Re-enables composition, so after FullPath was set, a new root moves the path
				// under it using the derived filename and directory.
				calculateFullPathIfPossible = true;
			}
		}


		public override string ToString()
		{
			return this.FullPath;
		}


		#endregion
	}
}

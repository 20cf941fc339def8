using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;
using MELTAZA.ELNOREN.Editors;

namespace MELTAZA.ELNOREN.Applications
{
	/// <summary>
	/// Loads assemblies and queries editors for information.
	/// </summary>
	internal sealed class Loader : MarshalByRefObject
	{
		public Loader()
		{
		}
		
		/// <summary>
		/// Returns a string we can use to show what assembly we
		/// are connected to.
		/// </summary>
		public static String InfoAssembly( String fileName )
		{
			// LoadFrom loads the file into the current application domain, where it stays until
			// that domain is unloaded.
			Assembly ass = Assembly.LoadFrom( fileName );
			return( ass.FullName );
		}

		/// <summary>
		/// Creates the editor that a job type's definition names: the class className (its full
		/// name, or its name alone, case ignored) of the editor's assembly, marked
		/// [LoadableEditor(true)], an Editor or an IEditorLauncher that opens one. The assembly is
		/// the definition's file; where that file does not exist, the file of that name in
		/// programFolder, where the build puts every assembly. Returns null when the assembly holds
		/// no such class.
		/// </summary>
		public static object CreateEditor(IOBFileReference editorDLL, string className, string programFolder)
		{
			string fileName = editorDLL.FullPath;
			if (!File.Exists(fileName))
			{
				fileName = Path.Combine(programFolder, editorDLL.Filename);
			}
			Assembly asm = Assembly.LoadFrom(fileName);
			Type editorType = asm.GetType(className, false, true);
			if (editorType == null)
			{
				foreach (Type type in asm.GetTypes())
				{
					if (String.Compare(type.Name, className, true, CultureInfo.InvariantCulture) == 0)
					{
						editorType = type;
						break;
					}
				}
			}
			object editor = null;
			if (editorType != null && (typeof(Editor).IsAssignableFrom(editorType) || typeof(IEditorLauncher).IsAssignableFrom(editorType)))
			{
				Editors.LoadableEditorAttribute loadable = (Editors.LoadableEditorAttribute)Attribute.GetCustomAttribute(editorType, typeof(Editors.LoadableEditorAttribute), true);
				if (loadable != null && loadable.IsLoadable)
				{
					editor = Activator.CreateInstance(editorType);
				}
			}
			return editor;
		}

	    /// <summary>
	    /// Exposed method that will receive status info from the dll and return a 
	    /// string[,] that contains info about the db versions used in this application
	    /// </summary>	
        public static String [,] DBVersion(String fileName, String editorName, String dsServer, String dsUsername, String dsPassword)
        {
            String[,] dbListVersions = null;

            Type requiredType = typeof(Editor);
            Assembly asm = Assembly.LoadFrom(fileName);

            Type[] types = asm.GetTypes();
            if (types != null)
            {
                foreach (Type type in types)
                {
                    // The type name must match editorName case-insensitively and be assignable to
                    // Editor; the first type that meets both wins.
                    if (String.Compare(type.Name, editorName, true, CultureInfo.InvariantCulture) == 0 && requiredType.IsAssignableFrom(type))
                    {
                        // CreateInstance needs a public parameterless constructor on the editor
                        // type.
                        Editor anEditor = (Editor)Activator.CreateInstance(type);

                        dbListVersions = anEditor.GetDBInfo(dsServer, dsUsername, dsPassword);
                        break;
                    }
                } // foreach
            } // if

            // Returns null when no type matches or the matching editor itself returns null.
            return dbListVersions;
        } // DBVersion
        
	} // class Loader

    /// <summary>
    /// Compares two "list" of dbversion, in the form of a string[,]. 
    /// </summary>
    class DBVersionListComparer : IComparer<String [,]>
    {
        #region IComparer<String[,]> Members

        /// <summary>
        /// Null sorts before any list, and two nulls are equal.
        /// </summary>
        public int Compare(String [,] x, String [,] y)
        {
            int result = 0;

            if (x == null)
            {
                if (y == null)
                {
                    // Match
                    result = 0;
                }
                else
                {
                    // x smaller than y
                    result = -1;
                }
            }
            else if (y == null)
            {
                // x bigger than y
                result = 1;
            }
            else
            {
                // Only element [0,0] is compared, so a shorter first entry sorts first regardless
                // of content. For example "9" comes before "10" because its length 1 is less than
                // 2.
                int cmp = x[0, 0].Length.CompareTo(y[0, 0].Length);
                if (cmp != 0)
                {
                    result = cmp;
                }
                else
                {
                    // Equal lengths fall back to an ordinal comparison, so "10" sorts before "11".
                    result = String.Compare(x[0, 0], y[0, 0], StringComparison.Ordinal);
                }
            }

            return result;
        }

        #endregion
    }
} // namespace

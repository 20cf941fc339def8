/*
 * Describes SQL script files whose names encode a target database and a version, and sorts them by
 * database and then by version. ScriptFiles derives both values from the file name without its
 * extension, split on '-' with empty pieces dropped: the first piece is the database name and the
 * second is the version. ScriptNameComparer orders by database name and then by version, comparing
 * both ordinally and ignoring case, with nulls first.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;

namespace MELTAZA.ELNOREN.Tools
{
	#region class ScriptFiles

	/// <summary>
	/// 描述脚本文件的类型。
	/// </summary>
	internal class ScriptFiles
	{
		public ScriptFiles(string fileName) : this()
		{
			this.fileName = fileName;
		}

		public ScriptFiles()
		{
			this.fileName = string.Empty;
		}

		private string fileName;
		private bool done;

		#region properties

		/// <summary>
		/// 脚本文件处理的版本
		/// </summary>
		public string DbCurrentVersion
		{
			get
			{
				return GetCurrentVersionFromFileName( this.fileName );
			}
		}

		/// <summary>
		/// 脚本文件处理的目标数据库名称
		/// </summary>
		public string DbName
		{
			get
			{
				return GetDbNameFromFileName( this.fileName );
			}
		}

		/// <summary>
		/// 脚本文件名。
		/// </summary>
		public string FileName
		{
			get
			{
				return this.fileName;
			}
		}

		/// <summary>
		/// 脚本文件操作是否完成。
		/// </summary>
		public bool Done
		{
			get
			{
				return this.done;
			}
			set
			{
				this.done = value;
			}
		}

		/// <summary>
		/// 描述信息。
		/// </summary>
		/// <returns>描述信息。</returns>
		public override string ToString()
		{
			string strInfo=string.Empty;
			// An empty path gives an empty string; otherwise the result is the bare file name
			// without directory or extension.
			if ( fileName.Length > 0 )
			{
				strInfo= Path.GetFileNameWithoutExtension( fileName );
			}
			return strInfo;
		}

		#endregion

		#region Methods

		private static string GetCurrentVersionFromFileName( string file )
		{
			string version=string.Empty;
			
			string s=Path.GetFileNameWithoutExtension( file );
			// For example, Shop-1.2.sql gives DbName Shop and version 1.2, Shop.sql gives an empty
			// version, and Shop--2 still gives version 2 because the empty piece is dropped.
			string[] items = s.Split(new char[]{'-'}, StringSplitOptions.RemoveEmptyEntries);
			if (items!=null && items.Length>1)
			{
				version=items[1];
			}
			return version;
		}

		private static string GetDbNameFromFileName( string file )
		{
			string name=string.Empty;

			string s=Path.GetFileNameWithoutExtension( file );
			string[] items = s.Split(new char[]{'-'}, StringSplitOptions.RemoveEmptyEntries);
			if (items != null && items.Length > 0)
			{
				name = items[0];
			}
			return name;
		}

		#endregion
	}

	#endregion

	#region ScriptNameComparer

	/// <summary>
	/// 用于命令的排序。
	/// </summary>
	internal class ScriptNameComparer : IComparer<ScriptFiles>
	{
		public int Compare( ScriptFiles x, ScriptFiles y )
		{
			// A null argument sorts before any non-null one, and two nulls are equal.
			if ( x == null )
			{
				if ( y == null )
				{
					return 0;
				}
				else
				{
					return -1;
				}
			}
			else
			{
				if ( y == null )
				{
					return 1;
				}
			}

			if ( StrComp( x.DbName, y.DbName ) == 0 )
			{
				// Versions compare as text, not as numbers: 10 sorts before 9 because '1' comes
				// before '9'.
				return StrComp( x.DbCurrentVersion, y.DbCurrentVersion );
			}
			else
			{
				return StrComp( x.DbName, y.DbName );
			}
		}

		private static int StrComp( string s1, string s2 )
		{
			return string.Compare( s1, s2, StringComparison.OrdinalIgnoreCase );
		}
	}

	#endregion
}

using System;
using MELTAZA.ELNOREN.DataLayer;

namespace MELTAZA.ELNOREN.DataLayer
{
	/// <summary>
	/// This class is the counterpart of the AlveRix.xsd. It adds validation and some
	/// functions that provide the ability to cleanly access the data but is 
	/// not intended to update the data. You should still use the xsd for all 
	/// data acess and update.
	/// </summary>
	internal class VersionDB : IVersionDB
	{
		#region fields

		// These are the version properties
		private int obccVersionMajor;
		/// <summary>
		/// Each part defaults to 0, so a fresh instance reports "0.0.0".
		/// </summary>
		private int obccVersionMinor;
		private int obccVersionRevision;

		// this is the combined version of above
		private string version;
		#endregion

		#region construction
		public VersionDB()
		{
			this.obccVersionMajor = 0;
			this.obccVersionRevision = 0;
			this.obccVersionMinor = 0;
			this.version = string.Empty;
		}

		#endregion

		#region properties

		/// <summary>
		/// Major version number
		/// </summary>
		public int OBCCVersionMajor 
		{
			get { return this.obccVersionMajor; }
			set { this.obccVersionMajor = value; }
		}

		/// <summary>
		/// Minor version number
		/// </summary>
		public int OBCCVersionMinor 
		{
			get { return this.obccVersionMinor; }
			set { this.obccVersionMinor = value; }
		}

		/// <summary>
		/// Revision number
		/// </summary>
		public int OBCCVersionRevision 
		{
			get { return this.obccVersionRevision; }
			set { this.obccVersionRevision = value; }
		}

		/// <summary>
		/// String that is a representation of the entire verison
		/// </summary>
		public string Version 
		{
			// The string is rebuilt from the three parts on every read, so the version field is
			// never used.
			get { return BuildVersionString();}
			set { this.SetVersion( value ); }
		}

		#endregion

		#region utilities
		/// <summary>
		/// Builds a Major.Minor.Revision string and returns it.
		/// </summary>
		/// <returns></returns>
		private string BuildVersionString()
		{
			string strVersion;
			strVersion = this.obccVersionMajor.ToString() + "." +
				this.obccVersionMinor.ToString() + "." +
				this.obccVersionRevision.ToString();
			return strVersion;
		}

		/// <summary>
		/// Set the version(s) from the passed in string that looks like Major.Minor.Revision
		/// </summary>
		/// <param name="val"></param>
		private void SetVersion( string val )
		{
			// Strings without exactly three parts, such as "1.2", are ignored silently and the
			// previous numbers are kept. A non-numeric part such as "1.x.3" makes Convert.ToInt32
			// throw. Earlier parts may already be assigned when it does.
			string[] str = val.Split( '.' );

			if( str.Length == 3)
			{
				this.obccVersionMajor =  System.Convert.ToInt32( str[0] );
				this.obccVersionMinor =  System.Convert.ToInt32( str[1] );
				this.obccVersionRevision =  System.Convert.ToInt32( str[2] );
			}
		}

		#endregion
	}
}

using System;
using System.Data;
using System.Text;
using System.Collections;

using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.DataLayer
{
	/// <summary>
	/// This class is the counterpart of the AlveRix.xsd. It adds validation and some
	/// functions that provide the ability to cleanly access the data but is 
	/// not intended to update the data. You should still use the xsd for all 
	/// data acess and update.
	/// </summary>
	internal class VersionDetails : IVersionDetails
	{
		#region fields

		private int versionID;
		private int jobID;

		private string ownerVersion;
		private string ownerName;
		private Guid  ownerGUID;
		#endregion

		#region construction
		public VersionDetails()
		{
			// A value of -1 means "not set". The update and query builders test IDs with >= 0.
			this.versionID = -1;
			this.jobID = -1;

			this.ownerVersion = string.Empty;
			this.ownerName = string.Empty;
			this.ownerGUID = Guid.Empty;
		}

		#endregion

		#region properties

		/// <summary>
		/// The primary key for version details.
		/// </summary>
		public int VersionID 
		{
			get { return this.versionID; }
			set { this.versionID = value; }
		}
		
		/// <summary>
		/// The job ID
		/// </summary>
		public int JobID 
		{
			get { return this.jobID; }
			set { this.jobID = value; }
		}

		/// <summary>
		/// Version of the owner that created the job
		/// </summary>
		public string OwnerVersion 
		{
			get { return this.ownerVersion; }
			// The limit is 20 characters for OwnerVersion and 50 for OwnerName. Longer values
			// throw, and null throws on the length check.
			set { this.ownerVersion = DBUtilities.CheckStringLength( "OwnerVersion", value, 20); }
		}

		/// <summary>
		/// Name of the owner
		/// </summary>
		public string OwnerName 
		{
			get { return this.ownerName; }
			set { this.ownerName = DBUtilities.CheckStringLength( "OwnerName", value, 50 ); }
		}

		/// <summary>
		/// GUID of the owner
		/// </summary>
		public Guid OwnerGUID 
		{
			get { return this.ownerGUID; }
			set { this.ownerGUID = value; }
		}

		#endregion

		#region encapsulations

		/// <summary>
		/// Builds an update command for the current instance based upon the key fields if they have been set.
		/// </summary>
		public System.Data.SqlClient.SqlCommand BuildUpdateCmd()
		{
            // Without a VersionID the method returns null. JobID is never updated here.
            System.Data.SqlClient.SqlCommand cmd=null;
			ArrayList parms = new ArrayList();
			StringBuilder bldr = new StringBuilder( null);
			string whereClause = string.Empty;
			if( this.versionID >= 0 )
			{
                cmd = new System.Data.SqlClient.SqlCommand();
				whereClause = " WHERE VersionID=@VersionID";
				cmd.Parameters.AddWithValue( "@VersionID" , this.versionID );
				if( this.ownerVersion.Length > 0 )
				{
					parms.Add( "OwnerVersion=@OwnerVersion" );
					cmd.Parameters.AddWithValue( "@OwnerVersion" , this.ownerVersion );
				}
				if( this.ownerName.Length > 0 )
				{
					parms.Add( "OwnerName=@OwnerName" );
					cmd.Parameters.AddWithValue( "@OwnerName" , this.ownerName );

				}
				if( this.ownerGUID != Guid.Empty )
				{
					parms.Add( "OwnerGUID=@OwnerGUID" );
					cmd.Parameters.AddWithValue( "@OwnerGUID" , this.ownerGUID );
				}
				// If VersionID is set but no other field is, the command text stays empty. The
				// parameter is still attached, but there is nothing to run.
				if( parms.Count > 0 )
				{
					bldr.Append( "UPDATE VersionDetails SET " );
					for( int i = 0; i < parms.Count; i++ )
					{
						if( i == 0 )
						{
							bldr.Append( parms[i].ToString() );
						}
						else
						{
							bldr.Append( ", " + parms[i].ToString() );
						}
					}
					bldr.Append( whereClause );
				}
				cmd.CommandText = bldr.ToString();
				cmd.CommandType = CommandType.Text;
			}
			return cmd;
		}

		/// <summary>
		/// Create a select sql command based upon the key fields if they have been set;
		/// if nothing is set then select all.
		/// </summary>
		/// <returns></returns>
		public System.Data.SqlClient.SqlCommand BuildQueryCmd()
		{
			ArrayList parms = new ArrayList();
			StringBuilder bldr = new StringBuilder( "select * from VersionDetails" );
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
			
			// if I have this primary key then just use it.
			if( this.versionID >= 0 )
			{
				parms.Add( "VersionID=@VersionID" );
				cmd.Parameters.AddWithValue( "@VersionID" , this.versionID );
			}
			else
			{
				if( this.jobID >= 0)
				{
					parms.Add( "JobID=@JobID" );
					cmd.Parameters.AddWithValue( "@JobID" , this.jobID );
				}
				if( this.ownerName.Length > 0 )
				{
					parms.Add( "OwnerName=@OwnerName" );
					cmd.Parameters.AddWithValue( "@OwnerName" , this.ownerName );
				}
				if( this.ownerGUID != Guid.Empty )
				{
					parms.Add( "OwnerGUID=@OwnerGUID" );
					cmd.Parameters.AddWithValue( "@OwnerGUID" , this.ownerGUID );
				}
			}
			// With VersionID unset, JobID 7 and OwnerName "X" give "select * from VersionDetails
			// WHERE JobID=@JobID AND OwnerName=@OwnerName". With nothing set, all rows are
			// returned.
			if( parms.Count > 0 )
			{
				bldr.Append( " WHERE" );
				for( int i = 0; i < parms.Count; i++ )
				{
					if( i == 0 )
					{
						bldr.Append( " " + parms[i].ToString() );
					}
					else
					{
						bldr.Append( " AND " + parms[i].ToString() );
					}
				}
			}
			cmd.CommandText = bldr.ToString();
			cmd.CommandType = CommandType.Text;
			return cmd;

		}

		/// <summary>
		/// Retrieve the max version_id that is in the database, use this for new entries to the database
		/// </summary>
		public static System.Data.SqlClient.SqlCommand BuildIdentityCmd()
		{
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
			cmd.CommandType = CommandType.Text;
			// This reads the current maximum, not the key of the row just inserted. A concurrent
			// insert between the two calls can change it.
			cmd.CommandText = "SELECT MAX(VersionID) FROM VersionDetails";
			return cmd;
		}

		/// <summary>
		/// Builds an insert command based upon the input parameters.
		/// </summary>
		public System.Data.SqlClient.SqlCommand BuildInsertcmd()
		{
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = "INSERT INTO VersionDetails (OwnerVersion, OwnerName, OwnerGUID, JobID) " +
				"VALUES (@OwnerVersion, @OwnerName, @OwnerGUID, @JobID)";
			cmd.Parameters.AddWithValue( "@OwnerVersion" , this.ownerVersion);
			cmd.Parameters.AddWithValue( "@OwnerName", this.ownerName );
			cmd.Parameters.AddWithValue( "@OwnerGUID", this.ownerGUID );
			// Unset values are inserted as they stand: -1 for JobID, Guid.Empty for OwnerGUID and
			// empty strings for the names.
			cmd.Parameters.AddWithValue( "@JobID" , this.jobID );
			return cmd;
		}

		#endregion
	}
}

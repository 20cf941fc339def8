using System;
using System.Data;
using System.Data.SqlClient;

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
	internal class UserDetails : IUserDetails
	{
		#region fields  Database fields are :

		// fields that are part of the public interface (database)
		private string pup;
		/// <summary>
		/// Plain and encrypted copies of each credential are kept side by side. Each copy is filled
		/// lazily from the other the first time it is read while empty.
		/// </summary>
		private string userName;
		private string editorID;

		// fields that are encrypted in the database
		private string tp;				
		private string encUserName;
		private string encPup;
		private string encObtp;

		// internal use only fields
		private int userID;
		/// <summary>
		/// A value of -1 means "not set". DeleteUserCmd skips the SecLevel filter while the level
		/// is negative.
		/// </summary>
		private int securityLevel;
		private DateTime lastLogin;
		#endregion

		#region construction
		public UserDetails()
		{
			this.encUserName	= string.Empty;
			this.encPup			= string.Empty;
			this.encObtp		= string.Empty;

			this.userID			= -1;
			this.lastLogin		= DateTime.MinValue;

			this.pup			= string.Empty;
			this.userName		= string.Empty;
			this.editorID		= string.Empty;
			this.tp				= string.Empty;
			this.securityLevel	= -1;
		}
		#endregion

		#region interface implementation

		/// <summary>
		/// Returns a string that is the name of the user
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this.userName;
		}
		#endregion

		#region properties

		/// <summary>
		/// Pup encrypted
		/// </summary>
		public string EncPUP
		{
			// The encrypted value is cached on first read. Changing PUP afterwards does not
			// refresh it, so the getter can return ciphertext of an older value.
			get
			{
				if( this.encPup.Length == 0 )
				{
					// if i have not set this yet then set
					this.encPup =  EncryptString( this.pup );
				}
				return this.encPup;
			}
			set 
			{ 
				this.encPup = value;
				// Setting the ciphertext also overwrites the plain value. If decryption fails, the
				// ciphertext itself is stored as the plain value.
				this.pup	= DeCryptString(this.encPup );
			}
		}

		/// <summary>
		/// User name encrypted
		/// </summary>
		public string EncUserName
		{
			get
			{
				if( this.encUserName.Length == 0 )
				{
					// if i have not set this yet then set
					this.encUserName =  EncryptString( this.userName );
				}
				return this.encUserName;
			}
			set 
			{ 
				// Unlike UserName, this path does not check length, so a decrypted name longer
				// than 50 characters is kept.
				this.encUserName = value;
				this.userName = DeCryptString( this.encUserName );
			}
		}

		/// <summary>
		/// OBTP not encrypted
		/// </summary>
		public string OBTP
		{
			get 
			{
				if( this.tp.Length == 0 )
				{
					// if i have not set this yet then set
					this.tp =  DeCryptString( this.encObtp );
				}
				return this.tp;
			}
			set 
			{
				// The cached EncOBTP is not cleared, so it can still hold ciphertext of a previous
				// value.
				this.tp = value;
			}
		}

		/// <summary>
		/// OBTP encrypted
		/// </summary>
		public string EncOBTP
		{
			get 
			{
				if( this.encObtp.Length == 0 )
				{
					// if i have not set this yet then set
					this.encObtp =  EncryptString( this.tp );
				}
				return this.encObtp;
			}
			set 
			{
				this.encObtp = value;
			}
		}

		/// <summary>
		/// EditorID
		/// </summary>
		public string EditorID
		{
			get { return this.editorID; }
			set { this.editorID = value; }
		}

		/// <summary>
		/// Pup not encrypted.
		/// </summary>
		public string PUP
		{
			get 
			{
				if( this.pup.Length == 0 )
				{
					// if i have not set this yet then set
					this.pup =  DeCryptString( this.encPup );
				}
				return this.pup;
			}
			set { this.pup = value; }
		}

		/// <summary>
		/// User Name not encrypted
		/// </summary>
		public string UserName
		{
			get { 
				// An empty name triggers decryption of encUserName on every read until one of the
				// two is non-empty.
				if( this.userName.Length == 0 )
				{
					// if i have not set this yet then set also
					this.userName = DeCryptString( this.encUserName );
				}
				return this.userName; 
			}
			set 
			{ 
				this.userName = DBUtilities.CheckStringLength( "UserName", value , 50); 
			}
		}

		/// <summary>
		/// Security level for user.
		/// </summary>
		public int SecurityLevel
		{
			get { return this.securityLevel; }
			set { this.securityLevel = value; }
		}

		/// <summary>
		/// Internal use only, generally will be handled by NULL (Identity)
		/// </summary>
		public int UserID
		{
			get { return this.userID; }
			set { this.userID = value; }
		}

		/// <summary>
		/// Last login for this user.
		/// </summary>
		public DateTime LastLogin
		{
			// The stored value is not changed. Reads are clamped up to DBUtilities.MinDate, so the
			// default DateTime.MinValue reads back as that date.
			get { return GetLastLogin( this.lastLogin) ; }
			set { this.lastLogin = value; }
		}
		#endregion

		#region utilities
		/// <summary>
		/// Appends a string to a sqlrow within the where context
		/// </summary>
		/// <param name="where"></param>
		/// <param name="append"></param>
		/// <returns>string</returns>
		static private string AppendWhere( string where , string append )
		{
			if( where.Length > 0 )
			{
				return where + " AND " + append;
			}
			return append;
		}

		/// <summary>
		/// Decrytpt a string 
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		static private string DeCryptString( string str )
		{
			// Any exception from Crypto is written to the console and swallowed. The input is then
			// returned unchanged, so callers cannot tell ciphertext from a failed decryption.
			// Empty input is returned as-is without calling Crypto.
			string rc = str;
			try
			{
				if( str.Length > 0 )
				{
					rc = Crypto.DecryptStr( str );
				}
				else
				{
					rc = str;				
				}
			}
			catch( Exception ex )
			{
				Console.WriteLine(ex.Message);
			}
			return rc;

		}

		/// <summary>
		/// Encrypt a string
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		static private string EncryptString( string str )
		{
			// On failure the plain text is returned in place of ciphertext and the error is only
			// written to the console.
			string rc = str;
			try
			{
				if( str.Length > 0 )
				{
					rc = Crypto.EncStr( str );
				}
				else
				{
					rc = str;				
				}
			}
			catch( Exception ex )
			{
				Console.WriteLine(ex.Message);
			}
			return rc;
		}

		/// <summary>
		/// Returns a SqlCommand that will select all user records in the database
		/// </summary>
		/// <returns></returns>
		static public System.Data.SqlClient.SqlCommand SelectAllCmd()
		{
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
			cmd.CommandType = System.Data.CommandType.Text;
            string cmdText = "SELECT UserDetails.* FROM UserDetails";
			cmd.CommandText = cmdText;
			return cmd;
		}

		/// <summary>
		/// Returns an encrypted obtp string if the string length is >0 
		/// Else return empty string 
		/// </summary>
		/// <param name="tp"></param>
		/// <returns></returns>
		static private string GetEncObtp( string tp )
		{
			if( tp.Length > 0 )
			{
				return EncryptString( tp );
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns an encrypted pup string if the string length is >0 
		/// Else return empty string 
		/// </summary>
		/// <param name="pup"></param>
		/// <returns></returns>
		static private string GetEncPUP( string pup )
		{
			if( pup.Length > 0 )
			{
				return  EncryptString( pup );
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns an encrypted username string if the string length is >0 
		/// Else return empty string 
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		static private string GetEncUserName( string userName )
		{
			if( userName.Length > 0 )
			{
				return EncryptString( userName );
			}
			return string.Empty;
		}

		/// <summary>
		/// Make sure that this is not less than the minimum database date
		/// </summary>
		/// <param name="lastLogin"></param>
		/// <returns></returns>
		static private DateTime GetLastLogin( DateTime lastLogin )
		{
			if( DateTime.Compare( lastLogin , DBUtilities.MinDate ) < 0)
			{
				return DBUtilities.MinDate;
			}
			return lastLogin;
		}
		#endregion

		#region encapsulations

		/// <summary>
		/// Returns a SqlCommand that will delete the properities that you have set into the database
		/// </summary>
		/// <returns></returns>
		public SqlCommand DeleteUserCmd()
		{
            SqlCommand sqlCmd = new SqlCommand();

			sqlCmd.CommandType = CommandType.Text;

			string sqlText = string.Empty;
			// primary key (identity) is special use case
			System.Data.SqlClient.SqlParameter p1;
			// A set UserID deletes by key alone. Otherwise every non-empty property becomes an AND
			// filter.
			if( this.userID >= 0 )
			{
				p1 = sqlCmd.Parameters.Add( "@UserID" , SqlDbType.Int );
				p1.Direction = ParameterDirection.Input;
				p1.Value  = this.userID;
	
				sqlText = AppendWhere( sqlText , "UserID=@UserID" );
			}
			else
			{
				// LastLogin is used as a filter only when it is later than MinDate. This way an
				// unset login time does not restrict the delete.
				if( DBUtilities.MinDate.CompareTo( GetLastLogin( this.lastLogin ) ) < 0)
				{
					p1 = sqlCmd.Parameters.Add( "@LastLogin" , SqlDbType.DateTime);
					p1.Direction = ParameterDirection.Input;
					p1.Value  = GetLastLogin( this.lastLogin );
	
					sqlText = AppendWhere( sqlText , "LastLogin=@LastLogin" );
				}

				if( this.EncPUP.Length > 0 )
				{
					p1 = sqlCmd.Parameters.Add( "@PUP" , SqlDbType.NVarChar);
					p1.Direction = ParameterDirection.Input;
					p1.Value  = this.EncPUP;
	
					sqlText = AppendWhere( sqlText , "PUP=@PUP" );
				}
				// The name is encrypted again here rather than read from the encUserName cache.
				// Matching therefore depends on the encryption producing the same ciphertext for
				// the same input.
				if( GetEncUserName( this.userName).Length > 0 )
				{
					p1 = sqlCmd.Parameters.Add( "@UserName" , SqlDbType.NVarChar, 0);
					p1.Direction = ParameterDirection.Input;
					p1.Value  = GetEncUserName( this.userName );
	
					sqlText = AppendWhere( sqlText , "UserName=@UserName" );
				}
				if( this.EncOBTP.Length > 0 )
				{
					p1 = sqlCmd.Parameters.Add( "@OBTP" , SqlDbType.NVarChar);
					p1.Direction = ParameterDirection.Input;
					p1.Value  = this.EncOBTP;
	
					sqlText = AppendWhere( sqlText , "OBTP=@OBTP" );
				}

				if( editorID.Length > 0 )
				{
					p1 = sqlCmd.Parameters.Add( "@EditorID" , SqlDbType.NVarChar);
					p1.Direction = ParameterDirection.Input;
					p1.Value  = this.editorID;
	
					sqlText = AppendWhere( sqlText , "EditorID=@EditorID" );
				}
				if( this.securityLevel >= 0 )
				{
					p1 = sqlCmd.Parameters.Add( "@SecLevel" , SqlDbType.Int);
					p1.Direction = ParameterDirection.Input;
					p1.Value  = this.securityLevel;
	
					sqlText = AppendWhere( sqlText , "SecLevel=@SecLevel" );
				}
			}

            // If no field is set, sqlText is empty and the command text ends in "WHERE ", which
            // the server rejects.
            sqlCmd.CommandText = "DELETE FROM UserDetails WHERE " + sqlText;
			return sqlCmd;
		}

		/// <summary>
		/// Retrieve the max user_id that is in the database, use this for new entries to the database
		/// </summary>
		/// <returns>SqlCommand</returns>
		static public SqlCommand IdentityCmd()
		{
            SqlCommand sqlCmd = new SqlCommand();
			sqlCmd.CommandType = CommandType.Text;
            // MAX(UserID) is read separately from the insert, so another insert between the two
            // calls changes the result.
            sqlCmd.CommandText = "select max(UserID) from UserDetails";

			return sqlCmd;
		}

		/// <summary>
		/// Returns a single SqlCommand for this object that will insert a new user record based upon 
		/// object properties
		/// </summary>
		/// <returns></returns>
		public SqlCommand InsertUserCmd()
		{
            SqlCommand sqlCmd = new SqlCommand();
			sqlCmd.CommandType = CommandType.Text;

            // UserID is not inserted, so the database must assign it.
            string sqlText = "INSERT INTO UserDetails (UserName, LastLogin, PUP, OBTP, EditorID, SecLevel) VALUES (@UserName, @LastLogin, @PUP, @OBTP, @EditorID, @SecLevel)";
			sqlCmd.CommandText = sqlText;

			#region userName
			System.Data.SqlClient.SqlParameter p1 = sqlCmd.Parameters.Add( "@UserName" , SqlDbType.NVarChar);
			p1.Value = GetEncUserName( this.userName );
			#endregion

			#region lastlogin
			p1 = sqlCmd.Parameters.Add( "@LastLogin" , SqlDbType.DateTime);
			p1.Value = GetLastLogin( this.lastLogin );
			#endregion

			#region PUP
			p1 = sqlCmd.Parameters.Add( "@PUP" , SqlDbType.NVarChar);
			p1.Value = GetEncPUP( this.pup );
			#endregion

			#region OBTP
			p1 = sqlCmd.Parameters.Add( "@OBTP" , SqlDbType.NVarChar);
			p1.Value = GetEncObtp( this.tp );
			#endregion

			#region EditorID
			p1 = sqlCmd.Parameters.Add( "@EditorID" , SqlDbType.NVarChar);
			p1.Value = this.editorID;
			#endregion

			#region SecLevel
			p1 = sqlCmd.Parameters.Add( "@SecLevel" , SqlDbType.Int);
			p1.Value = this.securityLevel;
			#endregion

			return sqlCmd;
		}

		/// <summary>
		/// Select by any of the typical database keys if they have been set. If none 
		/// are set the select all.
		/// </summary>
		/// <returns></returns>
		public SqlCommand SelectCommand()
		{
            SqlCommand sqlCmd = new SqlCommand();
			sqlCmd.CommandType = CommandType.Text;
			System.Data.SqlClient.SqlParameter p1;

			// PUP takes priority over OBTP as the credential to match. Either one is compared
			// together with the encrypted user name and EditorID.
			if( this.pup.Length > 0 )
			{
                sqlCmd.CommandText = "SELECT UserDetails.* FROM UserDetails WHERE (UserDetails.UserName = @UserName) AND (UserDetails.PUP = @PUP) AND (UserDetails.EditorID = @EditorID)";

				p1 = sqlCmd.Parameters.Add( "@UserName" , SqlDbType.NVarChar);
				p1.Value = GetEncUserName( this.userName );

				p1 = sqlCmd.Parameters.Add( "@PUP" , SqlDbType.NVarChar);
				p1.Value = GetEncPUP( this.pup );

				p1 = sqlCmd.Parameters.Add( "@EditorID" , SqlDbType.NVarChar);
				p1.Value = this.editorID;
			}
			else if( this.tp.Length > 0 )
			{
                sqlCmd.CommandText = "SELECT UserDetails.* FROM UserDetails WHERE (UserDetails.UserName = @UserName) AND (UserDetails.OBTP = @OBTP) AND (UserDetails.EditorID = @EditorID)";

				p1 = sqlCmd.Parameters.Add( "@UserName" , SqlDbType.NVarChar);
				p1.Value = GetEncUserName( this.userName );

				p1 = sqlCmd.Parameters.Add( "@OBTP" , SqlDbType.NVarChar);
				p1.Value = GetEncObtp( this.tp );

				p1 = sqlCmd.Parameters.Add( "@EditorID" , SqlDbType.NVarChar);
				p1.Value = this.editorID;
			}
			else
			{
				// This replaces the command created above with a fresh unfiltered one.
				sqlCmd = SelectAllCmd();
			}
			return sqlCmd;
		}

        /// <summary>
		/// This command will allow update of a row in the user table
		/// </summary>
		/// <returns>SqlCommand</returns>
		public SqlCommand UpdateUserCmd()
		{
            SqlCommand sqlCmd = new SqlCommand();
			sqlCmd.CommandType = CommandType.Text;
            // Only LastLogin, PUP and UserName change. OBTP, EditorID and SecLevel stay as stored.
            sqlCmd.CommandText = "UPDATE [UserDetails] SET [LastLogin] = @LastLogin, [PUP] = @PUP, [UserName] = @UserName WHERE ([UserID] = @UserID)";

			System.Data.SqlClient.SqlParameter p1;
			
			p1 = sqlCmd.Parameters.Add( "@UserName" , SqlDbType.NVarChar, 0 );
			p1.Direction = ParameterDirection.Input;
			p1.Value  = GetEncUserName( this.userName );

			p1 = sqlCmd.Parameters.Add( "@PUP" , SqlDbType.NVarChar, 0);
			p1.Direction = ParameterDirection.Input;
			p1.Value  = GetEncPUP( this.pup );
			
			p1 = sqlCmd.Parameters.Add( "@LastLogin" , SqlDbType.DateTime);
			p1.Direction = ParameterDirection.Input;
			p1.Value  = GetLastLogin( this.lastLogin );

			p1 = sqlCmd.Parameters.Add( "@UserID" , SqlDbType.Int);
			p1.Direction = ParameterDirection.Input;
			p1.Value  = this.userID;

			return sqlCmd;
		}

		#endregion

	}
}

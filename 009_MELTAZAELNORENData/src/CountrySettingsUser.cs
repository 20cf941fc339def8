/*
 * Keeps per-user country settings in a DataSet that merges an embedded default configuration with
 * an XML file in a user data folder. Each constructor loads the embedded resource through the base
 * class, then reads the user file. When the user file's Settings table has every column of the
 * current configuration, it replaces ConfigData. AddSettings and GetSettings find rows through a
 * DataView sorted on CountryID, JobType and Deliverables, so those three values act as the row
 * key. SaveConfigData writes changes back, Dispose saves any pending changes, and ResetConfigData
 * empties the data and deletes the file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data;
using System.Globalization;
using System.Security;
using System.Windows.Forms;
using System.Xml;

namespace MELTAZA.ELNOREN.Data
{
	public class CountrySettingsUser : CountrySettingsPluginBase, ICountrySettings, IUserCountrySettings
	{

		#region Private member declarations
		private const string countrySettingsFile = "CountrySettingsUser.config";
		/// <summary>
		/// Full path of the user file, used by loading, saving and resetting alike. The last
		/// constructor to run sets it, so that path decides where changes are written.
		/// </summary>
		private string settingsFilePath;
		private bool disposed = false;

		/// <summary>
		/// Filled from the user file; it becomes ConfigData itself when it passes the column check,
		/// so both names may refer to one object.
		/// </summary>
		private DataSet userSettings;
		#endregion

		#region constructors, destructor

		/// <summary>
		/// Runs the parameterless constructor first, which loads from the application data
		/// path; the settings are then loaded again from the path set here.
		/// </summary>
		public CountrySettingsUser( string userDataPath ) : this()
		{
			// Replaces the path set by this(), so later saves and resets go to userDataPath.
			settingsFilePath = Path.Combine( userDataPath, countrySettingsFile );

			// A new DataSet keeps the file at userDataPath from being read on top of rows from the
			// earlier load.
			userSettings = new DataSet();
			// With the invariant culture, string comparisons and sorting in these tables don't
			// depend on the machine's culture.
			userSettings.Locale = CultureInfo.InvariantCulture;

			LoadUserSettings( settingsFilePath, userSettings );
		}

		public CountrySettingsUser() : base ( "UserSettings")
		{
			myName = "Country Settings User Plugin";
			myIdentifier = "83EC0D11-F648-47b2-BF2A-7E33A5212895";
			myLoadable = true;

			settingsFilePath = Path.Combine( Application.UserAppDataPath, countrySettingsFile );

			userSettings = new DataSet();
			userSettings.Locale = CultureInfo.InvariantCulture;

			LoadUserSettings( settingsFilePath, userSettings );

		}


		/// <summary>
		/// Clear removes every row, and AcceptChanges then leaves no pending changes, so Dispose
		/// won't write the emptied data back. An empty file name skips the delete; delete errors
		/// are only written to the console.
		/// </summary>
		private static void ResetUserSettings( string fileName, DataSet userSettings )
		{
			if ( userSettings != null )
			{
				userSettings.Clear();
				userSettings.AcceptChanges();
			}
			try
			{
				if ( fileName.Length > 0 && File.Exists( fileName ) )
					File.Delete( fileName );
			}
			catch ( Exception ex )
			{
				System.Console.WriteLine( ex.Message );
			}

		}

		/// <summary>
		/// Writes data without a schema, which LoadUserSettings reads back with XmlReadMode.Auto.
		/// Only SecurityException is caught and turned into false; other write errors reach the
		/// caller.
		/// </summary>
		private static bool SaveUserSettings( string fileName, DataSet userSettings )
		{
			bool success = false;
			try
			{
				userSettings.WriteXml( fileName, XmlWriteMode.IgnoreSchema );
				success = true;
			}
			catch ( SecurityException ex)
			{
				System.Console.WriteLine( ex.Message );
			}

			return success;
		}

		#endregion

		// Provide plugin info - from Name property
		public override string ToString()
		{
			return( myName );
		}

		#region methods

		private void LoadUserSettings( string fileName, DataSet userSettings )
		{
			// First load the embedded configuration
			LoadEmbeddedResource ( Assembly.GetExecutingAssembly(), "MELTAZA.ELNOREN.Data.CountrySettingsUser.config" );

			if ( File.Exists( fileName ) )
			{
				try
				{
					userSettings.ReadXml(fileName, XmlReadMode.Auto );
			
					// A file with no tables, or one failing the column check, leaves ConfigData as
					// the embedded load set it.
					if ( userSettings.Tables.Count > 0 && UserSettingsDsOK( userSettings ) )
					{
						ConfigData = userSettings;
					}
					// Marks the loaded rows unchanged so that Dispose does not save them straight
					// back.
					if ( ConfigData != null )
						ConfigData.AcceptChanges();
			
				}
				catch ( SecurityException ex )
				{
					// Read errors leave ConfigData as it was and are only written to the console.
					System.Console.WriteLine( ex.Message );
				}
				catch ( XmlException ex )
				{
					System.Console.WriteLine( ex.Message );
				}
				catch ( IOException ex )
				{
					System.Console.WriteLine( ex.Message );
				}
			}
		}

		// If stored user settings data set has same data table and columns they can be used
		private bool UserSettingsDsOK( DataSet userSettings )
		{
			bool bOK = false;
			if ( ConfigData != null && 
				userSettings != null &&
				userSettings.Tables.Contains( "Settings" ) )
			{
				bOK = true;
				DataTable dtExpected = ConfigData.Tables["Settings"];
				DataTable dtLoaded = this.userSettings.Tables["Settings"];
				foreach ( DataColumn dc in dtExpected.Columns )
				{
					if ( !dtLoaded.Columns.Contains( dc.ColumnName ) )
					{
						bOK = false;
						break;
					}
				}
			}
			return bOK;
		}


		protected override void Dispose( bool disposing )
		{
			// Release the managed resources you added in
			// this derived class here.
			if ( disposing && !disposed )
			{
				if ( ConfigData != null ) 
				{
					// Save custom changes automatically
					if ( ConfigData.HasChanges() ) 
						SaveConfigData();
					ConfigData.Dispose();
					ConfigData = null;
				}
			
				if ( userSettings != null )
				{
					userSettings.Dispose();
					userSettings = null;
				}
			}
			disposed = true;
			// Call Dispose in the base class.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Works as an insert-or-update keyed on countryID, jobType and deliverables: a match
		/// overwrites the six other columns, and otherwise a new row is added. Nothing is written
		/// to disk until SaveConfigData or Dispose runs.
		/// </summary>
		public void AddSettings( string jobType, string countryID, string deliverables,
				string emailAlias, string emailAddress, string ccEmailAlias, string ccEmailAddress,
				string sentBy, string orderConfirmation )
		{
			if ( ConfigData != null && 
				ConfigData.Tables.Contains( "Settings" ) )
			{
				DataView dv = ConfigDataView( ConfigData );
			
				// Add new record or modify existing if it already exists
				int iFind = ConfigDataViewFind( dv, countryID, jobType, deliverables );

				if ( iFind >= 0 )
				{
					DataRowView drv = dv[iFind];
					drv["EmailAlias"] = emailAlias;
					drv["EmailAddress"]  = emailAddress;
					drv["CCEmailAlias"] = ccEmailAlias;
					drv["CCEmailAddress"] = ccEmailAddress;
					drv["SentBy"] = sentBy;
					drv["OrderConfirmation"] = orderConfirmation;
				}
				else
				{
					DataRow dr = dv.Table.NewRow();
					dr["JobType"] = jobType;
					dr["CountryID"] = countryID;
					dr["Deliverables"] = deliverables;
					dr["EmailAlias"] = emailAlias;
					dr["EmailAddress"]  = emailAddress;
					dr["CCEmailAlias"] = ccEmailAlias;
					dr["CCEmailAddress"] = ccEmailAddress;
					dr["SentBy"] = sentBy;
					dr["OrderConfirmation"] = orderConfirmation;

					dv.Table.Rows.Add( dr );
				
				}
			}
		}

		private static int ConfigDataViewFind( DataView dv, string countryID, string jobType, string deliverables )
		{
			int iFind = -1;
			if ( dv != null )
			{
				// DataView.Find matches key values by position against the Sort columns, so this
				// order must stay CountryID, JobType, Deliverables. A null view or no match gives
				// -1.
				object[] key = new object[3];
				key[0] = countryID;  key[1] = jobType;  key[2] = deliverables;
				iFind = dv.Find( key );
			}
			return iFind;
		}

		private static DataView ConfigDataView( DataSet configData )
		{
			DataView dv = null;
			if ( configData.Tables.Contains( "Settings" ) )
			{
				DataTable dt = configData.Tables["Settings"];
				if ( TableContainsColumn( dt) )
				{
					dv = new DataView( dt );
					// This sort defines the key that ConfigDataViewFind uses; changing its columns
					// or their order means changing the key array too.
					dv.Sort = "CountryID, JobType, Deliverables" ;
				}
			}

			return dv;


		}

		private static bool TableContainsColumn( DataTable dt )
		{
			// Make sure the Settings table has the required key columns
			bool containsColumn = false;
			if ( dt.Columns.Contains( "CountryID") && 
				dt.Columns.Contains( "JobType" )  &&
				dt.Columns.Contains( "Deliverables" ) )
			{
				containsColumn = true;
			}
			return containsColumn;
		}

		public string GetSettings( string countryID, string jobType, ProductionInfo productionInfo, SupportAddress supportAddress )
		{
			DataView dv = ConfigDataView( ConfigData);

			// Deliverables is converted with ToString so it compares with the stored string
			// column.
			int iFind = ConfigDataViewFind( dv, countryID, jobType, productionInfo.Deliverables.ToString() );
			if ( iFind >= 0 )
			{   // Record found with matching jobType, countryID & deliverables
				DataRowView drv = dv[iFind];
				// Overwrite is true only while the six fields are copied, then reset to false.
				// When no row matches, productionInfo is left untouched.
				productionInfo.Overwrite = true;

				productionInfo.EmailAlias = drv["EmailAlias"].ToString();
				productionInfo.EmailAddress = drv["EmailAddress"].ToString();
				productionInfo.EmailAliasCC = drv["CCEmailAlias"].ToString();
				productionInfo.EmailAddressCC = drv["CCEmailAddress"].ToString();
				productionInfo.SendOrderAsFax = drv["SentBy"].ToString();
				productionInfo.OrderConfirmation = drv["OrderConfirmation"].ToString();
				productionInfo.Overwrite = false;

			}
			// The result is always an empty string; the found values reach the caller through
			// productionInfo.
			return String.Empty;
		}

		public void SaveConfigData()
		{
			// AcceptChanges runs only after a successful write, so a failed save keeps HasChanges
			// true.
			if ( SaveUserSettings( settingsFilePath, ConfigData ) )
				ConfigData.AcceptChanges();
		}

		public void ResetConfigData()
		{
			ResetUserSettings( settingsFilePath, ConfigData );
		}
		#endregion


		#region Explicit Interface Implementation
		/// <summary>
		/// The explicit interface members forward to the base class implementations.
		/// </summary>
		void ICountrySettings.GetProductionInfo( string jobType, string countryID, ProductionInfo productionInfo )
		{
			base.GetProductionInfo( jobType, countryID, productionInfo );
		}

		void ICountrySettings.GetSupportAddress( string jobType, string countryID, SupportAddress supportAddress )
		{
			base.GetSupportAddress( jobType, countryID, supportAddress );
		}
		
		void ICountrySettings.GetCountrySettings( string jobType, string countryID, ProductionInfo productionInfo, SupportAddress supportAddress )
		{
			base.GetCountrySettings( jobType, countryID, productionInfo, supportAddress );
		}
		#endregion

		#region Explicit property implementation

		System.IO.DirectoryInfo ICountrySettings.ObRootPath
		{
			get { return ObRootPath; }
			set { ObRootPath = value; }
		}
		
		string ICountrySettings.SupportedJobType
		{
			get { return SupportedJobType; }
		}
		
		System.Data.DataSet ICountrySettings.ConfigData
		{
			get { return ConfigData; }
			set { ConfigData = value; }
		}

		#endregion

	}
}

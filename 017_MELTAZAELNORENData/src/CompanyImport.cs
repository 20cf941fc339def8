/*
 * Copies companies from the source database into the target's CompanyDetails table. Companies are
 * matched by a GUID that the source keeps in its CompanyDetails_Import side table. StartImport
 * first links the target's home company to its source counterpart by customer number, then loads
 * both company lists into DataViews sorted by that GUID. UpdateServerCompanyDetails walks the
 * source view and gives each company with a customer number a GUID, writing any new one back to
 * the source. It adds an in-memory target row for every GUID the target lacks, and the final
 * adapter Update writes those rows with the commands from InsertCmd and UpdateCmd.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections;

using MELTAZA.ELNOREN.Tools;


namespace MELTAZA.ELNOREN.Data
{
	internal class CompanyImport
	{
		private OnImportProgress m_OnImportProgress;
		private IOBDataAdapter m_OBDAtarget;
		private IOBDataAdapter m_OBDAsource;
		/// <summary>
		/// Null or empty means every source company is read; otherwise only companies with at least
		/// one job of a listed type.
		/// </summary>
		private ArrayList m_jobTypes;
		/// <summary>
		/// Read at the top of each row in UpdateServerCompanyDetails. DBUpdate's progress handler
		/// copies its own cancel flag in here on every progress event.
		/// </summary>
		private bool m_cancelImport;

		/// <summary>
		/// -1 until set. FindHomeCompany queries with it as given, so with -1 it links nothing
		/// unless a target company has CompanyID -1.
		/// </summary>
		private int m_homeCompanyID;

		public event OnImportProgress ImportProgress
		{
			add { m_OnImportProgress += value; }
			remove { m_OnImportProgress -= value; }
		}

		public CompanyImport()
		{
			m_homeCompanyID = -1;
		}

		public int HomeCompanyID
		{
			get { return m_homeCompanyID; }
			set { m_homeCompanyID = value; }
		}

		public bool CancelImport
		{
			set { m_cancelImport = value; }
		}

		public ArrayList JobTypes
		{
			set { m_jobTypes = value; }
		}

		public IOBDataAdapter ObdaTarget
		{
			set { m_OBDAtarget = value; }
		}

		public IOBDataAdapter ObdaSource
		{
			set { m_OBDAsource = value; }
		}

		public void StartImport()
		{
			// The source query reads CompanyGUID from the CompanyDetails_Import side table, so it
			// is null for companies that have never been imported.
			// The return value is discarded; the call runs only so the home company's GUID gets
			// written into the source database before source rows are matched.
			this.FindHomeCompany(m_homeCompanyID);
			DataTable sourceTable = m_OBDAsource.QueryDT(this.BuildSourceSelectCmd(), true);
			sourceTable.TableName = "SourceCompanyDetails";
			DataView sourceTableView = new DataView(sourceTable);
			// DBNull sorts lowest, so source companies with no GUID yet (null from the LEFT JOIN)
			// come first in the loop.
			sourceTableView.Sort = "CompanyGUID";

			// All target columns are loaded so that the parameters of UpdateCmd and InsertCmd find
			// the columns they name.
			DataTable targetTable = m_OBDAtarget.QueryDT("select * from CompanyDetails order by CompanyID", true);
			targetTable.TableName = "TargetCompanyDetails";
			DataView targetTableView = new DataView(targetTable);
			// Sorted on CompanyGUID so CompanyExists can use DataView.Find. Rows added to
			// targetTable during the loop enter this view too, so a GUID that appears twice in the
			// source is added only once.
			targetTableView.Sort = "CompanyGUID";

			this.UpdateServerCompanyDetails(sourceTableView, targetTableView);
			// Writes back the rows added in memory. The SQL parameters are bound to DataTable
			// columns by name, so targetTable's column names must match them.
			m_OBDAtarget.Update(targetTable, null, UpdateCmd(), InsertCmd());
		}

		/// <summary>
		/// Links the target's home company to the source company with the same CustomerNumber by
		/// storing the target's CompanyGUID for it in the source side table. The later loop then
		/// finds that GUID in the target and does not add the company a second time. Returns -1
		/// when there is no target row or customer number, otherwise the scalar result.
		/// </summary>
		private int FindHomeCompany(int homeCompanyID)
		{
			int localHomeCompanyID = -1;

			string cmd = "SELECT CustomerNumber, CompanyGUID FROM CompanyDetails WHERE CompanyID=" + 
				homeCompanyID.ToString(System.Globalization.CultureInfo.InvariantCulture);
			DataTable foundTable = m_OBDAtarget.QueryDT(cmd, true);
			if( foundTable != null && foundTable.Rows.Count > 0 )
			{
				string custnumber = foundTable.Rows[0]["CustomerNumber"] as string;
				// A missing or empty customer number leaves the home company unlinked, and the
				// method returns -1.
				if( custnumber != null && custnumber.Length > 0 )
				{
					// Find this customer in the source
					localHomeCompanyID = m_OBDAsource.ExecuteScalarSQL("SELECT CompanyID FROM CompanyDetails WHERE CustomerNumber LIKE '" + custnumber.Replace("'", "''") + "'");
					// Only a non-negative result is treated as a found source company.
					if( localHomeCompanyID >= 0 )
					{
						// Get the guid for the merge host
						Guid guid = DBUtilities.ConvertToGUID(foundTable.Rows[0]["CompanyGUID"]);
						// An empty target GUID leaves the side table unchanged.
						if( guid != Guid.Empty )
						{
							// Store this guid in the source's CompanyDetails_Import side table with the
							// home company
							this.StoreGUID(guid, localHomeCompanyID);
						}
					}
				}
			}

			return localHomeCompanyID;
		}

		/// <summary>
		/// Without job types, every source company is read with all its columns. ImportGUID is
		/// renamed CompanyGUID so it lines up with the target column used for sorting and matching.
		/// </summary>
		private OleDbCommand BuildSourceSelectCmd()
		{
			string cmd = string.Empty;
			OleDbCommand obdCmd = new OleDbCommand();
			obdCmd.CommandType = CommandType.Text;

			cmd  = "select CompanyDetails_Import.ImportGUID AS CompanyGUID, CompanyDetails.* ";
			cmd += "from CompanyDetails LEFT JOIN CompanyDetails_Import ON "; 
			cmd += "CompanyDetails.CompanyID=CompanyDetails_Import.SourceID ORDER BY CompanyID "; 
			obdCmd.CommandText = cmd;

			if( m_jobTypes != null )
			{
				if( m_jobTypes.Count > 0 )
				{
					// With job types, the query reaches jobs through groups and patients.
					// DISTINCTROW keeps one row per company however many matching jobs it has, and
					// only the columns UpdateServerCompanyDetails reads are selected.
					cmd  = "SELECT DISTINCTROW CompanyDetails.CompanyID, CompanyDetails.BusinessUnitID, ";
					cmd += "CompanyDetails.CompanyName, CompanyDetails.CountryID, ";
					cmd += "CompanyDetails.CustomerNumber, CompanyDetails_Import.ImportGUID AS CompanyGUID ";
					cmd += "FROM (CompanyDetails INNER JOIN ";
					cmd += "((GroupDetails INNER JOIN PatientDetails ON ";
					cmd += "GroupDetails.GroupID = PatientDetails.GroupID) INNER JOIN JobIndex ON ";
					cmd += "PatientDetails.PatientID = JobIndex.PatientID) ON ";
					cmd += "CompanyDetails.CompanyID = GroupDetails.CompanyID) ";
					cmd += "LEFT JOIN CompanyDetails_Import ON ";
					cmd += "CompanyDetails.CompanyID = CompanyDetails_Import.SourceID ";
					// Example: job types "A" and "B" append WHERE (JobIndex.JobType)='A' Or
					// (JobIndex.JobType)='B'. A quote inside a type is doubled.
					for( int i=0; i<m_jobTypes.Count; i++)
					{
						if( i == 0 )
						{
							cmd = cmd + "WHERE (JobIndex.JobType)='" + m_jobTypes[i].ToString().Replace("'", "''") + "'";
						}
						else
						{
							cmd = cmd + " Or (JobIndex.JobType)='" + m_jobTypes[i].ToString().Replace("'", "''") + "'";
						}
					}
					obdCmd.CommandText = cmd;
				}
			}
			return obdCmd;
		}
		/// <summary>
		/// Only adds companies. A company already in the target, matched by GUID, is not changed
		/// here even if its name differs. Source rows with no CustomerNumber are skipped entirely
		/// and get no GUID.
		/// </summary>
		private void UpdateServerCompanyDetails(DataView sourceTable, DataView targetTable)
		{
			int index = 1;
			foreach( DataRowView dr in sourceTable )
			{
				// Checked before the progress event, which is where DBUpdate refreshes the flag. A
				// cancel requested during one event therefore stops the loop at the next row.
				if( m_cancelImport )
				{
					break;
				}
				// index is 1-based: with 40 source rows the events report 1 of 40 through 40 of
				// 40.
				this.RaiseProgressEvent("Companies", index, sourceTable.Table.Rows.Count );
				index++;
				if( dr["CustomerNumber"] != DBNull.Value )
				{
					int companyID = DBUtilities.ConvertToInt(dr["CompanyID"]);
					// May write a new GUID to the source database. The view being iterated is
					// unaffected, since only the database changes.
					Guid guid = GetGUID(dr["CompanyGUID"], companyID);
					if( !CompanyExists(guid, targetTable) )
					{
						DataRow newRow = targetTable.Table.NewRow();
						newRow["CompanyName"]		= DBUtilities.ConvertToString(dr["CompanyName"]);
						newRow["CountryID"]			= DBUtilities.ConvertCountryIDs(DBUtilities.ConvertToString(dr["CountryID"]));
						newRow["CustomerNumber"]	= DBUtilities.ConvertToString(dr["CustomerNumber"]);
						newRow["BusinessUnitID"]	= DBUtilities.ConvertToString(dr["BusinessUnitID"]);
						newRow["CompanyGUID"]		= guid;
						// ImportID keeps the source CompanyID. CompanyID itself is left for the
						// target database to supply on insert.
						newRow["ImportID"]			= companyID;
						targetTable.Table.Rows.Add(newRow);
					}
				}
			}
		}
		/// <summary>
		/// DataView.Find returns a row index or -1, so any non-negative index means the GUID is
		/// already in the target.
		/// </summary>
		private static bool CompanyExists( Guid companyGUID, DataView targetTable )
		{
			bool exists = true;
			int index = targetTable.Find(companyGUID);
			if( index < 0 ) 
			{
				exists = false;
			}
			return exists;
		}
		/// <summary>
		/// Returns the stored import GUID, or makes a new one and saves it to the side table. That
		/// way the next import matches this company to the row being added now.
		/// </summary>
		private Guid GetGUID(object obj, int companyID)
		{
			Guid guid = DBUtilities.ConvertToGUID(obj);
			if( guid == Guid.Empty )
			{
				// Generate a id if none is there
				guid = Guid.NewGuid();
				this.StoreGUID(guid, companyID);
			}
			return guid;
		}
		/// <summary>
		/// Saves the GUID for a source company in CompanyDetails_Import, in its row there or in a
		/// new one. The "N" format writes 32 hex digits with no hyphens, which fits the TEXT(32)
		/// ImportGUID column that CreateGUIDTable sets up.
		/// </summary>
		private void StoreGUID(Guid guid, int companyID)
		{
			// Check if there is an entry in the CompanyDetails_Import table
			string cmd = "SELECT * FROM [CompanyDetails_Import] WHERE sourceID=" + companyID;
			DataTable found = m_OBDAsource.QueryDT( cmd, false );
			// Updating an existing row instead of inserting keeps repeated calls for one company
			// from adding more side-table rows.
			if( found != null && found.Rows.Count > 0 )
			{
				cmd = "UPDATE [CompanyDetails_Import] SET sourceID=" + companyID + ", ImportGUID='" + guid.ToString("N") + "' WHERE sourceID=" + companyID;
				m_OBDAsource.ExecuteNonQuery(cmd);
			}
			else
			{
				cmd = "INSERT INTO [CompanyDetails_Import] (sourceID, ImportGUID) VALUES (" + companyID + ", '" + guid.ToString("N") + "')";
				m_OBDAsource.ExecuteNonQuery(cmd);
			}
		}
		/// <summary>
		/// Parameter sizes limit how much text is sent to the server, for example 255 characters for
		/// CompanyName and 3 for CountryID.
		/// </summary>
		private static SqlCommand UpdateCmd()
		{
			string cmd = string.Empty;
			SqlCommand obdCmd = new SqlCommand();

			cmd =  "UPDATE CompanyDetails SET ";
			cmd += "CompanyName=@CompanyName, ";
			cmd += "CountryID=@CountryID, ";
			cmd += "CustomerNumber=@CustomerNumber, ";
			cmd += "BusinessUnitID=@BusinessUnitID, ";
			cmd += "Notes=@Notes, ";
			cmd += "CompanyGUID=@CompanyGUID, ";
			cmd += "ImportID=@ImportID, ";
			cmd += "ImportGUID=@ImportGUID ";
			cmd += "WHERE CompanyID=@CompanyID";
			obdCmd.CommandText = cmd;
			obdCmd.CommandType = CommandType.Text;

			// The fourth argument names the DataTable column each value is read from when the
			// adapter runs the command. @CompanyID, used only in the WHERE clause, picks the row
			// to change.
			obdCmd.Parameters.Add("@CompanyName", SqlDbType.NVarChar, 255,"CompanyName");
			obdCmd.Parameters.Add("@CountryID", SqlDbType.NVarChar, 3,"CountryID");
			obdCmd.Parameters.Add("@CustomerNumber", SqlDbType.NVarChar, 10,"CustomerNumber");
			obdCmd.Parameters.Add("@BusinessUnitID", SqlDbType.NVarChar, 20,"BusinessUnitID");
			obdCmd.Parameters.Add("@Notes", SqlDbType.NVarChar, 500,"Notes");
			obdCmd.Parameters.Add("@CompanyGUID", SqlDbType.UniqueIdentifier, 16,"CompanyGUID");
			obdCmd.Parameters.Add("@ImportID", SqlDbType.Int, 4, "ImportID");
			obdCmd.Parameters.Add("@ImportGUID", SqlDbType.UniqueIdentifier, 16, "ImportGUID");
			obdCmd.Parameters.Add("@CompanyID", SqlDbType.Int, 4, "CompanyID");
			return obdCmd;
		}
		/// <summary>
		/// CompanyID is not in the column list, so the target database supplies it. The import loop
		/// never sets Notes or ImportGUID on new rows, so they are sent as the row holds them.
		/// </summary>
		private static SqlCommand InsertCmd()
		{
			string cmd = string.Empty;
			SqlCommand obdCmd = new SqlCommand();

			cmd =  "INSERT INTO CompanyDetails (";
			cmd += "CompanyName, ";
			cmd += "CountryID, ";
			cmd += "CustomerNumber, ";
			cmd += "BusinessUnitID, ";
			cmd += "Notes, ";
			cmd += "CompanyGUID, ";
			cmd += "ImportGUID, ";
			cmd += "ImportID ) ";
			cmd += "VALUES (@CompanyName, @CountryID, @CustomerNumber, ";
			cmd += "@BusinessUnitID, @Notes, @CompanyGUID, @ImportGUID, @ImportID)";
			obdCmd.CommandText = cmd;
			obdCmd.CommandType = CommandType.Text;

			obdCmd.Parameters.Add("@CompanyName", SqlDbType.NVarChar, 255,"CompanyName");
			obdCmd.Parameters.Add("@CountryID", SqlDbType.NVarChar, 3,"CountryID");
			obdCmd.Parameters.Add("@CustomerNumber", SqlDbType.NVarChar, 10,"CustomerNumber");
			obdCmd.Parameters.Add("@BusinessUnitID", SqlDbType.NVarChar, 20,"BusinessUnitID");
			obdCmd.Parameters.Add("@Notes", SqlDbType.NVarChar, 500,"Notes");
			obdCmd.Parameters.Add("@CompanyGUID", SqlDbType.UniqueIdentifier, 16,"CompanyGUID");
			obdCmd.Parameters.Add("@ImportGUID", SqlDbType.UniqueIdentifier, 16,"ImportGUID");
			obdCmd.Parameters.Add("@ImportID", SqlDbType.Int, 4,"ImportID");

			return obdCmd;
		}

		/// <summary>
		/// Does nothing without subscribers. Passing this importer as sender lets DBUpdate's
		/// handler set this instance's CancelImport.
		/// </summary>
		private void RaiseProgressEvent( string what, int rowsDone, int rowsTodo )
		{
			if( m_OnImportProgress != null )
			{
				ImportProgressEventArgs args = new ImportProgressEventArgs(what, rowsDone, rowsTodo );
				m_OnImportProgress(this,args);
			}
		}
	}
}

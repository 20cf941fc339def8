namespace MELTAZA.ELNOREN.Data
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Collections;

	/// <summary>
	///  Imports addresses from the source database into the target database
	/// </summary>
	public class AddressImport
	{
		public event OnImportProgress ImportProgress;
		// reference to the target database
        private IOBDataAdapter obdaTarget;
		// reference to the source database
        private IOBDataAdapter obdaSource;

		/// <summary>
		/// Held but never read by the import below.
		/// </summary>
		private ArrayList jobTypes;
		/// <summary>
		/// Checked only by the company address loop; the group and patient loops run to the end
		/// even after a cancel.
		/// </summary>
		private bool cancelImport;

		/// <summary>
		/// Constructor
		/// </summary>
		public AddressImport()
		{
		}

		/// <summary>
		/// Write-only. Setting it mid-run stops the company address loop at its next row; the group
		/// and patient steps still run afterwards.
		/// </summary>
		public bool CancelImport
		{
			set	{ cancelImport = value; }
		}

		/// <summary>
		/// Get or set the jobtypes
		/// </summary>
		public ArrayList JobTypes
		{
			get { return jobTypes; }
			set { jobTypes = value; }
		}

		/// <summary>
		/// Set to the target database we're importing to
		/// </summary>
        public IOBDataAdapter ObdaTarget
		{
			set { obdaTarget = value; }
		}
		
		/// <summary>
		/// Get/Set the source ms access database
		/// </summary>
		/// <value>An IOBDataAdapter connection to a ms access database</value>
        public IOBDataAdapter ObdaSource
		{
			get { return obdaSource; }
			set	{ obdaSource = value; }
		}

		/// <summary>
		/// Starts off the data conversion
		/// </summary>
		public void StartImport()
		{
			// Company, then group, then patient. Each step writes the new AddressGUID back to the
			// source import table before the next step starts.
			this.GetCompanyAddress();
			this.GetGroupAddress();
			this.GetPatientAddress();
		}



		/// <summary>
		/// gets all the addresses that are linked to companies and matches them to the target database
		/// </summary>
		private void GetCompanyAddress()
		{
			string strSQL = string.Empty;
			DataTable targetAddresses = null;
			DataTable sourceAddresses = null;

			// get all the addresses that are linked to a company and get its GUID from the import table
			strSQL  = "SELECT CompanyDetails_Import.ImportGUID AS CompanyImportGUID, CompanyDetails.CountryID, AddressDetails.*, AddressDetails_Import.ImportGUID AS AddressGUID ";
			strSQL += "FROM ((AddressDetails INNER JOIN CompanyDetails ON AddressDetails.CompanyID = CompanyDetails.CompanyID) ";
			strSQL += "LEFT JOIN CompanyDetails_Import ON CompanyDetails.CompanyID = CompanyDetails_Import.SourceID) ";
			strSQL += "LEFT JOIN AddressDetails_Import ON AddressDetails.AddressID=AddressDetails_Import.SourceID ";

			// The left joins keep source addresses that have no company or address import row yet;
			// CompanyImportGUID and AddressGUID are null for those.
			sourceAddresses = this.obdaSource.QueryDT(strSQL, true);
			DataView sourceAddressesView = new DataView(sourceAddresses);
			// Find in UpdateCompanyAddresses searches on this sort key, so it must stay
			// CompanyImportGUID. Find returns only one index, so when a company has several
			// addresses only one of them is used.
			sourceAddressesView.Sort = "CompanyImportGUID";

			strSQL = "SELECT CompanyGUID AS CompanyImportGUID, CompanyID, AddressID FROM CompanyDetails";

			// get all the company addresses
			targetAddresses = this.obdaTarget.QueryDT(strSQL, true);
			DataView targetAddressesView = new DataView(targetAddresses);
			// Only the sort order is needed here; the loop visits each target company once in
			// CompanyImportGUID order.
			targetAddressesView.Sort = "CompanyImportGUID";

			this.UpdateCompanyAddresses(sourceAddressesView, targetAddressesView);
			// Must run after UpdateCompanyAddresses, because it picks up the rows whose
			// AddressGUID was set during the insert.
			this.UpdateSourceAddresses(sourceAddressesView);
		}


		/// <summary>
		/// gets all the addresses that are linked to group addresses and matches them to the target database
		/// </summary>
		private void GetGroupAddress()
		{
			string strSQL = string.Empty;
			DataTable targetAddresses = null;
			DataTable sourceAddresses = null;

			// get all the addresses that are linked to group addresses and get its GUID from the import table
			strSQL  = "SELECT CompanyDetails_Import.ImportGUID AS CompanyGUID, GroupDetails.GroupIdentifier, ";
			strSQL += "AddressDetails.AddressID, AddressDetails.Address, AddressDetails.City, AddressDetails.Email, ";
			strSQL += "AddressDetails.Fax, AddressDetails.Mobile, AddressDetails.Phone, ";
			strSQL += "AddressDetails.PostCode, AddressDetails.StateCounty, ";
			strSQL += "AddressDetails_Import.ImportGUID AS AddressGUID ";
			strSQL += "FROM (((GroupDetails INNER JOIN CompanyDetails ON GroupDetails.CompanyID = CompanyDetails.CompanyID) ";
			strSQL += "INNER JOIN AddressDetails ON GroupDetails.GroupID = AddressDetails.GroupID) ";
			strSQL += "LEFT JOIN AddressDetails_Import ON AddressDetails.AddressID = AddressDetails_Import.SourceID) ";
			strSQL += "LEFT JOIN CompanyDetails_Import ON CompanyDetails.CompanyID = CompanyDetails_Import.SourceID ";
			// Groups named 'default' are left out, so their addresses are never imported by this
			// step.
			strSQL +=  "WHERE (((GroupDetails.GroupIdentifier)<> 'default'))";			
			
			sourceAddresses = this.obdaSource.QueryDT(strSQL, true);
			// With no source rows the target query is skipped entirely.
			if (sourceAddresses != null && sourceAddresses.Rows.Count > 0)
			{
				sourceAddresses.TableName = "SourceAddresses";
				DataView sourceAddressesView = new DataView(sourceAddresses);
				// Key order matters: Find in UpdateGroupAddresses passes {company GUID, group
				// name} in exactly this order.
				sourceAddressesView.Sort = "CompanyGUID, GroupIdentifier";

				strSQL  = "SELECT CompanyDetails.CompanyGUID, GroupDetails.GroupID, GroupDetails.GroupName, ";
				strSQL += "AddressDetails.ImportGUID AS AddressGUID, ";
				strSQL += "AddressDetails.AddressID ";
				strSQL += "FROM CompanyDetails INNER JOIN ";
				strSQL += "GroupDetails ON CompanyDetails.CompanyID = GroupDetails.CompanyID LEFT OUTER JOIN ";
				strSQL += "AddressDetails ON GroupDetails.AddressID = AddressDetails.AddressID";
			
				// get all the addresses that are linked to group addresses
				targetAddresses = this.obdaTarget.QueryDT(strSQL, true);
				targetAddresses.TableName = "TargetAddresses";
				DataView targetAddressesView = new DataView(targetAddresses);
				// The group loop reads rows in this order only. Find is called on the source view,
				// not on this one.
				targetAddressesView.Sort = "AddressGUID";

				this.UpdateGroupAddresses(sourceAddressesView, targetAddressesView);
				this.UpdateSourceAddresses(sourceAddressesView);
			}
		}


		/// <summary>
		/// gets all the addresses that are linked to patients and matches them to the target database
		/// </summary>
		private void GetPatientAddress()
		{
			string strSQL = string.Empty;
			DataTable targetAddresses = null;
			DataTable sourceAddresses = null;

			// get all the addresses that are linked to a patient and get its GUID from the import table
			strSQL  = "SELECT AddressDetails.*, PatientDetails_Import.ImportGUID AS PatientImportGUID, AddressDetails_Import.ImportGUID AS AddressGUID ";
			strSQL += "FROM ((AddressDetails INNER JOIN PatientDetails ON AddressDetails.PatientID = PatientDetails.PatientID) ";
			strSQL += "LEFT JOIN PatientDetails_Import ON PatientDetails.PatientID = PatientDetails_Import.SourceID) ";
			strSQL += "LEFT JOIN AddressDetails_Import ON AddressDetails.AddressID = AddressDetails_Import.SourceID ";

			sourceAddresses = obdaSource.QueryDT(strSQL, true);
			if (sourceAddresses != null && sourceAddresses.Rows.Count > 0)
			{
				DataView sourceAddressesView = new DataView(sourceAddresses);
				// Find in UpdatePatientAddresses searches on this key.
				sourceAddressesView.Sort = "PatientImportGUID";

				strSQL = "SELECT PatientGUID AS PatientImportGUID, PatientID, AddressID FROM PatientDetails";

				// get all the patient addresses
				targetAddresses = obdaTarget.QueryDT(strSQL, true);
				DataView targetAddressesView = new DataView(targetAddresses);
				targetAddressesView.Sort = "PatientImportGUID";

				this.UpdatePatientAddresses(sourceAddressesView, targetAddressesView);
				this.UpdateSourceAddresses(sourceAddressesView);
			}
		}


		/// <summary>
		/// updates the addressid & adds the the address to the company
		/// if the address in the address_import table does not exist in the new database, it is added
		/// </summary>
		private void UpdateCompanyAddresses(DataView sourceAddressesView, DataView targetAddressesView)
		{
			// Starts at 1 so the first progress event reports 1 of N, not 0 of N.
			int rowsDone = 1;
			// get the insert address command
			SqlCommand insertAddressDetailsCmd = InsertAddressDetailsCmd();

			SqlCommand updateCompanyAddressIdCmd = UpdateCompanyAddressIdCmd();

			foreach (DataRowView targetAddresses in targetAddressesView)
			{
				if (this.cancelImport)
					break;
				
				// The total is the table's row count, not the view's. The two are equal only while
				// no RowFilter is set.
				this.RaiseProgressEvent("Company addresses", rowsDone, targetAddressesView.Table.Rows.Count);
				rowsDone++;
				
				int TargetAddressID = Tools.DBUtilities.ConvertToInt(targetAddresses["AddressID"]);

				// ConvertToInt is read before the null check, so its result for DBNull must not
				// throw. A negative id, as well as null, means the company has no address.
				if (targetAddresses["AddressID"] == null || targetAddresses["AddressID"] is DBNull || TargetAddressID < 0)
				{
					// no address or id is -1 so we need to import the address details
					Guid CompanyGUID = Tools.DBUtilities.ConvertToGUID(targetAddresses["CompanyImportGUID"]);
					// "N" gives 32 hex digits with no dashes, e.g. "0f8e...". This only matches if
					// the source import table stores GUIDs in that same format.
					int SourceAddressRow = sourceAddressesView.Find(CompanyGUID.ToString("N"));

					if (SourceAddressRow >= 0)
					{
						// does exist
						DataRowView SourceAddress = sourceAddressesView[SourceAddressRow];

						// update the address
						TargetAddressID = this.UpdateAddressDetails(SourceAddress, insertAddressDetailsCmd, AddressTypeEnum.Company);

						// UpdateAddressDetails returns -1 when the insert fails; in that case the
						// company row is left without an address.
						if (TargetAddressID >= 0)
						{
							// now update the company with the address
							updateCompanyAddressIdCmd.Parameters["@AddressID"].Value = TargetAddressID;
							// The commands are built once and reused for every row; only the
							// parameter values change between calls.
							updateCompanyAddressIdCmd.Parameters["@CompanyID"].Value = targetAddresses["CompanyID"];
                            this.obdaTarget.ExecuteNonQuery(updateCompanyAddressIdCmd);
						}
					}
				}
			}
		}
		
		private void UpdateGroupAddresses(DataView sourceAddressesView, DataView targetAddressesView)
		{
			int rowsDone = 1;
			// get the insert address command
			SqlCommand insertAddressDetailsCmd = InsertAddressDetailsCmd();

			SqlCommand updateGroupAddressIdCmd = UpdateGroupAddressIdCmd();

			foreach (DataRowView targetAddresses in targetAddressesView)
			{
				this.RaiseProgressEvent("Group addresses", rowsDone, targetAddressesView.Table.Rows.Count);
				rowsDone++;

				int TargetAddressID = Tools.DBUtilities.ConvertToInt(targetAddresses["AddressID"]);

				if (targetAddresses["AddressID"] == null || targetAddresses["AddressID"] is DBNull || TargetAddressID < 0)
				{
					// no address or id is -1 so we need to import the address details
					object[] FindString = new object[2];
					Guid CompanyGUID = Tools.DBUtilities.ConvertToGUID(targetAddresses["CompanyGUID"]);
					FindString[0] = CompanyGUID.ToString("N");
					// This matches the target GroupName against the source GroupIdentifier sort
					// key, so the two values must be equal for a row to be found.
					FindString[1] = Tools.DBUtilities.ConvertToString(targetAddresses["GroupName"]);

					int SourceAddressRow = sourceAddressesView.Find(FindString);

					if (SourceAddressRow >= 0)
					{
						// does exist
						DataRowView SourceAddress = sourceAddressesView[SourceAddressRow];

						// update the address
						TargetAddressID = this.UpdateAddressDetails(SourceAddress, insertAddressDetailsCmd, AddressTypeEnum.Group);

						if (TargetAddressID >= 0)
						{
							// now update the group with the address
							updateGroupAddressIdCmd.Parameters["@AddressID"].Value = TargetAddressID;
							updateGroupAddressIdCmd.Parameters["@GroupID"].Value = targetAddresses["GroupID"];
							this.obdaTarget.ExecuteNonQuery(updateGroupAddressIdCmd);
						}
					}
				}
			}
		}

		/// <summary>
		/// updates the addressid & adds the the address to the patient
		/// if the address in the address_import table does not exist in the new database, it is added
		/// </summary>
		private void UpdatePatientAddresses(DataView sourceAddressesView, DataView targetAddressesView)
		{
			int rowsDone = 1;
			// get the insert address command
			SqlCommand insertAddressDetailsCmd = InsertAddressDetailsCmd();

			SqlCommand updatePatientAddressIdCmd = UpdatePatientAddressIdCmd();

			foreach (DataRowView targetAddresses in targetAddressesView)
			{
				this.RaiseProgressEvent("Patient addresses", rowsDone, targetAddressesView.Table.Rows.Count);
				rowsDone++;
				
				int TargetAddressID = Tools.DBUtilities.ConvertToInt(targetAddresses["AddressID"]);

				// Same rule as for companies: a null or negative AddressID means an address has to
				// be imported.
				if (targetAddresses["AddressID"] == null || targetAddresses["AddressID"] is DBNull || TargetAddressID < 0)
				{
					// no address or id is -1 so we need to import the address details
					Guid PatiendGUID = Tools.DBUtilities.ConvertToGUID(targetAddresses["PatientImportGUID"]);
					// Same "N" format rule as for companies: the source PatientImportGUID must be
					// 32 hex digits with no dashes.
					int SourceAddressRow = sourceAddressesView.Find(PatiendGUID.ToString("N"));

					if (SourceAddressRow >= 0)
					{
						// does exist
						DataRowView SourceAddress = sourceAddressesView[SourceAddressRow];

						// update the address
						TargetAddressID = this.UpdateAddressDetails(SourceAddress, insertAddressDetailsCmd, AddressTypeEnum.Patient);

						if (TargetAddressID >= 0)
						{
							// now update the patient with the address
							updatePatientAddressIdCmd.Parameters["@AddressID"].Value = TargetAddressID;
							updatePatientAddressIdCmd.Parameters["@PatientID"].Value = targetAddresses["PatientID"];
                            this.obdaTarget.ExecuteNonQuery(updatePatientAddressIdCmd);
						}
					}
				}
			}
		}


		/// <summary>
        /// Updates the PatientDetails table with the address id of the
		/// newly added or existing address id
		/// </summary>
		/// <returns>Update patient address ID SqlCommand</returns>
		static private SqlCommand UpdatePatientAddressIdCmd()
		{
			string strSQL = string.Empty;
			SqlCommand cmd = new SqlCommand();

            strSQL += "Update PatientDetails set ";
			strSQL += "AddressID=@AddressID ";
            strSQL += "where PatientID = @PatientID";

			cmd.CommandType = CommandType.Text;
			cmd.CommandText = strSQL;
			cmd.Parameters.Add("@AddressID",		SqlDbType.Int);
			cmd.Parameters.Add("@PatientID",		SqlDbType.Int);

			return cmd;
		}
		
		/// <summary>
		/// Adds a details to the AddressDetails table
		/// </summary>
		/// <returns>"Address" SqlCommand</returns>
		static private SqlCommand InsertAddressDetailsCmd()
		{
			string strSQL = string.Empty;
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;

			strSQL += "insert into AddressDetails ";
			strSQL += "(";
			strSQL += "Address, ";
			strSQL += "Email, ";
			strSQL += "City, ";
			strSQL += "StateCounty, ";
			strSQL += "Fax, ";
			strSQL += "Phone, ";
			strSQL += "PostCode, ";
			strSQL += "Mobile, ";
			strSQL += "AddressGUID, ";
			strSQL += "ImportID, ";
			strSQL += "Country, ";
			strSQL += "ContactName, ";
			strSQL += "AddressType, ";
			strSQL += "ImportGUID";
			strSQL += ")";
			strSQL += "values (";
			strSQL += "@Address, ";
			strSQL += "@Email, ";
			strSQL += "@City, ";
			strSQL += "@StateCounty, ";
			strSQL += "@Fax, ";
			strSQL += "@Phone, ";
			strSQL += "@PostCode, ";
			strSQL += "@Mobile, ";
			strSQL += "@AddressGUID, ";
			strSQL += "@ImportID, ";
			strSQL += "@Country, ";
			strSQL += "@ContactName, ";
			strSQL += "@AddressType, ";
			strSQL += "@ImportGUID";
			strSQL += ")";

			cmd.Parameters.Add("@Address",			SqlDbType.NVarChar, 155);
			cmd.Parameters.Add("@Email",			SqlDbType.NVarChar, 60);
			cmd.Parameters.Add("@City",				SqlDbType.NVarChar, 50);
			cmd.Parameters.Add("@StateCounty",		SqlDbType.NVarChar, 50);
			cmd.Parameters.Add("@Fax",				SqlDbType.NVarChar, 50);
			cmd.Parameters.Add("@Phone",			SqlDbType.NVarChar, 50);
			cmd.Parameters.Add("@PostCode",			SqlDbType.NVarChar, 15);
			cmd.Parameters.Add("@Mobile",			SqlDbType.NVarChar, 50);
			cmd.Parameters.Add("@AddressGUID",		SqlDbType.UniqueIdentifier);
			cmd.Parameters.Add("@ImportID",			SqlDbType.Int);
			cmd.Parameters.Add("@Country",			SqlDbType.NVarChar, 50);
			cmd.Parameters.Add("@ContactName",		SqlDbType.NVarChar, 255);
			cmd.Parameters.Add("@AddressType",		SqlDbType.Int);
			cmd.Parameters.Add("@ImportGUID",		SqlDbType.UniqueIdentifier);

			cmd.CommandText = strSQL;

			return cmd;
		}

		
		/// <summary>
        /// Updates the CompanyDetails table with the address id of the
		/// newly added or existing address id
		/// </summary>
		/// <returns>Update company address ID SqlCommand</returns>
		static private SqlCommand UpdateCompanyAddressIdCmd()
		{
			string strSQL = string.Empty;
			SqlCommand cmd = new SqlCommand();

            strSQL += "Update CompanyDetails set ";
			strSQL += "AddressID=@AddressID ";
			strSQL += "where CompanyID = @CompanyID";

			cmd.CommandType = CommandType.Text;
			cmd.CommandText = strSQL;
			cmd.Parameters.Add("@AddressID",		SqlDbType.Int);
			cmd.Parameters.Add("@CompanyID",		SqlDbType.Int);

			return cmd;
		}



		/// <summary>
		/// Adds the address to the target database
		/// </summary>
		/// <param name="sourceAddress">the address details from the source database</param>
		/// <param name="cmd">the sql cmd to execute </param>
		/// <param name="addressType">the destination type of the address, company, group etc..</param>
		/// <returns>the new address ID (if any), -1 if failed</returns>
		private int UpdateAddressDetails(DataRowView sourceAddress, SqlCommand cmd, AddressTypeEnum addressType)
		{
			// One GUID is used as both ImportGUID and AddressGUID. It is also the key used to read
			// back the new AddressID.
			Guid newGuid = Guid.NewGuid();
			int newAddressID = -1;
				
			cmd.Parameters["@Address"].Value		= Tools.DBUtilities.ConvertToString(sourceAddress["Address"]);
			cmd.Parameters["@Email"].Value			= Tools.DBUtilities.ConvertToString(sourceAddress["Email"]);
			cmd.Parameters["@City"].Value			= Tools.DBUtilities.ConvertToString(sourceAddress["City"]);
			cmd.Parameters["@StateCounty"].Value	= Tools.DBUtilities.ConvertToString(sourceAddress["StateCounty"]);
			cmd.Parameters["@Fax"].Value			= Tools.DBUtilities.ConvertToString(sourceAddress["Fax"]);
			cmd.Parameters["@Phone"].Value			= Tools.DBUtilities.ConvertToString(sourceAddress["Phone"]);
			cmd.Parameters["@PostCode"].Value		= Tools.DBUtilities.ConvertToString(sourceAddress["PostCode"]);
			cmd.Parameters["@Mobile"].Value			= Tools.DBUtilities.ConvertToString(sourceAddress["Mobile"]);
			// Every address inserted here gets -1 as its ImportID.
			cmd.Parameters["@ImportID"].Value       = -1;

			// Only the company source query selects CountryID; group and patient addresses are
			// stored with an empty Country.
			if (sourceAddress.Row.Table.Columns.Contains("CountryID"))
				cmd.Parameters["@Country"].Value	= Tools.DBUtilities.ConvertCountryIDs(sourceAddress["CountryID"]);
			else
				cmd.Parameters["@Country"].Value	= string.Empty;

			cmd.Parameters["@ContactName"].Value	= string.Empty;
			cmd.Parameters["@AddressType"].Value	= (int)addressType;
			cmd.Parameters["@ImportGUID"].Value		= newGuid;
			cmd.Parameters["@AddressGUID"].Value    = newGuid;

			// Writing AddressGUID into the source view row sets its RowState to Modified. That is
			// how UpdateSourceAddresses picks the row up. It happens before the insert runs, so
			// the row is still marked if the insert fails.
			sourceAddress["AddressGUID"] = newGuid.ToString("N");

			// update the database
            if (this.obdaTarget.ExecuteNonQuery(cmd) > 0)
			{
				// get the imported address ID
                SqlCommand addressIDCmd = new SqlCommand();
				addressIDCmd.CommandType = CommandType.Text;
				// LIKE against a uniqueidentifier parameter compares by converting both sides. The
				// query relies on newGuid being unique, so at most one row matches.
				addressIDCmd.CommandText = "SELECT AddressID FROM AddressDetails WHERE AddressGUID LIKE @ImportGUID";
				SqlParameter importGuidParam = addressIDCmd.Parameters.Add("@ImportGUID", SqlDbType.UniqueIdentifier);
				importGuidParam.Value = newGuid;

                // If the insert affected no rows, the method returns -1.
                newAddressID = this.obdaTarget.ExecuteScalar(addressIDCmd);
			}
		
			return newAddressID;
		}


		private void UpdateSourceAddresses(DataView sourceAddressesView)
		{
            DataTable checkDataTable;

			foreach (DataRowView sourceAddress in sourceAddressesView)
			{
				// Only rows that got a new AddressGUID during this run are written back. Rows the
				// query returned unchanged have RowState Unchanged.
				if (sourceAddress.Row.RowState == DataRowState.Added || sourceAddress.Row.RowState == DataRowState.Modified)
				{
                    // First looks for an existing import row, then updates it if found, otherwise
                    // inserts one. The values are placed straight into the SQL text; only quotes
                    // in the GUID are doubled.
                    checkDataTable = this.obdaSource.QueryDT("SELECT * FROM [AddressDetails_Import] WHERE sourceID=" + sourceAddress["addressID"], false);
                    if (checkDataTable != null && checkDataTable.Rows.Count > 0)
                    {
                        this.obdaSource.ExecuteNonQuery("UPDATE [AddressDetails_Import] SET ImportGUID='" + sourceAddress["addressGUID"].ToString().Replace("'", "''") + "' WHERE sourceID=" + sourceAddress["addressID"]);
                    }
                    else
                    {
                        this.obdaSource.ExecuteNonQuery("INSERT INTO [AddressDetails_Import] (sourceID, ImportGUID) VALUES (" + sourceAddress["addressID"] + ", '" + sourceAddress["addressGUID"].ToString().Replace("'", "''") + "')");
                    }
				}
			}
		}

		
		/// <summary>
        /// Updates the GroupDetails table with the newly added AddressID
		/// </summary>
		static private SqlCommand UpdateGroupAddressIdCmd()
		{
			string strSQL = string.Empty;
			SqlCommand cmd = new SqlCommand();

            strSQL += "Update GroupDetails set ";
			strSQL += "AddressID=@AddressID ";
			strSQL += "where GroupID = @GroupID";

			cmd.CommandType = CommandType.Text;
			cmd.CommandText = strSQL;
			cmd.Parameters.Add("@AddressID",	SqlDbType.Int);
			cmd.Parameters.Add("@GroupID",		SqlDbType.Int);

			return cmd;
		}


		
		private void RaiseProgressEvent(string what, int rowsDone, int rowsTodo)
		{
			// Progress events are raised only when a handler is attached.
			if (this.ImportProgress != null)
			{
				ImportProgressEventArgs eventItem;
				eventItem = new ImportProgressEventArgs(what, rowsDone, rowsTodo);
				this.ImportProgress(this, eventItem);
			}
		}
    }
}

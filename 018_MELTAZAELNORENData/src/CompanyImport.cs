/*
 * Copies company records from the source database into the target's CompanyDetails table. When job
 * types are set, only companies that have jobs of those types are copied. StartImport reads the
 * source rows and maps the target's home company to its source counterpart through the customer
 * number. It then walks the source rows and adds to an in-memory copy of the target table each
 * company whose GUID the target lacks, skipping the home company and rows without a customer
 * number, and saves the added rows with one adapter Update. The source database is also written
 * to: a company without a GUID gets a new one, and the source home company takes the target's
 * GUID.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Data.OleDb;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data
{
	// CompanyImport Klasse
	// Verfeinert die Import-Funktionalitaet fuer Firmendaten
	// V1.8.1.pre5: [40064 + 40060] neuer Import.
	//
	internal class CompanyImport
	{
		/// <summary>
		/// Handlers for the per-row progress events; DBUpdate's forwarding handler writes its own
		/// cancel flag back through CancelImport at each event, so a cancel request reaches the
		/// loop between rows.
		/// </summary>
		private OnImportProgress	importProgress;
		private IOBDataAdapter		obdaTarget;
		private IOBDataAdapter		obdaSource;
		private ArrayList			jobTypes;
		/// <summary>
		/// Target-side CompanyID of the home company, -1 from the constructor until set;
		/// FindHomeCompany looks this ID up in the target database, not in the source.
		/// </summary>
		private int					homeCompanyID;
        /// <summary>
        /// Checked at the top of each iteration in UpdateServerCompanyDetails; setting it stops
        /// further rows, but rows already added are still saved by the Update call in StartImport.
        /// </summary>
        private bool                cancelImport;

		public event OnImportProgress ImportProgress
		{
			add
			{
				importProgress += value;
			}
			remove
			{
				importProgress -= value;
			}
		}

		/// <summary>
		/// Ctor:
		/// </summary>
        public CompanyImport()
        {
            homeCompanyID = -1;
        }

		#region Public Properties

		/// <summary>
		/// Property Setzt und liesst die HomeCompanyID in der Datenbank.
		/// </summary>
		public int HomeCompanyID
		{
			get
			{
				return homeCompanyID;
			}
			set
			{
				homeCompanyID = value;
			}
		}

		/// <summary>
		/// Property liesst das CancelImport-Flag 
		/// </summary>
		public bool CancelImport
		{
			get
			{
				return cancelImport;
			}
			set
			{
				cancelImport = value;
			}
		}

		/// <summary>
		/// Property liesst die JobTypes-ArrayList 
		/// </summary>
		public ArrayList JobTypes
		{
			get
			{
				return jobTypes;
			}
			set
			{
				jobTypes = value;
			}
		}

		/// <summary>
		/// Property liesst ObdaTarget 
		/// </summary>
		public IOBDataAdapter ObdaTarget
		{
			get
			{
				return obdaTarget;
			}
			set
			{
				obdaTarget = value;
			}
		}

		/// <summary>
		/// Property liesst ObdaSource 
		/// </summary>
		public IOBDataAdapter ObdaSource
		{
			get
			{
				return obdaSource;
			}
			set
			{
				obdaSource = value;
			}
		}
		#endregion

		#region Public Methods

        /// <summary>
        /// Methode zur Durchfuehrung des Update
        /// </summary>
        public void StartImport()
        {
            // The source query is the OleDbCommand from BuildSourceSelectCmd; a null result skips
            // the whole import, including the target update.
            DataTable sourceTable = obdaSource.QueryDT(BuildSourceSelectCmd(), true);

            if (sourceTable != null)
            {
                // Resolved before the loop because the returned source CompanyID is the row the
                // loop must skip; this call can also rewrite that company's GUID in the source.
                int sourceHomeCompanyID = FindHomeCompany(homeCompanyID);

                sourceTable.TableName = "SourceCompanyDetails";
                DataView sourceTableView = new DataView(sourceTable);
                // The source view's order only decides the order in which rows are visited and
                // reported; existence lookups go through the target view.
                sourceTableView.Sort = "CompanyGUID";

                string targetSelect = "select * from CompanyDetails order by CompanyID";

                // The whole target table is loaded so new rows can be appended in memory and then
                // saved by the same adapter Update.
                DataTable targetTable = obdaTarget.QueryDT(targetSelect, true);

                targetTable.TableName = "TargetCompanyDetails";
                DataView targetTableView = new DataView(targetTable);
                // Because this view sorts by CompanyGUID, rows added to its table during the loop
                // enter its index too, so a GUID that appears twice in the source is added only
                // once.
                targetTableView.Sort = "CompanyGUID";

                UpdateServerCompanyDetails(sourceTableView, targetTableView, sourceHomeCompanyID);

                // Rows added in the loop are in the Added state and go through InsertCmd;
                // UpdateCmd is passed for rows the adapter reports as modified.
                obdaTarget.Update(targetTable, null, UpdateCmd(), InsertCmd());
            }
        }
		#endregion

		#region Import-Functions

        // Suche Company mit CustomerNumber in Source.  Gibt es die Company,
        // so wird ihre ID zurueckgeliefert.  Ansonsten wird -1 zurueckgeliefert.
        // V1.8.1.p5: [40064] neue Methode zum Ermitteln der Home-Company
        private int FindHomeCompany(int homeCompanyID)
        {
            // Reads the target home company's CustomerNumber and CompanyGUID, then finds the
            // source CompanyID with that customer number. Returns -1 when the target row or its
            // customer number is missing; otherwise it returns the scalar result from the source,
            // where only a value of 0 or more counts as a match. Example: target company 5 with
            // customer number K100 and source company 12 with K100 gives 12.
            int retVal = -1;

            string srcCmdString = "SELECT CustomerNumber, CompanyGUID FROM CompanyDetails WHERE CompanyID=";
            // Invariant culture keeps the ID as plain digits in the SQL text.
            srcCmdString += homeCompanyID.ToString(CultureInfo.InvariantCulture);

            DataTable srcTable = obdaTarget.QueryDT(srcCmdString, true);
            if (srcTable != null && srcTable.Rows.Count > 0)
            {
                // The as-cast gives null for DBNull or a non-string value, which the next check
                // treats like an empty number.
                string custNumber = srcTable.Rows[0]["CustomerNumber"] as string;

                if (custNumber != null && custNumber.Length > 0)
                {
                    // Im Target-Bereich steht die gesuchte Company:
                    // Ermitteln ihrer ID in der Source-Database:
                    string tgtCmdString = "SELECT CompanyID FROM CompanyDetails WHERE CustomerNumber LIKE '" + custNumber.Replace("'", "''") + "'";
                    // LIKE compares by pattern, so % or _ inside a customer number act as
                    // wildcards; single quotes are doubled to keep the literal intact.
                    retVal = obdaSource.ExecuteScalarSQL(tgtCmdString);

                    if (retVal >= 0)    // Der Customer existiert, mditglerweile auch im Sender
                    {
                        // Pruefung, ob auf der Datenbank die GUID sauber ist.  Denn nur so
                        // ist sicher, dass es nur eine Company mit dieser GUID gibt!
                        Guid targetCGUID = DBUtilities.ConvertToGUID(srcTable.Rows[0]["CompanyGUID"]);
                        // Copies the target's GUID onto the matched source company so both
                        // databases name it by the same GUID; an empty target GUID leaves the
                        // source row unchanged.
                        if (targetCGUID != Guid.Empty)
                        {
                            string guidUpdate = "UPDATE CompanyDetails ";
                            guidUpdate += "SET CompanyGUID='" + targetCGUID.ToString("N") + "' ";
                            guidUpdate += "WHERE CompanyID=" + retVal.ToString(CultureInfo.InvariantCulture) + ";";

                            obdaSource.ExecuteNonQuery(guidUpdate);
                        }
                    }
                }
            }
            return retVal;
        }

        #endregion

        #region Private Helpers

		// Einfacher SelectCommand:
        // Selektiert nach JobType:
		private OleDbCommand BuildSourceSelectCmd()
		{
			// Without job types the command selects every source company.
			OleDbCommand retVal = new OleDbCommand();
			retVal.CommandText = "SELECT * FROM CompanyDetails";
			retVal.CommandType = CommandType.Text;

			if (jobTypes != null && jobTypes.Count > 0)
			{
				// With job types, companies are reached through their group, patient and job-index
				// rows; DISTINCTROW returns each CompanyDetails record once even when it has
				// several matching jobs.
				string expression = "SELECT DISTINCTROW CompanyDetails.* ";
                expression += "FROM (CompanyDetails INNER JOIN GroupDetails ON CompanyDetails.CompanyID = GroupDetails.CompanyID) ";
                expression += "INNER JOIN (PatientDetails INNER JOIN JobIndex ON PatientDetails.PatientID = JobIndex.PatientID) ";
                expression += "ON GroupDetails.GroupID = PatientDetails.GroupID ";

				// Conditions are joined with Or; job types A and B give WHERE
				// (JobIndex.JobType)='A' Or (JobIndex.JobType)='B'. Each entry's ToString is used
				// with single quotes doubled.
				for (int i = 0; i < jobTypes.Count; i++)
				{
					if (i == 0)
					{
                        expression += "WHERE (JobIndex.JobType)='" + jobTypes[i].ToString().Replace("'", "''") + "'";
					}
					else
					{
                        expression += " Or (JobIndex.JobType)='" + jobTypes[i].ToString().Replace("'", "''") + "'";
					}
				}
				retVal.CommandText = expression;
			}
			return retVal;
		}

		// Ergaenzen fehlender ImportGUIDs in der DataTable am Sender:
		private static void AddCompanyImporgGUIDs(DataTable sourceTable)
		{
			// Gives every row whose ImportGUID converts to Guid.Empty a fresh GUID, stored as a
			// 32-digit "N" string in the in-memory table only.
			foreach (DataRow row in sourceTable.Rows)
			{
				Guid g = DBUtilities.ConvertToGUID(row["ImportGUID"]);
				if (g == Guid.Empty)
				{
					g = Guid.NewGuid();
					row["ImportGUID"] = g.ToString("N");
				}
			}
		}

        // V1.8.1.pre5:  Neue Methode zum Transferieren der CompanyDetails 
        private void UpdateServerCompanyDetails(DataView sourceTable, DataView targetTable, int sourceHomeCompanyID)
        {
            // The counter starts at 1 and the total is the source table's full row count, skipped
            // rows included: with 40 rows the events report 1 of 40, 2 of 40 and so on.
            int counter = 1;
            foreach (DataRowView sourceRow in sourceTable)
            {
                // Read before this row's progress event is raised; a handler that sets the flag
                // during that event stops the loop at the next row.
                if (cancelImport)
                {
                    break;
                }
                RaiseProgressEvent("Companies", counter, sourceTable.Table.Rows.Count);
                counter++;

                // Rows without a customer number are never copied.
                if (sourceRow["CustomerNumber"] != System.DBNull.Value)
                {
                    // V1.8.1.pre5: [40064]
                    int companyID = DBUtilities.ConvertToInt(sourceRow["CompanyID"]);
                    // The source counterpart of the home company is skipped because the target
                    // already holds that company.
                    if (companyID != sourceHomeCompanyID)
                    {
                        // Die Company darf NICHT die Home-Company sein:
                        Guid companyGUID = GetGUID(sourceRow["CompanyGUID"], companyID);

                        // A GUID freshly created by GetGUID cannot be in the target, so such rows
                        // are always added.
                        if (!CompanyExists(companyGUID, targetTable))
                        {
                            DataRow newRow = targetTable.Table.NewRow();

                            newRow["CompanyName"] = DBUtilities.ConvertToString(sourceRow["CompanyName"]);
                            // CountryID passes through DBUtilities.ConvertCountryIDs; the commands
                            // declare it as NVarChar(3).
                            newRow["CountryID"] = DBUtilities.ConvertCountryIDs(DBUtilities.ConvertToString(sourceRow["CountryID"]));
                            newRow["CustomerNumber"] = DBUtilities.ConvertToString(sourceRow["CustomerNumber"]);
                            newRow["BusinessUnitID"] = DBUtilities.ConvertToString(sourceRow["BusinessUnitID"]);
                            newRow["Notes"] = DBUtilities.ConvertToString(sourceRow["Notes"]);
                            // The shared GUID is how later steps such as GroupImport find this
                            // company in the target; ImportID keeps the source CompanyID.
                            newRow["CompanyGUID"] = companyGUID;
                            newRow["ImportID"] = companyID;

                            // Added to the table behind the target view, so the view's index sees
                            // it at once and the final Update inserts it.
                            targetTable.Table.Rows.Add(newRow);
                        }
                    }
                }
            }
        }

        // Ermitteln der GUID einer Company.  Bei einem ELNOREN Client >= V9 ist die
        // GUID bereits gefuellt.  Bei aelteren Clients bzw. in Verbindung mit V8
        // ist die GUID nicht gefuellt, in dem Fall wird eine NEUE GUID angelegt!
        // Ausserdem wird die Source-Datenbank angepasst.
        private Guid GetGUID(object obj, int companyID)
        {
            // Returns the source row's GUID when it converts to a non-empty value. Otherwise it
            // creates a GUID and stores it on the source CompanyDetails row with that ID, so the
            // next import reads the same GUID and matches the target row made now.
            string updSQL = string.Empty;
            Guid retVal = DBUtilities.ConvertToGUID(obj);
            if (retVal == Guid.Empty)
            {
                retVal = Guid.NewGuid();
                updSQL += "UPDATE CompanyDetails ";
                updSQL += "SET CompanyGUID='" + retVal.ToString("N") + "' ";
                updSQL += "WHERE CompanyID=" + companyID.ToString(CultureInfo.InvariantCulture) + ";";

                obdaSource.ExecuteNonQuery(updSQL);
            }
            return retVal;
        }

        // Pruefung der Existenz einer Company, bestimmt durch ihre GUID.
        // V1.8.1.pre5: [40064] GUID auch im Source-Bereich eindeutig!
        private static bool CompanyExists(Guid companyGUID, DataView targetTable)
        {
            // DataView.Find searches the single sort key CompanyGUID and returns the row index, or
            // -1 when absent.
            bool companyFound = true;

			// V1.8.1.pre5: [40064] inkl. Source-GUID-Test
			int rowIndex = targetTable.Find(companyGUID);

            if (rowIndex < 0)
            {
                companyFound = false;
            }
            return companyFound;
        }

        #endregion

		#region Update-Functions

        // UpdateCommand fuer CompanyDetails:
        private static SqlCommand UpdateCmd()
        {
            // The update is keyed by CompanyID; each parameter takes its value from the same-named
            // column of the row being saved, and @CompanyID carries the row's existing target ID.
            string updSQL = string.Empty;
            SqlCommand retVal = new SqlCommand();

            // 49777: Import now updates the CompanyID instead of just appending new data.
            updSQL += "UPDATE CompanyDetails SET ";
            updSQL += "CompanyName=@CompanyName, ";
            updSQL += "CountryID=@CountryID, ";
            updSQL += "CustomerNumber=@CustomerNumber, ";
            updSQL += "BusinessUnitID=@BusinessUnitID, ";
            updSQL += "Notes=@Notes, ";
            updSQL += "CompanyGUID=@CompanyGUID, ";
            updSQL += "ImportID=@ImportID, ";
            updSQL += "ImportGUID=@ImportGUID ";
            updSQL += "WHERE CompanyID=@CompanyID";

            retVal.CommandText = updSQL;
            retVal.CommandType = CommandType.Text;

            retVal.Parameters.Add("@CompanyName", SqlDbType.NVarChar, 255, "CompanyName");
            retVal.Parameters.Add("@CountryID", SqlDbType.NVarChar, 3, "CountryID");
            retVal.Parameters.Add("@CustomerNumber", SqlDbType.NVarChar, 10, "CustomerNumber");
            retVal.Parameters.Add("@BusinessUnitID", SqlDbType.NVarChar, 20, "BusinessUnitID");
            retVal.Parameters.Add("@Notes", SqlDbType.NVarChar, 500, "Notes");
            retVal.Parameters.Add("@CompanyGUID", SqlDbType.UniqueIdentifier, 16, "CompanyGUID");
            retVal.Parameters.Add("@ImportID", SqlDbType.Int, 4, "ImportID");
            retVal.Parameters.Add("@ImportGUID", SqlDbType.UniqueIdentifier, 16, "ImportGUID");

            retVal.Parameters.Add("@CompanyID", SqlDbType.Int, 4, "CompanyID");

            return retVal;
        }

        // InsertCommand fuer CompanyDetails:
        private static SqlCommand InsertCmd()
        {
            // The column list omits CompanyID, so the target database supplies it for each
            // inserted company.
            string updSQL = string.Empty;
            SqlCommand retVal = new SqlCommand();

            updSQL += "INSERT INTO CompanyDetails (";
            updSQL += "CompanyName, ";
            updSQL += "CountryID, ";
            updSQL += "CustomerNumber, ";
            updSQL += "BusinessUnitID, ";
            updSQL += "Notes, ";
            updSQL += "CompanyGUID, ";
            updSQL += "ImportGUID, ";
            updSQL += "ImportID ) ";

            updSQL += "VALUES (@CompanyName, @CountryID, @CustomerNumber, ";
            updSQL += "@BusinessUnitID, @Notes, @CompanyGUID, @ImportGUID, @ImportID)";

            retVal.CommandText = updSQL;
            retVal.CommandType = CommandType.Text;

            // SqlClient binds these parameters by name, so their order need not match the VALUES
            // list.
            retVal.Parameters.Add("@CompanyName", SqlDbType.NVarChar, 255, "CompanyName");
            retVal.Parameters.Add("@CountryID", SqlDbType.NVarChar, 3, "CountryID");
            retVal.Parameters.Add("@CustomerNumber", SqlDbType.NVarChar, 10, "CustomerNumber");
            retVal.Parameters.Add("@BusinessUnitID", SqlDbType.NVarChar, 20, "BusinessUnitID");
            retVal.Parameters.Add("@Notes", SqlDbType.NVarChar, 500, "Notes");
            retVal.Parameters.Add("@CompanyGUID", SqlDbType.UniqueIdentifier, 16, "CompanyGUID");
            retVal.Parameters.Add("@ImportGUID", SqlDbType.UniqueIdentifier, 16, "ImportGUID");
            retVal.Parameters.Add("@ImportID", SqlDbType.Int, 4, "ImportID");

            return retVal;
        }

		/// <summary>
		/// Sends progress with this importer as sender, which DBUpdate relies on to push its cancel
		/// flag back; nothing happens when there is no handler.
		/// </summary>
		private void RaiseProgressEvent(string what, int rowsDone, int rowsTodo)
		{
			if (importProgress != null)
			{
				ImportProgressEventArgs e = new ImportProgressEventArgs(what, rowsDone, rowsTodo);
				importProgress(this, e);
			}
		}

		#endregion
	}
}

/*
 * Copies addresses from a source database into a target database and links each new address row to
 * its company, group or patient. StartImport runs three phases in a fixed order: companies, then
 * groups, then patients. Each phase reads the source addresses and the target owner rows and sorts
 * both into DataViews. It then walks the target view, skips owners that already have an AddressID,
 * finds the matching source row by its key, inserts that row through UpdateAddressDetails and
 * writes the returned ID back with an owner-specific UPDATE. Progress goes out through
 * ImportProgress, and the shared CancelImport flag is checked between phases and before every row.
 */
using System;
using System.Data;
using System.Collections;
using MELTAZA.ELNOREN.DataLayer;
using System.Data.SqlClient;

namespace MELTAZA.ELNOREN.Data
{
    public class AddressImport
    {
        /// <summary>
        /// Backing delegate for ImportProgress; it is null while nobody is subscribed, which
        /// RaiseProgressEvent checks before calling it.
        /// </summary>
        private OnImportProgress m_import_event;
        /// <summary>
        /// Adapter for the database that receives the new AddressDetails rows and the owner
        /// AddressID updates; it must be set before StartImport.
        /// </summary>
        private IOBDataAdapter m_obdaTarget;
        /// <summary>
        /// Adapter for the database the addresses are read from; it must be set before StartImport,
        /// because every phase queries it first.
        /// </summary>
        private IOBDataAdapter m_obdaSource;
        private ArrayList m_jobTypes;
        /// <summary>
        /// Cancellation flag read by StartImport and by the three Update*Addresses loops. Nothing
        /// in this class resets it, so once it is true it stays true for later StartImport calls
        /// until the caller sets it back to false.
        /// </summary>
        private bool m_cancelImport;

        /// <summary>
        /// Custom accessors keep subscribers in m_import_event, so RaiseProgressEvent can invoke
        /// the combined delegate directly.
        /// </summary>
        public event OnImportProgress ImportProgress
        {
            add { m_import_event += value; }
            remove { m_import_event -= value; }
        }

        public AddressImport()
        {
        }

        #region Properties

        /// <summary>
        /// Can be set from a progress handler during an import; the current row finishes, then the
        /// running loop breaks and later phases are skipped.
        /// </summary>
        public bool CancelImport
        {
            get { return m_cancelImport; }
            set { m_cancelImport = value; }
        }

        public ArrayList JobTypes
        {
            get { return m_jobTypes; }
            set { m_jobTypes = value; }
        }

        public IOBDataAdapter ObdaTarget
        {
            get { return m_obdaTarget; }
            set { m_obdaTarget = value; }
        }

        public IOBDataAdapter ObdaSource
        {
            get { return m_obdaSource; }
            set { m_obdaSource = value; }
        }

        #endregion

        /// <summary>
        /// Performs the import operation from an old database to a new one
        /// </summary>
        public void StartImport()
        {
            // Both table variables and both views are reused across the three phases; each phase
            // replaces them with fresh query results.
            DataTable companiesAddressesTable = null;
            
            DataTable sourceAddressesTable = null;
            string sQuery = string.Empty;


            #region ---- Update the Company addresses ----

            // RIGHT JOIN keeps every company even when it has no AddressDetails row; such a
            // company produces a row whose address columns are null.
            sQuery = "SELECT CompanyDetails.CompanyGUID, AddressDetails.* ";
            sQuery += "FROM AddressDetails RIGHT JOIN CompanyDetails ON AddressDetails.CompanyID = CompanyDetails.CompanyID";

            sourceAddressesTable = m_obdaSource.QueryDT(sQuery, true);
            DataView sourceAddressesDataView = new DataView(sourceAddressesTable);
            // DataView.Find only searches on the Sort columns, so this sort defines the lookup key
            // used in UpdateCompanyAddresses: the company GUID alone.
            sourceAddressesDataView.Sort = "CompanyGUID"; //crucial!!

            // Target side: one row per company, with AddressID null when the company has no linked
            // address, which the update loop treats as needing one.
            sQuery = "SELECT CompanyDetails.CompanyGUID, AddressDetails.AddressID, CompanyDetails.CompanyID ";
            sQuery += "FROM AddressDetails RIGHT OUTER JOIN ";
            sQuery += "CompanyDetails ON AddressDetails.AddressID = CompanyDetails.AddressID";

            companiesAddressesTable = m_obdaTarget.QueryDT(sQuery, true);
            DataView companyAddressesDataView = new DataView(companiesAddressesTable);
            companyAddressesDataView.Sort = "CompanyGUID"; //crucial!!

            // Runs to completion, or until cancelled, before the group phase starts; its results
            // go straight to the target database.
            UpdateCompanyAddresses(sourceAddressesDataView, companyAddressesDataView);
            #endregion

            #region Update Group addresses

            // Each later phase starts only if the import has not been cancelled so far.
            if (!m_cancelImport)
            {
                // Groups whose GroupIdentifier is 'default' are left out of the source, so a
                // target group with that name finds no match and keeps a null AddressID.
                sQuery = "SELECT GroupDetails.GroupID, GroupDetails.GroupIdentifier, CompanyDetails.CompanyGUID, AddressDetails.* ";
                sQuery += "FROM CompanyDetails RIGHT JOIN (AddressDetails RIGHT JOIN ";
                sQuery += "GroupDetails ON AddressDetails.GroupID = GroupDetails.GroupID) ON ";
                sQuery += "CompanyDetails.CompanyID = GroupDetails.CompanyID ";
                sQuery += "WHERE (((GroupDetails.GroupIdentifier)<>'default'))";


                sourceAddressesTable = m_obdaSource.QueryDT(sQuery, true);
                sourceAddressesTable.TableName = "SourceAddresses";

                sourceAddressesDataView = new DataView(sourceAddressesTable);
                // Two-column sort: Find in UpdateGroupAddresses must pass its key array in this
                // same order, company GUID first and group identifier second.
                sourceAddressesDataView.Sort = "CompanyGUID, GroupIdentifier";


                // The outer join to CompanyDetails also yields rows for companies with no groups;
                // their GroupID, GroupName and AddressID come back null.
                sQuery = "SELECT CompanyDetails.CompanyID, CompanyDetails.CompanyGUID, GroupDetails.GroupID, ";
                sQuery += "GroupDetails.GroupName, AddressDetails.AddressID ";
                sQuery += "FROM AddressDetails RIGHT OUTER JOIN ";
                sQuery += "GroupDetails ON AddressDetails.AddressID = GroupDetails.AddressID RIGHT OUTER JOIN ";
                sQuery += "CompanyDetails ON GroupDetails.CompanyID = CompanyDetails.CompanyID ";

                companiesAddressesTable = m_obdaTarget.QueryDT(sQuery, true);
                companiesAddressesTable.TableName = "TargetAddresses";

                companyAddressesDataView = new DataView(companiesAddressesTable);
                // Target GroupName is matched against source GroupIdentifier, so both views are
                // ordered by company GUID and then by that group label.
                companyAddressesDataView.Sort = "CompanyGUID, GroupName";

                UpdateGroupAddresses(sourceAddressesDataView, companyAddressesDataView);
            }
            #endregion

            #region Patient addresses

            if (!m_cancelImport)
            {
                // INNER JOIN: only patients that actually have a source address row are read.
                sQuery = "SELECT PatientDetails.PatientGUID, AddressDetails.* ";
                sQuery += "FROM AddressDetails INNER JOIN PatientDetails ON AddressDetails.PatientID = PatientDetails.PatientID";

                sourceAddressesTable = m_obdaSource.QueryDT(sQuery, true);

                sourceAddressesDataView = new DataView(sourceAddressesTable);
                sourceAddressesDataView.Sort = "PatientGUID";


                //// query the new DB to set the addresses to the right patients
                sQuery = "SELECT PatientID, PatientGUID, AddressID FROM PatientDetails";
                // Every target patient is read; the loop skips those that already have a usable
                // AddressID.
                companiesAddressesTable = m_obdaTarget.QueryDT(sQuery, true);

                companyAddressesDataView = new DataView(companiesAddressesTable);
                companyAddressesDataView.Sort = "PatientGUID";


                UpdatePatientAddresses(sourceAddressesDataView, companyAddressesDataView);
            }
            #endregion
        }


        /// <summary>
        /// For each Added or Modified row in the view, records the link between the row's addressID
        /// and addressGUID in the source database's AddressDetails_Import table. If a row with that
        /// sourceID already exists, its ImportGUID is overwritten; otherwise a new row is inserted.
        /// Rows in any other state, including Unchanged, are ignored.
        /// </summary>
        private void UpdateSourceAddresses(DataView sourceAddressesView)
        {
            DataTable sourceAddressesTable;

            //// update the sourceID on AddressDetails_Import table
            foreach (DataRowView drvsource in sourceAddressesView)
            {
                if (drvsource.Row.RowState == DataRowState.Added || drvsource.Row.RowState == DataRowState.Modified)
                {
                    sourceAddressesTable = m_obdaSource.QueryDT("SELECT * FROM [AddressDetails_Import] WHERE sourceID=" + drvsource["addressID"], false);

                    if (sourceAddressesTable != null && sourceAddressesTable.Rows.Count > 0)
                    {
                        // rows already inserted and just need to be updated
                        m_obdaSource.ExecuteNonQuery("UPDATE [AddressDetails_Import] SET ImportGUID='" + drvsource["addressGUID"].ToString() + "' WHERE sourceID=" + drvsource["addressID"]);
                    }
                    else
                    {
                        // rows need to be inserted
                        m_obdaSource.ExecuteNonQuery("INSERT INTO [AddressDetails_Import] (sourceID, ImportGUID) VALUES (" + drvsource["addressID"] + ", '" + drvsource["addressGUID"].ToString() + "')");
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new ImportProgressEventArgs for each call and invokes all subscribers
        /// synchronously; with no subscribers nothing is allocated.
        /// </summary>
        private void RaiseProgressEvent(string what, int rowsDone, int rowsTodo)
        {
            if (m_import_event != null)
            {
                ImportProgressEventArgs e = new ImportProgressEventArgs(what, rowsDone, rowsTodo);
                this.m_import_event(this, e);
            }
        }

        /// <summary>
        /// Patient phase: the key is the target PatientGUID formatted with "N" (32 hex digits, no
        /// hyphens), looked up in a view sorted by PatientGUID. Only target patients with no usable
        /// AddressID and a matching source row get a new address and an updated
        /// PatientDetails.AddressID.
        /// </summary>
        private void UpdatePatientAddresses(DataView sourceAddressesView, DataView targetAddressesView)
        {
            int importProgressCnt = 1;
            // Both commands are built once per phase and reused for every row; each use overwrites
            // all of their parameters, so no value carries over from the previous row.
            SqlCommand insertAddressCmd = InsertAddressDetailsCmd();
            SqlCommand updateAddressIdCmd = UpdatePatientAddressIdCmd();

            foreach (DataRowView drv_target in targetAddressesView)
            {
                // drv_target is a patient Details row

                if (m_cancelImport)
                {
                    break;
                }

                // Reported before the skip checks, so every target row counts toward progress;
                // with 3 target rows the handler sees (1,3), (2,3) and (3,3).
                RaiseProgressEvent("Patient addresses", importProgressCnt, targetAddressesView.Table.Rows.Count);
                importProgressCnt++;

                // ConvertToInt returns -1 for DBNull or any type other than int or short, so a
                // patient with no address ends up below zero and is processed; an ID of 0 counts
                // as an existing address.
                int addressId = ConvertToInt(drv_target["AddressID"]);

                //  If we already have an address in the target record then skip it.
                if (addressId >= 0)
                {
                    continue;
                }

                // local import id
                Guid checkPatGuid = Tools.DBUtilities.ConvertToGUID(drv_target["PatientGUID"]);
                // Find returns -1 when no source row matches; if several source rows share the
                // GUID, only the one it returns is imported.
                int sourceAddressIndex = sourceAddressesView.Find(checkPatGuid.ToString("N")); // looking for a patient guid

                if (sourceAddressIndex < 0)
                    continue;

                DataRowView drv_source = sourceAddressesView[sourceAddressIndex];
                // A result of -1 means the insert affected no rows, so the PatientDetails row is
                // left unchanged.
                addressId = UpdateAddressDetails(drv_source, insertAddressCmd, AddressTypeEnum.Patient);

                if (addressId >= 0)
                {
                    updateAddressIdCmd.Parameters["@AddressID"].Value = addressId;
                    updateAddressIdCmd.Parameters["@PatientID"].Value = drv_target["PatientID"];
                    m_obdaTarget.ExecuteNonQuery(updateAddressIdCmd);
                }
            } // for each
        }

        /// <summary>
        /// Group phase: same flow as the patient phase, but the lookup key is the pair (company
        /// GUID as an "N" string, GroupName), and the write-back updates GroupDetails.AddressID by
        /// GroupID.
        /// </summary>
        private void UpdateGroupAddresses(DataView sourceAddressesView, DataView targetAddressesView)
        {
            int importProgressCnt = 1;
            SqlCommand insertAddressCmd = InsertAddressDetailsCmd();
            SqlCommand updateAddressIdCmd = UpdateGroupAddressIdCmd();

            foreach (DataRowView drv_target in targetAddressesView)
            {
                // drv_target is a Group Details row

                if (m_cancelImport)
                {
                    break;
                }


                RaiseProgressEvent("Group addresses", importProgressCnt, targetAddressesView.Table.Rows.Count);
                importProgressCnt++;

                int addressId = ConvertToInt(drv_target["AddressID"]);

                //  If we already have an address in the target record then skip it.
                if (addressId >= 0)
                {
                    continue;
                }

                // local import id
                object[] checkGroup = new object[2];
                // Element order must match the view's Sort (CompanyGUID, GroupIdentifier);
                // swapping the two would make every lookup miss.
                checkGroup[0] = Tools.DBUtilities.ConvertToGUID(drv_target["CompanyGUID"]).ToString("N");
                checkGroup[1] = Tools.DBUtilities.ConvertToString(drv_target["GroupName"]);

                int sourceAddressIndex = sourceAddressesView.Find(checkGroup); // looking for a group guid

                if (sourceAddressIndex < 0)
                    continue;

                DataRowView drv_source = sourceAddressesView[sourceAddressIndex];
                addressId = UpdateAddressDetails(drv_source, insertAddressCmd, AddressTypeEnum.Group);

                if (addressId >= 0)
                {
                    updateAddressIdCmd.Parameters["@AddressID"].Value = addressId;
                    updateAddressIdCmd.Parameters["@GroupID"].Value = drv_target["GroupID"];
                    m_obdaTarget.ExecuteNonQuery(updateAddressIdCmd);
                }
            } // for each
        }

        /// <summary>
        /// Company phase: looks up each target company that has no address by its GUID in the
        /// source view sorted by CompanyGUID, inserts the address it finds and stores the new ID in
        /// CompanyDetails.AddressID.
        /// </summary>
        private void UpdateCompanyAddresses(DataView sourceAddressesView, DataView targetAddressesView)
        {
            int importProgressCnt = 1;
            SqlCommand insertAddressCmd = InsertAddressDetailsCmd();
            SqlCommand updateAddressIdCmd = UpdateCompanyAddressIdCmd();

            foreach (DataRowView drv_target in targetAddressesView)
            {
                // drv_target is a Cpmpany Details row

                if (m_cancelImport)
                {
                    break;
                }


                RaiseProgressEvent("Company addresses", importProgressCnt, targetAddressesView.Table.Rows.Count);
                importProgressCnt++;

                int addressId = ConvertToInt(drv_target["AddressID"]);

                //  If we already have an address in the target company record then skip it.
                if (addressId >= 0)
                {
                    continue;
                }

                // local import id
                Guid checkCompanyGuid = Tools.DBUtilities.ConvertToGUID(drv_target["CompanyGUID"]);
                int sourceAddressIndex = sourceAddressesView.Find(checkCompanyGuid.ToString("N")); // looking for a company guid

                if (sourceAddressIndex < 0) //we did not manage to find a source company match!!
                    continue;

                DataRowView drv_source = sourceAddressesView[sourceAddressIndex];
                addressId = UpdateAddressDetails(drv_source, insertAddressCmd, AddressTypeEnum.Company);

                if (addressId >= 0)
                {
                    updateAddressIdCmd.Parameters["@AddressID"].Value = addressId;
                    updateAddressIdCmd.Parameters["@CompanyID"].Value = drv_target["CompanyID"];
                    m_obdaTarget.ExecuteNonQuery(updateAddressIdCmd);
                }
            } // for each
        }

        /// <summary>
        /// Update AddressDetails Target Db with the information from the Source Db Address Record.
        /// </summary>
        /// <param name="sourceAddress"></param>
        /// <param name="cmd"></param>
        /// <param name="addressType"></param>
        /// <returns>Returns the AddressID of the new Addresss record</returns>
        private int UpdateAddressDetails(DataRowView sourceAddress, SqlCommand cmd, AddressTypeEnum addressType)
        {
            // One new GUID is written to both AddressGUID and ImportGUID; it is then the only
            // handle used to read back the AddressID that the insert produced.
            Guid genGuid = System.Guid.NewGuid();
            int newAddressID = -1;

            cmd.Parameters["@Address"].Value = Tools.DBUtilities.ConvertToString(sourceAddress["Address"]);
            cmd.Parameters["@Email"].Value = Tools.DBUtilities.ConvertToString(sourceAddress["Email"]);
            cmd.Parameters["@City"].Value = Tools.DBUtilities.ConvertToString(sourceAddress["City"]);
            cmd.Parameters["@StateCounty"].Value = Tools.DBUtilities.ConvertToString(sourceAddress["StateCounty"]);
            cmd.Parameters["@Fax"].Value = Tools.DBUtilities.ConvertToString(sourceAddress["Fax"]);
            cmd.Parameters["@Phone"].Value = Tools.DBUtilities.ConvertToString(sourceAddress["Phone"]);
            cmd.Parameters["@PostCode"].Value = Tools.DBUtilities.ConvertToString(sourceAddress["PostCode"]);
            cmd.Parameters["@Mobile"].Value = Tools.DBUtilities.ConvertToString(sourceAddress["Mobile"]);
            cmd.Parameters["@AddressType"].Value = addressType;
            // ImportID keeps the source AddressID, which links the new row back to the record it
            // came from.
            cmd.Parameters["@ImportID"].Value = Tools.DBUtilities.ConvertToInt(sourceAddress["AddressID"]);
            // The source queries select AddressDetails.*, so whether CountryID exists depends on
            // the source schema; without it the country is stored as an empty string.
            if (sourceAddress.Row.Table.Columns.Contains("CountryID"))// field not supported in source DB
            {
                cmd.Parameters["@Country"].Value = Tools.DBUtilities.ConvertCountryIDs(sourceAddress["CountryID"]);
            }
            else
            {
                cmd.Parameters["@Country"].Value = string.Empty;
            }
            cmd.Parameters["@ContactName"].Value = string.Empty;
            // This later assignment replaces the enum value set above, so the parameter carries
            // the enum's integer value.
            cmd.Parameters["@AddressType"].Value = (int)addressType;
            cmd.Parameters["@ImportGUID"].Value = genGuid;
            cmd.Parameters["@AddressGUID"].Value = genGuid;

            // The follow-up SELECT runs only when the insert reports affected rows; otherwise
            // newAddressID stays -1, which the callers treat as nothing to link.
            if (m_obdaTarget.ExecuteNonQuery(cmd) > 0)
            {
                SqlCommand sqlCmd = new SqlCommand();
                sqlCmd.CommandType = System.Data.CommandType.Text;
                sqlCmd.CommandText = "SELECT AddressID FROM AddressDetails WHERE ImportGUID LIKE @ImportGUID";

                SqlParameter sparm = sqlCmd.Parameters.Add("@ImportGUID", System.Data.SqlDbType.UniqueIdentifier);
                sparm.Value = genGuid;
                newAddressID = m_obdaTarget.ExecuteScalar(sqlCmd);
            }

            return newAddressID;
        }


        #region SQL Script Generators

        private static SqlCommand UpdatePatientAddressIdCmd()
        {
            string sCmd = string.Empty;
            SqlCommand sqlCmd = new SqlCommand();

            sCmd += "Update PatientDetails set ";
            sCmd += "AddressID=@AddressID ";
            sCmd += "where PatientID = @PatientID";

            sqlCmd.CommandType = System.Data.CommandType.Text;
            sqlCmd.CommandText = sCmd;

            sqlCmd.Parameters.Add("@AddressID", System.Data.SqlDbType.Int);
            sqlCmd.Parameters.Add("@PatientID", System.Data.SqlDbType.Int);

            return sqlCmd;
        }

        private static SqlCommand UpdateGroupAddressIdCmd()
        {
            string sCmd = string.Empty;
            SqlCommand sqlCmd = new SqlCommand();

            sCmd += "Update GroupDetails set ";
            sCmd += "AddressID=@AddressID ";
            sCmd += "where GroupID = @GroupID";

            sqlCmd.CommandType = System.Data.CommandType.Text;
            sqlCmd.CommandText = sCmd;

            sqlCmd.Parameters.Add("@AddressID", System.Data.SqlDbType.Int);
            sqlCmd.Parameters.Add("@GroupID", System.Data.SqlDbType.Int);

            return sqlCmd;
        }

        private static SqlCommand UpdateCompanyAddressIdCmd()
        {
            string sCmd = string.Empty;
            SqlCommand sqlCmd = new SqlCommand();

            sCmd += "Update CompanyDetails set ";
            sCmd += "AddressID=@AddressID ";
            sCmd += "where CompanyID = @CompanyID";

            sqlCmd.CommandType = System.Data.CommandType.Text;
            sqlCmd.CommandText = sCmd;

            sqlCmd.Parameters.Add("@AddressID", System.Data.SqlDbType.Int);
            sqlCmd.Parameters.Add("@CompanyID", System.Data.SqlDbType.Int);

            return sqlCmd;
        }

        /// <summary>
        /// Builds the parameterised INSERT used by all three address phases; the parameter names
        /// here must match the ones filled in UpdateAddressDetails, and the NVarChar sizes set the
        /// declared length of each text value.
        /// </summary>
        private static SqlCommand InsertAddressDetailsCmd()
        {
            string sCmd = string.Empty;

            SqlCommand sqlCmd = new SqlCommand();
            sqlCmd.CommandType = System.Data.CommandType.Text;

            sCmd += "insert into AddressDetails ";
            sCmd += "(";
            sCmd += "Address, ";
            sCmd += "Email, ";
            sCmd += "City, ";
            sCmd += "StateCounty, ";
            sCmd += "Fax, ";
            sCmd += "Phone, ";
            sCmd += "PostCode, ";
            sCmd += "Mobile, ";
            sCmd += "AddressGUID, ";
            sCmd += "ImportID, ";
            sCmd += "Country, ";
            sCmd += "ContactName, ";
            sCmd += "AddressType, ";
            sCmd += "ImportGUID";
            sCmd += ")";
            sCmd += "values (";
            sCmd += "@Address, ";
            sCmd += "@Email, ";
            sCmd += "@City, ";
            sCmd += "@StateCounty, ";
            sCmd += "@Fax, ";
            sCmd += "@Phone, ";
            sCmd += "@PostCode, ";
            sCmd += "@Mobile, ";
            sCmd += "@AddressGUID, ";
            sCmd += "@ImportID, ";
            sCmd += "@Country, ";
            sCmd += "@ContactName, ";
            sCmd += "@AddressType, ";
            sCmd += "@ImportGUID";
            sCmd += ")";

            sqlCmd.Parameters.Add("@Address", System.Data.SqlDbType.NVarChar, 155);
            sqlCmd.Parameters.Add("@Email", System.Data.SqlDbType.NVarChar, 60);
            sqlCmd.Parameters.Add("@City", System.Data.SqlDbType.NVarChar, 50);
            sqlCmd.Parameters.Add("@StateCounty", System.Data.SqlDbType.NVarChar, 50);
            sqlCmd.Parameters.Add("@Fax", System.Data.SqlDbType.NVarChar, 50);
            sqlCmd.Parameters.Add("@Phone", System.Data.SqlDbType.NVarChar, 50);
            sqlCmd.Parameters.Add("@PostCode", System.Data.SqlDbType.NVarChar, 15);
            sqlCmd.Parameters.Add("@Mobile", System.Data.SqlDbType.NVarChar, 50);
            sqlCmd.Parameters.Add("@AddressGUID", System.Data.SqlDbType.UniqueIdentifier);
            sqlCmd.Parameters.Add("@ImportID", System.Data.SqlDbType.Int);
            sqlCmd.Parameters.Add("@Country", System.Data.SqlDbType.NVarChar, 50);
            sqlCmd.Parameters.Add("@ContactName", System.Data.SqlDbType.NVarChar, 255);
            sqlCmd.Parameters.Add("@AddressType", System.Data.SqlDbType.Int);
            sqlCmd.Parameters.Add("@ImportGUID", System.Data.SqlDbType.UniqueIdentifier);

            sqlCmd.CommandText = sCmd;

            return sqlCmd;
        }

        #endregion

        /// <summary>
        /// Reads an AddressID cell: int and short values pass through, and anything else, including
        /// DBNull, becomes -1. Example: a short 12 gives 12, DBNull gives -1, and a long 12 gives
        /// -1.
        /// </summary>
        private static int ConvertToInt(object addressIdObj)
        {
            int addressId = -1;

            if (addressIdObj is int)
            {
                addressId = (int)addressIdObj;
            }
            if (addressIdObj is short)
            {
                addressId = (short)addressIdObj;
            }

            return addressId;
        }



    } // class AddressImport
} // nameSpace MELTAZA.ELNOREN.Data

/*
 * Reads and writes companies, patients, groups, technicians, jobs with their data blobs, orders,
 * images, addresses, packages, version records, users and library value sets through the single
 * IOBDataAdapter held in obda. InitDatabase creates that adapter, or a caller assigns DataAdapter,
 * and this must happen before any other call. Saves usually find the row by GUID or ID and compare
 * its ts column with the object's TimeStamp unless enforceStoring is set. They then insert or
 * update and read the key and ts back into the object. A job save runs BeforeJobAdd, then an
 * insert or update, then StoreBlob, which stores the latest order, remaps package IDs and writes
 * the blob through a lazily created BlobData.
 */
using System;
using System.IO;
using System.Data;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Reflection;

using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.DataLayer
{
    /// <summary>
    /// Implementation of IOBDS_DataLayer.
    /// </summary>
    /// 
    public class AlveRix : IAlveRix, IDisposable
	{
        #region Declarations

        /// <summary>
        /// Timeout handed to the adapter in InitDatabase. It is copied only at that moment, so
        /// changing ConnectionTimeout afterwards does not affect an adapter that already exists.
        /// </summary>
        int connectionTimeout;
        /// <summary>
        /// The one adapter every query goes through. The DataAdapter property exposes this same
        /// field, so obda and DataAdapter mean the same thing throughout the class. It is null
        /// until InitDatabase runs or a caller sets DataAdapter, and Dispose closes it and sets it
        /// back to null.
        /// </summary>
        IOBDataAdapter obda;
        /// <summary>
        /// Set once Dispose has run, so that a second Dispose call does nothing.
        /// </summary>
        bool disposed;
        /// <summary>
        /// Created on first use by StoreBlob or by OrderAdd(object, object), given obda as its
        /// adapter and initialised once, then reused for every later blob store of this instance.
        /// Dispose releases it.
        /// </summary>
        BlobData blobData;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public AlveRix()
        {
            // Default used unless a caller changes ConnectionTimeout before calling InitDatabase.
            connectionTimeout = 30;
        }

        #endregion

        #region Events

        /// <summary>
        /// Event raised to report progress while records are retrieved from the db.
        /// </summary>
        public event EventHandler<CurrentActionProgressEventArgs> ActionProgress;

        #endregion

        #region Fields

        /// <summary>
        /// Connection settings remembered from the last InitDatabase call. Within this class they
        /// are read only when they are handed to the adapter there, and dbType is kept in lower
        /// case.
        /// </summary>
        private string dbSource = string.Empty;
        private string dbType = string.Empty;
        private string dbName = string.Empty;
        private string userName = string.Empty;
        private string passWord = string.Empty;
        
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the connection timeout used when the data adapter is initialised.
        /// </summary>
        public int ConnectionTimeout
        {
            get
            {
                return connectionTimeout;
            }
            set
            {
                connectionTimeout = value;
            }
        }

        /// <summary>
        /// Gets or sets the data adapter used to access the database.
        /// </summary>
        public IOBDataAdapter DataAdapter
        {
            get
            {
                return obda;
            }
            // Assigning an adapter here replaces the one InitDatabase created; the previous
            // adapter is not closed by this setter.
            set
            {
                obda = value;
            }
        }

        #endregion

        #region LibraryValueSets

        /// <summary>
        /// Get all the LibraryValueSets.
        /// </summary>
        /// <param name="e">LibraryValueSetQueryEventArgs containing the settings used to get the list of LibraryValueSets.</param>
        /// <returns>False if the DataTable does not exist.</returns>
        public bool LibraryValueSetQueryOfType(LibraryValueSetQueryEventArgs e)
        {
            // Stays false when the type is empty, when the LibraryValueSets table is absent, or
            // when the query finds no rows. An empty result therefore looks the same to the caller
            // as a missing table.
            bool allOK = false;
            // Records whether this call opened the connection. The method then closes only what it
            // opened itself, and a connection the caller already had open stays open afterwards.
            bool reOpen = false;

            // An empty or null type returns false before the connection is touched.
            if (string.IsNullOrEmpty(e.LibraryValueSetDefinition.LibraryValueSetType))
                return allOK;

            if (!DataAdapter.IsConnectionOpen())
            {
                DataAdapter.Open();
                reOpen = true;
            }

            // The table check covers databases without the library value set schema. Without the
            // table the method returns false instead of failing on the query.
            if (DataAdapter.FindTable("LibraryValueSets"))
            {
                //get all LibraryValueSets which are of the specific types
                SqlCommand cmd = LibraryValueSetMng.SelectValueSetCmd(e.LibraryValueSetDefinition.LibraryValueSetType);
                // Each returned row must carry ValueSetType and ValueSetName. These are the only
                // two fields copied into each returned set; the values of the sets are not loaded
                // by this method.
                DataTable dt = DataAdapter.QueryDT(cmd, true);
                if (dt != null && dt.Rows.Count > 0)
                {
                    //build list of ILibraryValueSet objects
                    foreach (DataRow dr in dt.Rows)
                    {
                        ILibraryValueSet set = new LibraryValueSet();
                        set.LibraryValueSetType = dr["ValueSetType"].ToString();
                        set.LibraryValueSetName = dr["ValueSetName"].ToString();
                        // Results are appended to the caller's list, which is not cleared first.
                        // Calling twice with the same arguments therefore leaves every set in the
                        // list twice.
                        e.LibraryValueSetsReturned.Add(set);
                    }
                    allOK = true;
                }
            }

            // Closes only when the connection was opened above.
            if (reOpen)
                DataAdapter.Close();

            return allOK;

        }

        /// <summary>
        /// Deletes the LibraryValueSets.
        /// </summary>
        /// <param name="e">LibraryValueSetQueryEventArgs containing the settings which tell us which set to delete.</param>
        /// <returns>False if the DataTable does not exist.</returns>
        public bool LibraryValueSetDeletionRequired(LibraryValueSetQueryEventArgs e)
        {
            // The result reflects only the last set processed. Example: with two sets where the
            // first is deleted and the second is not found, the method returns false.
            bool allOK = false;

            // An empty list returns false without opening the connection.
            if (e.LibraryValueSetsToProcess.Count > 0)
            {
                bool reOpen = false;

                if (!DataAdapter.IsConnectionOpen())
                {
                    DataAdapter.Open();
                    reOpen = true;
                }

                if (DataAdapter.FindTable("LibraryValueSets"))
                {
                    //iterate the settings list
                    foreach (ILibraryValueSet set in e.LibraryValueSetsToProcess)
                    {
                        // A set is identified by both name and type, so a set missing either one
                        // throws. Sets earlier in the list have already been deleted by the time
                        // the exception is raised.
                        if (string.IsNullOrEmpty(set.LibraryValueSetName) || string.IsNullOrEmpty(set.LibraryValueSetType))
                        {
                            string msg = "Function LibraryValueSetDeletionRequired: LibraryValueSetName or LibraryValueSetType is missing!";
                            throw new ArgumentException(msg);
                        }

                        // Each pass overwrites allOK, which is why only the last set decides the
                        // return value.
                        allOK = LibraryValueSetDelete(set);
                    }
                }

                if (reOpen)
                    DataAdapter.Close();
            }
            return allOK;
        }

        private bool LibraryValueSetDelete(ILibraryValueSet libraryValueSet)
        {
            // True only when the set row was found and deleted. A set that does not exist returns
            // false and nothing is removed.
            bool allOK = false;
            // The set's numeric ID is looked up from its type and name. The adapter's
            // ExecuteScalar reports a missing row as a negative number, and every lookup in this
            // class depends on that convention.
            SqlCommand cmd = LibraryValueSetMng.GetValueSetIDCmd(libraryValueSet);
            
            int valueSetID = DataAdapter.ExecuteScalar(cmd);
            if (valueSetID >= 0)
            {
                //delete all values and links
                cmd = LibraryValueSetMng.SelectAllValuesOfSetCmd(valueSetID);

                // Each row describes one value of the set and is passed whole to the delete
                // command builders.
                DataTable dt = DataAdapter.QueryDT(cmd, true);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // For each value its data row is deleted before the value row itself. The
                        // set row is removed only after all its values, so removal runs from the
                        // dependent rows toward the set.
                        cmd = LibraryValueSetMng.DeleteLibraryValueDataCmd(dr);
                        DataAdapter.ExecuteNonQuery(cmd);

                        cmd = LibraryValueSetMng.DeleteLibraryValueCmd(dr);
                        DataAdapter.ExecuteNonQuery(cmd);
                    }
                }

                //delete LibraryValueSet
                cmd = LibraryValueSetMng.DeleteValueSetCmd(valueSetID);
                // The set row goes last, after every value of the set and its data have been
                // removed.
                DataAdapter.ExecuteNonQuery(cmd);
                allOK = true;
            }

            return allOK;
        }

        /// <summary>
        /// Saves the LibraryValueSets.
        /// </summary>
        /// <param name="e">LibraryValueSetQueryEventArgs containing the settings used to get the list of LibraryValueSets.</param>
        /// <returns>False if the DataTable does not exist.</returns>
        public bool LibraryValueSetSaveRequired(LibraryValueSetQueryEventArgs e)
        {
            // Saving replaces each set completely. The old set is deleted, a new set row is
            // created, and every value is linked again. The return value reflects whether the
            // table exists and at least one set was processed.
            bool allOK = false;

            if (e.LibraryValueSetsToProcess.Count > 0)
            {
                bool reOpen = false;

                if (!DataAdapter.IsConnectionOpen())
                {
                    DataAdapter.Open();
                    reOpen = true;
                }

                if (DataAdapter.FindTable("LibraryValueSets"))
                {
                    //loop through all settings
                    foreach (ILibraryValueSet set in e.LibraryValueSetsToProcess)
                    {
                        // Validation happens per set inside the loop. Sets before an invalid one
                        // are already saved when the exception is thrown.
                        if (string.IsNullOrEmpty(set.LibraryValueSetName) || string.IsNullOrEmpty(set.LibraryValueSetType))
                        {
                            string msg = "Function LibraryValueSetSaveRequired: LibraryValueSetName or LibraryValueSetType is missing!";
                            throw new ArgumentException(msg);
                        }

                        //if set already exists then delete first
                        LibraryValueSetDelete(set);

                        //add new set
                        int valueSetId = DataAdapter.ExecuteScalar(LibraryValueSetMng.GetValueSetIDCmd(set));
                        // After the delete the lookup normally finds nothing. The set row is then
                        // inserted and its new ID read back with the same lookup command.
                        if (valueSetId < 0)
                        {
                            DataAdapter.ExecuteNonQuery(LibraryValueSetMng.AddValueSetCmd(set));
                            valueSetId = DataAdapter.ExecuteScalar(LibraryValueSetMng.GetValueSetIDCmd(set));
                        }

                        // The loop index i is passed to InsertValueSetCmd, so each value's
                        // position in AllLibraryValues is stored with its link row.
                        for (int i = 0; i < set.AllLibraryValues.Count; i++)
                        {
                            ILibraryValue libraryValue = set.AllLibraryValues[i];

                            //Get the correct data type for the value
                            string dataTableName = GetDataTableName(libraryValue.Value);

                            //See if Package
                            int packageId = -1;
                            // packageId stays -1 when the value has no package. Otherwise the
                            // package is found by name and group, or created together with its
                            // group when the lookup returns a negative ID.
                            if (set.AllLibraryValues[i].Package != null)
                            {
                                packageId = PackageIdGet(libraryValue.Package.PackageName, libraryValue.Package.PackageGroupName);
                                if (packageId < 0)
                                    packageId = PackageAdd(libraryValue.Package);
                            }

                            // If LibraryValue is new then insert and get ID
                            SqlCommand cmd = LibraryValueSetMng.GetValueIDCmd(libraryValue, dataTableName, valueSetId);
                            // A value already present for this set and data table is left as it
                            // is. Only a missing value is inserted and linked to the set.
                            int valueId = DataAdapter.ExecuteScalar(cmd);
                            if (valueId < 0)
                            {
                                cmd = LibraryValueSetMng.InsertValueCmd(dataTableName, libraryValue);
                                // obda is the same adapter as DataAdapter. When the insert affects
                                // no row, neither the ID query nor the link row follows, so that
                                // value ends up without a link.
                                if (obda.ExecuteNonQuery(cmd) > 0)
                                {
                                    cmd = LibraryValueSetMng.IdentityValueCmd(dataTableName);
                                    // The identity command runs directly after the insert on the
                                    // same adapter, so it returns the new value's ID in the chosen
                                    // data table.
                                    valueId = obda.ExecuteScalar(cmd);

                                    // The link row ties together the set ID, the value's position
                                    // i, its package (or -1), the value ID and the name of the
                                    // data table that holds the value.
                                    cmd = LibraryValueSetMng.InsertValueSetCmd(set, i, valueSetId, packageId, valueId, dataTableName);
                                    obda.ExecuteNonQuery(cmd);
                                }
                            }
                        }
                        // Set after every valid set, so any set that reaches this point makes the
                        // overall result true.
                        allOK = true;
                    }
                }

                if (reOpen)
                    DataAdapter.Close();
            }
            return allOK;
        }

        /// <summary>
        /// Load the LibraryValueSets from the Database.
        /// </summary>
        /// <param name="e">LibraryValueSetQueryEventArgs containing the settings used to get the list of LibraryValueSets.</param>
        /// <returns>False if the DataTable does not exist.</returns>
        public bool LibraryValueSetLoadRequired(LibraryValueSetQueryEventArgs e)
        {
            // True when at least one requested set was found. Requested sets that do not exist are
            // simply absent from LibraryValueSetsReturned, with no error.
            bool allOK = false;

            if (e.LibraryValueSetsToProcess.Count > 0)
            {
                bool reOpen = false;

                if (!DataAdapter.IsConnectionOpen())
                {
                    DataAdapter.Open();
                    reOpen = true;
                }

                if (DataAdapter.FindTable("LibraryValueSets"))
                {
                    // Each request entry only needs type and name. A fresh set object is built for
                    // the result rather than filling in the request object.
                    foreach (ILibraryValueSet e1 in e.LibraryValueSetsToProcess)
                    {
                        SqlCommand cmd = LibraryValueSetMng.SelectValueSetCmd(e1);

                        // setKey holds the set's own row; its first row is what the value query is
                        // built from.
                        DataTable setKey = DataAdapter.QueryDT(cmd, true);
                        if (setKey != null && setKey.Rows.Count > 0)
                        {
                            ILibraryValueSet libraryValueSet = new LibraryValueSet();
                            libraryValueSet.LibraryValueSetType = e1.LibraryValueSetType;
                            libraryValueSet.LibraryValueSetName = e1.LibraryValueSetName;

                            cmd = LibraryValueSetMng.SelectAllValuesOfSetCmd(setKey.Rows[0]);

                            DataTable setValues = DataAdapter.QueryDT(cmd, true);
                            // A set without values is still returned, just empty.
                            if (setValues != null)
                            {
                                foreach (DataRow setValue in setValues.Rows)
                                {
                                    DataTable package = null;
                                    // A negative PackageID, as written for values without a
                                    // package when they were saved, skips the package lookup.
                                    int packageId = DBUtilities.ConvertToInt(setValue["PackageID"]);
                                    if (packageId >= 0)
                                    {
                                        cmd = LibraryValueSetMng.SelectPackageCmd(packageId);
                                        package = DataAdapter.QueryDT(cmd, true);
                                    }

                                    cmd = LibraryValueSetMng.SelectLibraryValueDataCmd(setValue);

                                    DataTable libraryValueData = DataAdapter.QueryDT(cmd, true);
                                    // Values whose data row is missing are skipped. Only the first
                                    // data row's myValue column is used.
                                    if (libraryValueData != null && libraryValueData.Rows.Count > 0)
                                    { 
                                        if (package != null && package.Rows.Count > 0)
                                        {
                                            // With a package row the value is stored together with
                                            // its package group and package name; otherwise it is
                                            // stored without package information.
                                            libraryValueSet.SetValue(setValue["ValueKey"].ToString(), libraryValueData.Rows[0]["myValue"], 
                                                                            package.Rows[0]["PackageGroupName"].ToString(), 
                                                                            package.Rows[0]["PackageName"].ToString());
                                        }
                                        else
                                        {
                                            libraryValueSet.SetValue(setValue["ValueKey"].ToString(), libraryValueData.Rows[0]["myValue"]);
                                        }
                                    }
                                }
                            }

                            // Sets are appended in request order.
                            e.LibraryValueSetsReturned.Add(libraryValueSet);
                            allOK = true;
                        }
                    }
                }

                if (reOpen)
                    DataAdapter.Close();
            }
            return allOK;
        }

        /// <summary>
        /// Chooses the data table that stores a value. Strings shorter than 255 characters go to
        /// dt_nvarChar255 and longer ones to dt_text: a 254-character string stays in
        /// dt_nvarChar255, and a 255-character one moves to dt_text. Other types are looked up by
        /// full type name in the DataTypes table.
        /// </summary>
        private string GetDataTableName(object value)
        {
            string dataTableName = "dt_nvarChar255";
            string vav = value as string;
            if (vav != null)
            {
                if (vav.Length >= 255 )
                {
                    dataTableName = "dt_text";
                }
            }
            else
            {
                // The full CLR type name, e.g. System.Int32, is the key into DataTypes. A type
                // with no row there keeps the dt_nvarChar255 default.
                string valueType = value.GetType().FullName;
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT TableName FROM DataTypes WHERE (DataTypeName = @DataTypeName)";
                cmd.Parameters.AddWithValue("@DataTypeName", valueType);
                DataTable dt = obda.QueryDT(cmd, true);
                if (dt != null && dt.Rows.Count > 0)
                {
                    dataTableName = dt.Rows[0]["TableName"].ToString();
                }
            }
            return dataTableName;
        }

        #endregion

        #region ProductionSearch
        
        /// <summary>
        /// Get all the patients and thier jobs and put them into a dataset so that they can be displayed in a treeview.
        /// </summary>
        /// <returns>DataSet containing the results of the query.</returns>
        public DataSet ProductionSearchGet()
        {
            // The set's locale is fixed to the invariant culture, so string comparisons and
            // sorting inside the set do not depend on the machine's culture.
            DataSet ds = new DataSet("ProductionSearch");
            ds.Locale = CultureInfo.InvariantCulture;

            // All three tables must be in the set before the relations are added, because each
            // relation needs both its parent and its child column. Moving the relation calls above
            // the table loads would fail on the missing tables.
            GetCompanyDetails(ds);

            GetPatientDetails(ds);

            GetJobDetails(ds);

            // Adding a relation also creates a unique constraint on the parent column and a
            // foreign key on the child, and the rows already loaded must satisfy both. The queries
            // use inner joins so every patient has its company and every job its patient.
            CompanyPatientRelation(ds);

            PatientJobRelation(ds);

            return ds;
        }

        /// <summary>
        /// Links each patient to its jobs for the tree view. The cascade rule carries a changed
        /// PatientID on a patient row through to its job rows inside the data set.
        /// </summary>
        private static void PatientJobRelation(DataSet ds)
        {
            DataColumn parentColumn = ds.Tables["PatientDetails"].Columns["PatientID"];
            DataColumn childColumn = ds.Tables["JobIndex"].Columns["PatientID"];
            DataRelation relation = ds.Relations.Add("PatientJobs", parentColumn, childColumn);
            relation.ChildKeyConstraint.UpdateRule = Rule.Cascade;
        }

        /// <summary>
        /// Links each company to its patients; a changed CompanyID on a company row cascades to its
        /// patient rows inside the data set.
        /// </summary>
        private static void CompanyPatientRelation(DataSet ds)
        {
            DataColumn parentColumn = ds.Tables["CompanyDetails"].Columns["CompanyID"];
            DataColumn childColumn = ds.Tables["PatientDetails"].Columns["CompanyID"];
            DataRelation relation = ds.Relations.Add("CompanyPatients", parentColumn, childColumn);
            relation.ChildKeyConstraint.UpdateRule = Rule.Cascade;
        }

        /// <summary>
        /// Reads every job that belongs to a patient of an existing company, together with order
        /// columns. The left outer join keeps jobs that have no orders, and a job with two orders
        /// appears in two rows.
        /// </summary>
        private void GetJobDetails(DataSet ds)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "SELECT JobIndex.JobID, JobIndex.CustomersJobRef, JobIndex.DateCreated, ";
            cmd.CommandText += "JobIndex.DateSaved, JobIndex.JobType, JobIndex.PatientID, JobIndex.JobGUID, ";
            cmd.CommandText += "JobIndex.Notes, JobIndex.Deliverables, JobIndex.Status, Orders.OrderID, Orders.CustomerOrderRef ";
            cmd.CommandText += "FROM PatientDetails INNER JOIN ";
            cmd.CommandText += "JobIndex ON PatientDetails.PatientID = JobIndex.PatientID INNER JOIN ";
            cmd.CommandText += "CompanyDetails ON PatientDetails.CompanyID = CompanyDetails.CompanyID LEFT OUTER JOIN ";
            cmd.CommandText += "Orders ON JobIndex.JobID = Orders.JobID ";
            cmd.CommandText += "Order by JobIndex.CustomersJobRef ASC";

            // The name JobIndex is the one PatientJobRelation looks up, so it must be set before
            // the table is added.
            DataTable dt = obda.QueryDT(cmd, true);
            dt.TableName = "JobIndex";
            ds.Tables.Add(dt);
        }

        /// <summary>
        /// Only patients whose company row exists are returned, which keeps the CompanyPatients
        /// relation from meeting a child without a parent.
        /// </summary>
        private void GetPatientDetails(DataSet ds)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "SELECT PatientDetails.* FROM PatientDetails INNER JOIN ";
            cmd.CommandText += "CompanyDetails ON PatientDetails.CompanyID = CompanyDetails.CompanyID ";
            cmd.CommandText += "ORDER BY LastName ASC";
            DataTable dt = obda.QueryDT(cmd, true);
            dt.TableName = "PatientDetails";
            ds.Tables.Add(dt);
        }

        /// <summary>
        /// Companies are the root level of the tree. The right outer join keeps companies that have
        /// no address row, with City and PostCode then null.
        /// </summary>
        private void GetCompanyDetails(DataSet ds)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "SELECT CompanyDetails.CompanyName, CompanyDetails.CustomerNumber, CompanyDetails.CompanyID, AddressDetails.City, AddressDetails.PostCode FROM AddressDetails RIGHT OUTER JOIN CompanyDetails ON AddressDetails.AddressID = CompanyDetails.AddressID ORDER BY CompanyName ASC";
            DataTable dt = obda.QueryDT(cmd, true);
            dt.TableName = "CompanyDetails";
            ds.Tables.Add(dt);
        }

        #endregion

        #region InitDatabase
        /// <summary>
        /// Initialise the database connection and test it by opening/closing the connection.
        /// </summary>
        /// <param name="dbType">The dbms type: "mssql", "access", "oracle", "mysql".</param>
        /// <param name="dbSource">The server/instance of the dbms server to connect to.</param>
        /// <param name="dbName">The database on the dbms server.</param>
        /// <param name="userName">Username to log in to the dbms server.</param>
        /// <param name="passWord">Password to log in to the dbms server.</param>
        /// <returns>
        /// True if the connection has been opened and closed successfully, otherwise false.
        /// </returns>
        public bool InitDatabase(string dbType, string dbSource, string dbName, string userName, string passWord)
        {
            // True only when the freshly built adapter can be opened. The test connection is
            // closed again, so the adapter is left closed.
            bool allOK = false;
            this.dbSource = dbSource;
            // The type is lower-cased with the invariant culture, so MSSQL and mssql are treated
            // alike.
            this.dbType = dbType.ToLower(CultureInfo.InvariantCulture);
            this.dbName = dbName;
            this.userName = userName;
            this.passWord = passWord;

            // Each call builds a new adapter and replaces obda, which every other method then
            // uses.
            obda = new OBDA();
            // The current ConnectionTimeout is copied into the adapter before it is initialised
            // and opened.
            obda.ConnectionTimeout = connectionTimeout;
            obda.InitObDataAdapter(this.dbType, this.dbSource, this.dbName, this.userName, this.passWord);
            if (obda.Open())
            {
                obda.Close();
                allOK = true;
            }

            return allOK;
        }
        #endregion

        #region Companies
        /// <summary>
        /// Add/Update a company in the database.
        /// </summary>
        /// <param name="companyDetails">The CompanyDetails object passed in.</param>
        /// <param name="addressDetails">The complete AddressDetails object containing any address info.</param>
        /// <param name="enforceStoring">Force the storage even if a concurrency exception occurred.</param>
        /// <returns>
        /// The id of the newly added company.
        /// </returns>
        public int CompanyAdd(object companyDetails, object addressDetails, bool enforceStoring)
        {
            // Stays -1 when the argument is not a CompanyDetails.
            int compID = -1;

            CompanyDetails compDet = companyDetails as CompanyDetails;

            if (compDet != null)
            {
                // When the address is an AddressDetails, the company's CountryID is written into
                // it as its Country before it is saved.
                AddressCountryID(addressDetails, compDet.CountryID);

                // True when a row with this CompanyGUID exists and its ts matches, or when
                // enforceStoring is set. A mismatch, or a vanished company that still has an ID,
                // throws DBConcurrencyException before anything is written.
                bool compFound = VerifyCompany(compDet, enforceStoring);

                if (compFound)
                {
                    // In both branches the address is stored first, so the company row is written
                    // with the resulting AddressID; a null address yields -1.
                    compDet.AddressID = AddressAdd(addressDetails, false);

                    // update the company
                    SqlCommand cmd = compDet.UpdateCompanyCmd();
                    DataAdapter.ExecuteNonQuery(cmd);
                    // The company is read back through its own query to refresh CompanyID and
                    // TimeStamp. The object can then be saved again without triggering the
                    // concurrency check.
                    compID = SyncCompanyTimeStamp(compDet, DataAdapter);
                }
                else
                {
                    compDet.AddressID = AddressAdd(addressDetails, false);

                    //Create new company
                    SqlCommand com = compDet.InsertCompanyCmd();
                    DataAdapter.ExecuteNonQuery(com);
                    compID = SyncCompanyTimeStamp(compDet, DataAdapter);
                }
            }
            return compID;
        }

        private bool VerifyCompany(CompanyDetails compDet, bool enforceStoring)
        {
            // A company with an empty GUID is treated as new and ends up being inserted.
            bool found = false;

            if (compDet != null && compDet.CompanyGUID != Guid.Empty)
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT ts FROM CompanyDetails WHERE CompanyGUID=@CompanyGUID";
                cmd.Parameters.AddWithValue("@CompanyGUID", compDet.CompanyGUID);

                // Only the ts column is needed to decide between update and conflict.
                DataTable compDT = DataAdapter.QueryDT(cmd, true);

                if (compDT != null && compDT.Rows.Count > 0)
                {
                    found = VerifyCompanyTimeStamp(compDet, compDT.Rows[0], enforceStoring);
                }
                else if (compDet.CompanyID >= 0 && !enforceStoring)
                {
                    found = false;   // should not occur
                    string msg = "Company " + compDet.DisplayName + " not found in the database!";
                    // A company that still has a database ID but whose GUID row is gone has been
                    // removed by someone else. Without enforceStoring this is reported as a
                    // concurrency error; with it, the company is inserted again.
                    throw new DBConcurrencyException(msg);
                }
            }
            return found;
        }

        private static bool VerifyCompanyTimeStamp(CompanyDetails compDet, DataRow companyRow, bool enforceStoring)
        {
            // Either returns true or throws; it never returns false.
            bool ok = true;
            if (!enforceStoring && HasDataChanged(companyRow, compDet.TimeStamp))
            {
                ok = false;
                string msg = "Another user changed the data for Company " + compDet.DisplayName + "!";
                throw new DBConcurrencyException(msg);
            }
            return ok;
        }

        /// <summary>
        /// Re-reads the company through its own search query and copies CompanyID and ts from the
        /// first row. When nothing matches, the object keeps its previous ID, and that ID is
        /// returned.
        /// </summary>
        private static int SyncCompanyTimeStamp(CompanyDetails compDet, IOBDataAdapter da)
        {
            SqlCommand cmd = compDet.BuildQuery();
            DataTable compDT = da.QueryDT(cmd, true);

            if (compDT != null && compDT.Rows.Count > 0)
            {
                compDet.CompanyID = DBUtilities.ConvertToInt(compDT.Rows[0]["CompanyID"]);
                compDet.TimeStamp = DBUtilities.ConvertToByteArray(compDT.Rows[0]["ts"]);
            }
            return compDet.CompanyID;
        }
        
        /// <summary>
        /// Delete a company from the database.
        /// </summary>
        /// <param name="companyDetails">The company to be deleted as an object.</param>
        /// <returns>
        /// The rows affected.
        /// </returns>
        public int CompanyDelete(object companyDetails)
        {
            // Stays -1 for a non-company, for a negative CompanyID, or when the connection cannot
            // be opened.
            int rows = -1;
            CompanyDetails compDet = companyDetails as CompanyDetails;

            if (compDet != null && compDet.CompanyID >= 0 && obda.Open())
            {
                //delete all patients of this company
                IPatientDetails[] patients = PatientGet(compDet, DateTime.MinValue);
                // DateTime.MinValue is the lowest possible lastAccess bound, and
                // PatientGetSelectCmd raises it to DBUtilities.MinDate. Patients are then deleted
                // one by one, each with its jobs, job blobs, orders and address, before the
                // company row goes. The company's own address is not removed here.
                if (patients != null)
                {
                    for (int i = 0; i < patients.Length; i++)
                    {
                        PatientDelete(patients[i]);
                    }
                }

                // delete company
                SqlCommand cmd = compDet.DeleteCompanyCmd();
                rows = obda.ExecuteNonQuery(cmd);
                obda.Close();
            }
            return rows;
        }

        /// <summary>
        /// Create a new company object.
        /// </summary>
        /// <returns>
        /// ICompanyDetails object.
        /// </returns>
        public ICompanyDetails CompanyNew()
        {
            return new CompanyDetails();
        }

        /// <summary>
        /// Picks the most specific key the object carries: the GUID when it is set, otherwise the
        /// CompanyID when it is not negative, otherwise the object's own search query built from
        /// its other fields.
        /// </summary>
        private static SqlCommand CompanyDetailsCommand(object reference)
        {
            SqlCommand cmd = null;
            CompanyDetails company = reference as CompanyDetails;

            if (company.CompanyGUID != Guid.Empty)
            {
                cmd = CompanyDetails.SelectCompanyCmd(company.CompanyGUID);
            }
            else if (company.CompanyID >= 0)
            {
                cmd = CompanyDetails.SelectCompanyCmd(company.CompanyID);
            }
            else
            {
                cmd = company.BuildQuery();
            }
            return cmd;
        }

        /// <summary>
        /// Returns null when the patient has no company ID, which makes CompanyGet return null.
        /// </summary>
        private static SqlCommand CompanyDetailsWithPatientCommand(object reference)
        {
            SqlCommand cmd = null;
            PatientDetails company = reference as PatientDetails;
            if (company != null && company.CompanyID >= 0)
            {
                cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                // The company ID is an int, so its text form consists only of digits and a sign.
                cmd.CommandText = "select * from CompanyDetails where CompanyID=" + company.CompanyID.ToString();
            }
            return cmd;
        }

        /// <summary>
        /// Finds the company that owns an order's job by walking from job to patient to company.
        /// The JobID is sent as a typed int parameter.
        /// </summary>
        private static SqlCommand CompanyDetailsWithOrderCommand(object reference)
        {
            SqlCommand cmd = null;
            Orders orders = reference as Orders;
            if (orders != null)
            {
                cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                string sql = "SELECT CompanyDetails.CompanyID, CompanyDetails.CompanyName, ";
                sql += "CompanyDetails.CountryID, CompanyDetails.CustomerNumber, ";
                sql += "CompanyDetails.BusinessUnitID, CompanyDetails.Notes, ";
                sql += "CompanyDetails.CompanyGUID, CompanyDetails.AddressID, CompanyDetails.ImportID, ";
                sql += "CompanyDetails.ts ";
                sql += "FROM CompanyDetails INNER JOIN ";
                sql += "PatientDetails ON CompanyDetails.CompanyID = PatientDetails.CompanyID INNER JOIN ";
                sql += "JobIndex ON PatientDetails.PatientID = JobIndex.PatientID ";
                sql += "WHERE (JobIndex.JobID = @JobID)";

                cmd.CommandText = sql;

                SqlParameter param = cmd.Parameters.Add("@JobID", SqlDbType.Int);
                param.Value = orders.JobID;
            }
            return cmd;
        }

        /// <summary>
        /// Same query as for orders, keyed on the job's own JobID.
        /// </summary>
        private static SqlCommand CompanyDetailsWithJobIndexCommand(object reference)
        {
            SqlCommand cmd = null;
            JobIndex job = reference as JobIndex;
            if (job != null)
            {
                cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                string sql = "SELECT CompanyDetails.CompanyID, CompanyDetails.CompanyName, ";
                sql += "CompanyDetails.CountryID, CompanyDetails.CustomerNumber, ";
                sql += "CompanyDetails.BusinessUnitID, CompanyDetails.Notes, ";
                sql += "CompanyDetails.CompanyGUID, CompanyDetails.AddressID, CompanyDetails.ImportID, ";
                sql += "CompanyDetails.ts ";
                sql += "FROM CompanyDetails INNER JOIN ";
                sql += "PatientDetails ON CompanyDetails.CompanyID = PatientDetails.CompanyID INNER JOIN ";
                sql += "JobIndex ON PatientDetails.PatientID = JobIndex.PatientID ";
                sql += "WHERE (JobIndex.JobID = @JobID)";

                cmd.CommandText = sql;

                SqlParameter param = cmd.Parameters.Add("@JobID", SqlDbType.Int);
                param.Value = job.JobID;
            }
            return cmd;
        }

        /// <summary>
        /// Get all or a subset of companies from the database.
        /// </summary>
        /// <param name="reference">A CompanyDetails object being the base list, null for all companies within the database.</param>
        /// <returns>
        /// ICompanyDetails list of companies.
        /// </returns>
        public ICompanyDetails[] CompanyGet(object reference)
        {
            // Null is returned both when nothing matches and when the reference yields no command;
            // an empty array is never returned.
            DataTable dt = null;
            ICompanyDetails[] companyList = null;

            //get all companies
            SqlCommand cmd = CompanyDetails.AllCompaniesCommand();

            // A reference of an unlisted type keeps the all-companies command, so an unexpected
            // object returns every company rather than none.
            if (reference != null)
            {
                if (reference is CompanyDetails)
                {
                    cmd = CompanyDetailsCommand(reference);
                }
                else if (reference is PatientDetails)
                {
                    cmd = CompanyDetailsWithPatientCommand(reference);
                }
                else if (reference is JobIndex)
                {
                    cmd = CompanyDetailsWithJobIndexCommand(reference);
                }
                else if (reference is Orders)
                {
                    cmd = CompanyDetailsWithOrderCommand(reference);
                }
            }

            if (cmd != null)
            {
                dt = obda.QueryDT(cmd, true);

                if (dt != null)
                {
                    dt.TableName = "CompanyDetails";
                    if (dt.Rows.Count > 0)
                    {
                        companyList = new CompanyDetails[dt.Rows.Count];

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            companyList[i] = SetCompanyDetails(dt.Rows[i]);
                        }
                    }
                }
            }

            return companyList;
        }

        /// <summary>
        /// Every column read here must be in the result set. The narrower join queries list exactly
        /// these columns, including ts for later concurrency checks.
        /// </summary>
        private static ICompanyDetails SetCompanyDetails(DataRow row)
        {
            ICompanyDetails compDet = new CompanyDetails();

            compDet.CompanyID = DBUtilities.ConvertToInt(row["CompanyID"]);
            compDet.CompanyName = DBUtilities.ConvertToString(row["CompanyName"]);
            compDet.CountryID = DBUtilities.ConvertToString(row["CountryID"]);
            compDet.CustomerNumber = DBUtilities.ConvertToString(row["CustomerNumber"]);
            compDet.BusinessUnitID = DBUtilities.ConvertToString(row["BusinessUnitID"]);
            compDet.Notes = DBUtilities.ConvertToString(row["Notes"]);
            compDet.CompanyGUID = DBUtilities.ConvertToGUID(row["CompanyGUID"]);
            compDet.AddressID = DBUtilities.ConvertToInt(row["AddressID"]);
            compDet.ImportID = DBUtilities.ConvertToInt(row["ImportID"]);
            compDet.TimeStamp = DBUtilities.ConvertToByteArray(row["ts"]);

            return compDet;
        }

        /// <summary>
        /// Rebuilds a company from the company-level parent values of a blob. A blob without a
        /// non-negative CompanyID yields null. TimeStamp is left unset, so a later save of this
        /// object never raises a timestamp conflict.
        /// </summary>
        private ICompanyDetails CompanyFromBlob(IDataAccessible blob)
        {
            ICompanyDetails compDet = null;

            if (blob != null)
            {
                int compID = DBUtilities.ConvertToID(blob.GetParentValue(ParentDataLevel.CompanyLevel, "CompanyID"));

                if (compID >= 0)
                {
                    compDet = CompanyNew();
                    compDet.CompanyID = compID;
                    compDet.AddressID = DBUtilities.ConvertToID(blob.GetParentValue(ParentDataLevel.CompanyLevel, "AddressID"));
                    compDet.BusinessUnitID = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.CompanyLevel, "BusinessUnitID"));
                    compDet.CompanyGUID = DBUtilities.ConvertToGUID(blob.GetParentValue(ParentDataLevel.CompanyLevel, "CompanyGUID"));
                    compDet.CompanyName = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.CompanyLevel, "CompanyName"));
                    compDet.CountryID = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.CompanyLevel, "CountryID"));
                    compDet.CustomerNumber = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.CompanyLevel, "CustomerNumber"));
                    compDet.ImportID = DBUtilities.ConvertToID(blob.GetParentValue(ParentDataLevel.CompanyLevel, "ImportID"));
                    compDet.Notes = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.CompanyLevel, "Notes"));
                }
            }

            return compDet;
        }

        /// <summary>
        /// A negative ID is never looked up and counts as missing.
        /// </summary>
        private bool CompanyExists(int companyID)
        {
            bool exists = false;

            if (companyID >= 0)
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT CompanyID FROM CompanyDetails WHERE (CompanyID = @CompanyID)";
                cmd.Parameters.AddWithValue("@CompanyID", companyID);

                int foundID = obda.ExecuteScalar(cmd);
                if (foundID >= 0)
                {
                    exists = true;
                }
            }
            return exists;
        }

        #endregion

        #region Groups

        /// <summary>
        /// Remove a single patient from a group.
        /// </summary>
        /// <param name="groupObject">Group to be removed from.</param>
        /// <param name="patientObject">Patient to be removed.</param>
        /// <returns>True if successfuil.</returns>
        public bool GroupRemovePatient(object groupObject, object patientObject)
        {
            // True whenever both objects are given, even when an ID is negative or the patient was
            // not in the group. False only for a null argument.
            bool allOk = false;

            if (groupObject != null && patientObject != null)
            {
                // Direct casts throw InvalidCastException for objects of other types.
                IGroupDetails gp = (IGroupDetails)groupObject;
                IPatientDetails pt = (IPatientDetails)patientObject;

                if (gp.GroupID >= 0 && pt.PatientID >= 0)
                {
                    //check if the patient is assigned to the group
                    SqlCommand cmd = new SqlCommand();
                    // CommandType is not set on this command; SqlCommand defaults to text, so the
                    // statement runs as plain SQL.
                    cmd.CommandText = "SELECT PatientID FROM luPatientGroups WHERE PatientID=@PatientID AND GroupID=@GroupID";
                    SqlParameter prm = cmd.Parameters.Add("@PatientID", SqlDbType.Int);
                    prm.Value = pt.PatientID;
                    prm = cmd.Parameters.Add("@GroupID", SqlDbType.Int);
                    prm.Value = gp.GroupID;

                    int testID = DataAdapter.ExecuteScalar(cmd);
                    // Deleting only after the check keeps the method quiet when the link is
                    // already absent.
                    if (testID >= 0)
                    {
                        //remove the patient from the group
                        cmd = new SqlCommand();
                        cmd.CommandText = "DELETE FROM luPatientGroups WHERE PatientID=@PatientID AND GroupID=@GroupID";
                        cmd.CommandType = CommandType.Text;
                        prm = cmd.Parameters.Add("@PatientID", SqlDbType.Int);
                        prm.Value = pt.PatientID;
                        prm = cmd.Parameters.Add("@GroupID", SqlDbType.Int);
                        prm.Value = gp.GroupID;

                        DataAdapter.ExecuteNonQuery(cmd);
                    }
                }
                allOk = true;
            }

            return allOk;
        }

        /// <summary>
        /// Delete a group and all its links to patients.
        /// </summary>
        /// <param name="groupObject">IGroupDetails or int.</param>
        /// <returns>True if successful.</returns>
        public bool GroupDelete(object groupObject)
        {
            // False for null, for an object that is neither a GroupDetails nor a boxed int, and
            // for a negative ID.
            bool allOk = false;

            if (groupObject != null) //remove group
            {
                int groupID = -1;

                //get groupID
                if (groupObject.GetType().Equals(typeof(GroupDetails)))
                {
                    IGroupDetails group = (IGroupDetails)groupObject;
                    groupID = group.GroupID;
                }
                else if (groupObject.GetType().Equals(typeof(int)))
                {
                    groupID = Convert.ToInt32(groupObject);
                }

                if (groupID >= 0) //delete group
                {
                    // Patient links are removed before the group row, so no luPatientGroups row is
                    // left referring to the deleted group. The patients themselves remain.
                    string sql = "DELETE FROM luPatientGroups WHERE GroupID=" + groupID.ToString(CultureInfo.InvariantCulture);
                    DataAdapter.ExecuteNonQuery(sql);

                    //delete group itself
                    sql = "DELETE FROM GroupDetails WHERE GroupID=" + groupID.ToString(CultureInfo.InvariantCulture);
                    DataAdapter.ExecuteNonQuery(sql);

                    allOk = true;
                }
            }
            return allOk;
        }

        /// <summary>
        /// Add a patient to a group.
        /// </summary>
        /// <param name="groupObject">Group to add to.</param>
        /// <param name="patientObject">Patient to be added.</param>
        /// <returns>True if successful.</returns>
        public bool GroupAddPatient(object groupObject, object patientObject)
        {
            bool allOk = false;

            if (groupObject != null && patientObject != null)
            {
                IGroupDetails gp = (IGroupDetails)groupObject;
                IPatientDetails pt = (IPatientDetails)patientObject;

                if (gp.GroupID >= 0 && pt.PatientID >= 0)
                {
                    //check not already assigned
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandText = "SELECT PatientID FROM luPatientGroups WHERE PatientID=@PatientID AND GroupID=@GroupID";
                    SqlParameter prm = cmd.Parameters.Add("@PatientID", SqlDbType.Int);
                    prm.Value = pt.PatientID;
                    prm = cmd.Parameters.Add("@GroupID", SqlDbType.Int);
                    prm.Value = gp.GroupID;

                    int testID = DataAdapter.ExecuteScalar(cmd);
                    // The existence check keeps the link table free of duplicate patient and group
                    // pairs; adding the same patient twice leaves one row.
                    if (testID < 0) //not found -> assign it
                    {
                        cmd = new SqlCommand();
                        cmd.CommandText = "Insert into luPatientGroups (PatientID, GroupID ) values (@PatientID, @GroupID)";
                        prm = cmd.Parameters.Add("@PatientID", SqlDbType.Int);
                        prm.Value = pt.PatientID;
                        prm = cmd.Parameters.Add("@GroupID", SqlDbType.Int);
                        prm.Value = gp.GroupID;
                        DataAdapter.ExecuteNonQuery(cmd);
                    }
                }
                // As with removal, true only means that both objects were given.
                allOk = true;
            }
            return allOk;
        }

        /// <summary>
        /// Add / Update a group.
        /// </summary>
        /// <param name="groupDetails">IGroupDetails.</param>
        /// <param name="enforceStoring">Force storage even if concurrency has been detected.</param>
        /// <returns>GroupID (-1 if failed).</returns>
        public int GroupAdd(object groupDetails, bool enforceStoring)
        {
            // Returns the key UpdateDatabase reads from the saved row, or -1 when the object is
            // not a group or no row could be prepared.
            int rowID = -1;

            if (groupDetails != null)
            {
                IGroupDetails gp = groupDetails as IGroupDetails;

                if (gp != null)
                {
                    DataRow row;
                    // A non-negative GroupID means an update. The current row is loaded and its ts
                    // compared with the group's TimeStamp unless enforceStoring is set.
                    if (gp.GroupID >= 0)
                    {
                        row = UpdateRow("GroupDetails", "GroupID", gp.GroupID);
                        if (!enforceStoring && HasDataChanged(row, gp.TimeStamp))
                        {
                            string msg = "Another user changed the data for group " + gp.GroupName + "!";
                            throw new DBConcurrencyException(msg);
                        }
                    }
                    else
                    {
                        // CreateNewRow returns a detached row with the GroupDetails schema, which
                        // UpdateDatabase then attaches and inserts.
                        row = CreateNewRow("GroupDetails", "GroupID");
                    }

                    if (row != null)
                    {
                        // Only these four columns are written, and the stored ts is not copied
                        // back into the group object afterwards.
                        row["GroupName"] = gp.GroupName;
                        row["AddressID"] = gp.AddressID;
                        row["ImportID"] = gp.ImportID;
                        row["CompanyID"] = gp.CompanyID;
                        rowID = UpdateDatabase(row);
                    }
                }
            }

            return rowID;
        }

        /// <summary>
        /// Get a new group description.
        /// </summary>
        /// <returns>IGroupDetails object.</returns>
        public IGroupDetails GroupNew()
        {
            return new GroupDetails();
        }

        /// <summary>
        /// Get all or a subset of groups.
        /// </summary>
        /// <param name="reference">A GroupDetails object being the base list
        /// or a GroupID.</param>
        /// <returns>IGroupDetails list.</returns>
        public IGroupDetails[] GroupGet(object reference)
        {
            // Null when nothing matches.
            IGroupDetails[] groups = null;
            string sql = "select * from GroupDetails order by GroupName";

            if (reference != null)
            {
                // An exact GroupDetails supplies its own search SQL, and a boxed int selects one
                // group by ID. Anything else, including null, lists all groups by name.
                if (reference.GetType().Equals(typeof(GroupDetails)))
                {
                    GroupDetails gp = (GroupDetails) reference;
                    sql = gp.BuildQuery();
                }
                else if (reference is int)
                {
                    int id = (int)reference;
                    sql = "select * from GroupDetails where GroupID=" + id;
                }
            }

            DataTable dt = obda.QueryDT(sql, true);
            if (dt != null)
            {
                dt.TableName = "GroupDetails";
                if (dt.Rows.Count > 0)
                {
                    groups = new GroupDetails[dt.Rows.Count];

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // GroupID, GroupName, AddressID and ts are filled; ImportID and CompanyID
                        // keep their defaults in the returned objects.
                        IGroupDetails gp = new GroupDetails();
                        gp.GroupID = DBUtilities.ConvertToInt(dt.Rows[i]["GroupID"]);
                        gp.GroupName = DBUtilities.ConvertToString(dt.Rows[i]["GroupName"]);
                        gp.AddressID = DBUtilities.ConvertToInt(dt.Rows[i]["AddressID"]);
                        gp.TimeStamp = DBUtilities.ConvertToByteArray(dt.Rows[i]["ts"]);

                        groups[i] = gp;
                    }
                }
            }

            return groups;
        }

        #endregion

        #region Patients

        /// <summary>
        /// Add a patient to the database.
        /// </summary>
        /// <param name="patientDetails">IPatientDetails.</param>
        /// <param name="addressDetails">IAddressDetails.</param>
        /// <param name="enforceStoring">Force storage even if concurrency was detected.</param>
        /// <returns>-1 if fail, otherwise newly added or updated patientID.</returns>
        public int PatientAdd(object patientDetails, object addressDetails, bool enforceStoring)
        {
            // Returns the patient's ID after a successful insert or update, otherwise -1.
            int patID = -1;
            PatientDetails patientDet = patientDetails as PatientDetails;

            if (patientDet != null)
            {

                // True means a row with this PatientGUID exists and its ts matches, or
                // enforceStoring is set, so the patient is updated. A mismatch throws
                // DBConcurrencyException from inside the check.
                if (VerifyPatient(patientDet, enforceStoring))
                {
                    // The address is saved first, so the patient row is written with its
                    // AddressID.
                    patientDet.AddressID = AddressAdd(addressDetails, false);

                    //find the patientID
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "SELECT PatientID FROM PatientDetails where PatientGUID LIKE @PatientGUID";
                    cmd.Parameters.AddWithValue("@PatientGUID", patientDet.PatientGUID);
                    // The database ID is re-read by GUID, so the update targets the row found
                    // during verification whatever ID the object carried.
                    patientDet.PatientID = obda.ExecuteScalar(cmd);
                    cmd.Parameters.Clear();

                    cmd = patientDet.BuildUpdateCmd();

                    // Zero affected rows leaves -1; otherwise ID and TimeStamp are refreshed from
                    // the database.
                    if (obda.ExecuteNonQuery(cmd) > 0)
                    {
                        patID = PatientStatusUpdate(patientDet);
                    }
                }
                else
                {
                    patientDet.AddressID = AddressAdd(addressDetails, false);

                    // A new patient without a GUID gets one here, and the refresh by GUID after
                    // the insert depends on it.
                    if (patientDet.PatientGUID == Guid.Empty)
                    {
                        patientDet.PatientGUID = Guid.NewGuid();
                    }

                    SqlCommand cmd = patientDet.BuildInsertCmd();
                    if (obda.ExecuteNonQuery(cmd) > 0)
                    {
                        patID = PatientStatusUpdate(patientDet);
                    }
                }
            }
            return patID;
        }

        /// <summary>
        /// Unlike VerifyCompany, a patient whose GUID row is missing never throws. The method just
        /// returns false, and the patient is inserted.
        /// </summary>
        private bool VerifyPatient(PatientDetails patientDet, bool enforceStoring)
        {
            bool found = false;

            // An empty GUID means a new patient.
            if (patientDet != null && patientDet.PatientGUID != Guid.Empty)
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT ts FROM PatientDetails WHERE (PatientGUID LIKE @PatientGUID)";
                cmd.Parameters.AddWithValue("@PatientGUID", patientDet.PatientGUID);

                DataTable patDT = DataAdapter.QueryDT(cmd, true);

                if (patDT != null && patDT.Rows.Count > 0)
                {
                    found = VerifyPatientTimeStamp(patientDet, patDT.Rows[0], enforceStoring);
                }
                else if (patientDet.PatientID >= 0 && !enforceStoring)
                {
                    found = false;
                }
            }
            return found;
        }

        /// <summary>
        /// Returns true or throws DBConcurrencyException; an object without a TimeStamp never
        /// conflicts.
        /// </summary>
        private static bool VerifyPatientTimeStamp(PatientDetails patientDet, DataRow row, bool enforceStoring)
        {
            bool ok = true;
            if (!enforceStoring && HasDataChanged(row, patientDet.TimeStamp))
            {
                ok = false;
                string msg = "Another user changed the data for Patient " + patientDet.DisplayName + "!";
                throw new DBConcurrencyException(msg);
            }
            return ok;
        }

        /// <summary>
        /// Refreshes ID and TimeStamp by reading the patient back by GUID. Unless exactly one row
        /// matches, the object's current PatientID is returned unchanged.
        /// </summary>
        private int PatientStatusUpdate(PatientDetails patientDet)
        {
            int patID = patientDet.PatientID;

            //retrieve patient id and update timestamp
            IPatientDetails[] patients = PatientGet(patientDet.PatientGUID, DBUtilities.MinDate);
            if (patients != null && patients.Length == 1)
            {
                patID = patients[0].PatientID;
                patientDet.PatientID = patients[0].PatientID;
                patientDet.TimeStamp = patients[0].TimeStamp;
            }
            return patID;
        }

        private static void PatientDataChangedCheck(PatientDetails patientDet, IPatientDetails patientDetFromDB, bool enforceStoring)
        {
            if (!enforceStoring && HasDataChanged(patientDetFromDB.TimeStamp, patientDet.TimeStamp))
            {
                string msg = "Another user changed the data for Patient " + patientDet.DisplayName + "!";
                throw new DBConcurrencyException(msg);
            }
        }

        /// <summary>
        /// Delete a single patient from the database.
        /// </summary>
        /// <param name="patientDetails">Patient to be deleted.</param>
        /// <returns>Rows affected.</returns>
        public int PatientDelete(object patientDetails)
        {
            // Zero is returned when the argument is not a PatientDetails or has a negative ID.
            int rows = 0;
            PatientDetails patientDet = patientDetails as PatientDetails;

            if (patientDet != null && patientDet.PatientID >= 0)
            {
                //delete all jobs for this patient
                DataTable jobDT = GetAllJobs(patientDet.PatientID);
                // Jobs go first, each through JobDelete, so that its blob data and orders are
                // removed as well.
                if (jobDT != null)
                {
                    foreach (DataRow row in jobDT.Rows)
                    {
                        // JobID arrives as the boxed column value; JobDelete acts on it only when
                        // it is an Int32.
                        JobDelete(row["JobID"]);
                    }
                }

                // delete patient's address
                AddressDelete(patientDet.AddressID);

                // The address row is removed before the patient row. The integer ID is formatted
                // with the invariant culture.
                string sql = "delete from PatientDetails where PatientID=" + patientDet.PatientID.ToString(CultureInfo.InvariantCulture);
                rows = DataAdapter.ExecuteNonQuery(sql);
                // Changed is cleared so the object no longer reports pending edits.
                patientDet.Changed = false;
            }
            return rows;
        }

        /// <summary>
        /// Create a new patient object.
        /// </summary>
        /// <returns>IPatientDetails object.</returns>
        public IPatientDetails PatientNew()
        {
            return new PatientDetails();
        }

        /// <summary>
        /// Builds a patient from patient-level blob parent values, or returns null when the blob
        /// holds no non-negative PatientID. TimeStamp stays unset, so saving the result never
        /// raises a concurrency conflict.
        /// </summary>
        private IPatientDetails PatientFromBlob(IDataAccessible blob)
        {
            IPatientDetails patDet = null;

            if (blob != null)
            {
                int patID = DBUtilities.ConvertToID(blob.GetParentValue(ParentDataLevel.PatientLevel, "PatientID"));

                if (patID >= 0)
                {
                    patDet = PatientNew();
                    patDet.PatientID = patID;
                    patDet.AddressID = DBUtilities.ConvertToID(blob.GetParentValue(ParentDataLevel.PatientLevel, "AddressID"));
                    patDet.CompanyID = DBUtilities.ConvertToID(blob.GetParentValue(ParentDataLevel.PatientLevel, "CompanyID"));
                    patDet.DateOfBirth = DBUtilities.ConvertToDateTimeSQL(blob.GetParentValue(ParentDataLevel.PatientLevel, "DateOfBirth"));
                    patDet.FirstName = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.PatientLevel, "FirstName"));
                    patDet.Gender = DBUtilities.ConvertToGender(blob.GetParentValue(ParentDataLevel.PatientLevel, "Gender"));
                    patDet.InsuranceNumber = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.PatientLevel, "InsuranceNumber"));
                    patDet.LastName = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.PatientLevel, "LastName"));
                    patDet.Notes = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.PatientLevel, "Notes"));
                    patDet.PatientGUID = DBUtilities.ConvertToGUID(blob.GetParentValue(ParentDataLevel.PatientLevel, "PatientGUID"));
                }
            }

            return patDet;
        }

        /// <summary>
        /// Check if a patient is a member of a smartgroup.
        /// </summary>
        /// <param name="groupRef">Group to be used for the search.</param>
        /// <param name="patientID">PatientID to be checked.</param>
        /// <returns>True if patient is smember of group.</returns>
        public bool PatientMemberOfGroup(object groupRef, int patientID)
        {
            // Three kinds of group are understood: a job type group, a DataRow carrying a dynamic
            // query, and a static group. Any other object, or null, returns false.
            bool isMember = false;

            if (groupRef != null)
            {
                if (groupRef is JobTypeGroup)
                {
                    JobTypeGroup jtGrp = (JobTypeGroup)groupRef;
                    // An empty job type name returns false without a query.
                    if (jtGrp.JobTypeName.Length > 0)
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.CommandType = CommandType.Text;

                        string sql = "SELECT * ";
                        sql += "FROM JobIndex INNER JOIN ";
                        sql += "PatientDetails ON JobIndex.PatientID = PatientDetails.PatientID ";
                        sql += "WHERE (JobIndex.JobType = @JobType) ";
                        // patientID is an int, so appending it as text adds only digits and a
                        // sign; the job type goes in as a parameter.
                        sql += "AND (PatientDetails.PatientID = " + patientID.ToString() + ")";
                        cmd.CommandText = sql;
                        cmd.Parameters.AddWithValue("@JobType", jtGrp.JobTypeName);

                        // Membership is decided by comparing the scalar the adapter returns with
                        // zero.
                        int myJobs = obda.ExecuteScalar(cmd);
                        if (myJobs > 0)
                        {
                            isMember = true;
                        }
                    }
                }
                else if (groupRef is DataRow)
                {
                    DataRow rowRef = (DataRow)groupRef;
                    // Rows without a query column are not dynamic groups and return false.
                    if (rowRef.Table.Columns.Contains("query"))
                    {
                        //we have a dynamic query
                        SqlCommand cmd = new SqlCommand();
                        cmd.CommandType = CommandType.Text;

                        string sql = (string)rowRef["query"];
                        // The stored query must end where an AND condition can follow. Example:
                        // '... WHERE (x)' becomes '... WHERE (x) AND (PatientDetails.PatientID =
                        // 42)'.
                        sql += " AND (PatientDetails.PatientID = " + patientID.ToString() + ")";
                        cmd.CommandText = sql;

                        int myJobs = obda.ExecuteScalar(cmd);
                        if (myJobs > 0)
                        {
                            isMember = true;
                        }
                    }
                }
                else if (groupRef is IGroupDetails)
                {
                    //check static group
                    IGroupDetails gp = (IGroupDetails)groupRef;

                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandType = CommandType.Text;
                    // The first column selected is PatientID, so a found link counts only when
                    // that value is above zero.
                    string sql = "SELECT PatientID, GroupID FROM luPatientGroups ";
                        sql += "WHERE (PatientID = " + patientID.ToString() + ") ";
                        sql += "AND (GroupID = " + gp.GroupID.ToString() + ") ";
                    cmd.CommandText = sql;

                    int theMember = obda.ExecuteScalar(cmd);
                    if (theMember > 0)
                    {
                        isMember = true;
                    }
                }
            }

            return isMember;
        }

        /// <summary>
        /// Retrieve a patient object from the blob.
        /// </summary>
        /// <param name="blob">IDataAccessible PBD object.</param>
        /// <returns>IPatientDetails.</returns>
        public IPatientDetails PatientGetFromBlob(IDataAccessible blob)
        {
            // Each field is copied only when ParentValueExists reports it; otherwise it keeps the
            // default of a fresh PatientDetails.
            IPatientDetails patDetails = new PatientDetails();

            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "PatientID"))
            {
                patDetails.PatientID = DBUtilities.ConvertToInt(blob.GetParentValue(ParentDataLevel.PatientLevel, "PatientID"));
            }
            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "DateOfBirth"))
            {
                patDetails.DateOfBirth = DBUtilities.ConvertToDateTime(blob.GetParentValue(ParentDataLevel.PatientLevel, "DateOfBirth"));
            }
            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "FirstName"))
            {
                patDetails.FirstName = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.PatientLevel, "FirstName"));
            }
            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "LastName"))
            {
                patDetails.LastName = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.PatientLevel, "LastName"));
            }
            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "Notes"))
            {
                patDetails.Notes = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.PatientLevel, "Notes"));
            }
            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "CompanyID"))
            {
                patDetails.CompanyID = DBUtilities.ConvertToInt(blob.GetParentValue(ParentDataLevel.PatientLevel, "CompanyID"));
            }
            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "PatientGUID"))
            {
                patDetails.PatientGUID = DBUtilities.ConvertToGUID(blob.GetParentValue(ParentDataLevel.PatientLevel, "PatientGUID"));
            }
            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "AddressID"))
            {
                patDetails.AddressID = DBUtilities.ConvertToInt(blob.GetParentValue(ParentDataLevel.PatientLevel, "AddressID"));
            }
            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "Gender"))
            {
                patDetails.Gender = DBUtilities.ConvertToGender(blob.GetParentValue(ParentDataLevel.PatientLevel, "Gender"));
            }
            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "ImportID"))
            {
                patDetails.ImportID = DBUtilities.ConvertToInt(blob.GetParentValue(ParentDataLevel.PatientLevel, "ImportID"));
            }
            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "Photo"))
            {
                patDetails.Photo = DBUtilities.ConvertToByteArray(blob.GetParentValue(ParentDataLevel.PatientLevel, "Photo"));
            }
            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "ts"))
            {
                patDetails.TimeStamp = DBUtilities.ConvertToByteArray(blob.GetParentValue(ParentDataLevel.PatientLevel, "ts"));
            }
            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "InsuranceNumber"))
            {
                patDetails.InsuranceNumber = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.PatientLevel, "InsuranceNumber"));
            }
            if (blob.ParentValueExists(ParentDataLevel.JobLevel, "LastAccess"))
            {
                patDetails.LastAccess = DBUtilities.ConvertToDateTime(blob.GetParentValue(ParentDataLevel.PatientLevel, "LastAccess"));
            }
            return patDetails;
        }
        
        /// <summary>
        /// Get a patient or all patients from the database.
        /// </summary>
        /// <param name="reference">Object on which to search the patients</param>
        /// <param name="lastAccess">Oldest LastAccess date (using this is only used if reference is non specific group e.g. companyID).</param>
        /// <returns>IPatientDetails list.</returns>
        public IPatientDetails[] PatientGet(object reference, DateTime lastAccess)
        {
            // Null is returned when the reference yields no command, when the query fails, or when
            // nothing matches.
            IPatientDetails[] patList = null;
            DataTable dt = null;
            // Builds the select for the reference type. PatientDetails and GroupDetails references
            // get their LastAccess overwritten as a side effect.
            SqlCommand cmd = PatientGetSelectCmd(reference, lastAccess);

            if (cmd != null)
            {
                try
                {
                    // A failing query is written to the console and treated as an empty result
                    // instead of propagating.
                    dt = obda.QueryDT(cmd, true);
                }
                catch (Exception qEx)
                {
                    Console.WriteLine(qEx.Message);
                    dt = null;
                }

                //if we search patrient using PatientDetails object as reference
                //we get duplicates back
                if (dt != null)
                {
                    dt.TableName = "PatientDetails";

                    if (dt.Rows.Count > 0)
                    {
                        // Rows are sorted by PatientID so duplicates become neighbours, then every
                        // repeat after the first is removed.
                        DataView dv = PatientDetailsView(dt);
                        dv = RemoveDuplicateRows(dv);

                        patList = new PatientDetails[dv.Count];

                        for (int i = 0; i < dv.Count; i++)
                        {
                            patList[i] = SetPatientDetails(dv[i]);
                            // Each patient raises ActionProgress with its last name and index,
                            // with maxValue passed as 0.
                            RaiseActionProgressEvent(patList[i].LastName, i, 0);
                        }
                    }
                }
            }
            return patList;
        }

        /// <summary>
        /// GetRowValue returns null for columns the query did not select, so narrower queries still
        /// produce objects. The DBUtilities conversions decide what such a null becomes.
        /// </summary>
        private static IPatientDetails SetPatientDetails(DataRowView cr)
        {
            IPatientDetails patDet = new PatientDetails();

            patDet.PatientID = DBUtilities.ConvertToInt(GetRowValue(cr, "PatientID"));
            patDet.DateOfBirth = DBUtilities.ConvertToDateTime(GetRowValue(cr, "DateOfBirth"));
            patDet.FirstName = DBUtilities.ConvertToString(GetRowValue(cr, "FirstName"));
            patDet.LastName = DBUtilities.ConvertToString(GetRowValue(cr, "LastName"));
            patDet.Notes = DBUtilities.ConvertToString(GetRowValue(cr, "Notes"));
            patDet.PatientGUID = DBUtilities.ConvertToGUID(GetRowValue(cr, "PatientGUID"));
            patDet.AddressID = DBUtilities.ConvertToInt(GetRowValue(cr, "AddressID"));
            patDet.Photo = DBUtilities.ConvertToByteArray(GetRowValue(cr, "Photo"));
            patDet.TimeStamp = DBUtilities.ConvertToByteArray(GetRowValue(cr, "ts"));
            // Gender goes through this class's ConvertToGender, which accepts both smallint and
            // int columns.
            patDet.Gender = ConvertToGender(GetRowValue(cr, "Gender"));
            patDet.CompanyID = DBUtilities.ConvertToInt(GetRowValue(cr, "CompanyID"));
            patDet.InsuranceNumber = DBUtilities.ConvertToString(GetRowValue(cr, "InsuranceNumber"));
            // The object is marked unchanged because it mirrors the database row as read.
            patDet.Changed = false;

            return patDet;
        }

        /// <summary>
        /// Returns the found PatientID, or -1 for a negative or unknown ID.
        /// </summary>
        private int PatientExists(int patientID)
        {
            int foundID = -1;

            if (patientID >= 0)
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT PatientID FROM PatientDetails WHERE (PatientID = @PatientID)";
                cmd.Parameters.AddWithValue("@PatientID", patientID);

                int id = obda.ExecuteScalar(cmd);
                if (id >= 0)
                {
                    foundID = id;
                }
            }
            return foundID;
        }

        /// <summary>
        /// Removes rows whose PatientID equals the previous row's, so it depends on the view being
        /// sorted by PatientID. Example: IDs 3, 3, 5 delete index 1, and i-- makes the next pass
        /// examine the 5 that has moved into index 1.
        /// </summary>
        private static DataView RemoveDuplicateRows(DataView dv)
        {
            int lastPatientID = -1;

            if (dv != null && dv.Count > 1 && dv.Table.Columns.Contains("PatientID"))
            {
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRowView rowView = dv[i];
                    int patientID = Convert.ToInt32(rowView["PatientID"]);
                    if (lastPatientID == patientID)
                    {
                        // Deleting through the view hides the row from it at once, which is why
                        // the index steps back.
                        dv.Delete(i);
                        i--;
                    }
                    lastPatientID = patientID;
                }
                // AcceptChanges removes the deleted rows from the table for good.
                dv.Table.AcceptChanges();
            }
            return dv;
        }

        /// <summary>
        /// Returns a view over the table, sorted by PatientID when that column exists and unsorted
        /// otherwise. Returns null for a null table.
        /// </summary>
        private static DataView PatientDetailsView(DataTable dt)
        {
            if (dt != null)
            {
                DataView dv = new DataView(dt);
                if (dt.Columns.Contains("PatientID"))
                {
                    dv.Sort = "PatientID";
                }
                else if (dt.Columns.Contains("PatientID") && dt.Columns.Contains("LastName") && dt.Columns.Contains("FirstName"))
                {
                    dv.Sort = "PatientID, LastName, FirstName";
                }
                return dv;
            }
            return null;
        }

        /// <summary>
        /// Maps each accepted reference type to a select command. An unrecognised type leaves null,
        /// which PatientGet turns into a null result.
        /// </summary>
        private static SqlCommand PatientGetSelectCmd(object reference, DateTime lastAccess)
        {
            SqlCommand cmd = null;

            // Dates earlier than DBUtilities.MinDate, such as DateTime.MinValue, are raised to it
            // before any command uses them.
            if (lastAccess < DBUtilities.MinDate)
            {
                lastAccess = DBUtilities.MinDate;
            }

            if (reference == null)
            {
                cmd = PatientDetails.AllPatients();
            }
            else if (reference is int)
            {
                // An int or a Guid is wrapped in a blank PatientDetails, so the object's own
                // select builder produces the query.
                PatientDetails patDet = new PatientDetails();
                patDet.PatientID = (int)reference;
                cmd = patDet.BuildSelectCmd();
            }
            else if (reference is Guid)
            {
                PatientDetails patDet = new PatientDetails();
                patDet.PatientGUID = (Guid)reference;
                cmd = patDet.BuildSelectCmd();
            }
            else if (reference is PatientDetails)
            {
                PatientDetails patDet = (PatientDetails)reference;
                // The caller's object is modified: its LastAccess becomes the clamped date.
                patDet.LastAccess = lastAccess;
                cmd = patDet.BuildSelectCmd();
            }
            else if (reference is GroupDetails)
            {
                GroupDetails group = (GroupDetails)reference;
                group.LastAccess = lastAccess;
                cmd = group.BuildQueryCmd();
            }
            else if (reference is CompanyDetails)
            {
                // A company becomes a patient template carrying only its CompanyID and the date
                // bound.
                CompanyDetails compDet = (CompanyDetails)reference;
                PatientDetails patDet = new PatientDetails();
                patDet.CompanyID = compDet.CompanyID;
                patDet.LastAccess = lastAccess;
                cmd = patDet.BuildSelectCmd();
            }
            else if (reference is JobTypeGroup)
            {
                // Job type groups, smart groups and query rows are all delegated to the same
                // static builder on PatientDetails.
                cmd = PatientDetails.PatientGetSelectCmd(reference, lastAccess);
            }
            else if (reference is ISmartGroups)
            {
                cmd = PatientDetails.PatientGetSelectCmd(reference, lastAccess);
            }
            else if (reference is DataRow)
            {
                cmd = PatientDetails.PatientGetSelectCmd(reference, lastAccess);
            }

            if (cmd != null)
            {
                // Whichever builder produced the command, it is run as text.
                cmd.CommandType = CommandType.Text;
            }
            return cmd;
        }

        private void StorePatientNoteImages(PatientDetails patientDet)
        {
            if (patientDet.ImageList != null)
            {
                for (int i = 0; i < patientDet.ImageList.Count; i++)
                {
                    IImages image = patientDet.ImageList[i];

                    if (image.Status == ImageStatus.Deleted && image.ImageID >= 0)
                    {
                        image.Owner = "Patient";
                        image.OwnerID = patientDet.PatientID;
                        ImageDelete(image);
                    }

                    if (image.Status == ImageStatus.Added && image.ImageID < 0)
                    {
                        image.Owner = "Patient";
                        image.OwnerID = patientDet.PatientID;
                        ImageAdd(image, true);
                    }
                }
            }
            else
            {
                ImageDeleteAll("Patient", patientDet.PatientID);
            }

            patientDet.ImageList = null;
        }

        /// <summary>
        /// Stamps the patient's LastAccess with the current time. The ID comes from the job when
        /// set, otherwise from the blob's patient-level PatientID, otherwise from a patient object;
        /// a value that is not a boxed int skips the update.
        /// </summary>
        private void UpdatePatientLastAccess(JobIndex jobDetails, object aRef)
        {
            if (aRef != null)
            {
                object patientValue = null;

                if (jobDetails.PatientID >= 0)
                {
                    patientValue = jobDetails.PatientID;
                }
                else if (aRef is IDataAccessible)
                {
                    IDataAccessible accessible = (IDataAccessible)aRef;
                    patientValue = accessible.GetParentValue(ParentDataLevel.PatientLevel, "PatientID");
                }
                else if (aRef is IPatientDetails)
                {
                    patientValue = ((IPatientDetails)aRef).PatientID;
                }

                if (patientValue != null && patientValue is int)
                {
                    int patientID = (int)patientValue;

                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "UPDATE PatientDetails SET LastAccess=@LastAccess where PatientID=@PatientID";
                    SqlParameter prm = cmd.Parameters.Add("@LastAccess", SqlDbType.DateTime);
                    prm.Value = DateTime.Now;
                    prm = cmd.Parameters.Add("@PatientID", SqlDbType.Int);
                    prm.Value = patientID;
                    DataAdapter.ExecuteNonQuery(cmd);

                    // Only a patient object is refreshed afterwards, so its TimeStamp matches the
                    // row as it is after this update.
                    if (aRef is IPatientDetails)
                    {
                        //refresh the timestamp of the passed in patient
                        IPatientDetails patDet = (IPatientDetails)aRef;
                        IPatientDetails patFromDB = PatientGet(patDet.PatientID, patDet.LastAccess)[0];
                        patDet.TimeStamp = patFromDB.TimeStamp;
                    }
                }
            }
        }
        
        #endregion

        #region Technicians
        /// <summary>
        /// Add a technician to the database.
        /// </summary>
        /// <param name="technicianObject">TechnicianDetails object.</param>
        /// <param name="addressObject">AddressDetails object.</param>
        /// <param name="enforceStoring">If true save even if concurrency was detected.</param>
        /// <returns>The technicians ID in the database.</returns>
        public int TechnicianAdd(object technicianObject, object addressObject, bool enforceStoring)
        {
            // Stays -1 when the argument is not a TechnicianDetails or the connection cannot be
            // opened.
            int techID = -1;
            TechnicianDetails technicianDetails = technicianObject as TechnicianDetails;

            if (technicianDetails != null)
            {
                if (obda.Open())
                {
                    // The address is saved before the technician in both paths, so the technician
                    // row carries its AddressID.
                    technicianDetails.AddressID = AddressAdd(addressObject, false);

                    if (technicianDetails.TechnicianID >= 0)
                    {
                        SqlCommand cmd = new SqlCommand("SELECT ts FROM TechnicianDetails WHERE TechnicianID=@TechnicianID");
                        cmd.Parameters.AddWithValue("@TechnicianID", technicianDetails.TechnicianID);
                        DataTable tsDT = obda.QueryDT(cmd, true);
                        // A missing row is not a conflict. Only an existing row whose ts differs
                        // from the object's TimeStamp throws, and only without enforceStoring.
                        if (!enforceStoring && tsDT != null && tsDT.Rows.Count > 0 && HasDataChanged(tsDT.Rows[0], technicianDetails.TimeStamp))
                        {
                            string msg = "Another user changed the data for technician " + technicianDetails.LastName + "!";
                            throw new DBConcurrencyException(msg);
                        }
                        cmd = technicianDetails.UpdateCommand();
                        // The update command is run as a query, and its first result row supplies
                        // the new ts.
                        DataTable techDT = obda.QueryDT(cmd, true);
                        if (techDT != null)
                        {
                            technicianDetails.TimeStamp = DBUtilities.ConvertToByteArray(techDT.Rows[0]["ts"]);
                            techID = technicianDetails.TechnicianID;
                        }
                    }
                    else
                    {
                        // New technicians get a GUID before the insert.
                        if (technicianDetails.TechnicianGUID == Guid.Empty)
                        {
                            technicianDetails.TechnicianGUID = Guid.NewGuid();
                        }

                        SqlCommand cmd = technicianDetails.InsertCommand();
                        if (obda.ExecuteNonQuery(cmd) > 0)
                        {
                            // TechnicianID and ts are read back with the identity command after a
                            // successful insert.
                            techID = SyncTechnicianTimeStamp(technicianDetails, obda);
                        }
                    }
                }
            }
            return techID;
        }

        /// <summary>
        /// When no row comes back, the previous TechnicianID is returned unchanged.
        /// </summary>
        private static int SyncTechnicianTimeStamp(TechnicianDetails techDet, IOBDataAdapter da)
        {
            SqlCommand cmd = techDet.IdentityCommand();
            DataTable techDT = da.QueryDT(cmd, true);

            if (techDT != null && techDT.Rows.Count > 0)
            {
                techDet.TechnicianID = DBUtilities.ConvertToInt(techDT.Rows[0]["TechnicianID"]);
                techDet.TimeStamp = DBUtilities.ConvertToByteArray(techDT.Rows[0]["ts"]);
            }
            return techDet.TechnicianID;
        }

        /// <summary>
        /// Delete a technician from the database.
        /// </summary>
        /// <param name="technicianObject">TechnicianDetails.</param>
        public void TechnicianDelete(object technicianObject)
        {
            // The address goes first, then the technician row.
            TechnicianDetails technicianDetails = technicianObject as TechnicianDetails;
            if (technicianDetails != null)
            {
                AddressDelete(technicianDetails.AddressID);

                SqlCommand cmd = technicianDetails.DeleteCommand();
                DataAdapter.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Create a new technican object.
        /// </summary>
        /// <returns>TechnicianDetails object.</returns>
        public ITechnicianDetails TechnicianNew()
        {
            return new TechnicianDetails();
        }

        /// <summary>
        /// Get technicians from the database.
        /// </summary>
        /// <param name="reference">If null returns all technicians otherwise passed in tehcnician object</param>
        /// <returns>ITechnicianDetails array.</returns>
        public ITechnicianDetails[] TechnicianGet(object reference)
        {
            // Accepted references: a TechnicianDetails template, a boxed int ID, a CompanyDetails,
            // or null for all technicians ordered by last name. Any other type returns null.
            SqlCommand cmd = null;
            int techID = -1;
            ITechnicianDetails[] techniciansList = null;

            if (reference != null)
            {
                if (reference is TechnicianDetails)
                {
                    TechnicianDetails techDet = (TechnicianDetails)reference;
                    cmd = techDet.SelectCommand();
                }
                else if (reference is Int32)
                {
                    TechnicianDetails techDet = (TechnicianDetails)TechnicianNew();
                    techDet.TechnicianID = (int)reference;
                    cmd = techDet.SelectCommand();
                }
                else if (reference is CompanyDetails)
                {
                    CompanyDetails compDet = (CompanyDetails)reference;
                    cmd = new SqlCommand();
                    cmd.CommandType = CommandType.Text;
                    // CompanyID is an int, so the concatenated text is only digits and a sign.
                    cmd.CommandText = "SELECT TechnicianDetails.* FROM TechnicianDetails WHERE (CompanyID = " + compDet.CompanyID + ")";
                }
            }
            else
            {
                cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "select * from TechnicianDetails order by LastName";
            }

            if (cmd != null)
            {
                DataTable dtTechnicians = obda.QueryDT(cmd, true);

                if (dtTechnicians != null)
                {
                    dtTechnicians.TableName = "TechnicianDetails";

                    if (dtTechnicians.Rows.Count > 0)
                    {
                        techniciansList = new TechnicianDetails[dtTechnicians.Rows.Count];

                        for (int i = 0; i < dtTechnicians.Rows.Count; i++)
                        {
                            techID = DBUtilities.ConvertToInt(dtTechnicians.Rows[i]["TechnicianID"]);

                            TechnicianDetails tin = new TechnicianDetails();
                            tin.TechnicianID = techID;
                            tin.FirstName = DBUtilities.ConvertToString(dtTechnicians.Rows[i]["FirstName"]);
                            tin.LastName = DBUtilities.ConvertToString(dtTechnicians.Rows[i]["LastName"]);
                            tin.ImportID = DBUtilities.ConvertToInt(dtTechnicians.Rows[i]["ImportID"]);
                            tin.AddressID = DBUtilities.ConvertToInt(dtTechnicians.Rows[i]["AddressID"]);
                            tin.TechnicianGUID = DBUtilities.ConvertToGUID(dtTechnicians.Rows[i]["TechnicianGUID"]);
                            tin.TimeStamp = DBUtilities.ConvertToByteArray(dtTechnicians.Rows[i]["ts"]);
                            techniciansList[i] = tin;

                            // Progress is reported per technician with its last name.
                            RaiseActionProgressEvent(tin.LastName, i, 0);
                        }
                    }
                }
            }
            return techniciansList;
        }
        #endregion

        #region Jobs

        /// <summary>
        /// Check if a given reference.jobref (same patient) exists in the database.
        /// </summary>
        /// <param name="reference">JobIndex.</param>
        /// <returns>True if it exists, false otherwise.</returns>
        public bool JobRefExists(object reference)
        {
            // True when at least one JobIndex row for this patient carries the same customer job
            // reference and a JobID above zero.
            bool jobExists = false;
            string sql = string.Empty;
            if (reference != null)
            {
                IJobIndex job = reference as IJobIndex;
                if (job != null)
                {
                    sql += "SELECT JobID ";
                    sql += "FROM JobIndex ";
                    sql += "WHERE ";
                    // The patient ID is formatted with the current culture; the reference itself
                    // goes in as a parameter.
                    sql += "(PatientID = " + job.PatientID.ToString(CultureInfo.CurrentCulture) + ") ";
                    sql += "AND ";
                    sql += "(CustomersJobRef = @CustomersJobRef)";

                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql;
                    // A null reference is searched as the empty string.
                    cmd.Parameters.AddWithValue("@CustomersJobRef", job.CustomersJobRef ?? string.Empty);

                    DataTable dt = obda.QueryDT(cmd, true);
                    if (dt != null)
                    {
                        dt.TableName = "JobIndex";
                    }

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        int id = 0;
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            id = DBUtilities.ConvertToInt(dt.Rows[i]["JobID"]);
                            if (id > 0)
                            {
                                jobExists = true;
                                break;
                            }
                        }
                    }
                }
            }
            return jobExists;
        }

        /// <summary>
        /// Add a job to the database.
        /// </summary>
        /// <param name="job">IJobIndex object or JobID.</param>
        /// <param name="data">IDataAccessible object.</param>
        /// <param name="enforceStoring">Store even if concurrency is detected.</param>
        /// <param name="append">
        /// Creates a separate job (new ID/timestamp etc) holding the passed in information.
        /// This is used for jobs that have been appended to one another.
        /// </param>
        /// <returns>JobID in the db as an int.</returns>
        public int JobAdd(object job, object data, bool enforceStoring, bool append)
        {
            // For a job object with data that is neither a blob nor a patient, this stays -1 and
            // no blob is stored.
            int jobID = -1;
            JobIndex jobDetails = null;

            // An IJobIndex is cast to JobIndex, so only that implementation is accepted here.
            if (job is IJobIndex)
            {
                jobDetails = (JobIndex)job;

                // A normal save first compares the job's ts and creates the blob's company and
                // patient when they are missing. Appended jobs skip both steps.
                if (!append)
                {
                    BeforeJobAdd(jobDetails, enforceStoring, data);
                }

                if (data is IDataInspectable)
                {
                    IDataInspectable dataBlob = (IDataInspectable)data;
                    // With a blob the job is inserted, updated or replaced, depending on append
                    // and on the blob's NewJob flag.
                    jobID = JobAddWithDatablob(jobDetails, dataBlob, append);
                }
                else if (data is IPatientDetails)
                {
                    IPatientDetails patDet = (IPatientDetails)data;
                    jobID = JobAddWithPatientDetails(jobDetails, patDet, append);
                }
            }
            else if (job is Int32)
            {
                // A boxed int re-stores data for an existing job: the job is loaded, and the
                // timestamp refresh and blob storage below run for it.
                jobID = (int)job;

                IJobIndex[] jobIndices = JobGet(jobID, null, JobSort.NoSort);
                if (jobIndices != null && jobIndices.Length > 0)
                {
                    jobDetails = (JobIndex)jobIndices[0];
                }
            }

            // The timestamp refresh comes before StoreBlob, so the job object carries the database
            // ts after the insert or update. StoreBlob acts only when data is a blob.
            if (jobDetails != null && jobID >= 0)
            {
                // retrieve and store the timestamp given the job id
                UpdateJobTimestamp(jobDetails);

                //Store the datablob
                StoreBlob(jobDetails.JobID, jobDetails, data, false);
            }

            return jobID;
        }

        private static void VerifyJob(JobIndex jobDetails)
        {
        }

        /// <summary>
        /// Runs before a normal save. Without enforceStoring a differing ts throws
        /// DBConcurrencyException, while a job not yet in the database has no ts and passes. It
        /// then creates the blob's company and patient when missing and writes their new IDs back
        /// into the blob.
        /// </summary>
        private void BeforeJobAdd(JobIndex jobDetails, bool enforceStoring, object data)
        {
            if (!enforceStoring)
            {
                // retrieve and compare the timestamp given the job id
                byte[] ts = JobTimeStampGet(jobDetails.JobID);
                if (HasDataChanged(ts, jobDetails.TimeStamp))
                {
                    string msg = "Another user changed the data for this job: " + jobDetails.CustomersJobRef + "!";
                    throw new DBConcurrencyException(msg);
                }
            }

            // A negative company ID skips the patient check.
            int cmpID = EnsureCompanyExists(data);

            if (cmpID >= 0 && PatientExists(jobDetails.PatientID) < 0)
            {
                IDataAccessible accessible = data as IDataAccessible;
                // A blob without a patient ID yields null here, and the job is then saved with its
                // PatientID as it stands.
                IPatientDetails patDet = PatientFromBlob(accessible);

                if (patDet != null)
                {
                    // The new patient ID is written into both the patient level and the job level
                    // of the blob, so the parent data stored later agrees with the job row.
                    int newPatID = PatientAdd(patDet, null, false);

                    if (newPatID >= 0)
                    {
                        jobDetails.PatientID = newPatID;
                        accessible.SetParentValue(ParentDataLevel.PatientLevel, "PatientID", newPatID);
                        accessible.SetParentValue(ParentDataLevel.JobLevel, "PatientID", newPatID);
                    }
                    else
                    {
                        throw new ArgumentException("Patient does not exist!", "Job Add");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the blob's CompanyID, or -1 when the blob has none. A company missing from the
        /// database is created from the blob with enforceStoring on, and its new ID replaces the
        /// old one at the company and patient levels.
        /// </summary>
        private int EnsureCompanyExists(object data)
        {
            int compID = -1;

            IDataAccessible accessible = data as IDataAccessible;

            if (accessible != null)
            {
                compID = DBUtilities.ConvertToID(accessible.GetParentValue(ParentDataLevel.CompanyLevel, "CompanyID", -1));
                if (compID >= 0 && !CompanyExists(compID))
                {
                    ICompanyDetails compDet = CompanyFromBlob(accessible);
                    if (compDet != null)
                    {
                        compID = CompanyAdd(compDet, null, true);
                        if (compID >= 0)
                        {
                            accessible.SetParentValue(ParentDataLevel.CompanyLevel, "CompanyID", compID);
                            accessible.SetParentValue(ParentDataLevel.PatientLevel, "CompanyID", compID);
                        }
                        else
                        {
                            throw new ArgumentException("Company does not exist!", "Job Add");
                        }
                    }
                }
            }

            return compID;
        }

        /// <summary>
        /// Leaves TimeStamp unchanged when the job has no ID or no row is found.
        /// </summary>
        private void UpdateJobTimestamp(JobIndex jobDetails)
        {
            if (jobDetails.JobID >= 0)
            {
                byte[] ts = JobTimeStampGet(jobDetails.JobID);
                if (ts != null)
                {
                    jobDetails.TimeStamp = ts;
                }
            }
        }

        /// <summary>
        /// Updates the patient's LastAccess first. Appending always inserts a separate job.
        /// Otherwise the job is looked up with its own select and updated when exactly one row
        /// matches; two matching rows, or none, lead to an insert.
        /// </summary>
        private int JobAddWithPatientDetails(JobIndex jobDetails, IPatientDetails patientDetails, bool append)
        {
            int jobID = -1;

            UpdatePatientLastAccess(jobDetails, patientDetails);

            if (append)
            {
                // Clearing the ID makes JobInsert stamp DateCreated with the current time.
                jobDetails.JobID = -1;
                jobID = JobInsert(jobDetails);
            }
            else
            {
                IJobIndex[] jobs = JobGet(jobDetails, null, JobSort.NoSort);
                if (jobs != null && jobs.Length == 1)
                {
                    jobDetails.JobID = jobs[0].JobID;
                    jobID = JobUpdate(jobDetails);
                }
                else
                {
                    jobDetails.JobID = -1;
                    jobID = JobInsert(jobDetails);
                }
            }
            return jobID;
        }

        /// <summary>
        /// Three outcomes. Append always inserts. A blob flagged NewJob updates a single match, or
        /// else deletes any job with the same reference for this patient and inserts a fresh one.
        /// Other blobs update a single match or insert.
        /// </summary>
        private int JobAddWithDatablob(JobIndex jobDetails, IDataInspectable blob, bool append)
        {
            int jobID = -1;

            UpdatePatientLastAccess(jobDetails, blob);

            if (append)
            {
                jobDetails.JobID = -1;
                jobID = JobInsert(jobDetails);
            }
            else if (NewJob(blob))
            {
                IJobIndex[] jobs = JobGet(jobDetails, null, JobSort.NoSort);
                if (jobs != null && jobs.Length == 1)
                {
                    jobDetails.JobID = jobs[0].JobID;
                    jobID = JobUpdate(jobDetails);
                }
                else
                {
                    //remove an existing job with the same reference for this patient
                    IJobIndex existingJob = LookForJob(jobDetails);
                    // The old job is removed with its blob data and orders before the new one is
                    // inserted, so the patient keeps one job for that reference.
                    if (existingJob != null)
                    {
                        JobDelete(existingJob);
                    }
                    jobDetails.JobID = -1;
                    jobID = JobInsert(jobDetails);
                }
            }
            else
            {
                IJobIndex[] jobs = JobGet(jobDetails, null, JobSort.NoSort);
                if (jobs != null && jobs.Length == 1)
                {
                    jobDetails.JobID = jobs[0].JobID;
                    jobID = JobUpdate(jobDetails);
                }
                else
                {
                    jobDetails.JobID = -1;
                    jobID = JobInsert(jobDetails);
                }
            }
            return jobID;
        }

        /// <summary>
        /// Only the first row found by reference and patient ID is returned, with its orders loaded
        /// along with it.
        /// </summary>
        private IJobIndex LookForJob(IJobIndex jobDetails)
        {
            IJobIndex foundJob = null;

            SqlCommand cmd = ((JobIndex)jobDetails).SelectWithRefPatientIdCmd();
            DataTable dt = obda.QueryDT(cmd, true);
            if (dt != null && dt.Rows.Count > 0)
            {
                foundJob = CopyJobDetailsIntoJobList(dt, 0);
            }
            return foundJob;
        }

        /// <summary>
        /// Anything that is not a blob counts as not new.
        /// </summary>
        private static bool NewJob(object objBlob)
        {
            bool isNew = false;

            if (objBlob != null && objBlob is IDataInspectable)
            {
                IDataInspectable blob = (IDataInspectable)objBlob;
                isNew = blob.NewJob;
            }
            return isNew;
        }

        /// <summary>
        /// The orders subquery keeps only the latest DateSent per job, so each job appears once
        /// however many orders it has. Every sort orders by JobType first, and NoSort sorts the
        /// same way as ModifiedASC.
        /// </summary>
        private static string JobsForPatient(int patientID, JobSort sort)
        {
            string sql = string.Empty;

            sql = "SELECT JobIndex.JobID, JobIndex.CustomersJobRef, JobIndex.DateCreated, ";
            sql += "JobIndex.DateSaved, JobIndex.JobType, JobIndex.PatientID, JobIndex.JobGUID, ";
            sql += "JobIndex.ts, JobIndex.Notes, JobIndex.Deliverables, JobIndex.Status, ";
            sql += "JobIndex.Application, JobIndex.AppVersion, Orders.DateSent ";
            sql += "FROM JobIndex LEFT OUTER JOIN (SELECT JobID, MAX(DateSent) AS DateSent FROM Orders GROUP BY JobID) AS Orders ON JobIndex.JobID = Orders.JobID ";
            // patientID is an int, so only digits and a sign are appended.
            sql += "WHERE (JobIndex.PatientID = " + patientID.ToString() + ")";

            switch (sort)
            {
                case JobSort.CreatedASC:
                    sql += " ORDER BY JobType, DateCreated ASC";
                    break;
                case JobSort.CreatedDESC:
                    sql += " ORDER BY JobType, DateCreated DESC";
                    break;
                case JobSort.ModifiedASC:
                    sql += " ORDER BY JobType, DateSaved ASC";
                    break;
                case JobSort.ModifiedDESC:
                    sql += " ORDER BY JobType, DateSaved DESC";
                    break;
                case JobSort.NoSort:
                    sql += " ORDER BY JobType, DateSaved ASC";
                    break;
            }
            return sql;
        }

        /// <summary>
        /// Returns the new JobID read back after the insert, or -1 when the insert reports a
        /// negative row count.
        /// </summary>
        private int JobInsert(JobIndex jobDetails)
        {
            int jobID = -1;

            // DateSaved is set to the current time on every insert.
            jobDetails.DateSaved = DateTime.Now;

            DateTime created = jobDetails.DateCreated;
            DateTime createdDate = created.Date;
            // DateCreated becomes now when its date is at or before DBUtilities.MinDate's date, or
            // when the job has no ID yet. Every caller in this class sets JobID to -1 first, so
            // each job inserted here gets the current time.
            if (createdDate.CompareTo(DBUtilities.MinDate.Date) <= 0)
            {
                jobDetails.DateCreated = DateTime.Now;
            }
            else if (jobDetails.JobID < 0)
            {
                jobDetails.DateCreated = DateTime.Now;
            }

            // Anything other than a 32-character GUID string is replaced by a new GUID in N
            // format, which is 32 hex digits without hyphens. Example: an empty string, or a
            // hyphenated 36-character GUID, is replaced.
            if (jobDetails.JobGUID.Length != 32)
            {
                jobDetails.JobGUID = Guid.NewGuid().ToString("N");
            }

            SqlCommand cmd = jobDetails.BuildInsertCmd();
            // LastError is cleared so that afterwards it reflects only this insert.
            obda.LastError = string.Empty;
            // Zero affected rows still counts as success here; only a negative count means
            // failure.
            if (obda.ExecuteNonQuery(cmd) >= 0)
            {
                jobID = GetJobIndexJobID(jobDetails, obda);
            }
            return jobID;
        }

        /// <summary>
        /// Reads JobID and ts from the identity query into the job. When nothing comes back, the
        /// job's previous ID is returned.
        /// </summary>
        private static int GetJobIndexJobID(IJobIndex jobDetails, IOBDataAdapter da)
        {
            SqlCommand cmd = JobIndex.BuildMaxIdentityCmd(jobDetails);
            DataTable jobDT = da.QueryDT(cmd, true);

            if (jobDT != null && jobDT.Rows.Count > 0)
            {
                jobDetails.JobID = DBUtilities.ConvertToInt(jobDT.Rows[0]["JobID"]);
                jobDetails.TimeStamp = DBUtilities.ConvertToByteArray(jobDT.Rows[0]["ts"]);
            }
            return jobDetails.JobID;
        }

        /// <summary>
        /// Returns the job's ID whatever the update affects. DateSaved is stamped first so the
        /// update writes the current time.
        /// </summary>
        private int JobUpdate(JobIndex jobDetails)
        {
            jobDetails.DateSaved = DateTime.Now;
            int jobID = jobDetails.JobID;

            SqlCommand cmd = jobDetails.BuildUpdateCmd();
            if (cmd != null)
            {
                obda.ExecuteNonQuery(cmd);
            }
            return jobID;
        }

        /// <summary>
        /// Returns null when the job does not exist, and HasDataChanged treats null as no conflict.
        /// </summary>
        private byte[] JobTimeStampGet(int jobID)
        {
            byte[] ts = null;

            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "SELECT ts FROM JobIndex WHERE (JobID=@JobID)";
            cmd.Parameters.AddWithValue("@JobID", jobID);

            DataTable dt = obda.QueryDT(cmd, true);
            if (dt != null && dt.Rows.Count > 0)
            {
                ts = DBUtilities.ConvertToByteArray(dt.Rows[0]["ts"]);
            }
            return ts;
        }

        /// <summary>
        /// Delete a job from the database.
        /// </summary>
        /// <param name="job">IJobIndex object or JobID.</param>
        /// <returns>Rows affected.</returns>
        /// 
        public int JobDelete(object job)
        {
            // rows counts only the JobIndex delete; blob and order deletions are not included.
            int rows = 0;
            int id = -1;

            // A JobIndex object or a boxed Int32 supplies the ID. Other values, such as an Int64,
            // leave -1 and nothing is deleted.
            if (job is JobIndex)                 //we have a JobIndex object
            {
                IJobIndex jobDetails = (IJobIndex)job;
                id = jobDetails.JobID;
            }
            else if (job is Int32)                       //we have a jobID
            {
                id = Convert.ToInt32(job);
            }

            if (id >= 0)
            {
                //delete Job Index
                rows = obda.ExecuteNonQuery("DELETE FROM JobIndex WHERE JobID=" + id.ToString());

                // A separate BlobData on the shared adapter removes the job's blob data; the
                // lazily created blobData field is not used here.
                BlobData bData = new BlobData();
                //delete blob data
                bData.DataAdapter = obda;
                bData.DeleteJobData(id);

                //delete blob information in orders
                DataTable dt = obda.QueryDT("select OrderID from Orders WHERE JobID=" + id.ToString(), true);

                // Order IDs are read before the orders are deleted, because afterwards they could
                // no longer be selected to remove each order's blob data.
                if (dt != null && dt.Rows.Count > 0)
                {
                    obda.ExecuteNonQuery("DELETE FROM Orders WHERE JobID=" + id.ToString());
                    foreach (DataRow row in dt.Rows)
                    {
                        int jobID = DBUtilities.ConvertToInt(row["OrderID"]);
                        bData.DeleteOrderData(jobID);
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// Create a new job.
        /// </summary>
        /// <returns>IJobIndex object.</returns>
        public IJobIndex JobNew()
        {
            return new JobIndex();
        }

        /// <summary>
        /// Get a job from a Blob.
        /// </summary>
        /// <returns>IJobIndex object.</returns>
        public IJobIndex JobGetFromBlob(IDataStorable blob)
        {

           // Copies each job-level parent value the blob reports as present; absent values keep
           // the defaults of a new JobIndex.
           IJobIndex jobDetails = new JobIndex();
           if (blob.ParentValueExists(ParentDataLevel.JobLevel, "JobID"))
           {
               jobDetails.JobID = DBUtilities.ConvertToInt(blob.GetParentValue(ParentDataLevel.JobLevel, "JobID"));
           }
           if (blob.ParentValueExists(ParentDataLevel.JobLevel, "Deliverables"))
           {
               jobDetails.Deliverables = DBUtilities.ConvertToDeliverablesType(blob.GetParentValue(ParentDataLevel.JobLevel, "Deliverables"));
           }
           if (blob.ParentValueExists(ParentDataLevel.JobLevel, "CustomersJobRef"))
           {
               jobDetails.CustomersJobRef = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.JobLevel, "CustomersJobRef"));
           }
           if (blob.ParentValueExists(ParentDataLevel.JobLevel, "DateCreated"))
           {
               jobDetails.DateCreated = DBUtilities.ConvertToDateTime(blob.GetParentValue(ParentDataLevel.JobLevel, "DateCreated"));
           }
           if (blob.ParentValueExists(ParentDataLevel.JobLevel, "DateSaved"))
           {
               jobDetails.DateSaved = DBUtilities.ConvertToDateTime(blob.GetParentValue(ParentDataLevel.JobLevel, "DateSaved"));
           }
           if (blob.ParentValueExists(ParentDataLevel.JobLevel, "JobType"))
           {
               jobDetails.JobType = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.JobLevel, "JobType"));
           }
           if (blob.ParentValueExists(ParentDataLevel.JobLevel, "PatientID"))
           {
               jobDetails.PatientID = DBUtilities.ConvertToInt(blob.GetParentValue(ParentDataLevel.JobLevel, "PatientID"));
           }
           if (blob.ParentValueExists(ParentDataLevel.JobLevel, "JobGUID"))
           {
               jobDetails.JobGUID = DBUtilities.ConvertToGUIDString(blob.GetParentValue(ParentDataLevel.JobLevel, "JobGUID"));
           }
           if (blob.ParentValueExists(ParentDataLevel.JobLevel, "ts"))
           {
               jobDetails.TimeStamp = DBUtilities.ConvertToByteArray(blob.GetParentValue(ParentDataLevel.JobLevel, "ts"));
           }
           if (blob.ParentValueExists(ParentDataLevel.JobLevel, "Status"))
           {
               jobDetails.Status = DBUtilities.ConvertToInt(blob.GetParentValue(ParentDataLevel.JobLevel, "Status"));
           }
           if (blob.ParentValueExists(ParentDataLevel.JobLevel, "Notes"))
           {
               jobDetails.Notes = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.JobLevel, "Notes"));
           }
           if (blob.ParentValueExists(ParentDataLevel.JobLevel, "Application"))
           {
               jobDetails.Application = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.JobLevel, "Application"));
           }
           if (blob.ParentValueExists(ParentDataLevel.JobLevel, "AppVersion"))
           {
               jobDetails.AppVersion = DBUtilities.ConvertToString(blob.GetParentValue(ParentDataLevel.JobLevel, "AppVersion"));
           }
            return jobDetails;
        }

        /// <summary>
        /// Get the list of jobs for a patient, alternatively store a PBD in the passed object.
        /// </summary>
        /// <param name="reference">The job or patient the list is based on.</param>
        /// <param name="blob">The object in which to store the PBD.</param>
        /// <param name="sort">How to sort the jobs.</param>
        /// <returns>A list of IJobIndex objects.</returns>
        public IJobIndex[] JobGet(object reference, object blob, JobSort sort)
        {
            // Null when nothing matches.
            IJobIndex[] jobs = null;

            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "SELECT * FROM JobIndex";

            // A JobIndex supplies its own select with the sort, and a Guid, an int or a
            // PatientDetails get the queries built below. Anything else runs the initial SELECT *
            // FROM JobIndex, returning every job.
            if (reference is JobIndex)
            {
                cmd = JobIndexSqlCmd(reference, cmd, sort);
            }
            else if (reference is Guid)
            {
                cmd = JobGuidSqlCmd(reference, cmd);
            }
            else if (reference is Int32)
            {
                cmd = JobIdSqlCmd(reference, cmd);
            }
            else if (reference is PatientDetails)
            {
                cmd = PatientIdSqlCmd(reference, cmd, sort);
            }

            DataTable dt = obda.QueryDT(cmd, true);
            if (dt != null)
            {
                dt.TableName = "JobIndex";

                if (dt.Rows.Count > 0)
                {
                    jobs = new JobIndex[dt.Rows.Count];

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Each job also loads its orders, which costs one extra query per row.
                        jobs[i] = CopyJobDetailsIntoJobList(dt, i);
                    }
                }

                // The blob is filled only when exactly one job matched; with several or none, the
                // blob argument is ignored.
                if (jobs != null && jobs.Length == 1)
                {
                    IDataInspectable inspBlob = blob as IDataInspectable;
                    if (inspBlob != null)
                    {
                        FillBlob(jobs[0], inspBlob, dt);
                    }
                }
            }
            return jobs;
        }

        /// <summary>
        /// Loads a stored job into a blob: first the data rows, then the packed additional data,
        /// then the parent tables, then the version owners. Finally AcceptChanges leaves the
        /// freshly loaded blob with no pending edits.
        /// </summary>
        private void FillBlob(IJobIndex jobDetails, IDataInspectable inspBlob, DataTable dt)
        {
            BlobData bData = new BlobData();
            bData.DataAdapter = obda;
            bData.FindJobData(jobDetails.JobID, inspBlob);

            PrepareAdditionalDataInBlob(inspBlob);

            // Failures while building the parent data are swallowed, so the blob is still filled
            // without it.
            try
            {
                SetBlobParentData(jobDetails, inspBlob, dt, -1);
            }
            catch (Exception)
            {
            }

            GetVersionDetails(inspBlob, jobDetails.JobID);

            BlobAcceptChanges(inspBlob);
        }

        /// <summary>
        /// Maps row i of a JobIndex result to a job object. The application fields are read only
        /// when both columns are in the result.
        /// </summary>
        private IJobIndex CopyJobDetailsIntoJobList(DataTable dt, int i)
        {
            IJobIndex jobDetails = new JobIndex();
            jobDetails.JobID = DBUtilities.ConvertToInt(dt.Rows[i]["JobID"]);
            jobDetails.CustomersJobRef = DBUtilities.ConvertToString(dt.Rows[i]["CustomersJobRef"]);
            jobDetails.DateCreated = DBUtilities.ConvertToDateTime(dt.Rows[i]["DateCreated"]);
            jobDetails.DateSaved = DBUtilities.ConvertToDateTime(dt.Rows[i]["DateSaved"]);
            jobDetails.JobType = DBUtilities.ConvertToString(dt.Rows[i]["JobType"]);
            jobDetails.PatientID = DBUtilities.ConvertToInt(dt.Rows[i]["PatientID"]);
            jobDetails.JobGUID = DBUtilities.ConvertToGUIDString(dt.Rows[i]["JobGUID"]);
            jobDetails.TimeStamp = DBUtilities.ConvertToByteArray(dt.Rows[i]["ts"]);
            jobDetails.Notes = DBUtilities.ConvertToString(dt.Rows[i]["Notes"]);
            jobDetails.Deliverables = DBUtilities.ConvertToDeliverablesType(dt.Rows[i]["Deliverables"]);
            jobDetails.Status = DBUtilities.ConvertToInt(dt.Rows[i]["Status"]);

            jobDetails.Orders = OrderGet(jobDetails, null);

            if (dt.Columns.Contains("Application") && dt.Columns.Contains("AppVersion"))
            {
                jobDetails.Application = DBUtilities.ConvertToString(dt.Rows[i]["Application"]);
                jobDetails.AppVersion = DBUtilities.ConvertToString(dt.Rows[i]["AppVersion"]);
            }
            return jobDetails;
        }

        /// <summary>
        /// The command object is reused, so old parameters are cleared before the new text is set.
        /// </summary>
        private static SqlCommand PatientIdSqlCmd(object reference, SqlCommand sqlCmd, JobSort sort)
        {
            int patientID = ((PatientDetails)reference).PatientID;

            sqlCmd.Parameters.Clear();
            sqlCmd.CommandText = JobsForPatient(patientID, sort);
            return sqlCmd;
        }

        private static SqlCommand JobIdSqlCmd(object reference, SqlCommand sqlCmd)
        {
            int jobID = (int)reference;

            sqlCmd.Parameters.Clear();
            sqlCmd.CommandText = "select * from JobIndex where JobID=@JobID order by CustomersJobRef DESC";
            sqlCmd.Parameters.AddWithValue("@JobID", jobID);
            return sqlCmd;
        }

        /// <summary>
        /// The GUID is compared in N format, the 32-digit form that JobInsert stores.
        /// </summary>
        private static SqlCommand JobGuidSqlCmd(object reference, SqlCommand sqlCmd)
        {
            Guid jobGUID = (Guid)reference;

            sqlCmd.Parameters.Clear();
            sqlCmd.CommandText = "select * from JobIndex where JobGUID=@JobGUID order by CustomersJobRef DESC";
            sqlCmd.Parameters.AddWithValue("@JobGUID", jobGUID.ToString("N"));
            return sqlCmd;
        }

        /// <summary>
        /// The passed command is discarded, and the job's own builder returns a new one.
        /// </summary>
        private static SqlCommand JobIndexSqlCmd(object reference, SqlCommand sqlCmd, JobSort sort)
        {
            JobIndex _jobDetails = (JobIndex)reference;
            sqlCmd = _jobDetails.BuildSelectCmd(sort);
            return sqlCmd;
        }

        /// <summary>
        /// Saves a blob for a job in a fixed order. Header values go into the blob, additional data
        /// is packed, and the latest order is stored so its ID is known. Package IDs are then
        /// mapped to database IDs before the rows are stored. Parent data, version owners and
        /// images follow, and changes are accepted last.
        /// </summary>
        private void StoreBlob(int jobID, JobIndex jobDetails, object aRef, bool insertOnly)
        {

            IDataInspectable insBlob = aRef as IDataInspectable;

            if (insBlob != null)
            {
                insBlob.SetParentValue(ParentDataLevel.JobLevel, "CustomersJobRef", jobDetails.CustomersJobRef);
                insBlob.SetParentValue(ParentDataLevel.JobLevel, "DateCreated", jobDetails.DateCreated);
                insBlob.SetParentValue(ParentDataLevel.JobLevel, "DateSaved", jobDetails.DateSaved);
                insBlob.SetParentValue(ParentDataLevel.JobLevel, "JobGUID", jobDetails.JobGUID);
                insBlob.SetParentValue(ParentDataLevel.JobLevel, "Notes", jobDetails.Notes);

                PrepareAdditionalDataForStorage(insBlob);

                // The order is stored first because its ID selects the order data set whose
                // packages are checked next, and it is passed to BlobData.
                int orderID = OrderAddFromBlob(insBlob, jobID);

                // Package IDs are remapped before storage, so the stored rows carry database
                // package IDs instead of the blob's own numbering.
                CheckPackages(insBlob.GetJobDataSet(SerialiseMode.PBD));
                CheckPackages(insBlob.GetOrderDataSet(orderID));

                // BlobData is created and initialised once per instance and reused for later
                // saves.
                if (blobData == null)
                {
                    blobData = new BlobData();
                    blobData.DataAdapter = obda;
                    blobData.Init();
                }

                blobData.StoreBlob(insBlob, jobID, orderID, insertOnly);

                if (jobDetails != null)
                {
                    jobDetails.JobID = jobID;
                    // Fills blank patient and job IDs in the blob's parent tables and adds an
                    // Orders table when one is missing.
                    UpdateBlobParentData(jobDetails, insBlob);
                }

                StoreVersionDetails(insBlob, jobID);
                StoreJobImages(insBlob, jobID);

                // Accepting changes last marks the blob as saved.
                BlobAcceptChanges(insBlob);
            }
        }
        /// <summary>
        /// Unpacks the additional data set from the XML string stored under AdditionalDataXML, the
        /// reverse of PrepareAdditionalDataForStorage. AcceptChanges makes the unpacked set start
        /// without pending changes.
        /// </summary>
        private static void PrepareAdditionalDataInBlob(IDataInspectable blob)
        {
            if (blob != null)
            {
                if (blob.JobValueExists("AdditionalDataXML", "PackedValues", "PackedValues"))
                {
                    string add = blob.GetJobValue("AdditionalDataXML", "PackedValues", "PackedValues") as string;
                    if (!string.IsNullOrEmpty(add))
                    {
                        DataSet ds = DBUtilities.DsReadXML(add);
                        ds.AcceptChanges();
                        blob.SetAdditionalDataSet(ds);
                    }
                }
            }
        }

        /// <summary>
        /// Serialises the additional data set to XML and stores it as a job value, so it travels
        /// with the ordinary blob data. Nothing is written when the set is null.
        /// </summary>
        private static void PrepareAdditionalDataForStorage(IDataInspectable blob)
        {
            DataSet ds = blob.GetAdditionalDataSet();
            if (ds != null)
            {
                string add = DBUtilities.DsWriteXml(ds);
                blob.SetJobValue("AdditionalDataXML", add, Category.Job, "DataLayer", "PackedValues", "PackedValues");
            }
        }

        /// <summary>
        /// Anything that is not an IDataInspectable is ignored.
        /// </summary>
        private static void BlobAcceptChanges(object anyBlob)
        {
            IDataInspectable blob = anyBlob as IDataInspectable;
            if (blob != null)
            {
                blob.AcceptChanges();
            }
        }

        /// <summary>
        /// Set the blob head data (company, address, patient, job) from the specified info.
        /// </summary>
        /// <param name="job">JobIndex.</param>
        /// <param name="blob">IDataInspectable.</param>
        /// <param name="companyID">Customers id in DB.</param>
        public void SetDataBlobHeadData(object job, object blob, int companyID)
        {
            // Builds a blob's parent data from a job. A job with both IDs set is read from the
            // database. Otherwise a query for PatientID=-100 supplies the JobIndex schema, and a
            // single row with JobID -1 is made from the object's fields.
            JobIndex jobDetails = job as JobIndex;
            IDataInspectable blobData = blob as IDataInspectable;
            if (jobDetails != null && blobData != null)
            {

                DataTable dt = null;
                if (jobDetails.PatientID >= 0 && jobDetails.JobID >= 0)
                {
                    SqlCommand cmd = jobDetails.BuildSelectCmd(JobSort.NoSort);
                    dt = obda.QueryDT(cmd, true);
                }
                else //create a dummy table with the correct entries for the parent data view
                {
                    string sql = "select * from JobIndex WHERE PatientID=-100";
                    dt = obda.QueryDT(sql, true);
                }

                if (dt != null)
                {
                    dt.TableName = "JobIndex";

                    // we get a schema table back
                    if (dt.Rows.Count == 0)
                    {
                        // This synthetic row also covers an existing job whose select returned
                        // nothing.
                        DataRow row = dt.NewRow();
                        row["JobID"] = -1;
                        row["CustomersJobRef"] = jobDetails.CustomersJobRef;
                        row["DateCreated"] = jobDetails.DateCreated;
                        row["DateSaved"] = jobDetails.DateSaved;
                        row["JobType"] = jobDetails.JobType;
                        row["PatientID"] = jobDetails.PatientID;
                        row["JobGUID"] = jobDetails.JobGUID;
                        dt.Rows.Add(row);
                    }
                }

                // companyID is only a fallback; SetBlobParentData uses the patient's own CompanyID
                // when the patient row exists.
                SetBlobParentData(jobDetails, (IDataInspectable)blob, dt, companyID);
            }
        }

        #endregion

        #region Images

        /// <summary>
        /// Create a new image object.
        /// </summary>
        /// <returns>IImages object.</returns>
        public IImages ImageNew()
        {
            return new Images();
        }

        /// <summary>
        /// Delete an image from the database.
        /// </summary>
        /// <param name="image">Image to be deleted.</param>
        /// <returns>Rows affected.</returns>
        public int ImageDelete(object image)
        {
            // Returns -1 when the argument is not an Images or no delete command is built.
            int rows = -1;
            Images imageSrc = image as Images;

            if (imageSrc != null)
            {
                SqlCommand cmd = imageSrc.BuildDeleteCmd();
                if (cmd != null)
                {
                    rows = obda.ExecuteNonQuery(cmd);
                    // The status becomes Deleted once the command has run, whatever the affected
                    // row count.
                    imageSrc.Status = ImageStatus.Deleted;
                }
            }

            return rows;
        }

        /// <summary>
        /// Add an image to the database.
        /// </summary>
        /// <param name="obj">Images object.</param>
        /// <param name="enforceStoring">If true store even if concurrency has been detected.</param>
        /// <returns>Rows affected.</returns>
        public int ImageAdd(object obj, bool enforceStoring)
        {
            // A non-negative ImageID means update, otherwise insert; the result is -1 when the
            // object is not an Images.
            int nRows = -1;

            if (obj is Images)
            {
                SqlCommand cmd = null;
                Images imageSrc = (Images)obj;
                if (imageSrc.ImageID >= 0)
                {
                    cmd = imageSrc.BuildUpdateCmd();
                }
                else
                {
                    cmd = imageSrc.BuildInsertCmd();
                }

                if (cmd != null)
                {
                    nRows = obda.ExecuteNonQuery(cmd);



                    if (nRows > 0)
                    {
                        if (imageSrc.ImageID < 0)
                        {
                            // After an insert, the largest ImageID in the table is taken as the
                            // new image's ID. After any save that affected rows, the image is
                            // marked Unchanged.
                            imageSrc.ImageID = obda.ExecuteScalarSQL("SELECT MAX(ImageID) FROM Images");
                        }
                        imageSrc.Status = ImageStatus.Unchanged;
                    }
                }

            }

            return nRows;
        }

        /// <summary>
        /// Get all images corresponding to reference.
        /// </summary>
        /// <param name="obj">Can be Images, PatientDetails or Jobs object.</param>
        /// <returns>IImages array.</returns>
        public IImages[] ImageGet(object obj)
        {
            // References: an Images template, a boxed int ID, a patient (matched by PatientGUID)
            // or a job (matched by JobGUID). Null when nothing matches or no query applies, e.g.
            // for a patient with an empty GUID.
            SqlCommand cmd = null;
            Images[] imageList = null;

            if (obj is Images)
            {
                Images image = (Images)obj;
                cmd = image.BuildSelectCmd();
            }
            else if (obj is Int32)
            {
                Images image = new Images();
                image.ImageID = (int)obj;
                cmd = image.BuildSelectCmd();
            }
            else if (obj is IPatientDetails)
            {
                IPatientDetails patient = obj as IPatientDetails;
                if (patient.PatientGUID != Guid.Empty)
                {
                    cmd = new SqlCommand();
                    cmd.CommandType = CommandType.Text;
                    string sql = "SELECT Images.Owner, Images.ImageID, Images.Image, Images.Name, Images.OwnerID, PatientDetails.PatientGUID ";
                    sql += "FROM Images INNER JOIN PatientDetails ON Images.OwnerID = PatientDetails.PatientID ";
                    // Patient images are those whose Owner is 'Patient' and whose OwnerID is the
                    // patient's database ID.
                    sql += "WHERE (Images.Owner = N'Patient') AND (PatientDetails.PatientGUID LIKE @PatientGUID)";

                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@PatientGUID", patient.PatientGUID);
                }
            }
            else if (obj is IJobIndex)
            {
                IJobIndex job = obj as IJobIndex;
                if (job.JobGUID.Length > 0)
                {
                    cmd = new SqlCommand();
                    cmd.CommandType = CommandType.Text;
                    string sql = "SELECT Images.Owner, Images.ImageID, Images.Image, Images.Name, Images.OwnerID, JobIndex.JobGUID ";
                    sql += "FROM Images INNER JOIN JobIndex ON Images.OwnerID = JobIndex.JobID ";
                    // Job images are owned by 'JobIndex', the owner name that StoreJobImages
                    // assigns.
                    sql += "WHERE (Images.Owner = N'JobIndex') AND (JobIndex.JobGUID = @JobGuid)";

                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@JobGuid", job.JobGUID);
                }
            }

            if (cmd != null)
            {
                DataTable dtImages = obda.QueryDT(cmd, true);
                if (dtImages != null && dtImages.Rows.Count > 0)
                {
                    imageList = new Images[dtImages.Rows.Count];

                    for (int i = 0; i < dtImages.Rows.Count; i++)
                    {
                        DataRow row = dtImages.Rows[i];

                        Images img = new Images();
                        // The raw column value is handed over unconverted.
                        img.ImageByte = row["Image"];
                        img.Owner = DBUtilities.ConvertToString(row["Owner"]);
                        img.ImageID = DBUtilities.ConvertToInt(row["ImageID"]);
                        img.Name = DBUtilities.ConvertToString(row["Name"]);
                        img.OwnerID = DBUtilities.ConvertToInt(row["OwnerID"]);
                        img.Status = ImageStatus.Unchanged;

                        imageList[i] = img;
                    }
                }
            }
            return imageList;
        }

        /// <summary>
        /// Removes every image of one owner kind and ID; the owner is sent as a 50-character NChar
        /// parameter.
        /// </summary>
        private void ImageDeleteAll(string owner, int ownerID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "DELETE FROM Images WHERE OwnerID=@OwnerID AND Owner=@Owner";
            SqlParameter prm = cmd.Parameters.Add("@OwnerID", SqlDbType.Int);
            prm.Value = ownerID;
            prm = cmd.Parameters.Add("@Owner", SqlDbType.NChar, 50);
            prm.Value = owner;
            obda.ExecuteNonQuery(cmd);
        }

        #endregion

        #region AddressDetails

        /// <summary>
        /// Create a new AddressDetails object.
        /// </summary>
        /// <returns>IAddressDetails object.</returns>
        public IAddressDetails AddressNew()
        {
            return new AddressDetails();
        }

        /// <summary>
        /// Only an AddressDetails receives the country; other objects, including null, are ignored.
        /// </summary>
        private static void AddressCountryID(object addressObject, string countryID)
        {
            AddressDetails addDet = addressObject as AddressDetails;
            if (addDet != null)
            {
                addDet.Country = countryID;
            }
        }

        /// <summary>
        /// Add an Address to the database..
        /// </summary>
        /// <param name="queryObject">AddressDetails object.</param>
        /// <param name="enforceStoring">
        /// Enable this to force storage in the database even if another user changed the data since the object retrieval.
        /// </param>
        /// <returns>The if of the new address or -1 if it failed.</returns>
        public int AddressAdd(object queryObject, bool enforceStoring)
        {
            // Returns the address ID after a successful insert or update, or -1 when the argument
            // is not an AddressDetails.
            int addrid = -1;
            AddressDetails addressDetails = queryObject as AddressDetails;

            if (addressDetails != null)
            {
                // A known GUID finds the existing row and takes over its ID, which turns the save
                // into an update. An empty GUID is given a new one, which the identity lookup
                // after the insert relies on.
                if (addressDetails.AddressGUID != Guid.Empty)
                {
                    addrid = GetAddressWithGUID(addressDetails);
                    if (addrid >= 0)
                    {
                        addressDetails.AddressID = addrid;
                    }
                }
                else
                {
                    addressDetails.AddressGUID = Guid.NewGuid();
                }

                SqlCommand cmd = null;
                // Example: a new address with an empty GUID and AddressID -1 gets a GUID, is
                // inserted, and then receives its ID and ts from SyncAddressTimeStamp.
                if (addressDetails.AddressID >= 0)
                {
                    cmd = addressDetails.BuildUpdateCmd();
                }
                else
                {
                    cmd = addressDetails.BuildInsertCmd();
                }

                // When nothing is affected, the value found by GUID (or -1) is returned without
                // refreshing ts.
                if (obda.ExecuteNonQuery(cmd) > 0)
                {
                    addrid = SyncAddressTimeStamp(addressDetails, obda);
                }
            }

            return addrid;
        }

        /// <summary>
        /// Copies AddressID and ts from the identity query; the previous ID is kept when no row
        /// comes back.
        /// </summary>
        private static int SyncAddressTimeStamp(AddressDetails addressDetails, IOBDataAdapter da)
        {
            SqlCommand cmd = addressDetails.BuildGetIdentityCmd();
            DataTable addDT = da.QueryDT(cmd, true);

            if (addDT != null && addDT.Rows.Count > 0)
            {
                addressDetails.AddressID = DBUtilities.ConvertToInt(addDT.Rows[0]["AddressID"]);
                addressDetails.TimeStamp = DBUtilities.ConvertToByteArray(addDT.Rows[0]["ts"]);
            }
            return addressDetails.AddressID;
        }

        private int GetAddressWithGUID(AddressDetails addressDetails)
        {
            int addressID = -1;
            SqlCommand cmd = addressDetails.BuildGUIDCmd();
            addressID = obda.ExecuteScalar(cmd);
            return addressID;
        }

        /// <summary>
        /// Delete an address from the database.
        /// </summary>
        /// <param name="addressDetails">The object to be deleted.</param>
        /// <returns>Rows affected.</returns>
        public int AddressDelete(object addressDetails)
        {
            // -1 when no usable ID is given; otherwise the number of deleted rows.
            int rows = -1;
            int _addressID = -1;

            // An AddressDetails or a boxed Int32 supplies the ID; the exact-type test rejects
            // other numeric types.
            if (addressDetails is AddressDetails)
            {
                IAddressDetails address = (IAddressDetails)addressDetails;
                _addressID = address.AddressID;
            }
            else if (addressDetails.GetType().Equals(typeof(Int32)))
            {
                _addressID = Convert.ToInt32(addressDetails);
            }

            if (_addressID >= 0)
            {
                string sql = "delete from AddressDetails where AddressID=" + _addressID.ToString();
                rows = DataAdapter.ExecuteNonQuery(sql);
            }
            return rows;
        }

        /// <summary>
        /// Get all associated addresses with reference.
        /// </summary>
        /// <param name="reference">AddressDetails(search list), CompanyDetails or CompanyGUID.</param>
        /// <returns>IAddressDetails array.</returns>
        public IAddressDetails[] AddressGetAll(object reference)
        {
            // Returns null for a null reference. Otherwise it returns every address AddressGet
            // yields for types 2, 3 and 1, with the reference company's address moved to the
            // front.
            IAddressDetails[] addArray = null;
            int count = 0;
            int index = 0;
            int cnt = 0;

            if (reference != null)
            {
                // set the search of address contacts list (reference)
                CompanyDetails compDet = null;
                // A CompanyDetails is used as it is, and a Guid becomes a company template with
                // only the GUID. Any other type leaves compDet null, so CompanyGet returns all
                // companies and Home[0] is simply the first of them.
                if (reference is CompanyDetails)
                {
                    compDet = (CompanyDetails)reference;
                }
                else if (reference is Guid)
                {
                    Guid compID = (Guid)reference;
                    compDet = new CompanyDetails();
                    compDet.CompanyGUID = compID; // in the list below, compDet.CompanyID will not be set, only compGUID!!!
                }

                // get current class details (reference)
                ICompanyDetails[] Home = CompanyGet(compDet);

                // get the addresses of each address type
                IAddressDetails addDet = AddressNew();
                // The same template is reused, with only its AddressType changed between calls.
                addDet.AddressType = 2;
                IAddressDetails[] array1 = AddressGet(addDet);
                if (array1 != null)
                {
                    count = count + array1.Length;
                }

                addDet.AddressType = 3;
                IAddressDetails[] array2 = AddressGet(addDet);
                if (array2 != null)
                {
                    count = count + array2.Length;
                }

                addDet.AddressType = 1;
                IAddressDetails[] array3 = AddressGet(addDet);
                if (array3 != null)
                {
                    count = count + array3.Length;
                }

                // Sized to the total of all three lists. The home address is placed once at the
                // front and skipped later, so the number of filled slots matches.
                addArray = new AddressDetails[count];

                //first copy the address supplied in reference, to bring it to the forefront for the user
                cnt = 0;
                // Example: type 2 holds addresses 5 and 7, Home[0].AddressID is 7, type 3 holds 9
                // and type 1 is empty; the result is 7, 5, 9.
                if (Home != null && array1 != null)
                {
                    for (cnt = 0; cnt < array1.Length; cnt++)
                    {
                        if (array1[cnt].AddressID == Home[0].AddressID)
                        {
                            addArray[index] = array1[cnt];
                            index++;
                            break;

                        }
                    }
                }

                //fill up the rest
                if (array1 != null)
                {
                    for (cnt = 0; cnt < array1.Length; cnt++)
                    {
                        if (Home == null || array1[cnt].AddressID != Home[0].AddressID)
                        {
                            addArray[index] = array1[cnt];
                            index++;
                        }
                    }
                }
                // Type 3 and then type 1 addresses follow, in the order AddressGet returned them.
                if (array2 != null)
                {
                    for (cnt = 0; cnt < array2.Length; cnt++)
                    {
                        addArray[index] = array2[cnt];
                        index++;
                    }
                }
                if (array3 != null)
                {
                    for (cnt = 0; cnt < array3.Length; cnt++)
                    {
                        addArray[index] = array3[cnt];
                        index++;
                    }
                }

            }

            return addArray;
        }

        /// <summary>
        /// Get a complete list of addresses from the database or
        /// the passed in AddressDetails row only.
        /// </summary>
        /// <param name="reference">Null for all, otherwise an AddressDetails row or an addressID.</param>
        /// <returns>IAddressDetails array.</returns>
        public IAddressDetails[] AddressGet(object reference)
        {
            // Only an AddressDetails reference is passed on to FillAddressDetails, so the
            // contact-name rules apply only in that case.
            AddressDetails objAddressDet = null;
            CompanyDetails objCompDet = null;
            PatientDetails objPatDet = null;
            GroupDetails objGrpDet = null;
            IAddressDetails[] addArray = null;
            DataTable addressDataTable = null;

            SqlCommand cmd = null;
            string sql = "select * from AddressDetails order by Address";

            if (reference != null)
            {
                if (reference is AddressDetails)
                {
                    objAddressDet = (AddressDetails)reference;
                    // For an AddressDetails template the most specific key wins: GUID, then ID,
                    // then a non-empty display name, and finally the object's own SQL query.
                    if (objAddressDet.AddressGUID != Guid.Empty)
                    {
                        cmd = objAddressDet.BuildGUIDCmd();
                    }
                    else if (objAddressDet.AddressID >= 0)
                    {
                        sql = "select * from AddressDetails where AddressID=" + objAddressDet.AddressID.ToString(CultureInfo.CurrentCulture);
                    }
                    else if (objAddressDet.DisplayName.Length > 0)
                    {
                        cmd = objAddressDet.BuildSelectCmd();
                    }
                    else
                    {
                        cmd = objAddressDet.BuildSQLQuery();
                    }
                }
                else if (reference is Int32)
                {
                    int addID = (int)reference;
                    // A negative int keeps the query for all addresses.
                    if (addID >= 0)
                    {
                        sql = "select * from AddressDetails where AddressID=" + addID.ToString(CultureInfo.InvariantCulture);
                    }
                }
                else if (reference is PatientDetails)
                {
                    objPatDet = (PatientDetails)reference;
                    sql = "select * from AddressDetails where AddressID=" + objPatDet.AddressID.ToString();
                }
                else if (reference is CompanyDetails)
                {
                    objCompDet = (CompanyDetails)reference;
                    sql = "select * from AddressDetails where AddressID=" + objCompDet.AddressID.ToString();
                }
                else if (reference is GroupDetails)
                {
                    objGrpDet = (GroupDetails)reference;
                    sql = "select * from AddressDetails where AddressID=" + objGrpDet.AddressID.ToString();
                }
                else if (reference is Guid)
                {
                    // A bare Guid is read as a company GUID and returns that company's address.
                    Guid companyGUID = (Guid)reference;
                    cmd = new SqlCommand();
                    cmd.CommandType = CommandType.Text;                    
                    cmd.CommandText = "SELECT AddressDetails.* FROM CompanyDetails INNER JOIN ";
                    cmd.CommandText += "AddressDetails ON CompanyDetails.AddressID = AddressDetails.AddressID ";
                    cmd.CommandText += "WHERE (CompanyDetails.CompanyGUID LIKE @CompanyGUID)";

                    SqlParameter param = cmd.Parameters.Add("@CompanyGUID", SqlDbType.UniqueIdentifier);

                    param.Value = companyGUID;
                }
            }

            // A built command takes precedence over the plain SQL text.
            if (cmd != null)
            {
                addressDataTable = obda.QueryDT(cmd, true);
            }
            else
            {
                addressDataTable = obda.QueryDT(sql, true);
            }

            if (addressDataTable != null)
            {
                addressDataTable.TableName = "AddressDetails";

                if (addressDataTable.Rows.Count > 0)
                {
                    addArray = new AddressDetails[addressDataTable.Rows.Count];

                    for (int x = 0; x < addressDataTable.Rows.Count; x++)
                    {
                        DataRow row = addressDataTable.Rows[x];
             
                        addArray[x] = FillAddressDetails(row, objAddressDet);
                    }
                }
            }
            return addArray;
        }

        /// <summary>
        /// The template's AddressType decides the contact name. Types 0 and 1 take the ContactName
        /// column, type 2 joins company name, business unit and customer number, type 3 takes the
        /// group name, and types 4 and 5 join last and first name. Example: CompanyName 'Central',
        /// empty BusinessUnitID and CustomerNumber '17' give 'Central, 17'.
        /// </summary>
        private static AddressDetails FillAddressDetails(DataRow row, AddressDetails addressDet)
        {
            String contactStr = String.Empty;

            AddressDetails addDet = new AddressDetails();
            addDet.AddressID = DBUtilities.ConvertToInt(row["AddressID"]);
            addDet.Address = DBUtilities.ConvertToString(row["Address"]);
            addDet.Email = DBUtilities.ConvertToString(row["Email"]);
            addDet.City = DBUtilities.ConvertToString(row["City"]);
            addDet.StateCounty = DBUtilities.ConvertToString(row["StateCounty"]);
            addDet.Country = DBUtilities.ConvertToString(row["Country"]);
            addDet.Fax = DBUtilities.ConvertToString(row["Fax"]);
            addDet.Phone = DBUtilities.ConvertToString(row["Phone"]);
            addDet.PostCode = DBUtilities.ConvertToString(row["PostCode"]);
            addDet.Mobile = DBUtilities.ConvertToString(row["Mobile"]);
            addDet.AddressGUID = DBUtilities.ConvertToGUID(row["AddressGUID"]);
            addDet.TimeStamp = DBUtilities.ConvertToByteArray(row["ts"]);

            // CompanyID appears only when the query joined a table that has it; otherwise it stays
            // at its default.
            if (row.Table.Columns.Contains("CompanyID")) //we have ships to/bills to table (probably schema) 
            {
                addDet.CompanyID = DBUtilities.ConvertToID(row["CompanyID"]);
            }

            //get the contact name
            if (addressDet != null)
            {
                if (addressDet.AddressType == 0 || addressDet.AddressType == 1)
                {
                    //person goes to person, shipto or billto address
                    addDet.ContactName = DBUtilities.ConvertToString(row["ContactName"]);
                }
                else if (addressDet.AddressType == 2) //company goes to company name + businessUnit + CustomerNumber
                {
                    contactStr = DBUtilities.ConvertToString(row["CompanyName"]);
                    contactStr = StringAppendComma(contactStr, DBUtilities.ConvertToString(row["BusinessUnitID"]));
                    contactStr = StringAppendComma(contactStr, DBUtilities.ConvertToString(row["CustomerNumber"]));

                    addDet.ContactName = contactStr;
                }
                else if (addressDet.AddressType == 3) //groups go to group name
                {
                    addDet.ContactName = DBUtilities.ConvertToString(row["GroupName"]);
                }
                else if (addressDet.AddressType == 4) //patients go to last name, first name
                {
                    contactStr = DBUtilities.ConvertToString(row["LastName"]);
                    contactStr = StringAppendComma(contactStr, DBUtilities.ConvertToString(row["FirstName"]));
                    addDet.ContactName = contactStr;
                }
                else if (addressDet.AddressType == 5) //Technicians go to last name, first name
                {
                    contactStr = DBUtilities.ConvertToString(row["LastName"]);
                    contactStr = StringAppendComma(contactStr, DBUtilities.ConvertToString(row["FirstName"]));
                    addDet.ContactName = contactStr;
                }
            }
            else //just take it from the first column
            {
                addDet.ContactName = DBUtilities.ConvertToString(row["ContactName"]);
            }
           
            // AddressType is taken from the row last, so the returned object carries the stored
            // type, not the template's.
            addDet.AddressType = DBUtilities.ConvertToInt(row["AddressType"]);
                
            return addDet;
        }
        #endregion

        #region PackageInfo
        // These functions should only be used internally
        private static IPackage PackageNew()
        {
            return new Package();
        }

        /// <summary>
        /// Stores a package that carries its group by name. The group is found or created, then a
        /// package record with that group ID and the package name is found or inserted. Returns -1
        /// for null or when the group cannot be resolved.
        /// </summary>
        private int PackageAdd(MELTAZA.ELNOREN.Data.IPackage package)
        {
            int packageID = -1;

            if (package != null)
            {
                int packageGroupID = PackageGroupAdd(package.PackageGroupName);
                if (packageGroupID >= 0)
                {
                    IPackage packageDetails = PackageNew();
                    packageDetails.PackageGroupID = packageGroupID;
                    packageDetails.PackageName = package.PackageName;
                    packageID = PackageAdd(packageDetails);
                }
            }

            return packageID;
        }

        /// <summary>
        /// Finds the package with its own query and inserts it only when the result is negative,
        /// then queries again for the new ID. Either way, PackageID on the object is set to the
        /// result.
        /// </summary>
        private int PackageAdd(IPackage package)
        {
            int packageID = -1;

            Package _package = package as Package;

            if (_package != null)
            {
                SqlCommand cmd = _package.BuildQueryCmd();
                packageID = obda.ExecuteScalar(cmd);
                package.PackageID = packageID;
                if (packageID < 0)
                {
                    cmd = _package.BuildInsertCmd();
                    obda.ExecuteNonQuery(cmd);

                    cmd = _package.BuildQueryCmd();
                    packageID = obda.ExecuteScalar(cmd);
                    package.PackageID = packageID;
                }
            }

            return packageID;
        }

        /// <summary>
        /// Both names must be non-empty; otherwise -1 is returned without a query.
        /// </summary>
        private int PackageIdGet(string packageName, string packageGroupName)
        {
            int packageId = -1;

            if (!string.IsNullOrEmpty(packageName) && !string.IsNullOrEmpty(packageGroupName))
            {
                //get the packageID
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                string sql = "SELECT Package.PackageID ";
                sql += "FROM PackageGroup INNER JOIN ";
                sql += "Package ON PackageGroup.PackageGroupID = Package.PackageGroupID ";
                sql += "WHERE (Package.PackageName = @PackageName) ";
                sql += "AND (PackageGroup.PackageGroupName = @PackageGroupName)";
                cmd.CommandText = sql;

                cmd.Parameters.AddWithValue("@PackageName", packageName);
                cmd.Parameters.AddWithValue("@PackageGroupName", packageGroupName);

                packageId = obda.ExecuteScalar(cmd);
            }

            return packageId;
        }

        private IPackage[] PackageGet(object reference)
        {
            SqlCommand cmd = null;
            IPackage[] packageList = null;
            string sql = "select * from Package order by PackageName";
            if (reference != null)
            {
                if (reference.GetType().Equals(typeof(Package)))
                {
                    Package package = (Package)reference;
                    cmd = package.BuildQueryCmd();
                }
                else if (reference.GetType().Equals(typeof(Int32)))
                {
                    int id = (int)reference;
                    sql = "select * from Package where PackageID=" + id;
                }
                else if (reference.GetType().Equals(typeof(PackageGroup)))
                {
                    PackageGroup packageGroup = (PackageGroup)reference;
                    sql = "select * from Package where PackageGroupID=" + packageGroup.PackageGroupID;
                }
            }

            DataTable packageDataTable;
            if (cmd != null)
            {
                packageDataTable = obda.QueryDT(cmd, true);
            }
            else
            {
                packageDataTable = obda.QueryDT(sql, true);
            }

            if (packageDataTable != null)
            {
                packageDataTable.TableName = "Package";
            }

            if (packageDataTable != null && packageDataTable.Rows.Count > 0)
            {
                packageList = new Package[packageDataTable.Rows.Count];

                for (int i = 0; i < packageDataTable.Rows.Count; i++)
                {
                    IPackage package = new Package();
                    package.PackageGroupID = DBUtilities.ConvertToInt(packageDataTable.Rows[i]["PackageGroupID"]);
                    package.PackageID = DBUtilities.ConvertToInt(packageDataTable.Rows[i]["PackageID"]);
                    package.PackageName = DBUtilities.ConvertToString(packageDataTable.Rows[i]["PackageName"]);
                    package.TimeStamp = DBUtilities.ConvertToDateTime(packageDataTable.Rows[i]["TimeStamp"]);
                    package.VersionLabel = DBUtilities.ConvertToString(packageDataTable.Rows[i]["VersionLabel"]);
                    packageList[i] = package;
                }
            }

            return packageList;
        }

        private static IPackageGroup PackageGroupNew()
        {
            return new PackageGroup();
        }

        /// <summary>
        /// Wraps the name in a group object and hands it to the object overload, which finds or
        /// inserts it.
        /// </summary>
        private int PackageGroupAdd(string packageGroupName)
        {
            IPackageGroup packgrp = new PackageGroup();
            packgrp.PackageGroupName = packageGroupName;
            return PackageGroupAdd((object)packgrp);
        }

        /// <summary>
        /// Finds the group by name and inserts it when missing, taking the largest PackageGroupID
        /// in the table as its new ID. The object's PackageGroupID is set either way, and a null
        /// name is searched and stored as the empty string.
        /// </summary>
        private int PackageGroupAdd(object reference)
        {
            int packageGroupId = -1;
            IPackageGroup pkgrp = reference as IPackageGroup;
            if (pkgrp != null)
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "select PackageGroupID from PackageGroup where PackageGroupName like @PackageGroupName";
                cmd.Parameters.AddWithValue("@PackageGroupName", pkgrp.PackageGroupName ?? string.Empty);
                packageGroupId = obda.ExecuteScalar(cmd);
                pkgrp.PackageGroupID = packageGroupId;
                if (packageGroupId < 0)
                {
                    cmd = new SqlCommand();
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "Insert Into PackageGroup (PackageGroupName) values (@PackageGroupName)";
                    cmd.Parameters.AddWithValue("@PackageGroupName", pkgrp.PackageGroupName ?? string.Empty);
                    obda.ExecuteNonQuery(cmd);
                    packageGroupId = obda.ExecuteScalarSQL("SELECT MAX(PackageGroupID) FROM PackageGroup");
                    pkgrp.PackageGroupID = packageGroupId;
                }
            }

            return packageGroupId;
        }
        #endregion

        #region Orders

        /// <summary>
        /// Create a new Orders object.
        /// </summary>
        /// <returns>IOrders object.</returns>
        public IOrders OrderNew()
        {
            IOrders order = new Orders();

            return order;
        }

        /// <summary>
        /// Update an already existing order in the database.
        /// </summary>
        /// <param name="reference">IOrders object.</param>
        /// <returns>Rows affected (int).</returns>
        public int OrderUpdate(object reference)
        {
            // Returns -1 unless the object is an Orders and produces an update command.
            int rowsAffected = -1;

            if (reference != null)
            {
                Orders order = reference as Orders;
                if (order != null)
                {
                    SqlCommand cmd = null;
                    cmd = order.BuildUpdateCmd();
                    if (cmd != null)
                    {
                        rowsAffected = obda.ExecuteNonQuery(cmd);
                    }
                }
            }
            return rowsAffected;
        }

        /// <summary>
        /// Update a specific date in the database, given an OrderID and a date.
        /// </summary>
        /// <param name="whichDate">Which date column to update.</param>
        /// <param name="orderID">Identifies the affected order.</param>
        /// <param name="date">The new date.</param>
        /// <returns>Rows affected.</returns>
        public int OrderDateSent(string whichDate, int orderID, DateTime date)
        {
            int rowsAffected = -1;

            // The column name is placed inside square brackets, and any closing bracket in it is
            // doubled so it stays within the identifier; Date]X becomes [Date]]X]. A null name
            // becomes an empty one.
            string column = (whichDate ?? string.Empty).Replace("]", "]]");

            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "Update Orders set [" + column + "]=@MyDate where OrderID=@OrderID";
            cmd.Parameters.AddWithValue("MyDate", date);
            cmd.Parameters.AddWithValue("OrderID", orderID);

            rowsAffected = obda.ExecuteNonQuery(cmd);

            return rowsAffected;
        }

        /// <summary>
        /// Add an order to the job, including update of job's order information.       
        /// </summary>
        /// <param name="newOrder">IOrders object.</param>
        /// <param name="dataBlob">IDataInspectable blob.</param>
        /// <returns>Rows affected.</returns>
        public int OrderAdd(object newOrder, object dataBlob)
        {
            // The order row is saved first; a negative result skips all blob work.
            int result = OrderAdd(newOrder);

            if (result >= 0)
            {
                IOrders newCurOrder = (IOrders)newOrder;
                // The new ID is written back into the caller's order before it is used to store
                // the blob.
                newCurOrder.OrderID = result;

                IDataInspectable db = (IDataInspectable)dataBlob;

                // Update job data tableset
                CheckPackages(db.GetJobDataSet(SerialiseMode.PBD));

                //Update parent data for each order
                ArrayList orders = db.GetAllOrderSections();
                // Every order section's data set has its package IDs remapped, not only the new
                // order's.
                foreach (IDataBlobOrderSection section in orders)
                {
                    CheckPackages(db.GetOrderDataSet(section.OrderID)); //non newly added orders go here
                }

                //store the order data section
                if (blobData == null)
                {
                    blobData = new BlobData();
                    blobData.DataAdapter = obda;
                    blobData.Init();
                }
                // insertOnly is true here, while StoreBlob passes false for a job save.
                blobData.StoreBlob(db, newCurOrder.JobID, newCurOrder.OrderID, true);

                //store datablob PBD version details
                StoreVersionDetails(db, newCurOrder.JobID);
            }

            return result;
        }

        /// <summary>
        /// Add an order to the job.
        /// </summary>
        /// <param name="reference">IOrders object/DataBlob.</param>
        /// <returns>Rows affected.</returns>
        public int OrderAdd(object reference)
        {
            // An Orders object is inserted when its OrderID is negative and updated otherwise. A
            // DataBlob is turned into an order that is always updated. Anything else returns -1.
            int result = -1;
            Orders myNewOrder = reference as Orders;

            if (myNewOrder != null)
            {
                if (myNewOrder.OrderID < 0)
                {
                    SqlCommand cmd = myNewOrder.BuildInsertCmd();
                    result = OrderSave(cmd, myNewOrder);
                }
                else
                {
                    SqlCommand cmd = myNewOrder.BuildUpdateCmd();
                    result = OrderSave(cmd, myNewOrder);
                }
                return result;
            }

            DataBlob dataBlob = reference as DataBlob;
            if (dataBlob != null)
            {
                myNewOrder = OrderGetFromBlob(dataBlob);
                SqlCommand cmd1 = myNewOrder.BuildUpdateCmd();
                result = OrderSave(cmd1, myNewOrder);
                return result;
            }

            return result;
        }

        /// <summary>
        /// Only a new order with a negative ID, whose insert affected rows, reads its ID back as
        /// the largest OrderID in the table. The result is the existing ID for updates and the new
        /// ID after an insert, and it stays negative when an insert fails.
        /// </summary>
        private int OrderSave(SqlCommand cmd, Orders order)
        {
            if (cmd != null && obda.ExecuteNonQuery(cmd) > 0
                && order.OrderID < 0)
            {
                cmd = new SqlCommand();
                cmd.CommandText = "SELECT MAX(OrderID) AS OrderID FROM Orders";
                cmd.CommandType = CommandType.Text;
                order.OrderID = obda.ExecuteScalar(cmd);
            }
            return order.OrderID;
        }

        /// <summary>
        /// Only OrderID and two dates are taken from the blob; the other order fields stay at their
        /// defaults.
        /// </summary>
        private static Orders OrderGetFromBlob(DataBlob blob)
        {
            Orders order = new Orders();
            if (blob.ParentValueExists(ParentDataLevel.pdlOrder, "OrderID"))
            {
                order.OrderID = DBUtilities.ConvertToID(blob.GetParentValue(ParentDataLevel.pdlOrder, "OrderID"));
            }
            if (blob.ParentValueExists(ParentDataLevel.pdlOrder, "DateToBeDispached"))
            {
                order.DateToBeDispached = DBUtilities.ConvertToDateTimeSQL(blob.GetParentValue(ParentDataLevel.pdlOrder, "DateToBeDispached"));
            }
            if (blob.ParentValueExists(ParentDataLevel.pdlOrder, "ToolPathDate"))
            {
                order.ToolPathDate = DBUtilities.ConvertToDateTimeSQL(blob.GetParentValue(ParentDataLevel.pdlOrder, "ToolPathDate"));
            }

            return order;
        }

        /// <summary>
        /// For a given reference, get the orders or an Orders object for a reference job, alternativley
        /// store an editbase datablob in blob object.
        /// </summary>
        /// <param name="reference">Used to get the correct set of orders.</param>
        /// <param name="blob">If an Orders object can't be generated, a datablob will be generated.  Otherwise null.</param>
        /// <returns>IOrders array.</returns>
        public IOrders[] OrderGet(object reference, object blob)
        {
            // References: null for all orders, an Orders template, a boxed int ID, a Guid order
            // GUID, or a job whose orders come newest first. Null when nothing matches.
            IOrders[] orderArray = null;

            SqlCommand cmd = null;

            if (reference == null)
            {
                cmd = new SqlCommand();
                cmd.CommandText = "Select * from Orders";
            }
            else if (reference is Orders)
            {
                Orders myOrder = (Orders)reference;
                cmd = myOrder.BuildSelectCmd();
            }
            else if (reference is Int32)
            {
                int orderID = (int)reference;
                cmd = new SqlCommand();
                // orderID is an int, so only digits and a sign are appended.
                cmd.CommandText = "Select * from Orders where OrderID=" + orderID.ToString();
            }
            else if (reference is Guid)
            {
                Guid orderGuid = (Guid)reference;
                cmd = new SqlCommand();
                cmd.CommandText = "Select * from Orders where OrderGUID=@OrderGUID";

                SqlParameter parm = cmd.Parameters.Add("@OrderGUID", SqlDbType.UniqueIdentifier);
                parm.Value = orderGuid;
            }
            else if (reference is IJobIndex)
            {
                IJobIndex job = (IJobIndex)reference;
                cmd = new SqlCommand();
                cmd.CommandText = "SELECT * FROM Orders WHERE JobID=@JobID ORDER BY OrderCreatedDate DESC";

                SqlParameter parm = cmd.Parameters.Add("@JobID", SqlDbType.Int);
                parm.Value = job.JobID;
            }


            if (cmd != null)
            {
                DataTable dt = obda.QueryDT(cmd, true);

                if (dt != null && dt.Rows.Count > 0)
                {
                    orderArray = new Orders[dt.Rows.Count];

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        IOrders theOrder = new Orders();
                        {
                            theOrder.OrderID = DBUtilities.ConvertToInt(dt.Rows[i]["OrderID"]);
                            theOrder.AddressID = DBUtilities.ConvertToInt(dt.Rows[i]["AddressID"]);
                            theOrder.TechnicianID = DBUtilities.ConvertToInt(dt.Rows[i]["TechnicianID"]);
                            theOrder.DateRequired = DBUtilities.ConvertToDateTime(dt.Rows[i]["DateRequired"]);
                            theOrder.DateSent = DBUtilities.ConvertToDateTime(dt.Rows[i]["DateSent"]);
                            theOrder.ToolPathDate = DBUtilities.ConvertToDateTime(dt.Rows[i]["ToolPathDate"]);
                            theOrder.DateForwarded = DBUtilities.ConvertToDateTime(dt.Rows[i]["DateForwarded"]);
                            theOrder.DateToBeDispached = DBUtilities.ConvertToDateTime(dt.Rows[i]["DateToBeDispached"]);
                            theOrder.FileName = DBUtilities.ConvertToString(dt.Rows[i]["FileName"]);
                            theOrder.FileType = DBUtilities.ConvertToString(dt.Rows[i]["FileType"]);
                            theOrder.OrderGUID = DBUtilities.ConvertToGUID(dt.Rows[i]["OrderGUID"]);
                            theOrder.CustomerOrderRef = DBUtilities.ConvertToString(dt.Rows[i]["CustomerOrderRef"]);
                            theOrder.JobID = DBUtilities.ConvertToInt(dt.Rows[i]["JobID"]);
                            theOrder.OrderCreatedDate = DBUtilities.ConvertToDateTime(dt.Rows[i]["OrderCreatedDate"]);
                            theOrder.DateClosed = DBUtilities.ConvertToDateTime(dt.Rows[i]["DateClosed"]);
                            theOrder.PartDelivery = DBUtilities.ConvertToBool(dt.Rows[i]["PartDelivery"]);
                            theOrder.CustomerLanguage = DBUtilities.ConvertToString(dt.Rows[i]["CustomerLanguage"]);
                            theOrder.OrderNote = DBUtilities.ConvertToString(dt.Rows[i]["OrderNote"]);
                        }

                        orderArray[i] = theOrder;
                    }
                }
            }

            return orderArray;
        }

        /// <summary>
        /// Add or update the most recent order held in the blob.
        /// </summary>
        /// <param name="blob">IDataInspectable blob holding the order information.</param>
        /// <param name="jobID">The job the order belongs to.</param>
        /// <returns>The OrderID or -1 if no order was stored.</returns>
        public int OrderAddFromBlob(IDataInspectable blob, int jobID)
        {
            // Returns the stored order's ID, or -1 when the blob holds no order to store.
            int orderID = -1;

            if (blob != null)
            {
                IDataBlobOrderSection mostRecentOrder = blob.GetMostRecentOrder();
                if (mostRecentOrder != null)
                {
                    DataSet parentDataSet = blob.GetParentDataSet();
                    int oldOrderID = mostRecentOrder.OrderID;

                    // A section with a negative ID, or any order in a new job, is inserted from
                    // the first row of the parent Orders table. The blob's order ID is then
                    // renamed from the old value to the new one.
                    if (oldOrderID < 0 || blob.NewJob)
                    {
                        if (parentDataSet != null && parentDataSet.Tables.Contains("Orders"))
                        {
                            DataTable orderTable = parentDataSet.Tables["Orders"];
                            orderID = OrderAddNewFromBlob(orderTable, jobID);
                            if (orderID >= 0)
                            {
                                blob.ChangeOrderID(oldOrderID, orderID);
                            }
                        }
                    }
                    else
                    {
                        // An existing order is updated from the parent Orders table.
                        orderID = OrderAddUpdateFromBlob(mostRecentOrder, parentDataSet);
                    }
                }
                else
                {
                    // Without an order section, only an imported order is stored, flagged by a
                    // true OrderImport in the first row, and it is always stored as a new order.
                    DataTable orderTable = GetMostRecentOrder(blob);
                    if (orderTable != null)
                    {
                        blob.GetParentDataSet();

                        //imported orders are stored as new orders
                        if (orderTable.Columns.Contains("OrderImport") && orderTable.Rows.Count > 0 && DBUtilities.ConvertToBool(orderTable.Rows[0]["OrderImport"]))
                        {
                            int oldOrderID = Convert.ToInt32(orderTable.Rows[0]["OrderID"]);
                            orderID = OrderAddNewFromBlob(orderTable, jobID);
                            if (orderID >= 0)
                            {
                                blob.ChangeOrderID(oldOrderID, orderID);
                            }
                        }
                    }
                }
            }
            return orderID;
        }

        /// <summary>
        /// Returns the parent data set's Orders table, or null when there is none.
        /// </summary>
        private static DataTable GetMostRecentOrder(IDataInspectable blob)
        {
            DataTable orderTable = null;

            DataSet ds = blob.GetParentDataSet();
            if (ds != null && ds.Tables.Contains("Orders"))
            {
                orderTable = ds.Tables["Orders"];
            }
            return orderTable;
        }

        /// <summary>
        /// Creates an order for jobID from the first row of the table, or a bare order when the
        /// table is empty. Its creation time is now, and its GUID is new unless the row already
        /// carries one.
        /// </summary>
        private int OrderAddNewFromBlob(DataTable orderTable, int jobID)
        {
            int orderID = -1;

            IOrders order = OrderNew();
            order.JobID = jobID;
            order.OrderCreatedDate = DateTime.Now;
            order.OrderGUID = Guid.NewGuid();

            DataRow orderRow = null;
            if (orderTable != null && orderTable.Rows.Count > 0)
            {
                orderRow = orderTable.Rows[0];
                SetOrderGUID(orderRow, order);
                UpdateOrdersObject(order, orderRow);
                // An order of a GUID already stored (a job imported again) is updated, not added twice.
                SqlCommand cmd = new SqlCommand("SELECT OrderID FROM Orders WHERE OrderGUID=@OrderGUID");
                cmd.Parameters.AddWithValue("@OrderGUID", order.OrderGUID.ToString("N"));
                order.OrderID = obda.ExecuteScalar(cmd);
            }

            // OrderAdd inserts when the GUID lookup found nothing, leaving a negative ID, and
            // updates otherwise.
            orderID = OrderAdd((object)order);
            if (orderID >= 0 && orderRow != null)
            {
                // The stored ID is written into the row, so the blob's parent data carries the
                // database ID.
                orderRow["OrderID"] = orderID;
            }
            return orderID;
        }

        /// <summary>
        /// Keeps GUIDs consistent in both directions: an empty row GUID receives the order's new
        /// GUID in N format, otherwise the order takes the row's GUID.
        /// </summary>
        private static void SetOrderGUID(DataRow orderRow, IOrders order)
        {
            Guid orderGuid = DBUtilities.ConvertToGUID(orderRow["OrderGUID"]);
            if (orderGuid == Guid.Empty)
            {
                orderRow["OrderGUID"] = order.OrderGUID.ToString("N");
            }
            else
            {
                order.OrderGUID = orderGuid;
            }
        }

        /// <summary>
        /// Returns the section's OrderID even when no such order exists. The update runs only when
        /// the order and a parent Orders row are both found.
        /// </summary>
        private int OrderAddUpdateFromBlob(IDataBlobOrderSection mostRecentOrder, DataSet parentDataSet)
        {
            int orderID = mostRecentOrder.OrderID;

            IOrders[] orders = OrderGet(orderID, null);
            if (orders != null && orders.Length > 0)
            {
                IOrders order = orders[0];
                if (parentDataSet != null && parentDataSet.Tables.Contains("Orders"))
                {
                    DataTable orderTable = parentDataSet.Tables["Orders"];
                    if (orderTable.Rows.Count > 0)
                    {
                        DataRow orderRow = orderTable.Rows[0];
                        UpdateOrdersObject(order, orderRow);

                        Orders orderToUpdate = (Orders)order;
                        DataAdapter.ExecuteNonQuery(orderToUpdate.BuildUpdateCmd());
                    }
                }
            }
            return orderID;
        }

        /// <summary>
        /// Adds the job's stored orders to the blob's parent data set, linked from the job table by
        /// relation JO, when the job has any orders. The relation is added only if that name is not
        /// already taken.
        /// </summary>
        private void CreateOrderParentData(IDataInspectable blob, DataSet parentDataSet, int jobID)
        {
            string sql = "SELECT * FROM Orders WHERE JobID=" + jobID.ToString();
            DataTable orderTable = obda.QueryDT(sql, true);
            if (orderTable != null && orderTable.Rows.Count > 0)
            {
                orderTable.TableName = "Orders";
                parentDataSet.Tables.Add(orderTable);
                blob.SetParentDataTableName(ParentDataLevel.pdlOrder, orderTable.TableName);
                blob.SetParentDataIDFieldName(ParentDataLevel.pdlOrder, "OrderID");

                if (!parentDataSet.Relations.Contains("JO"))
                {
                    string jobIndexTableName = blob.GetParentDataTableName(ParentDataLevel.JobLevel);
                    DataTable jobIndexTable = parentDataSet.Tables[jobIndexTableName];
                    DataRelation drOrders = new DataRelation("JO", jobIndexTable.Columns["JobID"], orderTable.Columns["JobID"]);
                    parentDataSet.Relations.Add(drOrders);
                }
            }
        }

        /// <summary>
        /// Copies an Orders row onto an order object. A missing creation date, read as
        /// DBUtilities.MinDate, becomes now and is written back to the row so blob and database
        /// agree.
        /// </summary>
        private static void UpdateOrdersObject(IOrders order, DataRow orderRow)
        {
            order.AddressID = DBUtilities.ConvertToInt(orderRow["AddressID"]);
            order.CustomerLanguage = DBUtilities.ConvertToString(orderRow["CustomerLanguage"]);
            order.CustomerOrderRef = DBUtilities.ConvertToString(orderRow["CustomerOrderRef"]);
            order.DateClosed = DBUtilities.ConvertToDateTimeSQL(orderRow["DateClosed"]);
            order.DateForwarded = DBUtilities.ConvertToDateTimeSQL(orderRow["DateForwarded"]);
            order.DateRequired = DBUtilities.ConvertToDateTimeSQL(orderRow["DateRequired"]);
            order.DateSent = DBUtilities.ConvertToDateTimeSQL(orderRow["DateSent"]);
            order.DateToBeDispached = DBUtilities.ConvertToDateTimeSQL(orderRow["DateToBeDispached"]);
            order.FileName = DBUtilities.ConvertToString(orderRow["FileName"]);
            order.FileType = DBUtilities.ConvertToString(orderRow["FileType"]);

            DateTime createdDate = DBUtilities.ConvertToDateTimeSQL(orderRow["OrderCreatedDate"]);
            if (createdDate == DBUtilities.MinDate)
            {
                order.OrderCreatedDate = DateTime.Now;
                orderRow["OrderCreatedDate"] = order.OrderCreatedDate;
            }
            else
            {
                order.OrderCreatedDate = createdDate;
            }

            order.OrderNote = DBUtilities.ConvertToString(orderRow["OrderNote"]);
            order.PartDelivery = DBUtilities.ConvertToBool(orderRow["PartDelivery"]);
            order.TechnicianID = DBUtilities.ConvertToInt(orderRow["TechnicianID"]);
            order.ToolPathDate = DBUtilities.ConvertToDateTimeSQL(orderRow["ToolPathDate"]);
        }
        #endregion
      
        #region VersionDBTable
        /// <summary>
        /// Create a new VersionDB object.
        /// </summary>
        /// <returns>IVersionDB object.</returns>
        public IVersionDB VersionDBNew()
        {
            return new VersionDB();
        }

        /// <summary>
        /// Add a new OBCC version to the DB.
        /// </summary>
        /// <param name="reference">A VersionDB object.</param>
        /// <returns>The newly added version as an int.</returns>
        public int VersionDBAdd(object reference)
        {
            // Only an exact VersionDB is stored; any other object returns -1.
            int vDBID = -1;
            if (reference != null && reference.GetType().Equals(typeof(VersionDB)))
            {
                IVersionDB vDB = (IVersionDB)reference;
                // With an empty key field, CreateNewRow selects the whole VersionDB table to
                // obtain its schema.
                DataRow row = CreateNewRow("VersionDB", "");
                if (row != null)
                {
                    row["OBCCVersionMajor"] = vDB.OBCCVersionMajor;
                    row["OBCCVersionMinor"] = vDB.OBCCVersionMinor;
                    row["OBCCVersionRevision"] = vDB.OBCCVersionRevision;

                    // Returns the first column of the saved row as the key.
                    return UpdateDatabase(row);
                }
                return -1;
            }
            return vDBID;
        }

        /// <summary>
        /// Get the list of all OBCC versions.
        /// </summary>
        /// <param name="reference">Not used.</param>
        /// <returns>An array of IVersionDB objects with all the OBCC versions.</returns>
        public IVersionDB[] VersionDBGet(object reference)
        {
            // Unlike the other getters, this returns an empty array when the table has no rows,
            // and null only when the query returns no table. The reference is ignored.
            int rows = 0;
            IVersionDB[] vBase = null;
            string sql = "select * from VersionDB order by OBCCVersionMajor, OBCCVersionMinor, OBCCVersionRevision";

            DataTable dt = obda.QueryDT(sql, true);
            if (dt != null)
            {
                dt.TableName = "VersionDB";

                vBase = new VersionDB[dt.Rows.Count];
                foreach (DataRow row in dt.Rows)
                {
                    IVersionDB vDB = new VersionDB();
                    vDB.OBCCVersionMajor = DBUtilities.ConvertToInt(row["OBCCVersionMajor"]);
                    vDB.OBCCVersionMinor = DBUtilities.ConvertToInt(row["OBCCVersionMinor"]);
                    vDB.OBCCVersionRevision = DBUtilities.ConvertToInt(row["OBCCVersionRevision"]);

                    vBase[rows] = vDB;
                    rows++;
                }
            }

            return vBase;
        }

        /// <summary>
        /// Get back the DBMS name, version and patch level.
        /// </summary>
        /// <returns>ArrayList containing the strings.</returns>
        public ArrayList DBVersionInfo()
        {
            return obda.DBMSInfo();
        }

        /// <summary>
        /// Get back the hostname of the sql server.
        /// </summary>
        public string GetHostName
        {
            get
            {
                return obda.GetSqlServerHostName();
            }
        }

        #endregion

        #region VersionDetails

        /// <summary>
        /// Create a new version details object.
        /// </summary>
        /// <returns>IVersionDetails object.</returns>
        public IVersionDetails VersionDetailsNew()
        {
            return new VersionDetails();
        }

        /// <summary>
        /// Add a new job's versiondetails to the DB, updating it if it already exists.
        /// </summary>
        /// <param name="reference">A VersionDetails object.</param>
        /// <returns>The newly added version as an int.</returns>
        public int VersionDetailsAdd(object reference)
        {
            // Looks up an existing record through the object's own query. Exactly one match is
            // updated in place under its VersionID; otherwise a new row is inserted and its ID
            // read back.
            int rows = -1;

            VersionDetails vdDetails = reference as VersionDetails;
            if (vdDetails != null)
            {
                IVersionDetails[] vd = VersionDetailsGet(vdDetails);
                if (vd != null && vd.Length == 1)
                {
                    vdDetails.VersionID = vd[0].VersionID;
                    SqlCommand cmd1 = vdDetails.BuildUpdateCmd();
                    obda.ExecuteNonQuery(cmd1);
                }
                else
                {
                    SqlCommand cmd1 = vdDetails.BuildInsertcmd();
                    if (obda.ExecuteNonQuery(cmd1) > 0)
                    {
                        rows = GetVersionID(vdDetails, obda);
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// A negative identity result leaves the object's VersionID unchanged.
        /// </summary>
        private static int GetVersionID(IVersionDetails version, IOBDataAdapter da)
        {
            SqlCommand cmd = VersionDetails.BuildIdentityCmd();
            int versionID = da.ExecuteScalar(cmd);
            if (versionID >= 0)
            {
                version.VersionID = versionID;
            }
            return version.VersionID;
        }

        /// <summary>
        /// Delete a version details record from the table
        /// </summary>
        /// <param name="version">The version details object to be deleted.</param>
        /// <returns>True if exactly one record was deleted.</returns>
        public bool VersionDetailsDelete(IVersionDetails version)
        {
            //delete the corresponding version details
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "DELETE FROM VersionDetails WHERE VersionID=@VersionID";
            cmd.Parameters.AddWithValue("@VersionID", version.VersionID);
            return obda.ExecuteNonQuery(cmd) == 1;
        }

        /// <summary>
        /// Get an array of VersionDetails objects.
        /// </summary>
        /// <param name="reference">A version object or JobID to narrow the list.</param>
        /// <returns>The list of requested VersionDetails objects.</returns>
        public IVersionDetails[] VersionDetailsGet(object reference)
        {
            // A VersionDetails template replaces the command. A boxed int keeps the command and
            // only swaps the text for a JobID filter. Null or other types list all records by
            // owner name.
            IVersionDetails[] vbase = null;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "SELECT * FROM VersionDetails ORDER BY OwnerName";

            if (reference != null)
            {
                if (reference is VersionDetails)
                {
                    VersionDetails vd = reference as VersionDetails;
                    cmd = vd.BuildQueryCmd();
                }

                if (reference is Int32)
                {
                    cmd.CommandText = "SELECT * FROM VersionDetails Where JobID=@JobID";
                    int jobID = DBUtilities.ConvertToInt(reference);
                    cmd.Parameters.AddWithValue("@JobID", jobID);
                }
            }

            if (cmd != null)
            {
                DataTable dt = obda.QueryDT(cmd, true);
                vbase = VersionDetailsListFill(dt);
            }

            return vbase;
        }

        /// <summary>
        /// Null for a null or empty table.
        /// </summary>
        private static IVersionDetails[] VersionDetailsListFill(DataTable dt)
        {
            IVersionDetails[] vbase = null;

            if (dt != null && dt.Rows.Count > 0)
            {
                vbase = new VersionDetails[dt.Rows.Count];
                for (int row = 0; row < dt.Rows.Count; row++)
                {
                    IVersionDetails vDetails = new VersionDetails();
                    vDetails.VersionID = DBUtilities.ConvertToInt(dt.Rows[row]["VersionID"]);
                    vDetails.JobID = DBUtilities.ConvertToInt(dt.Rows[row]["JobID"]);
                    vDetails.OwnerVersion = DBUtilities.ConvertToString(dt.Rows[row]["OwnerVersion"]);
                    vDetails.OwnerName = DBUtilities.ConvertToString(dt.Rows[row]["OwnerName"]);
                    vDetails.OwnerGUID = DBUtilities.ConvertToGUID(dt.Rows[row]["OwnerGUID"]);

                    vbase[row] = vDetails;
                }
            }
            return vbase;
        }

        #endregion

        #region JobTypeGroup

        /// <summary>
        /// Create a new JobTypeGroup.
        /// </summary>
        /// <returns>IJobTypeGroup object.</returns>
        public IJobTypeGroup JobTypeGroupNew()
        {
            IJobTypeGroup grp = new JobTypeGroup();
            return grp;
        }

        /// <summary>
        /// Get a range of JobTypeGroups.
        /// </summary>
        /// <param name="reference">Can be an IJobTypeGroup (for subset of types
        /// for a given company) or null for all types.
        /// </param>
        /// <returns>IJobTypeGroup array.</returns>
        public IJobTypeGroup[] JobTypeGroupGet(object reference)
        {
            // Stays 0 without a template, so every result then carries CompanyID 0.
            int companyID = 0;
            IJobTypeGroup[] jobTypeArray = null;
            JobTypeGroup jobTypeRef;

            // Grouping by JobType yields each distinct job type once, in name order.
            string sql = "select JobType from JobIndex Group By JobType ORDER BY JobType";

            if (reference != null && reference is JobTypeGroup)
            {
                jobTypeRef = (JobTypeGroup)reference;
                sql = jobTypeRef.BuildQuery();
                companyID = jobTypeRef.CompanyID;
            }

            DataTable dt = obda.QueryDT(sql, true);
            if (dt != null)
            {
                dt.TableName = "JobIndex";
                if (dt.Rows.Count > 0)
                {
                    jobTypeArray = new JobTypeGroup[dt.Rows.Count];

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        IJobTypeGroup grp = new JobTypeGroup();
                        grp.JobTypeName = dt.Rows[i]["JobType"].ToString();
                        grp.CompanyID = companyID;

                        jobTypeArray[i] = grp;
                    }
                }
            }

            return jobTypeArray;
        }

        #endregion

        #region RecentProperties

        /// <summary>
        /// Retrieve and store the latest job properties corresponding to the known patient and job type to fill the recent blob.
        /// </summary>
        /// <param name="dataBlob">The IDataAccessible datablob containing patientID and jobtype.</param>
        /// <param name="propertiesList">Array list of PropertyDescriptors.</param>
        public void RecentPropertiesGet(IDataAccessible dataBlob, ArrayList propertiesList)
        {
            // Fills the blob's RecentJobBlob from the newest job of the same patient and job type.
            // A PatientID that is not a boxed int, a connection that will not open, or no matching
            // job leaves the blob untouched.
            object myVal = dataBlob.GetParentValue(ParentDataLevel.PatientLevel, "PatientID");
            object jtVal = dataBlob.GetParentValue(ParentDataLevel.JobLevel, "JobType");
            if (myVal is int)
            {
                int patID = (int)myVal;
                // A missing job type is a null string here, and GetLatestJobs searches it as the
                // empty string.
                string jbType = (string)jtVal;
                if (obda.Open())
                {
                    DataTable dt = GetLatestJobs(patID, jbType);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        DataBlob recentBlob = new DataBlob();
                        // The recent blob is attached to the caller's blob before it is filled.
                        dataBlob.RecentJobBlob = recentBlob;
                        //only take most recent job for the passed in patient and property type
                        int recentJobID = (int)dt.Rows[0]["JobID"];

                        // The first row is the newest, since GetLatestJobs orders by DateCreated
                        // descending.
                        FillHistoricalBlob(recentJobID, dataBlob, recentBlob, propertiesList, "recent properties");
                    }
                    // The connection opened above is closed here.
                    obda.Close();
                }
            }
        }

        #endregion

        #region HistoricalProperties

        /// <summary>
        /// Retrieve and store the historical job properties corresponding to the known patient and job type to fill the historical blobs.
        /// </summary>
        /// <param name="dataBlob">The IDataAccessible datablob containing patientID and jobtype.</param>
        /// <param name="propertiesList">Array list of PropertyDescriptors.</param>
        public void HistoricalPropertiesGet(IDataAccessible dataBlob, ArrayList propertiesList)
        {
            // Creates one historical blob per job of the same patient and job type, newest first,
            // and adds each to HistoricalJobBlobs.
            object myVal = dataBlob.GetParentValue(ParentDataLevel.PatientLevel, "PatientID");
            object jtVal = dataBlob.GetParentValue(ParentDataLevel.JobLevel, "JobType");
            object cpVal = dataBlob.GetParentValue(ParentDataLevel.CompanyLevel, "CompanyID");

            if (myVal is int)
            {
                int patID = (int)myVal;
                string jbType = (string)jtVal;
                if (obda.Open())
                {
                    DataTable dt = GetLatestJobs(patID, jbType);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        //generate historical blobs (history/overview dialog)
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            DataBlob hist = new DataBlob();
                            dataBlob.HistoricalJobBlobs.Add(hist);
                            int jobID = (int)dt.Rows[i]["JobID"];

                            FillHistoricalBlob(jobID, dataBlob, hist, propertiesList, "historical properties");
                        
                            if (cpVal is int)
                            {   //Required to be able to order the job
                                // The head data gives each historical blob the job, patient and
                                // company parent tables built by SetDataBlobHeadData.
                                JobIndex jobDetails = new JobIndex();
                                jobDetails.JobID = jobID;
                                jobDetails.PatientID = patID;
                                int companyID = (int)cpVal;
                                SetDataBlobHeadData(jobDetails, hist, companyID);
                            }
                        }
                    }
                    obda.Close();
                }
            }
        }

        /// <summary>
        /// Selects the patient's jobs of one type, newest DateCreated first. The ID is an int, and
        /// the job type is a parameter.
        /// </summary>
        private DataTable GetLatestJobs(int patientID, string jobType)
        {
            string sql = "SELECT JobID, PatientID, JobType, DateCreated ";
            sql += "FROM JobIndex ";
            sql += "WHERE (PatientID = " + patientID.ToString() + ") ";
            sql += "AND (JobType = @JobType) ";
            sql += "ORDER BY DateCreated DESC";

            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@JobType", jobType ?? string.Empty);

            return obda.QueryDT(cmd, true);
        }

        /// <summary>
        /// For every requested property, each storage table that holds it is queried for the job's
        /// values, limited to the descriptor's package when one is found. Every value found is set
        /// in the historical blob with its package and the given description.
        /// </summary>
        private void FillHistoricalBlob(int recentJobID, IDataAccessible dataBlob, DataBlob historicalBlob, ArrayList propertiesList, string description)
        {
            foreach (MELTAZA.ELNOREN.Data.PropertyDescriptor propertyDescriptor in propertiesList)
            {
                DataTable valueTypes = BlobData.GetAllProperties(propertyDescriptor.PropertyName, obda);
                if (valueTypes != null)
                {
                    int packageId = GetPackageID(propertyDescriptor, obda);
                    for (int j = 0; j < valueTypes.Rows.Count; j++)
                    {
                        DataTable values = GetPropertyValues(valueTypes.Rows[j], recentJobID, packageId, obda);
                        if (values != null)
                        {
                            foreach (DataRow valueRow in values.Rows)
                            {
                                MELTAZA.ELNOREN.Data.IPackage package = GetPackage(valueRow, dataBlob, obda);
                                SetHistoricalBlobJobValue(historicalBlob, propertyDescriptor.PropertyName, valueRow, Category.Job, description, package);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes the package only when one was found, choosing between the two SetJobValue
        /// overloads.
        /// </summary>
        private static void SetHistoricalBlobJobValue(DataBlob historicalBlob, string propertyName, DataRow valueRow, Category cat, string description, MELTAZA.ELNOREN.Data.IPackage package)
        {
            if (package != null)
            {
                historicalBlob.SetJobValue(propertyName, valueRow["myValue"], cat, description, package);
            }
            else
            {
                historicalBlob.SetJobValue(propertyName, valueRow["myValue"], cat, description);
            }
        }

        /// <summary>
        /// Turns a value row's PackageID into the blob's package object by reading group, name,
        /// version label and timestamp from the database. Null when the ID is negative or unknown.
        /// </summary>
        private static MELTAZA.ELNOREN.Data.IPackage GetPackage(DataRow valueRow, IDataAccessible dataBlob, IOBDataAdapter da)
        {
            MELTAZA.ELNOREN.Data.IPackage package = null;

            int packageId = DBUtilities.StringToObj<int>(valueRow["PackageID"].ToString());
            if (packageId >= 0)
            { 
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT PackageGroup.PackageGroupName, Package.PackageName, Package.VersionLabel, Package.TimeStamp ";
                cmd.CommandText += "FROM PackageGroup INNER JOIN ";
                cmd.CommandText += "Package ON PackageGroup.PackageGroupID = Package.PackageGroupID ";
                cmd.CommandText += "WHERE (Package.PackageID = @PackageID)";

                cmd.Parameters.AddWithValue("@PackageID", packageId);

                DataTable dt = da.QueryDT(cmd, true);
                if (dt != null && dt.Rows.Count > 0)
                {
                    string packageGroupName = DBUtilities.ConvertToString(dt.Rows[0]["PackageGroupName"]);
                    string packageName = DBUtilities.ConvertToString(dt.Rows[0]["PackageName"]);
                    string versionLabel = DBUtilities.ConvertToString(dt.Rows[0]["VersionLabel"]); 
                    DateTime timeStamp = DBUtilities.ConvertToDateTime(dt.Rows[0]["TimeStamp"]); 
                    package = dataBlob.GetPackage(packageGroupName, packageName, versionLabel, timeStamp);
                }
            }
            return package;
        }

        /// <summary>
        /// Builds the value query from the table name and property ID in the type row. The package
        /// filter is added only for a non-negative package ID.
        /// </summary>
        private static DataTable GetPropertyValues(DataRow row, int recentJobID, int packageID, IOBDataAdapter da)
        {
            string tableName = DBUtilities.ObjToString(row["TableName"]);
            int propertyID = DBUtilities.ConvertToID(row["PropertyID"]);
            string sql = "SELECT myValue, PackageID FROM " + tableName + " ";
            sql = sql + "WHERE JobID=" + recentJobID.ToString() + " ";
            sql = sql + "AND PropertyID= " + propertyID.ToString();
            if (packageID >= 0)
            {
                sql = sql + " AND PackageID=" + packageID.ToString();
            }

            DataTable dt = da.QueryDT(sql, true);
            if (dt != null)
            {
                dt.TableName = tableName;
            }
            return dt;
        }

        /// <summary>
        /// Finds the database ID of the descriptor's package by name and group. It narrows by
        /// timestamp when that is later than DBUtilities.MinDate, and by version label when one is
        /// given. -1 when either name is missing.
        /// </summary>
        private static int GetPackageID(MELTAZA.ELNOREN.Data.PropertyDescriptor propertyDescriptor, IOBDataAdapter da)
        {
            int packageID = -1;

            if (!string.IsNullOrEmpty(propertyDescriptor.PackageName) && !string.IsNullOrEmpty(propertyDescriptor.PackageGroupName))
            {
                SqlParameter prm;
                SqlCommand cmd = new SqlCommand();
                string sql = "SELECT Package.PackageID ";
                sql += "FROM Package INNER JOIN ";
                sql += "PackageGroup ON Package.PackageGroupID = PackageGroup.PackageGroupID ";
                sql += "WHERE (Package.PackageName = @PackageName) ";
                sql += "AND (PackageGroup.PackageGroupName = @PackageGroupName)";

                // Parameters are created while the SQL text is still being built and receive their
                // values afterwards by name, each only when its condition was added.
                prm = cmd.Parameters.Add("@PackageName", SqlDbType.NVarChar, 255);
                prm = cmd.Parameters.Add("@PackageGroupName", SqlDbType.NVarChar, 255);
                if (propertyDescriptor.PackageTimestamp > DBUtilities.MinDate)
                {
                    // The previous fragment ends in a closing bracket, so AND can follow it
                    // directly.
                    sql += "AND (Package.TimeStamp = @TimeStamp) ";
                    prm = cmd.Parameters.Add("@TimeStamp", SqlDbType.DateTime);
                }
                if (propertyDescriptor.PackageVersion.Length > 0)
                {
                    sql += "AND (Package.VersionLabel = @VersionLabel)";
                    prm = cmd.Parameters.Add("@VersionLabel", SqlDbType.NVarChar, 255);
                }
                cmd.CommandText = sql;

                prm = cmd.Parameters["@PackageName"];
                prm.Value = propertyDescriptor.PackageName;
                prm = cmd.Parameters["@PackageGroupName"];
                prm.Value = propertyDescriptor.PackageGroupName;
                if (cmd.Parameters.Contains("@TimeStamp"))
                {
                    prm = cmd.Parameters["@TimeStamp"];
                    prm.Value = propertyDescriptor.PackageTimestamp;
                }
                if (cmd.Parameters.Contains("@VersionLabel"))
                {
                    prm = cmd.Parameters["@VersionLabel"];
                    prm.Value = propertyDescriptor.PackageVersion;
                }
                packageID = da.ExecuteScalar(cmd);
            }

            return packageID;
        }

        #endregion

        #region CommonFunctions

        private static string SerializeObject(object myData)
        {
            string xml = string.Empty;
            DataLayerObject dataObject = myData as DataLayerObject;
            if (dataObject != null)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DataLayerObject));
                MemoryStream stream = new MemoryStream();
                serializer.Serialize(stream, dataObject);
                stream.Position = 0;
                StreamReader reader = new StreamReader(stream);
                return reader.ReadToEnd();
            }
            return xml;
        }

        /// <summary>
        /// Returns the name of the data layer and its informational version.
        /// </summary>
        /// <returns>Name and version of the data layer.</returns>
        public override string ToString()
        {
            // Falls back to the plain name when the assembly has no informational version
            // attribute or reflection throws.
            string description = "AlveRix";
            try
            {
                Type layerType = typeof(AlveRix);
                Attribute attribute = Attribute.GetCustomAttribute(layerType.Assembly, typeof(AssemblyInformationalVersionAttribute));
                AssemblyInformationalVersionAttribute versionAttribute = attribute as AssemblyInformationalVersionAttribute;
                if (versionAttribute != null)
                {
                    description = description + " Version " + versionAttribute.InformationalVersion;
                }
            }
            catch (Exception)
            {
            }
            return description;
        }

        private static string GetRowStringValue(DataRow row, string columnName)
        {
            string value = string.Empty;
            if (row.Table.Columns.Contains(columnName))
            {
                value = DBUtilities.ConvertToString(row[columnName]);
            }
            return value;
        }

        /// <summary>
        /// Joins two strings with a comma and a space. An empty first string gives an empty result,
        /// and an empty second string returns the first unchanged. Examples: ('Last', 'First')
        /// gives 'Last, First', ('Last', '') gives 'Last' and ('', 'First') gives ''.
        /// </summary>
        private static string StringAppendComma(string s, string append)
        {
            string newStr = string.Empty;
            if (s.Length > 0)
            {
                if (append.Length > 0)
                {
                    newStr = s + ", " + append;
                }
                else
                {
                    newStr = s;
                }
            }
            return newStr;
        }

        /// <summary>
        /// After a save, fills blank IDs in the blob's parent tables. The patient row takes the
        /// stored patient's values, the job row takes the new JobID, and an Orders table is added
        /// when the blob has none. Nothing happens for a job without a patient ID or when the
        /// patient is not found.
        /// </summary>
        private void UpdateBlobParentData(IJobIndex jobDetails, IDataInspectable blob)
        {

            if (jobDetails.PatientID >= 0)
            {
                DataTable dtPatient = GetPatientInfo(jobDetails);
                if (dtPatient != null && dtPatient.Rows.Count > 0)
                {
                    DataSet ds = blob.GetParentDataSet();

                    if (ds != null)
                    {
                        string patTableName = blob.GetParentDataTableName(ParentDataLevel.PatientLevel);
                        string jobIndexTableName = blob.GetParentDataTableName(ParentDataLevel.JobLevel);
                        string orderTableName = blob.GetParentDataTableName(ParentDataLevel.pdlOrder);
                        string patIDField = blob.GetParentDataIDFieldName(ParentDataLevel.PatientLevel);
                        string jobIndexIDField = blob.GetParentDataIDFieldName(ParentDataLevel.JobLevel);

                        // Update tables
                        if (ds.Tables.Contains(patTableName))
                        {
                            UpdatePatientParentData(ds, dtPatient, patTableName, patIDField);
                        }
                        if (ds.Tables.Contains(jobIndexTableName))
                        {
                            UpdateJobIndexParentData(ds, jobIndexTableName, jobIndexIDField, jobDetails);
                        }

                        if (!ds.Tables.Contains(orderTableName))
                        {
                            CreateOrderParentData(blob, ds, jobDetails.JobID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the address row of the job's patient, naming the table AddressDetails for the
        /// parent data set.
        /// </summary>
        private DataTable GetPatientAddress(IJobIndex jobDetails)
        {
            DataTable dt = null;

            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "SELECT AddressDetails.* FROM PatientDetails INNER JOIN AddressDetails ON PatientDetails.AddressID = AddressDetails.AddressID WHERE (PatientDetails.PatientID = @PatientID)";
            SqlParameter prm = cmd.Parameters.Add("@PatientID", SqlDbType.Int);
            prm.Value = jobDetails.PatientID;

            dt = obda.QueryDT(cmd, true);

            if (dt != null)
            {
                dt.TableName = "AddressDetails";
            }
            return dt;
        }

        /// <summary>
        /// Retreive patient information from db and put into a datatable.
        /// </summary>
        /// <param name="jobDetails">The IJobIndex object to use (match on PatientID).</param>
        /// <returns>PatiendID row as datatable or null if not existing.</returns>
        private DataTable GetPatientInfo(IJobIndex jobDetails)
        {
            DataTable dt = null;

            if (jobDetails.PatientID >= 0)
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT * FROM PatientDetails WHERE PatientID=@PatientID";
                cmd.Parameters.AddWithValue("@PatientID", jobDetails.PatientID);

                dt = obda.QueryDT(cmd, true);

                if (dt != null)
                {
                    dt.TableName = "PatientDetails";
                }
            }
            return dt;
        }

        /// <summary>
        /// Only the first row is checked. An ID of zero or less is replaced, so -1 becomes the
        /// JobID just stored, while a positive ID is kept.
        /// </summary>
        private static void UpdateJobIndexParentData(DataSet ds, string jobIndexTableName, string jobIndexIDField, IJobIndex jobDetails)
        {
            DataTable dt = ds.Tables[jobIndexTableName];

            DataRow jobIndexRow = dt.Rows[0];

            if (jobIndexRow != null)
            {
                int JobID = DBUtilities.ConvertToInt(jobIndexRow[jobIndexIDField]);
                if (JobID <= 0)
                {
                    jobIndexRow[jobIndexIDField] = jobDetails.JobID;
                }
            }
        }

        /// <summary>
        /// When the first patient row has an ID of zero or less, every listed column is copied from
        /// the database row. A row that already has an ID is left alone.
        /// </summary>
        private static void UpdatePatientParentData(DataSet ds, DataTable patientTable, string patientTableName, string patientIDField)
        {

            DataTable dt = ds.Tables[patientTableName];

            DataRow patientRow = dt.Rows[0];

            if (patientRow != null && patientTable.Rows.Count > 0)
            {

                DataRow insertRow = patientTable.Rows[0];

                int PatientID = DBUtilities.ConvertToInt(patientRow[patientIDField]);
                if (PatientID <= 0)
                {
                    patientRow[patientIDField] = insertRow["PatientID"];
                    patientRow["DateOfBirth"] = insertRow["DateOfBirth"];
                    patientRow["FirstName"] = insertRow["FirstName"];
                    patientRow["LastName"] = insertRow["LastName"];
                    patientRow["Notes"] = insertRow["Notes"];
                    patientRow["PatientGUID"] = insertRow["PatientGUID"];
                    patientRow["AddressID"] = insertRow["AddressID"];
                    patientRow["Gender"] = insertRow["Gender"];
                    patientRow["ImportID"] = insertRow["ImportID"];
                    patientRow["CompanyID"] = insertRow["CompanyID"];
                    patientRow["InsuranceNumber"] = insertRow["InsuranceNumber"];
                    patientRow["Photo"] = insertRow["Photo"];
                    patientRow["LastAccess"] = insertRow["LastAccess"];
                }
            }
        }

        /// <summary>
        /// Set the PBD parent data.
        /// </summary>
        /// <param name="jobDetails">JobDetails.</param>
        /// <param name="blob">Blob the parent data is to be set in.</param>
        /// <param name="jobIndexTable">JobIndexTable.</param>
        /// <param name="companyID">CompanyID.</param>
        private void SetBlobParentData(IJobIndex jobDetails, IDataInspectable blob, DataTable jobIndexTable, int companyID)
        {
            DataTable dtPatient = null;
            DataTable dtCompany = null;
            DataTable dtOrders = null;
            DataTable dtAddress = null;
            string sql = string.Empty;

            // Nothing is built when the connection cannot be opened.
            if (obda.Open())
            {

                #region Get patient and address information

                dtPatient = GetPatientInfo(jobDetails);

                if (dtPatient != null && dtPatient.Rows.Count > 0)
                {
                    // A stored patient's CompanyID overrides the companyID argument.
                    companyID = (int)dtPatient.Rows[0]["CompanyID"];
                    dtAddress = GetPatientAddress(jobDetails);
                }
                else
                {
                    // With no patient row, a query that matches nothing supplies the
                    // PatientDetails schema. One row is then added with the job's PatientID and
                    // the given companyID.
                    sql = "SELECT * FROM PatientDetails WHERE (PatientID = - 1)";
                    dtPatient = obda.QueryDT(sql, true);
                    dtPatient.TableName = "PatientDetails";
                    DataRow row = dtPatient.NewRow();
                    row["PatientID"] = jobDetails.PatientID;
                    row["CompanyID"] = companyID;
                    dtPatient.Rows.Add(row);
                }
                #endregion

                #region Build dsOrderdata
                
                if (dtPatient != null)
                {
                    DataSet dsParentData = new DataSet("BlobParentData");
                    dsParentData.Locale = CultureInfo.InvariantCulture;

                    // companyID is an int, so only digits and a sign enter the text.
                    sql = "select * from CompanyDetails where CompanyID=" + companyID.ToString();
                    dtCompany = obda.QueryDT(sql, true);
                    dtCompany.TableName = "CompanyDetails";

                    // Add tables
                    dsParentData.Tables.Add(jobIndexTable);
                    // Tables must be in the data set before the relations between them are added.
                    dsParentData.Tables.Add(dtPatient);
                    dsParentData.Tables.Add(dtCompany);
                    if (dtAddress != null)
                    {
                        dsParentData.Tables.Add(dtAddress);
                    }


                    // Add local relationships
                    blob.SetParentDataTableName(ParentDataLevel.CompanyLevel, dtCompany.TableName);
                    blob.SetParentDataTableName(ParentDataLevel.PatientLevel, dtPatient.TableName);
                    blob.SetParentDataTableName(ParentDataLevel.JobLevel, jobIndexTable.TableName);
                    if (dtAddress != null)
                    {
                        blob.SetParentDataTableName(ParentDataLevel.pdlAddress, dtAddress.TableName);
                    }

                    
                    // Add relationship IDField info
                    blob.SetParentDataIDFieldName(ParentDataLevel.CompanyLevel, "CompanyID");
                    blob.SetParentDataIDFieldName(ParentDataLevel.PatientLevel, "PatientID");
                    blob.SetParentDataIDFieldName(ParentDataLevel.JobLevel, "JobID");
                    if (dtAddress != null)
                    {
                        blob.SetParentDataIDFieldName(ParentDataLevel.pdlAddress, "AddressID");
                    }

                    // Relations are added through AddRelation, which reports a failure instead of
                    // throwing. Adding one also creates constraints that the rows already present
                    // must satisfy.
                    AddRelation(dsParentData, "PJ", dtPatient.Columns["PatientID"], jobIndexTable.Columns["PatientID"]);
                    if (dtAddress != null)
                    {
                        AddRelation(dsParentData, "AP", dtAddress.Columns["AddressID"], dtPatient.Columns["AddressID"]);
                    }

                    if (!AddRelation(dsParentData, "CP", dtCompany.Columns["CompanyID"], dtPatient.Columns["CompanyID"]))
                    {
                        Console.WriteLine("Couldn't create the relationship between company / patient tables in the dataset.  This may have consequences when trying to order a job...");
                    }

                    #region Add Orders table information and build relationship
                    // An existing job with orders gets its real Orders table. A job without
                    // orders, or a new job, gets a one-row placeholder so the order level is never
                    // empty.
                    if (jobDetails.JobID > -1) //job exists already
                    {
                        //we want a view of the orders for this job - this is used by EditBase (editing the job)
                        sql = "select * from Orders where JobID=" + jobDetails.JobID.ToString();
                        dtOrders = obda.QueryDT(sql, true);
                        if (dtOrders != null)
                        {
                            if (dtOrders.Rows.Count > 0)
                            {
                                dtOrders.TableName = "Orders";
                                dsParentData.Tables.Add(dtOrders);
                                blob.SetParentDataTableName(ParentDataLevel.pdlOrder, dtOrders.TableName);
                                blob.SetParentDataIDFieldName(ParentDataLevel.pdlOrder, "OrderID");
                                AddRelation(dsParentData, "JO", jobIndexTable.Columns["JobID"], dtOrders.Columns["JobID"]);
                            }
                            else //job has data, but no orders
                            {
                                CreateTempOrderTable(jobIndexTable, dtOrders, blob, dsParentData);
                            }
                        }
                    }
                    else                    //job has no data (ie new job), so create dummy order so that editbase has something to look at
                    {
                        CreateTempOrderTable(jobIndexTable, dtOrders, blob, dsParentData);
                    }
                    #endregion

                    // Set the parent data view
                    if (jobDetails.JobID == -1) // no data
                    {
                        // A JobID of -1 sets the view without a job ID; otherwise the view is
                        // positioned on the given job.
                        blob.SetParentDataView(dsParentData);
                    }
                    else
                    {
                        blob.SetParentDataView(dsParentData, jobDetails.JobID);
                    }

                    // These relationship names match those used when the relations were added: PJ,
                    // CP, JO and AP.
                    blob.SetParentDataRelationshipName(ParentDataLevel.PatientLevel, ParentDataLevel.JobLevel, "PJ");
                    blob.SetParentDataRelationshipName(ParentDataLevel.CompanyLevel, ParentDataLevel.PatientLevel, "CP");
                    blob.SetParentDataRelationshipName(ParentDataLevel.JobLevel, ParentDataLevel.pdlOrder, "JO");
                    if (dtAddress != null)
                    {
                        blob.SetParentDataRelationshipName(ParentDataLevel.pdlAddress, ParentDataLevel.PatientLevel, "AP");
                    }
                    // The assembled data set starts without pending changes.
                    dsParentData.AcceptChanges();
                }
                #endregion
            }
        }

        /// <summary>
        /// Returns false on any failure to create or add the relation, such as existing rows that
        /// break its constraints, rather than throwing.
        /// </summary>
        private static bool AddRelation(DataSet ds, string name, DataColumn parentColumn, DataColumn childColumn)
        {
            bool ok = true;
            try
            {
                DataRelation dr = new DataRelation(name, parentColumn, childColumn);
                ds.Relations.Add(dr);
            }
            catch (Exception)
            {
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// The incoming orderTable value is replaced by a query that matches no order, which gives
        /// the Orders schema. One row with the job's JobID and OrderID -1 is added and linked to
        /// the job table as relation JO.
        /// </summary>
        private void CreateTempOrderTable(DataTable jobIndexTable, DataTable orderTable, IDataInspectable blob, DataSet dsParentData)
        {
            string sql = "select * from Orders where OrderID=-1";
            orderTable = obda.QueryDT(sql, true);
            if (orderTable != null)
            {
                orderTable.TableName = "Orders";
                DataRow row = orderTable.NewRow();
                row["JobID"] = jobIndexTable.Rows[0]["JobID"];
                row["OrderID"] = -1;
                orderTable.Rows.Add(row);
                dsParentData.Tables.Add(orderTable);
                blob.SetParentDataTableName(ParentDataLevel.pdlOrder, orderTable.TableName);
                blob.SetParentDataIDFieldName(ParentDataLevel.pdlOrder, "OrderID");
                DataRelation drOrders = new DataRelation("JO", jobIndexTable.Columns["JobID"], orderTable.Columns["JobID"]);
                dsParentData.Relations.Add(drOrders);
            }
        }

        #endregion

        /// <summary>
        /// An object without a TimeStamp, such as a new one, is never reported as changed.
        /// </summary>
        private static bool HasDataChanged(DataRow row, byte[] tsInApp)
        {
            bool diff = false;
            if (tsInApp != null)
            {
                byte[] tsInDb = DBUtilities.ConvertToByteArray(row["ts"]);
                diff = HasDataChanged(tsInDb, tsInApp);
            }
            return diff;
        }

        /// <summary>
        /// Reports a change only when both arrays exist and differ. Callers turn a change into a
        /// DBConcurrencyException unless enforceStoring is set.
        /// </summary>
        private static bool HasDataChanged(byte[] tsInDb, byte[] tsInApp)
        {
            bool diff = false;
            if (tsInApp != null && tsInDb != null)
            {
                diff = !DBUtilities.ByteArrayCompare(tsInDb, tsInApp);
            }
            return diff;
        }

        /// <summary>
        /// Store the added images and delete the removed images of a job.
        /// </summary>
        private void StoreJobImages(IDataInspectable blob, int jobID)
        {
            // Images are kept in the blob's state under ParentDataLevel.JobLevel's text followed
            // by _Images. Each gets owner 'JobIndex' and the job ID; Deleted images are removed,
            // Added ones stored, and all others skipped.
            if (blob != null && jobID >= 0)
            {
                string imageKey = ParentDataLevel.JobLevel.ToString() + "_Images";
                object imageObject = blob.GetStateValue(imageKey);
                if (imageObject != null)
                {
                    List<IImages> images = imageObject as List<IImages>;
                    if (images != null)
                    {
                        foreach (IImages imageSrc in images)
                        {
                            imageSrc.Owner = "JobIndex";
                            imageSrc.OwnerID = jobID;

                            if (imageSrc.Status == ImageStatus.Deleted)
                            {
                                ImageDelete(imageSrc);
                            }
                            else if (imageSrc.Status == ImageStatus.Added)
                            {
                                ImageAdd(imageSrc, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a job's VersionDetails rows in step with the blob's owners. Rows whose owner name
        /// is not in the blob are deleted, then each blob owner is added or updated.
        /// </summary>
        private void StoreVersionDetails(IDataInspectable blob, int jobID)
        {
            ArrayList ownersList = blob.GetOwnersList();

            //loop through all version details in the database and remove those that no longer are part of the job
            IVersionDetails[] version = VersionDetailsGet(jobID);
            if (version != null)
            {
                foreach (IVersionDetails deleter in version)
                {
                    bool delMatch = BlobOwnerExists(ownersList, deleter.OwnerName);
                    if (!delMatch)
                    {
                        VersionDetailsDelete(deleter);
                    }
                }
            }

            //loop through the ownersList from the blob
            foreach (DataBlobOwner owner in ownersList)
            {
                IVersionDetails newOwner = VersionDetailsNew();
                newOwner.JobID = jobID;
                newOwner.OwnerGUID = owner.GUID;
                newOwner.OwnerName = owner.Name;
                newOwner.OwnerVersion = owner.Version;
                VersionDetailsAdd(newOwner);
            }
        }

        /// <summary>
        /// The reverse direction when loading: owners stored for the job but missing from the blob
        /// are added to it. Each addition is accepted so it does not count as a change.
        /// </summary>
        private void GetVersionDetails(IDataInspectable blob, int jobID)
        {
            IVersionDetails[] version = VersionDetailsGet(jobID);

            ArrayList ownersList = blob.GetOwnersList();

            if (version != null)
            {
                for (int i = 0; i < version.Length; i++)
                {
                    if (!BlobOwnerExists(ownersList, version[i].OwnerName))
                    {
                        blob.AddOwner(version[i].OwnerName, version[i].OwnerVersion, version[i].OwnerGUID);
                        blob.AcceptChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Owner names are compared with string equality, so names that differ only in case are
        /// different owners.
        /// </summary>
        private static bool BlobOwnerExists(ArrayList ownersList, string ownerName)
        {
            bool allOk = false;
            foreach (DataBlobOwner owner in ownersList)
            {
                if (owner.Name == ownerName)
                {
                    allOk = true;
                    break;
                }
            }
            return allOk;
        }

        /// <summary>
        /// Maps the blob's own package numbering to database package IDs. Missing groups and
        /// packages are inserted, a table from old to new ID is built, and the data rows and
        /// package rows are rewritten. Nothing happens when the connection cannot be opened.
        /// </summary>
        private void CheckPackages(DataSet dsJobData)
        {
            if (obda.Open())
            {
                Hashtable packageList = new Hashtable();
                //this function should only be called from within try/catch
                bool newPackageGroup = false;
                DataTable blobPackageTable = dsJobData.Tables["BlobPackageTable"];
                DataView blobPackageTableView = new DataView(blobPackageTable);  //find configured packages
                DataTable blobDataTable = dsJobData.Tables["BlobDataTable"];
                DataView blobDataTableView = new DataView(blobDataTable);

                //Get all packages in the database
                DataTable packagesTable = obda.QueryDT("SELECT * FROM Package", true);
                packagesTable.TableName = "Package";
                DataView packagesView = new DataView(packagesTable);
                // The sort order must match the key array in PackageAddNew, because DataView.Find
                // compares keys in sort order.
                packagesView.Sort = "PackageGroupID, PackageName, VersionLabel, Timestamp";

                //Get all package groups from DB
                DataTable packageGroupsTable = obda.QueryDT("SELECT * FROM PackageGroup", true);
                packageGroupsTable.TableName = "PackageGroup";
                DataView packageGroupsView = new DataView(packageGroupsTable);
                // Sorted by name so PackageGroupID and PackageGroupAddNew can Find groups by name.
                packageGroupsView.Sort = "PackageGroupName";

                // Add new groups if necessary.  This operation assumes lack of success
                // will be notified upwards
                newPackageGroup = PackageGroupAddNew(blobPackageTableView, packageGroupsView);
                // After new groups are inserted, the table is read again so their IDs can be found
                // when packages are matched.
                if (newPackageGroup)
                {
                    // requery to get the complete set again!
                    packageGroupsTable = obda.QueryDT("SELECT * FROM PackageGroup", true);
                    packageGroupsTable.TableName = "PackageGroup";
                    packageGroupsView = new DataView(packageGroupsTable);
                    packageGroupsView.Sort = "PackageGroupName";
                }

                // packageList collects pairs of blob PackageID and database PackageID, which the
                // rewrite below applies.
                PackageAddNew(blobPackageTableView, packageGroupsView, packagesView, packageList);
                UpdatePackageIDinDataBlob(blobPackageTableView, blobDataTableView, packageList);
            }
        }

        /// <summary>
        /// Example: if blob package 3 is stored as database package 12, every data row and package
        /// row with PackageID 3 is rewritten to 12. Data rows are accepted one by one, while
        /// package rows are left modified.
        /// </summary>
        private static void UpdatePackageIDinDataBlob(DataView blobPackageTableView, DataView blobDataTableView, Hashtable packageList)
        {
            // BeginLoadData suspends notifications, index upkeep and constraints while the IDs are
            // rewritten.
            blobDataTableView.Table.BeginLoadData();
            foreach (DataRowView drv in blobDataTableView)
            {
                int myPackageID = (int)drv["PackageID"];
                if (packageList.ContainsKey(myPackageID))
                {
                    int newPackageID = (int)packageList[myPackageID];
                    drv["PackageID"] = newPackageID;
                    drv.Row.AcceptChanges();
                }
            }
            blobDataTableView.Table.EndLoadData();

            blobPackageTableView.Table.BeginLoadData();
            foreach (DataRowView drv in blobPackageTableView)
            {
                int myPackageID = (int)drv["PackageID"];
                if (packageList.ContainsKey(myPackageID))
                {
                    int newPackageID = (int)packageList[myPackageID];
                    drv["PackageID"] = newPackageID;
                }
            }
            blobPackageTableView.Table.EndLoadData();

        }

        /// <summary>
        /// For each blob package with a name, the group ID is resolved and the package looked up by
        /// group, name, version label and timestamp. An unknown package is inserted and its new ID
        /// recorded; a known one is mapped to its existing ID. Only the first mapping of a blob ID
        /// is kept.
        /// </summary>
        private bool PackageAddNew(DataView blobPackageTableView, DataView packageGroupsView, DataView packagesView, Hashtable packageList)
        {
            bool allOk = false;
            // Add new packages
            foreach (DataRowView drv1 in blobPackageTableView)
            {
                if (drv1["PackageName"] != DBNull.Value)
                {
                    int packageGroupId = PackageGroupID(drv1, packageGroupsView);
                    string packageName = DBUtilities.ConvertToString(drv1["PackageName"]);
                    string versionLabel = DBUtilities.ConvertToString(drv1["VersionLabel"]);
                    DateTime packageTimestamp = DBUtilities.ConvertToDateTime(drv1["Timestamp"]);
                    int packageId = DBUtilities.ConvertToInt(drv1["PackageID"]);
                    // Timestamps earlier than DBUtilities.MinDate are raised to it before the
                    // lookup, so the key matches the value that is inserted.
                    if (packageTimestamp < DBUtilities.MinDate)
                    {
                        packageTimestamp = DBUtilities.MinDate;
                    }

                    if (packageName.Length > 0)
                    {
                        object[] package = new object[4] { packageGroupId, packageName, versionLabel, packageTimestamp};
                        int rtn = packagesView.Find(package);

                        if (rtn < 0)
                        {
                            Package pkg = new Package();
                            pkg.PackageName = packageName;
                            pkg.TimeStamp = packageTimestamp;
                            pkg.VersionLabel = versionLabel;
                            pkg.PackageGroupID = PackageGroupID(drv1, packageGroupsView);
                            PackageAdd((IPackage)pkg);

                            if (!packageList.ContainsKey(packageId))
                            {
                                packageList.Add(packageId, pkg.PackageID);
                            }
                        }
                        else if (!packageList.ContainsKey(packageId))
                        {
                            int newPackageID = (int)packagesView[rtn]["PackageID"];
                            packageList.Add(packageId, newPackageID);
                        }

                    }
                }
            }

            return allOk;
        }

        /// <summary>
        /// Returns true when at least one group was inserted. A name appearing twice in the blob is
        /// inserted once, because PackageGroupAdd looks the name up in the database before
        /// inserting.
        /// </summary>
        private bool PackageGroupAddNew(DataView blobPackageTableView, DataView packageGroupsView)
        {
            bool returnState = false;
            foreach (DataRowView drv in blobPackageTableView)
            {
                if (drv["PackageGroup"] != DBNull.Value)
                {
                    string packageGroupName = (string)drv["PackageGroup"];
                    if (packageGroupName.Length > 0)
                    {
                        int rtn = packageGroupsView.Find(packageGroupName);
                        if (rtn < 0)
                        {
                            // Add package group
                            IPackageGroup packageGroup = PackageGroupNew();
                            packageGroup.PackageGroupName = packageGroupName;
                            PackageGroupAdd((object)packageGroup);
                            returnState = true;
                        }
                    }
                }
            }
            return returnState;
        }

        /// <summary>
        /// Returns the ID of the row's group from the sorted view, or -1 when the name is missing,
        /// empty or not yet stored.
        /// </summary>
        private static int PackageGroupID(DataRowView drv, DataView packageGroupsView)
        {
            int rtn = -1;

            if (drv["PackageGroup"] != DBNull.Value)
            {
                string packageGroupName = (string)drv["PackageGroup"];
                if (packageGroupName.Length > 0)
                {
                    int index = packageGroupsView.Find(packageGroupName);
                    if (index >= 0)
                    {
                        rtn = (int)packageGroupsView[index]["PackageGroupID"];
                    }
                }
            }
            return rtn;
        }

        private int CreatePackage(Package pack)
        {
            int rowID = -1;
            DataRow row = null;
            if (pack.PackageID >= 0)
            {
                row = UpdateRow("Package", "PackageID", pack.PackageID);
            }
            if (row == null)
            {
                row = CreateNewRow("Package", "PackageID");
            }

            if (row != null)
            {
                row["PackageName"] = pack.PackageName;
                row["PackageGroupID"] = pack.PackageGroupID;
                row["TimeStamp"] = DBUtilities.ConvertToDateTimeSQL(pack.TimeStamp);
                row["VersionLabel"] = pack.VersionLabel;
                rowID = UpdateDatabase(row);
            }
            return rowID;
        }

        private int CreateVersionDetails(VersionDetails version)
        {
            int rowID = -1;
            DataRow row = null;

            if (obda.Open())
            {
                row = CreateNewRow("VersionDetails", "VersionID");
                if (row != null)
                {
                    row["JobID"] = version.JobID;
                    row["OwnerVersion"] = version.OwnerVersion;
                    row["OwnerName"] = version.OwnerName;
                    row["OwnerGUID"] = version.OwnerGUID;
                    rowID = UpdateDatabase(row);
                }
                obda.Close();
            }
            return rowID;
        }

        /// <summary>
        /// Case insensitive string comparison
        /// </summary>
        /// <param name="s1">string 1</param>
        /// <param name="s2">string 2</param>
        /// <returns>true if equal</returns>
        private static bool StrEq(string s1, string s2)
        {
            // Ordinal comparison that ignores case, so system.int16 equals System.Int16.
            bool res = false;
            if (string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Maps a stored gender number: 1 is Female, 2 is Male, and null, DBNull, 0 or any other
        /// number is Unknown. Example: a smallint 2 gives Male.
        /// </summary>
        private static PatientGender ConvertToGender(object obj)
        {
            int gnd = 0;

            PatientGender rtn = PatientGender.Unknown;

            if (obj != DBNull.Value && obj != null)
            {
                // A smallint column arrives as Int16 and is read as such; every other type is
                // converted to Int32.
                if (StrEq("System.Int16", obj.GetType().FullName))
                {
                    short tmp = Convert.ToInt16(obj, CultureInfo.InvariantCulture);
                    gnd = tmp;
                }
                else  //assuming int
                {
                    int tmp = Convert.ToInt32(obj, CultureInfo.InvariantCulture);
                    gnd = tmp;
                }

                if (gnd > 0) //stored as PatientGender: 1-Female, 2-Male, otherwise undefined
                {
                    switch (gnd)
                    {
                        case 1: rtn = PatientGender.Female;
                            break;
                        case 2: rtn = PatientGender.Male;
                            break;
                        default: rtn = PatientGender.Unknown;
                            break;
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// The null test skips the event when nobody has subscribed.
        /// </summary>
        private void RaiseActionProgressEvent(string currentAction, int counter, int maxValue)
        {
            if (ActionProgress != null)
            {
                CurrentActionProgressEventArgs eData = new CurrentActionProgressEventArgs(currentAction, counter, maxValue);

                ActionProgress(this, eData);
            }
        }

        /// <summary>
        /// Returns a detached row with the table's schema. A key field gives a query such as select
        /// * from GroupDetails where GroupID=-1, which returns no rows; with an empty key the whole
        /// table is read.
        /// </summary>
        private DataRow CreateNewRow(string tableName, string priKeyField)
        {
            DataRow row = null;
            string sql = string.Empty;
            if (priKeyField.Length > 0)
            {
                sql = "select * from " + tableName + " where " + priKeyField + "=-1";
            }
            else
            {
                sql = "select * from " + tableName;
            }

            DataTable localDT = obda.QueryDT(sql, true);
            if (localDT != null)
            {
                localDT.TableName = tableName;
                row = localDT.NewRow();
            }
            return row;
        }

        /// <summary>
        /// Loads the row with the given key together with its table, so UpdateDatabase can write
        /// changes back. Null when no row has that key.
        /// </summary>
        private DataRow UpdateRow(string tableName, string priKeyField, int priKeyValue)
        {
            string sql = string.Empty;

            sql = "select * from " + tableName + " where " + priKeyField + "=" + priKeyValue.ToString(CultureInfo.InvariantCulture);
            DataTable dt = obda.QueryDT(sql, true);
            dt.TableName = tableName;
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// Null when the view's table lacks the column, so callers can read optional columns.
        /// </summary>
        private static object GetRowValue(DataRowView rowView, string columnName)
        {
            object thisObject = null;
            if (rowView.Row.Table.Columns.Contains(columnName))
            {
                thisObject = rowView[columnName];
            }

            return thisObject;
        }

        /// <summary>
        /// Writes one row through the adapter and returns its first column as the key. Returns -1
        /// for a deleted row or a DBNull first column.
        /// </summary>
        private int UpdateDatabase(DataRow newRow)
        {
            int keyvalue = -1;

            DataTable dt = newRow.Table;

            // Convert the object using the Data Adapter into the database
            if (newRow.RowState == DataRowState.Deleted)
            {
                obda.Update(dt, false);
            }
            else
            {
                // A detached row, as CreateNewRow returns, is added to its table first so the
                // adapter sees it as an insert.
                if (newRow.RowState == DataRowState.Added || newRow.RowState == DataRowState.Detached)
                {
                    dt.Rows.Add(newRow);
                }

                obda.Update(dt, false);

                // retrieve the primary key to be able to check for errors during entry, also
                // this feeds back the primary key so that the main application can use this
                // to query the object again for references, it does however assume that the
                // primary key is the first column of the table
                if (newRow[0] != DBNull.Value)
                {
                    keyvalue = (int)newRow[0];
                }
            }

            return keyvalue;
        }

        /// <summary>
        /// Only JobID is selected, since PatientDelete needs nothing else.
        /// </summary>
        private DataTable GetAllJobs(int patientID)
        {
            DataTable jobDataTable = null;
            string sql = "SELECT JobID FROM JobIndex WHERE PatientID=" + patientID.ToString(CultureInfo.CurrentCulture);
            jobDataTable = obda.QueryDT(sql, true);
            return jobDataTable;
        }

        /// <summary>
        /// Dispose code is here.
        /// </summary>
        public void Dispose()
        {
            // Usual dispose pattern: release resources, then tell the garbage collector not to
            // finalise this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    if (obda != null)
                    {
                        // The adapter is closed and dropped. Later calls that need obda require a
                        // new InitDatabase or DataAdapter assignment.
                        obda.Close();
                        obda = null;
                    }

                    if (blobData != null)
                    {
                        blobData.Dispose();
                        blobData = null;
                    }
                }
                // Note disposing has been done.
                disposed = true;
            }
        }
        #region UserDetails

        /// <summary>
        /// Create a new user object.
        /// </summary>
        /// <returns>IUserDetails object.</returns>
        public IUserDetails UserDetailsNew()
        {
            return new UserDetails();
        }

        /// <summary>
        /// Add a new user to the database.
        /// </summary>
        /// <param name="reference">UserDetails object.</param>
        /// <returns>The user's ID in the database.</returns>
        public int UserDetailsAdd(object reference)
        {
            // Returns -1 for null or a non-UserDetails object.
            int id = -1;

            if (reference != null)
            {
                UserDetails uDet = reference as UserDetails;
                if (uDet != null)
                {
                    id = CreateUser(uDet);
                }
            }

            return id;
        }

        /// <summary>
        /// Delete a user from the database.
        /// </summary>
        /// <param name="reference">UserDetails.</param>
        public void UserDetailsDelete(object reference)
        {
            UserDetails uDet = reference as UserDetails;
            if (uDet != null)
            {
                SqlCommand cmd = uDet.DeleteUserCmd();
                try
                {
                    // Errors from the delete are swallowed, so a failed delete passes silently.
                    obda.ExecuteNonQuery(cmd);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Get all or a subset of users from the database.
        /// </summary>
        /// <param name="reference">A UserDetails object being a search template (or null).</param>
        /// <returns>IUserDetails list.</returns>
        public IUserDetails[] UserDetailsGet(object reference)
        {
            IUserDetails[] users = null;
            // A UserDetails template replaces the all-users command; null or other objects list
            // every user.
            SqlCommand cmd = UserDetails.SelectAllCmd();
            UserDetails uDet;

            if (reference != null)
            {
                uDet = reference as UserDetails;
                if (uDet != null)
                {
                    cmd = uDet.SelectCommand();
                }
            }

            DataTable userDetails = obda.QueryDT(cmd, true);
            if (userDetails != null)
            {
                userDetails.TableName = "UserDetails";
            }
            if (userDetails != null && userDetails.Rows.Count > 0)
            {
                users = new UserDetails[userDetails.Rows.Count];

                for (int i = 0; i < userDetails.Rows.Count; i++)
                {
                    IUserDetails u1 = new UserDetails();
                    u1.LastLogin = DBUtilities.ConvertToDateTime(userDetails.Rows[i]["LastLogin"]);
                    u1.EditorID = DBUtilities.ConvertToString(userDetails.Rows[i]["EditorID"]);
                    // These three columns are passed through Crypto.DecryptStr before they reach
                    // the object; EditorID, LastLogin and UserID are copied as read.
                    u1.OBTP = Crypto.DecryptStr(DBUtilities.ConvertToString(userDetails.Rows[i]["OBTP"]));
                    u1.PUP = Crypto.DecryptStr(DBUtilities.ConvertToString(userDetails.Rows[i]["PUP"]));
                    u1.UserName = Crypto.DecryptStr(DBUtilities.ConvertToString(userDetails.Rows[i]["UserName"]));
                    u1.UserID = DBUtilities.ConvertToInt(userDetails.Rows[i]["UserID"]);

                    users[i] = u1;
                }
            }

            return users;
        }

        /// <summary>
        /// A non-negative UserID is updated, and that ID is returned whatever the row count. A new
        /// user is inserted, and its ID is read back with the identity command.
        /// </summary>
        private int CreateUser(UserDetails user)
        {
            int i = -1;
            SqlCommand cmd = null;
            if (user.UserID >= 0)
            {
                cmd = user.UpdateUserCmd();
                obda.ExecuteNonQuery(cmd);
                i = user.UserID;
            }
            else
            {
                cmd = user.InsertUserCmd();
                if (obda.ExecuteNonQuery(cmd) > 0)
                {
                    i = GetUserDetailsIdentity(user, obda);
                }
            }

            return i;
        }

        /// <summary>
        /// A negative identity result leaves UserID as it was.
        /// </summary>
        private static int GetUserDetailsIdentity(UserDetails user, IOBDataAdapter da)
        {
            SqlCommand cmd = UserDetails.IdentityCmd();
            int ident = da.ExecuteScalar(cmd);
            if (ident >= 0)
            {
                user.UserID = ident;
            }
            return user.UserID;
        }
        #endregion
    }
}

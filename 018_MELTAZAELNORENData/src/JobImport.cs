using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Copies jobs of each type in JobTypes from the source adapter into the target through the
	/// data layer. ObdaSource, ObdaTarget and JobTypes must be set before StartImport, and
	/// StartImport does nothing while JobTypes is null.
	/// </summary>
	public class JobImport : IDisposable
    {
        #region DefineProperties
            public IOBDataAdapter ObdaSource
            {
                get { return obdaSource;  }
                set { obdaSource = value; }
            }

            public IOBDataAdapter ObdaTarget
            {
                get { return obdaTarget;  }
                set { obdaTarget = value; }
            }

            /// <summary>
            /// This is checked before each job type and before each row, so setting it stops the
            /// import after the current row. Jobs already added stay in the target.
            /// </summary>
            public bool CancelImport
            {
                get { return cancelImport;  }
                set { cancelImport = value; }
            }

            /// <summary>
            /// Each element is cast to string in StartImport, so a non-string element throws
            /// InvalidCastException.
            /// </summary>
            public ArrayList JobTypes
            {
                get { return jobTypes;  }
                set { jobTypes = value; }
            }

		#endregion // Properties

		#region Events and Raises
            public event OnEnsureCompatible EnsureCompatible;
            public event OnGetEditorPath    GetEditorPath;
            public event OnImportProgress   ImportProgress;

            #region RaiseProgressEvent(string what, int rowsDone, int rowsTodo)
                /// <summary>
                /// Raised before each source row, including rows later skipped. rowsDone starts at
                /// 1 and reaches rowsTodo on the last row: 3 rows give (1,3), (2,3), (3,3).
                /// </summary>
                private void RaiseProgressEvent(string what, int rowsDone, int rowsTodo)
                {
                    if (this.ImportProgress != null)
                    {
                        ImportProgressEventArgs e = new ImportProgressEventArgs(what,rowsDone,rowsTodo);

                        this.ImportProgress(this, e);
                    }
                }
            #endregion

            #region RaiseEnsureCompatible(object blob, string jobType)
                /// <summary>
                /// Handlers receive the filled blob before JobAdd stores it, so changes they make
                /// are saved.
                /// </summary>
                private void RaiseEnsureCompatible(object blob, string jobType)
                {
                    if (this.EnsureCompatible != null)
                {
                        EnsureCompatibleEventArgs e = new EnsureCompatibleEventArgs(blob,jobType);

                        this.EnsureCompatible(this,e);
                    }
                }
            #endregion
        #endregion // Events and Raises

        #region Methods

            #region IDisposable
            public void Dispose()
            {
                this.Dispose(true);
                // This object will be cleaned up by the Dispose method.
                // Therefore, you should call GC.SupressFinalize to
                // take this object off the finalization queue
                // and prevent finalization code for this object
                // from executing a second time.
                GC.SuppressFinalize(this);
            }
            #endregion

            #region InsertJobIndexCmd
                /// <summary>
                /// Parameter values are left unset for the caller to fill in. SqlClient binds
                /// parameters by name, so the order of Add calls does not matter, but each name
                /// must match a placeholder.
                /// </summary>
                private static SqlCommand InsertJobIndexCmd()
                {
                    SqlCommand cmd = new SqlCommand();
                    string     sql = String.Empty;

                    SqlParameter param;

                    sql += "INSERT INTO JobIndex (";
                    sql += "ImportedJobID, ";
                    sql += "CustomersJobRef, ";
                    sql += "DateCreated, ";
                    sql += "DateSaved, ";
                    sql += "JobType, ";
                    sql += "PatientID, ";
                    sql += "JobGUID, ";
                    sql += "ImportID, ";
                    sql += "ImportGUID, ";
                    sql += "Notes ) ";
                    sql += "VALUES (@ImportedJobID, @CustomersJobRef, @DateCreated, @DateSaved, @JobType, @PatientID, ";
                    sql += "@JobGUID, @ImportID, @ImportGUID, @Notes)";

                    cmd.CommandText = sql;

                    cmd.CommandType = CommandType.Text;

                    param = cmd.Parameters.Add("@ImportedJobID",SqlDbType.Int);
                    param = cmd.Parameters.Add("@CustomersJobRef",SqlDbType.NVarChar);
                    param = cmd.Parameters.Add("@DateCreated",SqlDbType.DateTime);
                    param = cmd.Parameters.Add("@DateSaved",SqlDbType.DateTime);
                    param = cmd.Parameters.Add("@JobType",SqlDbType.NVarChar);
                    param = cmd.Parameters.Add("@PatientID",SqlDbType.Int);
                    param = cmd.Parameters.Add("@JobGUID",SqlDbType.NVarChar,32);
                    param = cmd.Parameters.Add("@ImportID",SqlDbType.Int);
                    param = cmd.Parameters.Add("@Notes",SqlDbType.NText);
                    param = cmd.Parameters.Add("@ImportGUID",SqlDbType.UniqueIdentifier);

                    return cmd;
                }
            #endregion

            #region JobNotImported(DataRow row, DataView tDVJobGuid)
                /// <summary>
                /// True when the row's JobGUID is empty, because an empty GUID cannot match
                /// anything. The view must be sorted on JobGUID, since DataView.Find searches the
                /// sort key. The lookup uses the "N" format, 32 hex digits with no hyphens, so
                /// target GUIDs must be stored that way to match.
                /// </summary>
                private static bool JobNotImported(DataRow row, DataView tDVJobGuid)
                {
                    bool      result  = true;
                    int       findRow = -1;
                    Guid      jobGuid;

                    jobGuid = DBUtilities.ConvertToGUID(row["JobGUID"]);

                    if (jobGuid != Guid.Empty)
                    {
                        findRow = tDVJobGuid.Find(jobGuid.ToString("N"));

                        if (findRow >= 0)
                            result = false;
                    }

                    return result;
                }
            #endregion

            #region AddBlobOwner(string jobType, IDataAccessible blob)
                /// <summary>
                /// Only ZenvaLia gets editor owners. TFSocket, TTSocket and any other type get none.
                /// The comparison ignores case.
                /// </summary>
                private static void AddBlobOwner(string jobType, IDataAccessible blob)
                {
                    if (StrEq(jobType,"ZenvaLia"))
                    {
                        blob.AddOwner("ConnectionEditor"   , "1.5", Guid.Empty);
                        blob.AddOwner("CalibrationEditor"  , "1.5", Guid.Empty);
                        blob.AddOwner("ConfigurationEditor", "1.5", Guid.Empty);
                        blob.AddOwner("StandModeEditor"    , "1.5", Guid.Empty);
                        blob.AddOwner("SecondModeEditor"   , "1.5", Guid.Empty);
                        blob.AddOwner("OverviewEditor"     , "1.5", Guid.Empty);
                        blob.AddOwner("ExpertEditor"       , "1.5", Guid.Empty);
                    }
                    else if (StrEq(jobType,"TFSocket"))
                    {
                        // do nothing
                    }
                    else if (StrEq(jobType,"TTSocket"))
                    {
                        // do nothing
                    }
                }
            #endregion

            #region AddClinician(object obj)
                /// <summary>
                /// Returns -1 for a null, non-string or empty value. The name is cut to 30
                /// characters before the lookup, so the lookup compares the same value that an
                /// earlier insert stored. An existing technician is reused rather than added again.
                /// </summary>
                private int AddClinician(object obj)
                {
                    int    id         = -1;
                    string clinician  = obj as string;

                    if (!String.IsNullOrEmpty(clinician))
                    {
                        ITechnicianDetails technician = this.dsdl.TechnicianNew();

                        technician.AddressID = -1;

                        if (clinician.Length > 30)
                            technician.LastName = clinician.Substring(0,30);
                        else
                            technician.LastName = clinician;
                            
                        id = FindTechnician(technician);

                        if (id < 0)
                        {
                            technician.TechnicianGUID = Guid.NewGuid();
                            id = this.dsdl.TechnicianAdd(technician, null, true);
                        }
                    }

                    return id;
                }
            #endregion

            #region AddressExists(IAddressDetails address)
                /// <summary>
                /// Returns the first match's ID, or -1 when there is none.
                /// </summary>
                private int AddressExists(IAddressDetails address)
                {
                    int               id        = -1;
                    IAddressDetails[] addresses;

                    addresses = this.dsdl.AddressGet(address);

                    if (addresses != null && addresses.Length > 0)
                        id = DBUtilities.ConvertToInt(addresses[0].AddressID);

                    return id;
                }
            #endregion

            #region AddShippingAddress(object obj)
                /// <summary>
                /// Expects at least 5 comma-separated parts and reads them from the right. The last
                /// part is StateCounty, then PostCode (cut to 15 characters), then City, then
                /// Address, and all remaining leading parts go into ContactName. Fewer than 5
                /// parts, or an empty value, returns -1 and adds nothing.
                /// </summary>
                private int AddShippingAddress(object obj)
                {
                    int    id      = -1;
                    string address = obj as string;

                    if (!String.IsNullOrEmpty(address))
                    {
                        char[] sep = new char[1];
                        sep[0] = ',';

                        string[] parts = address.Split(sep);

                        if (parts.Length >= 5)
                        {
                            IAddressDetails newAddress;

                            newAddress             = this.dsdl.AddressNew();
                            newAddress.AddressType = 1;

                            for (int i = parts.Length - 1; i >= 0; i--)
                            {
                                if (i == (parts.Length - 1))
                                {
                                    newAddress.StateCounty = DBUtilities.RemoveReplacementChar(parts[i]);
                                }
                                else if (i == (parts.Length - 2))
                                {
                                    string postCode = DBUtilities.RemoveReplacementChar(parts[i]);

                                    if (postCode != null && postCode.Length > 15)
                                        postCode = postCode.Substring(0,15);

                                    newAddress.PostCode = postCode;
                                }
                                else if (i == (parts.Length - 3))
                                {
                                    newAddress.City = DBUtilities.RemoveReplacementChar(parts[i]);
                                }
                                else if (i == (parts.Length - 4))
                                {
                                    newAddress.Address = DBUtilities.RemoveReplacementChar(parts[i]);
                                }
                                else
                                {
                                    // The loop runs backwards, so prepending keeps the leading
                                    // parts in their original order. The commas between them are
                                    // not put back: "A,B,12 Main St,Town,AB1 2CD,Shire" gives
                                    // ContactName "AB".
                                    newAddress.ContactName = DBUtilities.RemoveReplacementChar(parts[i]) + newAddress.ContactName;
                                }
                            }

                            // An existing matching address is reused, so importing the same
                            // address twice adds one row.
                            id = AddressExists(newAddress);

                            if (id < 0)
                            {
                                newAddress.AddressGUID = Guid.NewGuid();
                                // If a field is too long the exception is swallowed and id stays
                                // -1, so the order is imported without a shipping address.
                                try 
								{
									id = this.dsdl.AddressAdd(newAddress, true);
								}
								catch (FieldStringToLongExeption)
								{
								}
                            }
                        }
                    }

                    return id;
                }
            #endregion

            #region Dispose(bool disposing)
            /// <summary>
            /// Only the data layer is disposed, and only when it is an AlveRix. The adapters
            /// are not disposed here. A second call does nothing.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
						if (this.dsdl != null)
						{
							// Dipose all managed resources.
						
							AlveRix obdsdl = this.dsdl as AlveRix;

							if (obdsdl != null)
							{
								obdsdl.Dispose();
							}

							this.dsdl = null;
						}
                    }
                }

				this.disposed = true;
            }
            #endregion

            #region FillBlob(DataRow row, IDataAccessible blob, IJobIndex newJob, string jobType)
                /// <summary>
                /// Fills the blob in place and returns the same instance. The cast throws
                /// InvalidCastException for any IDataAccessible that is not a DataBlob. The order
                /// is created only after owners and values are set, and is updated last.
                /// </summary>
                private IDataAccessible FillBlob(DataRow row, IDataAccessible blob, IJobIndex newJob, string jobType)
                {
                    BlobParentDataMaker.ParentData((DataBlob)blob);
                    ICompanyDetails company = FillBlobCompanyData(blob);
                    IPatientDetails patient = FillBlobPatientData(newJob);
                    IJobIndex       job     = FillBlobJobData(newJob,blob,jobType);
                    IOrders         order   = FillBlobOrderData(blob, row);

                    AddBlobOwner(jobType, blob);

                    blob.CreateOrder();
                    BlobTools.Update((IDataInspectable)blob,company,patient,job,order);

                    return blob;
                }

                #region FillBlobCompanyData(IDataAccessible blob)
                /// <summary>
                /// Both values are fixed literals and are not read from the source.
                /// </summary>
                private ICompanyDetails FillBlobCompanyData(IDataAccessible blob)
                {
                    ICompanyDetails company   = this.dsdl.CompanyNew();

                    company.CompanyName    = "dummy";
                    company.CustomerNumber = "abcdefgh";

                    return company;
                }
                #endregion

                #region FillBlobJobData(IJobIndex newJob, IDataAccessible blob, string jobType)
                /// <summary>
                /// Copies every column of the "&lt;jobType&gt;Job" row except JobID (compared
                /// case-insensitively) into the blob's job values. If there is no row, nothing is
                /// copied. newJob is returned unchanged.
                /// </summary>
                private IJobIndex FillBlobJobData(IJobIndex newJob, IDataAccessible blob, string jobType)
                {
                    DataRow row = GetJobTypeSpecificData(jobType, newJob);

                    if (row != null)
                    {

                        foreach (DataColumn col in row.Table.Columns)
                        {

                            if (String.Compare("JobID",col.ColumnName,StringComparison.OrdinalIgnoreCase) != 0)
                                blob.SetJobValue(col.ColumnName, row[col.ColumnName], Category.Customer, "noeditor");

                        }

                    }

                    return newJob;
                }
                #endregion

                #region FillBlobOrderData(IDataAccessible blob, DataRow row)
                /// <summary>
                /// Each item row becomes a package named OrderItem1, OrderItem2, and so on,
                /// numbered from 1 in table order. Every column is written, including OrderID.
                /// </summary>
                private IOrders FillBlobOrderData(IDataAccessible blob, DataRow row)
                {
                    IOrders    order   = GetOrderSpecificData(row);
                    DataTable  items   = GetOrderItemsData(row);

                    if (items != null && items.Rows.Count > 0)
                    {
                        int item = 0;

                        foreach (DataRow r in items.Rows)
                        {
                            item++;

                            string    pack = "OrderItem" + item.ToString(CultureInfo.InvariantCulture);
                            IPackage  p    = new PropertyPackage("OrderValues",pack);

                            foreach (DataColumn col in items.Columns)
                            {
                                object someObject = r[col.ColumnName];
                                    
                                blob.SetOrderValue(col.ColumnName, -1, someObject, p);
                            }
                        }
                    }

                    return order;
                }
                #endregion

                #region FillBlobPatientData(IJobIndex newJob)
                /// <summary>
                /// Only PatientID comes from the target. The other fields are fixed, and LastAccess
                /// is set to the current local time.
                /// </summary>
                private IPatientDetails FillBlobPatientData(IJobIndex newJob)
                {
                    IPatientDetails patient = this.dsdl.PatientNew();

                    patient.PatientID  = newJob.PatientID;
                    patient.LastName   = "dummy";
                    patient.CompanyID  = 1;
                    patient.LastAccess = DateTime.Now;

                    return patient;
                }
                #endregion

            #endregion

            #region FillJob(DataRow row, DataView tDVJobGuid)
                /// <summary>
                /// Returns null, and so skips the row, when the patient is not in the target, when
                /// the job is not in the source JobIndex, or when its GUID is already in the
                /// target. StartImport reloads the view after each added job, so jobs added
                /// earlier in the same run are found in it.
                /// </summary>
                private IJobIndex FillJob(DataRow row, DataView tDVJobGuid)
                {
                    string     sql     = String.Empty;
                    IJobIndex  newJob  = null;
                    int        jobID   = DBUtilities.ConvertToInt(row["JobID"]);
                    int        patID   = GetTargetPatientID(row);

                    if (patID >= 0)
                    {
                        sql += "SELECT * FROM JobIndex ";
                        sql += "WHERE (((JobIndex.JobID)=" + jobID.ToString(CultureInfo.InvariantCulture) + "))";

                        DataTable jobIndex = this.obdaSource.QueryDT(sql, true);

                        if (jobIndex != null && jobIndex.Rows.Count > 0)
                        {
                            // please note: verify if jobguid already exists in the target database

                            if (JobNotImported(jobIndex.Rows[0],tDVJobGuid))
                            {
                                newJob                     = this.dsdl.JobNew();

                                newJob.CustomersJobRef     = DBUtilities.ConvertToString(jobIndex.Rows[0]["CustomersJobRef"]);

                                newJob.DateCreated         = DBUtilities.ConvertToDateTimeSQL(jobIndex.Rows[0]["DateCreated"]);

                                newJob.DateSaved           = DBUtilities.ConvertToDateTimeSQL(jobIndex.Rows[0]["DateSaved"]);
                                // ImportID keeps the source JobID, and GetJobTypeSpecificData
                                // reads it to find the type-specific row.
                                newJob.ImportID            = DBUtilities.ConvertToInt(jobIndex.Rows[0]["JobID"]);

                                // This may write a new GUID back into the source JobIndex before
                                // anything is added to the target.
                                newJob.JobGUID             = GetGUID(jobIndex.Rows[0]["JobGUID"], jobID);

                                newJob.JobType             = DBUtilities.ConvertJobType(jobIndex.Rows[0]["JobType"]);

                                newJob.PatientID           = patID;
                            }
                        }
                    }

                    return newJob;
                }
            #endregion

            #region FindTechnician(ITechnicianDetails technician)
                /// <summary>
                /// Returns the first match's ID, or -1 when there is none.
                /// </summary>
                private int FindTechnician(ITechnicianDetails technician)
                {
                    int                  id = -1;
                    ITechnicianDetails[] tecs;

                    tecs = this.dsdl.TechnicianGet(technician);

                    if (tecs != null && tecs.Length > 0)
                        id = tecs[0].TechnicianID;

                    return id;
                }
            #endregion

            #region GetGUID(object obj, int jobID)
                /// <summary>
                /// A job without a GUID gets a new one, which is written back to the source so that
                /// later reads of the same job return the same GUID. The result is always in "N"
                /// format, the same format JobNotImported looks up.
                /// </summary>
                private string GetGUID(object obj, int jobID)
                {
                    string    sql = string.Empty;
                    Guid      newGuid = DBUtilities.ConvertToGUID(obj);

                    if (newGuid == Guid.Empty)
                    {
                        // create a new GUID and update JobIndex

                        newGuid = Guid.NewGuid();

                        sql += "UPDATE JobIndex ";
                        sql += "SET JobGUID='" + newGuid.ToString("N") + "' ";
                        sql += "WHERE JobIndex.JobID=" + jobID.ToString(CultureInfo.InvariantCulture) + ";";

                        this.obdaSource.ExecuteNonQuery(sql);
                    }

                    return newGuid.ToString("N");
                }
            #endregion

            #region GetJobsAndOrders(string jobType)
                /// <summary>
                /// Returns one row per order. A job without an order still appears once, with
                /// OrderID as DBNull, because of the LEFT JOIN. The inner joins drop jobs whose
                /// patient, group or company is missing in the source.
                /// </summary>
                private DataTable GetJobsAndOrders(string jobType)
                {
                    DataTable result = null;
                    string    sql    = string.Empty;
                    
                    OleDbCommand       cmd   = new OleDbCommand();
                    OleDbParameter     param = null;

                    cmd.CommandType = CommandType.Text;

                    sql += "SELECT Orders.OrderID, JobIndex.JobID, JobIndex.JobType,  PatientDetails.PatientGUID, ";
                    sql += "PatientDetails.PatientID, GroupDetails.GroupID, CompanyDetails.CompanyID, CompanyDetails.CompanyGUID ";
                    sql += "FROM (((CompanyDetails INNER JOIN GroupDetails ON CompanyDetails.CompanyID = GroupDetails.CompanyID) ";
                    sql += "INNER JOIN PatientDetails ON GroupDetails.GroupID = PatientDetails.GroupID) ";
                    sql += "INNER JOIN JobIndex ON PatientDetails.PatientID = JobIndex.PatientID) ";
                    sql += "LEFT JOIN Orders ON JobIndex.JobID = Orders.JobID ";
                    sql += "WHERE (((JobIndex.JobType)=?))";

                    cmd.CommandText = sql;

                    // OleDb binds "?" placeholders by position, so the order of parameters matters
                    // and the name does not.
                    param       = cmd.Parameters.Add("JobType", OleDbType.BSTR);
                    param.Value = jobType;

                    result = this.obdaSource.QueryDT(cmd,true);

                    return result;
                }
            #endregion

            #region GetJobTypeSpecificData(string jobType, IJobIndex newJob)
                /// <summary>
                /// The table name is built from the job type, so every entry in JobTypes needs a
                /// source table "&lt;type&gt;Job" keyed on JobID. Returns the first row, or null.
                /// </summary>
                private DataRow GetJobTypeSpecificData(string jobType, IJobIndex newJob)
                {
                    DataRow result = null;
                    string  tab    = jobType + "Job";
                    string  sql    = "SELECT * FROM " + tab + " WHERE JobID=" + newJob.ImportID.ToString(CultureInfo.InvariantCulture);

                    DataTable jt = this.obdaSource.QueryDT(sql, true);

                    if (jt != null)
                    {
                        jt.TableName = tab;

                        if (jt.Rows.Count > 0)
                        {
                            result = jt.Rows[0];
                        }
                    }

                    return result;
                }
            #endregion

            #region GetOrderItemsData(DataRow row)
            /// <summary>
            /// Returns null when the row has no order. It may also return a table with no rows.
            /// </summary>
            private DataTable GetOrderItemsData(DataRow row)
            {
                DataTable  order = null;
                string     sql = string.Empty;

                if (row["orderID"] != null && row["orderID"] is System.DBNull == false)
                {
                    int orderID = (int)row["OrderID"];
						
                    sql += "select * from ArticleOrdered where OrderID=" + orderID.ToString(CultureInfo.InvariantCulture);

                    order = this.obdaSource.QueryDT(sql, true);

                    if (order != null && order.Rows.Count > 0)
                    {
                        order.TableName = "ArticleOrdered";
                    }
                }

                return order;
            }
            #endregion
        
            #region GetOrderSpecificData(DataRow row)
                /// <summary>
                /// Returns null when the row has no order. AddShippingAddress and AddClinician can
                /// write address and technician rows to the target before the job itself is added.
                /// </summary>
                private IOrders GetOrderSpecificData(DataRow row)
                {
                    IOrders    newOrder = null;
                    string     sql      = string.Empty;

                    if (row["orderID"] != null && row["orderID"] is System.DBNull == false)
                    {
                        // The casts throw InvalidCastException if OrderID or JobID is not stored
                        // as Int32.
                        int orderID = (int)row["OrderID"];
                        int jobID   = (int)row["JobID"];

                        sql += "select * from Orders where OrderID=" + orderID.ToString(CultureInfo.InvariantCulture);

                        DataTable newOrderData = this.obdaSource.QueryDT(sql, true);

                        if (newOrderData != null && newOrderData.Rows.Count > 0)
                        {

                            newOrderData.TableName = "Orders";

                            newOrder = this.dsdl.OrderNew();

                            // OrderCreatedDate is taken from DateForwarded, because the source
                            // read here has no separate creation date column.
                            newOrder.OrderCreatedDate     = DBUtilities.ConvertToDateTime(newOrderData.Rows[0]["DateForwarded"]);
                            newOrder.AddressID            = AddShippingAddress(newOrderData.Rows[0]["ShippingAddress"]);
                            newOrder.CustomerLanguage     = string.Empty;
                            newOrder.CustomerOrderRef     = DBUtilities.ConvertToString(newOrderData.Rows[0]["CustomerOrderRef"]);
                            newOrder.DateClosed           = DBUtilities.ConvertToDateTime(newOrderData.Rows[0]["DateClosed"]);
                            newOrder.DateForwarded        = DBUtilities.ConvertToDateTime(newOrderData.Rows[0]["DateForwarded"]);
                            newOrder.DateRequired         = DBUtilities.ConvertToDateTime(newOrderData.Rows[0]["DateRequired"]);
                            newOrder.DateSent             = DBUtilities.ConvertToDateTime(newOrderData.Rows[0]["DateSent"]);
                            // The source column DateDeliver maps to DateToBeDispached.
                            newOrder.DateToBeDispached    = DBUtilities.ConvertToDateTime(newOrderData.Rows[0]["DateDeliver"]);
                            newOrder.FileName             = DBUtilities.ConvertToString(newOrderData.Rows[0]["FileName"]);
                            newOrder.FileType             = DBUtilities.ConvertToString(newOrderData.Rows[0]["FileType"]);
                            // This is the source JobID, not an ID from the target.
                            newOrder.JobID                = jobID;
                            newOrder.OrderGUID            = DBUtilities.ConvertStringToGuid(newOrderData.Rows[0]["OrderGUID"]);
                            newOrder.OrderID              = -1;
                            newOrder.OrderNote            = DBUtilities.ConvertToString(newOrderData.Rows[0]["Notes"]);
                            newOrder.PartDelivery         = DBUtilities.ConvertToBool(newOrderData.Rows[0]["PartDelivery"]);
                            newOrder.TechnicianID         = AddClinician(newOrderData.Rows[0]["ClinicianName"]);
                            newOrder.ToolPathDate         = DBUtilities.ConvertToDateTime(newOrderData.Rows[0]["ToolpathDate"]);
                        }
                    }

                    return newOrder;
                }
            #endregion

            #region GetTargetJobGuids()
                /// <summary>
                /// All target JobGUIDs are loaded on each call. The sort on JobGUID is required for
                /// DataView.Find in JobNotImported.
                /// </summary>
                private DataView GetTargetJobGuids()
                {
                    DataView result = null; 

                    string    sql   = "SELECT JobID, JobGUID from JobIndex";

                    DataTable ids   = this.obdaTarget.QueryDT(sql, true);

                    ids.TableName = "JobIndex";

                    result           = new DataView(ids);
                    result.Sort      = "JobGUID";

                    return result;
                }
            #endregion

            #region GetTargetPatientID(DataRow row)
                /// <summary>
                /// Patients are matched by GUID, and the target's own PatientID is used. Returns -1
                /// when the target has no match.
                /// </summary>
                private int GetTargetPatientID(DataRow row)
                {
                    int patID = -1;

                    // get patientID and return if patient doesn't exist on target database

                    Guid guidPatient = DBUtilities.ConvertStringToGuid(row["PatientGUID"]);

                    IPatientDetails[] patients = this.dsdl.PatientGet(guidPatient, DateTime.MinValue);

                    if (patients != null && patients.Length > 0)
                        patID = patients[0].PatientID;

                    return patID;
                }
            #endregion

            #region StrEq(string s1, string s2)
                /// <summary>
                /// Ordinal and case-insensitive. Two nulls compare equal.
                /// </summary>
                private static bool StrEq(string s1, string s2)
                {
                    bool result = false;

                    int cmp;
                
                    cmp = String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase);

                    if (cmp == 0)
                        result = true;

                    return result;
                }
            #endregion

            #region StartImport()
                public void StartImport()
                {
                    if (jobTypes != null)
                    {
                        this.dsdl             = new AlveRix();
                        this.dsdl.DataAdapter = this.obdaTarget;

                        this.obdaTarget.Open();

                        // Loaded before any job type is processed, and reloaded after each added job.
                        DataView tDVJobGuid = GetTargetJobGuids();

                        foreach (string jobType in jobTypes)
                        {
                            if (this.cancelImport)
                                break;

                            // The progress counter restarts at 1 for each job type.
                            int       row   = 1;
                            DataTable jobOs = GetJobsAndOrders(jobType);

                            if (jobOs != null && jobOs.Rows.Count > 0)
                            {
                                foreach (DataRow r in jobOs.Rows)
                                {
                                    if (this.cancelImport)
                                        break;

                                    RaiseProgressEvent(jobType,row,jobOs.Rows.Count);
                                    row++;

                                    IJobIndex job;

                                    job = FillJob(r,tDVJobGuid);

                                    if (job != null)
                                    {
                                        // Each job gets a new blob, so values from the previous
                                        // row do not carry over.
                                        IDataAccessible blob = new DataBlob();
                                    
                                        FillBlob(r, blob, job, jobType);

                                        Console.WriteLine("CustomersJobRef ====================> " + job.CustomersJobRef);

                                        // Runs after FillBlob and before JobAdd, so handlers see
                                        // the complete blob.
                                        RaiseEnsureCompatible(blob, jobType);

                                        this.dsdl.JobAdd(job, blob, true, true);

                                        tDVJobGuid = GetTargetJobGuids();
                                    }
                                }
                            }
                        }

                        this.obdaTarget.Close();
                    }
                }
            #endregion

        #endregion // Methods

		#region Fields

        	private bool disposed = false;

            private IOBDataAdapter                obdaTarget;
            private IOBDataAdapter                obdaSource;

            private IAlveRix                dsdl;

            private bool                          cancelImport = false;
            private ArrayList                     jobTypes     = null;

		#endregion // Fields
    }
}

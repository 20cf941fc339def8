/*
 * Static helpers that build the in-memory parent data of a data blob. InitParentDataSet loads a
 * DataSet from an embedded XML resource and hands it to the blob together with three named
 * parent-child relationships. Update then adds one company, one patient, one job and one order row
 * in that order, passing each new row's key into the next row as its foreign key. The table
 * lookups return null when a table is absent; each Add method then adds nothing, and the
 * ID-returning ones yield -1.
 */
using MELTAZA.ELNOREN.DataLayer;
using System;
using System.Data;
using System.Reflection;
using System.IO;
using System.Globalization;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Data
{
    class BlobTools
    {
        /// <summary>
        /// Private constructor: every member is static, so the class is never instantiated.
        /// </summary>
        private BlobTools()
        {
        }

        #region Data

        /// <summary>
        /// This method intialises the parent data set of the data blob
        /// </summary>
        /// <param name="dataBlob"></param>
        public static void InitParentDataSet(IDataInspectable dataBlob)
        {
            // Invariant culture makes string comparison and sorting in the DataSet's tables
            // independent of the machine's locale.
            DataSet headData = new DataSet();
            headData.Locale = CultureInfo.InvariantCulture;
            // If the resource is missing or unreadable, headData stays empty and is still passed
            // on, so later table lookups on it return null.
            LoadEmbeddedResource(Assembly.GetExecutingAssembly(), "JobIO.HeadData.xml", headData);
            // Hands the loaded DataSet to the blob and registers the relationship names
            // CompanyPatient, PatientJob and JobOrder, matching the chain that Update fills.
            SetParentDataSetRelations(dataBlob, headData);
        }

        /// <summary>
        /// This method links the data schemas, which are with different provider, and assigns them a
        /// reference
        /// </summary>
        /// <param name="dataBlob"></param>
        /// <param name="dsParentData"></param>
        public static void SetParentDataSetRelations(IDataInspectable dataBlob, DataSet dsParentData)
        {
            ((IDataStorable)dataBlob).SetParentDataView(dsParentData);

            ((IDataStorable)dataBlob).SetParentDataRelationshipName(ParentDataLevel.PatientLevel,
                ParentDataLevel.JobLevel, "PatientJob");
            ((IDataStorable)dataBlob).SetParentDataRelationshipName(ParentDataLevel.CompanyLevel,
                ParentDataLevel.PatientLevel, "CompanyPatient");
            ((IDataStorable)dataBlob).SetParentDataRelationshipName(ParentDataLevel.JobLevel,
                ParentDataLevel.pdlOrder, "JobOrder");
        }

        /// <summary>
        /// This method defines the ParentDataSet using an embedded XML resource file and is specific
        /// to the DataBlob
        /// </summary>
        /// <param name="headData"></param>
        private static void LoadEmbeddedResource(Assembly execAssembly, string resourceName, DataSet headData)
        {
            // Errors are written to the console and swallowed; the caller can tell a failed load
            // from a successful one only by inspecting the DataSet.
            try
            {
                // The name must match the manifest resource name exactly; a mismatch returns null
                // rather than throwing.
                Stream resultStream = execAssembly.GetManifestResourceStream(resourceName);
                if (resultStream != null)
                {
                    StreamReader myReader = new StreamReader(resultStream);
                    headData.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
                    headData.ReadXml(myReader, XmlReadMode.Auto);
                    // AcceptChanges marks the loaded rows Unchanged, so only rows added later show
                    // up as Added.
                    headData.AcceptChanges();
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }

        #endregion

        #region Data Add

        /// <summary>
        /// This method adds the company details to the ParentDataSet
        /// </summary>
        /// <returns></returns>
        public static int AddCompanyDetails(DataSet dsParentData, ICompanyDetails companyDetails)
        {
            // Stays -1 when companyDetails is null or the dataset has no CompanyDetails table;
            // Update then passes -1 on as the patient's CompanyID.
            int companyID = -1;
            if (companyDetails != null)
            {
                DataTable companyDetailsTable = CompanyDetailsTable(dsParentData);
                if (companyDetailsTable != null)
                {
                    DataRow newCompanyRow = companyDetailsTable.NewRow();
                    newCompanyRow["CompanyName"] = companyDetails.CompanyName;
                    newCompanyRow["CustomerNumber"] = companyDetails.CustomerNumber;
                    newCompanyRow["CountryID"] = companyDetails.CountryID;
                    newCompanyRow["BusinessUnitID"] = companyDetails.BusinessUnitID;
                    newCompanyRow["Notes"] = companyDetails.Notes;
                    newCompanyRow["CompanyGUID"] = DBUtilities.ConvertToGUID(companyDetails.CompanyGUID);
                    newCompanyRow["AddressID"] = companyDetails.AddressID;
                    newCompanyRow["ImportID"] = companyDetails.ImportID;
                    newCompanyRow["ImportGUID"] = Guid.Empty; // not needed for OIRS-2; needed only for OIRS-3 import
                    companyDetailsTable.Rows.Add(newCompanyRow);
                    // The generated key is read from column 0 after the row is added, so the
                    // schema's first column must hold the integer key; a null there makes
                    // Convert.ToInt32 throw.
                    companyID = Convert.ToInt32(newCompanyRow[0], CultureInfo.InvariantCulture);
                }
            }
            return companyID;
        }

        /// <summary>
        /// This method adds the job details to the ParentDataSet
        /// </summary>
        /// <returns></returns>
        public static int AddJobDetails(DataSet dsParentData, IJobIndex jobDetails, int patientID)
        {
            // Returns -1 when jobDetails is null or there is no JobIndex table.
            int jobID = -1;
            if (jobDetails != null)
            {
                DataTable jobIndexTable = JobIndexTable(dsParentData);
                if (jobIndexTable != null)
                {
                    DataRow newCompanyRow = jobIndexTable.NewRow();
                    newCompanyRow["DateCreated"] = jobDetails.DateCreated;
                    newCompanyRow["DateSaved"] = jobDetails.DateSaved;
                   
                    newCompanyRow["JobType"] = jobDetails.JobType;
                    newCompanyRow["PatientID"] = patientID;
                    // ImportedJobID and ImportID both receive jobDetails.ImportID.
                    newCompanyRow["ImportedJobID"] = jobDetails.ImportID;
                    newCompanyRow["CustomersJobRef"] = jobDetails.CustomersJobRef;
                    // Stored through ConvertToGUIDString, unlike the company and patient GUID
                    // columns, which use ConvertToGUID.
                    newCompanyRow["JobGUID"] = DBUtilities.ConvertToGUIDString(jobDetails.JobGUID);
                    newCompanyRow["ImportID"] = jobDetails.ImportID;
                    newCompanyRow["Notes"] = jobDetails.Notes;
                    newCompanyRow["Deliverables"] = jobDetails.Deliverables;
                    newCompanyRow["Status"] = jobDetails.Status;
                    newCompanyRow["ImportGUID"] = Guid.Empty; // not needed for OIRS-2; needed only for OIRS-3 import
                    jobIndexTable.Rows.Add(newCompanyRow);
                    // Same read-back as for companies: column 0 must hold the generated integer
                    // key.
                    jobID = Convert.ToInt32(newCompanyRow[0], CultureInfo.InvariantCulture);
                }
            }
            return jobID;
        }


        /// <summary>
        /// This method adds the order details to the ParentDataSet
        /// </summary>
        /// <returns></returns>
        public static void AddOrderDetails(DataSet dsParentData, object orderInfo, int jobID)
        {
            // orderInfo is typed as object; anything that is not an IOrders, including null, makes
            // the method add nothing.
            IOrders orderDetails = orderInfo as IOrders;

            if (orderDetails != null)
            {
                DataTable ordersTable = OrdersTable(dsParentData);
                if (ordersTable != null)
                {
                    DataRow newCompanyRow = ordersTable.NewRow();
                    newCompanyRow["JobID"] = jobID;
                    newCompanyRow["OrderCreatedDate"] = orderDetails.OrderCreatedDate;
                    newCompanyRow["AddressID"] = orderDetails.AddressID;
                    newCompanyRow["TechnicianID"] = orderDetails.TechnicianID;
                    newCompanyRow["DateRequired"] = orderDetails.DateRequired;
                    newCompanyRow["DateSent"] = orderDetails.DateSent;
                    newCompanyRow["ToolPathDate"] = orderDetails.ToolPathDate;
                    newCompanyRow["DateForwarded"] = orderDetails.DateForwarded;
                    newCompanyRow["DateToBeDispached"] = orderDetails.DateToBeDispached;
                    newCompanyRow["FileName"] = orderDetails.FileName;
                    newCompanyRow["FileType"] = orderDetails.FileType;
                    newCompanyRow["CustomerOrderRef"] = orderDetails.CustomerOrderRef;
                    newCompanyRow["DateClosed"] = orderDetails.DateClosed;
                    newCompanyRow["PartDelivery"] = orderDetails.PartDelivery;
                    // ImportID stores the order's OrderID, the counterpart of ImportID on the
                    // other tables.
                    newCompanyRow["ImportID"] = orderDetails.OrderID;
                    newCompanyRow["CustomerLanguage"] = orderDetails.CustomerLanguage;
                    newCompanyRow["OrderGUID"] = DBUtilities.ConvertToGUIDString(orderDetails.OrderGUID);
                    newCompanyRow["ImportGUID"] = Guid.Empty; // not needed for OIRS-2; needed only for OIRS-3 import
                    newCompanyRow["OrderNote"] = orderDetails.OrderNote;

                    // OrderImport is written only when the loaded schema has that column.
                    if (newCompanyRow.Table.Columns.Contains("OrderImport"))
                    {
                        newCompanyRow["OrderImport"] = true; // showing an import order
                    }
                    ordersTable.Rows.Add(newCompanyRow);
                }
            }
        }

        /// <summary>
        /// This method adds the patient details to the ParentDataSet
        /// </summary>
        /// <returns></returns>
        public static int AddPatientDetails(DataSet dsParentData, IPatientDetails patientDetails, int companyID)
        {
            // Stays -1 when patientDetails is null or the table is missing; companyID is written
            // as given, even when it is -1.
            int patientID = -1;
            if (patientDetails != null)
            {
                DataTable patientDetailsTable = PatientDetailsTable(dsParentData);
                if (patientDetailsTable != null)
                {
                    DataRow newCompanyRow = patientDetailsTable.NewRow();
                    newCompanyRow["LastName"] = patientDetails.LastName;
                    newCompanyRow["CompanyID"] = companyID; //'use the Company passed in 
                    newCompanyRow["LastAccess"] = patientDetails.LastAccess;
                    newCompanyRow["DateOfBirth"] = patientDetails.DateOfBirth;
                    newCompanyRow["FirstName"] = patientDetails.FirstName;
                    newCompanyRow["Notes"] = patientDetails.Notes;
                    newCompanyRow["ImportedPatientID"] = patientDetails.ImportID;
                    newCompanyRow["PatientGUID"] = DBUtilities.ConvertToGUID(patientDetails.PatientGUID);
                    newCompanyRow["AddressID"] = patientDetails.AddressID;
                    newCompanyRow["Gender"] = patientDetails.Gender;
                    newCompanyRow["ImportID"] = patientDetails.ImportID;
                    newCompanyRow["Photo"] = patientDetails.Photo;
                    newCompanyRow["InsuranceNumber"] = patientDetails.InsuranceNumber;
                    // Unlike the other three tables, ImportGUID here takes the patient's own GUID
                    // rather than Guid.Empty.
                    newCompanyRow["ImportGUID"] = patientDetails.PatientGUID;
                    patientDetailsTable.Rows.Add(newCompanyRow);
                    patientID = Convert.ToInt32(newCompanyRow[0], CultureInfo.InvariantCulture);
                }
            }
            return patientID;
        }

        /// <summary>
        /// This method accesses the definition of the CompanyDetails table in the XML data Schema
        /// </summary>
        /// <returns></returns>
        private static DataTable CompanyDetailsTable(DataSet headData)
        {
            // Returns null for a null DataSet or a missing table, and the Add methods use that
            // null to skip adding a row.
            DataTable sourceTable = null;
            if (headData != null)
                if (headData.Tables.Contains("CompanyDetails"))
                {
                    sourceTable = headData.Tables["CompanyDetails"];
                }
            return sourceTable;
        }

        /// <summary>
        /// This method accesses the definition of the JobIndex table in the XML data Schema
        /// </summary>
        /// <returns></returns>
        private static DataTable JobIndexTable(DataSet headData)
        {
            DataTable sourceTable = null;
            if (headData != null)
                if (headData.Tables.Contains("JobIndex"))
                {
                    sourceTable = headData.Tables["JobIndex"];
                }
            return sourceTable;
        }


        /// <summary>
        /// This method accesses the definition of the Orders table in the XML data Schema
        /// </summary>
        /// <returns></returns>
        private static DataTable OrdersTable(DataSet headData)
        {
            DataTable sourceTable = null;
            if (headData != null)
                if (headData.Tables.Contains("Orders"))
                {
                    sourceTable = headData.Tables["Orders"];
                }
            return sourceTable;
        }


        /// <summary>
        /// This method accesses the definition of the PatientDetails table in the XML data Schema
        /// </summary>
        /// <returns></returns>
        private static DataTable PatientDetailsTable(DataSet headData)
        {
            DataTable sourceTable = null;
            if (headData != null)
                if (headData.Tables.Contains("PatientDetails"))
                {
                    sourceTable = headData.Tables["PatientDetails"];
                }
            return sourceTable;
        }
        #endregion

        /// <summary>
        /// This method adds the company, patient, job and order details to the parent data set
        /// of the data blob
        /// </summary>
        /// <returns></returns>
        public static void Update(IDataInspectable dataBlob, ICompanyDetails companyDetails, IPatientDetails patientDetails, IJobIndex jobDetails, object orderInfo)
        {
            // The cast requires the concrete DataBlob type; any other IDataInspectable
            // implementation makes it throw InvalidCastException.
            DataSet headData = ((DataBlob)dataBlob).GetParentDataSet();
            // Order matters: each call's returned key becomes the next call's foreign key, so a -1
            // from an earlier step flows into the later rows.
            int companyID = AddCompanyDetails(headData, companyDetails);
            int patientID = AddPatientDetails(headData, patientDetails, companyID);
            int jobID = AddJobDetails(headData, jobDetails, patientID);
            AddOrderDetails(headData, orderInfo, jobID);
        }
    } // class
} // nameSpace

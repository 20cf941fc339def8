namespace MELTAZA.ELNOREN.Data
{
    using System;
    using System.Data;
	using System.IO;
	using System.Reflection;
    using MELTAZA.ELNOREN.Tools;
	using MELTAZA.ELNOREN.DataLayer;
	using System.Globalization;
	
	/// <summary>
	/// Helpers that fill the parent data set of a data blob.
	/// </summary>
	internal class BlobTools
	{
		/// <summary>
		/// Private so the class cannot be created; all its members are static.
		/// </summary>
		private BlobTools()
		{
		}

        public static void InitParentDataSet(IDataInspectable dataBlob)
        {
	        // Add a new table to be filled with data
            DataSet dsHeadData = new DataSet();
	        // The invariant culture keeps sorting and the parsing of values in the data set the
	        // same on every machine.
	        dsHeadData.Locale = CultureInfo.InvariantCulture;

	        // Load the schema from embedded resource.
	        LoadEmbeddedResource(Assembly.GetExecutingAssembly(), "JobIO.HeadData.xml", dsHeadData);

	        // Establish the relationships of the parent dataset
            SetParentDataSetRelations(dataBlob, dsHeadData);
        }

		/// <summary>
		/// Sets the relationship names in the supplied parent data set
		/// </summary>
		/// <remarks>
		/// Names can now only have spaces removed since they used to contain
		/// spaces which caused problems when trying to do a relationship lookup
		/// on the data set.
		/// </remarks>
        public static void SetParentDataSetRelations(IDataInspectable dataBlob, DataSet dsParentData)
		{
            ((IDataStorable)dataBlob).SetParentDataView(dsParentData);
            ((IDataStorable)dataBlob).SetParentDataRelationshipName(ParentDataLevel.PatientLevel, ParentDataLevel.JobLevel,	    "PatientJob");
            ((IDataStorable)dataBlob).SetParentDataRelationshipName(ParentDataLevel.CompanyLevel, ParentDataLevel.PatientLevel,	"CompanyPatient");
            ((IDataStorable)dataBlob).SetParentDataRelationshipName(ParentDataLevel.JobLevel, ParentDataLevel.pdlOrder,				"JobOrder");
		}

        private static void LoadEmbeddedResource(Assembly execAssembly, string resourceName, DataSet headData)
		{
			try
			{
				Stream resStream = execAssembly.GetManifestResourceStream(resourceName);
				if (resStream != null)
				{
					StreamReader resourceReader = new StreamReader(resStream);
					// IncludeSchema makes sure the schema embedded in the XML builds the tables
					// before any row is added.
					headData.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
					headData.ReadXml(resourceReader, XmlReadMode.Auto);
					// AcceptChanges marks the loaded rows as Unchanged, so only rows added later
					// count as new changes.
					headData.AcceptChanges();
				}
			}
			catch (Exception exc)
			{
				Console.WriteLine(exc.Message);
			}
		}

		public static int AddCompanyDetails(DataSet dsParentData, ICompanyDetails companyDetails)
		{
			int newID = -1;

			if (companyDetails != null)
			{
				DataTable dtCompanyDetails = CompanyDetailsTable(dsParentData);

				if (dtCompanyDetails != null)
				{
					DataRow dr = dtCompanyDetails.NewRow();
					dr["CompanyName"]		= companyDetails.CompanyName;
					dr["CustomerNumber"]	= companyDetails.CustomerNumber;
					dr["CountryID"]			= companyDetails.CountryID;
					dr["BusinessUnitID"]	= companyDetails.BusinessUnitID;
					dr["Notes"]				= companyDetails.Notes;
					dr["CompanyGUID"]		= DBUtilities.ConvertToGUID(companyDetails.CompanyGUID);
					dr["AddressID"]		    = companyDetails.AddressID;
					dr["ImportID"]		    = companyDetails.ImportID;
					dr["ImportGUID"]		= Guid.Empty;

					dtCompanyDetails.Rows.Add(dr);
					// Relies on column 0 being the key that the table fills in by itself, for
					// example an auto-increment id, once the row is added.
					newID = System.Convert.ToInt32(dr[0], CultureInfo.InvariantCulture);
				}
			}

			return newID;
		}

		public static int AddJobDetails(DataSet dsParentData, IJobIndex jobDetails, int patientID)
		{
			int newID = -1;

			if (jobDetails != null)
			{
				DataTable dtJobIndex = JobIndexTable(dsParentData);

				if (dtJobIndex != null)
				{
					DataRow dr = dtJobIndex.NewRow();
					dr["DateCreated"]		= jobDetails.DateCreated;
					dr["DateSaved"]			= jobDetails.DateSaved;
					dr["JobType"]			= jobDetails.JobType;
					// patientID may be -1 when no patient row was added.
					dr["PatientID"]		    = patientID;
					dr["ImportedJobID"]	    = jobDetails.ImportID;
					dr["CustomersJobRef"]	= jobDetails.CustomersJobRef;
					dr["JobGUID"]			= DBUtilities.ConvertToGUIDString(jobDetails.JobGUID);
					dr["ImportID"]			= jobDetails.ImportID;
					dr["Notes"]				= jobDetails.Notes;
					dr["Deliverables"]		= jobDetails.Deliverables;
					dr["Status"]			= jobDetails.Status;
					// ImportGUID is Guid.Empty here, while AddPatientDetails stores the patient's
					// own GUID.
					dr["ImportGUID"]		= Guid.Empty;

					dtJobIndex.Rows.Add(dr);
					// Column 0 is taken as the new job id, on the same basis as for companies.
					newID = System.Convert.ToInt32(dr[0], CultureInfo.InvariantCulture);
				}
			}

			return newID;
		}

		
		/// <summary>
		/// Any orderInfo that is not an IOrders, including null, is silently ignored.
		/// </summary>
		public static void AddOrderDetails(DataSet dsParentData, Object orderInfo, int jobID)
		{
			IOrders tempOrder = orderInfo as IOrders;

			if (tempOrder != null)
			{
				DataTable ordersTable = OrdersTable(dsParentData);

				if (ordersTable != null)
				{
					DataRow newOrderRow= ordersTable.NewRow();
					newOrderRow["JobID"]			= jobID;
					newOrderRow["OrderCreatedDate"]	= tempOrder.OrderCreatedDate;
					newOrderRow["AddressID"]		= tempOrder.AddressID;
					newOrderRow["TechnicianID"]		= tempOrder.TechnicianID;
					newOrderRow["DateRequired"]		= tempOrder.DateRequired;
					newOrderRow["DateSent"]			= tempOrder.DateSent;
					newOrderRow["ToolPathDate"]		= tempOrder.ToolPathDate;
					newOrderRow["DateForwarded"]	= tempOrder.DateForwarded;
					newOrderRow["DateToBeDispached"]= tempOrder.DateToBeDispached;
					newOrderRow["FileName"]			= tempOrder.FileName;
					newOrderRow["FileType"]			= tempOrder.FileType;
					newOrderRow["CustomerOrderRef"]	= tempOrder.CustomerOrderRef;
					newOrderRow["DateClosed"]		= tempOrder.DateClosed;
					newOrderRow["PartDelivery"]		= tempOrder.PartDelivery;
					// ImportID holds the source OrderID.
					newOrderRow["ImportID"]			= tempOrder.OrderID;
					newOrderRow["CustomerLanguage"]	= tempOrder.CustomerLanguage;
					newOrderRow["OrderGUID"]		= DBUtilities.ConvertToGUIDString(tempOrder.OrderGUID);
					newOrderRow["ImportGUID"]		= Guid.Empty;
					newOrderRow["OrderNote"]		= tempOrder.OrderNote;

					// The OrderImport column is set only if the loaded schema has it.
					if (newOrderRow.Table.Columns.Contains("OrderImport"))
						newOrderRow["OrderImport"]	= true;

					ordersTable.Rows.Add(newOrderRow);
				}
			}
		}

		public static int AddPatientDetails(DataSet dsParentData, IPatientDetails patientDetails, int companyID)
		{
			int newID = -1;
            
			if (patientDetails != null)
			{
				DataTable dtPatientDetails = PatientDetailsTable(dsParentData);

				if (dtPatientDetails != null)
				{
					DataRow dr = dtPatientDetails.NewRow();
					dr["LastName"]			= patientDetails.LastName;
					dr["CompanyID"]			= companyID;
					dr["LastAccess"]		= patientDetails.LastAccess;
					dr["DateOfBirth"]		= patientDetails.DateOfBirth;
					dr["FirstName"]			= patientDetails.FirstName;
					dr["Notes"]				= patientDetails.Notes;
					dr["ImportedPatientID"]	= patientDetails.ImportID;
					dr["PatientGUID"]		= DBUtilities.ConvertToGUID(patientDetails.PatientGUID);
					dr["AddressID"]			= patientDetails.AddressID;
					dr["Gender"]			= patientDetails.Gender;
					dr["ImportID"]			= patientDetails.ImportID;
					dr["Photo"]				= patientDetails.Photo;
					dr["InsuranceNumber"]	= patientDetails.InsuranceNumber;
					dr["ImportGUID"]		= patientDetails.PatientGUID;

					dtPatientDetails.Rows.Add(dr);
					// Column 0 is taken as the new patient id.
					newID = System.Convert.ToInt32(dr[0], CultureInfo.InvariantCulture);
				}
			}
		
			return newID;
		}

        /// <summary>
        /// Gets the CompanyDetails table from the supplied data set
        /// </summary>
        /// <param name="headData">The data set containing the required data</param>
        /// <returns>A DataTable containing the data; otherwise null</returns>
        private static DataTable CompanyDetailsTable(DataSet headData)
        {
            DataTable table = null;

            // Returns null both when no data set is given and when the named table is missing; the
            // callers treat either case as "add nothing".
            if (headData != null && headData.Tables.Contains("CompanyDetails"))
            {
                table = headData.Tables["CompanyDetails"];
            }

            return table;
        }

        /// <summary>
        /// Gets the JobIndex table from the supplied data set
        /// </summary>
        /// <param name="headData">The data set containing the required data</param>
        /// <returns>A DataTable containing the data; otherwise null</returns>
        private static DataTable JobIndexTable(DataSet headData)
        {
            DataTable table = null;

            if (headData != null && headData.Tables.Contains("JobIndex"))
            {
                table = headData.Tables["JobIndex"];
            }

            return table;
        }

        /// <summary>
        /// Gets the Orders table from the supplied data set
        /// </summary>
        /// <param name="headData">The data set containing the required data</param>
        /// <returns>A DataTable containing the data; otherwise null</returns>
        private static DataTable OrdersTable(DataSet headData)
        {
            DataTable table = null;

            if (headData != null && headData.Tables.Contains("Orders"))
            {
                table = headData.Tables["Orders"];
            }

            return table;
        }

        /// <summary>
        /// Gets the PatientDetails table from the supplied data set
        /// </summary>
        /// <param name="headData">The data set containing the required data</param>
        /// <returns>A DataTable containing the data; otherwise null</returns>
        private static DataTable PatientDetailsTable(DataSet headData)
        {
            DataTable table = null;

            if (headData != null && headData.Tables.Contains("PatientDetails"))
            {
                table = headData.Tables["PatientDetails"];
            }

            return table;
        }

		/// <summary>
		/// Updates the internal data set to match the provided details
		/// </summary>
		/// <param name="companyDetails">The company details to be added to the inspection details</param>
		/// <param name="patientDetails">The patient details to be added to the inspection details</param>
		/// <param name="jobDetails">The job details to be added to the inspection details</param>
		/// <param name="orderInfo">The order information to be added to the inspection details</param>
		public static void Update(IDataInspectable dataBlob, ICompanyDetails companyDetails, IPatientDetails patientDetails, IJobIndex jobDetails, object orderInfo)
		{
			// Get the parent data
			DataSet dsParentData = ((DataBlob)dataBlob).GetParentDataSet();
			
			// Update the parent data
			int newCompanyID = AddCompanyDetails(dsParentData, companyDetails);
				
			// Update the parent data
			int newPatientID = AddPatientDetails(dsParentData, patientDetails, newCompanyID);
					
			// Update the parent data
			int newJobID = AddJobDetails(dsParentData, jobDetails, newPatientID);

			// If no job row was added, the order row is stored with JobID -1.
			AddOrderDetails(dsParentData, orderInfo, newJobID);
		}
	}
}

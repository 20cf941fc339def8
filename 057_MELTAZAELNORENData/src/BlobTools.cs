using System;
using System.Data;
using System.IO;
using System.Globalization;
using System.Reflection;
using MELTAZA.ELNOREN.Tools;
using DataLayer=MELTAZA.ELNOREN.DataLayer;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Provide helper routines for CalDataBlob
	/// </summary>
	internal class BlobTools
	{
		#region Create Private Constants
		// delegate to table name mapping of this DataSet
		private const string kCOMPANY = "CompanyDetails";
		// delegate to table name mapping of this DataSet
		private const string kJOBINDEX = "JobIndex";
		// delegate to table name mapping of this DataSet
		private const string kORDERS = "Orders";
		// delegate to table name mapping of this DataSet
		private const string kPATIENT = "PatientDetails";
		// name of the embedded resource file name
		private const string kXML_FILE = "HeadData.xml";
		#endregion

		#region Private constructor
		/// <summary>
		/// Private constructor for utility class
		/// </summary>
		private BlobTools() {}
		#endregion

		#region Public static methods

		// InitParentDataSet
		public static void InitParentDataSet(IDataInspectable dataBlob)
		{
			// create the parent dataset
			DataSet dsParentData = new DataSet();
			// The invariant locale keeps sorting, comparison and expressions on this DataSet the
			// same on every machine culture.
			dsParentData.Locale = CultureInfo.InvariantCulture;

			// load the schema from the embedded resource into the DataSet
			LoadEmbeddedResource(Assembly.GetExecutingAssembly(), "JobIO."+kXML_FILE, dsParentData);

			// set the DataSets
			SetParentDataSetRelations(dataBlob, dsParentData);
		}

		// SetParentDataSetRelations
		public static void SetParentDataSetRelations(
			IDataInspectable dataBlob,
			DataSet dsParentData)
		{
			// set the parent dataset
			((IDataStorable)dataBlob).SetParentDataView(dsParentData);

			// set the dataset relations
			((IDataStorable)dataBlob).SetParentDataRelationshipName(
				ParentDataLevel.PatientLevel,
				ParentDataLevel.JobLevel,
				"PatientJob");
			((IDataStorable)dataBlob).SetParentDataRelationshipName(
				ParentDataLevel.CompanyLevel,
				ParentDataLevel.PatientLevel,
				"CompanyPatient");
			((IDataStorable)dataBlob).SetParentDataRelationshipName(
				ParentDataLevel.JobLevel,
				ParentDataLevel.pdlOrder,
				"JobOrder");
		}
		#endregion

		#region Private static methods

		private static void LoadEmbeddedResource(Assembly execAssembly, string resourceName, DataSet headData)
		{
			// Any read failure is written to the console and not thrown, so the DataSet may be
			// left empty or only partly loaded.
			try 
			{ 
				// A wrong resource name gives null rather than an exception. The DataSet then
				// stays without tables, and every Add method finds no table and returns -1.
				Stream myStream = execAssembly.GetManifestResourceStream(resourceName);
				if (myStream != null)
				{
					StreamReader reader = new StreamReader(myStream);
					headData.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema; 
					// Auto uses an inline schema when the XML has one and otherwise infers tables
					// from the data.
					headData.ReadXml(reader, XmlReadMode.Auto );
					// Marks the loaded rows as unchanged, so only rows added later show up as
					// added.
					headData.AcceptChanges();
				}

			}
			catch (Exception e) { Console.WriteLine (e.Message); }
		}

		// AddCompanyDetails
		public static int AddCompanyDetails(DataSet dsParentData, DataLayer.ICompanyDetails companyDetails)
		{
			DataTable companyDetailsTable;
			int companyDetailsRowID = -1;

			// add the company details
			if(companyDetails != null)
			{
				// get the CompanyDetailsDataSet
				companyDetailsTable = BlobTools.CompanyDetailsTable(dsParentData);
				if(companyDetailsTable != null)
				{
					// create a new row
					DataRow row = companyDetailsTable.NewRow();

					// fill the row members with the supplied values
					row["CompanyName"]     = companyDetails.CompanyName;
					row["CustomerNumber"]  = companyDetails.CustomerNumber;
					row["CountryID"]       = companyDetails.CountryID;
					row["BusinessUnitID"]  = companyDetails.BusinessUnitID;
					row["Notes"]           = companyDetails.Notes;
					row["CompanyGUID"]     = DBUtilities.ConvertToGUID(companyDetails.CompanyGUID);
					row["AddressID"]       = companyDetails.AddressID;
					row["ImportID"]        = companyDetails.ImportID;
					row["ImportGUID"]      = Guid.Empty;
                   
					// write it back to the table
					companyDetailsTable.Rows.Add(row);

					// return the CompanyDetails row id
					companyDetailsRowID = Convert.ToInt32(row[0], CultureInfo.InvariantCulture);
				}
			}
		// Stays -1 when companyDetails is null or the table is missing. Otherwise it holds the
		// row's first column, read after Rows.Add so that any value the table assigns on add is
		// included.
		return companyDetailsRowID;
		}

		// AddJobDetails
		public static int AddJobDetails(DataSet dsParentData, DataLayer.IJobIndex jobDetails, int patientID)
		{
			int jobDetailsRowID = -1;

			// add the job details
			if(jobDetails != null)
			{
				DataTable jobIndexTable = BlobTools.JobIndexTable(dsParentData);
				if(jobIndexTable != null)
				{
					// create a new row
					DataRow row = jobIndexTable.NewRow();

					// fill the row members with the supplied values
					row["DateCreated"]      = jobDetails.DateCreated;
					row["DateSaved"]        = jobDetails.DateSaved;
					row["JobType"]          = jobDetails.JobType;
					row["PatientID"]        = patientID;
					// The same ImportID is written both here and to the ImportID column below.
					row["ImportedJobID"]	= jobDetails.ImportID;
					row["CustomersJobRef"]  = jobDetails.CustomersJobRef;
					row["JobGUID"]          = DBUtilities.ConvertToGUIDString(jobDetails.JobGUID);
					row["ImportID"]		= jobDetails.ImportID;
					row["Notes"]            = jobDetails.Notes;
					row["Deliverables"]     = jobDetails.Deliverables;
					row["Status"]           = jobDetails.Status;
					row["ImportGUID"]       = Guid.Empty;
                    
					// write it back to the table
					jobIndexTable.Rows.Add(row);

					// return the JobIndex row id
					jobDetailsRowID = Convert.ToInt32(row[0], CultureInfo.InvariantCulture);
				}
			}
			return jobDetailsRowID;
		}

		// AddOrderDetails
		public static void AddOrderDetails(DataSet dsParentData, object orderInfo, int jobID)
		{
			// add the order details
			// get the orders interface
			DataLayer.IOrders order = orderInfo as DataLayer.IOrders;

			// only add if we have an orders interface
			if(order != null)
			{
				// get the orders table
				DataTable ordersTable = BlobTools.OrdersTable(dsParentData);

				// A row is added only when the schema has an Orders table. OrderImport is set only
				// if the schema also has that column.
				if(ordersTable != null)
				{
					// create a new row
					DataRow row = ordersTable.NewRow();

					// fill the row members with the supplied values
					row["JobID"]			= jobID;
					row["OrderCreatedDate"]	= order.OrderCreatedDate;
					row["AddressID"]	= order.AddressID;
					row["TechnicianID"]	= order.TechnicianID;
					row["DateRequired"]	= order.DateRequired;
					row["DateSent"]		= order.DateSent;
					row["ToolPathDate"]	= order.ToolPathDate;
					row["DateForwarded"]	= order.DateForwarded;
					row["DateToBeDispached"] = order.DateToBeDispached;
					row["FileName"]		= order.FileName;
					row["FileType"]		= order.FileType;
					row["CustomerOrderRef"]	= order.CustomerOrderRef;
					row["DateClosed"]		= order.DateClosed;
					row["PartDelivery"]	= order.PartDelivery;
					// The source order's OrderID is kept as ImportID.
					row["ImportID"]		= order.OrderID;
					row["CustomerLanguage"] = order.CustomerLanguage;
					row["OrderGUID"]      = DBUtilities.ConvertToGUIDString(order.OrderGUID);
					row["ImportGUID"]      = Guid.Empty;
				    row["OrderNote"] 		= order.OrderNote;

					// trace into DataSample Orders that data has been imported
					if (row.Table.Columns.Contains( "OrderImport" ))
						row["OrderImport"] = true;
                    
					// write it back to the table
					ordersTable.Rows.Add(row);
				}
			}
		}

		// AddPatientDetails
		public static int AddPatientDetails(DataSet dsParentData, DataLayer.IPatientDetails patientDetails, int companyID)
		{
			int patientDetailsRowID = -1;

			// add the patient details
			if(patientDetails != null)
			{
				DataTable patientDetailsTable = BlobTools.PatientDetailsTable(dsParentData);
				if(patientDetailsTable != null)
				{
					// create a new row
					DataRow row = patientDetailsTable.NewRow();

					// fill the row members with the supplied values
					row["LastName"]       = patientDetails.LastName;
					row["CompanyID"]      = companyID;
					row["LastAccess"]     = patientDetails.LastAccess;
					row["DateOfBirth"]    = patientDetails.DateOfBirth;
					row["FirstName"]      = patientDetails.FirstName;
					row["Notes"]          = patientDetails.Notes;
					row["ImportedPatientID"]		= patientDetails.ImportID;
					row["PatientGUID"]    = DBUtilities.ConvertToGUID(patientDetails.PatientGUID);
					row["AddressID"]      = patientDetails.AddressID;
					row["Gender"]         = patientDetails.Gender;
					row["ImportID"]		= patientDetails.ImportID;
					row["Photo"]			= patientDetails.Photo;
					row["InsuranceNumber"] = patientDetails.InsuranceNumber;
					// Unlike the company, job and order rows, the patient's ImportGUID takes the
					// patient's own GUID instead of Guid.Empty.
					row["ImportGUID"]     = patientDetails.PatientGUID;
                    
					// write it back to the table
					patientDetailsTable.Rows.Add(row);

					// return the PatientDetails row id
					patientDetailsRowID = Convert.ToInt32(row[0], CultureInfo.InvariantCulture);
				}
			}
			return patientDetailsRowID;
		}

		// CompanyDetailsTable
		private static DataTable CompanyDetailsTable(DataSet headData)
		{
			DataTable table = null;
			// Returns null for a null DataSet or a missing table, and callers then add nothing.
			// The same rule holds for the three lookups below.
			if(headData != null && headData.Tables.Contains(kCOMPANY))
			{
				table = headData.Tables[kCOMPANY];
			}
			return table;
		}

		// JobIndexTable
		private static DataTable JobIndexTable(DataSet headData)
		{
			DataTable table = null;
			if(headData != null && headData.Tables.Contains(kJOBINDEX))
			{
				table = headData.Tables[kJOBINDEX];
			}
			return table;
		}

		// OrdersTable
		private static DataTable OrdersTable(DataSet headData)
		{
			DataTable table = null;
			if(headData != null && headData.Tables.Contains(kORDERS))
			{
				table = headData.Tables[kORDERS];
			}
			return table;
		}

		// PatientDetailsTable
		private static DataTable PatientDetailsTable(DataSet headData)
		{
			DataTable table = null;
			if(headData != null && headData.Tables.Contains(kPATIENT))
			{
				table = headData.Tables[kPATIENT];
			}
			return table;
		}

		/// <summary>
		/// The cast to DataBlob throws InvalidCastException when dataBlob is some other
		/// IDataInspectable.
		/// </summary>
		public static void Update(
		    IDataInspectable dataBlob,
            DataLayer.ICompanyDetails companyDetails,
            DataLayer.IPatientDetails patientDetails,
            DataLayer.IJobIndex jobDetails,
            object orderInfo
		   )
		{
			// update all objects belonging to the parent data table

			DataSet dsParentData = ((DataBlob)dataBlob).GetParentDataSet();

			// Order matters: each call returns the id that the next one stores as its parent key
			// (company to patient, patient to job, job to order). A step that adds nothing returns
			// -1, and that -1 is still passed on as the parent id.
			int companyID = BlobTools.AddCompanyDetails(dsParentData, companyDetails);
			int patientID = BlobTools.AddPatientDetails(dsParentData, patientDetails, companyID);
			int jobID = BlobTools.AddJobDetails(dsParentData, jobDetails, patientID);
			BlobTools.AddOrderDetails(dsParentData, orderInfo, jobID);
		}
		#endregion
		
	}
}

using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Writes a stored job to a job file of version 2 (OBD, BD4), the inverse of
	/// ImportBdxFilesV2 with only what it reads: one table of rows (ObjectName, FieldName, Value,
	/// Extra) in a DataSet named after the file type, encrypted by EncryptTextFile with the
	/// program's own key behind its file code. The job's patient, company, address and orders are
	/// read through the data layer; the job's values come from its blob.
	/// </summary>
	public class ExportBdxFiles
	{
		#region Instance variables

		private IAlveRix dataLayer;
		private IJobIndex jobDetails;
		private IDataInspectable dataBlob;
		private string fileType;
		private string customerLanguage;
		private DataTable table;

		#endregion

		#region constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public ExportBdxFiles()
		{
			fileType = "obd";
			customerLanguage = string.Empty;
		}
		#endregion

		#region Properties

		/// <summary>
		/// The kind of file: obd, or bd4 (with the job's order).
		/// </summary>
		public string FileType
		{
			get { return fileType; }
			set { fileType = value.ToLower(CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// The language of the customer.
		/// </summary>
		public string CurrentLanguage
		{
			get { return customerLanguage; }
			set { customerLanguage = value; }
		}

		public IAlveRix DataLayer
		{
			get { return dataLayer; }
			set { dataLayer = value; }
		}

		public IJobIndex JobDetails
		{
			get { return jobDetails; }
			set { jobDetails = value; }
		}

		/// <summary>
		/// The job's blob, with its values and owners.
		/// </summary>
		public IDataInspectable DataBlob
		{
			get { return dataBlob; }
			set { dataBlob = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Writes the job to the file; false when the job has no patient in the database.
		/// </summary>
		public bool Export(string fileName)
		{
			IPatientDetails[] patients = dataLayer.PatientGet(jobDetails.PatientID, DateTime.MinValue);
			if (patients == null || patients.Length == 0)
			{
				return false;
			}

			DataSet ds = new DataSet(fileType);
			ds.Locale = CultureInfo.InvariantCulture;
			table = ds.Tables.Add("JobFile");
			table.Columns.Add("ObjectName", typeof(string));
			table.Columns.Add("FieldName", typeof(string));
			table.Columns.Add("Value", typeof(string));
			table.Columns.Add("Extra", typeof(string));

			AddRow("FileName", "fileName", Path.GetFileName(fileName));
			AddRow("DataStation", "Version", Assembly.GetExecutingAssembly().GetName().Version.ToString());
			AddRow("DataStation", "CustomerLanguage", customerLanguage);
			if (!String.IsNullOrEmpty(jobDetails.Application))
			{
				AddRow("Application", jobDetails.Application, string.Empty);
			}
			foreach (DataBlobOwner owner in ((DataBlob)dataBlob).GetOwnersList())
			{
				AddRow("DataBlobOwner", owner.Name, owner.Version);
			}

			AddCompanyDetails(patients[0]);
			AddPatientDetails(patients[0]);
			AddJobDetails();
			AddRow("DataBlob", "JobData", GetXml(((IDataStorable)dataBlob).GetJobDataSet()));
			if (dataBlob.GetAdditionalDataSet() != null)
			{
				AddRow("AdditionalData", "DataSet", GetXml(dataBlob.GetAdditionalDataSet()));
			}
			if (fileType == "bd4")
			{
				AddOrderInfo();
			}

			EncryptTextFile.EncryptDataSet(fileName, ds);
			return true;
		}

		private void AddRow(string objectName, string fieldName, string value)
		{
			table.Rows.Add(objectName, fieldName, value, null);
		}

		/// <summary>
		/// A field of an address: FieldName names the address, Value the field and Extra its value.
		/// </summary>
		private void AddAddressRows(string objectName, string fieldName, IAddressDetails address)
		{
			table.Rows.Add(objectName, fieldName, "ContactName", address.ContactName);
			table.Rows.Add(objectName, fieldName, "Address", address.Address);
			table.Rows.Add(objectName, fieldName, "City", address.City);
			table.Rows.Add(objectName, fieldName, "PostCode", address.PostCode);
			table.Rows.Add(objectName, fieldName, "StateCounty", address.StateCounty);
			table.Rows.Add(objectName, fieldName, "Country", address.Country);
			table.Rows.Add(objectName, fieldName, "Phone", address.Phone);
			table.Rows.Add(objectName, fieldName, "Fax", address.Fax);
			table.Rows.Add(objectName, fieldName, "Mobile", address.Mobile);
			table.Rows.Add(objectName, fieldName, "Email", address.Email);
			table.Rows.Add(objectName, fieldName, "AddressGUID", DBUtilities.ConvertToGUIDString(address.AddressGUID));
		}

		private void AddCompanyDetails(IPatientDetails patient)
		{
			foreach (ICompanyDetails company in dataLayer.CompanyGet(null))
			{
				if (company.CompanyID == patient.CompanyID)
				{
					AddRow("CompanyDetails", "CompanyGUID", DBUtilities.ConvertToGUIDString(company.CompanyGUID));
					AddRow("CompanyDetails", "CompanyName", company.CompanyName);
					AddRow("CompanyDetails", "CountryID", company.CountryID);
					AddRow("CompanyDetails", "CustomerNumber", company.CustomerNumber);
					AddRow("CompanyDetails", "BusinessUnitID", company.BusinessUnitID);

					IAddressDetails[] addresses = company.AddressID >= 0 ? dataLayer.AddressGet(company.AddressID) : null;
					if (addresses != null && addresses.Length > 0)
					{
						AddAddressRows("CompanyDetails", "CompanyAddress", addresses[0]);
					}
				}
			}
		}

		private void AddPatientDetails(IPatientDetails patient)
		{
			AddRow("PatientDetails", "PatientGUID", DBUtilities.ConvertToGUIDString(patient.PatientGUID));
			AddRow("PatientDetails", "FirstName", patient.FirstName);
			AddRow("PatientDetails", "LastName", patient.LastName);
			AddRow("PatientDetails", "Gender", patient.Gender.ToString());
			AddRow("PatientDetails", "Reference", patient.InsuranceNumber);
		}

		private void AddJobDetails()
		{
			AddRow("JobDetails", "CustomersJobRef", jobDetails.CustomersJobRef);
			AddRow("JobDetails", "DateCreated", jobDetails.DateCreated.ToString("s", CultureInfo.InvariantCulture));
			AddRow("JobDetails", "DateSaved", jobDetails.DateSaved.ToString("s", CultureInfo.InvariantCulture));
			AddRow("JobDetails", "JobGUID", jobDetails.JobGUID);
			AddRow("JobDetails", "JobType", jobDetails.JobType);
			AddRow("JobDetails", "Deliverables", ((int)jobDetails.Deliverables).ToString(CultureInfo.InvariantCulture));
			AddRow("JobDetails", "Notes", jobDetails.Notes);
		}

		/// <summary>
		/// The job's most recent order (BD4): its details, technician and shipping address, and
		/// the order's values.
		/// </summary>
		private void AddOrderInfo()
		{
			IOrders[] orders = dataLayer.OrderGet(jobDetails, null);
			if (orders == null || orders.Length == 0)
			{
				return;
			}
			IOrders order = orders[orders.Length - 1];
			AddRow("OrderInfo", "OrderGUID", DBUtilities.ConvertToGUIDString(order.OrderGUID));
			AddRow("OrderInfo", "CustomerOrderRef", order.CustomerOrderRef);
			AddRow("OrderInfo", "OrderCreatedDate", order.OrderCreatedDate.ToString("s", CultureInfo.InvariantCulture));
			if (order.DateRequired > DBUtilities.MinDate)
			{
				AddRow("OrderInfo", "DateRequired", order.DateRequired.ToString("s", CultureInfo.InvariantCulture));
			}
			if (order.DateSent > DBUtilities.MinDate)
			{
				AddRow("OrderInfo", "DateSent", order.DateSent.ToString("s", CultureInfo.InvariantCulture));
			}
			AddRow("OrderInfo", "PartDelivery", order.PartDelivery.ToString());
			AddRow("OrderInfo", "CustomerLanguage", order.CustomerLanguage);
			AddRow("OrderInfo", "OrderNote", order.OrderNote);

			ITechnicianDetails[] technicians = order.TechnicianID >= 0 ? dataLayer.TechnicianGet(order.TechnicianID) : null;
			if (technicians != null && technicians.Length > 0)
			{
				table.Rows.Add("OrderInfo", "Technician", "FirstName", technicians[0].FirstName);
				table.Rows.Add("OrderInfo", "Technician", "LastName", technicians[0].LastName);
				table.Rows.Add("OrderInfo", "Technician", "TechnicianGUID", DBUtilities.ConvertToGUIDString(technicians[0].TechnicianGUID));
			}
			IAddressDetails[] addresses = order.AddressID >= 0 ? dataLayer.AddressGet(order.AddressID) : null;
			if (addresses != null && addresses.Length > 0)
			{
				AddAddressRows("OrderInfo", "ShippingAddress", addresses[0]);
			}

			DataSet orderData = ((DataBlob)dataBlob).GetOrderDataSet(order.OrderID);
			if (orderData != null)
			{
				AddRow("DataBlob", "OrderData", GetXml(orderData));
			}
		}

		/// <summary>
		/// The data set as XML with its schema, as the importer reads it.
		/// </summary>
		private static string GetXml(DataSet ds)
		{
			StringWriter writer = new StringWriter(CultureInfo.InvariantCulture);
			ds.WriteXml(writer, XmlWriteMode.WriteSchema);
			return writer.ToString();
		}

		#endregion
	}
}

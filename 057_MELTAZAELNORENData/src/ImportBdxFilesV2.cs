using System;
using System.Globalization;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using MELTAZA.ELNOREN;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// A Generic import handler that can import any file format used. The formats are guaranteed to have a common denominator.
	/// </summary>
	internal class ImportBdxFilesV2 : ImportBdx, IImportBdx
	{
		#region Instance variables

		//orders
		private MELTAZA.ELNOREN.DataLayer.IOrders orderDetails;

		//technician
		private MELTAZA.ELNOREN.DataLayer.ITechnicianDetails technicianDetails;

		//shipping address
		private IAddressDetails shippingAddress;

		//customer language
		private string customerLanguage;

		//images
		private ArrayList imageList;

		//Job stuff
		private MELTAZA.ELNOREN.DataLayer.IJobIndex jobDetails;
		private MELTAZA.ELNOREN.DataLayer.ICompanyDetails companyDetails;
		private IAddressDetails companyAddressDetails;
		private MELTAZA.ELNOREN.DataLayer.IPatientDetails patientDetails;
		private MELTAZA.ELNOREN.DataLayer.IGroupDetails groupDetails;

		// Access to the database
		private MELTAZA.ELNOREN.DataLayer.IAlveRix dataLayer;

		//Data associated with this job
		protected IDataInspectable dataBlob;

		//use encryption
		private bool useEncryption;

		//encrypt key
		private string encryptKey;

		//file type = BDU, BD2, BD4
		private string fileType;

		//ie XIL1234.BD5
		private string fileName;

		//what was the name when exported from somewhere else
		private string productVersion;

		//The name the file originally has
		private string originalFileName;

		//raw XML (readonly)
		private string xmlTxt;

		//app def. ie Backcare (readonly)
		private ArrayList appDef;

		#endregion

		#region constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public ImportBdxFilesV2()
		{
			customerLanguage = string.Empty;
			// Encryption is on unless turned off; encryptKey stays null until set.
			useEncryption = true;
			xmlTxt = string.Empty;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Get the AppDef if available
		/// </summary>
		public ArrayList AppDef
		{
			get
			{
				return appDef;
			}
		}

		/// <summary>
		/// returns object[] (see ELNOREN)
		/// </summary>
		public object[][] DataArray
		{
			get
			{
				// Always null.
				return null;
			}
		}

		/// <summary>
		/// Set the filename of the resulting OBD file
		/// </summary>
		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}


		/// <summary>
		/// Shipping Address for an order
		/// </summary>
		public IAddressDetails ShippingAddress
		{
			get
			{
				return shippingAddress;
			}
			set
			{
				shippingAddress = value;
			}
		}


		/// <summary>
		/// Technician details for an order
		/// </summary>
		public ITechnicianDetails TechnicianDetails
		{
			get
			{
				return technicianDetails;
			}
		}

		/// <summary>
		/// Customer Language
		/// </summary>
		public string CurrentLanguage
		{
			get
			{
				return customerLanguage;
			}
			set
			{
				customerLanguage = value;

			}
		}

		/// <summary>
		/// Raw XML buffer from the data transmission file
		/// </summary>
		public string XML
		{
			get
			{
				return xmlTxt;
			}
		}

		/// <summary>
		/// Return the patients images
		/// </summary>
		public ArrayList ImageList
		{
			get
			{
				return GetImages();
			}
		}

		/// <summary>
		/// Original file name from where BDX originates when exported from somewhere else
		/// </summary>
		public string OriginalFileName
		{
			get
			{
				return originalFileName;
			}
		}

		/// <summary>
		/// OBCC or tool used to export BDX file. Usually BD4
		/// </summary>
		public string OBCCVersion
		{
			get
			{
				return productVersion;
			}
		}

		/// <summary>
		/// DesignCAD or Modeling tool used to export BDX file.
		/// </summary>
		public string DesignerVersion
		{
			get
			{
				// Always empty.
				return String.Empty;
			}
		}


		#region CommonProperties
		/// <summary>
		/// Job Details - potentially null.
		/// </summary>
		public IJobIndex JobDetails
		{
			get
			{
				return jobDetails;
			}
			set
			{
				jobDetails = value;
			}
		}


		/// <summary>
		/// Company Details - potentially null.
		/// </summary>
		public ICompanyDetails CompanyDetails
		{
			get
			{
				return companyDetails;
			}
			set
			{
				companyDetails = value;
			}
		}

		/// <summary>
		/// Company Addresss  - potentially null.
		/// </summary>
		public IAddressDetails CompanyAddressDetails
		{
			get
			{
				return companyAddressDetails;
			}
			set
			{
				companyAddressDetails = value;
			}
		}

		/// <summary>
		/// Order Info if available - BD4 only.
		/// </summary>
		public object OrderInfo
		{
			get
			{
				return orderDetails;
			}
		}

		/// <summary>
		/// Patient Info
		/// </summary>
		public IPatientDetails PatientDetails
		{
			get
			{
				return patientDetails;
			}
			set
			{
				patientDetails = value;
			}
		}


		/// <summary>
		/// Repair / Warranty info
		/// </summary>
		public IGroupDetails GroupDetails
		{
			get
			{
				return groupDetails;
			}
			set
			{
				groupDetails = value;
			}
		}

		/// <summary>
		/// Databaase access - complex
		/// </summary>
		public MELTAZA.ELNOREN.DataLayer.IAlveRix DataLayer
		{
			get
			{
				return dataLayer;
			}
			set
			{
				dataLayer = value;
			}
		}

		/// <summary>
		/// Access to the blob via IDataInspectable
		/// </summary>
		public IDataInspectable DataBlob
		{
			get
			{
				return dataBlob;
			}
			set
			{
				dataBlob = value;
			}
		}

		/// <summary>
		/// filetype - BDU, BD2, BD4
		/// </summary>
		public string FileType
		{
			get
			{
				return fileType;
			}
			set
			{
				// Throws on null; the value is stored lower-case.
				fileType = value.ToLower(CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Encrypt the data set - BD4 specific.
		/// </summary>
		public bool UseEncryption
		{
			set
			{
				useEncryption = value;
			}
		}


		/// <summary>
		/// To encrypt, a key needs to be supplied.
		/// </summary>
		public string EncryptKey
		{
			get
			{
				return encryptKey;
			}
			set
			{
				encryptKey = value;
			}
		}


		#endregion
		#endregion

		#region Methods

		/// <summary>
		/// Import the file from the <i>tmpFileName</i>
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool Import(string fileName)
		{
			bool ok = false;
			// Only the name part is kept, e.g. "in\XIL1234.BD5" gives "XIL1234.BD5"; the read
			// below still uses the full path parameter.
			this.fileName = Path.GetFileName(fileName);

			// create a dataset to hold the loaded XML
			DataSet ds = new DataSet();
			ds.Locale = CultureInfo.InvariantCulture;

			EncryptTextFile etf = new EncryptTextFile();
			etf.WriteSchema = true;
			etf.UseEncryption = useEncryption;
			etf.Key = encryptKey;
			// dataBlob and dataLayer must be assigned before Import, since the steps below cast
			// and call them without null checks.
			etf.DSReadXml(fileName, ds);

			// Kept even when no table was loaded.
			xmlTxt = etf.XML;

			// Success means only that at least one table was read; missing fields come back as
			// empty or default values.
			if (ds.Tables.Count > 0)
			{
				ok = true;
				DataTable dt = ds.Tables[0];

				// sort the table
				DataView dv = new DataView(dt);
				// GetValue calls DataView.Find with an (ObjectName, FieldName) key pair, which
				// only works while the view is sorted on exactly these two columns in this order.
				dv.Sort = "ObjectName, FieldName";

				// determine the fileType
				fileType = ds.DataSetName;
				// The field is assigned directly, bypassing the FileType setter, so the dataset
				// name's casing is kept.
				originalFileName = DBUtilities.ConvertToString(GetValue("FileName", "fileName", dv));
				productVersion = DBUtilities.ConvertToString(GetValue("DataStation", "Version", dv));
				customerLanguage = DBUtilities.ConvertToString(GetValue("DataStation", "CustomerLanguage", dv));

				//try to find the AppDef - which is special
				GetAppDef(dv);

				// check the DataBlobOwner
				GetDataBlobOwner(dv);

				// get the company and patient details
				GetCompanyDetails(dv);

				// get the company away address (which de facto has no owner!)
				GetCompanyAddressDetails(dv);

				// get the patient details
				GetPatientDetails(dv);

				// get the job details
				GetJobDetails(dv);

				// get the data
				GetJobData(dv);

				// Runs after the common blocks so subclasses see the view unfiltered and sorted as
				// GetValue needs.
				GetAdditionalData(dv);

				// for BD4, there is order info
				if (StrEq("bd4", fileType))
				{
					//get the order info
					int orderID = GetOrderInfo(dv);

					//get the order data
					GetOrderItems(dv, orderID);
				}

			}

			return ok;
		}

		/// <summary>
		/// Load in subtype information
		/// </summary>
		/// <param name="dataView">The table in dataset graph that holds info that can be used to extract data for subclass data</param>
		protected virtual void GetAdditionalData(DataView dataView)
		{
		}

		/// <summary>
		/// Get the images: the anterior image first, then the lateral image
		/// </summary>
		/// <returns></returns>
		private ArrayList GetImages()
		{
			object anteriorImg = ((IDataAccessible)dataBlob).GetJobValue("AnteriorImage");
			object lateralImg = ((IDataAccessible)dataBlob).GetJobValue("LateralImage");

			// The list is built once and then reused, so later changes to the blob's images are
			// not reflected; null images are skipped, so an image's index is not fixed.
			if (imageList == null)
			{
				imageList = new ArrayList();
				if (anteriorImg != null)
				{
					imageList.Add(anteriorImg);
				}

				if (lateralImg != null)
				{
					imageList.Add(lateralImg);
				}
			}
			return imageList;
		}

		/// <summary>
		/// Get all owner of the job data.
		/// E.g. a Job created by ModellingStation will also create DataBlob that then holds DesignCAD
		/// </summary>
		/// <param name="dv">The table in dataset graph that holds the owners</param>
		private void GetDataBlobOwner(DataView dv)
		{
			// Every filtered pass must clear RowFilter again, because later GetValue lookups
			// search only the rows the view currently exposes.
			dv.RowFilter = "ObjectName='DataBlobOwner'";

			foreach (DataRowView drv in dv)
			{
				string imAppName = DBUtilities.ConvertToString(drv["FieldName"]);
				string owner = DBUtilities.ConvertToString(drv["Value"]);

				((IDataAccessible)dataBlob).AddOwner(imAppName, owner, Guid.Empty); // Job data is not owned by a particular guid
			}

			dv.RowFilter = string.Empty;
		}

		/// <summary>
		/// Build the job data (the DS blob)
		/// </summary>
		/// <param name="dv">The table in dataset graph that holds the job data of the DS blob</param>
		private void GetJobData(DataView dv)
		{
			// "as string" turns a missing row or a DBNull value into null, so no job dataset is
			// set.
			string jobData = GetValue("DataBlob", "JobData", dv) as string;
			if (jobData != null)
			{
				DataSet dsData = new DataSet();
				dsData.Locale = CultureInfo.InvariantCulture;

				StringReader stm = new StringReader(jobData);
				// Unlike order data, a parse error here is not caught and propagates out of
				// Import.
				dsData.ReadXml(stm, XmlReadMode.ReadSchema);
				((IDataStorable)dataBlob).SetJobDataSet(dsData);
			}
		}


		/// <summary>
		/// Build the order items data (used with BD4 files)
		/// </summary>
		/// <param name="dv">The table in dataset graph that holds the order items blob</param>
		/// <param name="orderID">Order items blob owner ID</param>
		private void GetOrderItems(DataView dv, int orderID)
		{
			string orderData = GetValue("DataBlob", "OrderData", dv) as string;

			if (orderData != null)
			{
				DataSet dsData = new DataSet();
				dsData.Locale = CultureInfo.InvariantCulture;

				StringReader stm = new StringReader(orderData);
				// Order data failures are only written to the console, so the import still reports
				// success without order items.
				try
				{
					dsData.ReadXml(stm, XmlReadMode.ReadSchema);
					((IDataStorable)dataBlob).SetOrderDataSet(orderID, dsData);
				}
				catch (Exception e)
				{
					System.Console.WriteLine(e.Message);
				}
			}
		}


		/// <summary>
		/// Extract the order details
		/// </summary>
		/// <param name="dv">The table in dataset graph that holds the order details</param>
		/// <returns></returns>
		private int GetOrderInfo(DataView dv)
		{
			int orderID = -1;

			// get the order details - strictly for BD4 files
			dv.RowFilter = "ObjectName='OrderInfo'";

			if (dv.Count > 0)
			{
				foreach (DataRowView drv in dv)
				{
					// A direct cast, so a row whose FieldName is DBNull throws and aborts the
					// import.
					string fieldName = (string)drv["FieldName"];

					// ShippingAddress and Technician rows each describe one property per row;
					// every other field name belongs to the order itself.
					if (StrEq(fieldName, "ShippingAddress"))
					{
						if (shippingAddress == null)
						{
							shippingAddress = dataLayer.AddressNew();
							// The type is set before filling, so an AddressType row in the file
							// overrides Contact.
							shippingAddress.AddressType = (short)AddressTypeEnum.Contact;
						}

						FillAddressDetails(drv, shippingAddress);
					}
					else if (StrEq(fieldName, "Technician"))
					{
						if (technicianDetails == null)
						{
							technicianDetails = dataLayer.TechnicianNew();
						}
						FillTechnicianDetails(drv, technicianDetails);
					}
					else
					{
						if (orderDetails == null)
						{
							orderDetails = dataLayer.OrderNew();
							orderDetails.FileType = fileType;
							orderDetails.FileName = fileName;
						}

						FillOrderDetails(drv, orderDetails);
						if (orderDetails != null)
						{
							// Read after every order row, so the ID of the last filled order row
							// wins; with no order rows the result stays -1.
							orderID = orderDetails.OrderID;
						}
					}

				}
			}
			dv.RowFilter = string.Empty;

			return orderID;
		}


		/// <summary>
		/// Extract the job details from the xml
		/// </summary>
		/// <param name="dv">The table in dataset graph that holds the job details</param>
		private void GetJobDetails(DataView dv)
		{

			// Each import creates a new job object, replacing any assigned through the setter.
			jobDetails = dataLayer.JobNew();

			jobDetails.CustomersJobRef = DBUtilities.ConvertToString(GetValue("JobDetails", "CustomersJobRef", dv));
			jobDetails.DateCreated = DBUtilities.ConvertToDateTime(GetValue("JobDetails", "DateCreated", dv));
			jobDetails.DateSaved = DBUtilities.ConvertToDateTime(GetValue("JobDetails", "DateSaved", dv));
			jobDetails.JobGUID = DBUtilities.ConvertToGUIDString(GetValue("JobDetails", "JobGUID", dv));
			jobDetails.JobType = ConvertJobType(DBUtilities.ConvertToString(GetValue("JobDetails", "JobType", dv)));
			jobDetails.Deliverables = ConvertDeliverables(DBUtilities.ConvertToInt(GetValue("JobDetails", "Deliverables", dv)));
			jobDetails.Notes = DBUtilities.ConvertToString(GetValue("JobDetails", "Notes", dv));
			jobDetails.FileType = fileType;

		}

		/// <summary>
		/// Get the Patient details
		/// </summary>
		/// <param name="dv">The table in dataset graph that holds the patient details</param>
		private void GetPatientDetails(DataView dv)
		{

			patientDetails = dataLayer.PatientNew();
			patientDetails.PatientGUID = DBUtilities.ConvertToGUID(GetValue("PatientDetails", "PatientGUID", dv));
			patientDetails.FirstName = DBUtilities.ConvertToString(GetValue("PatientDetails", "FirstName", dv));
			patientDetails.LastName = DBUtilities.ConvertToString(GetValue("PatientDetails", "LastName", dv));
			patientDetails.Gender = DBUtilities.ConvertToGender(GetValue("PatientDetails", "Gender", dv));
			patientDetails.InsuranceNumber = DBUtilities.ConvertToString(GetValue("PatientDetails", "Reference", dv));
		}

		/// <summary>
		/// Get the Company details
		/// </summary>
		/// <param name="dv">The table in dataset graph that holds the company details</param>
		private void GetCompanyDetails(DataView dv)
		{

			companyDetails = dataLayer.CompanyNew();
			companyDetails.CompanyGUID = DBUtilities.ConvertToGUID(GetValue("CompanyDetails", "CompanyGUID", dv));
			companyDetails.CompanyName = DBUtilities.ConvertToString(GetValue("CompanyDetails", "CompanyName", dv));
			companyDetails.CountryID = DBUtilities.ConvertToString(GetValue("CompanyDetails", "CountryID", dv));
			companyDetails.CustomerNumber = DBUtilities.ConvertToString(GetValue("CompanyDetails", "CustomerNumber", dv));
			companyDetails.BusinessUnitID = DBUtilities.ConvertToString(GetValue("CompanyDetails", "BusinessUnitID", dv));

		}

		/// <summary>
		/// extract the appDef - if available
		/// </summary>
		/// <param name="dv"></param>
		private void GetAppDef(DataView dv)
		{

			// note that AppDef is optional
			dv.RowFilter = "ObjectName='Application'";

			if (dv.Count > 0)
			{
				// appDef stays null, not empty, when there are no Application rows; each entry is
				// the row's FieldName.
				appDef = new ArrayList();
				foreach (DataRowView drv in dv)
				{
					appDef.Add(drv["FieldName"]);
				}
			}
			dv.RowFilter = string.Empty;

		}

		/// <summary>
		/// Get the company away address
		/// </summary>
		/// <param name="dv">The table in dataset graph that holds the company address</param>
		private void GetCompanyAddressDetails(DataView dv)
		{

			dv.RowFilter = "ObjectName='CompanyDetails' AND FieldName='CompanyAddress'";

			// Without matching rows the previous address object, null on a fresh instance, is left
			// in place.
			if (dv.Count > 0)
			{
				companyAddressDetails = dataLayer.AddressNew();

				foreach (DataRowView drv in dv)
				{
					FillAddressDetails(drv, companyAddressDetails);
				}

				// Set after filling, so Company always overrides any AddressType row in the file.
				companyAddressDetails.AddressType = (short)AddressTypeEnum.Company;
			}

			dv.RowFilter = string.Empty;

		}

		/// <summary>
		/// Convert from an old deliverable enum type to  new deliverable enum type
		/// </summary>
		/// <param name="v"></param>
		/// <returns></returns>
		private static DeliverablesType ConvertDeliverables(int v)
		{
			DeliverablesType deliverables = (DeliverablesType)0;

			// Only 0 to 2 are kept; anything else maps to 0. For example 2 gives 2, while 5 and -1
			// give 0.
			if ((v < 3) && (v >= 0))
			{
				deliverables = (DeliverablesType)v;
			}
			return deliverables;
		}

		/// <summary>
		/// Convert from an oldeJobType to a new JobType string
		/// </summary>
		/// <param name="oldJobType"></param>
		/// <returns></returns>
		private static string ConvertJobType(string oldJobType)
		{
			string jobType = oldJobType;

			if (StrEq("TFSocket", oldJobType))
			{
				jobType = "TF";
			}
			else if (StrEq("TTSocket", oldJobType))
			{
				jobType = "TT";
			}
			else if (StrEq("EasySelect", oldJobType))
			{
				jobType = "ES";
			}

			// Job types not in the list pass through unchanged.
			return jobType;

		}


		/// <summary>
		/// Extract an XML data set from a string
		/// </summary>
		/// <param name="strData"></param>
		/// <returns>Returns an empty dataset on error</returns>
		protected static DataSet GetDataSet(string strData)
		{
			DataSet dsData = new DataSet("Import");
			dsData.Locale = CultureInfo.InvariantCulture;
			try
			{
				StringReader stm = new StringReader(strData);
				// Any parse error is swallowed; callers get whatever was loaded, possibly a
				// dataset with no tables.
				dsData.ReadXml(stm, XmlReadMode.ReadSchema);
			}
			catch (Exception)
			{
			}
			return dsData;
		}


		/// <summary>
		/// Get the value of a field in the rights details hierarchy
		/// </summary>
		/// <param name="objectName">The required object name</param>
		/// <param name="fieldName">Field name</param>
		/// <param name="dv">Data view (table) containing the relevent info</param>
		/// <returns></returns>
		protected static object GetValue(string objectName, string fieldName, DataView dv)
		{
			object val = null;

			object[] keys = new object[2];
			keys[0] = objectName;
			keys[1] = fieldName;

			// With duplicate key pairs only one matching row is returned.
			int index = dv.Find(keys);

			if (index >= 0)
			{
				// May be DBNull, not null, when the row exists but has no value.
				val = dv[index]["Value"];
			}

			return val;
		}


		/// <summary>
		/// Extract the order details from the dataview
		/// </summary>
		/// <param name="drv"></param>
		/// <param name="order"></param>
		/// <returns></returns>
		private static void FillOrderDetails(DataRowView drv, IOrders order)
		{
			string fieldName = DBUtilities.ConvertToString(drv["FieldName"]);
			string fieldValue = DBUtilities.ConvertToString(drv["Value"]);

			// Empty values are skipped, so the order keeps its earlier or default value; unknown
			// field names are ignored.
			if (fieldValue.Length > 0)
			{
				if (StrEq("DateRequired", fieldName))
				{
					order.DateRequired = DBUtilities.ConvertToDateTime(fieldValue);
				}
				else if (StrEq("DateSent", fieldName))
				{
					order.DateSent = DBUtilities.ConvertToDateTime(fieldValue);
				}
				else if (StrEq("CustomerOrderRef", fieldName))
				{
					order.CustomerOrderRef = fieldValue;
				}
				else if (StrEq("OrderCreatedDate", fieldName))
				{
					order.OrderCreatedDate = DBUtilities.ConvertToDateTime(fieldValue);
				}
				else if (StrEq("PartDelivery", fieldName))
				{
					order.PartDelivery = DBUtilities.ConvertToBool(fieldValue);
				}
				else if (StrEq("CustomerLanguage", fieldName))
				{
					order.CustomerLanguage = fieldValue;
				}
				else if (StrEq("OrderGUID", fieldName))
				{
					order.OrderGUID = DBUtilities.ConvertToGUID(fieldValue);
				}
				else if (StrEq("OrderNote", fieldName))
				{
					order.OrderNote = fieldValue;
				}
			}
		}


		/// <summary>
		/// Get the technician details
		/// </summary>
		/// <param name="drv"></param>
		/// <param name="technician"></param>
		private static void FillTechnicianDetails(DataRowView drv, ITechnicianDetails technician)
		{
			string fieldValue = DBUtilities.ConvertToString(drv["Value"]);

			if (fieldValue.Length > 0)
			{
				// For grouped rows, Value holds the property name and Extra holds its data; names
				// match case-insensitively in the invariant culture.
				if (string.Compare(fieldValue, "FirstName", true, CultureInfo.InvariantCulture) == 0)
				{
					technician.FirstName = DBUtilities.ConvertToString(drv["Extra"]);
				}
				else if (string.Compare(fieldValue, "LastName", true, CultureInfo.InvariantCulture) == 0)
				{
					technician.LastName = DBUtilities.ConvertToString(drv["Extra"]);
				}
				else if (string.Compare(fieldValue, "TechnicianGUID", true, CultureInfo.InvariantCulture) == 0)
				{
					technician.TechnicianGUID = DBUtilities.ConvertToGUID(drv["Extra"]);
				}
				else if (StrEq(fieldValue, "TechnicianID"))
				{
					int id;
					// A non-numeric ID leaves the existing TechnicianID unchanged.
					if (int.TryParse(DBUtilities.ConvertToString(drv["Extra"]), out id))
					{
						technician.TechnicianID = id;
					}
				}
			}
		}


		/// <summary>
		/// Fille address details
		/// </summary>
		/// <param name="drv"></param>
		/// <param name="address"></param>
		private static void FillAddressDetails(DataRowView drv, IAddressDetails address)
		{
			string fieldValue = DBUtilities.ConvertToString(drv["Value"]);

			if (fieldValue.Length > 0)
			{
				if (string.Compare(fieldValue, "ContactName", true, CultureInfo.InvariantCulture) == 0)
				{
					address.ContactName = DBUtilities.ConvertToString(drv["Extra"]);
				}
				else if (string.Compare(fieldValue, "Country", true, CultureInfo.InvariantCulture) == 0)
				{
					address.Country = DBUtilities.ConvertToString(drv["Extra"]);
				}
				else if (string.Compare(fieldValue, "Email", true, CultureInfo.InvariantCulture) == 0)
				{
					address.Email = DBUtilities.ConvertToString(drv["Extra"]);
				}
				else if (string.Compare(fieldValue, "Fax", true, CultureInfo.InvariantCulture) == 0)
				{
					address.Fax = DBUtilities.ConvertToString(drv["Extra"]);
				}
				else if (string.Compare(fieldValue, "Mobile", true, CultureInfo.InvariantCulture) == 0)
				{
					address.Mobile = DBUtilities.ConvertToString(drv["Extra"]);
				}
				else if (string.Compare(fieldValue, "Phone", true, CultureInfo.InvariantCulture) == 0)
				{
					address.Phone = DBUtilities.ConvertToString(drv["Extra"]);
				}
				else if (string.Compare(fieldValue, "PostCode", true, CultureInfo.InvariantCulture) == 0)
				{
					address.PostCode = DBUtilities.ConvertToString(drv["Extra"]);
				}
				else if (string.Compare(fieldValue, "StateCounty", true, CultureInfo.InvariantCulture) == 0)
				{
					address.StateCounty = DBUtilities.ConvertToString(drv["Extra"]);
				}
				else if (string.Compare(fieldValue, "AddressGUID", true, CultureInfo.InvariantCulture) == 0)
				{
					address.AddressGUID = DBUtilities.ConvertToGUID(drv["Extra"]);
				}
				else if (string.Compare(fieldValue, "AddressType", true, CultureInfo.InvariantCulture) == 0)
				{
					address.AddressType = DBUtilities.ConvertToInt(drv["Extra"]);
				}
				else if (string.Compare(fieldValue, "Address", true, CultureInfo.InvariantCulture) == 0)
				{
					address.Address = DBUtilities.ConvertToString(drv["Extra"]);
				}
				else if (string.Compare(fieldValue, "City", true, CultureInfo.InvariantCulture) == 0)
				{
					address.City = DBUtilities.ConvertToString(drv["Extra"]);
				}
				else if (StrEq(fieldValue, "AddressID"))
				{
					int id;
					// A non-numeric ID leaves the existing AddressID unchanged.
					if (int.TryParse(DBUtilities.ConvertToString(drv["Extra"]), out id))
					{
						address.AddressID = id;
					}
				}
			}
		}

		#endregion
	}
}

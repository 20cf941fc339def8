/*
 * Loads a BD3/BD4 job file through the BD4ImportVB Import component into a four-column jagged
 * array, then walks its rows to fill job, order, technician, patient, company, address, group and
 * blob objects. Column 0 of a row holds its key, column 1 its property name and column 3 its
 * value; column 2 is not read here. Import first finds the job type to learn which key carries
 * blob rows, then passes each row to a Get method chosen by its key, and that method creates its
 * target object on first use. DataLayer and DataBlob must be set before Import, because the Get
 * methods call DataLayer factories and cast DataBlob to IDataAccessible.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Collections;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Tools;
using BD4ImportVB;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Summary description for ImportBd4Files.
	/// </summary>
	internal class ImportBd4Files : ImportBdx, IImportBdx
	{			
		#region Class Member Variables
		
		/// <summary>
		/// Four parallel columns filled by BINFileOpen, where index i across all four forms one
		/// row; it stays null until Import runs.
		/// </summary>
		private Object[][] dataArray;
		
		/// <summary>
		/// Each of these starts null and is created by the first row that needs it, so after Import
		/// a null object means the file had no rows for it; an object assigned through a setter
		/// before Import is filled in rather than replaced.
		/// </summary>
		private IJobIndex jobDetails = null;
		private IOrders orderDetails = null;
		private ICompanyDetails companyDetails = null;
		private IAddressDetails companyAddressDetails = null;
		private IAddressDetails shippingAddressDetails = null;
		private IPatientDetails patientDetails = null;
		private IGroupDetails groupDetails = null;
		private IAlveRix dataLayer = null;
		private ITechnicianDetails technicianDetails = null;
		private IDataInspectable dataBlob = null;
		private string fileName;
		private bool useEncryption;
		private string encryptKey;
		private string fileType;
		/// <summary>
		/// Stays null until the first AnteriorImage or LateralImage blob row; images are then
		/// appended in file order.
		/// </summary>
		private ArrayList imageList = null;
		private string productVersion;
		private string obccVersion;
		private string originalFileName;
		private string currentLanguage;

		#endregion Class Member Variables

		#region Constructors

		/// <summary>
		/// The strings start empty rather than null, so the version, file name and language getters
		/// return "" for a file without those rows.
		/// </summary>
		public ImportBd4Files() : base()
		{		
			productVersion = string.Empty;
			originalFileName = string.Empty;
			useEncryption = true;
			obccVersion = string.Empty;
			currentLanguage = string.Empty;
		}

		#endregion Constructors

		#region ImportBdx Members
		
		public ArrayList AppDef 
		{
			get	{ return null; }
		}

		/// <summary>
		/// When no caller sets it, Import creates it on the first JobIndex or ClinicDetails row.
		/// </summary>
		public IAddressDetails ShippingAddress
		{
			get	{ return shippingAddressDetails; }
			set { shippingAddressDetails = value; }
		}

		/// <summary>
		/// Read-only; the object comes from the first JobIndex row and gets a name only from a
		/// ClinicianName row.
		/// </summary>
		public ITechnicianDetails TechnicianDetails
		{
			get	{ return technicianDetails; }		
		}		
		
		/// <summary>
		/// No xml here as this module imports the original BD3/BD4 file format
		/// </summary>
		public string XML
		{			
			get { return string.Empty; }
		}

		/// <summary>
		/// Written by Language rows and by CountryID rows in CompanyDetails or ClinicDetails, so
		/// whichever of these comes last in the file decides the value.
		/// </summary>
		public string CurrentLanguage
		{
			get { return currentLanguage; }
			set { currentLanguage = value; }
		}
		#endregion ImportBdx Members

		#region IImportBdx Members


		/// <summary>
		/// Returns the dataset defined by the Assign custom command
		/// </summary>
		public object[][] DataArray
		{
			// Returns the live array that Import filled, so changes by a caller are seen by this
			// object too.
			get	
			{ 
				return dataArray; 
			}
		}
		public ArrayList ImageList
		{
			get { return imageList; }
		}

		public string OriginalFileName
		{
			get { return originalFileName; }
		}

		public string OBCCVersion
		{
			get { return obccVersion; }
		}

		public string DesignerVersion
		{
			get { return productVersion; }
		}


		public IJobIndex JobDetails
		{
			get { return jobDetails; }
			set { jobDetails = value; }
		}
		public ICompanyDetails CompanyDetails
		{
			get { return companyDetails; }
			set { companyDetails = value; }
		}

		public IAddressDetails CompanyAddressDetails
		{
			get { return companyAddressDetails; }
			set { companyAddressDetails = value; }
		}

		public IPatientDetails PatientDetails
		{
			get { return patientDetails; }
			set { patientDetails = value; }
		}

		public IGroupDetails GroupDetails
		{
			get { return groupDetails; }
			set { groupDetails = value; }
		}


		public IAlveRix DataLayer
		{
			get { return dataLayer; }
			set { dataLayer = value; }
		}

		public IDataInspectable DataBlob
		{
			get { return dataBlob; }
			set { dataBlob = value; }
		}

		/// <summary>
		/// Exposes the IOrders object as Object; it is null until the first JobIndex row creates
		/// it.
		/// </summary>
		public Object OrderInfo
		{
			get { return orderDetails; }
		}

		public string FileType
		{
			get { return fileType; }
			// Lowercased with the invariant culture, so "BD4" becomes "bd4"; a null value throws
			// here. A FileType row in the file later overwrites the order's copy without
			// lowercasing.
			set { fileType = value.ToLower(CultureInfo.InvariantCulture); }
		}

		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		public bool UseEncryption
		{
			set { useEncryption = value; }
		}

		public string EncryptKey
		{
			get {return encryptKey; }
			set {encryptKey = value;}
		}


		/// <summary>
		/// Returns whatever BINFileOpen returns; on false only dataArray has changed and no details
		/// are filled.
		/// </summary>
		public bool Import(string fileName)
		{
			bool retval = false;
		
			string jobDetailsProperty = string.Empty;

			Import importVB = new Import();

			// Each column gets rowCount + 1 slots, and the loop below visits every slot, including
			// any that BINFileOpen leaves unset.
			int rowCount = importVB.LineCount(fileName);

			this.dataArray = new object[4][];
			this.dataArray[0] = new object[rowCount + 1];
			this.dataArray[1] = new object[rowCount + 1];
			this.dataArray[2] = new object[rowCount + 1];
			this.dataArray[3] = new object[rowCount + 1];
		
			retval = importVB.BINFileOpen(fileName, ref this.dataArray, rowCount);
			if (retval)
			{
				// Keeps only the name part, e.g. "jobs\scan.bd4" becomes "scan.bd4", while
				// originalFileName keeps the path as passed; this must happen before the loop,
				// since the new order takes this.fileName.
				this.fileName = System.IO.Path.GetFileName(fileName);
				this.originalFileName = fileName;
			}
			if (retval)
			{
				// Done as a separate pass first, because the JobType row that names the blob key
				// may come after the blob rows themselves.
				string blobPropertyName = FindJobType(this.dataArray);

				// Branch order matters: a row whose key matches a fixed name never reaches the
				// Language or blob checks.
				for (int i = 0; i < this.dataArray[0].Length; i++)
				{
					string section = DBUtilities.ConvertToString(this.dataArray[1][i]);
					string keyOrPropertyName = DBUtilities.ConvertToString(this.dataArray[0][i]);
					
					if (StrEq("JobIndex", keyOrPropertyName))
					{
						GetJobIndexDetails(i,this.dataArray);
					}
					else if	(StrEq("PatientDetails", keyOrPropertyName))
					{					
						GetPatientDetails(i,this.dataArray);						
					}
					else if (StrEq("Version", keyOrPropertyName))
					{					
						GetVersionDetails(i,this.dataArray);						
					}
					else if (StrEq("ClinicDetails", keyOrPropertyName))
					{					
						GetClinicDetails(i,this.dataArray);						
					}
					else if (StrEq("CompanyDetails", keyOrPropertyName))
					{					
						GetCompanyDetails(i,this.dataArray);						
					}
					else if (StrEq("AddressDetails", keyOrPropertyName))
					{					
						GetAddressDetails(i,this.dataArray);						
					}
					else if (StrEq("GroupDetails", keyOrPropertyName))
					{					
						GetGroupDetails(i,this.dataArray);						
					}
					else if (StrEq(section, "Language"))
					{					
						this.currentLanguage = DBUtilities.ConvertToString(this.dataArray[3][i]);												
					}
					else if (StrEq(blobPropertyName, keyOrPropertyName))
					{				
						jobDetailsProperty = GetBlobDetails(i,this.dataArray);						
					}
					else if (StrEq(jobDetailsProperty,keyOrPropertyName))
					{
						GetBlobDetails(i,this.dataArray);
					}
				}
			}
			return retval;
		}		
		
		#endregion IImportBdx Members

		/// <summary>
		/// Get the blob data
		/// </summary>
		private string GetBlobDetails(int i, Object[][] dataArray)
		{
			// Every blob row, whatever its name, is stored in DataBlob under its column-1 name as
			// Category.BLOB; column 1 is read from the field and column 3 from the parameter,
			// which are the same array when Import is the caller.
			string jobDetailsProperty = string.Empty;

			string keyOrProperty = DBUtilities.ConvertToString(this.dataArray[1][i]);	
			Object obj = dataArray[3][i];			
			((IDataAccessible)this.dataBlob).SetJobValue(keyOrProperty,obj,Category.BLOB,"noeditor");

			// Both image kinds go into the same list, so a caller cannot tell anterior from
			// lateral by type, only by position.
			if (StrEq("AnteriorImage",keyOrProperty))
			{
				if (imageList == null)
				{
					imageList = new ArrayList();					
				}
				imageList.Add(obj);
			}
			else if (StrEq("LateralImage",keyOrProperty))
			{
				if (imageList == null)
				{
					imageList = new ArrayList();					
				}
				imageList.Add(obj);
			}
			else if (StrEq("ExtraTable",keyOrProperty))
			{
				// A non-string ExtraTable value leaves the returned key empty, so no extra rows
				// are collected.
				if (obj is string)
				{			
					jobDetailsProperty = (string)obj;	
				}
			}
			return jobDetailsProperty;
		}

		/// <summary>
		/// Find the Device that created the file
		/// </summary>
		private static string FindJobType(Object[][] dataArray)
		{
			// Scans all rows and keeps the last JobIndex/JobType match; it uses the raw value, not
			// ConvertJobType, so "TFSocket" gives "TFSocketJob". The result is empty when no such
			// row exists.
			string blobPropertyName = string.Empty;
			for (int i = 0; i < dataArray[0].Length; i++)
			{
				string keyOrPropertyName = DBUtilities.ConvertToString(dataArray[0][i]);
				string section = DBUtilities.ConvertToString(dataArray[1][i]);
				object val = dataArray[3][i];
				if(StrEq("JobIndex",keyOrPropertyName) && StrEq("JobType",section))
				{
					blobPropertyName = DBUtilities.ConvertToString(val) + "Job";
				}
			}
			return blobPropertyName;
		}

		/// <summary>
		/// Get the JobIndex information
		/// </summary>
		private void GetJobIndexDetails(int i, Object[][] dataArray)
		{
			string section = DBUtilities.ConvertToString(this.dataArray[1][i]);
			object val = this.dataArray[3][i];
			// All four objects are created on the first JobIndex row whatever its property name,
			// so any file with a JobIndex row yields a job, order, technician and shipping
			// address.
			if (this.jobDetails == null) 
			{
				this.jobDetails = this.dataLayer.JobNew();
				this.jobDetails.JobID = -1;
				this.jobDetails.JobGUID = string.Empty;
				this.jobDetails.FileType = this.fileType;
			}
			if (this.orderDetails == null)
			{				
				this.orderDetails = this.dataLayer.OrderNew();
				// Takes the file name and type already set by Import and the caller; FileType and
				// FileName rows later in the file overwrite them.
				this.orderDetails.FileName = this.fileName;
				this.orderDetails.FileType = this.fileType;
				this.orderDetails.OrderGUID = Guid.Empty;				
				this.orderDetails.PartDelivery = false; // Required value

				this.orderDetails.JobID = -1;
				this.orderDetails.OrderID = -1;
				// Runs only once, when the order is created, and requires DataBlob to be set.
				AddOrderArticles();
			}

			if(this.technicianDetails == null)
			{
				this.technicianDetails = this.dataLayer.TechnicianNew();
				this.technicianDetails.TechnicianID = -1;
			}
			if (this.shippingAddressDetails == null)
			{
				this.shippingAddressDetails = this.dataLayer.AddressNew();
				this.shippingAddressDetails.AddressID = -1;
			}

			if (StrEq("CustomersJobRef",section))
			{
				this.jobDetails.CustomersJobRef = DBUtilities.ConvertToString(val);
			}
			else if (StrEq("ToolPathCreated",section)) 
			{					
				this.orderDetails.ToolPathDate = DBUtilities.ConvertToDateTime(val);							
			}
			else if (StrEq("ShippingAddress",section)) 
			{
				this.shippingAddressDetails.Address = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("FileType", section)) 
			{
				this.orderDetails.FileType = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("FileName", section)) 
			{
				this.orderDetails.FileName = DBUtilities.ConvertToString(val);					
			}
			else if	(StrEq("JobType",section))
			{				
				// The stored job type is the converted short code, unlike the blob key built from
				// the raw value.
				this.jobDetails.JobType = ConvertJobType(val);			
			}
			else if (StrEq("DateCreated", section)) 
			{
				// One DateCreated row sets both the job's creation date and the order's.
				this.jobDetails.DateCreated = DBUtilities.ConvertToDateTime(val);					
				this.orderDetails.OrderCreatedDate = DBUtilities.ConvertToDateTime(val);						
			}
			else if (StrEq("DateSaved", section)) 
			{
				this.jobDetails.DateSaved = DBUtilities.ConvertToDateTime(val);					
			}
			else if (StrEq("Status", section)) 
			{
				this.jobDetails.Status = DBUtilities.ConvertToInt(val);					
			}
			else if (StrEq("DateDeliver", section)) 
			{
				// DateDeliver and DateRequired both write DateRequired, so the later of the two
				// rows in the file wins.
				this.orderDetails.DateRequired = DBUtilities.ConvertToDateTime(val);					
			}				
			else if (StrEq("DateForwarded", section)) 
			{
				this.orderDetails.DateForwarded = DBUtilities.ConvertToDateTime(val);							
			}				
			else if (StrEq("DateRequired",section))
			{
				this.orderDetails.DateRequired = DBUtilities.ConvertToDateTime(val);							
			}
			else if (StrEq("DateSent", section)) 
			{
				this.orderDetails.DateSent = DBUtilities.ConvertToDateTime(val);							
			}
			else if (StrEq("ClinicianName",section))
			{
				// Only reached through a JobIndex row, so the technician object already exists.
				GetTechnician(val);
			}
		}

		/// <summary>
		/// To be compatible with BD5's approach add dummy Order details 
		/// </summary>
		private void AddOrderArticles()
		{
			// Writes a single placeholder order value named "Dummy" with a package of
			// "OrderValues" and "OrderItem1" into the blob.
			string columnselect = "OrderItem1";
	
			IPackage package = new PropertyPackage("OrderValues",columnselect);
			
			((IDataAccessible)this.dataBlob).SetOrderValue("Dummy",-1,0,package);			
		}

		/// <summary>
		/// Convert the original Hand Held Scanner's values to be consistent with DesignerV1 and BD3
		/// </summary>
		private static string ConvertJobType(Object obj)
		{
			// Three long names map to short codes, e.g. "TTSocket" to "TT"; any other value,
			// including an empty one, passes through unchanged.
			string strTemp = DBUtilities.ConvertToString(obj);
			string jobType = strTemp;
			if (StrEq("TFSocket",strTemp))
			{
				jobType = "TF";
			}
			else if (StrEq("TTSocket",strTemp))
			{
				jobType = "TT";
			}
			else if (StrEq("EasySelect",strTemp))
			{
				jobType = "ES";
			}
			return jobType;
		}

		/// <summary>
		/// Create a dummy Technician
		/// </summary>
		private void GetTechnician(Object obj)
		{
			// An empty name leaves the technician unnamed with its default GUID; each non-empty
			// ClinicianName row assigns a new GUID, so with repeated rows the last name and a
			// fresh GUID win.
			string name = DBUtilities.ConvertToString(obj);
			if (name.Length > 0)
			{
				this.technicianDetails.LastName = name;
				this.technicianDetails.TechnicianGUID = Guid.NewGuid();		
			}
		}

		private void GetVersionDetails(int i, Object[][] dataArray)
		{
			// Only DesignerVersion and OBCC rows are kept; any other Version row is ignored.
			string keyOrPropertyName =  DBUtilities.ConvertToString(this.dataArray[1][i]);
			object val = this.dataArray[3][i];
			if (StrEq("DesignerVersion",keyOrPropertyName))
			{
				this.productVersion = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("OBCC",keyOrPropertyName))
			{
				this.obccVersion = DBUtilities.ConvertToString(val);					
			}
		}

		/// <summary>
		/// Get the Patient Details
		/// </summary>
		private void GetPatientDetails(int i, Object[][] dataArray)
		{
			string keyOrPropertyName =  DBUtilities.ConvertToString(this.dataArray[1][i]);
			object val = this.dataArray[3][i];
			// The patient is created on the first PatientDetails row even when its property name
			// matches none of the branches below.
			if (this.patientDetails == null) 
			{
				this.patientDetails = this.dataLayer.PatientNew();					
			}
			if (StrEq("LastName",keyOrPropertyName))
			{
				this.patientDetails.LastName = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("FirstName",keyOrPropertyName))
			{
				this.patientDetails.FirstName = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("Sex",keyOrPropertyName))
			{
				// Sex values go through ConvertToGender rather than being stored as text.
				this.patientDetails.Gender = DBUtilities.ConvertToGender(val);					
			}					
			else if (StrEq("PatientID",keyOrPropertyName))
			{
				this.patientDetails.ImportID = DBUtilities.ConvertToInt(val);					
			}
			else if (StrEq("DateOfBirth",keyOrPropertyName))
			{
				this.patientDetails.DateOfBirth = DBUtilities.ConvertToDateTime(val);					
			}	
			else if (StrEq("Notes",keyOrPropertyName))
			{
				this.patientDetails.Notes = DBUtilities.ConvertToString(val);					
			}
		}

		/// <summary>
		/// Get the company details
		/// </summary>
		private void GetCompanyDetails(int i, Object[][] dataArray)
		{
			string keyOrPropertyName =  DBUtilities.ConvertToString(this.dataArray[1][i]);
			object val = this.dataArray[3][i];
			if (this.companyDetails == null) 
			{
				this.companyDetails = this.dataLayer.CompanyNew();
				this.companyDetails.CompanyGUID = Guid.Empty;
			}
			if (StrEq("BusinessUnitID",keyOrPropertyName))
			{
				this.companyDetails.BusinessUnitID = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("CompanyName",keyOrPropertyName))
			{
				this.companyDetails.CompanyName = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("CountryID",keyOrPropertyName))
			{
				// CountryID is converted with ConvertCountryIDs and then copied into
				// CurrentLanguage through the property.
				this.companyDetails.CountryID = DBUtilities.ConvertCountryIDs(val); 			
				this.CurrentLanguage = this.companyDetails.CountryID;
			}					
			else if (StrEq("CustomerNumber",keyOrPropertyName))
			{
				this.companyDetails.CustomerNumber = DBUtilities.ConvertToString(val); 
			}
		}

		/// <summary>
		/// Get the Group details
		/// </summary>
		private void GetGroupDetails(int i, Object[][] dataArray)
		{
			string keyOrPropertyName =  DBUtilities.ConvertToString(this.dataArray[1][i]);
			object val = this.dataArray[3][i];
			if (this.groupDetails == null) 
			{
				// Only GroupIdentifier is read; it becomes the group name.
				this.groupDetails = this.dataLayer.GroupNew();					
			}
			if (StrEq("GroupIdentifier",keyOrPropertyName))
			{
				this.groupDetails.GroupName = DBUtilities.ConvertToString(val);					
			}
		}

		/// <summary>
		/// Get the address details
		/// </summary>
		private void GetAddressDetails(int i, Object[][] dataArray)
		{
			string keyOrPropertyName =  DBUtilities.ConvertToString(this.dataArray[1][i]);
			object val = this.dataArray[3][i];
			// These rows fill the company (billing) address; the shipping address is filled only
			// from JobIndex and ClinicDetails rows.
			if (this.companyAddressDetails == null) 
			{
				this.companyAddressDetails = this.dataLayer.AddressNew();					
				this.companyAddressDetails.AddressGUID = Guid.Empty;
			}
			if (StrEq("Address",keyOrPropertyName))
			{
				this.companyAddressDetails.Address = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("City",keyOrPropertyName))
			{
				this.companyAddressDetails.City = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("Email",keyOrPropertyName))
			{
				this.companyAddressDetails.Email = DBUtilities.ConvertToString(val);					
			}					
			else if (StrEq("Fax",keyOrPropertyName))
			{
				this.companyAddressDetails.Fax = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("Mobile",keyOrPropertyName))
			{
				this.companyAddressDetails.Mobile = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("Phone",keyOrPropertyName))
			{
				this.companyAddressDetails.Phone = DBUtilities.ConvertToString(val);					
			}					
			else if (StrEq("PostCode",keyOrPropertyName))
			{
				this.companyAddressDetails.PostCode = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("StateCounty",keyOrPropertyName))
			{
				this.companyAddressDetails.StateCounty = DBUtilities.ConvertToString(val);					
			}
		}

		/// <summary>
		/// Get the Clinic details from the older set-ups
		/// </summary>
		private void GetClinicDetails(int i, Object[][] dataArray)
		{
			

			// Handles the older layout, in which one section holds company, billing address and
			// shipping address fields, so all three are created here if missing.
			string keyOrPropertyName =  DBUtilities.ConvertToString(this.dataArray[1][i]);
			object val = this.dataArray[3][i];
			if (this.companyDetails == null) 
			{
				this.companyDetails = this.dataLayer.CompanyNew();
				this.companyDetails.CompanyGUID = Guid.Empty;
			}
			if (this.companyAddressDetails == null) 
			{
				this.companyAddressDetails = this.dataLayer.AddressNew();
				this.companyAddressDetails.AddressGUID = Guid.Empty;
			}
			// A shipping address created here gets an empty AddressGUID, while one created first
			// by GetJobIndexDetails gets AddressID -1 instead, so its initial values depend on
			// which section comes first.
			if (this.shippingAddressDetails == null) 
			{
				this.shippingAddressDetails = this.dataLayer.AddressNew();
				this.shippingAddressDetails.AddressGUID = Guid.Empty;
			}

			if (StrEq("CustomerNumber",keyOrPropertyName))
			{
				this.companyDetails.CustomerNumber = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("ClinicName",keyOrPropertyName))
			{
				this.companyDetails.CompanyName = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("CompanyName",keyOrPropertyName))
			{
				this.companyDetails.CompanyName = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("ShipClinicAddress1",keyOrPropertyName))
			{
				// Address lines are joined with no separator, e.g. "1 High St" then "Flat 2" gives
				// "1 High StFlat 2"; a null starting Address is treated as empty by the
				// concatenation.
				this.shippingAddressDetails.Address = this.shippingAddressDetails.Address + DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("ShipClinicAddress2",keyOrPropertyName))
			{
				this.shippingAddressDetails.Address = this.shippingAddressDetails.Address + DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("ShipClinicAddress3",keyOrPropertyName))
			{
				this.shippingAddressDetails.Address = this.shippingAddressDetails.Address + DBUtilities.ConvertToString(val);					
			}						
			else if (StrEq("ShipClinicCity",keyOrPropertyName))
			{
				this.shippingAddressDetails.City = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("ShipClinicFax",keyOrPropertyName))
			{
				this.shippingAddressDetails.Fax = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("ShipClinicPhone",keyOrPropertyName))
			{
				this.shippingAddressDetails.Phone = DBUtilities.ConvertToString(val);					
			}					
			else if (StrEq("ShipClinicPostcode",keyOrPropertyName))
			{
				this.shippingAddressDetails.PostCode = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("ShipClinicCounty",keyOrPropertyName))
			{
				this.shippingAddressDetails.StateCounty = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("ShipState",keyOrPropertyName))
			{
				this.shippingAddressDetails.Country = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("CountryID",keyOrPropertyName))
			{
				// Unlike CompanyDetails, the value is stored without ConvertCountryIDs and is
				// written to the language field directly.
				this.companyDetails.CountryID = DBUtilities.ConvertToString(val);
				this.currentLanguage = this.companyDetails.CountryID;
			}
			else if (StrEq("Email",keyOrPropertyName))
			{
				// A single Email row sets the same address on both the billing and shipping
				// records.
				this.companyAddressDetails.Email = DBUtilities.ConvertToString(val);					
				this.shippingAddressDetails.Email = this.companyAddressDetails.Email;					
			}								
			else if (StrEq("BilClinicAddress1",keyOrPropertyName))
			{
				this.companyAddressDetails.Address = this.companyAddressDetails.Address + DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("BilClinicAddress2",keyOrPropertyName))
			{
				this.companyAddressDetails.Address = this.companyAddressDetails.Address + DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("BilClinicAddress3",keyOrPropertyName))
			{
				this.companyAddressDetails.Address = this.companyAddressDetails.Address + DBUtilities.ConvertToString(val);					
			}			
			else if (StrEq("BilClinicCity",keyOrPropertyName))
			{
				this.companyAddressDetails.City = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("BilClinicFax",keyOrPropertyName))
			{
				this.companyAddressDetails.Fax = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("BilClinicPhone",keyOrPropertyName))
			{
				this.companyAddressDetails.Phone = DBUtilities.ConvertToString(val);					
			}					
			else if (StrEq("BilClinicPostcode",keyOrPropertyName))
			{
				this.companyAddressDetails.PostCode = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("BilState",keyOrPropertyName))
			{
				// BilState goes into Country, not StateCounty; BilClinicCounty is the row that
				// fills StateCounty.
				this.companyAddressDetails.Country = DBUtilities.ConvertToString(val);					
			}
			else if (StrEq("BilClinicCounty",keyOrPropertyName))
			{
				this.companyAddressDetails.StateCounty = DBUtilities.ConvertToString(val);					
			}
		}
	}
}

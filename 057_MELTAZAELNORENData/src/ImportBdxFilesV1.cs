/*
 * Imports a version 1 order file. The file text is read, its first eight characters are dropped,
 * and the rest is decrypted unless it starts with ":XML:". The BDX-File, OBX-File and :XML:
 * prefixes are then trimmed, leaving the XML of a persisted ADO recordset. Import loads that XML
 * into an ADODB recordset and walks its nested child recordsets, from the root company row through
 * address, group, patients, job index, job, version, error info, extra table, order and articles.
 * Each level fills an entity created through the DataLayer factory or writes name/value pairs into
 * the DataBlob, and callers read the results back through the interface properties. DataLayer and
 * FileType must be set before Import, and DataBlob must be set too if job and article values are
 * wanted.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MELTAZA.ELNOREN.DataLayer;


using ADODB;

using MELTAZA.ELNOREN.Tools;


namespace MELTAZA.ELNOREN.Data
{

    /// <summary>
    /// Version 1.x bdx/bdd file imports
    /// </summary>
    internal class ImportBdxFilesV1 : ImportBdx, IImportBdx
    {
        #region Private instance variables
        /// <summary>
        /// Filled from the Language column of the Version recordset, and empty until then.
        /// </summary>
        private string customerLanguage;
        /// <summary>
        /// Created on the first image column and never cleared, so images from the Job and
        /// Extratable passes collect in one list; it stays null when no image column appears.
        /// </summary>
        private ArrayList imageList;
        private IJobIndex jobDetails;
        private ICompanyDetails companyDetails;
        private IAddressDetails companyAddressDetails;
        private IPatientDetails patientDetails;
        private IGroupDetails groupDetails;
        private IOrders orderDetails;
        /// <summary>
        /// Factory for every entity this importer creates, so it must be assigned before Import
        /// runs.
        /// </summary>
        private IAlveRix dataLayer;
        private IAddressDetails shippingAddress;
        private ITechnicianDetails technicianDetails;
        /// <summary>
        /// Target for job and order name/value pairs; while it is null, GetJobDetails and
        /// GetArticleDetails do nothing.
        /// </summary>
        private IDataInspectable dataBlob;
        /// <summary>
        /// Import replaces this with the bare file name, without its directory, before
        /// GetOrderDetails copies it onto the order.
        /// </summary>
        private string fileName;
        private bool useEncryption;
        /// <summary>
        /// Stored lowercased by the FileType setter and copied onto both the job and the order.
        /// </summary>
        private string fileType;
        private string productVersion;
        private string originalFileName;
        /// <summary>
        /// Assigned by DecryptFile whether or not decryption reported success.
        /// </summary>
        private string xmlTxt;
        private string encryptKey;
        /// <summary>
        /// The native crypt library beside the program; its wrapper returns -1 when it is missing.
        /// </summary>
        private OBCryptoSystemWrap cryptoSystem = new OBCryptoSystemWrap(Path.Combine(Application.StartupPath, "OBCryptSystem.dll"));

        #endregion  Private instance variables

        #region Instance constructor

        /// <summary>
        /// The string fields start empty so their getters return empty strings rather than null
        /// before an import; productVersion, encryptKey, imageList and every entity field stay null
        /// until filled.
        /// </summary>
        public ImportBdxFilesV1()
        {
            fileType = String.Empty;
            fileName = String.Empty;
            originalFileName = String.Empty;
            customerLanguage = String.Empty;
            useEncryption = true;
            xmlTxt = String.Empty;
        }

        #endregion Instance constructor

        #region IImportBdx interfaces
        /// <summary>
        /// Always null for this importer.
        /// </summary>
        public ArrayList AppDef
        {
            get { return null; }
        }

        /// <summary>
        /// Always null for this importer.
        /// </summary>
        public object[][] DataArray
        {
            get { return null; }
        }

        public Object OrderInfo
        {
            get { return orderDetails; }
        }

        public string CurrentLanguage
        {
            get { return customerLanguage; }
            set { customerLanguage = value; }
        }

        public string XML
        {
            get { return xmlTxt; }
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
            get { return productVersion; }
        }

        /// <summary>
        /// Always empty for this importer.
        /// </summary>
        public string DesignerVersion
        {
            get { return String.Empty; }
        }

        public ITechnicianDetails TechnicianDetails
        {
            get { return technicianDetails; }
        }

        public IAddressDetails ShippingAddress
        {
            get { return shippingAddress; }
            set { shippingAddress = value; }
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
        /// Lowercasing with the invariant culture keeps the stored value independent of the user's
        /// locale; assigning null throws.
        /// </summary>
        public string FileType
        {
            get { return fileType; }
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
            get { return encryptKey; }
            set { encryptKey = value; }
        }

        /// <summary>
        /// Returns true only when DecryptFile succeeded and the whole walk finished without an
        /// exception. Any exception inside the walk is written to the console and gives false,
        /// while entities already filled remain set. Exceptions raised in DecryptFile, such as for
        /// file text shorter than thirteen characters, are outside the try block and reach the
        /// caller.
        /// </summary>
        public bool Import(string fileName)
        {
            bool success = false;

            if (DecryptFile(fileName))
            {
                try
                {
                    // Must run before GetOrderDetails, which copies this name onto the order.
                    this.fileName = Path.GetFileName(fileName);
                    ADODB.Recordset rs = GetRecordset(this.xmlTxt);
                    ADODB.Recordset rootRecordSet = rs;
                    ADODB.Recordset recordsetMyGroup = null;
                    ADODB.Recordset recordsetPatient = null;
                    ADODB.Recordset recordsetJobIndex = null;
                    ADODB.Recordset recordsetOrder = null;
                    ADODB.Recordset recordsetJob = null;
                    ADODB.Recordset recordsetAddress = null;
                    ADODB.Recordset recordsetArticles = null;
                    ADODB.Recordset recordsetVersion = null;
                    ADODB.Recordset recordsetExtratable = null;
                    ADODB.Recordset recordsetErrorInfo = null;

                    // The company columns sit on the root row itself rather than in a child
                    // recordset, so the root is passed directly.
                    GetCompanyDetails(rootRecordSet);

                    if (FieldExist("Address", rs.Fields))
                    {
                        // Each section is a field of the parent's current row that holds a nested
                        // recordset; FieldExist checks for the name first, so an absent section is
                        // skipped instead of throwing.
                        recordsetAddress = GetRecordSet("Address", rs) as Recordset;
                        GetAddressDetails(recordsetAddress);
                    }

                    if (FieldExist("MyGroup", rs.Fields))
                    {
                        recordsetMyGroup = GetRecordSet("MyGroup", rs) as Recordset;
                        GetGroupDetails(recordsetMyGroup);

                        if (FieldExist("Patients", recordsetMyGroup.Fields))
                        {
                            recordsetPatient = GetRecordSet("Patients", recordsetMyGroup) as Recordset;
                            GetPatientDetails(recordsetPatient);

                            if (FieldExist("JobIndex", recordsetPatient.Fields))
                            {
                                recordsetJobIndex = GetRecordSet("JobIndex", recordsetPatient) as Recordset;

                                GetJobGUID(recordsetJobIndex);
                                // The job index is read before Job and Extratable so that
                                // jobDetails already exists when GetJobDetails copies a Notes
                                // column onto it.
                                GetJobIndexDetails(recordsetJobIndex);

                                if (FieldExist("Job", recordsetJobIndex.Fields))
                                {
                                    recordsetJob = GetRecordSet("Job", recordsetJobIndex) as Recordset;
                                    GetJobDetails(recordsetJob);
                                }

                                if (FieldExist("Version", recordsetJobIndex.Fields))
                                {
                                    recordsetVersion = GetRecordSet("Version", recordsetJobIndex) as Recordset;
                                    GetVersionDetails(recordsetVersion);
                                }

                                if (FieldExist("ErrorInfo", recordsetJobIndex.Fields))
                                {
                                    recordsetErrorInfo = GetRecordSet("ErrorInfo", recordsetJobIndex) as Recordset;
                                    GetErrorDetails(recordsetErrorInfo);
                                }

                                if (FieldExist("Extratable", recordsetJobIndex.Fields))
                                {
                                    // Extratable columns go through the same GetJobDetails, so
                                    // they land in the same job category and any image columns
                                    // join the same ImageList.
                                    recordsetExtratable = GetRecordSet("Extratable", recordsetJobIndex) as Recordset;
                                    GetJobDetails(recordsetExtratable);
                                }

                                if (FieldExist("Order", recordsetJobIndex.Fields))
                                {
                                    recordsetOrder = GetRecordSet("Order", recordsetJobIndex) as Recordset;
                                    // GetOrderDetails also builds the shipping address and
                                    // technician, and must run before the articles below it.
                                    GetOrderDetails(recordsetOrder);

                                    if (FieldExist("Articles", recordsetOrder.Fields))
                                    {
                                        recordsetArticles = GetRecordSet("Articles", recordsetOrder) as Recordset;
                                        GetArticleDetails(recordsetArticles);
                                    }
                                }
                            }
                        }
                    }

                    success = true;
                }
                catch (System.Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }

            return success;
        }


        #endregion IImportBdx interfaces

        #region Private static methods

        /// <summary>
        /// Reads the file through the import helper, drops the first eight characters, and checks
        /// the next five to decide whether the text is encrypted. Encrypted text goes to DoCrypt in
        /// a StringBuilder, and GetXmlContents reads that same buffer afterwards. Success is true
        /// only when DoCrypt returns 0 or the text is plain, but xmlTxt is assigned in every case.
        /// </summary>
        private bool DecryptFile(string fileName)
        {
            bool success = false;

            BD4ImportVB.Import impFile = new BD4ImportVB.Import();

            string txt = impFile.GetFile(fileName);

            // Example: the text "XXXXXXXX:XML:<a/>" leaves ":XML:<a/>", which IsEncrypted reports
            // as plain. Text shorter than eight characters makes Substring throw.
            string a = txt.Substring(8, txt.Length - 8);
            StringBuilder data = new StringBuilder(a);

            bool encrypted = IsEncrypted(a);

            if (encrypted)
            {
                // Any nonzero return, including -1 from the wrapper when the library is missing,
                // leaves success false.
                if (cryptoSystem.DoCrypt(data, a.Length, "FILE_CRYPT_KEY_PLACEHOLDER") == 0)
                {
                    success = true;
                }
            }
            else
            {   // Not encrypted 
                success = true;
            }

            this.xmlTxt = GetXmlContents(data);

            return success;
        }

        /// <summary>
        /// Writes the XML text into an in-memory ADODB text stream and rewinds to position 0,
        /// because writing leaves the position at the end and Open would otherwise read nothing.
        /// The recordset is then opened from the stream. The stream is closed once Open has loaded
        /// the data, and MoveFirst is called only when the recordset is not at BOF.
        /// </summary>
        private static Recordset GetRecordset(string s)
        {
            ADODB.Stream oStream = new StreamClass();
            oStream.Type = StreamTypeEnum.adTypeText;
            oStream.Open(Missing.Value, ConnectModeEnum.adModeUnknown, StreamOpenOptionsEnum.adOpenStreamUnspecified, null, null);
            oStream.WriteText(s, StreamWriteEnum.adWriteChar);
            oStream.Position = 0;

            Recordset rs = new RecordsetClass();
            rs.Open(oStream, Missing.Value, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockOptimistic, 0);

            oStream.Close();

            if (!rs.BOF)
            {
                rs.MoveFirst();
            }

            return rs;
        }

        /// <summary>
        /// Maps three long job type names to two-letter codes, ignoring case: "ttsocket" becomes
        /// "TT" and "EASYSELECT" becomes "ES". Any other value, including an empty one, is returned
        /// unchanged.
        /// </summary>
        private static string ConvertJobType(string oldJobType)
        {
            string newType = oldJobType;
            if (String.Compare("TFSocket", oldJobType, StringComparison.OrdinalIgnoreCase) == 0)
            {
                newType = "TF";
            }
            else if (String.Compare("TTSocket", oldJobType, StringComparison.OrdinalIgnoreCase) == 0)
            {
                newType = "TT";
            }
            else if (String.Compare("EasySelect", oldJobType, StringComparison.OrdinalIgnoreCase) == 0)
            {
                newType = "ES";
            }

            return newType;
        }

        /// <summary>
        /// Returns the nested recordset held in the named field of the parent's current row, or
        /// null when the parent has no current row. A missing field, or a value that is not a
        /// recordset, throws inside the try; the message goes to the console and the result is also
        /// null.
        /// </summary>
        private static Recordset GetRecordSet(string name, Recordset rsIn)
        {
            Recordset rs = null;

            try
            {
                if (!rsIn.BOF && !rsIn.EOF)
                {
                    rs = (Recordset)rsIn.Fields[name].Value;
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return rs;
        }

        /// <summary>
        /// Copies each column of the current row into a table keyed by column name. Hashtable.Add
        /// throws on a repeated name, and Import's catch turns that into a false result.
        /// </summary>
        private static void GetErrorDetails(Recordset rs)
        {

            if (rs != null && rs.RecordCount > 0)
            {
                Hashtable values = new Hashtable();

                for (int i = 0; i < rs.Fields.Count; ++i)
                {
                    values.Add(rs.Fields[i].Name, rs.Fields[i].Value);
                }
            }

        }

        /// <summary>
        /// Reads the OBCC column into productVersion, which OBCCVersion exposes, and the Language
        /// column into customerLanguage, replacing any value set earlier through CurrentLanguage. A
        /// missing column makes the Fields indexer throw.
        /// </summary>
        private void GetVersionDetails(Recordset rs)
        {

            if (rs != null && rs.RecordCount > 0)
            {
                string designerVersion = DBUtilities.ConvertToString(rs.Fields["DesignerVersion"].Value);
                this.productVersion = DBUtilities.ConvertToString(rs.Fields["OBCC"].Value);
                designerVersion = DBUtilities.ConvertToString(rs.Fields["Language"].Value);
                customerLanguage = designerVersion;
            }

        }

        /// <summary>
        /// Reuses an order that is already assigned or creates one through the data layer. It
        /// parses ShippingAddress and ClinicianName, then copies the scalar columns.
        /// OrderCreatedDate is filled from the same DateSent column as DateSent. Every named column
        /// must exist, or the indexer throws and Import returns false.
        /// </summary>
        private void GetOrderDetails(Recordset rs)
        {

            if (rs != null && rs.RecordCount > 0)
            {

                if (orderDetails == null)
                {
                    orderDetails = dataLayer.OrderNew();
                }

                GetShippingAddress(rs.Fields["ShippingAddress"].Value);
                GetTechnician(rs.Fields["ClinicianName"].Value);

                orderDetails.CustomerOrderRef = DBUtilities.ConvertToString(rs.Fields["CustomerOrderRef"].Value);
                orderDetails.DateClosed = DBUtilities.ConvertToDateTime(rs.Fields["DateClosed"].Value);
                orderDetails.DateForwarded = DBUtilities.ConvertToDateTime(rs.Fields["DateForwarded"].Value);
                orderDetails.DateRequired = DBUtilities.ConvertToDateTime(rs.Fields["DateRequired"].Value);
                orderDetails.DateSent = DBUtilities.ConvertToDateTime(rs.Fields["DateSent"].Value);
                // The file name and type come from the importer rather than the file, which is why
                // FileType must be set before Import.
                orderDetails.FileName = this.fileName;
                orderDetails.FileType = this.fileType;
                orderDetails.OrderGUID = DBUtilities.ConvertToGUID(rs.Fields["OrderGUID"].Value);
                orderDetails.PartDelivery = DBUtilities.ConvertToBool(rs.Fields["PartDelivery"].Value);
                orderDetails.ToolPathDate = DBUtilities.ConvertToDateTime(rs.Fields["ToolpathDate"].Value);
                orderDetails.OrderNote = DBUtilities.ConvertToString(rs.Fields["Notes"].Value);
                orderDetails.OrderCreatedDate = DBUtilities.ConvertToDateTime(rs.Fields["DateSent"].Value);
            }

        }

        /// <summary>
        /// A non-empty converted name creates a new technician on every call, with a fresh GUID, an
        /// ID of -1 and the whole name in LastName. An empty result leaves any earlier
        /// technicianDetails untouched.
        /// </summary>
        private void GetTechnician(object obj)
        {

            string lastName = DBUtilities.ConvertToString(obj);

            if (lastName.Length > 0)
            {
                technicianDetails = dataLayer.TechnicianNew();
                technicianDetails.TechnicianGUID = Guid.NewGuid();
                technicianDetails.TechnicianID = -1;       // Unknown
                technicianDetails.LastName = lastName;
            }

        }

        /// <summary>
        /// Splits the string on commas and assigns the parts from the end: the last part to
        /// StateCounty, then PostCode, City and Address, with every earlier part prepended into
        /// ContactName without a separator. Example: "A,B,1 Road,Town,12345,North" gives
        /// StateCounty "North", PostCode "12345", City "Town", Address "1 Road" and ContactName
        /// "AB". A comma inside any part shifts every field before it. Fewer than five parts, or a
        /// value that is not a string, leaves shippingAddress as it was.
        /// </summary>
        private void GetShippingAddress(object obj)
        {
            string a = obj as string;
            if (!String.IsNullOrEmpty(a))
            {
                char[] delvar = new char[] { ',' };
                string[] parts = a.Split(delvar);

                if (parts.Length >= 5)
                {
                    shippingAddress = this.dataLayer.AddressNew();

                    shippingAddress.AddressType = 1;

                    for (int k = parts.Length - 1; k >= 0; k--)
                    {
                        if (k == (parts.Length - 1))
                        {
                            // last part => Country
                            shippingAddress.StateCounty = DBUtilities.RemoveReplacementChar(parts[k]);
                        }
                        else if (k == (parts.Length - 2))
                        {
                            // secont last => PostCode
                            shippingAddress.PostCode = DBUtilities.RemoveReplacementChar(parts[k]);
                        }
                        else if (k == (parts.Length - 3))
                        {
                            // third last => City
                            shippingAddress.City = DBUtilities.RemoveReplacementChar(parts[k]);
                        }
                        else if (k == (parts.Length - 4))
                        {
                            // 4 last => ShippingAddress
                            shippingAddress.Address = DBUtilities.RemoveReplacementChar(parts[k]);
                        }
                        else
                        {
                            // We don't have a ShippingName field, use 
                            shippingAddress.ContactName = DBUtilities.RemoveReplacementChar(parts[k]) + shippingAddress.ContactName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the rows from the current position to EOF and gives each row a package named
        /// OrderItem1, OrderItem2 and so on, in row order. Every column of the row is passed to
        /// SetOrderValue under that package with an index of -1. Numbering restarts at 1 on each
        /// call.
        /// </summary>
        private void GetArticleDetails(Recordset rs)
        {
            if (rs != null && rs.RecordCount > 0 && this.dataBlob != null)
            {
                int i = 1;
                while (!rs.EOF)
                {
                    string b = "OrderItem" + i.ToString(CultureInfo.InvariantCulture);
                    IPackage package = new PropertyPackage("OrderValues", b);
                    ++i;
                    for (int id = 0; id < rs.Fields.Count; id++)
                    {
                        this.dataBlob.SetOrderValue(rs.Fields[id].Name, -1, rs.Fields[id].Value, package);
                    }
                    rs.MoveNext();
                }
            }

        }

        /// <summary>
        /// Reads only the current row of the recordset. Columns matched by StrEq as lateralimage or
        /// anteriorimage have their raw values appended to ImageList. Because the cushion test is a
        /// separate if, those image columns are also stored through the else branch below.
        /// </summary>
        private void GetJobDetails(Recordset rs)
        {
            if (rs != null && rs.RecordCount > 0 && this.dataBlob != null)
            {
                int i;

                for (i = 0; i < rs.Fields.Count; i++)
                {
                    string fieldName = rs.Fields[i].Name;

                    if (StrEq("lateralimage", fieldName))
                    {
                        if (imageList == null)
                        {
                            imageList = new ArrayList();
                        }

                        imageList.Add(rs.Fields[i].Value);
                    }

                    if (StrEq("anteriorimage", fieldName))
                    {
                        if (imageList == null)
                        {
                            imageList = new ArrayList();
                        }

                        imageList.Add(rs.Fields[i].Value);
                    }

                    if (StrEq("cushion", fieldName))
                    {
                        // The cast requires the cushion column to hold a string.
                        string val = (string)rs.Fields[i].Value;
                        bool doDecrypt = true;

                        // Only the prefix is compared, ignoring case, so a value starting with
                        // "obss_file" or "no filename" is stored as it is; a shorter or different
                        // value is run through DoCrypt with the cushion key.
                        if (String.Compare(val, 0, "obss_file", 0, 9, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            doDecrypt = false;
                        }
                        else if (String.Compare(val, 0, "no filename", 0, 11, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            doDecrypt = false;
                        }

                        StringBuilder cushionCode = new StringBuilder(val);

                        if (doDecrypt)
                        {
                            cryptoSystem.DoCrypt(cushionCode, val.Length, "CUSHION_CRYPT_KEY_PLACEHOLDER");
                        }

                        // Whatever the buffer holds after DoCrypt is stored, whatever DoCrypt
                        // returned.
                        this.dataBlob.SetJobValue(fieldName, cushionCode.ToString(), Category.Material, "noeditor");
                    }
                    else
                    {
                        object value = rs.Fields[i].Value;

                        // CPro and OBShape uses characters above 127, in terms of UTF8 it becomes
                        // more than one byte and is imported wrongly
                        if (value is String)
                        {
                            this.dataBlob.SetJobValue(fieldName, DBUtilities.ConvertToString(value), Category.Material, "noeditor");
                            // A Notes column is also copied to jobDetails.Notes, which is why
                            // Import reads the job index first; without jobDetails the note is
                            // kept only in the data blob.
                            if (String.Compare(fieldName, "Notes", StringComparison.OrdinalIgnoreCase) == 0 && this.jobDetails != null)
                            {
                                this.jobDetails.Notes = DBUtilities.ConvertToString(value);
                            }
                        }
                        else
                        {
                            this.dataBlob.SetJobValue(fieldName, value, Category.Material, "noeditor");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reuses or creates the job. JobType passes through ConvertJobType, so "TFSocket" is saved
        /// as "TF", and FileType comes from the importer.
        /// </summary>
        private void GetJobIndexDetails(ADODB.Recordset rs)
        {
            if (rs != null && rs.RecordCount > 0)
            {

                if (jobDetails == null)
                {
                    jobDetails = this.DataLayer.JobNew();
                }

                jobDetails.DateSaved = DBUtilities.ConvertToDateTime(rs.Fields["DateSaved"].Value);
                jobDetails.CustomersJobRef = DBUtilities.ConvertToString(rs.Fields["CustomersJobRef"].Value);
                jobDetails.DateCreated = DBUtilities.ConvertToDateTime(rs.Fields["DateCreated"].Value);
                jobDetails.JobGUID = DBUtilities.ConvertToGUIDString(rs.Fields["JobGUID"].Value);
                jobDetails.JobType = ConvertJobType(DBUtilities.ConvertToString(rs.Fields["JobType"].Value));
                jobDetails.FileType = this.fileType;

            }
        }

        /// <summary>
        /// Reuses or creates the patient and maps the Sex column to Gender through ConvertToGender.
        /// </summary>
        private void GetPatientDetails(ADODB.Recordset rs)
        {

            if (rs != null && rs.RecordCount > 0)
            {
                if (patientDetails == null)
                {
                    patientDetails = this.DataLayer.PatientNew();
                }

                patientDetails.DateOfBirth = DBUtilities.ConvertToDateTime(rs.Fields["DateOfBirth"].Value);
                patientDetails.FirstName = DBUtilities.ConvertToString(rs.Fields["FirstName"].Value);
                patientDetails.LastName = DBUtilities.ConvertToString(rs.Fields["LastName"].Value);
                patientDetails.PatientGUID = DBUtilities.ConvertToGUID(rs.Fields["PatientGUID"].Value);
                patientDetails.Gender = DBUtilities.ConvertToGender(rs.Fields["Sex"].Value);
            }

        }

        /// <summary>
        /// Only the GroupIdentifier column is read, as the group name.
        /// </summary>
        private void GetGroupDetails(ADODB.Recordset rs)
        {

            if (rs != null && rs.RecordCount > 0)
            {
                if (groupDetails == null)
                {
                    groupDetails = this.DataLayer.GroupNew();
                }

                groupDetails.GroupName = DBUtilities.ConvertToString(rs.Fields["GroupIdentifier"].Value);
            }

        }

        /// <summary>
        /// Fills the company address, not the shipping address, from the Address child recordset,
        /// reusing an object that is already assigned.
        /// </summary>
        private void GetAddressDetails(ADODB.Recordset rs)
        {

            if (rs != null && rs.RecordCount > 0)
            {
                if (companyAddressDetails == null)
                {
                    companyAddressDetails = this.DataLayer.AddressNew();
                }

                companyAddressDetails.Address = DBUtilities.ConvertToString(rs.Fields["Address"].Value);
                companyAddressDetails.City = DBUtilities.ConvertToString(rs.Fields["City"].Value);
                companyAddressDetails.Email = DBUtilities.ConvertToString(rs.Fields["Email"].Value);
                companyAddressDetails.Fax = DBUtilities.ConvertToString(rs.Fields["Fax"].Value);
                companyAddressDetails.Mobile = DBUtilities.ConvertToString(rs.Fields["Mobile"].Value);
                companyAddressDetails.Phone = DBUtilities.ConvertToString(rs.Fields["Phone"].Value);
                companyAddressDetails.PostCode = DBUtilities.ConvertToString(rs.Fields["PostCode"].Value);
                companyAddressDetails.StateCounty = DBUtilities.ConvertToString(rs.Fields["StateCounty"].Value);
            }
        }

        /// <summary>
        /// The only handler with its own try block. A missing column or a null DataLayer shows a
        /// modal error box with the stack trace, and Import then goes on with the next section, so
        /// company fields can be left partly filled.
        /// </summary>
        private void GetCompanyDetails(ADODB.Recordset rs)
        {

            if (rs != null)
            {
                try
                {
                    if (rs.RecordCount > 0)
                    {
                        if (companyDetails == null)
                        {
                            companyDetails = this.DataLayer.CompanyNew();
                        }

                        companyDetails.CustomerNumber = DBUtilities.ConvertToString(rs.Fields["CustomerNumber"].Value);
                        companyDetails.CompanyName = DBUtilities.ConvertToString(rs.Fields["CompanyName"].Value);
                        companyDetails.CountryID = DBUtilities.ConvertCountryIDs(rs.Fields["CountryID"].Value);
                        companyDetails.CompanyGUID = DBUtilities.ConvertStringToGuid(rs.Fields["CompanyGUID"].Value);
                        companyDetails.BusinessUnitID = DBUtilities.ConvertToString(rs.Fields["BusinessUnitID"].Value);
                        companyDetails.Notes = DBUtilities.ConvertToString(rs.Fields["Notes"].Value);
                    }
                }
                catch (System.Exception e)
                {
                    ShowErrorMessage("GetCompanyDetails", e.Message, e.StackTrace);
                }
            }
        }

        /// <summary>
        /// Returns Guid.Empty when there is no current row or the string is shorter than 32
        /// characters. The cast requires a string, and the Guid constructor throws on text that is
        /// not a valid GUID format; that exception reaches Import's catch.
        /// </summary>
        private static Guid GetJobGUID(ADODB.Recordset rs)
        {
            Guid jobGUID = Guid.Empty;

            if (rs != null && !rs.EOF && !rs.BOF && rs.RecordCount > 0)
            {
                string s;
                s = (string)rs.Fields["JobGUID"].Value;
                if (s.Length >= 32)
                {
                    jobGUID = new Guid(s);
                }
            }

            return jobGUID;

        }

        /// <summary>
        /// Does a linear, case-insensitive scan of the column names; null Fields gives false.
        /// </summary>
        private static bool FieldExist(string fieldName, ADODB.Fields fields)
        {
            bool result = false;

            if (fields != null)
            {
                for (int i = 0; i < fields.Count; ++i)
                {
                    string s = fields[i].Name;

                    if (String.Compare(fieldName, s, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Trims the text, then removes the optional prefixes BDX-File, OBX-File and :XML: in that
        /// order, ignoring case, and cuts everything after the last '&gt;'. Example:
        /// "BDX-File:XML:&lt;a/&gt;xyz" becomes ":XML:&lt;a/&gt;xyz", then "&lt;a/&gt;xyz", and
        /// finally "&lt;a/&gt;" because the last '&gt;' is at index 3.
        /// </summary>
        private static string GetXmlContents(StringBuilder data)
        {
            string sResult = String.Empty;

            if (data != null)
            {
                sResult = data.ToString().Trim();

                string tag = "BDX-File";

                if (String.Compare(sResult, 0, tag, 0, tag.Length, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    sResult = sResult.Substring(tag.Length, sResult.Length - tag.Length);
                }

                tag = "OBX-File";
                if (String.Compare(sResult, 0, tag, 0, tag.Length, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    sResult = sResult.Substring(tag.Length, sResult.Length - tag.Length);
                }

                tag = ":XML:";
                if (String.Compare(sResult, 0, tag, 0, tag.Length, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    sResult = sResult.Substring(tag.Length, sResult.Length - tag.Length);
                }

                if (!sResult.EndsWith(">", StringComparison.OrdinalIgnoreCase))
                {
                    // When the text contains no '>', LastIndexOf returns -1 and the Substring
                    // below yields an empty string.
                    int position = sResult.LastIndexOf(">", StringComparison.OrdinalIgnoreCase);

                    if (position < (sResult.Length))
                    {
                        sResult = sResult.Substring(0, position + 1);
                    }
                }
            }

            return sResult;
        }

        /// <summary>
        /// Only a leading ":XML:", in any case, counts as plain text; anything else counts as
        /// encrypted, and a string shorter than five characters makes Substring throw.
        /// </summary>
        private static bool IsEncrypted(string bd4String)
        {
            bool result = true;
            string s = bd4String.Substring(0, 5);
            if (String.Compare(":XML:", s, StringComparison.OrdinalIgnoreCase) == 0)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Builds the message from the error text and, when it is not empty, the stack trace.
        /// MessageBox.Show is modal, so the import waits until the user closes the box;
        /// DefaultDesktopOnly shows it on the active desktop.
        /// </summary>
        private static void ShowErrorMessage(string functionName, string msg, string stackTrace)
        {
            string message = "Error: " + Environment.NewLine;
            message = message + msg + Environment.NewLine + Environment.NewLine;
            if (stackTrace.Length > 0)
            {
                message = message + "Stacktrace:" + Environment.NewLine;
                message = message + stackTrace;
            }

            MessageBox.Show(message, functionName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }

        #endregion  Private static methods

    }
}

/*
 * Runs an import from a source database, whose version must match m_DBversion, into a target
 * database, one data area at a time. The caller sets both adapters and the job-type filter, may
 * call CheckImportAbility, and then calls the Get methods. Each Get method announces its step with
 * a progress event, usually ensures the source has the side table holding import GUIDs for that
 * area, and hands the adapters to a dedicated importer. Importer progress events pass through
 * RaiseImportProgress, which forwards them and copies the current cancel flag back into the
 * importer. Companies must be imported before groups, since GroupImport reads
 * CompanyDetails_Import and links groups only to companies already in the target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data
{
	public class DBUpdate : IDBUpdate
	{
        #region Member Variables
        private OnGetEditorPath m_OnGetEditorPath;
        private OnAskUser m_OnAskUser;
        private OnImportProgress m_OnImportProgress;
        private OnEnsureCompatible m_OnEnsureCompatible;
        private OnGetTranslation m_OnGetTranslation;

        private string m_ImportDbGuid;
        /// <summary>
        /// Passed to the importers. In CompanyImport, null or empty means no job-type filtering.
        /// </summary>
        private ArrayList m_jobTypesToImport;
        /// <summary>
        /// Cache for RetrieveJobTypes. The same instance is cleared and refilled on each read.
        /// </summary>
        private ArrayList m_jobTypesAvailable;
        private IOBDataAdapter m_OBDAtarget;
        private IOBDataAdapter m_OBDAsource;
        /// <summary>
        /// The source version this class handles: CheckImportAbility compares against it and
        /// ICanUpdateThis exposes it.
        /// </summary>
        private int m_DBversion;
        /// <summary>
        /// -1 until the caller sets it. It is passed to CompanyImport to link the home company.
        /// </summary>
        private int m_HomeCompanyId;
        private Guid m_HomeCompanyGUID;
        /// <summary>
        /// Read by each Get method before it starts, and pushed into the running importer on every
        /// progress event.
        /// </summary>
        private bool m_cancelImport;
        private Dictionary<int, string> m_translation;
        #endregion
        #region Events
        public event OnGetEditorPath GetEditorPath
        {
            add { m_OnGetEditorPath += value; }
            remove { m_OnGetEditorPath -= value; }
        }
        public event OnAskUser AskUser
        {
            add { m_OnAskUser += value; }
            remove { m_OnAskUser -= value; }
        }
        public event OnImportProgress ImportProgress
        {
            add { m_OnImportProgress += value; }
            remove { m_OnImportProgress -= value; }
        }
        public event OnEnsureCompatible EnsureCompatible
        {
            add { m_OnEnsureCompatible += value; }
            remove { m_OnEnsureCompatible -= value; }
        }
        public event OnGetTranslation GetTranslation
        {
            add { m_OnGetTranslation += value; }
            remove { m_OnGetTranslation -= value; }
        }

        #endregion

        #region utility abstract member functions
        public DBUpdate()
        {
            m_ImportDbGuid = string.Empty;
            m_DBversion	= 3;

            m_HomeCompanyId = -1;
            m_HomeCompanyGUID = Guid.Empty;
        }

        /// <summary>
        /// Unlike the other steps, this one also relays the importer's EnsureCompatible requests to
        /// this object's subscribers, and it detaches both handlers once StartImport returns.
        /// </summary>
        public void GetJobs()
        {
            if (!m_cancelImport)
            {
                // A start event with Counter and MaxValue at 0 is raised before the importer
                // reports any row counts.
                ImportProgressEventArgs args = new ImportProgressEventArgs();
                args.CurrentAction = "Jobs";
                args.Counter = 0;
                args.MaxValue = 0;
                this.RaiseImportProgress(this, args);
                // Creates JobIndex_Import in the source if it is missing, before the importer
                // runs.
                this.CreateGUIDTable("JobIndex");
                JobImport jobDataImport = new JobImport();
                // Hook event handlers
                jobDataImport.ImportProgress += new OnImportProgress(this.RaiseImportProgress);
                jobDataImport.EnsureCompatible += new OnEnsureCompatible(jobDataImport_EnsureCompatible);
                // Pass parameters
                jobDataImport.ObdaSource = m_OBDAsource;
                jobDataImport.ObdaTarget = m_OBDAtarget;
                jobDataImport.JobTypes = m_jobTypesToImport;

                jobDataImport.StartImport();
                // Unhook event handlers
                jobDataImport.ImportProgress -= new OnImportProgress(this.RaiseImportProgress);
                jobDataImport.EnsureCompatible -= new OnEnsureCompatible(jobDataImport_EnsureCompatible);

            }
        }
        public void GetJobData()
        {
        }
        public void GetAddressDetails()
        {
            if (!m_cancelImport)
            {
                ImportProgressEventArgs args = new ImportProgressEventArgs();
                args.CurrentAction = "Addresses";
                args.Counter = 0;
                args.MaxValue = 0;
                this.RaiseImportProgress(this, args);
                this.CreateGUIDTable("AddressDetails"); // does nothing if table already exists
                AddressImport addressImport = new AddressImport();
                addressImport.ImportProgress += new OnImportProgress(this.RaiseImportProgress);
                addressImport.ObdaSource = m_OBDAsource;
                addressImport.ObdaTarget = m_OBDAtarget;
                addressImport.JobTypes = m_jobTypesToImport;
                addressImport.StartImport();
            }
        }
        public void GetOrders()
        {
        }
        /// <summary>
        /// Creates no side table and passes no job types, so GroupImport uses its unfiltered source
        /// query over all non-default groups. It relies on CompanyDetails_Import already holding
        /// GUIDs from a company import.
        /// </summary>
        public void GetGroupDetails()
        {
            if (!m_cancelImport)
            {
                ImportProgressEventArgs args = new ImportProgressEventArgs();
                args.CurrentAction = "Groups";
                args.Counter = 0;
                args.MaxValue = 0;
                this.RaiseImportProgress(this, args);
                GroupImport groupImport = new GroupImport();
                groupImport.ImportProgress += new OnImportProgress(this.RaiseImportProgress);
                groupImport.ObdaSource = m_OBDAsource;
                groupImport.ObdaTarget = m_OBDAtarget;
                groupImport.StartImport();
            }
        }

        public void GetPatientDetails()
        {
            if (!m_cancelImport)
            {
                ImportProgressEventArgs args = new ImportProgressEventArgs();
                args.CurrentAction = "Patients";
                args.Counter = 0;
                args.MaxValue = 0;
                this.RaiseImportProgress(this, args);
                this.CreateGUIDTable("PatientDetails"); // does nothing if table already exists

                PatientImport nameImports = new PatientImport();
                nameImports.ImportProgress += new OnImportProgress(this.RaiseImportProgress);
                nameImports.ObdaSource = m_OBDAsource;
                nameImports.ObdaTarget = m_OBDAtarget;
                nameImports.StartImport();
            }
        }

        /// <summary>
        /// CompanyDetails_Import has to exist before CompanyImport starts, because its source query
        /// joins that table and its GUID writes update or insert rows in it.
        /// </summary>
        public void GetCompanyDetails()
        {
            if (!m_cancelImport)
            {
                ImportProgressEventArgs args = new ImportProgressEventArgs();
                args.CurrentAction = "Companies";
                args.Counter = 0;
                args.MaxValue = 0;
                this.RaiseImportProgress(this, args);
                this.CreateGUIDTable("CompanyDetails"); // does nothing if table already exists

                CompanyImport companyImport = new CompanyImport();
                companyImport.ImportProgress += new OnImportProgress(this.RaiseImportProgress);
                companyImport.ObdaSource = m_OBDAsource;
                companyImport.ObdaTarget = m_OBDAtarget;
                companyImport.JobTypes = this.m_jobTypesToImport;
                // With the home company ID, CompanyImport gives the matching source company the
                // target's GUID, so that company is not imported a second time.
                companyImport.HomeCompanyID = this.m_HomeCompanyId;
                companyImport.StartImport();
            }
        }

        /// <summary>
        /// Reads the highest OBCCVersionMajor in VersionDB and returns true only if it equals
        /// m_DBversion: 3 gives true, while 2 or 4 give false. Returns false without querying when
        /// no source adapter is set or it does not open. After a successful open, the source is
        /// closed again.
        /// </summary>
        public bool CheckImportAbility()
        {
            bool	canUpdate = false;
            if ((m_OBDAsource != null) && m_OBDAsource.Open())
            {
                string select = "select max(OBCCVersionMajor) as DBVersion from VersionDB";
                DataTable dt = m_OBDAsource.QueryDT(select, true);
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    // The value is unboxed straight to int, so the column must come back as a
                    // 32-bit integer.
                    int intAID = (int)dr["DBVersion"];
                    if (intAID == m_DBversion)
                    {
                        canUpdate = true;
                    }
                }
                m_OBDAsource.Close();
            }

            return canUpdate;
        }
        #endregion
        #region properties

        public Dictionary<int, string> Translation
        {
          get { return m_translation; }
          set { m_translation = value; }
        }

        public string MyName
        {
            get { return "DBUpdateV3"; }
        }

        public bool CancelImport
        {
            set { m_cancelImport = value; }
            get { return m_cancelImport; }
        }

        public Guid HomeCompanyGUID
        {
            get { return m_HomeCompanyGUID; }
            set { m_HomeCompanyGUID = value; }
        }

        public int HomeCompanyID
        {
            get { return m_HomeCompanyId; }
            set { m_HomeCompanyId = value; }
        }

        public string ImportDbGuid
        {
            get { return m_ImportDbGuid; }
            set { m_ImportDbGuid = value; }
        }

        /// <summary>
        /// Each read runs the job-type query against the source again.
        /// </summary>
        public ArrayList JobTypesAvailable
        {
            get { return RetrieveJobTypes(); }
        }

        public ArrayList JobTypesToImport
        {
            get { return m_jobTypesToImport; }
            set
            {
                if (m_jobTypesToImport == null)
                {
                    m_jobTypesToImport = new ArrayList();
                }
                m_jobTypesToImport = value;
            }
        }
        public int ICanUpdateThis
        {
            get { return m_DBversion; }
        }
        /// <summary>
        /// The setter casts to IOBDataAdapter, so assigning an object of another type throws
        /// InvalidCastException; null is accepted.
        /// </summary>
        public object DataAdapterSource
        {
            get { return (object)m_OBDAsource; }
            set { m_OBDAsource = (IOBDataAdapter)value; }
        }
        public object DataAdapterTarget
        {
            get { return (object)m_OBDAtarget; }
            set { m_OBDAtarget = (IOBDataAdapter)value; }
        }
        #endregion

        #region member functions
        /// <summary>
        /// Keeps the original sender, so subscribers see the JobImport that asked, not this object.
        /// </summary>
        private void jobDataImport_EnsureCompatible(object sender, EnsureCompatibleEventArgs e)
        {
            if (this.m_OnEnsureCompatible != null)
            {
                this.m_OnEnsureCompatible(sender, e);
            }
        }
        /// <summary>
        /// Serves both the start events raised here and every importer's events. An empty
        /// CurrentAction is replaced with "Import" before the event is forwarded.
        /// </summary>
        private void RaiseImportProgress(object sender, ImportProgressEventArgs args)
        {
            if (this.m_OnImportProgress != null)
            {
                if (args.CurrentAction.Length > 0)
                {
                    this.m_OnImportProgress(sender, args);
                }
                else
                {
                    args.CurrentAction = "Import";
                    this.m_OnImportProgress(sender, args);
                }
            }
            // Runs after the subscribers return, so a cancel set inside a progress handler reaches
            // the importer at once. For start events the sender is this object and none of the
            // branches apply.
            if (sender is AddressImport)
            {
                AddressImport addressImport = (AddressImport)sender;
                addressImport.CancelImport = this.m_cancelImport;
            }
            else if (sender is CompanyImport)
            {
                CompanyImport companyImport = (CompanyImport)sender;
                companyImport.CancelImport = this.m_cancelImport;
            }
            else if (sender is GroupImport)
            {
                GroupImport groupImport = (GroupImport)sender;
                groupImport.CancelImport = this.m_cancelImport;
            }
            else if (sender is JobImport)
            {
                JobImport jobDataImport = (JobImport)sender;
                jobDataImport.CancelImport = this.m_cancelImport;
            }
            else if (sender is OrderImport)
            {
                OrderImport orderDataImport = (OrderImport)sender;
                orderDataImport.CancelImport = this.m_cancelImport;
            }
            else if (sender is PatientImport)
            {
                PatientImport nameDataImport = (PatientImport)sender;
                nameDataImport.CancelImport = this.m_cancelImport;
            }
        }
        /// <summary>
        /// Each side table maps a source row ID to its import GUID. TEXT(32) fits a GUID in the "N"
        /// format that CompanyImport.StoreGUID writes. Example: "CompanyDetails" gives
        /// [CompanyDetails_Import]. The CREATE runs only when FindTable reports no such table.
        /// </summary>
        private void CreateGUIDTable(string sourceTableName)
        {
            string create = "CREATE TABLE [" + sourceTableName + "_Import] ( [SourceID] INT, [ImportGUID] TEXT(32))";
            bool found = m_OBDAsource.FindTable(sourceTableName + "_Import");
            if (!found)
            {
                m_OBDAsource.ExecuteNonQuery(create);
            }
        }
        /// <summary>
        /// Returns the distinct job types in the source's JobIndex, sorted, by grouping on JobType.
        /// The cached list is refilled in place, so a list returned earlier changes too. If the
        /// source does not open, the result is the cleared list, or null when none has been built
        /// yet.
        /// </summary>
        private ArrayList RetrieveJobTypes()
        {
            if (this.m_jobTypesAvailable != null)
            {
                this.m_jobTypesAvailable.Clear();
            }

            if (m_OBDAsource.Open())
            {
                string cmd  = "SELECT JobIndex.JobType ";
                cmd +=  "FROM JobIndex ";
                cmd += "GROUP BY JobIndex.JobType ";
                cmd += "ORDER BY JobIndex.JobType";

                DataTable dt = m_OBDAsource.QueryDT(cmd, true);
                if (dt != null)
                {
                    // Get data from table
                    if (m_jobTypesAvailable == null)
                    {
                        m_jobTypesAvailable = new ArrayList();
                    }
                    foreach (DataRow dr in dt.Rows)
                    {
                        string jobType = DBUtilities.ConvertToString(dr["JobType"]);
                        m_jobTypesAvailable.Add(jobType);
                    }
                    dt.Dispose();
                }
            }

            return this.m_jobTypesAvailable;
        }
        #endregion
    }
}

/*
 * Implements IDBUpdate for source databases of version 4 and passes shared settings to the
 * per-entity importers: adapters, job types and the home company. Each active Get method announces
 * its entity with a zero-count progress event, unless cancelled. It then builds a fresh importer,
 * subscribes to its progress, copies the settings in and runs it; GetJobData and GetOrders do
 * nothing. Progress from all importers passes through RaiseImportProgress, which relabels it as
 * coming from this object and writes the current cancel flag back into the sending importer.
 * CheckImportAbility gates the import on the source's stored version, and JobTypesAvailable
 * queries the job types a caller may choose from. The caller decides the order of the Get calls;
 * GroupImport only adds groups for companies already in the target, so companies must be imported
 * first.
 */
using System;
using System.Data; 
using System.Data.OleDb;
using System.Runtime;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;

using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data 
{
    public class DBUpdate : IDBUpdate
    {
        #region IDBUpdate Members

        // These will do the actual translation either in EditOMatic or in ElnorenInfo
        private OnGetEditorPath     getEditorPath;
        private OnAskUser           askUser;
        private OnImportProgress    importProgress;
        private OnEnsureCompatible  ensureCompatible;
        /// <summary>
        /// Subscribers receive an id and a text by reference through RaiseGetTranslation.
        /// </summary>
        private OnGetTranslation    getTranslation; // for ELNORENInfo

        // All Job Identifiers that are to be imported
        private string  importDbGuid;
        private ArrayList jobTypesToImport;
        private ArrayList jobTypesAvailable;

        private IOBDataAdapter obdaTarget;
        private IOBDataAdapter obdaSource;

        /// <summary>
        /// Version this updater handles, fixed at 4 in the constructor; CheckImportAbility compares
        /// the source against it, and MyName and ICanUpdateThis report it.
        /// </summary>
        private int dbVersion;
        /// <summary>
        /// Target-side home company ID, -1 until set; handed to PatientImport and CompanyImport in
        /// their Get methods.
        /// </summary>
        private int homeCompanyID;
        /// <summary>
        /// Only stored and returned here, like importDbGuid and translation.
        /// </summary>
        private Guid homeCompanyGUID;
        /// <summary>
        /// Read at the start of each Get method and copied into the running importer at each
        /// progress event.
        /// </summary>
        private bool cancelImport;
        private Dictionary<int, string> translation;

        public event OnGetEditorPath GetEditorPath
        {
            add
            {
                getEditorPath += value;
            }
            remove
            {
                getEditorPath -= value;
            }
        }

        public event OnAskUser AskUser
        {
            add
            {
                askUser += value;
            }
            remove
            {
                askUser -= value;
            }
        }

        public event OnImportProgress ImportProgress
        {
            add
            {
                importProgress += value;
            }
            remove
            {
                importProgress -= value;
            }
        }

        public event OnEnsureCompatible EnsureCompatible
        {
            add
            {
                ensureCompatible += value;
            }
            remove
            {
                ensureCompatible -= value;
            }
        }

        public event OnGetTranslation GetTranslation
        {
            add
            {
                getTranslation += value;
            }
            remove
            {
                getTranslation -= value;
            }
        }

        /// <summary>
        /// Methode um die Uebersetzung weiterzureichen.
        /// </summary>
        public Dictionary<int, string> Translation
        {
            get
            {
                return translation;
            }
            set
            {
                translation = value;
            }
        }

        /// <summary>
        /// Ctor:
        /// </summary>
        public DBUpdate()
        {
            importDbGuid = string.Empty;
            jobTypesAvailable = null;
            dbVersion = 4;
            obdaSource = null;
            obdaTarget = null;
            homeCompanyID = -1;
            homeCompanyGUID = Guid.Empty;
            cancelImport = false;
        }

        /// <summary>
        /// Starte den Import der Jobs (Auftraege).
        /// </summary>
        public void GetJobs()
        {
            if (!cancelImport)
            {
                // A zero counter and maximum mark the start of the job phase before the importer
                // reports any rows.
                ImportProgressEventArgs e = new ImportProgressEventArgs();
                e.CurrentAction = "jobs";
                e.Counter = 0;
                e.MaxValue = 0;
                RaiseImportProgress(this, e);

                JobImport jobImport = new JobImport();
                // JobImport also gets an EnsureCompatible forwarder, and the editor-path handlers
                // are attached to it directly rather than through a forwarder.
                jobImport.ImportProgress += new OnImportProgress(RaiseImportProgress);
                jobImport.EnsureCompatible += new OnEnsureCompatible(jobImport_EnsureCompatible);
                jobImport.GetEditorPath += getEditorPath;
                jobImport.ObdaSource = obdaSource;
                jobImport.ObdaTarget = obdaTarget;
                jobImport.JobTypes = jobTypesToImport;
                jobImport.StartImport();
                // Removing with new delegate objects works because delegates with the same target
                // and method compare equal.
                jobImport.ImportProgress -= new OnImportProgress(RaiseImportProgress);
                jobImport.EnsureCompatible -= new OnEnsureCompatible(jobImport_EnsureCompatible);
            }
        }

        /// <summary>
        /// In dieser Version werden die Jobdaten NICHT impordiert!
        /// </summary>
        public void GetJobData()
        {
            // Only the cancel check is present; no job data is read or written.
            if (!cancelImport)
            {
                // Nothing to Do here;
            }
        }

        public void GetAddressDetails()
        {
            if (!cancelImport)
            {
                ImportProgressEventArgs e = new ImportProgressEventArgs();
                e.CurrentAction = "Addresses";
                e.Counter = 0;
                e.MaxValue = 0;
                RaiseImportProgress(this, e);

                AddressImport addressImport = new AddressImport();
                addressImport.ImportProgress += new OnImportProgress(RaiseImportProgress);
                addressImport.ObdaSource = obdaSource;
                addressImport.ObdaTarget = obdaTarget;
                addressImport.JobTypes = jobTypesToImport;
                addressImport.StartImport();
            }
        }

        /// <summary>
        /// Im Moment wird der COtable-Unimport nicht unterstuetzt!
        /// </summary>
        public void GetOrders()
        {
            if (!cancelImport)
            {
                // Nothing to do here:
            }
        }


        /// <summary>
        /// Import Group Detail information from ELNORENServer
        /// </summary>
        public void GetGroupDetails()
        {
            if (!cancelImport)
            {
                ImportProgressEventArgs e = new ImportProgressEventArgs();
                e.CurrentAction = "Groups";
                e.Counter = 0;
                e.MaxValue = 0;
                RaiseImportProgress(this, e);

                GroupImport groupImport = new GroupImport();
                groupImport.ImportProgress += new OnImportProgress(RaiseImportProgress);
                groupImport.ObdaSource = obdaSource;
                groupImport.ObdaTarget = obdaTarget;
                groupImport.JobTypes = jobTypesToImport;
                groupImport.StartImport();
            }
        }

        public void GetPatientDetails()
        {
            if (!cancelImport)
            {
                ImportProgressEventArgs e = new ImportProgressEventArgs();
                e.CurrentAction = "Patients";
                e.Counter = 0;
                e.MaxValue = 0;
                RaiseImportProgress(this, e);

                PatientImport patientImport = new PatientImport();
                patientImport.ImportProgress += new OnImportProgress(RaiseImportProgress);
                patientImport.ObdaSource = obdaSource;
                patientImport.ObdaTarget = obdaTarget;
                patientImport.JobTypes = jobTypesToImport;
                patientImport.HomeCompanyID = homeCompanyID;
                patientImport.StartImport();
            }
        }

        /// <summary>
        /// Import CompanyDetails Information
        /// </summary>
        public void GetCompanyDetails()
        {
            if (!cancelImport)
            {
                ImportProgressEventArgs e = new ImportProgressEventArgs();
                e.CurrentAction = "Companies";
                e.Counter = 0;
                e.MaxValue = 0;
                RaiseImportProgress(this, e);

                CompanyImport companyImport = new CompanyImport();
                companyImport.ImportProgress += new OnImportProgress(RaiseImportProgress);
                companyImport.ObdaSource = obdaSource;
                companyImport.ObdaTarget = obdaTarget;
                companyImport.JobTypes = jobTypesToImport;
                companyImport.HomeCompanyID = homeCompanyID;
                companyImport.StartImport();
            }
        }

        /// <summary>
        /// Check if the export Database is ready for import.
        /// </summary>
        /// <returns></returns>
        public bool CheckImportAbility()
        {
            bool retVal = false;

            if (obdaSource != null)
            {
                // The source is opened for this check only and closed again after a successful
                // open.
                if (obdaSource.Open() == true)
                {
                    string sqlStrg = "select max(OBCCVersionMajor) as DBVersion from VersionDB";
                    DataTable componentsTable = obdaSource.QueryDT(sqlStrg, true);
                    if (componentsTable != null && componentsTable.Rows.Count > 0)
                    {
                        DataRow row = componentsTable.Rows[0];

                        // The unboxing cast needs the value as an Int32; on an empty VersionDB
                        // max() yields DBNull and the cast throws InvalidCastException.
                        int importVersion = (int)row["DBVersion"];

                        // Only an exact match passes: a source at version 5 against dbVersion 4
                        // returns false.
                        if (importVersion == dbVersion)
                        {
                            retVal = true;
                        }
                    }

                    obdaSource.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Propertys and access functions
        /// </summary>
        public string MyName
        {
            get
            {
                // With dbVersion 4 this reads DBUpdateV4.
                return ("DBUpdateV" + dbVersion);
            }
        }

        public bool CancelImport
        {
            get
            {
                return cancelImport;
            }
            set
            {
                cancelImport = value;
            }
        }

        public Guid HomeCompanyGUID
        {
            get
            {
                return (homeCompanyGUID);
            }
            set
            {
                homeCompanyGUID = value;
            }
        }

        public int HomeCompanyID
        {
            get
            {
                return (homeCompanyID);
            }
            set
            {
                homeCompanyID = value;
            }
        }

        public string ImportDbGuid
        {
            get
            {
                return importDbGuid;
            }
            set
            {
                importDbGuid = value;
            }
        }

        public System.Collections.ArrayList JobTypesAvailable
        {
            get
            {
                // Each read requeries the source and refills one shared list object, so a list
                // obtained earlier is cleared and refilled by the next read.
                return RetrieveJobTypes();
            }
        }

        public ArrayList JobTypesToImport
        {
            get
            {
                return jobTypesToImport;
            }
            set
            {
                if (jobTypesToImport == null)
                {
                    jobTypesToImport = new ArrayList();
                }
                jobTypesToImport = value;
            }
        }

        public int ICanUpdateThis
        {
            get
            {
                return dbVersion;
            }
        }

        public object DataAdapterSource
        {
            get
            {
                return obdaSource;
            }
            set
            {
                // The cast throws InvalidCastException for an object that is not an
                // IOBDataAdapter; null passes through.
                obdaSource = (IOBDataAdapter)value;
            }
        }

        public object DataAdapterTarget
        {
            get
            {
                return obdaTarget;
            }
            set
            {
                obdaTarget = (IOBDataAdapter)value;
            }
        }

        #endregion

        #region Events

        //************************************************************************************************************************
        // Event wird ausgeloest, falls der Zugriff auf den Sender kollidiert und die Version EventTable nachgezogen werden muss.
        void jobImport_EnsureCompatible(object sender, EnsureCompatibleEventArgs e)
        {
            // Forwards with the importer as sender unchanged, unlike progress events.
            if (ensureCompatible != null)
            {
                ensureCompatible(sender, e);
            }
        }

        //************************************************************************************************************************
        // Transfer des Events im Sender nach EditOMatic / ELNORENInfo - und dort wird es hochgereicht in EOM. 
        void RaiseImportProgress(object sender, ImportProgressEventArgs args)
        {
            // Without a progress subscriber nothing is forwarded and the importer's cancel flag is
            // not refreshed, so a CancelImport set here cannot reach an importer that is already
            // running.
            if (importProgress != null)
            {
                // An empty action text becomes "Import"; the args object is changed in place, so
                // the reporting importer sees the new text too.
                if (args.CurrentAction.Length > 0)
                {
                    // The sender becomes this object, so subscribers cannot tell which importer
                    // reported.
                    importProgress(this, args);
                }
                else
                {
                    args.CurrentAction = "Import";
                    importProgress(this, args);
                }
                // Nachdreheln der cancel-Flaggen:
                if (sender is JobImport)
                {
                    JobImport ji = (JobImport)sender;
                    ji.CancelImport = cancelImport;
                }
                else if (sender is AddressImport)
                {
                    AddressImport ai = (AddressImport)sender;
                    ai.CancelImport = cancelImport;
                }
                else if (sender is CompanyImport)
                {
                    CompanyImport ci = (CompanyImport)sender;
                    ci.CancelImport = cancelImport;
                }
                else if (sender is GroupImport)
                {
                    GroupImport gi = (GroupImport)sender;
                    gi.CancelImport = cancelImport;
                }
                else if (sender is OrderImport)
                {
                    OrderImport oi = (OrderImport)sender;
                    oi.CancelImport = cancelImport;
                }
                else if (sender is PatientImport)
                {
                    PatientImport pi = (PatientImport)sender;
                    pi.CancelImport = cancelImport;
                }

            }
        }

        /// <summary>
        /// The text is passed by reference so a handler can replace it; with no handlers it stays
        /// unchanged.
        /// </summary>
        private void RaiseGetTranslation(int id, ref string txt)
        {
            if (getTranslation != null)
            {
                getTranslation(this, id, ref txt);
            }
        }

        #endregion

        #region Private Helpers

        private ArrayList RetrieveJobTypes()
        {
            // Clearing instead of replacing keeps the same list instance for callers that hold it.
            if (jobTypesAvailable != null)
            {
                jobTypesAvailable.Clear();
            }

            // If the source fails to open, the cleared list is returned, or null if no read has
            // succeeded before.
            if (obdaSource.Open() == true)
            {
                string cmdString = "SELECT JobIndex.JobType ";
                cmdString += "FROM JobIndex ";
                cmdString += "GROUP BY JobIndex.JobType ";
                cmdString += "ORDER BY JobIndex.JobType";

                // GROUP BY with ORDER BY yields each job type once, in sorted order.
                DataTable dt = obdaSource.QueryDT(cmdString, true);
                if (dt != null)
                {
                    if (jobTypesAvailable == null)
                    {
                        jobTypesAvailable = new ArrayList();
                    }
                    string jobtyp;
                    foreach (DataRow row in dt.Rows)
                    {
                        jobtyp = DBUtilities.ConvertToString(row["JobType"]);

                        jobTypesAvailable.Add(jobtyp);
                    }
                    dt.Dispose();
                }
            }
            return (jobTypesAvailable);
        }

        #endregion
    }
}

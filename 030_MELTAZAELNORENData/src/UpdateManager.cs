/*
 * Imports job data from an older database file into the current database through a plug-in update
 * DLL chosen at run time. A caller sets ConnectionParameter, DataBaseSource, OBRootPath,
 * ImportDetails and JobTypesToImport. It then calls InitImport, which opens both connections and
 * loads the first plug-in that accepts the source. After that, ImportCheck recognises the source
 * by a GUID stored inside it, looks up its history in ImportDetails and asks the user what to do.
 * StartImport then runs the plug-in's fetch steps in a fixed order. The dialog choices narrow or
 * null jobTypesToImport, a per-job-type status list is cached in jobTypesFromSourceDb, and a
 * cancel flag travels from the progress form to the plug-in on each progress event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Tools;


namespace MELTAZA.ELNOREN.Data
    {
    /// <summary>
    /// UpdateManager is used for importing data from earlier versions of OB.
    /// </summary>
    public class UpdateManager : ObObject, IDBUpdateManager, IDisposable
        {
        #region DBUpdateStatus enum
        /// <summary>
        /// Values are stored as their names ("never", "ask") in the string columns ImportStatus and
        /// ImportJobType; the shown checks only ever compare against the string "never".
        /// </summary>
        enum ImportStatus
            {
            never = 0,
            ask
            }
        #endregion

        #region private variables

        /// <summary>
        /// Cached per-job-type status of the source database; rebuilt by JobTypeCheck, filled
        /// lazily by the JobTypesFromSourceDb property, and flagged done in memory by
        /// UpdateImportStatus.
        /// </summary>
        List<JobTypeImportStatus> jobTypesFromSourceDb;
        string pluginPath;              // PlugIn Path
        string obRootPath;              // The OB root path.
        bool disposed;                  // to detect redundant calls of Dispose
        /// <summary>
        /// Replaced by JobTypeCheck during ImportCheck and set to null when the user cancels, picks
        /// "ask" or picks "never"; StartImport hands it to the plug-in and iterates it, so it must
        /// be non-null there.
        /// </summary>
        ArrayList jobTypesToImport;     // Selection of JobTypes to import (from DB Update)
        DBConnectionParameter connectionParameter;  //   connection parameters
        /// <summary>
        /// Exists only while an import runs with showProgress set; set to null when the user
        /// cancels through it.
        /// </summary>
        ImportProgress impProgFrm;
        /// <summary>
        /// Set by InitImport; StartImport, JobTypes and JobTypesPresentInSourceDb all do nothing
        /// useful while it is null.
        /// </summary>
        IDBUpdate dbUpdate;
        IOBDataAdapter obdaSource;        // the old database
        IOBDataAdapter obdaTarget;        // the recent database
        OBTranslation translation;      // The translation service
        bool showProgress;              // input bool to show a progress form
        bool dbConnectionsOk;           // indicates that DB connections can be made
        /// <summary>
        /// Cleared at the start of StartImport, set by the progress form's cancel event and copied
        /// onto the plug-in each time it reports progress.
        /// </summary>
        bool cancelImport;              // indicates that a DB import schall be stopped
        /// <summary>
        /// Tried one after another by OpenSourceConnection until the source file opens; cleared in
        /// Dispose.
        /// </summary>
        List<string> pwdList;           // List with passwords of databases we can import
        /// <summary>
        /// File names searched for in the plug-in folder; their order is the order in which
        /// LoadUpdateDll offers the plug-ins the source database.
        /// </summary>
        List<string> updateDllsNameList; // List of names of update dlls we know
        /// <summary>
        /// Expected to hold the tables ImportDatabases (DBGuid, DBName, ImportDate, ImportDbID,
        /// optional ImportStatus) and ImportJobTypes (JobType, ImportStatus, ImportDbID,
        /// ImportJobType), linked by the relation "ImportDatabases.ImportJobTypes".
        /// </summary>
        DataSet importDetails;          // Detailed information about all imports done before
        /// <summary>
        /// Stays -1 unless the caller sets it; it is handed to the plug-in unchanged in
        /// InitUpdateDll.
        /// </summary>
        int homeCompanyID;              // the ID of the home company. We need it for some imports

        string dataBaseSource;    // Source database for the import

        /// <summary>
        /// Set by ImportCheck once the source GUID is known; FindJobType stamps new status entries
        /// with it, and JobTypeCheck then overwrites their GUID with the one it was given.
        /// </summary>
        string dbGuid;
        /// <summary>
        /// These four values are overwritten from connectionParameter each time
        /// OpenTargetConnection runs, so setting the matching properties beforehand has no effect
        /// on the target connection.
        /// </summary>
        string serverName;              //   server name
        string databaseName;            //   database name
        string serverUserName;          //   server user name
		string serverUserPassword;      //   server user password

        /// <summary>
        /// Owner window for the import question dialog, the plug-in's ask-user form and the
        /// settings UI.
        /// </summary>
        Form parentForm;                // Parent form

        #endregion
        #region constructor / destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public UpdateManager()
            {
            // initial values
            homeCompanyID = -1;
            // String fields start empty rather than null, so reading them before any setter is
            // called gives empty text.
            dbGuid = String.Empty;
			pluginPath = String.Empty;
			serverUserName = String.Empty;
			serverUserPassword = String.Empty;
			obRootPath = String.Empty;

            // Both lists must exist before InitImport, because plug-in discovery and source
            // opening iterate them.
            FillUpdateDllsNameList();

            FillPwdList();
            }
        #endregion

        #region properties
        // gibt guid der originaldatenbank
        public string DBGuid
            { get { return dbGuid; } }
        
        /// <summary>
        /// On first read this builds the list through JobTypesPresentInSourceDb, which is empty
        /// until a plug-in is loaded. The returned wrapper shows the list that was current at that
        /// time. A later JobTypeCheck assigns a new list to the field, and an earlier wrapper does
        /// not reflect it.
        /// </summary>
        public ReadOnlyCollection<JobTypeImportStatus> JobTypesFromSourceDb
            { get
                {   ReadOnlyCollection<JobTypeImportStatus> readOnlyList = null;
            
                    // JobTypesPresentInSourceDb never returns null, so the null check after it
                    // always passes and a collection is always returned.
                    if (jobTypesFromSourceDb == null)
                        {   jobTypesFromSourceDb = JobTypesPresentInSourceDb();

                            if (jobTypesFromSourceDb != null)
                                readOnlyList = new ReadOnlyCollection<JobTypeImportStatus>(jobTypesFromSourceDb);
                        }
                    else
                        if (jobTypesFromSourceDb != null)
                            readOnlyList = new ReadOnlyCollection<JobTypeImportStatus>(jobTypesFromSourceDb);

                    return readOnlyList;
                }
            }
        
        /// <summary>
        /// Path to the DataStation plugin (used for DataStation only),
        /// path to ObRoot is stored here
        /// </summary>
        public string OBRootPath
            {
            // FindUpdateDlls uses this as the base of the plug-in folder search, so it must hold a
            // valid path before InitImport; an empty string makes DirectoryInfo throw.
            get { return this.obRootPath; }
            set { this.obRootPath = value; }
            }

        /// <summary>
        /// Path to the DataStation plugin (used for DataStation only)
        /// </summary>
        [Obsolete("PlugInPath propety is now obsolete. OBRootPath is used instead.")]
        public string PlugInPath
            {
            get { return this.pluginPath; }
            set { this.pluginPath = value; }
            }

        /// <summary>
        /// ConnectionParameter
        /// </summary>
        public DBConnectionParameter ConnectionParameter
            {
            // OpenTargetConnection reads server, database, user, password and database system from
            // this object, so it must be set before InitImport.
            get { return this.connectionParameter; }
            set { this.connectionParameter = value; }
            }
        /// <summary>
        /// Translation
        /// </summary>
        public OBTranslation Translation
            {
            // May stay null; GetTrans and the translation handlers then fall back to the built-in
            // default texts.
            get { return translation; }
            set { translation = value; }
            }

        /// <summary>
        /// ShowProgress
        /// </summary>
        public bool ShowProgress
            {
            // Read only when StartImport creates the progress form, so it must be set before
            // StartImport.
            get { return showProgress; }
            set { showProgress = value; }
            }

        /// <summary>
        /// JobTypesToImport
        /// </summary>
        public ArrayList JobTypesToImport
            {
            // UpdateRequired compares the stored history against this list, while ImportCheck
            // replaces it with the job types actually left to import.
            get { return jobTypesToImport; }
            set { jobTypesToImport = value; }
            }

        /// <summary>
        /// Details about all imports done to the current datronic database
        /// </summary>
        public DataSet ImportDetails
            {
            // Owned by the caller; this class adds rows and changes statuses in it directly and
            // never saves it.
            get { return this.importDetails; }
            set { this.importDetails = value; }
            }

        /// <summary>
        /// HomeCompanyID
        /// </summary>
        public int HomeCompanyID
            {
            get { return this.homeCompanyID; }
            set { this.homeCompanyID = value; }
            }

        /// <summary>
        /// ServerUserName
        /// </summary>
        public string ServerUserName
            {
            get { return this.serverUserName; }
            set { this.serverUserName = value; }
            }

        /// <summary>
        /// ServerUserPassword
        /// </summary>
        public string ServerUserPassword
            {
            get { return this.serverUserPassword; }
            set { this.serverUserPassword = value; }
            }

        /// <summary>
        /// ServerName
        /// </summary>
        public string ServerName
            {
            get { return this.serverName; }
            set { this.serverName = value; }
            }

        /// <summary>
        /// DataBaseSource
        /// Backup database from earlier versions of OB for import.
        /// </summary>
        public string DataBaseSource
            {
            // Full path of the old database file; OpenUI overwrites it with a fixed default path
            // before showing the UI.
            get { return this.dataBaseSource; }
            set { this.dataBaseSource = value; }
            }

        /// <summary>
        /// DataBaseName
        /// Database to update, typically dmusergen.mdb.
        /// </summary>
        public string DataBaseName
            {
            get { return this.databaseName; }
            set { this.databaseName = value; }
            }

        /// <summary>
        /// ParentForm
        /// </summary>
        public Form ParentForm
            {
            get { return this.parentForm; }
            set { this.parentForm = value; }
            }

        #endregion
        #region event handling
        /// <summary>
        /// Handlers are raised when the plug-in raises its own EnsureCompatible event, relayed
        /// through dbUpdate_EnsureCompatible.
        /// </summary>
        OnEnsureCompatible ensureCompatible;
        /// <summary>
        /// Occurs when the database is not up - to date
        /// </summary>
        public event OnEnsureCompatible EnsureCompatible
            {
            add { this.ensureCompatible += value; }
            remove { this.ensureCompatible -= value; }
            }

        /// <summary>
        /// The delegate as it stands is attached to the plug-in in InitUpdateDll, so handlers added
        /// after StartImport begins do not reach the plug-in.
        /// </summary>
        OnGetEditorPath getEditorPath;
        /// <summary>
        /// GetEditorPath
        /// </summary>
        public event OnGetEditorPath GetEditorPath
            {
            add { this.getEditorPath += value;}
            remove { this.getEditorPath -= value;}
            }

        /// <summary>
        /// Raised for each plug-in progress report and once more with CurrentAction "Finished" when
        /// an import completes without cancel.
        /// </summary>
        OnImportProgress importProgress;
        /// <summary>
        /// ImportProgress
        /// </summary>
        public event OnImportProgress ImportProgress
            {
            add { this.importProgress += value; }
            remove { this.importProgress -= value; }
            }
        #endregion

        #region public methods

        /// <summary>
        /// Check if import of any job types is possible.
        /// </summary>
        /// <returns>true if import of any job types is possible</returns>
        public bool ImportCheck()
            {
            // This method needs InitImport to have succeeded, because reading the GUID uses the
            // source adapter. A GUID already in ImportDetails routes to ImportUsedDatabase;
            // otherwise ImportNewDatabase runs. Either path may show the question dialog and
            // change jobTypesToImport.
            bool success = false;
            string sourceDbGuid = SourceDataBaseGuid();

            // An empty GUID means the import table could not be read or created, and no dialog is
            // shown.
            if (sourceDbGuid.Length > 0)
                {   DataRowView drvDataBase = CheckDBUpdateConfig(sourceDbGuid);

                    if (drvDataBase != null)
                        ImportUsedDatabase(drvDataBase, sourceDbGuid);
                    else
                        ImportNewDatabase(sourceDbGuid);

                    dbGuid = sourceDbGuid;

                    // True only when the user chose "update now", because cancel, "ask" and
                    // "never" all set the list to null.
                    if (jobTypesToImport != null && jobTypesToImport.Count > 0)
                        success = true;
                }

            return success;
        }

        /// <summary>
        /// Acquire necessary DB connection and load update dll. Use this function to save time for it will check
        /// if import is needed. If so, it will return true, otherwise false.<para/>
        /// Use UpdateRequired() to find out if db update is required.<para/>
        /// Use StartImport() to start the update process. <para/>
        /// </summary>
        /// <returns>returns true if db connections are done, else false</returns>
        public bool InitImport()
            {   dbConnectionsOk = false;

                if (UpdateRequired())
                    {   if (OpenTargetConnection())
                            {   if (OpenSourceConnection())
                                    {   dbUpdate = LoadUpdateDll();

                                        if (dbUpdate != null)
                                            {   dbUpdate.AskUser += new OnAskUser(dbUpdate_AskUser);
                                                dbConnectionsOk = true;
                                            }
                                        else
                                            OBFileUtilities.WriteSDTSLog("Failed to load update dlls");
                                        }
                                    else
                                        OBFileUtilities.WriteSDTSLog("OpenSourceConnection failed");
                                }
                            else
                                OBFileUtilities.WriteSDTSLog("OpenTargetConnection failed");
                    }
                else
                    OBFileUtilities.WriteSDTSLog("No UpdateRequired");

                return dbConnectionsOk;
            }

        /// <summary>
        /// Check if table with old importDetails table exist.
        /// New DB update files save the originalDbGuid to importDetails table, while old versions not.
        /// In this case create new Guid and store it in the old table.
        /// </summary>
        /// <returns></returns>
        string SourceDataBaseGuid()
            {
            // created in the DBUpdate plugin for future database updates
            // the Guid in this table identifies the donator database and store the importstatus of all ob objects
            string guid = String.Empty;
            DataTable importTable = null;

            // The GUID is kept inside the source file itself, so the same file is recognised by
            // content even if it is renamed or moved.
            if (obdaSource.FindTable("obdsimport"))
                {   importTable = obdaSource.QueryDT("select * from obdsimport", true);

                    if (importTable != null)
                        {   if (importTable.Rows.Count > 0)
                                guid = (string)importTable.Rows[0]["importguid"];
                            else
                                {   Guid myGuid = Guid.NewGuid();
                                    guid = myGuid.ToString();

                                    // When the table exists but is empty, a fresh GUID is
                                    // generated and written into the source database so later runs
                                    // find the same value.
                                    obdaSource.ExecuteNonQuery("insert into obdsimport (importguid) values ('" + guid + "')");
                                    }
                            }
                    }
            else
                if (obdaSource.ExecuteNonQuery("create table obdsimport (importguid Text(50))") >= 0)
                {   guid = Guid.NewGuid().ToString();
                    obdaSource.ExecuteNonQuery("insert into obdsimport (importguid) values ('" + guid + "')");
                    }

            return guid;
            }

        string GetTrans(int id, string defVal)
            {
            // Falls back to the given default text when no translation service is set, for example
            // GetTrans(18013, "Yes") returns "Yes".
            string returnValue = defVal;

            if (translation != null)
                returnValue = translation.GetTranslation(id, defVal);

            return returnValue;
            }

        /// <summary>
        /// Get all available job types in import database
        /// </summary>
        /// <returns></returns>
        public ArrayList JobTypes()
            {   ArrayList jobTypes = null;

                // Returns the plug-in's list only after a successful InitImport and when the
                // source opens; the source connection is left open here.
                if (dbConnectionsOk == true && dbUpdate != null)
                if (obdaSource.Open())
                    {   jobTypes = dbUpdate.JobTypesAvailable;
                        }

            return jobTypes;
            }

        /// <summary>
        /// Start import of job types.
        /// </summary>
        /// <returns>returns true if succeeded, else false</returns>
        /// <remarks>Startet den eigentlichen Importprozess</remarks>
        public bool StartImport()
            {
            // Requires a successful InitImport and a non-null jobTypesToImport, because
            // DataBaseContainsJobTypes iterates that list.
            bool result = false;

            if (dbConnectionsOk == true && dbUpdate != null)
                if (obdaSource.Open())
                    if (DataBaseContainsJobTypes(dbUpdate) == true)
                        {
                        if (obdaTarget.Open())
                            {   this.cancelImport = false;
                                // The progress form is created before the plug-in is wired up, so
                                // the first progress event raised by the fetch calls can show it.
                                InitImportProgressForm();

                                InitUpdateDll(dbUpdate);

                                // Companies, groups, patients and addresses are fetched before
                                // jobs, job data and orders. All seven calls are always made; the
                                // plug-in sees a cancel only through the CancelImport value set on
                                // each progress event.
                                dbUpdate.GetCompanyDetails();
                                dbUpdate.GetGroupDetails();
                                dbUpdate.GetPatientDetails();
                                dbUpdate.GetAddressDetails();
                                dbUpdate.GetJobs();
                                dbUpdate.GetJobData();
                                dbUpdate.GetOrders();
                                
                                obdaTarget.Close();

                                // Only an uncancelled run marks job types done in the cached list
                                // and raises the final "Finished" progress event; a cancelled run
                                // returns false.
                                if (!this.cancelImport)
                                    {   UpdateImportStatus(dbUpdate.JobTypesToImport);
                                        ProgressFinished();
                                        result = true;
                                    }
                                }
                        // The source is closed only on the path where it was opened and contained
                        // requested job types.
                        obdaSource.Close();
                        }

            return result;
            }

        /// <summary>
        /// Open general UI
        /// </summary>
        public void OpenUI()
            {   
                // The source path is always reset to a fixed file below the Program Files folder
                // before the UI sees this manager.
                DataBaseSource = DmjobsPath();

                DBUpdateManUI ui = new DBUpdateManUI();

                // The UI pulls its texts through this class, so a translation service set on the
                // manager also translates the UI.
                ui.GetTranslation += new EventHandler<GetTranslationEventArgs>(ui_GetTranslation);
                ui.TranslatUI();
                ui.ConnectionParameter = connectionParameter;
                ui.UpdateManager = this;
                ui.ShowDialog(parentForm);
                ui.Dispose();
                }
        #endregion
        #region private methods

		private void FillUpdateDllsNameList()
            {	this.updateDllsNameList = new List<String>();

                // Plug-ins are offered the source in this order, and LoadUpdateDll keeps the first
                // one whose CheckImportAbility accepts it.
                updateDllsNameList.Add("DBUpdateV3.dll"); 
                updateDllsNameList.Add("DBUpdateV4.dll");
                updateDllsNameList.Add("DBUpdateUL.dll");
                }

        private void FillPwdList()
            {
            // Each entry is passed in turn as the database password by OpenSourceConnection until
            // one opens the source file.
            pwdList = new List<string>();
            pwdList.Add("<source-db-password-1>");
            pwdList.Add("<source-db-password-2>");
            }

        private bool IsSourceDB(DataRowView tableRow, string sourceDB)
            {   bool isSourceDb = false;
            
                // The stored DBName is compared with the full source path, so a database row
                // matches only the path it was registered under.
                string dbName = DBUtilities.ConvertToString(tableRow["DBName"]);

                if (ObObject.StrEq(dbName, sourceDB))
                    isSourceDb = true;

                return isSourceDb;
                }

        /// <summary>
        /// Returnes false if import of the containing joibtypes is forbidden
        /// </summary>
        /// <param name="tableRow"></param>
        /// <param name="sourceDB"></param>
        /// <returns></returns>
        private bool ImportAllowed(DataRowView tableRow, string sourceDB)
            {
            bool importAllowed = true;

            // Rows without an ImportStatus column, or rows belonging to another database, always
            // allow import; only a matching row marked "never" blocks it.
            if (tableRow.Row.Table.Columns.Contains("ImportStatus") && IsSourceDB(tableRow, sourceDB))
                {
                string status = DBUtilities.ConvertToString(tableRow["ImportStatus"]);
                if (ObObject.StrEq(status, "never"))
                    importAllowed = false;
                }

            return importAllowed;
            }

        // checks whether the source database has job types left to import
        bool UpdateRequired()
            {
            // Defaults to true when no import history exists, which covers a first-ever import.
            bool updateRequired = true;

            if (importDetails != null && importDetails.Tables.Contains("ImportDatabases"))
                {   DataView dvDatabases = new DataView(importDetails.Tables["ImportDatabases"]);

                    foreach (DataRowView drvDataBase in dvDatabases)
                        if (IsSourceDB(drvDataBase, DataBaseSource) && ImportAllowed(drvDataBase, DataBaseSource))
                            {   DataRowView[] drvsJobTypes = GetImportedJobTypes(drvDataBase);
                                // Each matching row overwrites the result, so with several rows
                                // for the same path the last one decides. This call also requires
                                // JobTypesToImport to be non-null.
                                updateRequired = VerifyJobsToImport(drvsJobTypes, JobTypesToImport);
                                }
                    }

            return updateRequired;
            }

        bool VerifyJobsToImport(DataRowView[] drvs, ArrayList jobTypesToImport)
            {
            // No recorded job types plus a non-empty request means import. A recorded job type
            // with ImportStatus false that matches a request also means import. For history {A:
            // true, B: false}, request {B} gives true, while {A} or {C} gives false, and an empty
            // request always gives false.
            bool importNeeded = false;

            if (drvs == null && jobTypesToImport.Count > 0)
                return true;

            if (drvs != null && drvs.Length == 0 && jobTypesToImport.Count > 0)
                return true;

            if (drvs != null && drvs.Length > 0 && jobTypesToImport.Count > 0)
                foreach (DataRowView drv in drvs)
                    if (!DBUtilities.ConvertToBool(drv["ImportStatus"]))
                        foreach (string jobType in jobTypesToImport)
                            {   string importedJobType = DBUtilities.ConvertToString(drv["JobType"]);
                                if (ObObject.StrEq(importedJobType, jobType))
                                    return true;
                                }

            return importNeeded;
            }

        static void AddJobTypeStatusRow(DataView dv, string jobType, bool status, int importDbID, ImportStatus impStat)
            {
            // The row goes into the view's underlying table with ImportDbID set, which is what
            // makes it appear in the child view for that database.
            DataRow dr = dv.Table.NewRow();
            dr["JobType"] = jobType;
            dr["ImportStatus"] = status;
            dr["ImportDbID"] = importDbID;
            dr["ImportJobType"] = impStat.ToString();

            dv.Table.Rows.Add(dr);
            }

        void ImportNewDatabase(string guid)
            {
            // The source is registered in ImportDatabases first, so the following lookup by GUID
            // can find the new row.
            SetSourceDbGuid(guid);

            DataRowView drvDataBase = CheckDBUpdateConfig(guid);
            if (CheckImportStatus(drvDataBase))
                {   jobTypesToImport = JobTypeCheck(drvDataBase, guid);
                    // An empty result is turned into null, so callers only need to test for null
                    // to see that nothing is left to import.
                    if (jobTypesToImport != null)
                        if (jobTypesToImport.Count > 0)
                            ShowDialog(parentForm, DateTime.MinValue, drvDataBase);
                        else
                            {   jobTypesToImport.Clear();
                                jobTypesToImport = null;
                                }
                    }
            }

        // adds the source database to the import details
        bool SetSourceDbGuid(string guid)
            {
            // Always returns true, and does nothing when ImportDetails or its ImportDatabases
            // table is missing.
            bool success = true;

            if (importDetails != null && importDetails.Tables.Contains("ImportDatabases"))
                {   DataTable dtDatabases = importDetails.Tables["ImportDatabases"];
                    DataRow dr = dtDatabases.NewRow();
                    dr["DBGuid"] = guid;
                    dr["DBName"] = dataBaseSource;
                    dr["ImportDate"] = DateTime.Now;
                    dtDatabases.Rows.Add(dr);
                    // AcceptChanges commits the new row as unchanged, so a later adapter update
                    // that looks at RowState would not treat it as an insert.
                    dtDatabases.AcceptChanges();
                    }

            return success;
            }

        void ImportUsedDatabase(DataRowView drv, string guid)
            {
            // A database row marked "never" nulls the list without showing any dialog.
            if (CheckImportStatus(drv))
                {
                jobTypesToImport = JobTypeCheck(drv, guid);
                if (jobTypesToImport != null)
                    if (jobTypesToImport.Count > 0)
                        {
                        // ImportDate must hold a DateTime value, because a DBNull here would fail
                        // the cast.
                        DateTime dateLastImport = (DateTime)drv["ImportDate"];
                        ShowDialog(parentForm, dateLastImport, drv);
                        }
                    else
                        {   jobTypesToImport.Clear();
                            jobTypesToImport = null;
                            }
                    }
            else
                jobTypesToImport = null;  
            }

        DialogResult ShowDialog(Form parentForm, DateTime date, DataRowView drv)
            {
            DialogResult userChoice = DialogResult.Cancel;

            DialogFormImport dffm = new DialogFormImport();
            dffm.TextLabel = BuildMessage(date);
            // The three lines become the combo entries, and their positions 0 to 2 are what
            // StoreImportStatus switches on.
            dffm.TextComboBox = GetTrans(18009, "Update now") + Environment.NewLine
                + GetTrans(18010, "Ask at next start of DataStation") + Environment.NewLine
                + GetTrans(18011, "Never update this database");

            dffm.Text = GetTrans(18012, "Update Database") + " " + Path.GetFileNameWithoutExtension(dataBaseSource);
            dffm.StartPosition = FormStartPosition.CenterParent;

            dffm.OKButtonText = GetTrans(18013, "Yes");
            dffm.CancelButtonText = GetTrans(18014, "Cancel");
            dffm.ShowInTaskbar = false;

            // Cancel nulls the list, so ImportCheck reports false and nothing is recorded in the
            // history.
            if (dffm.ShowDialog(parentForm) == DialogResult.Cancel)
                jobTypesToImport = null;
            else
                {   Application.DoEvents();
                    StoreImportStatus(dffm.SelectedIndex, drv);
                    }

            // The value returned is the initial Cancel; callers learn the user's choice only from
            // jobTypesToImport.
            dffm.Dispose();

            return userChoice;
            }

        void StoreImportStatus(int selectedIndex, DataRowView drv)
            {
            if (drv != null && drv.Row.Table.Columns.Contains("ImportStatus"))
                switch (selectedIndex)
                    {case 0:    // jetzt aktualisieren
                            break;
                        case 1:     // nachfragen
                            // Job types are recorded with ImportJobType "ask"; because only
                            // "never" blocks IsImportRequired, they are offered again next time.
                            drv["ImportStatus"] = ImportStatus.ask.ToString();
                            // The job types are recorded before the list is nulled, because
                            // SetJobTypeImportStatus iterates jobTypesToImport.
                            SetJobTypeImportStatus(drv, ImportStatus.ask);
                            jobTypesToImport = null;
                            break;
                        case 2:     // niemals updaten
                            // The database row gets "ask" while its job types get "never", so
                            // CheckImportStatus still passes for this database but
                            // IsImportRequired skips those job types later.
                            drv["ImportStatus"] = ImportStatus.ask.ToString();
                            SetJobTypeImportStatus(drv, ImportStatus.never);
                            jobTypesToImport = null;
                            break;
                        }
            }

        void SetJobTypeImportStatus(DataRowView drv, ImportStatus status)
            {
            // Without this relation in the DataSet nothing is recorded at all.
            if (drv.Row.Table.DataSet.Relations.Contains("ImportDatabases.ImportJobTypes"))
                {   DataView childView = drv.CreateChildView("ImportDatabases.ImportJobTypes");
                    // Every new job type row is linked to the database row through this
                    // ImportDbID.
                    int importDbId = DBUtilities.ConvertToInt(drv["ImportDbID"]);

                    if (childView.Count > 0)
                        {   childView.Sort = "JobType";

                            foreach (string jobType in jobTypesToImport)
                                {   int idx = childView.Find(jobType);

                                    // Job types not yet in the history get a new row with
                                    // ImportStatus false and the chosen status.
                                    if (idx < 0)
                                        AddJobTypeStatusRow(childView, jobType, false, importDbId, status);
                                    else
                                        {   childView[idx]["ImportStatus"] = false;
                                            childView[idx]["ImportJobType"] = status.ToString();
                                            }
                                    }
                            }
                    else  // every jobtype goes in
                        foreach (string jobType in jobTypesToImport)
                            AddJobTypeStatusRow(childView, jobType, false, importDbId, status);
                    }
            }
        // Computes list with jobtypes wich must be imported
        List<JobTypeImportStatus> JobTypesPresentInSourceDb()
            {   
            // This local list hides the field of the same name; the method always returns a list,
            // which stays empty when no plug-in is loaded.
            List<JobTypeImportStatus> jobTypesFromSourceDb = new List<JobTypeImportStatus> ();

                if (dbUpdate != null)
                    {ArrayList jobTypesInSource = dbUpdate.JobTypesAvailable;
                    // FindJobType fills the list and sets ImportAllowed on the entries that were
                    // requested.
                    FindJobType(jobTypesInSource, jobTypesFromSourceDb);
                        }

            return jobTypesFromSourceDb;
            }

        private ArrayList JobTypeCheck(DataRowView drv, string guid)
            {
            ArrayList sourceJobTypes = null;

            // The cache is rebuilt on every call, so status from an earlier check is discarded.
            jobTypesFromSourceDb = JobTypesPresentInSourceDb();

            if (jobTypesFromSourceDb != null)
                {
                // Then history values are merged in. For example, source {A, B, C} with request
                // {A, B} and history {A imported} leaves only B in the result.
                jobTypesFromSourceDb = JobTypesLeftToImport(drv, jobTypesFromSourceDb);

                foreach (JobTypeImportStatus jobStatus in jobTypesFromSourceDb)
                    {   jobStatus.DataBaseGUID = guid;

                        if (IsImportRequired(jobStatus))
                            {   if (sourceJobTypes == null)
                                    sourceJobTypes = new ArrayList();

                                sourceJobTypes.Add(jobStatus.JobType);
                                }
                        }
                    }
            // Returns null rather than an empty list when no job type qualifies.
            return sourceJobTypes;
            }

        bool IsImportRequired(JobTypeImportStatus status)
            {
            bool importRequired = false;

            // A job type qualifies only if it is not yet imported, it was requested, and it is not
            // marked "never".
            if (status.ImportStatus == false && status.ImportAllowed == true &&
                (ObObject.StrEq(status.ImportJobType, "never") == false))
                importRequired = true;

            return importRequired;
            }

        /// <summary>
        /// Of jobTypesFromSourceDb some jobTypes were already imported before. Add the two ImportStatus values from datatable.
        /// </summary>
        /// <param name="tableRow"></param>
        /// <param name="foundJobTypes">From imported database, before UpdateImportStatus is called.</param>
        /// <returns></returns>
        List<JobTypeImportStatus> JobTypesLeftToImport(DataRowView tableRow, List<JobTypeImportStatus> foundJobTypes)
            {
            DataRowView[] drvsJobTypes = GetImportedJobTypes(tableRow);

            if (drvsJobTypes != null && drvsJobTypes.Length > 0)
                {
					string jobType;
					bool importStatus;
					foreach (JobTypeImportStatus job in foundJobTypes)
						{foreach (DataRowView drv in drvsJobTypes)
							{jobType = (string)drv["JobType"];
 							// Matches ignore case. If the history holds the same job type twice,
 							// the last row's values win, and ImportStatus must not be DBNull for
 							// the cast.
 							if (String.Compare(jobType, job.JobType, StringComparison.OrdinalIgnoreCase) == 0)
								{importStatus = (bool)drv["ImportStatus"];
								job.ImportStatus = importStatus; 
                                job.ImportJobType = drv["ImportJobType"].ToString();
                                }
                            }
                        }	
                }

            // The same list comes back with its entries changed in place.
            return foundJobTypes;
            }

        DataRowView[] GetImportedJobTypes(DataRowView drvDataBase)
            {
            DataRowView[] drvsJobTypes = null;

            if (drvDataBase == null)
                return drvsJobTypes;

            // Once a database row is given, ImportDetails and its ImportJobTypes table must exist,
            // and ImportDbID must hold an int.
            int importDbID = (int)drvDataBase["ImportDbID"];
            DataTable importjobTypes = importDetails.Tables["ImportJobTypes"];

            DataView dvJobTypes = new DataView(importjobTypes);
            dvJobTypes.Sort = "ImportDbID";
            object[] key = {(object)importDbID};
            // FindRows returns all job type rows of this database, and an empty array when none
            // exist.
            drvsJobTypes = dvJobTypes.FindRows(key);

            return drvsJobTypes;
            }

        void FindJobType(ArrayList jobTypesInSource, List<JobTypeImportStatus> jobTypesFromSourceDb)
            {
            // With no requested list, nothing is added, so JobTypeCheck ends up returning null.
            if (jobTypesToImport != null)
                {
                JobTypeImportStatus tmp;
                foreach (string jobType in jobTypesInSource)
                    {   
                    // One entry is made per job type the plug-in reports, starting as not
                    // imported.
                    tmp = new JobTypeImportStatus(jobType, false, DBGuid);
                    jobTypesFromSourceDb.Add(tmp);
                    }

                foreach (JobTypeImportStatus sourceJobTp in jobTypesFromSourceDb)
                    {
                    foreach (string tiJobTp in jobTypesToImport)
                        {
                        // Matches ignore case; only matching entries get ImportAllowed set here,
                        // and the inner loop stops at the first match.
                        if (String.Compare(sourceJobTp.JobType, tiJobTp, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                            sourceJobTp.ImportAllowed = true;
                            break;
                            }
                        }
                    }
                }
            }

        // marks the imported job types as done
        void UpdateImportStatus(ArrayList jobTypesToImport)
            {
            // Only the cached list is changed; ImportDetails rows are not touched by this method.
            if (jobTypesFromSourceDb != null && jobTypesToImport != null)
                foreach (string jobType in jobTypesToImport)
                    foreach (JobTypeImportStatus jobStatus in jobTypesFromSourceDb)
                        if (ObObject.StrEq(jobType, jobStatus.JobType))
                            {   jobStatus.ImportStatus = true;
                                break;
                                }
            }

        ArrayList FindUpdateDlls()
            {
            ArrayList fileList = new ArrayList();
            // obRootPath is the base of the search; DirectoryInfo turns it into an absolute path.
            DirectoryInfo myFolder = new DirectoryInfo(obRootPath);   // obRootPath

            // DataBaseUpdate Plugins folder
            string pluginFolder = Path.Combine(myFolder.FullName, @"DataStation\Plugins\DataBaseUpdate");

            if (Directory.Exists(pluginFolder) == true)
                {   string[] files;

                    // find all existing update files and no other files
					foreach (string dllName in updateDllsNameList)
                        {   files = Directory.GetFiles(pluginFolder, dllName, SearchOption.AllDirectories);
                            if (files != null && files.Length > 0)
							    // find only the latest (newest) dll
								fileList.Add(GetLatestDll(files));
                            }
                    }

            // The result holds at most one path per known name, in list order, and is empty if the
            // folder is missing.
            return fileList;
            }
		
		static string GetLatestDll(string[] list)
			{string latestDll = list[0];
            DateTime latestTime = File.GetCreationTime(latestDll);
			DateTime tmp;
			foreach (string dll in list)
				{tmp = File.GetCreationTime(dll);
				if (tmp > latestTime && NoObjFolder(dll))
					{latestTime = tmp;
					latestDll = dll;
                }
            }
            return latestDll;
            }
        /// <summary>
        /// Returns false if dll is located in an "obj" folder<para />
        /// Reason is that this folder is used excesively by developers and old versions 
        /// of some dll should never be used anymore
        /// </summary>
        /// <param name="dll"></param>
        /// <returns></returns>
        static bool NoObjFolder(string dll)
            {   bool accept = true;
                
                // The test is a case-sensitive substring match on "\obj\"; empty or null paths are
                // accepted.
                if (dll != null && dll.Length > 0)
                    if (dll.Contains(@"\obj\") )
                        accept = false;

                return accept;
                }
        bool DataBaseContainsJobTypes(IDBUpdate dbUpdate)
            {
            bool containJobTypes = false;

            // The requested list must be non-null here, because the loop below iterates it.
            ArrayList jobTypes = dbUpdate.JobTypesAvailable;

            // The break leaves only the inner loop, but once a match is found the result stays
            // true.
            foreach (string tiJobTypes in jobTypesToImport)
                {   foreach (string jobType in jobTypes)
                        {
                        if (String.Compare(tiJobTypes, jobType, StringComparison.OrdinalIgnoreCase) == 0)
                            {   containJobTypes = true;
                                break;
                                }
                                }
                        }
            return containJobTypes;
            }
        

        #endregion
        #region event implementing

        void dbUpdate_EnsureCompatible(object sender, EnsureCompatibleEventArgs e)
            {
            // Relays the plug-in's compatibility request to whoever subscribed on this manager.
            if (ensureCompatible != null)
                ensureCompatible(sender, e);
            }

        // called if user has to put in missing things
        void dbUpdate_AskUser(object sender, object patientDetails, object frm)
            {   Form askUserForm;
                // Only the plug-in whose MyName is DBUpdateUL gets its form shown; frm must be a
                // Form. The form is shown modally and then hidden, not disposed.
                IDBUpdate dbUpdate = sender as IDBUpdate;

                if (dbUpdate != null)
                    if (String.Compare(dbUpdate.MyName, "DBUpdateUL", StringComparison.OrdinalIgnoreCase) == 0)
                        {   askUserForm = (Form)frm;
                            askUserForm.ShowDialog(parentForm);
                            askUserForm.Hide();
                            }
            }

        void dbUpdate_GetTranslation(object sender, int id, ref string txt)
            {
            // The default text in txt is replaced only when a translation service exists.
            if (translation != null)
                txt = translation.GetTranslation(id, txt);
            }

        void RaiseProgressEvent(object sender, ImportProgressEventArgs args)
        {			
			// Progress reports are the channel that carries the cancel flag into the plug-in, so a
			// cancel takes effect only at the plug-in's next report.
			IDBUpdate dbUpdate = sender as IDBUpdate;
			if (dbUpdate != null)
				dbUpdate.CancelImport = cancelImport;

            if (importProgress != null)
                importProgress(sender, args);

			if (impProgFrm != null)
                {   if (!impProgFrm.Visible)
                    {   impProgFrm.Show();
                        impProgFrm.Refresh();
                        }
                    impProgFrm.MaxValue = args.MaxValue;
                    impProgFrm.CurrentValue = args.Counter;
                    // Gives text such as "Jobs: 3 of 10", with numbers formatted in the invariant
                    // culture.
                    impProgFrm.ImportInfo = args.CurrentAction + ": " +
                        args.Counter.ToString(CultureInfo.InvariantCulture) + " of " +
                        args.MaxValue.ToString(CultureInfo.InvariantCulture);
                    }
                }
        #endregion
        #region UI-Events

        void ui_GetTranslation(object sender, GetTranslationEventArgs e)
        {
            // Passes the UI's current text as the default, so an untranslated ID keeps the UI's
            // own wording.
            e.TransText = GetTrans(e.TextID, e.TransText);
        }
        #endregion
        
        #region IDisposable Members
        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// To detect redundant calls
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Adapters are closed but not disposed, and the progress form is disposed but its
            // field is not cleared.
            if (!disposed)
            {
                if (disposing)
                {
                    // dispose managed resources without the finailzing interface
                    if (obdaSource != null)
                        obdaSource.Close();

                    if (obdaTarget != null)
                        obdaTarget.Close();

                    if (this.impProgFrm != null)
                        this.impProgFrm.Dispose();

                    if (this.pwdList != null)
                        this.pwdList.Clear();
                }
            }
            // The flag is set on every call, so a second Dispose does nothing.
            disposed = true;
        }
        #endregion
        #region DBUpdate progress

        private void impProgFrm_CancelDBImport(object sender)
        {
            // The flag is set first; after the form is disposed and nulled, RaiseProgressEvent and
            // ProgressFinished skip it.
            this.cancelImport = true;

            this.impProgFrm.Dispose();
            this.impProgFrm = null;
        }

        void ProgressFinished()
        {
            // Counter and MaxValue of 0 with the action "Finished" tell outside subscribers that
            // the import has ended.
            ImportProgressEventArgs finished = new ImportProgressEventArgs();
            finished.CurrentAction = "Finished";
            finished.Counter = 0;
            finished.MaxValue = 0;

            RaiseProgressEvent(this, finished);

            // The form is updated once more by the event above and only then disposed.
            if (impProgFrm != null)
                impProgFrm.Dispose();
        }

        void InitImportProgressForm()
            {
            if (showProgress)
                {
                impProgFrm = new ImportProgress();
                // Kept hidden until the first progress report; its cancel button is wired to stop
                // the import.
                impProgFrm.Visible = false;
                impProgFrm.Translation = translation;
                impProgFrm.ImportStoppable = true;
                impProgFrm.CancelDBImport += new OnCancelDBImport(impProgFrm_CancelDBImport);
                impProgFrm.TopMost = true;  // always show on top of every form
                }
            }
        #endregion
        #region DBUpdate init and finish


        /// <summary>
        /// The target connection is Dmusergen.  Open the connection and the 
        /// connection to the file, that is the target of the import.
        /// </summary>
        bool OpenTargetConnection()
            {
            bool success = false;

            // The connection values are copied into fields, so the matching properties reflect the
            // last target connection.
            serverName = connectionParameter.ServerName;
            databaseName = connectionParameter.DatabaseName;
            serverUserName = connectionParameter.DatabaseUser;
            serverUserPassword = connectionParameter.DatabasePasswordPlain;

            // after some testing obda is sometimes an empty object without a path theirfore
            // do not reuse obda object but create a new one
            OBDA tmpObda = obdaTarget as OBDA;
            // A previous adapter is thrown away, and a new one is always created below.
            if (tmpObda != null)
                {tmpObda.Dispose();
                obdaTarget = null;
                }

            obdaTarget = new OBDA();
            // Uses the DbProvider provider when the database system says so; any other value falls
            // back to OleDb.
            if (connectionParameter.DatabaseSystem == (int) DbmsSys.DbProvider)
                obdaTarget.InitObDataAdapter(DbmsSys.DbProvider.ToString(), serverName, databaseName,
                    serverUserName, serverUserPassword);
            else
                obdaTarget.InitObDataAdapter(DbmsSys.OleDb.ToString(), serverName, databaseName,
                    serverUserName, serverUserPassword);

            // Opens once only as a test and closes again; StartImport reopens the connection.
            if (obdaTarget.Open())
                {   success = true;
                    obdaTarget.Close();
                    }

            return success;
            }

        // load update dll
        IDBUpdate LoadUpdateDll()
            {   IDBUpdate dbUpdate = null;
                // Candidate paths come in the order of the known-name list.
                ArrayList dbUpdateDlls = FindUpdateDlls();

                // The source must open, because each candidate tests itself against the open
                // source adapter, which stays open after this method.
                if (obdaSource.Open() == true)
                    foreach (string tmpSourceFile in dbUpdateDlls)
                        {   dbUpdate = null;

                            if (tmpSourceFile.Length > 0 && File.Exists(tmpSourceFile))
                                {   object obj = AppDomain.CurrentDomain.CreateInstanceFromAndUnwrap(tmpSourceFile, "MELTAZA.ELNOREN.Data.DBUpdate");
                                    if (obj != null)
                                        {
                                        IDBUpdate iDBUpdate = obj as IDBUpdate;
                                        if (iDBUpdate != null)
                                            {   iDBUpdate.DataAdapterSource = obdaSource;

                                                // The first plug-in that accepts the source wins,
                                                // and later files are not tried.
                                                if (iDBUpdate.CheckImportAbility() == true)
                                                    {   dbUpdate = iDBUpdate;
                                                        break;
                                                        }
                                                }
                                            }
                                    }
                                }
                return dbUpdate;
            }

        /// <summary>
        /// <para>The source connection is the file that holds the "old" database from 
        /// which to copy. Open a connection to it, trying each password of the pwdList.</para>
        /// </summary>
        bool OpenSourceConnection()
            {   bool success = false;
                // A missing file returns false without changing the existing source adapter.
                if (File.Exists(dataBaseSource))
                    {   // after some testing obda is sometimes an empty object without a path theirfore
                        // do not reuse obda object but create a new one
                        OBDA tmpObda = obdaSource as OBDA;
                        if (tmpObda != null)
                            {tmpObda.Dispose();
                            obdaSource = null;
                            }

                        obdaSource = new OBDA();

                        // The folder is passed as the server argument and the file name as the
                        // database.
                        string dir = Path.GetDirectoryName(dataBaseSource);
                        string db = Path.GetFileName(dataBaseSource);

                        foreach (string pwd in pwdList)
                            {   obdaSource.InitObDataAdapter(DbmsSys.AdsSql.ToString(),
                                    dir, db, string.Empty, pwd);
                                if (obdaSource.Open())
                                    {   success = true;
                                        // The connection is closed after a successful probe, and
                                        // later steps reopen it as needed.
                                        obdaSource.Close(); 
                                        break;
                                        }
                                }
                        }
                return success;
                }

        void InitUpdateDll(IDBUpdate dbUpdate)
            {
            // Handlers are attached on each StartImport call, so repeating StartImport with the
            // same plug-in attaches them again.
            dbUpdate.EnsureCompatible += new OnEnsureCompatible(dbUpdate_EnsureCompatible);
			dbUpdate.ImportProgress += new OnImportProgress(RaiseProgressEvent);
            dbUpdate.GetTranslation += new OnGetTranslation(dbUpdate_GetTranslation);
            // Copies the current editor-path handlers; later subscriptions on this manager are not
            // passed on.
            dbUpdate.GetEditorPath += this.getEditorPath;
            dbUpdate.DataAdapterSource = obdaSource;
            dbUpdate.DataAdapterTarget = obdaTarget;
            dbUpdate.JobTypesToImport = jobTypesToImport;
            // The plug-in gets an empty company GUID and only the numeric home company ID.
            dbUpdate.HomeCompanyGUID = Guid.Empty;
            dbUpdate.HomeCompanyID = homeCompanyID;
            }
        #endregion

        #region import file methods
        static string DmjobsPath()
            {   string pf = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                string path = "EvvoDor\\Database\\dmjobs.dat";
                return Path.Combine(pf, path);
                }

        bool CheckImportStatus(DataRowView drv)
            {   bool update = true;

                // A null row or a table without ImportStatus allows the update; only "never", in
                // any letter case, blocks it.
                if (drv != null && drv.Row.Table.Columns.Contains("ImportStatus"))
                    {string status = DBUtilities.ConvertToString(drv["ImportStatus"]);
                    if (String.Compare("never", status, StringComparison.OrdinalIgnoreCase) == 0)
                        update = false;
                    }
                return update;
                }
            // look for imported dbs
            DataRowView CheckDBUpdateConfig(string guid)
                {   DataRowView drvDataBase = null;

                    if (importDetails != null && importDetails.Tables.Contains("ImportDatabases"))
                        {   DataView dvDatabases = new DataView(importDetails.Tables["ImportDatabases"]);
                            // The sort on DBGuid is needed for Find. If several rows share a GUID,
                            // one of them is returned, and null comes back when the details are
                            // missing or the GUID is not found.
                            dvDatabases.Sort = "DBGuid";

                            int pos = dvDatabases.Find(guid);
                            if (pos >= 0)
                                drvDataBase = dvDatabases[pos];
                            }
                    return drvDataBase;
                    }


        // message to user
        private string BuildMessage(DateTime date)
            {
            string totalMessage = String.Empty;

            // compute message
            if (date > DateTime.MinValue)
                {   totalMessage = GetTrans(18015, "Die Datenbank %DBName% wurde am %Date% bereits aktualisiert.");
                    // The full source path, not just the file name, replaces %DBName%.
                    totalMessage = totalMessage.Replace("%DBName%", dataBaseSource);
                    totalMessage = totalMessage.Replace("%Date%", date.ToShortDateString());
                    totalMessage = totalMessage + Environment.NewLine + Environment.NewLine;
                    }
            else 
                {   totalMessage = GetTrans(18016, "Soll die Datenbank %DBName% aktualisiert werden?");
                    totalMessage = totalMessage.Replace("%DBName%", dataBaseSource);
                    totalMessage = totalMessage + Environment.NewLine + Environment.NewLine;                    
                    }
            totalMessage += GetTrans(18017, "Folgende Aufgaben können jetzt aktualisiert werden: ");
            totalMessage += Environment.NewLine;
            
            string subMessage = String.Empty;
            // Each job type is appended on its own line; for {A, B} the heading is followed by a
            // line with A and a line with B.
            if (jobTypesToImport != null && jobTypesToImport.Count > 0)
                {
                foreach (String jobType in jobTypesToImport)
                    {subMessage = subMessage + Environment.NewLine + jobType; }
                totalMessage += subMessage;
                }
            return totalMessage;
            }
        #endregion
        }
    }

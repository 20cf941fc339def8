/*
 * Serves as an import plug-in that reads a source database holding a tProgram table and hands the
 * copying to a JobImport. CheckImportAbility opens the source, runs a query on tProgram and
 * accepts it only if the result's first three columns have the expected names. JobTypesAvailable
 * lists the distinct program names found there. GetJobs configures a JobImport from the inherited
 * settings and runs it synchronously. The explicit IDBUpdate members all forward to inherited
 * members of the same name, so the interface and the class share one set of state.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data
{
	public class DBUpdate : DBUpdateBase, IDBUpdate
	{
        /// <summary>
        /// Returned unchanged by ICanUpdateThis.
        /// </summary>
        private const int dbVersion = 0;

        public DBUpdate()
        {
        }

        /// <summary>
        /// Returns false when obdaSource is null, when it cannot be opened (its LastError is
        /// written to the console), or when the query yields no table. Returns true only when the
        /// first three columns are ID, Programm and Info in that order; further columns are
        /// allowed.
        /// </summary>
        public override bool CheckImportAbility()
        {
            bool allowImport = false;

            if (obdaSource != null)
            {
                if (obdaSource.Open())
                {
                    string	SQLPrograms = "select * from tProgram";
                    DataTable dt = obdaSource.QueryDT(SQLPrograms, true);
		    
                    // The count check keeps the column indexing below from failing on a table with
                    // fewer than three columns.
                    if (dt != null && dt.Columns.Count >= 3) 
                    {
                        if ((dt.Columns[0].ColumnName == "ID") && (dt.Columns[1].ColumnName == "Programm") && (dt.Columns[2].ColumnName == "Info"))
                        {
                            allowImport = true;
                        }
                    }

                    obdaSource.Close();
                }
                else
                {
                    Console.WriteLine(obdaSource.LastError);
                }
            }

            return allowImport;
        }

        /// <summary>
        /// Does nothing once cancelImport is set. Otherwise it prepares GUID tables for tData and
        /// tPatient before the import starts, then builds, runs and disposes one JobImport.
        /// </summary>
        public override void GetJobs()
        {
            if (!cancelImport)
            {
                CreateGUIDTable("tData");
                CreateGUIDTable("tPatient");

                JobImport jobImport = new JobImport();

                // Each job event is routed to this object's matching Raise method, so the job's
                // progress, questions and lookups go through this object's handlers.
                jobImport.EnsureCompatible += new OnEnsureCompatible (this.RaiseEnsureCompatible);
                jobImport.ImportProgress += new OnImportProgress(this.RaiseImportProgress);
                jobImport.GetEditorPath += new OnGetEditorPath (this.RaiseGetEditorPath);
                jobImport.GetTranslation += new OnGetTranslation (this.RaiseGetTranslation);
                jobImport.AskUser += new OnAskUser (this.RaiseAskUser);

                // These settings are copied into the job before StartImport, which runs with the
                // values current at this moment.
                jobImport.HomeCompanyID = homeCompanyID;
                jobImport.JobTypesToImport = jobTypesToImport;
                jobImport.ObdaSource = this.obdaSource;
                jobImport.ObdaTarget = this.obdaTarget;

                jobImport.StartImport();

                jobImport.Dispose();
            }
        }

        /// <summary>
        /// Clears the list in place and then refills it, so a caller holding the same ArrayList
        /// sees the new contents. If the source fails to open, the list is left empty, or null if
        /// it was never created.
        /// </summary>
        private ArrayList RetrieveJobTypes()
        {
            if (jobTypesAvailable != null)
                jobTypesAvailable.Clear();

            if (obdaSource.Open())
            {
                // GROUP BY makes the names distinct, and ORDER BY sorts them; for example, rows B,
                // A, B give the list A, B.
                string SQLNumberOfTypeClients = "SELECT tProgram.Programm ";
                SQLNumberOfTypeClients += "FROM tProgram ";
                SQLNumberOfTypeClients += "GROUP BY tProgram.Programm ";
                SQLNumberOfTypeClients += "ORDER BY tProgram.Programm";
                DataTable dt = obdaSource.QueryDT(SQLNumberOfTypeClients, true);

                if (dt != null)
                {
                    if (jobTypesAvailable == null)
                        jobTypesAvailable = new ArrayList();

                    foreach (DataRow dr in dt.Rows)
                    {
                        string jobType = MELTAZA.ELNOREN.Tools.DBUtilities.ConvertToString(dr["Programm"]);

                        jobTypesAvailable.Add(jobType);
                    }

                    dt.Dispose();
                }

                obdaSource.Close();
            }

            return jobTypesAvailable;
        }
 
        #region IDBUpdate Members

        /// <summary>
        /// Returns a fixed name that does not depend on any state.
        /// </summary>
        public string MyName
        {
            get
            {
                return "DBUpdateUL";
            }
        }

        public int ICanUpdateThis
        {
            get
            {
                return dbVersion;
            }
        }

        /// <summary>
        /// Every read queries the source database again through RetrieveJobTypes, so repeated reads
        /// cost one round trip each.
        /// </summary>
        public ArrayList JobTypesAvailable
        {
            get
            {
                RetrieveJobTypes();

                return jobTypesAvailable;
            }
        }

        object IDBUpdate.DataAdapterSource
        {
            get
            {
                return this.DataAdapterSource;
            }
            set
            {
                this.DataAdapterSource = value;
            }
        }

        object IDBUpdate.DataAdapterTarget
        {
            get
            {
                return this.DataAdapterTarget;
            }
            set
            {
                this.DataAdapterTarget = value;
            }
        }

        string IDBUpdate.ImportDbGuid
        {
            get
            {
                return this.ImportDbGuid;
            }
            set
            {
                this.ImportDbGuid = value;
            }
        }

        Guid IDBUpdate.HomeCompanyGUID
        {
            get
            {
                return this.HomeCompanyGUID;
            }
            set
            {
                this.HomeCompanyGUID = value;
            }
        }

        int IDBUpdate.HomeCompanyID
        {
            get
            {
                return this.HomeCompanyID;
            }
            set
            {
                this.HomeCompanyID = value;
            }
        }

        ArrayList IDBUpdate.JobTypesToImport
        {
            get
            {
                return this.JobTypesToImport;
            }
            set
            {
                this.JobTypesToImport = value;
            }
        }

        bool IDBUpdate.CancelImport
        {
            get
            {
                return this.CancelImport;
            }
            set
            {
                this.CancelImport = value;
            }
        }

        /// <summary>
        /// Subscribing through the interface attaches the handler to the inherited event of the
        /// same name, and removing it detaches it there.
        /// </summary>
        event OnImportProgress IDBUpdate.ImportProgress
        {
            add
            {
                this.ImportProgress += value;
            }
            remove
            {
                this.ImportProgress -= value;
            }
        }

        event OnEnsureCompatible IDBUpdate.EnsureCompatible
        {
            add
            {
                this.EnsureCompatible += value;
            }
            remove
            {
                this.EnsureCompatible -= value;
            }
        }

        event OnAskUser IDBUpdate.AskUser
        {
            add
            {
                this.AskUser += value;
            }
            remove
            {
                this.AskUser -= value;
            }
        }

        event OnGetTranslation IDBUpdate.GetTranslation
        {
            add
            {
                this.GetTranslation += value;
            }
            remove
            {
                this.GetTranslation -= value;
            }
        }

        event OnGetEditorPath IDBUpdate.GetEditorPath
        {
            add
            {
                this.GetEditorPath += value;	
            }
            remove
            {
                this.GetEditorPath -= value;
            }
        }

        #endregion
    }
}

using System;
using System.Collections;
using MELTAZA.ELNOREN.DataLayer;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Summary description for ImportBase.
    /// Derived classes should override StartImport(); the implementation will need one db connection to source (import mdb) and one to the target (disk based mdb for one site) 
    /// </summary>
    public class ImportBase : IDisposable
    {
        #region Declarations
        private bool disposed;  // Dispose pattern
        protected bool cancelImport;
        protected IOBDataAdapter obdaSource;
        protected IOBDataAdapter obdaTarget;
        protected AlveRix dsdl;
        protected ArrayList jobTypesToImport;   // what types overall to import - order is important here (e.g. Jobs must be done before SensorProfiles).
        /// <summary>
        /// Stays -1 until the host detects the home company and sets it.
        /// </summary>
        protected int homeCompanyID;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for ImportBase
        /// </summary>
        public ImportBase()
        {
            // Set defaults
            homeCompanyID = -1;
        }
        #endregion


        #region Properties
        public IOBDataAdapter ObdaTarget
        {
            get { return obdaTarget; }
            set
            {
                obdaTarget = value;
                // Each non-null assignment builds a fresh AlveRix bound to the new adapter
                // and replaces dsdl. Assigning null leaves the earlier dsdl bound to the earlier
                // adapter.
                if (obdaTarget != null) // normally it will be
                {
                    // Use the DSDL target db for further processing.
                    dsdl = new AlveRix();
                    dsdl.DataAdapter = obdaTarget;
                }
            }
        }
        public IOBDataAdapter ObdaSource
        {
            get { return obdaSource; }
            set { obdaSource = value; }
        }

        /// <summary>
        /// The caller and this class share the same list, so later changes to it also change the
        /// import order.
        /// </summary>
        public ArrayList JobTypesToImport
        {
            get { return jobTypesToImport; }
            set { jobTypesToImport = value; }
        }
		
        /// <summary>
        /// Gets/Sets the CompanyID in the sourcedb that indicates the source is from this target instance.
        /// Implementation apps will need to detect this value and ensure it is set.
        /// It is used for sensorprofiles that may have currentjob info when they are valid for exporting
        /// </summary>
        public int HomeCompanyID
        {
            get { return homeCompanyID; }
            set { homeCompanyID = value; }
        }
        #endregion Properties

        #region Events
        /// <summary>
        /// The implementation app may subscribe to events
        /// </summary>
        public event OnAskUser AskUser;
        public event OnEnsureCompatible EnsureCompatible;
        public event OnGetEditorPath GetEditorPath;
        public event OnGetTranslation GetTranslation;
        public event OnImportProgress ImportProgress;
        #endregion
 

        #region Workers
        /// <summary>
        /// Override this in the derived class or pass the work to a BackgroundWorker
        /// </summary>
        public virtual void StartImport()
        {
        }
		/// <summary>
		/// Helper
		/// </summary>
		/// <param name="s1"></param>
		/// <param name="s2"></param>
		/// <returns></returns>
		protected static bool StrEq(string s1, string s2)
		{
			bool rc = false;
			// Ordinal, case-insensitive match, so "Jobs" equals "JOBS". Two nulls compare equal,
			// but null never equals a string, not even an empty one.
			if (String.Compare(s1, s2, (StringComparison.OrdinalIgnoreCase )) == 0)
			{
				rc = true;
			}
			return rc;
		}
        /// <summary>
        /// Tell the implementation app to show the Patient Merge form. 
        /// </summary>
        /// <param name="patientDetails"></param>
        /// <param name="frm"></param>
        protected virtual void RaiseAskUserEvent(IPatientDetails patientDetails, object frm)
        {
            // With no subscriber the prompt is skipped silently and the import carries on.
            if (AskUser != null)
            {
                // Propagate the event to the client.
                AskUser(this, patientDetails, frm);
            }
        }
        /// <summary>
        /// Ask the client app to ensure the monitor running the pump controller's software is compatible with this blob
        /// </summary>
        /// <param name="blob"></param>
        /// <param name="jobType"></param>
        protected virtual void RaiseEnsureCompatible(object blob, string jobType)
        {
            EnsureCompatibleEventArgs ea;

            // The event args are only built when someone is listening.
            if (EnsureCompatible != null)
            {
                // Propagate the event to the client.
                ea = new EnsureCompatibleEventArgs(blob, jobType);
                EnsureCompatible(this, ea);
            }
        }
        /// <summary>
        /// Invoke the event to the app - most likely to provide the MonEditor path where the app is installed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected virtual bool RaiseGetEditorPath(object sender, GetEditorPathEventArgs e)
        {
            bool rc = false;
            if (GetEditorPath != null)
            {
                // Propagate the event to the client.
                GetEditorPath(sender, e);
                // True only means a handler was called, not that the handler filled in a path.
                rc = true;
            }
            return rc;
        }
        /// <summary>
        /// Lookup the translated string for the id
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="id"></param>
        /// <param name="txt"></param>
        protected virtual void RaiseGetTranslation(object sender, int id, ref string txt)
        {
            // With no subscriber, txt keeps whatever the caller passed in, so callers should
            // preset a default.
            if (GetTranslation != null)
            {
                // Propagate the event to the client.
                GetTranslation(sender, id, ref txt );
            }

        }
        /// <summary>
        /// Helper function to ease raising the event.
        /// </summary>
        /// <param name="what">What stage are we at</param>
        /// <param name="rowsDone">how many done</param>
        /// <param name="rowsTodo">how many to do</param>
        protected virtual void RaiseProgressEvent(string what, int rowsDone, int rowsTodo)
        {
            ImportProgressEventArgs ea;

            if (ImportProgress != null)
            {
                // Counter and MaxValue give the fraction done, e.g. 25 rows done of 100 reports a
                // quarter complete.
                ea = new ImportProgressEventArgs();
                ea.CurrentAction = what;
                ea.Counter = rowsDone;
                ea.MaxValue = rowsTodo;

                // Propagate the event to the client.
                ImportProgress(this, ea);
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Main dispose method
        /// </summary>
        public virtual void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // Protect against the dsdl being disposed more than once
                if (disposing && dsdl != null)
                {
                    dsdl.Dispose();
                    // Clearing the reference, together with the disposed flag, makes a second
                    // Dispose call do nothing.
                    dsdl = null;
                }
                // The flag is set even when disposing is false, so a later Dispose(true) will not
                // release dsdl.
                this.disposed = true;
            }
        }
        #endregion


    }
}

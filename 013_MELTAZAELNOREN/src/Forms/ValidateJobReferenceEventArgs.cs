/*
 * Event arguments that carry a job reference string, its IJobIndex and a validation result. All
 * three are settable. The result starts true, so it stays accepted unless someone clears it.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Forms
{
    public class ValidateJobReferenceEventArgs : EventArgs
    {
        #region Member Variables

        private string jobReference;
        private MELTAZA.ELNOREN.DataLayer.IJobIndex job;
        private bool validatedOK;

        #endregion //Member Variables

        #region Create

        /// <summary>
        /// Defaults are an empty reference, no job, and ValidatedOK true.
        /// </summary>
        public ValidateJobReferenceEventArgs() 
        {
            jobReference = string.Empty;
            job = null;
            validatedOK = true;
        }

        /// <summary>
        /// Chains to the default constructor, so validatedOK is true and only the reference and job
        /// are overwritten.
        /// </summary>
        public ValidateJobReferenceEventArgs(string jobReference, MELTAZA.ELNOREN.DataLayer.IJobIndex job) : this()
        {
            this.jobReference = jobReference;
            this.job = job;
        }

        #endregion //Create

        #region Accessors

        public bool ValidatedOK
        {
            get { return validatedOK; }
            set { validatedOK = value; }
        }

        public MELTAZA.ELNOREN.DataLayer.IJobIndex JobData
        {
            get { return job; }
            set { job = value; }
        }

        public string JobReference
        {
            get { return jobReference; }
            set { jobReference = value; }
        }
        #endregion //Accessors
    }
}

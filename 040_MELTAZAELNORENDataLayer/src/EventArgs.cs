/*
 * Defines two event payloads. CompanyDetailsEventArgs carries one ICompanyDetails that handlers
 * may replace. JobSelectedEventArgs carries a selected job either with its data object or with a
 * file type, and each constructor leaves the other form's field at its empty value. Only the
 * dialog result stays writable; it starts at OK, so a handler can report back a different outcome.
 */
using System;
using System.Data.SqlClient;

using System.Windows.Forms;
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.DataLayer
{
	/// <summary>
	/// Used to add CompanyDetails to a Combobox
	/// </summary>
	public class CompanyDetailsEventArgs : System.EventArgs
	{
		private ICompanyDetails companyDetails;

		public CompanyDetailsEventArgs(ICompanyDetails companyDetails)
		{
			this.companyDetails = companyDetails;
		}

		public ICompanyDetails CompanyDetails
		{
			get{ return companyDetails; }
			set{ companyDetails = value; }
		}
	}

	public class JobSelectedEventArgs : System.EventArgs
	{
		#region Fields
		private string fileType;
		private bool offerJobContentModification;
		private DialogResult dlgRes;
		private IDataAccessible jobBlob;
		private IJobIndex job;
		#endregion

		#region Constructor
		public JobSelectedEventArgs(IJobIndex job, IDataAccessible jobBlob, bool offerJobContentModification)
		{
			dlgRes = DialogResult.OK;
			fileType = string.Empty;
			this.job = job;
			this.jobBlob = jobBlob;
			this.offerJobContentModification = offerJobContentModification;
		}

        public JobSelectedEventArgs(IJobIndex job, string fileType)
		{
			dlgRes = DialogResult.OK;
			this.fileType = fileType;
			this.job = job;
			jobBlob = null;
			offerJobContentModification = false;
		}

        /// <summary>
        /// Chains to the three-argument constructor with content modification switched off.
        /// </summary>
        public JobSelectedEventArgs(IJobIndex job, IDataAccessible jobBlob)
            :
            this(job, jobBlob, false)
        {
        }

        #endregion
        #region Public Properties
        public string FileType
        {
            get { return fileType; }
        }

        public IJobIndex Job
        {
            get { return job; }
        }

        public IDataAccessible JobBlob
        {
            get { return jobBlob; }
        }

        public bool OfferJobContentModification
        {
            get { return offerJobContentModification; }
        }

        public DialogResult DlgResult
        {
            get { return dlgRes; }
            set { dlgRes = value; }
        }
        #endregion
    }
}

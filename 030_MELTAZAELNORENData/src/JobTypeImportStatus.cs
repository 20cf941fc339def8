namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Information about jobtype import status 
	/// </summary>
	public class JobTypeImportStatus
	{
		private bool importAllowed;
		private string dbGUID;
		private string jobType;
		private bool status;
		private string importJobType;

		/// <summary>
		/// Initialize
		/// </summary>
		public JobTypeImportStatus()
		{
			jobType = string.Empty;
			status = false;
			dbGUID = string.Empty;
			importAllowed = false;
			// New instances default to "ask". All other fields start empty or false.
			importJobType = "ask";
		}
		/// <summary>
		///  Initialize only jobtype name
		/// </summary>
		/// <param name="jobType"></param>
		public JobTypeImportStatus(string jobType):this()
		{
			// Each constructor chains to this() first, so any field not given keeps its default,
			// such as ImportAllowed false and ImportJobType "ask".
			this.jobType = jobType;
		}
		/// <summary>
		/// Initialize name and status
		/// </summary>
		/// <param name="jobType"></param>
		/// <param name="importStatus"></param>
		public JobTypeImportStatus(string jobType,  bool importStatus):this()
		{
			this.jobType = jobType;
			this.status = importStatus;
		}

		/// <summary>
		/// With database guid
		/// </summary>
		/// <param name="jobType"></param>
		/// <param name="importStatus"></param>
		/// <param name="dbGUID"></param>
		public JobTypeImportStatus(string jobType, bool importStatus, string dbGUID) : this()
		{
			this.jobType = jobType;
			this.status = importStatus;
			// Stored as given. A null argument is not replaced by an empty string.
			this.dbGUID = dbGUID;
		}
		/// <summary>
		/// For later use
		/// </summary>
		public bool ImportAllowed
		{
			get{ return importAllowed; } 
			set {importAllowed = value;}
		}
		/// <summary>
		/// For later use
		/// </summary>
		public string ImportJobType
		{
			get { return importJobType; }
			set { importJobType = value; }
		}
		/// <summary>
		/// The db guid 
		/// </summary>
		public string DataBaseGUID
		{
			get{ return dbGUID; }
			set{ dbGUID = value; }
		}
		/// <summary>
		/// The jobtype name
		/// </summary>
		public string JobType
		{
			get{ return jobType; }
			set{ jobType = value; }
		}
		/// <summary>
		/// The status for the job
		/// </summary>
		public bool ImportStatus
		{
			get{ return status; }
			set{ status = value; }
		}
	}
}

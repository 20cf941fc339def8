/*
 * Event data that pairs a file name with a job ID and a company GUID. A job ID of -1 stands for no
 * job, and the GUID stays Guid.Empty unless it is set.
 */
namespace MELTAZA.ELNOREN.Forms
{
	using System;
	using MELTAZA.ELNOREN.Applications;
	
	/// <summary>
	/// Summary description for FileNameEventArgs.
	/// </summary>
	public class FileNameEventArgs : EventArgs
	{
		string fileName;
		int jobID;
		Guid companyGUID;
		/// <summary>
		/// This overload does not chain to the default constructor, so jobID and fileName are
		/// exactly what the caller passes.
		/// </summary>
		public FileNameEventArgs(string fileName, int jobID)
		{
			this.jobID = jobID;
			this.fileName = fileName;
		}
		public FileNameEventArgs(string fileName):this()
		{
			this.jobID = -1;
			this.fileName = fileName;
		}

		public FileNameEventArgs()
		{
			this.jobID = -1;
			this.fileName = string.Empty;
		}

		public string FileName
		{
			set{fileName = value;}
			get{return fileName;}
		}
		public int JobID
		{
			set{jobID = value;}
			get{return jobID;}
		}

		public Guid CompanyGUID
		{
			set{companyGUID = value;}
			get{return companyGUID;}
		}
	}
}

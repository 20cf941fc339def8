/*
 * Event data that carries a job object and a flag for whether it is loaded. Both properties have
 * setters, so a handler can fill them in and the raiser can read them back.
 */
namespace MELTAZA.ELNOREN.Applications
{
	using System;

	/// <summary>
	/// Summary description for CheckJobLoadedInfoEventArgs.
	/// </summary>
	public class  CheckJobLoadedInfoEventArgs : EventArgs
	{
		object job;
		bool jobLoaded;

		public CheckJobLoadedInfoEventArgs()
		{
			this.jobLoaded = false;
		}
		/// <summary>
		/// Runs the default constructor first, which sets jobLoaded to false, and then overwrites
		/// both fields.
		/// </summary>
		public CheckJobLoadedInfoEventArgs(object job, bool jobLoaded) : this()
		{
			this.jobLoaded = jobLoaded;
			this.job = job;
		}

		public object Job
		{
			set{job = value;}
			get{return job;}
		}

		public bool JobLoaded
		{
			set{jobLoaded = value;}
			get{return jobLoaded;}
		}
	}
}

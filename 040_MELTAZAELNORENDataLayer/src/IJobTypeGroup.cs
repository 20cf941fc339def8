namespace MELTAZA.ELNOREN.DataLayer
{
	/// <summary>
	/// Represents all the main characteristics of a type of job
	/// </summary>
	public interface IJobTypeGroup
	{
		/// <summary>
		/// This is a standard name for a type of job, not the equivalent to
		/// summary text. 
		/// </summary>
		string JobTypeName { get ; set ;}

		string JobTypeSummaryText { get ; set ;}

		string JobTypeFullText { get ; set ;}

		DeliverablesType DeliverablesType { get ; set ;}
		
		int CompanyID { get ; set ;}

		/// <summary>
		/// True if this object must be imported into the db to be used.
		/// It is not in the database if it is false
		/// </summary>
		bool Import { get ; set ;}

		/// <summary>
		/// Returns the Job Type Name
		/// </summary>
		/// <returns></returns>
		string ToString();
	}
}

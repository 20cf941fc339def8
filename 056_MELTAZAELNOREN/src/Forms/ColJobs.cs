namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// The columns of the patients screen's job list; each name is its column's key.
	/// </summary>
	public enum ColJobs
	{
		JobReference,
		ProductionID,
		JobDate
	}
}

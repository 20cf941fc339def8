namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// State of a job's e-mail, read as an int through the editors' EmailStatus.
	/// </summary>
	public enum EmailStatuses
	{
		esNotStarted = 0
	}
}

namespace MELTAZA.ELNOREN.DataLayer
{
	/// <summary>
	/// Enumuration of database types
	/// </summary>
	public enum DBMSType { jet = 0 ,sql , sqlce};
}

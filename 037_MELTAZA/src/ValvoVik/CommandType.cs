namespace ValvoVik
{
	/// <summary>
	/// Elbow command codes that set up an EMG window for the dump data: the block size of a dump
	/// block and the dump type, the same 10 and 121 that the MyoTest and setup tabs pass.
	/// </summary>
	public enum CommandType
	{
		/// <summary>Dump block size.</summary>
		comMotDmp = 10,
		/// <summary>Dump type of the signal dump without monitor data.</summary>
		comSuppressMonitorData = 121
	}
}

namespace MELTAZA.TORTALIN.ArchiveData
{
	/// <summary>
	/// What an EMG window or dialog is used for: the live window (none), or saving, opening or
	/// printing a recording.
	/// </summary>
	public enum ArchiveType
	{
		None = 0,
		ForSave,
		ForOpen,
		ForPrint
	}
}

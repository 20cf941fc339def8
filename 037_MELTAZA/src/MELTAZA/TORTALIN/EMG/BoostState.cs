namespace MELTAZA.TORTALIN.EMG
{
	/// <summary>
	/// Where the boost (gain) of a shown EMG signal comes from: none yet, the default 1.0, the
	/// connected arm (current), a saved recording of the job, or an imported file.
	/// </summary>
	public enum BoostState
	{
		None = 0,
		Default,
		Current,
		Saved,
		Imported
	}
}

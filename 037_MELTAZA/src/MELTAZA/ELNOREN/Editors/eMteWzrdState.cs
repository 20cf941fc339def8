namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// Page of the MyoTest wizard step: connecting, then the signal level.
	/// </summary>
	public enum eMteWzrdState
	{
		eMwsConnection = 0,
		eMwsSignalLevel = 1
	}
}

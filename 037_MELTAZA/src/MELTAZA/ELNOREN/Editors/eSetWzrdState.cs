namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// Page of the setup wizard step. The value is handed to the native library as a byte
	/// (WRalneRex.SetupTabWizardStateSet); unknown means no setup wizard is shown.
	/// </summary>
	public enum eSetWzrdState
	{
		eSpwsUnknown = 0,
		eSpwsELEopt = 1,
		eSpwsFeedback = 2,
		eSpwsSpeed = 3
	}
}

namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// The steps of the elbow wizard, as passed to WizardDlgPop and kept in the wizard's
	/// m_nCurrentState. Steps 9 to 12 are the calibration dialogs that EdElbBASE shows centred.
	/// </summary>
	public enum eWizState
	{
		eWzrdMyoTestConnection = 1,
		eWzrdMyoTestSignal = 2,
		eWzrdMyoTestMotion = 3,
		eWzrdElbContactIdeal1 = 4,
		eWzrdSettingsELEopt = 5,
		eWzrdCalibrationWardRestartDlg = 9,
		eWzrdCalibrationWardRibbonDlg = 10,
		eWzrdCalibrationECstartConfirm = 11,
		eWzrdCalibrationFinished = 12
	}
}

namespace MELTAZA.ELNOREN.Forms
{
    /// <summary>
    /// Buttons and purpose of a FrmSafetyCritical dialog.
    /// </summary>
    public enum SafetyCriticalDialogType
    {
        OKOnly,
        OKCancel,
        YesNo,
        YesNoSave,
        FourButtons,
        CheckReconnect,
        FirstVersion,
        STANDMODE,
        LeavingWithoutSavingInDatabase
    }
}

namespace MELTAZA.ELNOREN.Communication
{
    /// <summary>
    /// State of the device's zero setting (calibration): not done, pending, done, failed, or lost again (strain gauge signal lost, knee angle negative).
    /// </summary>
    public enum ZeroSetting
    {
        NotDone,
        Pending,
        OKNoError,
        Error,
        DMSLost,
        KniewiNeg
    }
}

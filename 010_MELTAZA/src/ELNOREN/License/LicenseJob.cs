namespace MELTAZA.ELNOREN.License
{
    /// <summary>
    /// What the job's licence allows: a job of an existing device, or nothing (the user level does not fit the device type).
    /// </summary>
    public enum LicenseJob
    {
        CSExisting,
        invalid
    }
}

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// The first member, current, is the default value of an uninitialised ImageStatus.
    /// </summary>
    public enum ImageStatus
    {
        current,
        deleted,
        added,
        unknwon
    }

    public enum SoftwareEdition
    {
        unknown,
        standard,
        professional,
        production
    }

   
}

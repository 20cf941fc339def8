namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Handles a port that could not be opened.
    /// </summary>
    public delegate void PortOpenFailedEventHandler(object sender, PortOpenFailedEventArgs e);
}

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Handles a change of the port's input lines (DSR, CTS, CD).
    /// </summary>
    public delegate void PortPinStatusChangedEventHandler(object sender, PortPinStatusChangedEventArgs e);
}

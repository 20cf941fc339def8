namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Handles a change of the connection state of a driver or of OBComModul.
    /// </summary>
    public delegate void ConnectionStateChangedEventHandler(object sender, ConnectionStateChangedEventArgs e);
}

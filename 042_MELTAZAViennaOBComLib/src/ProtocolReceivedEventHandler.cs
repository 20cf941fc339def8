namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Handles a protocol (frame) received from the device or the dongle.
    /// </summary>
    public delegate void ProtocolReceivedEventHandler(object sender, ProtocolReceivedEventArgs e);
}

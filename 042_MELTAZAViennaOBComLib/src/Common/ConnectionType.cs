namespace MELTAZA.Vienna.OBComLib.Common
{
    /// <summary>
    /// The connection medium. ComPortSettings is stored in the registry with the
    /// BinaryFormatter, so the numbers must not change.
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>A plain serial (RS232) port.</summary>
        COM = 0,
        Bluetooth = 1,
        /// <summary>Fibre-optic cable on a USB communicator; it has timings of its own.</summary>
        Lwl = 2,
        Irda = 3,
        MpiC = 4
    }
}

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// The standard baud rates of a serial port, in ascending order (OBComModul.StdBaudRates).
    /// </summary>
    public enum BaudeRates
    {
        Baud1200 = 1200,
        Baud2400 = 2400,
        Baud4800 = 4800,
        Baud9600 = 9600,
        Baud19200 = 19200,
        Baud38400 = 38400,
        Baud57600 = 57600,
        Baud115200 = 115200
    }
}

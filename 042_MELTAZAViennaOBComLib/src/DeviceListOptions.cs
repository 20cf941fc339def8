namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// How OBComModul.AvailableBluetoothDevices shortens the device names: only the serial number
    /// (the text after the last space or underscore), or a number of characters cut from the left
    /// and the right.
    /// </summary>
    public class DeviceListOptions
    {
        public bool SerialNumOnly;
        public int TrimLeft;
        public int TrimRight;
    }
}

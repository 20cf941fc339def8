namespace MELTAZA.Vienna.OBComLib.Common
{
    /// <summary>
    /// How OBComModul.Connect looks for the device. ComPortSettings is stored in the registry
    /// with the BinaryFormatter, so the numbers must not change.
    /// </summary>
    public enum ConnectionMethod
    {
        /// <summary>Connects at the port named in ComPortSettings.PortName.</summary>
        Usb = 0,
        /// <summary>Searches the device: through the Bluetooth dongle when the ConnectionType is
        /// Bluetooth, on the USB fibre-optic (Lwl) ports otherwise.</summary>
        Bluetooth = 1,
        /// <summary>Connects at the named port, as Usb does.</summary>
        File = 2,
        /// <summary>A failed port open is reported through PortOpenFailed.</summary>
        AnyCOM = 3
    }
}

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Connection state of a driver, reported by the ConnectionStateChanged event.
    /// OBBluetoothDriver.IsDongleState counts every value below 20 as a dongle state, so the
    /// BT_ states stay below 20 and all other states at 20 or above.
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>No connection attempt yet, or the log is closed.</summary>
        None = 0,

        // States of the Bluetooth dongle in command mode
        BT_ConnectingDongle = 1,
        BT_ForceCmdMode = 2,
        BT_ClosingOldConnection = 3,
        BT_ConfigureDongle = 4,
        BT_Inquiry = 5,
        BT_CancelInquiry = 6,
        BT_ResettingDongle = 7,
        BT_GetNames = 8,
        BT_CancelGetNames = 9,
        /// <summary>Waits for the user to pick one of the found devices.</summary>
        BT_SelectDevice = 10,
        BT_CallingDevice = 11,
        BT_CancelCallDevice = 12,
        BT_BluetoothUp = 13,
        BT_BluetoothDown = 14,
        BT_HoldingConnection = 15,
        BT_SwitchingToDataMode = 16,
        BT_SwitchingToCmdMode = 17,
        BT_ClosingBluetooth = 18,

        // States of the device link
        Disconnected = 20,
        Connecting = 21,
        Connected = 22,
        Disconnecting = 23,
        Suspending = 24,
        Suspended = 25,
        DeviceLost = 26,
        Reconnecting = 27,

        // States of the Bluetooth adapter driver (OBBAdriver) that the elbow editors handle
        Unknown = 30,
        WaitingForConnection = 31,
        InitializingAdapter = 32,
        DeviceFound = 33,
        OpeningDataPort = 34,
        EstablishingRFCOMMchannel = 35,
        EstablishingDataTransfer = 36,
        Running = 37,
        LastStage = 38,
        AdapterError = 39,
        DeviceError = 40
    }
}

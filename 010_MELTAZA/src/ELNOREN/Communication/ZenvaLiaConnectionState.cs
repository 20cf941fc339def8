namespace MELTAZA.ELNOREN.Communication
{
    /// <summary>
    /// Connection state of the knee device as the editors show it: OBComLib's ConnectionState (BackgroundEditor maps it), and Timeout when the start-up took too long.
    /// </summary>
    public enum ZenvaLiaConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting,
        DeviceLost,
        Reconnecting,
        Timeout,
        BT_ConnectingDongle,
        BT_ForceCmdMode,
        BT_ClosingOldConnection,
        BT_ConfigureDongle,
        BT_Inquiry,
        BT_CancelInquiry,
        BT_ResettingDongle,
        BT_GetNames,
        BT_CancelGetNames,
        BT_SelectDevice,
        BT_CallingDevice,
        BT_CancelCallDevice,
        BT_BluetoothUp,
        BT_BluetoothDown,
        BT_HoldingConnection,
        BT_SwitchingToDataMode,
        BT_SwitchingToCmdMode,
        BT_ClosingBluetooth
    }
}

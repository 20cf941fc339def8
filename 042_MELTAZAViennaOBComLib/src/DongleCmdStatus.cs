namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Where a command to the Bluetooth dongle stands: sent, echoed by the dongle, then accepted
    /// or refused with a syntax error.
    /// </summary>
    internal enum DongleCmdStatus
    {
        None,
        CmdSent,
        CmdEchoReceived,
        CmdAccepted,
        SyntaxError
    }
}

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// The DongleCommand struct defines the commands that the driver sends to the Dongle.
    /// </summary>
    public struct DongleCommand
    {
        /// <summary>
        /// The command that is to be sent to the Dongle
        /// </summary>
        public string Cmd;

        /// <summary>
        /// What the Dongle should echo when the command is accepted, if it is anything other than "CmdEcho"
        /// </summary>
        public string CmdAccepted;

        /// <summary>
        /// The feedback that is given following the command being accepted by the device.
        /// </summary>
        public string ExpectedFb;

        /// <summary>
        /// The amount of time in milliseconds that the Dongle Driver should wait for a response
        /// back from the dongle before giving up on the command and raising a CmdTimeout event.
        /// </summary>
        public int Timeout;

        /// <summary>
        /// Whether or not the command requires echo before acceptance. 
        /// True - command requires echo
        /// False - the command is accepted as soon as it is sent. (i.e. switch to cmd mode)
        /// </summary>
        public bool AcceptedAfterEcho;

        public DongleCommand(string cmd, bool acceptedAfterEcho, string cmdAccepted, string exptectedFb,int timeout)
        {
            Cmd = cmd;
            CmdAccepted = cmdAccepted;
            ExpectedFb = exptectedFb;
            Timeout = timeout;
            AcceptedAfterEcho = acceptedAfterEcho;
        }
    }
}

using MELTAZA.PETS.OBDeviceRemoting;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// A valid frame of the standard protocol; Cmd is the command byte the frame was received
    /// with.
    /// </summary>
    public class StandardProtocolEvent : ProtocolEvent
    {
        private int cmd;

        public StandardProtocolEvent(Channel channel, Protocol protocol, BufferProtocolItem buffer, int cmd)
            : base(channel, protocol, buffer)
        {
            this.cmd = cmd;
        }

        public int Cmd
        {
            get { return cmd; }
        }
    }
}

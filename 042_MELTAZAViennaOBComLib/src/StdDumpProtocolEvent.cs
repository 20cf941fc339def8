using MELTAZA.PETS.OBDeviceRemoting;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// A valid frame of the standard protocol that carries dump data (payload starting with 'd').
    /// </summary>
    public class StdDumpProtocolEvent : StandardProtocolEvent
    {
        public StdDumpProtocolEvent(Channel channel, Protocol protocol, BufferProtocolItem buffer, int cmd)
            : base(channel, protocol, buffer, cmd)
        {
        }
    }
}

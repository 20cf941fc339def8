using MELTAZA.PETS.OBDeviceRemoting;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// A frame whose checksum did not match; the driver reports it as ProtocolError.
    /// </summary>
    public class CsErrorProtocolEvent : ProtocolEvent
    {
        public CsErrorProtocolEvent(Channel channel, Protocol protocol, BufferProtocolItem buffer)
            : base(channel, protocol, buffer)
        {
        }
    }
}

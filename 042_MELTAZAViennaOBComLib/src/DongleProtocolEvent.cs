/*
 * Tags a received dongle line buffer with its own ProtocolEvent type, passing every argument to
 * the base.
 */
using MELTAZA.PETS.OBDeviceRemoting;

namespace MELTAZA.Vienna.OBComLib
{
    class DongleProtocolEvent : ProtocolEvent
    {
        public DongleProtocolEvent(Channel channel, Protocol protocol, BufferProtocolItem buffer)
            : base(channel, protocol, buffer)
        {
        }
    }
}

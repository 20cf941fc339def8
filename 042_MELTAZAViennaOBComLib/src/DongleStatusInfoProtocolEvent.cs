/*
 * Carries a dongle status object as a protocol event with no data stream, returning the object
 * unchanged from StatusInfo.
 */
using System.IO;
using MELTAZA.PETS.OBDeviceRemoting;

namespace MELTAZA.Vienna.OBComLib
{
    class DongleStatusInfoProtocolEvent : ProtocolEvent
    {
        private object statusInfo;

            /// <summary>
            /// The null cast selects the base constructor that takes a MemoryStream.
            /// </summary>
            public DongleStatusInfoProtocolEvent(Channel channel, Protocol protocol, object statusInfo)
            : base(channel, protocol, (MemoryStream)null)
        {
            this.statusInfo = statusInfo;
        }

            public object StatusInfo
            {
                get 
                { 
                    return this.statusInfo; 
                }
            }
    }
}

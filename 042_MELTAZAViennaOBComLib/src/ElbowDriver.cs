using MELTAZA.PETS.OBDeviceRemoting;
using System.Runtime.CompilerServices;
using MELTAZA.Vienna.OBComLib.Common;
using System.IO;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// The elbow driver, used for the analog Digi Dump devices (Digi Dump Air, MSS...)
    /// </summary>
    public class ElbowDriver : StandardDriver
    {
        public event ProtocolReceivedEventHandler ElbowDumpProtocolReceived;

        public ElbowDriver() : base()
        {
        }

        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Forwards received elbow dump protocols to ElbowDumpProtocolReceived while connected;
        /// all other protocols are handled by the base driver.
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        protected override bool OnProtocolReceived(ProtocolEvent ev)
        {
            bool b = false;

            // Elbow dump packets are consumed here and never reach the base handler, so the method
            // returns false for them.
            if (ev is ElbowDumpProtocolEvent)
            {
                // Packets that arrive while not connected are dropped without raising the event.
                if(this.ConnectionState == ConnectionState.Connected)
                {
                    MemoryStream dataStream = ev.Data;
                    BinaryReader reader = new BinaryReader(dataStream);
                    // The stream is rewound first because the protocol has already written to it
                    // and its position may be at the end.
                    reader.BaseStream.Position = 0;
                    byte[] data = new byte[dataStream.Length];
                    data = reader.ReadBytes((int)dataStream.Length);

                    if (ElbowDumpProtocolReceived != null)
                    {
                        ElbowDumpProtocolReceived(this, new ProtocolReceivedEventArgs(data));
                    }
                }    
            }
            else
            {
                b = base.OnProtocolReceived(ev);
            }

            return b;
        }

        protected override void OnInitChannel(ChannelContainer sender, Channel channel)
        {
            // The base protocols are added first, so the elbow protocol comes after them in the
            // channel's list.
            base.OnInitChannel(sender, channel);

            //add additional Elbow-Dump specific protocols here.
            ElbowDumpProtocol p = new ElbowDumpProtocol();
            channel.Protocols.Add(p);
        }
    }
}

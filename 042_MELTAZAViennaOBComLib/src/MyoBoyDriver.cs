/*
 * Driver that disables the first two protocols on each channel and appends a MyoBoyVersionProtocol
 * behind them. It sends a single 0x07 byte through that protocol as its alive command and logs the
 * channel's source name while not connected.
 */
using MELTAZA.PETS.OBDeviceRemoting;
using MELTAZA.Vienna.OBComLib;
using MELTAZA.Vienna.OBComLib.Common;

namespace MELTAZA.Vienna.OBComLib
{
    public class MyoBoyDriver : StandardDriver
    {
        public MyoBoyDriver() : base() { }

		public override void Start() 
		{
			base.Start();
		}

        protected override void OnSendAliveCommand(MELTAZA.PETS.OBDeviceRemoting.Channel channel)
        {
            //Do not use!!!
            Protocol protocol = channel.Protocols[2];
            // Index 2 is expected to be the protocol appended in OnInitChannel behind the two
            // disabled entries.
            if(protocol != null)
            {
                protocol.SendRaw(new byte[] {0x07}, null);
				if(this.ConnectionState != ConnectionState.Connected)
					StdLogFile.LogFile.Log("a (" + channel.Source.Name);
            }
        }
        protected override void OnInitChannel(ChannelContainer sender, Channel channel)
        {
            base.OnInitChannel (sender, channel);
            channel.Protocols[0].Enabled = false;
            channel.Protocols[1].Enabled = false;

            MyoBoyVersionProtocol prot02 = new MyoBoyVersionProtocol();
            prot02.DumpDirectReceive = dumpDirectRecieve;
            // Takes the driver's dump setting before the protocol joins the channel.
            channel.Protocols.Add(prot02);

            channel.BufferSize = STD_DRV_BUFF_SIZE;
        }
    }
}

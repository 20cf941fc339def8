/*
 * Extends the standard driver for hand dump data. Every initialised channel gets a
 * HandDumpProtocol. While the driver is connected, each HandDumpProtocolEvent is copied into a
 * byte array and raised through HandDumpProtocolReceived. All other protocol events are handled by
 * the base driver.
 */
using System.IO;
using System.Runtime.CompilerServices;


using MELTAZA.PETS.OBDeviceRemoting;

namespace MELTAZA.Vienna.OBComLib
{
	public class HandDriver : StandardDriver
	{

	#region declarations
	private ProtocolReceivedEventHandler _hand;    
	#endregion declarations
		
	#region event

	// event from hand
	public event ProtocolReceivedEventHandler HandDumpProtocolReceived
	{
		// Synchronized accessors lock on the driver instance, so handlers are added and removed
		// one at a time.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add { _hand += value; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove { _hand -= value; }
	}
	#endregion event
	#region constructors
	public HandDriver()
	{}
	#endregion constructor
	#region overrides
	public override void Start()
	{
		// do base operation
		base.Start();
	}

	protected override bool OnProtocolReceived(MELTAZA.PETS.OBDeviceRemoting.ProtocolEvent ev)
	{
		bool retVal = false;
		// Hand dump events are never passed to the base and always return false. Frames that
		// arrive while not connected are dropped.
		if(ev is HandDumpProtocolEvent)
			{
				// do further processing only if connected
				if (ConnectionState == ConnectionState.Connected)
				{
					MemoryStream stream = ev.Data;

					BinaryReader rd = new BinaryReader(stream);

					rd.BaseStream.Position = 0;
					byte[] buffer = new byte[stream.Length];
					buffer = rd.ReadBytes((int) stream.Length);

					if (_hand != null)
					{
						_hand(this, new ProtocolReceivedEventArgs(buffer));
					}
				}							

			}
			else
			{
				retVal = base.OnProtocolReceived(ev);
		}
		return retVal;
		
	}

	protected override void OnInitChannel(ChannelContainer sender,  Channel channel)
	{
		base.OnInitChannel(sender, channel);
		// The base setup runs first, then the hand dump protocol is added to the channel's
		// protocol list.
		HandDumpProtocol protHand = new HandDumpProtocol();
		channel.Protocols.Add(protHand);
	}
	#endregion overrides

}
	
	/// <summary>
	/// Marks a frame as hand dump data so OnProtocolReceived can route it; it adds nothing beyond
	/// the base ProtocolEvent.
	/// </summary>
	internal class HandDumpProtocolEvent : ProtocolEvent
	{
		public HandDumpProtocolEvent(Channel channel, Protocol protocol, BufferProtocolItem buffer) 
			: base(channel, protocol, buffer)
		{
		}
	}
}

/*
 * Parses fixed-length dump frames from a byte stream: a 10h delimiter, a 16-byte data block and a
 * closing 13h, tracked across calls through the inherited iStep field. A completed frame either
 * goes to a thread waiting in SendSync, when its first data byte matches the requested command
 * character, or goes to the parent channel and is logged. It keeps the inherited send path and
 * sync fields from CLegProtocol and replaces only the receive state machine and the size limits.
 */
using System;
using MELTAZA.Vienna.OBComLib.Common;

using MELTAZA.PETS.OBDeviceRemoting;

namespace MELTAZA.Vienna.OBComLib
{
	internal class CLegDumpProtocol: CLegProtocol 
	{
	#region declarations
	public const string CLEGDUMPPROTOCOLNAME = "CLEGDUMPPROTOCOL";
	private const int MAX_PROT_SIZE_DEVICE_SEARCH = 50;
	private const int MAX_PROT_SIZE_CONNECTED = 50;

	#endregion declarations
	#region constructors
	public CLegDumpProtocol()
	{
		Name = CLEGDUMPPROTOCOLNAME;

		maxProtSizeDeviceSearch = MAX_PROT_SIZE_DEVICE_SEARCH;
		maxProtSizeConnected    = MAX_PROT_SIZE_CONNECTED;


		match = new ByteMatchProtocolItem();
		match.SetMatchBytes(new byte[]{10});

		len = new IntegerProtocolItem(); 
		len.BufferSize = 1;
		cmd = new IntegerProtocolItem(); 
		cmd.BufferSize = 1;
		
		buffer = new BufferProtocolItem();

		validator = new CheckSum8ValidatorProtocolItem(); 
		validator.BufferSize = 1;

		maxProtocolSize = MAX_PROT_SIZE_DEVICE_SEARCH;

		resetList();
	}
	#endregion constructors
	
	#region operations
	public override StreamControl OnByteReceived(IVirtualDataSource sender, byte data)
	{

		if (!Enabled) return StreamControl.NoAction;


		bool repeat = true;

		while (repeat)
		{
			repeat = false;

			switch (iStep)
			{
				// waiting to receive byte 10h (limiter)
				case 0: 
					if (match.Receive(data) == ProtocolControl.Finished)
					{
						iStep++;

						// The data step ends when the buffer item reports Finished, and the block
						// is re-armed at 16 bytes for every frame.
						buffer.BufferSize = 16;

						return StreamControl.FrameStart;
					}
					break;

				// receive protocol data
				case 1: 
					if (buffer.Receive(data) == ProtocolControl.Finished) {iStep++;}
                
					break;

				// validate received protocol
				case 2:
					// The byte after the data block must be 13h. Any other byte drops the frame
					// and returns Abort, so the next byte is again checked against the 10h
					// delimiter.
					if (data == 13)
					{
						iStep++;
					}
					else
					{
						iStep = 0;
						return StreamControl.Abort; 
					}
					break;
			}// switch

			// protocol completed
			if (iStep == 3)
			{
				iStep = 0;

				StandardProtocolEvent ev = new StandardProtocolEvent(Parent, this, buffer, (int)iCmd);
				ProtocolCount++;

				// consumer requested protocol -> send by sync event
				if (syncCmdRequested == true)
				{					
					// Only a frame whose first data byte equals the character stored by SendSync
					// releases the waiting caller. While a sync request is pending, any other
					// frame is discarded without reaching the parent.
					byte[] d = GetDataFromStream(ev.Data);
					char cmd2= Convert.ToChar(d[0]);
					
					if(cmd2 == syncCmd)
					{ 
						syncCmdReply = d;
						syncCmdRequested = false;                    
						syncEvent.Set();
					}
				}
				else // event driven message
				{
					Parent.ProtocolReceived(ev);
					MELTAZA.Vienna.OBComLib.Common.StdLogFile.LogFile.Log("Dump");
				}

				return StreamControl.FrameOk;

			}//protocol completed

		}//while

		return StreamControl.NoAction;
	}

	#endregion operations
	}
}

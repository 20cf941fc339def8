using System;


using MELTAZA.PETS.OBDeviceRemoting;

namespace MELTAZA.Vienna.OBComLib
{
	// this protocol has been implemented because the Vertex always returns like 0200000D
	// on a version request independent of the stream that is sent to it
	public class CLegVersionProtocol : CLegProtocol
	{
	#region declarations
	public const string CLEGVERSIONPROTOCOLNAME = "CLEGVERSIONPROTOCOL";
	private const int MAX_PROT_SIZE_DEVICE_SEARCH = 50;
	private const int MAX_PROT_SIZE_CONNECTED = 50;
	#endregion declarations
	#region constructors
	/// <summary>
	/// The version reply has no checksum or terminator. A frame is complete once 10 bytes have been
	/// buffered, starting with 0x56.
	/// </summary>
	public CLegVersionProtocol()
	{
		Name = CLEGVERSIONPROTOCOLNAME;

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


		lenOut = new IntegerProtocolItem();
		lenOut.BufferSize = 1;
		cmdOut = new IntegerProtocolItem();
		cmdOut.BufferSize = 1;
		// cmdOut is assigned and then cleared, so the outgoing format never has a command item
		// (see resetList).
		cmdOut = null; // will not be usued
		bufferOut = new BufferProtocolItem();

		validatorOut = new CheckSum8ValidatorProtocolItem();
		// This sets the incoming validator again, not validatorOut, so validatorOut keeps its
		// default width.
		validator.BufferSize = 1;

		maxProtocolSize = MAX_PROT_SIZE_DEVICE_SEARCH;
		
		resetList();
	}
	#endregion constructors

	#region operations

	public override StreamControl OnByteReceived(IVirtualDataSource sender, byte data)
	{
		// since there is no control byte for version requests, this protocol has to determine
		// found out which required protocol has been sent to the Vertex
		// setting the protocol object to accept only version commands should be a solution to this 
		// problem
	
		bool repeat = true;

		while (repeat)
		{
			repeat = false;

			switch (iStep)
			{
				// waiting to receive byte 10h (limiter)
				case 0: 
					if (match.Receive(data) == ProtocolControl.Finished) {iStep++;}
					break;

					// receive protocol command 
				case 1: 
					// A version reply must begin with 0x56 right after the 0x0A delimiter. Any
					// other byte restarts the search at the next 0x0A.
					if (data == 0x56)
					{
						buffer.BufferSize = 10;

						// The 0x56 is stored as the first of the 10 buffered bytes, so the buffer
						// check in step 2 counts it.
						buffer.Receive(data);

						iStep++;

						return StreamControl.FrameStart;
					}
					else
						iStep = 0;

					break;

				// receive protocol data
				case 2: 
					if (buffer.Receive(data) == ProtocolControl.Finished) {iStep++;}
					break;

				// validate received protocol
				case 3:
					
					// Never reached with work to do: step 3 is handled right after the switch and
					// reset to 0.
					break;
			}// switch

			// protocol completed
			if (iStep == 3)
			{
				iStep = 0;

				StandardProtocolEvent ev = new StandardProtocolEvent(Parent, this, buffer, (int)iCmd);
				++ProtocolCount;

				// consumer requested protocol -> send by sync event
				if (syncCmdRequested == true)
				{					
					byte[] d = GetDataFromStream(ev.Data);
					char cmd     = Convert.ToChar(d[0]);
					
					// A reply counts as the answer only when its first byte (0x56) equals the
					// waited-for command letter. Otherwise it is dropped while a sync request is
					// pending.
					if(cmd == syncCmd)
					{ 
						syncCmdReply = d;
						syncCmdRequested = false;                    
						syncEvent.Set();
					}
				}
				else // event driven message
				{
					Parent.ProtocolReceived(ev);
				}

				return StreamControl.FrameOk;

			}//protocol completed

		}//while

		return StreamControl.NoAction;
	}

	#endregion operations
	}
}
